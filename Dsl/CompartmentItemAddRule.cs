using System.Collections;
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	/// <summary>
	/// AddRule on StateHasEntryAction for StateShape
	/// </summary>
	[RuleOn(typeof(StateHasEntryAction), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // CompartmentItemAddRule
	[RuleOn(typeof(StateHasExitAction), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)] // CompartmentItemAddRule
	internal sealed class CompartmentItemAddRule : AddRule
	{
		#region IElementAdded Implementation
		/// <summary>
		/// Called when a new element is being added.
		/// </summary>
		/// <param name="e">ElementAdded event arguments.</param>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			// As a store rule it recalculates the compartment layout rather than only repainting.
			ElementAdded(e, false);
		}
		
		/// <summary>
		/// Called when a new element is being added.
		/// </summary>
		/// <param name="e">ElementAdded event arguments.</param>
		/// <param name="repaintOnly">Only repaint and don't recalculate on this update</param>
		internal static void ElementAdded(ElementAddedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			// A link removed again before commit no longer needs its compartment refreshed.
			if (e.ModelElement.IsDeleted)
			{
				return;
			}

			IEnumerable affectedElements;
			
			// Entry and exit links are checked separately so each refreshes only its own
			// compartment on the StateShape.
			if (e.ModelElement is StateHasEntryAction)
			{
				affectedElements = GetStateForStateShapeEntryActionsFromLastLink((StateHasEntryAction)e.ModelElement);
				// The compartment name must equal the CompartmentId in the shape's mappings, or
				// nothing is updated.
				UpdateCompartments(affectedElements, typeof(StateShape), "EntryActions", repaintOnly);
			}
			if (e.ModelElement is StateHasExitAction)
			{
				affectedElements = GetStateForStateShapeExitActionsFromLastLink((StateHasExitAction)e.ModelElement);
				UpdateCompartments(affectedElements, typeof(StateShape), "ExitActions", repaintOnly);
			}
		}
		#endregion

		#region Misc
		/// <summary>
		/// Helper for StateShape(Entry Actions) event adds that takes a StateHasEntryAction fromt the
		/// domain model and returns all of the states on which it should
		/// trigger a shape compartment update
		/// </summary>
		internal static ICollection GetStateForStateShapeEntryActionsFromLastLink(StateHasEntryAction root)
		{
			State target = root.State;
			// An unattached link returns an empty array, so no shape is touched instead of failing
			// on null.
			return (target == null) ? new ModelElement[0] : (new ModelElement[]{target});
		}
		/// <summary>
		/// Helper for EntryAction.State DomainRole
		/// </summary>
		internal static ICollection GetStateForStateShapeEntryActions(EntryAction root)
		{
			State target = root.State;
			return (target == null) ? new ModelElement[0] : (new ModelElement[]{target});
		}
		/// <summary>
		/// Helper for StateShape(Exit Actions) event adds that takes a StateHasExitAction fromt the
		/// domain model and returns all of the states on which it should
		/// trigger a shape compartment update
		/// </summary>
		internal static ICollection GetStateForStateShapeExitActionsFromLastLink(StateHasExitAction root)
		{
			State target = root.State;
			return (target == null) ? new ModelElement[0] : (new ModelElement[]{target});
		}
		/// <summary>
		/// Helper for ExitAction.State DomainRole
		/// </summary>
		internal static ICollection GetStateForStateShapeExitActions(ExitAction root)
		{
			State target = root.State;
			return (target == null) ? new ModelElement[0] : (new ModelElement[]{target});
		}
		/// <summary>
		/// Finds the compartment shape associated with the compartement name.
		/// Simulates a change on it so the corresponding shape gets invalidated
		/// and recalculation of offsets and sizes is triggered.
		/// </summary>
		internal static void UpdateCompartments(IEnumerable elements, Type shapeType, string compartmentName, bool repaintOnly)
		{
			// Each model element can appear on several diagrams, so every presentation of it is
			// visited.
			foreach(ModelElement element in elements)
			{
				LinkedElementCollection<PresentationElement> pels = PresentationViewsSubject.GetPresentation(element);

				foreach (PresentationElement p in pels)
				{
					CompartmentShape compartmentShape = p as CompartmentShape;
					// IsAssignableFrom also accepts subclasses of the requested shape type.
					if (compartmentShape != null && shapeType.IsAssignableFrom(compartmentShape.GetType()))
					{
						// Repainting only invalidates the drawing; the full path rebuilds the
						// compartment items from the model.
						if (repaintOnly)
						{
							compartmentShape.Invalidate();
						}
						else
						{
							foreach (CompartmentMapping mapping in compartmentShape.GetCompartmentMappings())
							{
								// Only the first mapping with the matching id is rebuilt; the
								// others are left as they are.
								if (mapping.CompartmentId == compartmentName)
								{
									mapping.InitializeCompartmentShape(compartmentShape);
									break;
								}
							}
						}
					}
				}
			}
		}
		#endregion
	}
}
