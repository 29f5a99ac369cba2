using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Collections.Generic;

namespace Company.LanguageSm
{
	/// <summary>
	/// LanguageSmDiagram domain class.
	/// </summary>
	[CLSCompliant(true)]
	[DisplayNameResource("Company.LanguageSm.LanguageSmDiagram.DisplayName", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Company.LanguageSm.LanguageSmDiagram.Description", typeof(global::Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[DomainObjectId("596ebe43-8d33-48ef-8c8a-d63225983a32")]
	public class LanguageSmDiagram : Diagram
	{
		#region Constructor, domain class Id
		/// <summary>
		/// LanguageSmDiagram domain class constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public LanguageSmDiagram(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartition), propertyAssignments)
		{
		}		
		/// <summary>
		/// LanguageSmDiagram domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public LanguageSmDiagram(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// LanguageSmDiagram domain class Id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x596ebe43, 0x8d33, 0x48ef, 0x8c, 0x8a, 0xd6, 0x32, 0x25, 0x98, 0x3a, 0x32);
		#endregion

		#region Tool box filter attribute string

		// Filter attribute strings explicitly defined in the DSL definition
		private static ToolboxItemFilterAttribute[] toolboxFilters = new ToolboxItemFilterAttribute[]
		{
			new ToolboxItemFilterAttribute("LanguageSm.1.0", ToolboxItemFilterType.Require),
		};

		/// <summary>
		/// While this diagram is active, the toolbox shows only items carrying the "LanguageSm.1.0"
		/// filter. Because the filter type is Require, items without it are hidden.
		/// </summary>
		public override ICollection TargetToolboxItemFilterAttributes
		{
			get { return LanguageSmDiagram.toolboxFilters; }
		}
		#endregion

		#region Style Set
		/// <summary>
		/// Static, so the style set is built once and shared by every diagram of this class.
		/// </summary>
		private static StyleSet classStyleSet;
		/// <summary>
		/// The DomainClass StyleSet for this Diagram.
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get 
			{
				if (classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion

		#region Static ShapeField management
		
		/// <summary>
		/// Static and shared by every instance, created on the first read of ShapeFields. The
		/// parameter of InitializeShapeFields hides this field inside that method.
		/// </summary>
		private static IList<ShapeField> shapeFields;
		/// <summary>
		/// Initialize a CompartmentMapping that is specific to this diagram
		/// </summary>
		/// <param name="shapeFields">ShapeFields to add to</param>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);

			// Decorator bindings are made when each shape class initializes its decorators. The
			// handlers look decorators up by name, so those names must match the ones the shape
			// classes define.
			StateShape.DecoratorsInitialized += new EventHandler(StateShapeDecoratorMap.OnDecoratorsInitialized);
			TransitionConnector.DecoratorsInitialized += new EventHandler(TransitionConnectorDecoratorMap.OnDecoratorsInitialized);

		}

		/// <summary>
		/// The ShapeFields for this Diagram, created on first use.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
				return shapeFields;
			}
		}
	
        /// <summary>
        /// Binds State properties to StateShape decorators. The name text follows Name, and the
        /// start and stop icons follow Kind.
        /// </summary>
        internal static class StateShapeDecoratorMap
	    {
		    public static void OnDecoratorsInitialized(object sender, EventArgs e)
		    {
			    // Associate "Name" propertyId with decorator "NameDecorator"
			    ShapeElement shapeElement = (ShapeElement)sender;
			    AssociatedPropertyInfo associatedPropertyInfo = new AssociatedPropertyInfo(State.NameDomainPropertyId);
			    ShapeElement.FindDecorator(shapeElement.Decorators, "NameDecorator").AssociateValueWith(shapeElement.Store, associatedPropertyInfo);

			    // Associate "Kind" propertyId with decorator "StartIconDecorator"
   			    associatedPropertyInfo = new AssociatedPropertyInfo(State.KindDomainPropertyId);
			    // Visibility filter: the start icon shows only while Kind is "Initial" and the
			    // stop icon only while it is "Final". Any other Kind shows neither icon.
			    associatedPropertyInfo.FilteringValues.Add("Initial");
    			ShapeElement.FindDecorator(shapeElement.Decorators, "StartIconDecorator").AssociateVisibilityWith(shapeElement.Store, associatedPropertyInfo);

			    // Associate "Kind" propertyId with decorator "StopIconDecorator"
			    associatedPropertyInfo = new AssociatedPropertyInfo(State.KindDomainPropertyId);
			    associatedPropertyInfo.FilteringValues.Add("Final");
    			ShapeElement.FindDecorator(shapeElement.Decorators, "StopIconDecorator").AssociateVisibilityWith(shapeElement.Store, associatedPropertyInfo);
		    }	
        }
        /// <summary>
        /// Binds the connector's LabelDecorator text to the Transition's Label property.
        /// </summary>
        internal static class TransitionConnectorDecoratorMap
	    {
		    public static void OnDecoratorsInitialized(object sender, EventArgs e)
		    {
			    // Associate "Label" propertyId with decorator "LabelDecorator"
			    ShapeElement shapeElement = (ShapeElement)sender;
			    AssociatedPropertyInfo associatedPropertyInfo = new AssociatedPropertyInfo(Transition.LabelDomainPropertyId);
			    ShapeElement.FindDecorator(shapeElement.Decorators, "LabelDecorator").AssociateValueWith(shapeElement.Store, associatedPropertyInfo);

		    }	
        }

		#endregion

        #region Automatic Shape Handling

        /// <summary>
        /// Records whether the five store handlers are attached. It prevents adding them twice and
        /// makes Unsubscribe a no-op when nothing was added.
        /// </summary>
        private bool subscribedCompartmentItemsEvents;

        /// <summary>
        /// Does this diagram layout child shapes relative to their parents when created; or have them placed by the user.
        /// </summary>
        public override bool ShouldAutoPlaceChildShapes
        {
            get
            {
                return true;
            }
        }

        /// <summary>
		/// Hook up the events that will monitor for changes that should cause the creation,
		/// deletion or content update of the compartment shapes and compartment shape child items.
		/// Make sure to call UnsubscribeCompartmentItemsEvents if you call this method.
		/// </summary>
		/// <seealso cref="UnsubscribeCompartmentItemsEvents"/>
		public void SubscribeCompartmentItemsEvents()
		{
			// Does nothing when the handlers are already subscribed or when the diagram has no
			// store.
			if (!subscribedCompartmentItemsEvents && Store!=null)
			{
				subscribedCompartmentItemsEvents = true;
								this.Store.EventManagerDirectory.ElementAdded.Add(new EventHandler<ElementAddedEventArgs>(CompartmentItemAdded));
				this.Store.EventManagerDirectory.ElementDeleted.Add(new EventHandler<ElementDeletedEventArgs>(CompartmentItemDeleted));
				this.Store.EventManagerDirectory.ElementPropertyChanged.Add(new EventHandler<ElementPropertyChangedEventArgs>(CompartmentItemPropertyChanged));
				this.Store.EventManagerDirectory.RolePlayerChanged.Add(new EventHandler<RolePlayerChangedEventArgs>(CompartmentItemRolePlayerChanged));
				this.Store.EventManagerDirectory.RolePlayerOrderChanged.Add(new EventHandler<RolePlayerOrderChangedEventArgs>(CompartmentItemRolePlayerOrderChanged));			}
		}
		/// <summary>
		/// Unhook the events that monitor for changes that should cause the creation,
		/// deletion or content update of the compartment shapes and compartment shape child items.
		/// Does not remove any existing compartments or shapes.
		/// This method is called automatically during Dispose.
		/// </summary>
		/// <seealso cref="SubscribeCompartmentItemsEvents"/>
		public void UnsubscribeCompartmentItemsEvents()
		{
			if (subscribedCompartmentItemsEvents)
			{
				// Remove receives new delegate instances. Delegates compare equal by target and
				// method, so these match the ones added in SubscribeCompartmentItemsEvents.
				this.Store.EventManagerDirectory.ElementAdded.Remove(new EventHandler<ElementAddedEventArgs>(CompartmentItemAdded));
				this.Store.EventManagerDirectory.ElementDeleted.Remove(new EventHandler<ElementDeletedEventArgs>(CompartmentItemDeleted));
				this.Store.EventManagerDirectory.ElementPropertyChanged.Remove(new EventHandler<ElementPropertyChangedEventArgs>(CompartmentItemPropertyChanged));
				this.Store.EventManagerDirectory.RolePlayerChanged.Remove(new EventHandler<RolePlayerChangedEventArgs>(CompartmentItemRolePlayerChanged));
				this.Store.EventManagerDirectory.RolePlayerOrderChanged.Remove(new EventHandler<RolePlayerOrderChangedEventArgs>(CompartmentItemRolePlayerOrderChanged));
				// The flag is reset only after all five handlers are removed, so a later Subscribe
				// attaches them again.
				subscribedCompartmentItemsEvents = false;
			}
		}
		private void CompartmentItemAdded(object sender, ElementAddedEventArgs e)
		{
			CompartmentItemAddRule.ElementAdded(e, true);
		}
		private void CompartmentItemDeleted(object sender, ElementDeletedEventArgs e)
		{
			CompartmentItemDeleteRule.ElementDeleted(e, true);
		}
		private void CompartmentItemPropertyChanged(object sender, ElementPropertyChangedEventArgs e)
		{
			CompartmentItemChangeRule.ElementPropertyChanged(e, true);
		}
		private void CompartmentItemRolePlayerChanged(object sender, RolePlayerChangedEventArgs e)
		{
			CompartmentItemRolePlayerChangeRule.RolePlayerChanged(e, true);
		}
		private void CompartmentItemRolePlayerOrderChanged(object sender, RolePlayerOrderChangedEventArgs e)
		{
			CompartmentItemRolePlayerPositionChangeRule.RolePlayerPositionChanged(e, true);
		}
		/// <summary>
		/// Indicates whether the diagram should create a shape for the given element; it always does.
		/// </summary>
		/// <param name="element">A ModelElement.</param>
		/// <returns>true if the diagram should make a shape for the element</returns>		
		protected override bool ShouldAddShapeForElement(ModelElement element)
		{
			// Every element that reaches this check gets a shape. Which shape, if any, is decided
			// in CreateChildShape.
			return true;
		}

		/// <summary>
		/// Called when the child shape has been created (and attached to the diagram if it's a TopLevelShape), but before any elements are connected via links.
		/// Override this if you want to do any additional initialization with the new shape and this is the most appropriate point before connections are made.
		/// </summary>
		/// <param name="child">Shape created.</param>
		/// <param name="createdDuringViewFixup">True if created during a ViewFixupListener pass.</param>
		protected override void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
			// Connectors are wired to their end shapes at this point, before links are connected.
			// Every other shape takes the base behaviour.
			BinaryLinkShape connector = child as BinaryLinkShape;
			if (connector == null)
			{
				base.OnChildConfiguring(child, createdDuringViewFixup);
			}
			else
			{
				NodeShape source;
				NodeShape target;
				this.GetSourceAndTargetForConnector(connector, out source, out target);
				// Both ends should already have node shapes on this diagram. The assert fires only
				// in debug builds, and Connect is called either way.
				Debug.Assert(source != null && target != null, "Unable to find source and target shapes for connector.");
				connector.Connect(source, target);
			}
		}

		/// <summary>
		/// If the specified connector is attached to any manually-created model elements, then find the appropriate
		/// shapes on this diagram for the source and target of the connector and return them.
		/// An existing source or target provided to this method will not be modified.
		/// </summary>
		/// <param name="connector">Connector shape being attached.</param>
		/// <param name="sourceShape">Source shape.</param>
		/// <param name="targetShape">Target shape.</param>
		internal void GetSourceAndTargetForConnector(BinaryLinkShape connector, out NodeShape sourceShape, out NodeShape targetShape)
		{
			// Initialize out parameters
			sourceShape = null;
			targetShape = null;
			if (sourceShape == null || targetShape == null)
			{
				NodeShape[] modelElementEnds = this.GetEndShapesForConnector(connector);
				if (sourceShape == null)
				{
					sourceShape = modelElementEnds[0];
				}
				if (targetShape == null)
				{
					targetShape = modelElementEnds[1];
				}
			}
		}

		/// <summary>
		/// Returns a two-slot array with the source at index 0 and the target at index 1. A slot
		/// stays null when that link end has no node shape on this diagram, or when the connector's
		/// element is not an ElementLink.
		/// </summary>
		private NodeShape[] GetEndShapesForConnector(BinaryLinkShape connector)
		{
			
			ElementLink modelElement = connector.ModelElement as ElementLink;
			NodeShape source = null;
			NodeShape target = null;
			if (modelElement != null)
			{
				ReadOnlyCollection<ModelElement> ends = modelElement.LinkedElements;
				// Only links with exactly two ends are handled. For any other count both slots
				// stay null.
				if (ends.Count == 2)
				{		
					// Locate the other presentation connected to the opposite end
					// by looking for a shape that has the same model element
					// and is owned by this diagram.
					Diagram myDiagram = this.Diagram;
					// The first node shape found on this diagram is used. Shapes for the same
					// element on other diagrams are ignored.
					foreach (PresentationElement otherPresentation in PresentationViewsSubject.GetPresentation(ends[0]))
					{
						NodeShape nshape = otherPresentation as NodeShape;
						if (nshape != null && nshape.Diagram == myDiagram)
						{
							source = nshape;
							break;
						}
					}

					// Locate the other presentation connected to the opposite end
					// by looking for a shape that has the same model element
					// and is owned by this diagram.
					foreach (PresentationElement otherPresentation in PresentationViewsSubject.GetPresentation(ends[1]))
					{
						NodeShape nshape = otherPresentation as NodeShape;
						if (nshape != null && nshape.Diagram == myDiagram)
						{
							target = nshape;
							break;
						}
					}
				}
				else
				{
					Debug.Assert(false, "Binary link shape created for non-binary link.");
				}
			}
			return (new NodeShape[2] { source, target });
		}


		/// <summary>
		/// Creates a shape for a model element
		/// </summary>
		/// <param name="element">The model element that will be represented by the shape.</param>
		/// <returns>New shape, or <see langword="null">null</see> to make no shape for the specified element.</returns>
		protected override ShapeElement CreateChildShape(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (element is State)
			{
				StateShape stateShape = new StateShape(Partition);
				// The size is set before the shape is returned, so it is already in place when the
				// diagram auto-places the child.
				if (stateShape != null) stateShape.Size = stateShape.DefaultSize;
				return stateShape;
			}
			else if (element is Transition)
			{
				// A transition gets a connector, whose ends are attached later in
				// OnChildConfiguring.
				return new TransitionConnector(Partition);
			}
			// Any other element falls through to the base class, which may return null to create
			// no shape.
			return base.CreateChildShape(element);
		}

		/// <summary>
		/// Called when the user mouses over this diagram so that we can change tools on the fly to assist the user.
		/// Since Connect actions work most of the time, we only swap out connectors tools if a specific case
		/// is explicitly denied.
		/// </summary>
		/// <param name="pointArgs">Coordinates of the mouse pointer.</param>
		public override void OnViewMouseEnter(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPointEventArgs pointArgs)
		{
			if (pointArgs == null)
				throw new System.ArgumentNullException("pointArgs");

			DiagramView activeDiagramView = this.ActiveDiagramView;
			if (activeDiagramView != null)
			{
				MouseAction actionToSet = null;
				// When the selected toolbox item carries the "Transition.1.0" filter, the
				// transition connect action becomes the mouse action. Otherwise the active action
				// is cleared back to the default.
				if (activeDiagramView.SelectedToolboxItemSupportsFilterString("Transition.1.0"))
				{
					// The action is built once per diagram and then reused. Its deactivation
					// handler is added only at creation, so it is never attached twice.
					if (transitionConnectAction == null)
					{
						transitionConnectAction = new TransitionConnectAction(this);
						transitionConnectAction.MouseActionDeactivated += new MouseAction.MouseActionDeactivatedEventHandler(OnConnectActionDeactivated);
					}
					actionToSet = transitionConnectAction;
				}
				else // no special restriction, we go with the default
				{
					actionToSet = null;
				}

				// The action is assigned only when it differs, which leaves an action that is
				// already active untouched.
				if (pointArgs.DiagramClientView.ActiveMouseAction != actionToSet)
				{
					pointArgs.DiagramClientView.ActiveMouseAction = actionToSet;
				}
			}

		}

		/// <summary>
		/// Once a connect action ends, the selected toolbox item is reported as used.
		/// </summary>
		private void OnConnectActionDeactivated(object sender, DiagramEventArgs e)
		{
			DiagramView diagramView = this.ActiveDiagramView;
			if (diagramView != null && diagramView.Toolbox != null)
			{
				diagramView.Toolbox.SelectedToolboxItemUsed();
			}
		}

		#region TransitionConnectAction member

		private TransitionConnectAction transitionConnectAction;
		#endregion

		/// <summary>
		/// Handle any cleanup when the diagram is disposed
		/// </summary>
		/// <param name="disposing">True if we are disposing</param>
		protected override void Dispose(bool disposing)
		{
			// base.Dispose sits in finally, so it runs even if the cleanup here throws.
			try
			{
				if (disposing)
				{
					// The connect action is disposed and the reference dropped, so a later
					// mouse-enter would build a new one.
					if (transitionConnectAction != null)
					{
						transitionConnectAction.Dispose();
						transitionConnectAction = null;
					}
                    // Detaches the store handlers so the store no longer calls into a disposed
                    // diagram.
                    UnsubscribeCompartmentItemsEvents();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
        #endregion
	}
}
