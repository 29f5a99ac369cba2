using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;


namespace Company.LanguageSM
{
	/// <summary>
	/// Diagram LanguageSMDiagram.
	/// </summary>
	
	partial class LanguageSMDiagram
	{
		#region Constants
		/// <summary>
		/// Filter strings from toolbox.
		/// </summary>
		private static global::System.ComponentModel.ToolboxItemFilterAttribute[] toolboxFilters = new global::System.ComponentModel.ToolboxItemFilterAttribute[]
		{
			new global::System.ComponentModel.ToolboxItemFilterAttribute(global::Company.LanguageSM.LanguageSMToolboxHelper.ToolboxFilterString, global::System.ComponentModel.ToolboxItemFilterType.Require),
		};
		#endregion
	
		#region construction/initialization

		/// <summary>Called when this diagram has been created to initialize its styles.</summary>
		/// <returns>StyleSet for this diagram.</returns>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				// Lazily built once and stored in a static field, so every LanguageSMDiagram
				// instance shares one style set.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		private static StyleSet classStyleSet;

		/// <summary>
		/// Gets the shape fields used to create the mapping between decorators in this
		/// diagram and the elements that provide the text for the decorator.
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				// Also static: the shape fields, and the decorator handlers hooked while they are
				// created, are set up only once per process.
				if (shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		private static IList<ShapeField> shapeFields;
		#endregion
	
		#region serialization and dynamic data accessors

		/// <summary>
		/// List of toolbox filter strings used by child shapes of this diagram.
		/// </summary>
		public override System.Collections.ICollection TargetToolboxItemFilterAttributes
		{
			get { return toolboxFilters; }
		}
		#endregion

		#region PEL and ModelElement management

		/// <summary>
		/// Whether the diagram should automatically place the shapes
		/// created for its child elements.
		/// </summary>
		/// <value>true</value>
		public override bool ShouldAutoPlaceChildShapes
		{
			get { return true; }
		}
		#endregion

		#region compartment item add, change, and delete handling


		private bool subscribedCompartmentItemsEvents;
		/// <summary>
		 /// Subscribes compartment item event handlers. Should be called in InitializeResources.
		 /// </summary>
		public void SubscribeCompartmentItemsEvents()
		{
			// The flag keeps handlers from being added twice; with no Store nothing is subscribed
			// and a later call can try again.
			if (!subscribedCompartmentItemsEvents)
			{
				if (Store != null)
				{
					subscribedCompartmentItemsEvents = true;
					Store.EventManagerDirectory.ElementAdded.Add(new EventHandler<ElementAddedEventArgs>(CompartmentItemAdded));
					Store.EventManagerDirectory.ElementDeleted.Add(new EventHandler<ElementDeletedEventArgs>(CompartmentItemDeleted));
					Store.EventManagerDirectory.ElementPropertyChanged.Add(new EventHandler<ElementPropertyChangedEventArgs>(CompartmentItemPropertyChanged));
					Store.EventManagerDirectory.RolePlayerChanged.Add(new EventHandler<RolePlayerChangedEventArgs>(CompartmentItemRolePlayerChanged));
					Store.EventManagerDirectory.RolePlayerOrderChanged.Add(new EventHandler<RolePlayerOrderChangedEventArgs>(CompartmentItemRolePlayerOrderChanged));
				}
			}
		}
		/// <summary>
		 /// Unsubscribes compartment item event handlers. 
		 /// </summary>
		public void UnsubscribeCompartmentItemsEvents()
		{
			if (subscribedCompartmentItemsEvents)
			{
				// Removal relies on delegate equality: a new delegate to the same method on the
				// same instance matches the one added.
				Store.EventManagerDirectory.ElementAdded.Remove(new EventHandler<ElementAddedEventArgs>(CompartmentItemAdded));
				Store.EventManagerDirectory.ElementDeleted.Remove(new EventHandler<ElementDeletedEventArgs>(CompartmentItemDeleted));
				Store.EventManagerDirectory.ElementPropertyChanged.Remove(new EventHandler<ElementPropertyChangedEventArgs>(CompartmentItemPropertyChanged));
				Store.EventManagerDirectory.RolePlayerChanged.Remove(new EventHandler<RolePlayerChangedEventArgs>(CompartmentItemRolePlayerChanged));
				Store.EventManagerDirectory.RolePlayerOrderChanged.Remove(new EventHandler<RolePlayerOrderChangedEventArgs>(CompartmentItemRolePlayerOrderChanged));
				subscribedCompartmentItemsEvents = false;
			}
		}
		private void CompartmentItemAdded(object sender, ElementAddedEventArgs e)
		{
			// Store events arrive outside the rule transaction, for example on undo and redo, so
			// they only repaint.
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
		#endregion

		#region Responsibilities
		/// <summary>
		/// Determine if this element should be added to this diagram.
		/// In the autogenerated code, always add it.
		/// </summary>
		protected override bool ShouldAddShapeForElement(ModelElement element)
		{
			// Every child element gets a shape; nothing is filtered out.
			return true;
		}

		/// <summary>
		/// Initialize all shapes on the newly added child shape.
		/// </summary>
		protected override void OnChildConfiguring(Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement child, bool createdDuringViewFixup)
		{
			BinaryLinkShape connector = child as BinaryLinkShape;
			// Non-connector shapes take the default configuration; connectors need their two end
			// shapes wired explicitly.
			if (connector == null)
			{
				base.OnChildConfiguring(child, createdDuringViewFixup);
				return;
			}
			
			NodeShape fromShape;
			NodeShape toShape;
			
			GetSourceAndTargetForConnector( connector, out fromShape, out toShape );
			// If an end shape is missing, release builds pass null into Connect.
			System.Diagnostics.Debug.Assert(fromShape != null && toShape != null, "Unable to find source and target shapes for connector.");

			connector.Connect( fromShape, toShape );
		}

		
		/// <summary>
		/// Determines the correct source and target for the <paramref name="connector"/>.
		/// </summary>
		/// <param name="connector">The connector to get the source and target for.</param>
		/// <param name="sourceShape">The source of the connector.</param>
		/// <param name="targetShape">The target of the connector.</param>
		internal void GetSourceAndTargetForConnector(BinaryLinkShape connector, out NodeShape sourceShape, out NodeShape targetShape)
		{
			// Both outputs start null so the detection below always runs; shapes[0] is the source
			// and shapes[1] the target.
			sourceShape = null;
			targetShape = null;
			
			// If we don't get both, try to map by detection.
			if (sourceShape == null || targetShape == null)
			{
				NodeShape[] shapes = GetEndShapesForConnector(connector);
				
				if (sourceShape == null)
					sourceShape = shapes[0];

				if (targetShape == null)
					targetShape = shapes[1];
			}
		}

		private NodeShape[] GetEndShapesForConnector(BinaryLinkShape connector)
		{
			ElementLink link = connector.ModelElement as ElementLink;
			NodeShape sourceShape = null;
			NodeShape targetShape = null;
			
			if (link != null)
			{
				ReadOnlyCollection<ModelElement> linkedElements = link.LinkedElements;
				
				// Role 0 of the link is used as the source and role 1 as the target.
				if (linkedElements.Count == 2)
				{
					Diagram thisDiagram = Diagram;
	
					LinkedElementCollection<PresentationElement> relatedShapes = PresentationViewsSubject.GetPresentation(linkedElements[0]);
					foreach (PresentationElement p in relatedShapes)
					{
						NodeShape shape = p as NodeShape;
						// Only shapes on this same diagram are accepted, so a presentation of the
						// element on another diagram is not connected to.
						if (shape != null && shape.Diagram == thisDiagram)
						{
							sourceShape = shape;
							break;
						}
					}
			
					relatedShapes = PresentationViewsSubject.GetPresentation(linkedElements[1]);
					foreach (PresentationElement p in relatedShapes)
					{
						NodeShape shape = p as NodeShape;
						if (shape != null && shape.Diagram == thisDiagram)
						{
							targetShape = shape;
							break;
						}
					}
				}
			}
			return new NodeShape[] { sourceShape, targetShape };
		}

		/// <summary>
		/// Create a new shape for the child element, based on its metaclass.
		/// </summary>
		/// <param name="element">The element to create the shape for.</param>
		/// <returns>The new shape.</returns>
		protected override ShapeElement CreateChildShape(ModelElement element)
		{
			// if this is a child of the diagram then we must base the shape's class on the element's class.
			if (element is State)
			{
				StateShape shape = new StateShape(Partition
					#region Property assignment
 					#endregion
 					);
				// A new state shape starts at its default size; auto placement then sets its
				// position.
				if (shape != null) shape.Size = shape.DefaultSize;
				return shape;
			}
			else if (element is Transition)
			{
				TransitionConnector shape = new TransitionConnector(Partition
					#region Property assignment
 					#endregion
 					);
				return shape;
			}
			
			return base.CreateChildShape(element);
		}
		
        #endregion

		#region shape fields and decorators

		/// <summary>
		/// Sets up mapping to link decorators with domain properties. Called by the DSL.
		/// </summary>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			// Static events: these handlers bind the decorators on every StateShape and
			// TransitionConnector created afterwards.
			StateShape.DecoratorsInitialized += new EventHandler(StateShapeDecoratorMap.OnDecoratorsInitialized);
			TransitionConnector.DecoratorsInitialized += new EventHandler(TransitionConnectorDecoratorMap.OnDecoratorsInitialized);
		}

		#endregion

		#region Mouse handling

		/// <summary>
		/// Determines if a filter string is supported by the selected toolbox item.
		/// </summary>
		/// <param name="activeView">Diagram's active view.</param>
		/// <param name="filter">Filter string being tested.</param>
		/// <returns>true if the selected toolbox item supports the filter string.</returns>
		protected virtual bool SelectedToolboxItemSupportsFilterString(DiagramView activeView, string filter)
		{
			return activeView.SelectedToolboxItemSupportsFilterString(filter);
		}

		/// <summary>
		/// Determines what action to take when the mouse enters the diagram view.
		/// </summary>
		/// <param name="pointArgs">The event argument that describe the event.</param>
		public override void OnViewMouseEnter(DiagramPointEventArgs pointArgs)
		{
			if (pointArgs == null) throw new ArgumentNullException("pointArgs");

			DiagramView activeView = ActiveDiagramView;
			if (activeView != null)
			{
				MouseAction action = null;

				// The filter string must match the toolbox item's filter exactly as spelled for
				// the connect tool to activate.
				if (SelectedToolboxItemSupportsFilterString(activeView, LanguageSMToolboxHelper.TansitionFilterString))
				{
					// The connect action is created once per diagram and reused, so its
					// deactivation handler is attached only once.
					if (transitionConnectAction == null)
					{
						transitionConnectAction = new TransitionConnectAction(this);
						transitionConnectAction.MouseActionDeactivated += new MouseAction.MouseActionDeactivatedEventHandler(OnConnectActionDeactivated);
					}

					action = transitionConnectAction;
				}
				else
				{
					action = null;
				}

				// Setting ActiveMouseAction deactivates the current action; the flag marks that
				// change as coming from here.
				if (pointArgs.DiagramClientView.ActiveMouseAction != action)
				{
					try
					{
						changingMouseAction = true;
						pointArgs.DiagramClientView.ActiveMouseAction = action;
					}
					finally
					{
						// Cleared in finally so a throwing setter does not leave later
						// deactivations ignored.
						changingMouseAction = false;
					}
				}
			}
		}

		private bool changingMouseAction;
		private TransitionConnectAction transitionConnectAction;

		void OnConnectActionDeactivated(object sender, DiagramEventArgs e)
		{
			this.OnMouseActionDeactivated();
		}

		/// <summary>
		/// Determines what action to take for MouseActionDeactivated method of diagram.
		/// </summary>
		protected virtual void OnMouseActionDeactivated()
		{
			DiagramView activeView = ActiveDiagramView;
			if (activeView != null && activeView.Toolbox != null)
			{
				// A deactivation caused by switching actions here must not mark the toolbox item
				// as used; only a completed connect does.
				if (!this.changingMouseAction)
				{
					activeView.Toolbox.SelectedToolboxItemUsed();
				}
			}
		}

		#endregion

		#region Dispose
		
		/// <summary>
		/// Disposes allocated resources.
		/// </summary>
		/// <param name="disposing">True if explicitly disposing.</param>
		protected override void Dispose(bool disposing)
		{
			// base.Dispose runs even if disposing the action or unsubscribing throws.
			try
			{
				if (disposing)
				{
					if (this.transitionConnectAction != null)
					{
						this.transitionConnectAction.Dispose();
						this.transitionConnectAction = null;
					}
					// Without unsubscribing, the store would keep this diagram alive through its
					// event handlers.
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
