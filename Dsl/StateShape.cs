using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	/// <summary>
	/// Shape for State
	/// </summary>
	[DomainObjectId("c45355ef-a4b0-4344-b0a2-5571d7dfe82b")]
	[DomainModelOwner(typeof(LanguageSMDomainModel))]
	[global::System.CLSCompliant(true)]
	[DisplayNameResource("Company.LanguageSM.StateShape.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Company.LanguageSM.StateShape.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	public class StateShape : CompartmentShape
	{
		#region Shape styles and custom resources
		/// <summary>
		/// The class style set for this shape type
		/// </summary>
		private static StyleSet classStyleSet;
		/// <summary>
		/// Overrides ShapeElement.ClassStyleSet
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				// The style set is built once on first access and then shared by every StateShape.
				// Anything set through InitializeResources therefore applies to all states at once
				// and must not hold per-shape values.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion

		#region Fields creation
		private static IList<ShapeField> shapeFields;
		/// <summary>
		/// Overrides ShapeElement.ShapeFields
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				// There is one static field list for all StateShape instances, so fields added in
				// InitializeShapeFields must not carry per-shape data.
				if (shapeFields == null)
				{
					shapeFields = CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion

		#region Decorator creation
		private static IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		private static global::System.EventHandler decoratorsInitialized;
		/// <summary>Raised when static decorators have been initialized</summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				// This add is lock-free. It combines into a new delegate and publishes it only if
				// no other thread replaced the field since it was read; otherwise it retries with
				// the newer value. Without the loop, two concurrent subscriptions could lose a
				// handler.
				global::System.EventHandler oldEventHandler;
				global::System.EventHandler currentEventHandler = decoratorsInitialized;
				do
				{
					oldEventHandler = currentEventHandler;
					global::System.EventHandler newEventHandler = (global::System.EventHandler)global::System.Delegate.Combine(oldEventHandler, value);
					currentEventHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref decoratorsInitialized, newEventHandler, oldEventHandler);
				} while (!object.ReferenceEquals(currentEventHandler, oldEventHandler));
			}
			remove
			{
				// Removal uses the same compare-and-swap retry as add. Removing a handler that was
				// never added leaves the invocation list unchanged.
				global::System.EventHandler oldEventHandler;
				global::System.EventHandler currentEventHandler = decoratorsInitialized;
				do
				{
					oldEventHandler = currentEventHandler;
					global::System.EventHandler newEventHandler = (global::System.EventHandler)global::System.Delegate.Remove(oldEventHandler, value);
					currentEventHandler = global::System.Threading.Interlocked.CompareExchange<global::System.EventHandler>(ref decoratorsInitialized, newEventHandler, oldEventHandler);
				} while (!object.ReferenceEquals(currentEventHandler, oldEventHandler));
			}
		}
		/// <summary>
		/// Overrides ShapeElement.Decorators
		/// </summary>
		public override IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				// Decorators are created only while the static list is null, so
				// DecoratorsInitialized fires at most once. A handler added after the first access
				// to Decorators never runs.
				if (decorators == null)
				{
					decorators = CreateDecorators();
					if (decoratorsInitialized != null)
					{
						decoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Helper method to find a decorator by name in this shape type
		/// </summary>
		/// <param name="decoratorName">Decorator name</param>
		/// <returns>Decorator instance</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindStateShapeDecorator(string decoratorName)
		{
			// Returns null until some StateShape has read Decorators, which OnInitialize does. A
			// lookup made before any shape exists therefore finds nothing.
			if (decorators == null)
			return null;
			else return FindDecorator(decorators, decoratorName);
		}

	
		/// <summary>
		/// Overrides ShapeElement.OnInitialize()
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Ensure that the host shape is properly created and added to the set if needed
			foreach (Decorator decorator in Decorators)
			{
				// Only decorators with RequiresHost get a separate host shape. That host is
				// configured here for this instance and repositioned on the first bounds fixup.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion

		#region DefaultSize
		/// <summary>
		/// Overrides ShapeElement.DefaultSize
		/// </summary>
		public override SizeD DefaultSize
		{
			get
			{
				// The default size is 1.5 wide by 1 high, in diagram units.
				return new SizeD(1.5, 1d);
			}
		}
		#endregion

		#region Resources
		/// <summary>
		/// Overrides NodeShape.InitializeResources
		/// </summary>
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			BrushSettings backgroundBrush = new BrushSettings();
			// This brush overrides ShapeBackground on the shared class style set, so every
			// StateShape is drawn light blue.
			backgroundBrush.Color = Color.FromKnownColor(KnownColor.LightBlue);
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, backgroundBrush);
		}
		
		public override bool HasBackgroundGradient
		{
			get
			{
				// With the gradient on, the ShapeBackground colour is drawn as a gradient running
				// in the direction given by BackgroundGradientMode.
				return true;
			}
		}
		
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}
		
		/// <summary>
		/// Overrides ShapeElement.ShapeGeometry
		/// </summary>
		public override ShapeGeometry ShapeGeometry
		{
			get
			{
				return ShapeGeometries.RoundedRectangle;
			}
		}
		#endregion

		/// <summary>
		/// Overrides ShapeElement.InitializeShapeFields
		/// </summary>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			ChevronButtonField field;
			
			// Each field name here must match exactly the name looked up with FindShapeField in
			// InitializeDecorators. Renaming one side alone leaves its decorator without a field.
			field = new ChevronButtonField("ExpandCollapseDecorator1");
			// The chevron only expands and collapses compartments, so it is kept out of selection
			// and keyboard focus.
			field.DefaultSelectable = false;
			field.DefaultFocusable = false;
			shapeFields.Add(field);
			
			TextField textField;
			textField = new TextField("NameDecorator");
			textField.DefaultText = global::Company.LanguageSM.LanguageSMDomainModel.SingletonResourceManager.GetString("StateShapeNameDecoratorDefaultText");
			textField.DefaultFocusable = true;
			// Auto-size is bounded below by one line and one character, so an empty name still
			// keeps a visible text area.
			textField.DefaultAutoSize = true;
			textField.AnchoringBehavior.MinimumHeightInLines = 1;
			textField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(textField);

			ImageField imageField;
			imageField = new ImageField("StartIconDecorator");
			imageField.DefaultImage = ImageHelper.GetImage(global::Company.LanguageSM.LanguageSMDomainModel.SingletonResourceManager.GetObject("StateShapeStartIconDecoratorDefaultImage"));
			shapeFields.Add(imageField);

			imageField = new ImageField("StopIconDecorator");
			imageField.DefaultImage = ImageHelper.GetImage(global::Company.LanguageSM.LanguageSMDomainModel.SingletonResourceManager.GetObject("StateShapeStopIconDecoratorDefaultImage"));
			shapeFields.Add(imageField);
		}

		/// <summary>
		/// Overrides ShapeElement.InitializeDecorators
		/// </summary>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			{
				ShapeField shapeField = ShapeElement.FindShapeField(shapeFields, "ExpandCollapseDecorator1");
				// The cast relies on the field registered under this name being the
				// ChevronButtonField added in InitializeShapeFields.
				Decorator decorator = new ExpandCollapseDecorator(Store, (ToggleButtonField)shapeField, ShapeDecoratorPosition.InnerTopRight, PointD.Empty);
				decorators.Add(decorator);
			}
			{
				ShapeField shapeField = ShapeElement.FindShapeField(shapeFields, "NameDecorator");
				Decorator decorator = new ShapeDecorator(shapeField, ShapeDecoratorPosition.InnerTopLeft, PointD.Empty);
				decorators.Add(decorator);
			}
			{
				ShapeField shapeField = ShapeElement.FindShapeField(shapeFields, "StartIconDecorator");
				// The start and stop icons both sit at Center with no offset, so when both show
				// they cover the same spot.
				Decorator decorator = new ShapeDecorator(shapeField, ShapeDecoratorPosition.Center, PointD.Empty);
				decorators.Add(decorator);
			}
			{
				ShapeField shapeField = ShapeElement.FindShapeField(shapeFields, "StopIconDecorator");
				Decorator decorator = new ShapeDecorator(shapeField, ShapeDecoratorPosition.Center, PointD.Empty);
				decorators.Add(decorator);
			}
		}

		#region Bounds fixup
		/// <summary>
		/// Overrides ShapeElement.OnBoundsFixup
		/// </summary>
		public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			if (iteration == 0)
			{
				// Let all decorators with host shapes reposition them if this is the first bounds fixup iteration on the element
				foreach (Decorator decorator in Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
		#endregion

		#region Compartments
		/// <summary>
		/// Overrides CompartmentShape.IsSingleCompartmentHeaderVisible
		/// </summary>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				return true;
			}
		}

		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
		/// <summary>
		/// Overrides CompartmentShape.GetCompartmentDescriptions
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			// Built once and cached statically. Base descriptions come first, and this class's two
			// follow at baseDescriptionCount and baseDescriptionCount + 1. With no base
			// descriptions, EntryActions is index 0 and ExitActions index 1.
			if (compartmentDescriptions == null)
			{
				CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseDescriptionCount = 0;
				if (baseDescriptions != null)
				{
					baseDescriptionCount = baseDescriptions.Length;
				}
				// The array's element type is ElementListCompartmentDescription, so every base
				// description copied into it must be of that type or the copy throws.
				compartmentDescriptions = new ElementListCompartmentDescription[
					baseDescriptionCount	// Description(s) of base (parent) compartment(s).
					+ 2 // Description(s) of this class' compartment(s).
				];
				if (baseDescriptions != null)
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
			    { // Description for compartment EntryActions
			    	string compartmentTitle = global::Company.LanguageSM.LanguageSMDomainModel.SingletonResourceManager.GetString("StateShapeEntryActionsTitle");
					// The name "EntryActions" links this description to the mapping of the same
					// name in GetCompartmentMappings. canEditTitle is false, so users cannot
					// rename the title.
					ElementListCompartmentDescription compartmentDescription = new ElementListCompartmentDescription(
						// name
						"EntryActions",
						// displayName
						compartmentTitle,
						// titleBackgroundColor
						Color.FromKnownColor(KnownColor.LightBlue),
						// drawTitleGradient
						false,
						// titleForegroundColor
						Color.FromKnownColor(KnownColor.White),
						// drawTitleSeparator
						false,
						// titleFont
						null,
						// subTitleFont
						null,
						// canEditTitle
						false);

					compartmentDescriptions[baseDescriptionCount] = compartmentDescription;
			 	}
			    { // Description for compartment ExitActions
			    	string compartmentTitle = global::Company.LanguageSM.LanguageSMDomainModel.SingletonResourceManager.GetString("StateShapeExitActionsTitle");
					ElementListCompartmentDescription compartmentDescription = new ElementListCompartmentDescription(
						// name
						"ExitActions",
						// displayName
						compartmentTitle,
						// titleBackgroundColor
						Color.FromKnownColor(KnownColor.LightBlue),
						// drawTitleGradient
						false,
						// titleForegroundColor
						Color.FromKnownColor(KnownColor.White),
						// drawTitleSeparator
						false,
						// titleFont
						null,
						// subTitleFont
						null,
						// canEditTitle
						false);

					compartmentDescriptions[baseDescriptionCount + 1] = compartmentDescription;
			 	}
			}
			return compartmentDescriptions;
		}

		private static Dictionary<Type, CompartmentMapping[]> compartmentMappings;
		/// <summary>
		/// Overrides CompartmentShape.GetCompartmentMappings
		/// </summary>
		protected override CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			// Compartment Mappings are synonymous with Compartment Descriptions, but Mappings are associated with specific
			// domain model element types, whereas descriptions are not.
			if (melType == null)
			{
				throw new ArgumentNullException("melType");
			}
			// On the first call, mappings are built and stored under typeof(State) whatever
			// melType is, and the base mappings are also asked for State.
			if (compartmentMappings == null)
			{
				compartmentMappings = new Dictionary<Type, CompartmentMapping[]>();
				CompartmentMapping[] baseMappings = base.GetCompartmentMappings(typeof(State));
			    int baseMappingCount = 0;
				if (baseMappings != null)
				{
					baseMappingCount = baseMappings.Length;
				}
				CompartmentMapping[] mappings = new CompartmentMapping[
					baseMappingCount	// Mapping(s) of base (parent) compartment(s).
					+ 2 // Mapping(s) of this class' compartment(s).
				];
				if (baseMappings != null)
				{
					baseMappings.CopyTo(mappings, 0);
				}
				{ // Mapping for compartment EntryActions
					// Each entry lists the state's EntryAction elements, obtained through the
					// getter, and shows their Label property. Its index matches the description
					// index for the same compartment.
					ElementListCompartmentMapping EntryActionsMapping = new ElementListCompartmentMapping(
						"EntryActions",
						Action.LabelDomainPropertyId,
						EntryAction.DomainClassId,
						new ElementListGetter(GetElementsFromStateForEntryActions),
						null,
						null,
						null);
					mappings[baseMappingCount] = EntryActionsMapping;
			 	}
				{ // Mapping for compartment ExitActions
					ElementListCompartmentMapping ExitActionsMapping = new ElementListCompartmentMapping(
						"ExitActions",
						Action.LabelDomainPropertyId,
						ExitAction.DomainClassId,
						new ElementListGetter(GetElementsFromStateForExitActions),
						null,
						null,
						null);
					mappings[baseMappingCount + 1] = ExitActionsMapping;
			 	}
				compartmentMappings.Add(typeof(State), mappings);
			}
			CompartmentMapping[] currentMappings;
			if (compartmentMappings.TryGetValue(melType, out currentMappings))
			{
				return currentMappings;
			}
			else
			{
				// Among keys that are melType or a base type of it, a key replaces the current
				// choice only if it derives from that choice, so the closest base type wins. For a
				// subclass of State, the State entry is returned.
				Type selectedType = null;
				// Select the "least derived" compartment mappings in the compartmentMappings dictionary for melType 
				// (the mappings for Type A are "less derived" than mappings for Type B if A is a base type of B). 
				foreach (Type type in compartmentMappings.Keys)
				{
					if (type.IsAssignableFrom(melType) && (selectedType == null || selectedType.IsAssignableFrom(type)))
					{
						selectedType = type;
					}
				}
				if (selectedType != null)
				{
					return compartmentMappings[selectedType];
				}
				// Types not derived from any key get an empty array, not null.
				return new CompartmentMapping[0];
			}
		}
		
		internal static global::System.Collections.IList GetElementsFromStateForEntryActions(ModelElement element)
		{
			// The getter is registered only in the State mappings, so element is expected to be a
			// State. Anything else throws InvalidCastException.
			State state = (State)element;
		
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<EntryAction> collection = state.EntryAction;
			return collection;
		}
		internal static global::System.Collections.IList GetElementsFromStateForExitActions(ModelElement element)
		{
			State state = (State)element;
		
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<ExitAction> collection = state.ExitAction;
			return collection;
		}
		#endregion

		#region Constructor, domain class Id
		/// <summary>
		/// StateShape domain class id.
		/// </summary>
		public readonly static Guid DomainClassId = new Guid(0xc45355efU, 0xa4b0, 0x4344, 0xb0, 0xa2, 0x55, 0x71, 0xd7, 0xdf, 0xe8, 0x2b);
		/// <summary>
		/// Creates a StateShape in the default partition of the given store.
		/// </summary>
		/// <param name="store">The context store.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public StateShape(global::Microsoft.VisualStudio.Modeling.Store store, params PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Creates a StateShape in the given partition.
		/// </summary>
		/// <param name="partition">The context partition.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public StateShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
	}
}
