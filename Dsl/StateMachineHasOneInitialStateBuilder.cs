using System;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	/// <summary>
	/// Build the outgoing relationship: <see cref="StateMachineHasOneInitialState"/> that can exist between parent StateMachine and child State instances.
	/// </summary>
	public static class StateMachineHasOneInitialStateBuilder
	{
		#region Builder: relationship accept source and target
		/// <summary>
		/// Determine if the given ModelElement can play the source role in a StateMachineHasOneInitialState relationship.
		/// </summary>
		/// <param name="candidate">Context instance being inspected</param>
		/// <returns>Return true when the model element can play the source role.</returns>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			if (candidate == null) return false;
			if (candidate is StateMachine)
			{
				return true;
			}
			return false;
		}
		
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			if (candidate == null) return false;
			if (candidate is State)
			{
				return true;
			}
			return false;
		}
		
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
			// A null source with a non-null target is a caller error. Both null is simply
			// rejected.
			if (candidateSource == null)
			{
				if (candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				return false;
			}
			bool canAcceptSource = CanAcceptSource(candidateSource);
			// Without a target, only the source type is tested, so any StateMachine qualifies.
			if (!canAcceptSource || candidateTarget == null)
			{
				return canAcceptSource;
			}
			if (candidateSource is StateMachine)
			{
				if (candidateTarget is State)
				{
					StateMachine stateMachine = (StateMachine)candidateSource;
					State targetState = (State)candidateTarget;
					// A state that is already the initial state of some machine cannot be linked
					// again.
					if (targetState == null || StateMachineHasOneInitialState.GetLinkToStateMachine(targetState) != null)
					{
						return false;
					}
					// A machine that already has an initial state accepts no second one. This
					// enforces one initial state per machine.
					if (stateMachine == null || StateMachineHasOneInitialState.GetLinkToInitialState(stateMachine) != null)
					{
						return false;
					}
					if (targetState == null ||
						stateMachine == null ||
						StateMachineHasOneInitialState.GetLinks(stateMachine, targetState).Count > 0)
					{
						return false;
					}
					return true;
				}
			}
			return false;
		}
		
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
			// Fails with InvalidOperationException when the checks reject the pair, for example
			// when the machine already has an initial state.
			if (CanAcceptSourceAndTarget(source, target))
			{
				if (source is StateMachine)
				{
					if (target is State)
					{
						StateMachine stateMachine = (StateMachine)source;
						State targetState = (State)target;
						// Adding this link fires StateMachineInitialStateAddImpliesStateKind,
						// which marks the state Initial.
						ElementLink newElementLink = new StateMachineHasOneInitialState(stateMachine, targetState);
						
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
