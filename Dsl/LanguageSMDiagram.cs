using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	/// <summary>
	/// Diagram LanguageSMDiagram.
	/// </summary>
	[CLSCompliant(true)]
	[DescriptionResource(@"Company.LanguageSM.LanguageSMDiagram.Description", typeof(global::Company.LanguageSM.LanguageSMDomainModel), @"Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DisplayNameResource(@"Company.LanguageSM.LanguageSMDiagram.DisplayName", typeof(global::Company.LanguageSM.LanguageSMDomainModel), @"Company.LanguageSM.GeneratedCode.DomainModelResx")]
	[DomainObjectId("7aff794b-07a0-4d05-9bda-19bc385c1eae")]
	[DomainModelOwner(typeof(global::Company.LanguageSM.LanguageSMDomainModel))]
	public partial class LanguageSMDiagram : global::Microsoft.VisualStudio.Modeling.Diagrams.Diagram
	{
		#region Constructor, domain class Id

		/// <summary>
		/// LanguageSMDiagram domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x7aff794b, 0x07a0, 0x4d05, 0x9b, 0xda, 0x19, 0xbc, 0x38, 0x5c, 0x1e, 0xae);

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public LanguageSMDiagram(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this(store != null ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs to set once the element is created.</param>
		public LanguageSMDiagram(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		#endregion

		#region ShapeFields, DecoratorsInitialized handling

		/// <summary>
		/// Callbacks for decorator initialization.
		/// </summary>
		internal static class StateShapeDecoratorMap
		{
			/// <summary>
			/// Decorators initialized callback. Called when the parent shape's decorators have been initialized.
			/// </summary>
			public static void OnDecoratorsInitialized(object sender, global::System.EventArgs e)
			{
				// The sender is the shape whose decorators were just built; the cast throws if the
				// event is raised by anything other than a ShapeElement.
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement parentShape = (global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)sender;
				// The name decorator shows the State's Name property as its text and follows edits
				// to that property.
				global::Microsoft.VisualStudio.Modeling.Diagrams.AssociatedPropertyInfo nameFieldShapeNameDecoratorAssociatedPropertyInfo = new global::Microsoft.VisualStudio.Modeling.Diagrams.AssociatedPropertyInfo(global::Company.LanguageSM.State.NameDomainPropertyId);
				// FindDecorator looks up by the exact decorator name, so renaming a decorator in
				// the shape definition must be matched here.
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(parentShape.Decorators, "NameDecorator").AssociateValueWith(parentShape.Store, nameFieldShapeNameDecoratorAssociatedPropertyInfo);
				// Start and stop icons both key off the Kind property; only their filtering values
				// differ.
				global::Microsoft.VisualStudio.Modeling.Diagrams.AssociatedPropertyInfo kindFieldShapeStartIconDecoratorAssociatedPropertyInfo = new global::Microsoft.VisualStudio.Modeling.Diagrams.AssociatedPropertyInfo(global::Company.LanguageSM.State.KindDomainPropertyId);
				// The filtering value is compared as text, so the icon shows only while Kind reads
				// "Initial".
				kindFieldShapeStartIconDecoratorAssociatedPropertyInfo.FilteringValues.Add("Initial");
				// Visibility, not value, is bound here: the icon is hidden for every other Kind.
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(parentShape.Decorators, "StartIconDecorator").AssociateVisibilityWith(parentShape.Store, kindFieldShapeStartIconDecoratorAssociatedPropertyInfo);
				global::Microsoft.VisualStudio.Modeling.Diagrams.AssociatedPropertyInfo kindFieldShapeStopIconDecoratorAssociatedPropertyInfo = new global::Microsoft.VisualStudio.Modeling.Diagrams.AssociatedPropertyInfo(global::Company.LanguageSM.State.KindDomainPropertyId);
				// Only a Kind of "Final" shows the stop icon; a state that is neither Initial nor
				// Final shows no icon.
				kindFieldShapeStopIconDecoratorAssociatedPropertyInfo.FilteringValues.Add("Final");
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(parentShape.Decorators, "StopIconDecorator").AssociateVisibilityWith(parentShape.Store, kindFieldShapeStopIconDecoratorAssociatedPropertyInfo);
			}
		}

		/// <summary>
		/// Callbacks for decorator initialization.
		/// </summary>
		internal static class TransitionConnectorDecoratorMap
		{
			/// <summary>
			/// Decorators initialized callback. Called when the parent shape's decorators have been initialized.
			/// </summary>
			public static void OnDecoratorsInitialized(object sender, global::System.EventArgs e)
			{
				// Same pattern as the state shape: the sender is the connector whose decorators
				// were just created.
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement parentShape = (global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement)sender;
				global::Microsoft.VisualStudio.Modeling.Diagrams.AssociatedPropertyInfo labelFieldLabelTextDecoratorAssociatedPropertyInfo = new global::Microsoft.VisualStudio.Modeling.Diagrams.AssociatedPropertyInfo(global::Company.LanguageSM.Transition.LabelDomainPropertyId);
				// The connector's label decorator text tracks the Transition's Label property.
				global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(parentShape.Decorators, "LabelTextDecorator").AssociateValueWith(parentShape.Store, labelFieldLabelTextDecoratorAssociatedPropertyInfo);
			}
		}

		#endregion
	}
}
