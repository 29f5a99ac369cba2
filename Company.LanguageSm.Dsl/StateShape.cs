using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.TextTemplating;
using System.Windows.Forms;

namespace Company.LanguageSm
{
	/// <summary>
	/// CustomCode view of <see cref="StateShape"/>
	/// </summary>
	[SuppressMessage("Microsoft.Philosophy", "CA1501:AvoidExcessiveInheritanceCheck", Justification = "It is by design.")]
	[DisplayNameResourceAttribute("Company.LanguageSm.StateShape.DisplayName", typeof(Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	[DomainObjectId("413b2995-5783-4062-b5f0-a2439a95a134")]
	[System.CLSCompliant(true)]
	[DescriptionResourceAttribute("Company.LanguageSm.StateShape.Description", typeof(Company.LanguageSm.LanguageSmDomainModel), "Company.LanguageSm.GeneratedCode.DomainModelResx")]
	public class StateShape : CompartmentShape
	{
		/// <summary>
		/// Style set associated with this shape type.
		/// </summary>
		private static StyleSet classStyleSet;

		/// <summary>
		/// Gets classStyleSet.
		/// </summary>
		protected override StyleSet ClassStyleSet
		{
			get
			{
				if (StateShape.classStyleSet == null)
				{
					StateShape.classStyleSet = this.CreateClassStyleSet();
				}
				return StateShape.classStyleSet;
			}
		}
		#region Constructor, domain class Id
		/// <summary>
		/// Domain Class Id for StateShape
		/// </summary>
		public static readonly System.Guid DomainClassId = new System.Guid(0x413b2995, 0x5783, 0x4062, 0xb5, 0xf0, 0xa2, 0x43, 0x9a, 0x95, 0xa1, 0x34);

		/// <summary>
		/// Alternative constructor used by Rules
		/// </summary>
		/// <param name="store">Store containing element</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element is created. These can be used to set readonly as well as read/write properties.</param>
		public StateShape(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartition : null), propertyAssignments)
		{
      }
		/// <summary>
		/// Standard constructor used by partitioning
		/// </summary>
		/// <param name="partition">Partition containing element</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once element is created. These can be used to set readonly as well as read/write properties.</param>
		public StateShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Public support
		/// <summary>
		/// Event that is fired after decorators are initialize by the Decorators property.
		/// </summary>
		public static event EventHandler DecoratorsInitialized;

		/// <summary>
		/// List of all decorators for shape. Uses shapeFields to create decorators.
		/// </summary>
		private static IList<Decorator> decorators;

		/// <summary>
		/// List of all decorators for this shape class.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This implements the DSL generated implementation, having the access be protected would not allow that.")]
		public override IList<Decorator> Decorators
		{
			get
			{
				// Cached for the whole shape class, so DecoratorsInitialized fires only once, on
				// the first access from any instance, and later subscribers never see it.
				if (decorators == null)
				{
					decorators = CreateDecorators();
					// Copying the event to a local first means a handler removed between the null
					// check and the call cannot cause a NullReferenceException.
					EventHandler handler = DecoratorsInitialized;
					if (handler != null)
					{
						handler(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Helper method to find a decorator by name in the list of decorators for this class.
		/// </summary>
        public static Decorator FindStateShapeDecorator(string decoratorName)
        {
            // Does not build the list, so this returns null until some instance has read
            // Decorators at least once.
            if (decorators == null) return null;
            return FindDecorator(decorators, decoratorName);
        }

		/// <summary>
		/// Initialize Decorators for this shape.
		/// </summary>
		/// <remarks>
		/// Loop through all decorators and get host shapes for decorators which require it otherwise Expanded/Collapsed state will not initialize.
		/// </remarks>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Reading Decorators here builds the shared decorator list if this is the first
			// StateShape initialized.
			foreach (Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape((ShapeElement)this);
				}
			}
		}

		/// <summary>
		/// Gets the default size for the shape in the diagram, expressed in inches.
		/// </summary>
		public override SizeD DefaultSize
		{
			get
			{
				// In inches: a new state is 1.5 wide and 1.0 high.
				return new SizeD(1.5, 1.0);
			}
		}

		/// <summary>
		/// Initializes the resources associated with this shape, basically just the shape background color.
		/// </summary>
		/// <param name="classStyleSet">The set of styles to accept any overridden values.</param>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This implements the DSL generated implementation, having the access be protected would not allow that.")]
		protected override void InitializeResources(StyleSet classStyleSet)
		{
			// The base styles are set up first, so the light blue background brush below replaces
			// the base value rather than being overwritten by it.
			base.InitializeResources(classStyleSet);

			BrushSettings brushSettings = new BrushSettings();
			brushSettings.Color = Color.FromKnownColor(KnownColor.LightBlue);
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, brushSettings);
		}

		/// <summary>
		/// Gets whether a gradient needs to be drawn from the background color of
		/// element being drawn to a white color.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets the gradient mode that is to be used if HasBackgroundGradient is true.
		/// </summary>
		public override LinearGradientMode BackgroundGradientMode
		{
			get
			{
				return LinearGradientMode.Horizontal;
			}
		}

		/// <summary>
		/// Gets the shape associated with this shape type.
		/// </summary>
		public override ShapeGeometry ShapeGeometry
		{
			get
			{
				return ShapeGeometries.RoundedRectangle;
			}
		}
		#endregion

		#region ShapeElement decorator properties
		#region Initialize ShapeFields
		/// <summary>
		/// List of shape fields for this shape type. This list is shared by all instances of the shape type.
		/// </summary>
		private static IList<ShapeField> shapeFields;

		/// <summary>
		/// Gets the set of shape fields for this shape type.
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
		/// Initializes ShapeFields.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This implements the DSL generated implementation, having the access be protected would not allow that.")]
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			
			// Adding shape field NameDecorator
			TextField nameDecoratorShapeField = new TextField("NameDecorator");
			// InitializeDecorators looks up each field by the name passed to its constructor, so
			// names here and there must stay identical.
			nameDecoratorShapeField.DefaultText = LanguageSmDomainModel.SingletonResourceManager.GetString("StateShapeNameDecoratorDefaultText");
			nameDecoratorShapeField.DefaultFocusable = true;
			nameDecoratorShapeField.DefaultAutoSize = true;
			// Keeps the name field at least one line high and one character wide, so it stays
			// visible and editable when the text is empty.
			nameDecoratorShapeField.AnchoringBehavior.MinimumHeightInLines = 1.0;
			nameDecoratorShapeField.AnchoringBehavior.MinimumWidthInCharacters = 1.0;
			nameDecoratorShapeField.DefaultAccessibleState = AccessibleStates.Invisible;
			shapeFields.Add(nameDecoratorShapeField);
			// Adding shape field ExpandCollapseDecorator1
			ChevronButtonField expandCollapseDecorator1ShapeField = new ChevronButtonField("ExpandCollapseDecorator1");
			// The chevron is not selectable or focusable, so clicking it toggles the shape instead
			// of selecting the field.
			expandCollapseDecorator1ShapeField.DefaultSelectable = false;
			expandCollapseDecorator1ShapeField.DefaultFocusable = false;
			shapeFields.Add(expandCollapseDecorator1ShapeField);
			// Adding shape field StartIconDecorator
			ImageField startIconDecoratorShapeField = new ImageField("StartIconDecorator");
			startIconDecoratorShapeField.DefaultImage = ImageHelper.GetImage(LanguageSmDomainModel.SingletonResourceManager.GetObject("StateShapeStartIconDecoratorDefaultImage"));
			shapeFields.Add(startIconDecoratorShapeField);
			// Adding shape field StopIconDecorator
			ImageField stopIconDecoratorShapeField = new ImageField("StopIconDecorator");
			stopIconDecoratorShapeField.DefaultImage = ImageHelper.GetImage(LanguageSmDomainModel.SingletonResourceManager.GetObject("StateShapeStopIconDecoratorDefaultImage"));
			shapeFields.Add(stopIconDecoratorShapeField);
		}
		#endregion
		#region Initialize Decorators
		/// <summary>
		/// Initializes Decorators.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This implements the DSL generated implementation, having the access be protected would not allow that.")]
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// Adding decorator for shape field NameDecorator
			ShapeField nameDecoratorShapeField = FindShapeField(shapeFields, "NameDecorator");
			Decorator nameDecoratorDecorator = new ShapeDecorator(nameDecoratorShapeField, ShapeDecoratorPosition.InnerTopCenter, PointD.Empty);
			decorators.Add(nameDecoratorDecorator);
			// Adding decorator for shape field ExpandCollapseDecorator1
			ShapeField expandCollapseDecorator1ShapeField = FindShapeField(shapeFields, "ExpandCollapseDecorator1");
			// The cast needs the field created as ExpandCollapseDecorator1 to be a
			// ToggleButtonField. The ChevronButtonField added for it meets this, and any other
			// field type would fail here.
			Decorator expandCollapseDecorator1Decorator = new ExpandCollapseDecorator(Store, (ToggleButtonField)expandCollapseDecorator1ShapeField, ShapeDecoratorPosition.InnerTopRight, PointD.Empty);
			decorators.Add(expandCollapseDecorator1Decorator);
			// Adding decorator for shape field StartIconDecorator
			ShapeField startIconDecoratorShapeField = FindShapeField(shapeFields, "StartIconDecorator");
			Decorator startIconDecoratorDecorator = new ShapeDecorator(startIconDecoratorShapeField, ShapeDecoratorPosition.InnerTopLeft, PointD.Empty);
			decorators.Add(startIconDecoratorDecorator);
			// Adding decorator for shape field StopIconDecorator
			ShapeField stopIconDecoratorShapeField = FindShapeField(shapeFields, "StopIconDecorator");
			// Uses the same position and zero offset as the start icon, so the two images occupy
			// the same spot.
			Decorator stopIconDecoratorDecorator = new ShapeDecorator(stopIconDecoratorShapeField, ShapeDecoratorPosition.InnerTopLeft, PointD.Empty);
			decorators.Add(stopIconDecoratorDecorator);
		}
		#endregion
		#region BoundsRules
		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "This implements the DSL generated implementation, having the access be protected would not allow that.")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Generated code.")]
		public override void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Host shapes are repositioned only on the first fixup iteration, so later iterations
			// keep the base layout instead of moving them again.
			if (iteration == 0)
			{
				// Adjust and overlapping decorators for which RequiresHost is true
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
		#endregion
		#region CompartmentShape
		/// <summary>
		/// The compartments to display.
		/// </summary>
		private static CompartmentDescription[] compartmentDescriptions;

		/// <summary>
		/// The compartment mappings for each element type.
		/// </summary>
		private static Dictionary<Type, CompartmentMapping[]> compartmentMappings;
		
		/// <summary>
		/// Gets a value indicating whether the header compartment 
		/// will be drawn as a plain rectangle when it is the only visible compartment.
		/// When there are multiple visible non-empty compartments then the header
		/// is always drawn as a rectangle with all corners rounded.
		/// </summary>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				// A true value draws the header as a plain rectangle when it is the only visible
				// compartment.
				return true;
			}
		}

		/// <summary>
		/// Gets an array of CompartmentDescription objects describing the compartments to be drawn.
		/// </summary>
		/// <returns>An array of CompartmentDescription objects.</returns>
		public override CompartmentDescription[] GetCompartmentDescriptions()
		{
			if (compartmentDescriptions == null)
			{
				// Base compartments come first and this shape's two follow them. With no base
				// compartments n is 0, so EntryActions goes at index 0 and ExitActions at 1; with
				// one base compartment they go at 1 and 2.
				CompartmentDescription[] baseCompartments = base.GetCompartmentDescriptions();
				int n = 0;
				if (baseCompartments != null)
				{
					n = baseCompartments.Length;
				}
				// The array's element type is ElementListCompartmentDescription, so every copied
				// base entry must be of that type or CopyTo throws.
				compartmentDescriptions = new ElementListCompartmentDescription[n + 2];
				if (baseCompartments != null)
				{
					baseCompartments.CopyTo(compartmentDescriptions, 0);
				}
				
				string compartmentTitle;
				ElementListCompartmentDescription compartmentDescription;
				compartmentTitle = LanguageSmDomainModel.SingletonResourceManager.GetString("StateShapeEntryActionsTitle");
				// The name "EntryActions" must match the name of the mapping built in
				// GetCompartmentMappings, which supplies this compartment's items.
				compartmentDescription = new ElementListCompartmentDescription("EntryActions", compartmentTitle, Color.FromKnownColor(KnownColor.LightGray), false, Color.FromKnownColor(KnownColor.White), false, null, null, false);
				compartmentDescriptions[n] = compartmentDescription;
				
				compartmentTitle = LanguageSmDomainModel.SingletonResourceManager.GetString("StateShapeExitActionsTitle");
				compartmentDescription = new ElementListCompartmentDescription("ExitActions", compartmentTitle, Color.FromKnownColor(KnownColor.LightGray), false, Color.FromKnownColor(KnownColor.White), false, null, null, false);
				compartmentDescriptions[n+1] = compartmentDescription;
			}
			return compartmentDescriptions;
		}
		
		#region Compartment mappings
		/// <summary>
		/// Translates an element type to an array of compartment mappings.
		/// PopulateMappingDictionary only knows Company.LanguageSm.State but
		/// StateShape can draw any model element that is a descendant of Company.LanguageSm.State.
		/// In this function, map descendants to Company.LanguageSm.State.
		/// </summary>
		/// <param name="melType">the element type to map.</param>
		/// <returns>An array of compartment mappings for this element type.</returns>
		protected override CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			if (melType == null) throw new ArgumentNullException("melType");
			// The dictionary is filled once and only ever holds an entry for State. Every other
			// type is resolved through the lookup below.
			if (compartmentMappings == null)
			{
				compartmentMappings = new Dictionary<Type, CompartmentMapping[]>();
				CompartmentMapping[] baseCompartments = base.GetCompartmentMappings(typeof(Company.LanguageSm.State));
				int n = 0;
				if (baseCompartments != null)
				{
					n = baseCompartments.Length;
				}
				CompartmentMapping[] compartments = new CompartmentMapping[n + 2];
				if (baseCompartments != null)
				{
					baseCompartments.CopyTo(compartments, 0);
				}
				// Each item is shown by its Action Label property. The domain class id gives the
				// kind of element this compartment lists, and the getter returns the items to
				// show.
				compartments[n] = new ElementListCompartmentMapping("EntryActions", Company.LanguageSm.Action.LabelDomainPropertyId, Company.LanguageSm.EntryAction.DomainClassId, new ElementListGetter(GetElementsFromStateForEntryActions), null, null, null);
				compartments[n+1] = new ElementListCompartmentMapping("ExitActions", Company.LanguageSm.Action.LabelDomainPropertyId, Company.LanguageSm.ExitAction.DomainClassId, new ElementListGetter(GetElementsFromStateForExitActions), null, null, null);
				compartmentMappings.Add(typeof(Company.LanguageSm.State), compartments);
			}

			CompartmentMapping[] mappings;
			// An exact match is tried first. Otherwise the most derived registered base type of
			// melType is used, so a subclass of State gets State's mappings.
			if (compartmentMappings.TryGetValue(melType, out mappings))
			{
				return mappings;
			}
			else
			{
				// Find the most refined mapping:
				Type mostRefinedType = null;
				foreach (Type type in compartmentMappings.Keys)
				{
					// A candidate replaces the current pick only if it derives from it, so the
					// most specific ancestor wins whatever order the keys come in.
					if (type.IsAssignableFrom(melType)
						&& (mostRefinedType == null || mostRefinedType.IsAssignableFrom(type)))
					{
						mostRefinedType = type;
					}
				}

				if (mostRefinedType != null)
				{
					return compartmentMappings[mostRefinedType];
				}

				// A type unrelated to any registered key gets an empty array, so no compartment
				// items are shown for it.
				return new CompartmentMapping[0];
			}
		}
		internal static IList GetElementsFromStateForEntryActions(ModelElement element)
		{
			// The cast throws InvalidCastException if the element is not a State.
			Company.LanguageSm.State theState = (Company.LanguageSm.State)element;
			LinkedElementCollection<Company.LanguageSm.EntryAction> samples = theState.EntryActions;
			return samples;
		}
		internal static IList GetElementsFromStateForExitActions(ModelElement element)
		{
			// The cast throws InvalidCastException if the element is not a State.
			Company.LanguageSm.State theState = (Company.LanguageSm.State)element;
			LinkedElementCollection<Company.LanguageSm.ExitAction> samples = theState.ExitActions;
			return samples;
		}
		#endregion
		#endregion
	}
}
