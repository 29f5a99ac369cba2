using System;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	/// <summary>
	/// Build the Transition relationship 
	/// </summary>
	public static class TransitionBuilder
	{
		#region Builder: child accept source
		/// <summary>
		/// Determine if the given state can accept a given Transition relationship instance with the given role as source.
		/// </summary>
		/// <param name="state">State instance being inspected</param>
		/// <returns>Return true when the model element can accept an instance of the Transition relationship (as a source).</returns>
		private static bool CanAcceptStateAsSource(State state)
		{
			// A Final state cannot start a transition. Every other kind can, Initial included. A
			// null state is rejected.
			return state != null &&
				state.Kind != StateKind.Final;
		}
		#endregion // Builder: child accept source
		#region Builder: relationship accept source and target
		/// <summary>
		/// Only the source is checked. Any State may be the target, including the source itself,
		/// which gives a self-loop.
		/// </summary>
		private static bool CanAcceptStateAndStateAsSourceAndTarget(State sourceState, State targetState)
		{
			if (!CanAcceptSource(sourceState))
			{
				return false;
			}
			return true;
		}
		#endregion // Builder: relationship accept source and target
		#region Builder: role specific methods
		/// <summary>
		/// Determine if the given ModelElement can accept a given Transition relationship instance and play a given role in the relationship.
		/// </summary>
		/// <param name="candidate">Context instance being inspected</param>
		/// <returns>Return true when the model element can accept an instance (of the Transition relationship) in this role - play this role.</returns>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			if (candidate == null) return false;
			if (candidate is State)
			{
				return CanAcceptStateAsSource((State)candidate);
			}
			return false;
		}

		/// <summary>
		/// Determine if the given ModelElement can accept a given Transition relationship instance and play a given role in the relationship.
		/// </summary>
		/// <param name="candidate">Context instance being inspected</param>
		/// <returns>Return true when the model element can accept an instance (of the Transition relationship) in this role - play this role.</returns>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			// Any State may be a target, Final included.
			if (candidate == null) return false;
			if (candidate is State)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Determine if the given pair of ModelElements can accept a given Transition relationship instance. Candidate source can play the source in the relationship and candidate target can be the target.
		/// </summary>
		/// <param name="candidateSource">Context source being inspected</param>
		/// <param name="candidateTarget">Context target being inspected</param>
		/// <returns>Return true when the model element can accept an instance of the Transition relationship between candidate source and target context instances playing the source and target roles respectively.</returns>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			// A null source with a non-null target is a caller error. Both null simply means there
			// is nothing to connect.
			if (candidateSource == null)
			{
				if (candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				return false;
			}
			bool canAcceptSource = CanAcceptSource(candidateSource);
			// Without a target, this only answers whether a transition may start here. The connect
			// tool relies on this while the pointer hovers over a shape.
			if (!canAcceptSource || candidateTarget == null)
			{
				return canAcceptSource;
			}
			if (candidateSource is State)
			{
				if (candidateTarget is State)
				{
					State sourceState = (State)candidateSource;
					State targetState = (State)candidateTarget;
					if (!CanAcceptStateAndStateAsSourceAndTarget(sourceState, targetState))
					{
						return false;
					}
					// Allows at most one transition per ordered pair. An existing A to B blocks a
					// second A to B, but B to A is still allowed.
					if (targetState == null ||
						sourceState == null ||
						Transition.GetLinks(sourceState, targetState).Count > 0)
					{
						return false;
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Create an element link of the relationship type associated with this builder.
		/// </summary>
		/// <param name="source">Source instance to associate as a part of the relationship instance.</param>
		/// <param name="target">Target instance to associate as a part of the relationship instance.</param>
		/// <returns>Returns an new Transition relationship instance associating given source and target as its role players.</returns>
		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}
			// The pair is checked again here because callers may call Connect without asking
			// first.
			if (CanAcceptSourceAndTarget(source, target))
			{
				if (source is State)
				{
					if (target is State)
					{
						State sourceState = (State)source;
						State targetState = (State)target;
						ElementLink newElementLink = new Transition(sourceState, targetState);
						
						// Identify the newly created element as eligible for
						// in-place edit using the default name property.
						if (DomainClassInfo.HasNameProperty(newElementLink))
						{
							DomainClassInfo.SetUniqueName(newElementLink);
						}
						
						return newElementLink;
					}
				}
			}

			// End. If we are here it means we messed up badly somewhere as it means we had agreed to a pair of target candidates which we say can't or won't create the required instance of the relationship.
			Debug.Fail("Having agreed that the connection can be accepted we should never fail to make one.");
			throw new InvalidOperationException();
		}
		#endregion
	}
}
