using System;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Diagrams = Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSm
{
	#region FixUpDiagram AddRule
	/// <summary>
	/// FixUpDiagram : AddRule
	/// This rule is fired when one of the following elements is added:
	/// State
	/// Transition
	/// </summary>
	[RuleOnAttribute(typeof(Transition), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOnAttribute(typeof(State), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	internal sealed class FixUpDiagram : AddRule
	{
		/// AddRule: fired when a State or a Transition is added.
		/// <param name="e">ElementAddedEventArgs</param>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			// Null event arguments throw. The handlers below depend on the event's element.
			if (e == null)
				throw new System.ArgumentNullException("e");
			ModelElement element = e.ModelElement;
			// The element may already be deleted by the time a top-level commit rule runs.
			// Building a shape for it then would leave a view of a removed element.
			if (element.IsDeleted)
				return;
			ModelElement parentElement = null;
			if (element is ElementLink)
			{
				parentElement = GetParentForRelationship((ElementLink)element);
			}
			else if (element is State)
			{
				parentElement = GetParentForState((State)element);
			}
			// A null parent means a state with no state machine, or a link whose common container
			// could not be found. In both cases no shape is created.
			if(parentElement != null)
			{
				Diagram.FixUpDiagram(parentElement, element);
			}
		}
		/// <summary>
		/// Parent class for State is StateMachine.
		/// </summary>
		public static StateMachine GetParentForState(State root)
		{
			StateMachine parentElement = root.StateMachine;
			// This check returns the same null the next line would, so a state outside any state
			// machine yields null.
			if (parentElement == null) return null;
			return parentElement;
		}
		/// <summary>
		/// Returns the parent element for the rule using the supplied source and target of the relationship.
		/// </summary>
		/// <param name="elementLink">Source and target for this relationship are used to find the common root.</param>
		/// <returns>ModelElement</returns>
		private static ModelElement GetParentForRelationship(ElementLink elementLink)
		{
			System.Collections.ObjectModel.ReadOnlyCollection<ModelElement> linkedElements = elementLink.LinkedElements;
			// Only binary links have a source and a target to compare. Any other arity gets no
			// parent, so no view fix-up is done.
			if (linkedElements.Count == 2)
			{
				Diagrams.ShapeElement source = linkedElements[0] as Diagrams.ShapeElement;
				Diagrams.ShapeElement target = linkedElements[1] as Diagrams.ShapeElement;
				// A link end that is not itself a shape is resolved to its first shape
				// presentation on any view. Without a shape at both ends there is no parent chain
				// to compare.
				if (source == null)
				{
					LinkedElementCollection<Diagrams.PresentationElement> sourcePels = PresentationViewsSubject.GetPresentation(linkedElements[0]);
					// We're only looking for a pel that is parented
					// by a presentation element, no need to check views.
					foreach(Diagrams.PresentationElement presentationElement in sourcePels)
					{
						Diagrams.ShapeElement pelShape = presentationElement as Diagrams.ShapeElement;
						if (pelShape != null)
						{
							source = pelShape;
							break;
						}
					}
				}
				if (target == null)
				{
					LinkedElementCollection<Diagrams.PresentationElement> targetPels = PresentationViewsSubject.GetPresentation(linkedElements[1]);
					// We're only looking for a pel that is parented
					// by a presentation element, no need to check views.
					foreach(Diagrams.PresentationElement presentationElement in targetPels)
					{
						Diagrams.ShapeElement pelShape = presentationElement as Diagrams.ShapeElement;
						if (pelShape != null)
						{
							target = pelShape;
							break;
						}
					}
				}
				// Returning null makes ElementAdded skip the diagram fix-up for this link rather
				// than fail.
				if (source == null || target == null)
				{
					System.Diagnostics.Debug.Fail("Unable to find source and/or target shape for view fixup.");
					return null;
				}
				Diagrams.ShapeElement visitor = source.ParentShape;
				Diagrams.ShapeElement targetParent = target.ParentShape;
				// Find the closest parent shared by source and target
				while (visitor != targetParent && visitor != null)
				{
					Diagrams.ShapeElement targetParentVisitor = targetParent;
					while (visitor != targetParentVisitor && targetParentVisitor != null)
					{
						targetParentVisitor = targetParentVisitor.ParentShape;
					}
					if (visitor == targetParentVisitor)
					{
						break;
					}
					visitor = visitor.ParentShape;
				}
				// Loop up the tree until you find something that can contain a connector
				while (visitor != null && !(visitor is Diagrams.Diagram || visitor is Diagrams.SwimlaneShape))
				{
					visitor = visitor.ParentShape;
				}
				// If the chains share no container, visitor is null and the next line throws. The
				// assert only reports this in debug builds.
				System.Diagnostics.Debug.Assert(visitor != null && visitor.ModelElement != null, "Unable to find common parent for view fixup.");
				return visitor.ModelElement;
			}
			else
				return null;
		}
	}
	#endregion // FixUpDiagram AddRule

	#region CompartmentItemAddRule AddRule
	/// <summary>
	/// AddRule: typeof(StateHasEntryActions), FireTime=TopLevelCommit; InitiallyDisabled=true;
	/// AddRule: typeof(StateHasExitActions), FireTime=TopLevelCommit; InitiallyDisabled=true;
	/// The rule is fired when elements are added to a model and updates element linked
	/// to the modified relationship when the added element is aggregated within one
	/// of the relationships shape elements.
	/// </summary>
	[RuleOnAttribute(typeof(StateHasEntryActions), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOnAttribute(typeof(StateHasExitActions), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemAddRule : AddRule
	{
		/// AddRule: typeof(StateHasEntryActions), FireTime=TopLevelCommit; InitiallyDisabled=true;.
		/// AddRule: typeof(StateHasExitActions), FireTime=TopLevelCommit; InitiallyDisabled=true;.
		/// <param name="e">ElementAddedEventArgs</param>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			// Rule entry points always rebuild the compartments (repaintOnly false). The static
			// overload with the flag can be shared with callers that only need a repaint.
			ElementAdded(e, false);
		}

		/// <summary>
		/// Common handler for ElementAdded action for relationship compartment shapes
		/// Common handler for ElementAdded action for relationship compartment item shapes
		/// </summary>
		internal static void ElementAdded(ElementAddedEventArgs e, bool repaintOnly)
		{
			if (e == null)
				throw new ArgumentNullException("e");
			// No deleted check is made in the delete rule below. The link is already deleted
			// there, yet its state is still looked up.
			if (e.ModelElement.IsDeleted)
				return;

			// Update EntryActions StateShapes
			if (e.ModelElement is StateHasEntryActions)
			{
				StateHasEntryActions relInstance = (StateHasEntryActions)e.ModelElement;
				System.Collections.IEnumerable relatedElements = GetStateForStateShapeEntryActionsFromLastLink(relInstance);
				UpdateCompartments(relatedElements, typeof(StateShape), "EntryActions", repaintOnly);
			}
			// Update ExitActions StateShapes
			if (e.ModelElement is StateHasExitActions)
			{
				StateHasExitActions relInstance = (StateHasExitActions)e.ModelElement;
				System.Collections.IEnumerable relatedElements = GetStateForStateShapeExitActionsFromLastLink(relInstance);
				UpdateCompartments(relatedElements, typeof(StateShape), "ExitActions", repaintOnly);
			}
		}

		/// <summary>
		/// Parent class for StateHasEntryActions is State.
		/// </summary>
		internal static System.Collections.ICollection GetStateForStateShapeEntryActionsFromLastLink(StateHasEntryActions root)
		{
			State eParent = root.State;
			// An orphaned link or action yields an empty array, so UpdateCompartments loops zero
			// times and does nothing.
			if (eParent == null) return new ModelElement[0];
			return new ModelElement[] { eParent };
		}

		/// <summary>
		/// Parent class for EntryActions is State.
		/// </summary>
		internal static System.Collections.ICollection GetStateForStateShapeEntryActions(EntryAction root)
		{
			State eParent = root.State;
			if (eParent == null) return new ModelElement[0];
			return new ModelElement[] { eParent };
		}

		/// <summary>
		/// Parent class for StateHasExitActions is State.
		/// </summary>
		internal static System.Collections.ICollection GetStateForStateShapeExitActionsFromLastLink(StateHasExitActions root)
		{
			State eParent = root.State;
			if (eParent == null) return new ModelElement[0];
			return new ModelElement[] { eParent };
		}

		/// <summary>
		/// Parent class for ExitActions is State.
		/// </summary>
		internal static System.Collections.ICollection GetStateForStateShapeExitActions(ExitAction root)
		{
			State eParent = root.State;
			if (eParent == null) return new ModelElement[0];
			return new ModelElement[] { eParent };
		}

		/// <summary>
		/// Update the compartment shapes of the specified type associated with the source model elements
		/// </summary>
		/// <param name="elements">Enumeration of elements whose presentation elements will be evaluated</param>
		/// <param name="shapeType">CompartmentShape.CanRender must match this type for update</param>
		/// <param name="compartmentName">Name of the compartment to update</param>
		/// <param name="repaintOnly">true to simply invalidate the compartment shape, false to tear down and rebuild</param>
		internal static void UpdateCompartments(System.Collections.IEnumerable elements, Type shapeType, string compartmentName, bool repaintOnly)
		{
			// Every presentation of each element is visited, so a state shown on several diagrams
			// gets all of its shapes refreshed.
			foreach (ModelElement modelElement in elements)
			{
				LinkedElementCollection<PresentationElement> relatedPresentation = PresentationViewsSubject.GetPresentation(modelElement);
				foreach (PresentationElement presentationElement in relatedPresentation)
				{
					CompartmentShape compartmentShape;
					// The type check uses IsAssignableFrom, so shapes derived from StateShape are
					// updated too.
					if (null != (compartmentShape = presentationElement as CompartmentShape) &&
						shapeType.IsAssignableFrom(compartmentShape.GetType()))
					{
						// Invalidate only repaints the existing content. Re-initialising the
						// mapping rebuilds the compartment items from the model, which is needed
						// when items are added, removed or relabelled.
						if (repaintOnly)
						{
							compartmentShape.Invalidate();
						}
						else
						{
							CompartmentMapping[] mappings = compartmentShape.GetCompartmentMappings();
							int compartmentCount = mappings.Length;
							for (int i = 0; i < compartmentCount; ++i)
							{
								CompartmentMapping currentMap = mappings[i];
								// Compartment ids are matched by exact string, so "EntryActions"
								// and "ExitActions" must equal the ids of StateShape's mappings. A
								// renamed compartment would silently never be refreshed.
								if (currentMap.CompartmentId == compartmentName)
								{
									currentMap.InitializeCompartmentShape(compartmentShape);
									break; // Done with inner loop, on to next shape
								}
							}
						}
					}
				}
			}
		}
	}
	#endregion // CompartmentItemAddRule AddRule

	#region CompartmentItemDeleteRule DeleteRule
	/// <summary>
	/// DeleteRule: typeof(StateHasEntryActions), FireTime=TopLevelCommit; InitiallyDisabled=true;
	/// DeleteRule: typeof(StateHasExitActions), FireTime=TopLevelCommit; InitiallyDisabled=true;
	/// The rule is fired when elements are deleted from a model and updates element linked
	/// to the modified relationship when the deleted element was aggregated within one
	/// of the relationships shape elements. 
	/// </summary>
	[RuleOnAttribute(typeof(StateHasExitActions), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOnAttribute(typeof(StateHasEntryActions), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemDeleteRule : DeleteRule
	{
		/// DeleteRule: typeof(StateHasExitActions), FireTime=TopLevelCommit; InitiallyDisabled=true;.
		/// DeleteRule: typeof(StateHasEntryActions), FireTime=TopLevelCommit; InitiallyDisabled=true;.
		/// <param name="e">ElementDeletedEventArgs</param>
		public override void ElementDeleted(ElementDeletedEventArgs e)
		{
			ElementDeleted(e, false);
		}

		/// <summary>
		/// Common handler for ElementDeleted action for relationship compartment shapes
		/// Common handler for ElementDeleted action for relationship compartment item shapes
		/// </summary>
		internal static void ElementDeleted(ElementDeletedEventArgs e, bool repaintOnly)
		{
			// The deleted link's State role is read here. That state's compartment is rebuilt
			// without the removed action.
			if (e == null)
				throw new ArgumentNullException("e");

			// Update EntryActions StateShapes
			if (e.ModelElement is StateHasEntryActions)
			{
				StateHasEntryActions relInstance = (StateHasEntryActions)e.ModelElement;
				System.Collections.IEnumerable relatedElements = CompartmentItemAddRule.GetStateForStateShapeEntryActionsFromLastLink(relInstance);
				CompartmentItemAddRule.UpdateCompartments(relatedElements, typeof(StateShape), "EntryActions", repaintOnly);
			}
			// Update ExitActions StateShapes
			if (e.ModelElement is StateHasExitActions)
			{
				StateHasExitActions relInstance = (StateHasExitActions)e.ModelElement;
				System.Collections.IEnumerable relatedElements = CompartmentItemAddRule.GetStateForStateShapeExitActionsFromLastLink(relInstance);
				CompartmentItemAddRule.UpdateCompartments(relatedElements, typeof(StateShape), "ExitActions", repaintOnly);
			}
		}
	}
	#endregion // CompartmentItemDeleteRule DeleteRule

	#region CompartmentItemChangeRule ChangeRule
	/// <summary>
	/// ChangeRule: typeof(EntryAction), FireTime=TopLevelCommit; InitiallyDisabled=true;
	/// ChangeRule: typeof(ExitAction), FireTime=TopLevelCommit; InitiallyDisabled=true;
	/// The rule is fired when elements are property changed on a model and updates element linked
	/// to the modified relationship when the changed element was aggregated within one
	/// of the relationships shape elements.
	/// </summary>
	[RuleOnAttribute(typeof(EntryAction), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOnAttribute(typeof(ExitAction), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemChangeRule : ChangeRule
	{
		/// ChangeRule: typeof(EntryAction), typeof(ExitAction), FireTime=TopLevelCommit; InitiallyDisabled=true;.
		/// <param name="e">ElementPropertyChangedEventArgs</param>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			ElementPropertyChanged(e, false);
		}

		/// <summary>
		/// Common handler for ElementPropertyChanged action for relationship compartment shapes
		/// </summary>
		internal static void ElementPropertyChanged(ElementPropertyChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
				throw new ArgumentNullException("e");

			// Update EntryActions StateShapes
			if ((e.ModelElement is EntryAction) && (e.DomainProperty.Id == Action.LabelDomainPropertyId))
			{
				EntryAction element = (EntryAction)e.ModelElement;
				System.Collections.IEnumerable relatedElements = CompartmentItemAddRule.GetStateForStateShapeEntryActions(element);
				CompartmentItemAddRule.UpdateCompartments(relatedElements, typeof(StateShape), "EntryActions", repaintOnly);
			}
			// Update ExitActions StateShapes
			if ((e.ModelElement is ExitAction) && (e.DomainProperty.Id == Action.LabelDomainPropertyId))
			{
				ExitAction element = (ExitAction)e.ModelElement;
				System.Collections.IEnumerable relatedElements = CompartmentItemAddRule.GetStateForStateShapeExitActions(element);
				CompartmentItemAddRule.UpdateCompartments(relatedElements, typeof(StateShape), "ExitActions", repaintOnly);
			}
		}
	}
	#endregion // CompartmentItemChangeRule ChangeRule

	#region CompartmentItemRolePlayerChangeRule RolePlayerChangeRule
	/// <summary>
	/// RolePlayerChangeRule: typeof(StateHasEntryActions); FireTime=TopLevelCommit; InitiallyDisabled=true;
	/// RolePlayerChangeRule: typeof(StateHasExitActions); FireTime=TopLevelCommit; InitiallyDisabled=true;
	/// The rule is fired when role player changes on a model and updates element linked
	/// to the modified relationship when the RIs role player was previously or is currently
	/// aggregated within the RI's parent shape elements.
	/// </summary>
	[RuleOnAttribute(typeof(StateHasEntryActions), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOnAttribute(typeof(StateHasExitActions), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemRolePlayerChangeRule : RolePlayerChangeRule
	{
		/// RolePlayerChangeRule: typeof(StateHasEntryActions); FireTime=TopLevelCommit; InitiallyDisabled=true;.
		/// RolePlayerChangeRule: typeof(StateHasExitActions); FireTime=TopLevelCommit; InitiallyDisabled=true;.
		/// <param name="e">RolePlayerChangedEventArgs</param>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			RolePlayerChanged(e, false);
		}

		/// <summary>
		/// Common handler for RolePlayerChanged action for relationship compartment shapes
		/// Common handler for RolePlayerChanged action for relationship compartment item shapes
		/// </summary>
		internal static void RolePlayerChanged(RolePlayerChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
				throw new ArgumentNullException("e");

			// Update EntryActions StateShapes
			if (typeof(StateHasEntryActions).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// When the source role, the state, changes, the link's current state is refreshed.
				// When the target role changes, the state of the new action is refreshed instead.
				// The state that previously held the item is not refreshed in either branch.
				if (e.DomainRole.IsSource)
				{
					StateHasEntryActions relInstance = (StateHasEntryActions)e.ElementLink;
					System.Collections.IEnumerable relatedElements = CompartmentItemAddRule.GetStateForStateShapeEntryActionsFromLastLink(relInstance);
					CompartmentItemAddRule.UpdateCompartments(relatedElements, typeof(StateShape), "EntryActions", repaintOnly);
				}
				else
				{
					EntryAction relInstance = (EntryAction)e.NewRolePlayer;
					System.Collections.IEnumerable relatedElements = CompartmentItemAddRule.GetStateForStateShapeEntryActions(relInstance);
					CompartmentItemAddRule.UpdateCompartments(relatedElements, typeof(StateShape), "EntryActions", repaintOnly);
				}
			}
			// Update ExitActions StateShapes
			if (typeof(StateHasExitActions).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (e.DomainRole.IsSource)
				{
					StateHasExitActions relInstance = (StateHasExitActions)e.ElementLink;
					System.Collections.IEnumerable relatedElements = CompartmentItemAddRule.GetStateForStateShapeExitActionsFromLastLink(relInstance);
					CompartmentItemAddRule.UpdateCompartments(relatedElements, typeof(StateShape), "ExitActions", repaintOnly);
				}
				else
				{
					ExitAction relInstance = (ExitAction)e.NewRolePlayer;
					System.Collections.IEnumerable relatedElements = CompartmentItemAddRule.GetStateForStateShapeExitActions(relInstance);
					CompartmentItemAddRule.UpdateCompartments(relatedElements, typeof(StateShape), "ExitActions", repaintOnly);
				}
			}
		}
	}
	#endregion // CompartmentItemRolePlayerChangeRule RolePlayerChangeRule

	#region CompartmentItemRolePlayerPositionChangeRule RolePlayerPositionChangeRule
	/// <summary>
	/// RolePlayerPositionChangeRule: typeof(StateHasEntryActions); FireTime=TopLevelCommit; InitiallyDisabled=true;
	/// RolePlayerPositionChangeRule: typeof(StateHasExitActions); FireTime=TopLevelCommit; InitiallyDisabled=true;
	/// The rule is fired when role player position changes on a model and updates element linked
	/// to the modified relationship when the RIs role player was previously or is currently
	/// aggregated within the RI's parent shape elements.
	/// </summary>
	[RuleOnAttribute(typeof(StateHasEntryActions), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOnAttribute(typeof(StateHasExitActions), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemRolePlayerPositionChangeRule : RolePlayerPositionChangeRule
	{
		/// RolePlayerPositionChangeRule: typeof(StateHasEntryActions); FireTime=TopLevelCommit; InitiallyDisabled=true;.
		/// RolePlayerPositionChangeRule: typeof(StateHasExitActions); FireTime=TopLevelCommit; InitiallyDisabled=true;.
		/// <param name="e">RolePlayerOrderChangedEventArgs</param>
		public override void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e)
		{
			RolePlayerPositionChanged(e, false);
		}

		/// <summary>
		/// Common handler for RolePlayerPositionChanged action for relationship compartment shapes
		/// Common handler for RolePlayerPositionChanged action for relationship compartment item shapes
		/// </summary>
		internal static void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e, bool repaintOnly)
		{
			if (e == null)
				throw new ArgumentNullException("e");

			// Update StateShapes.EntryActions
			if (typeof(StateHasEntryActions).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				// A reorder reported from the action's side is ignored. Only a reorder of the
				// state's action list, where the counterpart is an action, triggers a refresh.
				if (!e.CounterpartDomainRole.IsSource)
				{
					EntryAction relTarget = (EntryAction)e.CounterpartRolePlayer;
					System.Collections.IEnumerable relatedElements = CompartmentItemAddRule.GetStateForStateShapeEntryActions(relTarget);
					CompartmentItemAddRule.UpdateCompartments(relatedElements, typeof(StateShape), "EntryActions", repaintOnly);
				}
			}
			// Update StateShapes.ExitActions
			if (typeof(StateHasExitActions).IsAssignableFrom(e.DomainRelationship.ImplementationClass))
			{
				if (!e.CounterpartDomainRole.IsSource)
				{
					ExitAction relTarget = (ExitAction)e.CounterpartRolePlayer;
					System.Collections.IEnumerable relatedElements = CompartmentItemAddRule.GetStateForStateShapeExitActions(relTarget);
					CompartmentItemAddRule.UpdateCompartments(relatedElements, typeof(StateShape), "ExitActions", repaintOnly);
				}
			}
		}
	}
	#endregion // CompartmentItemRolePlayerPositionChangeRule RolePlayerPositionChangeRule

	#region DecoratorPropertyChanged ChangeRule
	/// <summary>
	/// Rule that updates the visible text of generated decorators based on property values.
	/// </summary>
	[RuleOnAttribute(typeof(Transition), InitiallyDisabled=true)]
	internal sealed class DecoratorPropertyChanged : ChangeRule
	{
		/// <summary>
		/// Triggers repaint of all labels using the specified decorator after property changes.
		/// </summary>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			if (e == null)
				throw new ArgumentNullException("e");

			// Only the Label property drives the transition connector's text, so other property
			// changes cause no decorator update.
			if (e.DomainProperty.Id == Transition.LabelDomainPropertyId)
			{
				// Get decorator instance here (pattern instantiates them on demand)
				Diagrams.Decorator decorator = TransitionConnector.FindTransitionConnectorDecorator(@"LabelDecorator");
				// The decorator lookup may return null, for instance if no decorator of that name
				// exists. In that case nothing is updated.
				if (decorator != null)
				{
					decorator.UpdateDecoratorHostShapes(e.ModelElement, Transition.DomainClassId);
				}
			}
		}
	}
	#endregion // DecoratorPropertyChanged ChangeRule

	#region ConnectorRolePlayerChanged RolePlayerChangeRule
	/// <summary>
	/// Rule to make sure that FromShape and ToShape are non-null
	/// and consistent with Role Players.
	/// </summary>
	[RuleOn(typeof(Transition), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	internal sealed class ConnectorRolePlayerChanged : RolePlayerChangeRule
	{
		/// <summary>
		/// Rule that ensures that graphical connections to a state point are kept in synch with the
		/// underlying domain model when a domain model change is made.
		/// </summary>
		/// <param name="e"></param>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			if (e == null)
				throw new ArgumentNullException("e");

			// A transition can be drawn on several diagrams. Each connector for it is reconnected
			// or deleted on its own.
			ReadOnlyCollection<PresentationViewsSubject> presentationElements = PresentationViewsSubject.GetLinksToPresentation(e.ElementLink);
			foreach (PresentationViewsSubject presentation in presentationElements)
			{
				Diagrams.BinaryLinkShape theLink = presentation.Presentation as Diagrams.BinaryLinkShape;
				if (theLink != null)
				{
					LanguageSmDiagram theDiagram = theLink.Diagram as LanguageSmDiagram;
					// Only connectors on a LanguageSmDiagram are handled. That diagram type
					// supplies GetSourceAndTargetForConnector.
					if (theDiagram != null)
					{
						// A null new role player means the link end is gone. The connector is
						// deleted so it does not dangle.
						if (e.NewRolePlayer == null)
						{
							// The role player was removed, so the connector is deleted as well.
							theLink.Delete();
						}
						else
						{
							Diagrams.NodeShape newSource;
							Diagrams.NodeShape newTarget;
							theDiagram.GetSourceAndTargetForConnector(theLink, out newSource, out newTarget);

							// If either end has no node shape on this diagram, the connector
							// cannot be drawn and is deleted. This keeps FromShape and ToShape
							// non-null.
							if (newSource != null && newTarget != null)
							{
								// The ends are only assigned when they differ, so an unchanged
								// connector is not rerouted or marked dirty.
								if (!object.Equals(newSource, theLink.FromShape))
								{
									theLink.FromShape = newSource;
								}
								if (!object.Equals(theLink.ToShape, newTarget))
								{
									theLink.ToShape = newTarget;
								}
							}
							else
							{
								theLink.Delete();
							}
						}
					}
				}
			}
		}
	}
	#endregion // ConnectorRolePlayerChanged RolePlayerChangeRule
}
