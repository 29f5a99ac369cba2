using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	/// <summary>
	/// AddRule FixUpDiagramBase.
	/// Base class for the rules that repopulate the diagram when elements are added.
	/// </summary>
	internal class FixUpDiagramBase : AddRule
	{
		/// <summary>
		/// Function to test if this element rule should be skipped. Default implementation
		/// skips deleting elements, but derived algorithms can override this.
		/// </summary>
		virtual protected bool SkipFixup(ModelElement childElement)
		{
			// An element added and deleted inside the same transaction is still reported at
			// top-level commit; skipping it avoids creating a shape for something that no longer
			// exists.
			return childElement.IsDeleted;
		}
	}

	/// <summary>
	/// AddRule FixUpDiagram for Transition and State.
	/// This rules creates the ShapeElement corresponding to the added element
	/// on the diagram.
	/// </summary>
	[RuleOn(typeof(Transition), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)] // FixUpDiagram
	[RuleOn(typeof(State), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)] // FixUpDiagram
	internal sealed class FixUpDiagram : FixUpDiagramBase
	{
			/// <summary>
			/// Called when a new element is being added.
			/// </summary>
			/// <param name="e">ElementAdded event arguments.</param>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			// Guards against a direct call with null arguments; the rule engine itself always
			// passes an event.
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}

			ModelElement newElement = e.ModelElement;

			if (SkipFixup(newElement))
			{
				return;
			}

			// Links are placed under the common container of their end shapes, states under their
			// state machine; anything else gets no shape.
			ModelElement parentElement;
			if (newElement is ElementLink)
			{
				parentElement = GetParentForRelationship((ElementLink)newElement);
			}
			else if (newElement is State)
			{
				parentElement = GetParentForState((State)newElement);
			}
			else
			{
				parentElement = null;
			}

			// With no parent found nothing is drawn, so a State not yet owned by a StateMachine
			// stays off the diagram.
			if (parentElement != null)
			{
				Microsoft.VisualStudio.Modeling.Diagrams.Diagram.FixUpDiagram(parentElement, newElement);
			}
		}

		public static StateMachine GetParentForState(State root)
		{
			// The state's owning machine is the diagram's subject, so its shape is what the
			// state's shape gets added under.
			StateMachine parentElement = root.StateMachine;
			if (parentElement == null)
				return null;
			return parentElement;
		}

		private static ModelElement GetParentForRelationship(ElementLink elementLink)
		{
			ReadOnlyCollection<ModelElement> linkedElements = elementLink.LinkedElements;
			// Only binary links are handled; any other arity yields null and no connector.
			if (linkedElements.Count == 2)
			{
				ModelElement source = linkedElements[0];
				ModelElement target = linkedElements[1];

				ShapeElement sourceShape = source as ShapeElement;
				ShapeElement targetShape = target as ShapeElement;
				if (sourceShape == null)
				{
					// A model element may have several presentations; the first ShapeElement found
					// is taken as the end of the connector.
					LinkedElementCollection<PresentationElement> pels = PresentationViewsSubject.GetPresentation(source);
					foreach (PresentationElement p in pels)
					{
						ShapeElement s = p as ShapeElement;
						if (s != null)
						{
							sourceShape = s;
							break;
						}
					}
				}
				if (targetShape == null)
				{
					LinkedElementCollection<PresentationElement> pels = PresentationViewsSubject.GetPresentation(target);
					foreach (PresentationElement p in pels)
					{
						ShapeElement s = p as ShapeElement;
						if (s != null)
						{
							targetShape = s;
							break;
						}
					}
				}
				// Both end shapes must already exist, which is why link rules run at a higher
				// priority number than State rules (300100 against 300020).
				if (sourceShape == null || targetShape == null)
				{
					System.Diagnostics.Debug.Fail("Unable to find source and/or target shape for view fixup.");
					return null;
				}

				ShapeElement sourceParent = sourceShape.ParentShape;
				ShapeElement targetParent = targetShape.ParentShape;

				// Walks the source's ancestors upward; for each one the inner loop checks whether
				// it is also an ancestor of the target, so the first hit is the nearest common
				// parent.
				while (sourceParent != targetParent && sourceParent != null)
				{
					// If we cannot find a match, make sure we can go all the way up
					ShapeElement tParent = targetParent;
					while (sourceParent != tParent && tParent != null)
					{
						tParent = tParent.ParentShape;
					}
					if (sourceParent == tParent)
					{
						// Found a match upward
						break;
					}
					// No match at this level: step up one and try again, ending at null if the two
					// shapes share no ancestor.
					sourceParent = sourceParent.ParentShape;
				}
				// The common parent may be a nested shape; climb further until a Diagram or
				// swimlane, the only containers connectors are fixed up under.
				while (sourceParent != null)
				{
					if (sourceParent is Diagram || sourceParent is SwimlaneShape)
					{
						break;
					}
					sourceParent = sourceParent.ParentShape;
				}
				System.Diagnostics.Debug.Assert(sourceParent != null && sourceParent.ModelElement != null, "Unable to find common parent for view fixup.");
				// If no container was found the assert fires in debug builds and this line throws
				// a NullReferenceException.
				return sourceParent.ModelElement;
			}
			return null;
		}
	}
}
