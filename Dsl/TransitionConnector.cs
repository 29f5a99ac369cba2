using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	/// <summary>
	/// Connector shape for Transition links. It carries a single label text decorator named
	/// "LabelTextDecorator", which DecoratorPropertyChanged looks up by that name.
	/// </summary>
	[DomainModelOwner(typeof(LanguageSMDomainModel))]
	[DisplayNameResource("Company.LanguageSM.TransitionConnector.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DescriptionResource("Company.LanguageSM.TransitionConnector.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), "Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[DomainObjectId("53aae08a-5809-4e88-9688-2cfca4ba36fd")]
	public class TransitionConnector : BinaryLinkShape
	{
		#region Constructor
		/// <summary>
		/// TransitionConnector domain class id.
		/// </summary>
		public readonly static Guid DomainClassId = new Guid(0x53aae08a, 0x5809, 0x4e88, 0x96, 0x88, 0x2c, 0xfc, 0xa4, 0xba, 0x36, 0xfd);

		/// <summary>
		/// TransitionConnector Constructor
		/// </summary>
		/// <param name="partition">Partition to create model element in.</param>
		/// <param name="propertyAssignments">Initial property assigments.</param>
		public TransitionConnector(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// TransitionConnector Constructor
		/// </summary>
		/// <param name="store">Store to create model element in.</param>
		/// <param name="propertyAssignments">Initial property assigments.</param>
		public TransitionConnector(Store store, params PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}
		#endregion
		#region Shape definition

		/// <summary>
		/// Class wide StyleSet
		/// </summary>
		private static Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;

		/// <summary>
		/// Class wide list of ShapeField objects
		/// </summary>
		private static IList<ShapeField> shapeFields;

		/// <summary>
		/// Gets class wide StyleSet
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The style set is built once and shared by every TransitionConnector, so
				// InitializeResources runs once per class, not per instance.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		/// <summary>
		/// Gets list of ShapeField objects
		/// </summary>
		public override IList<ShapeField> ShapeFields
		{
			get
			{
				// The field list is built once and shared by all instances.
				if (shapeFields == null)
				{
					shapeFields = CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion

		#region Decorators
		/// <summary>
		/// Class wide list of Decorator objects
		/// </summary>
		private static IList<Decorator> decorators;

		/// <summary>
		/// Fires when the decorators are initialized
		/// </summary>
		public static event EventHandler DecoratorsInitialized;

		/// <summary>
		/// Gets list of Decorators
		/// </summary>
		public override IList<Decorator> Decorators
		{
			get
			{
				// Decorators are built the first time any instance asks for them. Until then
				// FindTransitionConnectorDecorator returns null, and this event lets listeners
				// react once the list exists.
				if (decorators == null)
				{
					decorators = CreateDecorators();
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Helper method.  This needs to be exposed because
		/// we can't get at the decorators list without initializing
		/// it.
		/// </summary>
		public static Decorator FindTransitionConnectorDecorator(string decoratorName)
		{
			// Reads the static list directly instead of going through Decorators, so looking it up
			// never forces the list to be created.
			if (decorators == null) return null;
			return FindDecorator(decorators, decoratorName);
		}
		#endregion

		#region Solution specific code

		/// <summary>
		/// OnInitialize override
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			// Reading Decorators here initializes the shared list on the first connector created.
			// Each decorator that needs a host is then attached to this instance.
			foreach (Decorator decorator in Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}

		/// <summary>
		/// Override InitializeResources to initialize a color for
		/// connecter lines and decorators (for use before instance properties have been connected
		/// to a store).
		/// </summary>
		/// <param name="classStyleSet">classStyleSet</param>
		protected override void InitializeResources(Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// Override the default setting of the decorator pen to use a gray pen, and the line pen to use the same gray with .01" width.
			base.InitializeResources(classStyleSet);
			// One settings object is reused for both pens. The color goes on the decorator pen
			// first, and then the width is added for the line pen only.
			PenSettings connectionLineDecoratorPenSettings = new PenSettings();
    		connectionLineDecoratorPenSettings.Color = Color.FromArgb(255, 113, 111, 110);
			classStyleSet.OverridePen(DiagramPens.ConnectionLineDecorator, connectionLineDecoratorPenSettings);
			// OverridePen is called above before Width is set, so the decorator pen keeps its
			// default width. Setting Width earlier would also change the decorator pen.
			connectionLineDecoratorPenSettings.Width = .01f;
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, connectionLineDecoratorPenSettings);

			// Override the brush setting to use the same gray.
			BrushSettings connectionLineDecoratorBrushSettings = new BrushSettings();
    		connectionLineDecoratorBrushSettings.Color = Color.FromArgb(255, 113, 111, 110);
			classStyleSet.OverrideBrush(DiagramBrushes.ConnectionLineDecorator, connectionLineDecoratorBrushSettings);
		}

		/// <summary>
		/// Override InitializeInstanceResources to reset the link decorators to their defaults.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			//Initialize the connection resources.
			base.InitializeInstanceResources();

			// We no longer want to store any information for these decorators, so this call will clear
			// any persisted data and make sure the decorators are in the default position, even if the
			// default position changes from version to version.  The arrow size is reset to match whatever
			// the the current default settings are.
			SetDecorators(null, new SizeD(0.1, 0.1), LinkDecorator.DecoratorEmptyArrow, new SizeD(0.1, 0.1), false);
		}

	
		/// <summary>
		/// Initialize the shape fields
		/// </summary>
		/// <param name="shapeFields">List of ShapeField objects.</param>
		protected override void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
		}
		/// <summary>
		/// Initialize the decorators
		/// </summary>
		/// <param name="shapeFields">List of ShapeField objects.</param>
		/// <param name="decorators">List of Decorator objects.</param>
		protected override void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
			// Add base decorators
			base.InitializeDecorators(shapeFields, decorators);

			// Create the field that the decorator is based on
			TextField labelTextDecoratorTextField = new TextField("LabelTextDecorator");
			// The default text comes from the domain model resources and is shown until the
			// Transition label supplies text.
			labelTextDecoratorTextField.DefaultText = global::Company.LanguageSM.LanguageSMDomainModel.SingletonResourceManager.GetString("TransitionConnectorLabelTextDecoratorDefaultText");
			labelTextDecoratorTextField.DefaultFocusable = true;
			labelTextDecoratorTextField.DefaultAutoSize = true;
			labelTextDecoratorTextField.AnchoringBehavior.MinimumHeightInLines = 1;
			labelTextDecoratorTextField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			// The label field is reported as invisible to accessibility clients, yet it stays
			// focusable for in-place editing.
			labelTextDecoratorTextField.DefaultAccessibleState = AccessibleStates.Invisible;


			// Create the decorator
			Decorator labelTextDecorator = new ConnectorDecorator(labelTextDecoratorTextField, ConnectorDecoratorPosition.CenterTop, PointD.Empty);
			decorators.Add(labelTextDecorator);
		}
		#endregion
	}
}
