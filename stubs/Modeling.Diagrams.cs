// Stand-in for Microsoft.VisualStudio.Modeling.Diagrams (Visual Studio's modeling SDK, served by no
// registry): diagrams as data. The diagram and its shapes are elements of the store, linked to the
// elements they show (PresentationViewsSubject) and to their parent shape; fix-up creates shapes
// through the diagram's own CreateChildShape; compartments list their items as their mappings say;
// decorators show their associated property; bounds are kept; ConnectAction and ConnectionType
// connect two shapes. Painting, fonts and styles are plain: settings are stored, nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	#region Geometry

	/// <summary>
	/// A point in diagram units (inches).
	/// </summary>
	[Serializable]
	public struct PointD
	{
		/// <summary>
		/// The point (0, 0).
		/// </summary>
		public static readonly PointD Empty = new PointD();

		private double x;
		private double y;

		/// <summary>
		/// Creates a point.
		/// </summary>
		public PointD(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Horizontal position.
		/// </summary>
		public double X
		{
			get { return this.x; }
		}

		/// <summary>
		/// Vertical position.
		/// </summary>
		public double Y
		{
			get { return this.y; }
		}
	}

	/// <summary>
	/// A size in diagram units (inches).
	/// </summary>
	[Serializable]
	public struct SizeD
	{
		private double width;
		private double height;

		/// <summary>
		/// Creates a size.
		/// </summary>
		public SizeD(double width, double height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Width.
		/// </summary>
		public double Width
		{
			get { return this.width; }
		}

		/// <summary>
		/// Height.
		/// </summary>
		public double Height
		{
			get { return this.height; }
		}
	}

	/// <summary>
	/// A rectangle in diagram units (inches): the bounds of a shape.
	/// </summary>
	[Serializable]
	public struct RectangleD
	{
		private PointD location;
		private SizeD size;

		/// <summary>
		/// Creates a rectangle from its location and size.
		/// </summary>
		public RectangleD(PointD location, SizeD size)
		{
			this.location = location;
			this.size = size;
		}

		/// <summary>
		/// Creates a rectangle from its left, top, width and height.
		/// </summary>
		public RectangleD(double x, double y, double width, double height)
			: this(new PointD(x, y), new SizeD(width, height))
		{
		}

		/// <summary>
		/// Top left corner.
		/// </summary>
		public PointD Location
		{
			get { return this.location; }
		}

		/// <summary>
		/// Width and height.
		/// </summary>
		public SizeD Size
		{
			get { return this.size; }
		}

		/// <summary>
		/// Left edge.
		/// </summary>
		public double X
		{
			get { return this.location.X; }
		}

		/// <summary>
		/// Top edge.
		/// </summary>
		public double Y
		{
			get { return this.location.Y; }
		}

		/// <summary>
		/// Width.
		/// </summary>
		public double Width
		{
			get { return this.size.Width; }
		}

		/// <summary>
		/// Height.
		/// </summary>
		public double Height
		{
			get { return this.size.Height; }
		}

		/// <summary>
		/// Right edge.
		/// </summary>
		public double Right
		{
			get { return this.location.X + this.size.Width; }
		}

		/// <summary>
		/// Bottom edge.
		/// </summary>
		public double Bottom
		{
			get { return this.location.Y + this.size.Height; }
		}

		/// <summary>
		/// Whether the point lies inside the rectangle (edges included).
		/// </summary>
		public bool Contains(PointD point)
		{
			return point.X >= this.X && point.X <= this.Right && point.Y >= this.Y && point.Y <= this.Bottom;
		}

		/// <summary>
		/// "x, y, width, height" in the invariant culture, the form the diagram file keeps.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", this.X, this.Y, this.Width, this.Height);
		}

		/// <summary>
		/// Reads the form written by ToString.
		/// </summary>
		public static RectangleD Parse(string text)
		{
			if (text == null) throw new ArgumentNullException("text");
			string[] parts = text.Split(',');
			if (parts.Length != 4) throw new FormatException(text);
			return new RectangleD(
				double.Parse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture),
				double.Parse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture),
				double.Parse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture),
				double.Parse(parts[3], NumberStyles.Float, CultureInfo.InvariantCulture));
		}
	}

	#endregion

	#region Domain model

	/// <summary>
	/// The domain model of the design surface: presentation elements, shapes, connectors and the
	/// links between them and the elements they show.
	/// </summary>
	[DependsOnDomainModel(typeof(global::Microsoft.VisualStudio.Modeling.CoreDomainModel))]
	[DomainObjectId("5a1f3e7c-2b4d-4e8a-9c61-0d7f2a83b4e5")]
	public class CoreDesignSurfaceDomainModel : DomainModel
	{
		/// <summary>
		/// Domain model id.
		/// </summary>
		public static readonly Guid DomainModelId = new Guid("5a1f3e7c-2b4d-4e8a-9c61-0d7f2a83b4e5");

		/// <summary>
		/// Creates the design surface domain model in the store.
		/// </summary>
		public CoreDesignSurfaceDomainModel(Store store)
			: base(store, DomainModelId)
		{
		}

		/// <summary>
		/// The classes and relationships of the design surface.
		/// </summary>
		protected override Type[] GetGeneratedDomainModelTypes()
		{
			return new Type[]
				{
					typeof(PresentationElement),
					typeof(ShapeElement),
					typeof(NodeShape),
					typeof(Diagram),
					typeof(CompartmentShape),
					typeof(Compartment),
					typeof(ElementListCompartment),
					typeof(LinkShape),
					typeof(BinaryLinkShape),
					typeof(PresentationViewsSubject),
					typeof(ParentShapeContainsNestedChildShapes),
					typeof(LinkConnectsFromShape),
					typeof(LinkConnectsToShape),
				};
		}

		/// <summary>
		/// The domain properties of the design surface.
		/// </summary>
		protected override DomainMemberInfo[] GetGeneratedDomainProperties()
		{
			return new DomainMemberInfo[]
				{
					new DomainMemberInfo(typeof(NodeShape), "AbsoluteBounds", NodeShape.AbsoluteBoundsDomainPropertyId, typeof(NodeShape.AbsoluteBoundsPropertyHandler)),
				};
		}

		/// <summary>
		/// The domain roles of the design surface.
		/// </summary>
		protected override DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			return new DomainRolePlayerInfo[]
				{
					new DomainRolePlayerInfo(typeof(PresentationViewsSubject), "Subject", PresentationViewsSubject.SubjectDomainRoleId),
					new DomainRolePlayerInfo(typeof(PresentationViewsSubject), "Presentation", PresentationViewsSubject.PresentationDomainRoleId),
					new DomainRolePlayerInfo(typeof(ParentShapeContainsNestedChildShapes), "ParentShape", ParentShapeContainsNestedChildShapes.ParentShapeDomainRoleId),
					new DomainRolePlayerInfo(typeof(ParentShapeContainsNestedChildShapes), "NestedChildShapes", ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId),
					new DomainRolePlayerInfo(typeof(LinkConnectsFromShape), "Link", LinkConnectsFromShape.LinkDomainRoleId),
					new DomainRolePlayerInfo(typeof(LinkConnectsFromShape), "FromShape", LinkConnectsFromShape.FromShapeDomainRoleId),
					new DomainRolePlayerInfo(typeof(LinkConnectsToShape), "Link", LinkConnectsToShape.LinkDomainRoleId),
					new DomainRolePlayerInfo(typeof(LinkConnectsToShape), "ToShape", LinkConnectsToShape.ToShapeDomainRoleId),
				};
		}

		/// <summary>
		/// Creates a design surface element through its (partition, property assignments) constructor.
		/// </summary>
		public override ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			if (elementType == null) throw new ArgumentNullException("elementType");
			return (ModelElement)Activator.CreateInstance(elementType, partition, propertyAssignments);
		}

		/// <summary>
		/// Creates a design surface link through its (partition, role assignments, property assignments) constructor.
		/// </summary>
		public override ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			if (elementLinkType == null) throw new ArgumentNullException("elementLinkType");
			return (ElementLink)Activator.CreateInstance(elementLinkType, partition, roleAssignments, propertyAssignments);
		}
	}

	/// <summary>
	/// Copy closure of the design surface: shapes are not copied with the elements they show; the
	/// diagram's fix-up makes new shapes for the pasted elements.
	/// </summary>
	public class CoreDesignSurfaceCopyClosure : CopyClosureFilter
	{
	}

	/// <summary>
	/// Delete closure of the design surface: deleting an element deletes the shapes that show it,
	/// deleting a shape deletes its nested shapes and the connectors attached to it.
	/// </summary>
	public class CoreDesignSurfaceDeleteClosure : IElementVisitorFilter
	{
		private static readonly Guid[] propagatingRoles = new Guid[]
			{
				PresentationViewsSubject.PresentationDomainRoleId,
				ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId,
				LinkConnectsFromShape.LinkDomainRoleId,
				LinkConnectsToShape.LinkDomainRoleId,
			};

		/// <summary>
		/// Every relationship is walked.
		/// </summary>
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return VisitorFilterResult.Yes;
		}

		/// <summary>
		/// Presentations, nested shapes and attached connectors go with the element deleted.
		/// </summary>
		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			if (targetDomainRole == null) throw new ArgumentNullException("targetDomainRole");
			return Array.IndexOf(propagatingRoles, targetDomainRole.Id) >= 0 ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	#endregion

	#region Presentation elements and their links

	/// <summary>
	/// An element that shows another element of the store (its subject).
	/// </summary>
	[DomainObjectId("b3c2e1d4-6f5a-4b7c-8d9e-1a2b3c4d5e60")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class PresentationElement : ModelElement
	{
		/// <summary>
		/// PresentationElement domain class id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid("b3c2e1d4-6f5a-4b7c-8d9e-1a2b3c4d5e60");

		/// <summary>
		/// Creates a presentation element in the given partition.
		/// </summary>
		protected PresentationElement(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// The element this presentation shows (null when it shows none).
		/// </summary>
		public global::Microsoft.VisualStudio.Modeling.ModelElement Subject
		{
			get { return PresentationViewsSubject.GetSubject(this); }
		}

		/// <summary>
		/// The element this presentation shows: its Subject.
		/// </summary>
		public global::Microsoft.VisualStudio.Modeling.ModelElement ModelElement
		{
			get { return this.Subject; }
		}
	}

	/// <summary>
	/// Links an element (Subject) to each of its presentations.
	/// </summary>
	[DomainObjectId("c4d3f2e5-7a6b-4c8d-9e0f-2b3c4d5e6f71")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	[DomainRelationship]
	public sealed class PresentationViewsSubject : ElementLink
	{
		/// <summary>
		/// PresentationViewsSubject domain class id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid("c4d3f2e5-7a6b-4c8d-9e0f-2b3c4d5e6f71");
		/// <summary>
		/// Subject domain role id.
		/// </summary>
		public static readonly Guid SubjectDomainRoleId = new Guid("d5e4a3f6-8b7c-4d9e-8f1a-3c4d5e6f7a82");
		/// <summary>
		/// Presentation domain role id.
		/// </summary>
		public static readonly Guid PresentationDomainRoleId = new Guid("e6f5b4a7-9c8d-4e0f-9a2b-4d5e6f7a8b93");

		/// <summary>
		/// Links a subject to a presentation of it.
		/// </summary>
		public PresentationViewsSubject(global::Microsoft.VisualStudio.Modeling.ModelElement subject, PresentationElement presentation)
			: this(subject == null ? null : subject.Partition, new RoleAssignment[] { new RoleAssignment(SubjectDomainRoleId, subject), new RoleAssignment(PresentationDomainRoleId, presentation) }, null)
		{
		}

		/// <summary>
		/// Creates the link in the given partition.
		/// </summary>
		public PresentationViewsSubject(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// The element shown.
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, PropertyName = "Presentation", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("d5e4a3f6-8b7c-4d9e-8f1a-3c4d5e6f7a82")]
		public global::Microsoft.VisualStudio.Modeling.ModelElement Subject
		{
			get { return DomainRoleInfo.GetRolePlayer(this, SubjectDomainRoleId); }
		}

		/// <summary>
		/// The presentation showing the subject.
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName = "Subject", PropagatesDelete = true, Multiplicity = Multiplicity.ZeroOne)]
		[DomainObjectId("e6f5b4a7-9c8d-4e0f-9a2b-4d5e6f7a8b93")]
		public PresentationElement Presentation
		{
			get { return (PresentationElement)DomainRoleInfo.GetRolePlayer(this, PresentationDomainRoleId); }
		}

		/// <summary>
		/// The presentations of an element.
		/// </summary>
		public static LinkedElementCollection<PresentationElement> GetPresentation(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<LinkedElementCollection<PresentationElement>, PresentationElement>(element, SubjectDomainRoleId);
		}

		/// <summary>
		/// The links from an element to its presentations.
		/// </summary>
		public static ReadOnlyCollection<PresentationViewsSubject> GetLinksToPresentation(global::Microsoft.VisualStudio.Modeling.ModelElement subject)
		{
			return DomainRoleInfo.GetElementLinks<PresentationViewsSubject>(subject, SubjectDomainRoleId);
		}

		/// <summary>
		/// The element a presentation shows.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.ModelElement GetSubject(PresentationElement presentation)
		{
			return DomainRoleInfo.GetLinkedElement(presentation, PresentationDomainRoleId);
		}
	}

	/// <summary>
	/// Embeds shapes in their parent shape (the diagram holds its node shapes and connectors).
	/// </summary>
	[DomainObjectId("f7a6c5b8-0d9e-4f1a-8b3c-5e6f7a8b9ca4")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	[DomainRelationship(IsEmbedding = true)]
	public sealed class ParentShapeContainsNestedChildShapes : ElementLink
	{
		/// <summary>
		/// ParentShapeContainsNestedChildShapes domain class id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid("f7a6c5b8-0d9e-4f1a-8b3c-5e6f7a8b9ca4");
		/// <summary>
		/// ParentShape domain role id.
		/// </summary>
		public static readonly Guid ParentShapeDomainRoleId = new Guid("08b7d6c9-1e0f-4a2b-9c4d-6f7a8b9cadb5");
		/// <summary>
		/// NestedChildShapes domain role id.
		/// </summary>
		public static readonly Guid NestedChildShapesDomainRoleId = new Guid("19c8e7da-2f1a-4b3c-8d5e-7a8b9cadbec6");

		/// <summary>
		/// Creates the link in the given partition.
		/// </summary>
		public ParentShapeContainsNestedChildShapes(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// The parent shape.
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, PropertyName = "NestedChildShapes", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("08b7d6c9-1e0f-4a2b-9c4d-6f7a8b9cadb5")]
		public ShapeElement ParentShape
		{
			get { return (ShapeElement)DomainRoleInfo.GetRolePlayer(this, ParentShapeDomainRoleId); }
		}

		/// <summary>
		/// The nested shape.
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName = "ParentShape", PropagatesDelete = true, Multiplicity = Multiplicity.ZeroOne)]
		[DomainObjectId("19c8e7da-2f1a-4b3c-8d5e-7a8b9cadbec6")]
		public ShapeElement NestedChildShapes
		{
			get { return (ShapeElement)DomainRoleInfo.GetRolePlayer(this, NestedChildShapesDomainRoleId); }
		}
	}

	/// <summary>
	/// Attaches a connector to the shape it starts from.
	/// </summary>
	[DomainObjectId("2ad9f8eb-3a2b-4c4d-9e6f-8b9cadbecfd7")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	[DomainRelationship]
	public sealed class LinkConnectsFromShape : ElementLink
	{
		/// <summary>
		/// LinkConnectsFromShape domain class id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid("2ad9f8eb-3a2b-4c4d-9e6f-8b9cadbecfd7");
		/// <summary>
		/// Link domain role id.
		/// </summary>
		public static readonly Guid LinkDomainRoleId = new Guid("3bea09fc-4b3c-4d5e-8f7a-9cadbecfd0e8");
		/// <summary>
		/// FromShape domain role id.
		/// </summary>
		public static readonly Guid FromShapeDomainRoleId = new Guid("4cfb1a0d-5c4d-4e6f-9a8b-adbecfd0e1f9");

		/// <summary>
		/// Creates the link in the given partition.
		/// </summary>
		public LinkConnectsFromShape(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// The connector; it is deleted with the shape it starts from.
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, PropertyName = "FromShape", PropagatesDelete = true, Multiplicity = Multiplicity.ZeroOne)]
		[DomainObjectId("3bea09fc-4b3c-4d5e-8f7a-9cadbecfd0e8")]
		public BinaryLinkShape Link
		{
			get { return (BinaryLinkShape)DomainRoleInfo.GetRolePlayer(this, LinkDomainRoleId); }
		}

		/// <summary>
		/// The shape the connector starts from.
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName = "FromLinks", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("4cfb1a0d-5c4d-4e6f-9a8b-adbecfd0e1f9")]
		public NodeShape FromShape
		{
			get { return (NodeShape)DomainRoleInfo.GetRolePlayer(this, FromShapeDomainRoleId); }
		}
	}

	/// <summary>
	/// Attaches a connector to the shape it ends at.
	/// </summary>
	[DomainObjectId("5d0c2b1e-6d5e-4f7a-8b9c-becfd0e1f20a")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	[DomainRelationship]
	public sealed class LinkConnectsToShape : ElementLink
	{
		/// <summary>
		/// LinkConnectsToShape domain class id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid("5d0c2b1e-6d5e-4f7a-8b9c-becfd0e1f20a");
		/// <summary>
		/// Link domain role id.
		/// </summary>
		public static readonly Guid LinkDomainRoleId = new Guid("6e1d3c2f-7e6f-4a8b-9cad-cfd0e1f2031b");
		/// <summary>
		/// ToShape domain role id.
		/// </summary>
		public static readonly Guid ToShapeDomainRoleId = new Guid("7f2e4d30-8f7a-4b9c-8dbe-d0e1f203142c");

		/// <summary>
		/// Creates the link in the given partition.
		/// </summary>
		public LinkConnectsToShape(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// The connector; it is deleted with the shape it ends at.
		/// </summary>
		[DomainRole(DomainRoleOrder.Source, PropertyName = "ToShape", PropagatesDelete = true, Multiplicity = Multiplicity.ZeroOne)]
		[DomainObjectId("6e1d3c2f-7e6f-4a8b-9cad-cfd0e1f2031b")]
		public BinaryLinkShape Link
		{
			get { return (BinaryLinkShape)DomainRoleInfo.GetRolePlayer(this, LinkDomainRoleId); }
		}

		/// <summary>
		/// The shape the connector ends at.
		/// </summary>
		[DomainRole(DomainRoleOrder.Target, PropertyName = "ToLinks", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("7f2e4d30-8f7a-4b9c-8dbe-d0e1f203142c")]
		public NodeShape ToShape
		{
			get { return (NodeShape)DomainRoleInfo.GetRolePlayer(this, ToShapeDomainRoleId); }
		}
	}

	#endregion

	#region Shapes

	/// <summary>
	/// What the bounds fix-up of a shape is run for.
	/// </summary>
	public enum BoundsFixupState
	{
		/// <summary>
		/// The shape was just created by the diagram's fix-up.
		/// </summary>
		ViewFixup,
	}

	/// <summary>
	/// A presentation element drawn on a diagram: it may hold nested shapes, and it has style,
	/// fields and decorators defined once per shape class.
	/// </summary>
	[DomainObjectId("80f35e41-9a8b-4cad-9ecf-e1f20314253d")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class ShapeElement : PresentationElement
	{
		/// <summary>
		/// ShapeElement domain class id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid("80f35e41-9a8b-4cad-9ecf-e1f20314253d");

		private static readonly IList<Decorator> noDecorators = new Decorator[0];

		/// <summary>
		/// Creates a shape in the given partition and initializes it.
		/// </summary>
		protected ShapeElement(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			this.OnInitialize();
		}

		#region Style, fields and decorators

		/// <summary>
		/// Style set shared by the shapes of a class; none by default.
		/// </summary>
		protected virtual StyleSet ClassStyleSet
		{
			get { return null; }
		}

		/// <summary>
		/// Creates a class style set and lets InitializeResources fill it.
		/// </summary>
		protected StyleSet CreateClassStyleSet()
		{
			StyleSet styleSet = new StyleSet();
			this.InitializeResources(styleSet);
			return styleSet;
		}

		/// <summary>
		/// Fills the class style set.
		/// </summary>
		protected virtual void InitializeResources(StyleSet classStyleSet)
		{
		}

		/// <summary>
		/// Initializes what each shape keeps for itself.
		/// </summary>
		protected virtual void InitializeInstanceResources()
		{
		}

		/// <summary>
		/// The shape fields of the class.
		/// </summary>
		public virtual IList<ShapeField> ShapeFields
		{
			get { return this.CreateShapeFields(); }
		}

		/// <summary>
		/// Creates the shape fields and lets InitializeShapeFields fill them.
		/// </summary>
		protected IList<ShapeField> CreateShapeFields()
		{
			List<ShapeField> fields = new List<ShapeField>();
			this.InitializeShapeFields(fields);
			return fields;
		}

		/// <summary>
		/// Adds the shape fields of the class.
		/// </summary>
		protected virtual void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
		}

		/// <summary>
		/// The decorators of the class; none by default.
		/// </summary>
		public virtual IList<Decorator> Decorators
		{
			get { return noDecorators; }
		}

		/// <summary>
		/// Creates the decorators and lets InitializeDecorators fill them.
		/// </summary>
		protected IList<Decorator> CreateDecorators()
		{
			List<Decorator> decorators = new List<Decorator>();
			this.InitializeDecorators(this.ShapeFields, decorators);
			return decorators;
		}

		/// <summary>
		/// Adds the decorators of the class.
		/// </summary>
		protected virtual void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
		}

		/// <summary>
		/// The field of the given name, or null.
		/// </summary>
		public static ShapeField FindShapeField(IList<ShapeField> shapeFields, string fieldName)
		{
			if (shapeFields == null) throw new ArgumentNullException("shapeFields");
			foreach (ShapeField field in shapeFields)
			{
				if (field.Name == fieldName)
				{
					return field;
				}
			}
			return null;
		}

		/// <summary>
		/// The decorator whose field has the given name, or null.
		/// </summary>
		public static Decorator FindDecorator(IList<Decorator> decorators, string decoratorName)
		{
			if (decorators == null) throw new ArgumentNullException("decorators");
			foreach (Decorator decorator in decorators)
			{
				if (decorator.Field.Name == decoratorName)
				{
					return decorator;
				}
			}
			return null;
		}

		/// <summary>
		/// Called once the shape is created: builds the class style set and shape fields, then
		/// the shape's own resources.
		/// </summary>
		public virtual void OnInitialize()
		{
			StyleSet styleSet = this.ClassStyleSet;
			IList<ShapeField> fields = this.ShapeFields;
			this.InitializeInstanceResources();
		}

		/// <summary>
		/// Whether the shape is drawn with a gradient.
		/// </summary>
		public virtual bool HasBackgroundGradient
		{
			get { return false; }
		}

		/// <summary>
		/// Direction of the background gradient.
		/// </summary>
		public virtual LinearGradientMode BackgroundGradientMode
		{
			get { return LinearGradientMode.Horizontal; }
		}

		/// <summary>
		/// The outline of the shape.
		/// </summary>
		public virtual ShapeGeometry ShapeGeometry
		{
			get { return ShapeGeometries.Rectangle; }
		}

		/// <summary>
		/// Asks for the shape to be drawn again; nothing is drawn here.
		/// </summary>
		public void Invalidate()
		{
		}

		#endregion

		#region Nesting and fix-up

		/// <summary>
		/// The shape this shape is nested in.
		/// </summary>
		public ShapeElement ParentShape
		{
			get { return DomainRoleInfo.GetLinkedElement(this, ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId) as ShapeElement; }
			set { DomainRoleInfo.SetLinkedElement(this, ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId, value); }
		}

		/// <summary>
		/// The shapes nested in this shape.
		/// </summary>
		public LinkedElementCollection<ShapeElement> NestedChildShapes
		{
			get { return GetRoleCollection<LinkedElementCollection<ShapeElement>, ShapeElement>(this, ParentShapeContainsNestedChildShapes.ParentShapeDomainRoleId); }
		}

		/// <summary>
		/// The diagram this shape is on (the diagram itself for a diagram).
		/// </summary>
		public Diagram Diagram
		{
			get
			{
				Diagram diagram = this as Diagram;
				if (diagram != null)
				{
					return diagram;
				}
				ShapeElement parent = this.ParentShape;
				return parent == null ? null : parent.Diagram;
			}
		}

		/// <summary>
		/// Makes this shape a presentation of the element.
		/// </summary>
		public void Associate(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			new PresentationViewsSubject(element, this);
			this.OnAssociated();
		}

		/// <summary>
		/// Called once the shape shows its element.
		/// </summary>
		internal virtual void OnAssociated()
		{
		}

		/// <summary>
		/// Whether a child shape is made for the element; none by default.
		/// </summary>
		protected virtual bool ShouldAddShapeForElement(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return false;
		}

		/// <summary>
		/// Creates the shape for a child element; none by default.
		/// </summary>
		protected virtual ShapeElement CreateChildShape(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			return null;
		}

		/// <summary>
		/// Configures a child shape just made for its element.
		/// </summary>
		protected virtual void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
		}

		/// <summary>
		/// Fixes the bounds of a shape after it was created or changed.
		/// </summary>
		public virtual void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
		}

		/// <summary>
		/// Makes a nested shape for the child element unless it is already shown on this shape's
		/// diagram: created by CreateChildShape, linked to the element, nested here, configured
		/// by OnChildConfiguring, placed and bounds fixed up.
		/// </summary>
		internal void FixUpChild(global::Microsoft.VisualStudio.Modeling.ModelElement childElement)
		{
			if (!this.ShouldAddShapeForElement(childElement))
			{
				return;
			}
			Diagram diagram = this.Diagram;
			foreach (PresentationElement presentation in PresentationViewsSubject.GetPresentation(childElement))
			{
				ShapeElement shown = presentation as ShapeElement;
				if (shown != null && shown.Diagram == diagram)
				{
					return;
				}
			}
			ShapeElement child = this.CreateChildShape(childElement);
			if (child == null)
			{
				return;
			}
			child.Associate(childElement);
			this.NestedChildShapes.Add(child);
			this.OnChildConfiguring(child, true);
			NodeShape node = child as NodeShape;
			if (node != null && diagram != null && diagram.ShouldAutoPlaceChildShapes)
			{
				diagram.PlaceChild(node);
			}
			child.OnBoundsFixup(BoundsFixupState.ViewFixup, 0, true);
		}

		/// <summary>
		/// Finds the innermost nested node shape whose bounds hold the point.
		/// </summary>
		internal ShapeElement HitTestChildren(PointD point)
		{
			LinkedElementCollection<ShapeElement> children = this.NestedChildShapes;
			for (int i = children.Count - 1; i >= 0; i--)
			{
				NodeShape node = children[i] as NodeShape;
				if (node != null && node.AbsoluteBounds.Contains(point))
				{
					return node.HitTestChildren(point) ?? node;
				}
			}
			return null;
		}

		#endregion
	}

	/// <summary>
	/// A shape with bounds of its own.
	/// </summary>
	[DomainObjectId("91046f52-ab9c-4dbe-8fd0-f20314253640")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class NodeShape : ShapeElement
	{
		/// <summary>
		/// NodeShape domain class id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid("91046f52-ab9c-4dbe-8fd0-f20314253640");
		/// <summary>
		/// AbsoluteBounds domain property id.
		/// </summary>
		public static readonly Guid AbsoluteBoundsDomainPropertyId = new Guid("a2157063-bcad-4ecf-9ae1-031425364751");

		/// <summary>
		/// Creates a node shape in the given partition.
		/// </summary>
		protected NodeShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Bounds of the shape on its diagram.
		/// </summary>
		[DomainObjectId("a2157063-bcad-4ecf-9ae1-031425364751")]
		public RectangleD AbsoluteBounds
		{
			get { return this.absoluteBoundsPropertyStorage; }
			set { AbsoluteBoundsPropertyHandler.Instance.SetValue(this, value); }
		}
		private RectangleD absoluteBoundsPropertyStorage;

		/// <summary>
		/// Size of the shape; setting it keeps the location.
		/// </summary>
		public SizeD Size
		{
			get { return this.AbsoluteBounds.Size; }
			set { this.AbsoluteBounds = new RectangleD(this.AbsoluteBounds.Location, value); }
		}

		/// <summary>
		/// Size of a new shape of the class.
		/// </summary>
		public virtual SizeD DefaultSize
		{
			get { return new SizeD(1, 1); }
		}

		/// <summary>
		/// Storage handler for AbsoluteBounds.
		/// </summary>
		internal sealed class AbsoluteBoundsPropertyHandler : DomainPropertyValueHandler<NodeShape, RectangleD>
		{
			private AbsoluteBoundsPropertyHandler()
			{
			}

			/// <summary>
			/// The single instance.
			/// </summary>
			public static readonly AbsoluteBoundsPropertyHandler Instance = new AbsoluteBoundsPropertyHandler();

			/// <summary>
			/// AbsoluteBounds domain property id.
			/// </summary>
			public override Guid DomainPropertyId
			{
				get { return AbsoluteBoundsDomainPropertyId; }
			}

			/// <summary>
			/// Reads the stored bounds.
			/// </summary>
			public override RectangleD GetValue(NodeShape element)
			{
				if (element == null) throw new ArgumentNullException("element");
				return element.absoluteBoundsPropertyStorage;
			}

			/// <summary>
			/// Stores new bounds, raising the change.
			/// </summary>
			public override void SetValue(NodeShape element, RectangleD newValue)
			{
				if (element == null) throw new ArgumentNullException("element");
				RectangleD oldValue = this.GetValue(element);
				if (!newValue.Equals(oldValue))
				{
					this.ValueChanging(element, oldValue, newValue);
					element.absoluteBoundsPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
	}

	/// <summary>
	/// The diagram: the top shape, showing the root element; its child shapes show the root's
	/// children.
	/// </summary>
	[DomainObjectId("b3268174-cdbe-4fd0-8bf2-142536475862")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class Diagram : NodeShape, IDisposable
	{
		/// <summary>
		/// Diagram domain class id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid("b3268174-cdbe-4fd0-8bf2-142536475862");

		/// <summary>
		/// Horizontal and vertical gap between placed shapes.
		/// </summary>
		private const double PlacementGap = 0.5;

		/// <summary>
		/// Number of shapes placed in a row.
		/// </summary>
		private const int PlacementColumns = 4;

		/// <summary>
		/// Creates a diagram in the given partition.
		/// </summary>
		protected Diagram(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// The view showing the diagram, if any.
		/// </summary>
		public DiagramView ActiveDiagramView
		{
			get; internal set;
		}

		/// <summary>
		/// Toolbox filters of the diagram's child shapes.
		/// </summary>
		public virtual ICollection TargetToolboxItemFilterAttributes
		{
			get { return new ToolboxItemFilterAttribute[0]; }
		}

		/// <summary>
		/// Whether shapes made by fix-up are placed by the diagram.
		/// </summary>
		public virtual bool ShouldAutoPlaceChildShapes
		{
			get { return false; }
		}

		/// <summary>
		/// Makes the shape for a new element on every shape showing its parent element.
		/// </summary>
		public static void FixUpDiagram(global::Microsoft.VisualStudio.Modeling.ModelElement existingParent, global::Microsoft.VisualStudio.Modeling.ModelElement newChild)
		{
			if (existingParent == null) throw new ArgumentNullException("existingParent");
			if (newChild == null) throw new ArgumentNullException("newChild");
			foreach (PresentationElement presentation in PresentationViewsSubject.GetPresentation(existingParent))
			{
				ShapeElement parentShape = presentation as ShapeElement;
				if (parentShape != null)
				{
					parentShape.FixUpChild(newChild);
				}
			}
		}

		/// <summary>
		/// Puts a new node shape in the first cell of a grid of rows of PlacementColumns whose
		/// rectangle meets no other child shape's bounds.
		/// </summary>
		internal void PlaceChild(NodeShape node)
		{
			List<RectangleD> taken = new List<RectangleD>();
			double cellWidth = node.Size.Width;
			double cellHeight = node.Size.Height;
			foreach (ShapeElement sibling in this.NestedChildShapes)
			{
				NodeShape other = sibling as NodeShape;
				if (other != null && other != node)
				{
					taken.Add(other.AbsoluteBounds);
					cellWidth = Math.Max(cellWidth, other.Size.Width);
					cellHeight = Math.Max(cellHeight, other.Size.Height);
				}
			}
			for (int index = 0; ; index++)
			{
				double x = PlacementGap + (index % PlacementColumns) * (cellWidth + PlacementGap);
				double y = PlacementGap + (index / PlacementColumns) * (cellHeight + PlacementGap);
				if (!taken.Exists(bounds => bounds.X <= x + cellWidth && x <= bounds.Right && bounds.Y <= y + cellHeight && y <= bounds.Bottom))
				{
					node.AbsoluteBounds = new RectangleD(new PointD(x, y), node.Size);
					return;
				}
			}
		}

		/// <summary>
		/// Finds the shape under the point: the innermost node shape holding it, else the diagram.
		/// </summary>
		public bool DoHitTest(PointD point, DiagramHitTestInfo hitTestInfo)
		{
			if (hitTestInfo == null) throw new ArgumentNullException("hitTestInfo");
			ShapeElement hit = this.HitTestChildren(point);
			hitTestInfo.HitDiagramItem = new DiagramItem(hit ?? this);
			return hit != null;
		}

		/// <summary>
		/// Called when the mouse enters a view of the diagram.
		/// </summary>
		public virtual void OnViewMouseEnter(DiagramPointEventArgs pointArgs)
		{
		}

		/// <summary>
		/// Releases what the diagram holds.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases what the diagram holds.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}
	}

	/// <summary>
	/// A node shape whose compartments list elements related to its subject.
	/// </summary>
	[DomainObjectId("c4379285-decf-4ae1-9c03-253647586973")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class CompartmentShape : NodeShape
	{
		/// <summary>
		/// CompartmentShape domain class id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid("c4379285-decf-4ae1-9c03-253647586973");

		/// <summary>
		/// Creates a compartment shape in the given partition.
		/// </summary>
		protected CompartmentShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Whether the header of a single compartment is shown.
		/// </summary>
		public virtual bool IsSingleCompartmentHeaderVisible
		{
			get { return false; }
		}

		/// <summary>
		/// The compartments of the class; none by default.
		/// </summary>
		public virtual CompartmentDescription[] GetCompartmentDescriptions()
		{
			return null;
		}

		/// <summary>
		/// What the compartments list for a subject of the given type; none by default.
		/// </summary>
		protected virtual CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			return null;
		}

		/// <summary>
		/// What the compartments list for this shape's subject.
		/// </summary>
		public CompartmentMapping[] GetCompartmentMappings()
		{
			return this.GetCompartmentMappings(this.ModelElement.GetType()) ?? new CompartmentMapping[0];
		}

		/// <summary>
		/// The compartment of the given name, or null.
		/// </summary>
		public Compartment FindCompartment(string compartmentName)
		{
			foreach (ShapeElement child in this.NestedChildShapes)
			{
				Compartment compartment = child as Compartment;
				if (compartment != null && compartment.Name == compartmentName)
				{
					return compartment;
				}
			}
			return null;
		}

		/// <summary>
		/// Once the shape shows its element, makes a compartment for each description and fills
		/// it as its mapping says.
		/// </summary>
		internal override void OnAssociated()
		{
			CompartmentDescription[] descriptions = this.GetCompartmentDescriptions();
			if (descriptions != null)
			{
				foreach (CompartmentDescription description in descriptions)
				{
					if (this.FindCompartment(description.Name) == null)
					{
						ElementListCompartment compartment = new ElementListCompartment(this.Partition, null);
						compartment.Name = description.Name;
						this.NestedChildShapes.Add(compartment);
					}
				}
			}
			foreach (CompartmentMapping mapping in this.GetCompartmentMappings())
			{
				mapping.InitializeCompartmentShape(this);
			}
		}
	}

	/// <summary>
	/// A compartment of a compartment shape.
	/// </summary>
	[DomainObjectId("d548a396-efd0-4bf2-8d14-364758697a84")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class Compartment : ShapeElement
	{
		/// <summary>
		/// Compartment domain class id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid("d548a396-efd0-4bf2-8d14-364758697a84");

		/// <summary>
		/// Creates a compartment in the given partition.
		/// </summary>
		protected Compartment(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Name of the compartment's description.
		/// </summary>
		public string Name
		{
			get; internal set;
		}
	}

	/// <summary>
	/// A compartment listing elements.
	/// </summary>
	[DomainObjectId("e659b4a7-f0e1-4c03-9e25-4758697a8b95")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public class ElementListCompartment : Compartment
	{
		/// <summary>
		/// ElementListCompartment domain class id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid("e659b4a7-f0e1-4c03-9e25-4758697a8b95");

		private readonly List<global::Microsoft.VisualStudio.Modeling.ModelElement> items = new List<global::Microsoft.VisualStudio.Modeling.ModelElement>();

		/// <summary>
		/// Creates an element list compartment in the given partition.
		/// </summary>
		public ElementListCompartment(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// The elements listed, as the compartment's mapping last filled it.
		/// </summary>
		public IList Items
		{
			get { return this.items.AsReadOnly(); }
		}

		/// <summary>
		/// Replaces the elements listed.
		/// </summary>
		internal void SetItems(IEnumerable<global::Microsoft.VisualStudio.Modeling.ModelElement> newItems)
		{
			this.items.Clear();
			this.items.AddRange(newItems);
		}
	}

	/// <summary>
	/// A shape that may pass drag and drop on to its parent.
	/// </summary>
	public abstract class SwimlaneShape : NodeShape
	{
		/// <summary>
		/// Creates a swimlane in the given partition.
		/// </summary>
		protected SwimlaneShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Whether drag and drop goes to the parent shape.
		/// </summary>
		public virtual bool ForwardDragDropToParent
		{
			get { return false; }
		}
	}

	/// <summary>
	/// A connector shape.
	/// </summary>
	[DomainObjectId("f76ac5b8-01f2-4d14-8f36-58697a8b9ca6")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class LinkShape : ShapeElement
	{
		/// <summary>
		/// LinkShape domain class id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid("f76ac5b8-01f2-4d14-8f36-58697a8b9ca6");

		/// <summary>
		/// Creates a connector in the given partition.
		/// </summary>
		protected LinkShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	}

	/// <summary>
	/// A connector from one node shape to another.
	/// </summary>
	[DomainObjectId("087bd6c9-1203-4e25-9a47-697a8b9cadb7")]
	[DomainModelOwner(typeof(CoreDesignSurfaceDomainModel))]
	public abstract class BinaryLinkShape : LinkShape
	{
		/// <summary>
		/// BinaryLinkShape domain class id.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid("087bd6c9-1203-4e25-9a47-697a8b9cadb7");

		/// <summary>
		/// Creates a connector in the given partition.
		/// </summary>
		protected BinaryLinkShape(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// The shape the connector starts from.
		/// </summary>
		public NodeShape FromShape
		{
			get { return DomainRoleInfo.GetLinkedElement(this, LinkConnectsFromShape.LinkDomainRoleId) as NodeShape; }
			set { DomainRoleInfo.SetLinkedElement(this, LinkConnectsFromShape.LinkDomainRoleId, value); }
		}

		/// <summary>
		/// The shape the connector ends at.
		/// </summary>
		public NodeShape ToShape
		{
			get { return DomainRoleInfo.GetLinkedElement(this, LinkConnectsToShape.LinkDomainRoleId) as NodeShape; }
			set { DomainRoleInfo.SetLinkedElement(this, LinkConnectsToShape.LinkDomainRoleId, value); }
		}

		/// <summary>
		/// Decorator drawn at the start of the line.
		/// </summary>
		public LinkDecorator FromDecorator
		{
			get; private set;
		}

		/// <summary>
		/// Decorator drawn at the end of the line.
		/// </summary>
		public LinkDecorator ToDecorator
		{
			get; private set;
		}

		/// <summary>
		/// Attaches the connector to its two shapes.
		/// </summary>
		public void Connect(NodeShape fromShape, NodeShape toShape)
		{
			this.FromShape = fromShape;
			this.ToShape = toShape;
		}

		/// <summary>
		/// Sets the decorators at both ends of the line (their sizes and the last flag are
		/// drawing settings and are not kept).
		/// </summary>
		protected void SetDecorators(LinkDecorator fromDecorator, SizeD fromDecoratorSize, LinkDecorator toDecorator, SizeD toDecoratorSize, bool setFixedDecoratorsSizes)
		{
			this.FromDecorator = fromDecorator;
			this.ToDecorator = toDecorator;
		}
	}

	/// <summary>
	/// The end of a connector's line.
	/// </summary>
	public sealed class LinkDecorator
	{
		/// <summary>
		/// An empty arrow head.
		/// </summary>
		public static readonly LinkDecorator DecoratorEmptyArrow = new LinkDecorator();

		private LinkDecorator()
		{
		}
	}

	#endregion

	#region Compartment descriptions and mappings

	/// <summary>
	/// Describes a compartment of a compartment shape class.
	/// </summary>
	public abstract class CompartmentDescription
	{
		/// <summary>
		/// Creates a description.
		/// </summary>
		protected CompartmentDescription(string name, string displayName)
		{
			this.Name = name;
			this.DisplayName = displayName;
		}

		/// <summary>
		/// Name, matched by the mapping's CompartmentId.
		/// </summary>
		public string Name
		{
			get; private set;
		}

		/// <summary>
		/// Title shown over the compartment.
		/// </summary>
		public string DisplayName
		{
			get; private set;
		}
	}

	/// <summary>
	/// Describes a compartment listing elements; colors and fonts are kept, not drawn.
	/// </summary>
	public class ElementListCompartmentDescription : CompartmentDescription
	{
		/// <summary>
		/// Creates the description.
		/// </summary>
		public ElementListCompartmentDescription(string name, string displayName, Color titleBackgroundColor, bool drawTitleGradient, Color titleForegroundColor, bool drawTitleSeparator, Font titleFont, Font subTitleFont, bool canEditTitle)
			: base(name, displayName)
		{
			this.TitleBackgroundColor = titleBackgroundColor;
			this.TitleForegroundColor = titleForegroundColor;
		}

		/// <summary>
		/// Background of the title.
		/// </summary>
		public Color TitleBackgroundColor
		{
			get; private set;
		}

		/// <summary>
		/// Text color of the title.
		/// </summary>
		public Color TitleForegroundColor
		{
			get; private set;
		}
	}

	/// <summary>
	/// Gets the elements a compartment lists from the shape's subject.
	/// </summary>
	public delegate IList ElementListGetter(global::Microsoft.VisualStudio.Modeling.ModelElement element);

	/// <summary>
	/// Says what a compartment of a shape lists.
	/// </summary>
	public abstract class CompartmentMapping
	{
		/// <summary>
		/// Creates a mapping for the named compartment.
		/// </summary>
		protected CompartmentMapping(string compartmentId)
		{
			this.CompartmentId = compartmentId;
		}

		/// <summary>
		/// Name of the compartment mapped.
		/// </summary>
		public string CompartmentId
		{
			get; private set;
		}

		/// <summary>
		/// Fills the mapped compartment of the shape from its subject.
		/// </summary>
		public abstract void InitializeCompartmentShape(CompartmentShape parent);
	}

	/// <summary>
	/// Maps a compartment to the elements of one domain class got from the subject; each is shown
	/// by the display property.
	/// </summary>
	public class ElementListCompartmentMapping : CompartmentMapping
	{
		private readonly Guid domainClassId;
		private readonly ElementListGetter elementListGetter;

		/// <summary>
		/// Creates the mapping. The last three arguments (item filters and custom text getters)
		/// are not used by this stand-in.
		/// </summary>
		public ElementListCompartmentMapping(string compartmentId, Guid displayPropertyId, Guid domainClassId, ElementListGetter elementListGetter, Delegate customFilter, Delegate customDisplayText, Delegate customImage)
			: base(compartmentId)
		{
			this.DisplayPropertyId = displayPropertyId;
			this.domainClassId = domainClassId;
			this.elementListGetter = elementListGetter;
		}

		/// <summary>
		/// Property whose value shows each item.
		/// </summary>
		public Guid DisplayPropertyId
		{
			get; private set;
		}

		/// <summary>
		/// Fills the compartment with the subject's elements of the mapped class.
		/// </summary>
		public override void InitializeCompartmentShape(CompartmentShape parent)
		{
			if (parent == null) throw new ArgumentNullException("parent");
			ElementListCompartment compartment = parent.FindCompartment(this.CompartmentId) as ElementListCompartment;
			global::Microsoft.VisualStudio.Modeling.ModelElement subject = parent.ModelElement;
			if (compartment == null || subject == null)
			{
				return;
			}
			DomainClassInfo mappedClass = parent.Store.DomainDataDirectory.GetDomainClass(this.domainClassId);
			List<global::Microsoft.VisualStudio.Modeling.ModelElement> items = new List<global::Microsoft.VisualStudio.Modeling.ModelElement>();
			foreach (global::Microsoft.VisualStudio.Modeling.ModelElement item in this.elementListGetter(subject))
			{
				if (mappedClass.ImplementationClass.IsInstanceOfType(item))
				{
					items.Add(item);
				}
			}
			compartment.SetItems(items);
		}
	}

	#endregion

	#region Fields and decorators

	/// <summary>
	/// Binds a field to a domain property of the shape's subject.
	/// </summary>
	public sealed class AssociatedPropertyInfo
	{
		/// <summary>
		/// Binds to the given domain property.
		/// </summary>
		public AssociatedPropertyInfo(Guid propertyId)
		{
			this.PropertyId = propertyId;
			this.FilteringValues = new List<object>();
		}

		/// <summary>
		/// The domain property.
		/// </summary>
		public Guid PropertyId
		{
			get; private set;
		}

		/// <summary>
		/// For visibility: the values (compared as text) that make the field visible.
		/// </summary>
		public IList<object> FilteringValues
		{
			get; private set;
		}
	}

	/// <summary>
	/// Something a shape shows (text, image, button), defined once per shape class.
	/// </summary>
	public abstract class ShapeField
	{
		private AssociatedPropertyInfo valueProperty;
		private AssociatedPropertyInfo visibilityProperty;

		/// <summary>
		/// Creates a field with the given name.
		/// </summary>
		protected ShapeField(string fieldName)
		{
			this.Name = fieldName;
			this.DefaultSelectable = true;
		}

		/// <summary>
		/// Name of the field.
		/// </summary>
		public string Name
		{
			get; private set;
		}

		/// <summary>
		/// Whether the field can be selected.
		/// </summary>
		public bool DefaultSelectable
		{
			get; set;
		}

		/// <summary>
		/// Whether the field takes keyboard focus.
		/// </summary>
		public bool DefaultFocusable
		{
			get; set;
		}

		/// <summary>
		/// Binds the field's value to a property of the shape's subject.
		/// </summary>
		public void AssociateValueWith(Store store, AssociatedPropertyInfo propertyInfo)
		{
			this.valueProperty = propertyInfo;
		}

		/// <summary>
		/// Binds the field's visibility to a property of the shape's subject.
		/// </summary>
		public void AssociateVisibilityWith(Store store, AssociatedPropertyInfo propertyInfo)
		{
			this.visibilityProperty = propertyInfo;
		}

		/// <summary>
		/// The value of the associated property on the shape's subject, or null when the field
		/// has no associated property.
		/// </summary>
		public object GetValue(ShapeElement parentShape)
		{
			if (parentShape == null) throw new ArgumentNullException("parentShape");
			return this.valueProperty == null ? null : ReadProperty(parentShape, this.valueProperty.PropertyId);
		}

		/// <summary>
		/// Whether the field shows on the shape: with a visibility association, only while the
		/// property's value is one of the filtering values.
		/// </summary>
		public bool GetVisible(ShapeElement parentShape)
		{
			if (parentShape == null) throw new ArgumentNullException("parentShape");
			if (this.visibilityProperty == null)
			{
				return true;
			}
			object value = ReadProperty(parentShape, this.visibilityProperty.PropertyId);
			string text = Convert.ToString(value, CultureInfo.InvariantCulture);
			foreach (object filteringValue in this.visibilityProperty.FilteringValues)
			{
				if (Convert.ToString(filteringValue, CultureInfo.InvariantCulture) == text)
				{
					return true;
				}
			}
			return false;
		}

		private static object ReadProperty(ShapeElement parentShape, Guid propertyId)
		{
			global::Microsoft.VisualStudio.Modeling.ModelElement subject = parentShape.ModelElement;
			if (subject == null)
			{
				return null;
			}
			return subject.Store.DomainDataDirectory.GetDomainProperty(propertyId).GetValue(subject);
		}
	}

	/// <summary>
	/// How a text field grows with its text.
	/// </summary>
	public sealed class AnchoringBehavior
	{
		/// <summary>
		/// Least height, in lines.
		/// </summary>
		public double MinimumHeightInLines
		{
			get; set;
		}

		/// <summary>
		/// Least width, in characters.
		/// </summary>
		public double MinimumWidthInCharacters
		{
			get; set;
		}
	}

	/// <summary>
	/// A field showing text.
	/// </summary>
	public class TextField : ShapeField
	{
		/// <summary>
		/// Creates a text field.
		/// </summary>
		public TextField(string fieldName)
			: base(fieldName)
		{
			this.AnchoringBehavior = new AnchoringBehavior();
		}

		/// <summary>
		/// Text shown when there is no value.
		/// </summary>
		public string DefaultText
		{
			get; set;
		}

		/// <summary>
		/// Whether the field sizes to its text.
		/// </summary>
		public bool DefaultAutoSize
		{
			get; set;
		}

		/// <summary>
		/// How the field grows.
		/// </summary>
		public AnchoringBehavior AnchoringBehavior
		{
			get; private set;
		}

		/// <summary>
		/// State reported to accessibility clients.
		/// </summary>
		public AccessibleStates DefaultAccessibleState
		{
			get; set;
		}

		/// <summary>
		/// The text the field shows on the shape: the associated property's value, else the
		/// default text.
		/// </summary>
		public string GetDisplayText(ShapeElement parentShape)
		{
			object value = this.GetValue(parentShape);
			return value == null ? this.DefaultText : Convert.ToString(value, CultureInfo.CurrentCulture);
		}
	}

	/// <summary>
	/// A field showing an image.
	/// </summary>
	public class ImageField : ShapeField
	{
		/// <summary>
		/// Creates an image field.
		/// </summary>
		public ImageField(string fieldName)
			: base(fieldName)
		{
		}

		/// <summary>
		/// Image shown.
		/// </summary>
		public Image DefaultImage
		{
			get; set;
		}
	}

	/// <summary>
	/// A field that toggles between two states when clicked.
	/// </summary>
	public abstract class ToggleButtonField : ShapeField
	{
		/// <summary>
		/// Creates a toggle button field.
		/// </summary>
		protected ToggleButtonField(string fieldName)
			: base(fieldName)
		{
		}
	}

	/// <summary>
	/// The chevron that expands and collapses a shape.
	/// </summary>
	public class ChevronButtonField : ToggleButtonField
	{
		/// <summary>
		/// Creates a chevron button field.
		/// </summary>
		public ChevronButtonField(string fieldName)
			: base(fieldName)
		{
		}
	}

	/// <summary>
	/// Where a decorator sits on a node shape.
	/// </summary>
	public enum ShapeDecoratorPosition
	{
		/// <summary>Inside, top left.</summary>
		InnerTopLeft,
		/// <summary>Inside, top right.</summary>
		InnerTopRight,
		/// <summary>In the middle.</summary>
		Center,
	}

	/// <summary>
	/// Where a decorator sits on a connector.
	/// </summary>
	public enum ConnectorDecoratorPosition
	{
		/// <summary>Above the middle of the line.</summary>
		CenterTop,
	}

	/// <summary>
	/// Places a shape field on the shapes of a class.
	/// </summary>
	public abstract class Decorator
	{
		/// <summary>
		/// Creates a decorator for the field at the given offset.
		/// </summary>
		protected Decorator(ShapeField field, PointD offset)
		{
			if (field == null) throw new ArgumentNullException("field");
			this.Field = field;
			this.Offset = offset;
		}

		/// <summary>
		/// The field placed.
		/// </summary>
		public ShapeField Field
		{
			get; private set;
		}

		/// <summary>
		/// Offset from the decorator's position.
		/// </summary>
		public PointD Offset
		{
			get; private set;
		}

		/// <summary>
		/// Whether the decorator needs a shape of its own to sit on; these decorators do not.
		/// </summary>
		public virtual bool RequiresHost
		{
			get { return false; }
		}

		/// <summary>
		/// Makes the host shape for a decorator that requires one; none here.
		/// </summary>
		public virtual void ConfigureHostShape(ShapeElement parentShape)
		{
		}

		/// <summary>
		/// The host shape of the decorator on the shape; the shape itself here.
		/// </summary>
		public virtual ShapeElement GetHostShape(ShapeElement parentShape)
		{
			return parentShape;
		}

		/// <summary>
		/// Moves a host shape to the decorator's position; positions are not drawn here.
		/// </summary>
		public virtual void RepositionHostShape(ShapeElement hostShape)
		{
		}

		/// <summary>
		/// Binds the decorator's value to a property of the shape's subject.
		/// </summary>
		public void AssociateValueWith(Store store, AssociatedPropertyInfo propertyInfo)
		{
			this.Field.AssociateValueWith(store, propertyInfo);
		}

		/// <summary>
		/// Binds the decorator's visibility to a property of the shape's subject.
		/// </summary>
		public void AssociateVisibilityWith(Store store, AssociatedPropertyInfo propertyInfo)
		{
			this.Field.AssociateVisibilityWith(store, propertyInfo);
		}

		/// <summary>
		/// Brings the shapes showing the element up to date with its new value: their hosts are
		/// repositioned and they are drawn again.
		/// </summary>
		public void UpdateDecoratorHostShapes(global::Microsoft.VisualStudio.Modeling.ModelElement element, Guid domainClassId)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (!element.Store.DomainDataDirectory.GetDomainClass(domainClassId).ImplementationClass.IsInstanceOfType(element))
			{
				return;
			}
			foreach (PresentationElement presentation in PresentationViewsSubject.GetPresentation(element))
			{
				ShapeElement shape = presentation as ShapeElement;
				if (shape != null)
				{
					if (this.RequiresHost)
					{
						this.RepositionHostShape(this.GetHostShape(shape));
					}
					shape.Invalidate();
				}
			}
		}
	}

	/// <summary>
	/// A decorator on a node shape.
	/// </summary>
	public class ShapeDecorator : Decorator
	{
		/// <summary>
		/// Creates the decorator.
		/// </summary>
		public ShapeDecorator(ShapeField field, ShapeDecoratorPosition position, PointD offset)
			: base(field, offset)
		{
			this.Position = position;
		}

		/// <summary>
		/// Where the decorator sits.
		/// </summary>
		public ShapeDecoratorPosition Position
		{
			get; private set;
		}
	}

	/// <summary>
	/// The decorator that expands and collapses a compartment shape.
	/// </summary>
	public class ExpandCollapseDecorator : ShapeDecorator
	{
		/// <summary>
		/// Creates the decorator.
		/// </summary>
		public ExpandCollapseDecorator(Store store, ToggleButtonField field, ShapeDecoratorPosition position, PointD offset)
			: base(field, position, offset)
		{
		}
	}

	/// <summary>
	/// A decorator on a connector.
	/// </summary>
	public class ConnectorDecorator : Decorator
	{
		/// <summary>
		/// Creates the decorator.
		/// </summary>
		public ConnectorDecorator(ShapeField field, ConnectorDecoratorPosition position, PointD offset)
			: base(field, offset)
		{
			this.Position = position;
		}

		/// <summary>
		/// Where the decorator sits.
		/// </summary>
		public ConnectorDecoratorPosition Position
		{
			get; private set;
		}
	}

	#endregion

	#region Styles

	/// <summary>
	/// Names a pen or brush of a style set.
	/// </summary>
	public sealed class StyleSetResourceId
	{
		/// <summary>
		/// Creates the id.
		/// </summary>
		public StyleSetResourceId(string name)
		{
			this.Name = name;
		}

		/// <summary>
		/// Name of the resource.
		/// </summary>
		public string Name
		{
			get; private set;
		}
	}

	/// <summary>
	/// Brushes of the design surface.
	/// </summary>
	public static class DiagramBrushes
	{
		/// <summary>Background of a shape.</summary>
		public static readonly StyleSetResourceId ShapeBackground = new StyleSetResourceId("ShapeBackground");
		/// <summary>Fill of a connector's decorators.</summary>
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId("ConnectionLineDecorator");
	}

	/// <summary>
	/// Pens of the design surface.
	/// </summary>
	public static class DiagramPens
	{
		/// <summary>A connector's line.</summary>
		public static readonly StyleSetResourceId ConnectionLine = new StyleSetResourceId("ConnectionLine");
		/// <summary>Outline of a connector's decorators.</summary>
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId("ConnectionLineDecorator");
	}

	/// <summary>
	/// Settings of a brush.
	/// </summary>
	public class BrushSettings
	{
		/// <summary>
		/// Color of the brush.
		/// </summary>
		public Color Color
		{
			get; set;
		}
	}

	/// <summary>
	/// Settings of a pen.
	/// </summary>
	public class PenSettings
	{
		/// <summary>
		/// Color of the pen.
		/// </summary>
		public Color Color
		{
			get; set;
		}

		/// <summary>
		/// Width of the pen, in inches.
		/// </summary>
		public float Width
		{
			get; set;
		}
	}

	/// <summary>
	/// The pens and brushes a shape class is drawn with; kept, not drawn.
	/// </summary>
	public class StyleSet
	{
		private readonly Dictionary<StyleSetResourceId, BrushSettings> brushes = new Dictionary<StyleSetResourceId, BrushSettings>();
		private readonly Dictionary<StyleSetResourceId, PenSettings> pens = new Dictionary<StyleSetResourceId, PenSettings>();

		/// <summary>
		/// Sets a brush to a copy of the settings as they are now.
		/// </summary>
		public void OverrideBrush(StyleSetResourceId brushId, BrushSettings settings)
		{
			if (settings == null) throw new ArgumentNullException("settings");
			BrushSettings copy = new BrushSettings();
			copy.Color = settings.Color;
			this.brushes[brushId] = copy;
		}

		/// <summary>
		/// Sets a pen to a copy of the settings as they are now.
		/// </summary>
		public void OverridePen(StyleSetResourceId penId, PenSettings settings)
		{
			if (settings == null) throw new ArgumentNullException("settings");
			PenSettings copy = new PenSettings();
			copy.Color = settings.Color;
			copy.Width = settings.Width;
			this.pens[penId] = copy;
		}
	}

	/// <summary>
	/// The outline of a shape.
	/// </summary>
	public sealed class ShapeGeometry
	{
		internal ShapeGeometry()
		{
		}
	}

	/// <summary>
	/// The outlines shapes use.
	/// </summary>
	public static class ShapeGeometries
	{
		/// <summary>A rectangle.</summary>
		public static readonly ShapeGeometry Rectangle = new ShapeGeometry();
		/// <summary>A rectangle with rounded corners.</summary>
		public static readonly ShapeGeometry RoundedRectangle = new ShapeGeometry();
	}

	/// <summary>
	/// Gets images out of resource values.
	/// </summary>
	public static class ImageHelper
	{
		/// <summary>
		/// The image a resource value holds: an image as is, an icon as a bitmap, else null.
		/// </summary>
		public static Image GetImage(object imageObject)
		{
			Icon icon = imageObject as Icon;
			if (icon != null)
			{
				return icon.ToBitmap();
			}
			return imageObject as Image;
		}
	}

	#endregion

	#region Toolbox

	/// <summary>
	/// A toolbox item of a domain specific language; an element tool holds the prototype of what
	/// it creates.
	/// </summary>
	public class ModelingToolboxItem : ToolboxItem
	{
		/// <summary>
		/// Creates the toolbox item.
		/// </summary>
		public ModelingToolboxItem(string id, int position, string displayName, Bitmap bitmap, string tabNameId, string tabName, string f1Keyword, string tooltip, ElementGroupPrototype prototype, ICollection filter)
		{
			this.Id = id;
			this.Position = position;
			this.DisplayName = displayName;
			this.Bitmap = bitmap;
			this.TabNameId = tabNameId;
			this.TabName = tabName;
			this.F1Keyword = f1Keyword;
			this.Tooltip = tooltip;
			this.Prototype = prototype;
			this.Filter = filter;
		}

		/// <summary>
		/// Id of the item.
		/// </summary>
		public string Id
		{
			get; private set;
		}

		/// <summary>
		/// Position of the item in its tab.
		/// </summary>
		public int Position
		{
			get; private set;
		}

		/// <summary>
		/// Id of the item's tab.
		/// </summary>
		public string TabNameId
		{
			get; private set;
		}

		/// <summary>
		/// Display name of the item's tab.
		/// </summary>
		public string TabName
		{
			get; private set;
		}

		/// <summary>
		/// Help keyword of the item.
		/// </summary>
		public string F1Keyword
		{
			get; private set;
		}

		/// <summary>
		/// Tooltip of the item.
		/// </summary>
		public string Tooltip
		{
			get; private set;
		}

		/// <summary>
		/// What the item creates when dropped (null for a connection tool).
		/// </summary>
		public ElementGroupPrototype Prototype
		{
			get; private set;
		}
	}

	#endregion

	#region Views, mouse actions and connections

	/// <summary>
	/// The control showing a diagram; it reaches the toolbox through its service provider.
	/// </summary>
	public class DiagramView : Control
	{
		private readonly IServiceProvider serviceProvider;
		private Diagram diagram;

		/// <summary>
		/// Creates a view with its client view.
		/// </summary>
		public DiagramView(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
			this.DiagramClientView = new DiagramClientView(this);
		}

		/// <summary>
		/// The diagram shown; setting it makes this the diagram's active view.
		/// </summary>
		public Diagram Diagram
		{
			get
			{
				return this.diagram;
			}
			set
			{
				if (this.diagram != null && this.diagram.ActiveDiagramView == this)
				{
					this.diagram.ActiveDiagramView = null;
				}
				this.diagram = value;
				if (value != null)
				{
					value.ActiveDiagramView = this;
				}
			}
		}

		/// <summary>
		/// The area the diagram is drawn in.
		/// </summary>
		public DiagramClientView DiagramClientView
		{
			get; private set;
		}

		/// <summary>
		/// The toolbox service.
		/// </summary>
		public IToolboxService Toolbox
		{
			get { return this.serviceProvider == null ? null : (IToolboxService)this.serviceProvider.GetService(typeof(IToolboxService)); }
		}

		/// <summary>
		/// Whether the toolbox item selected carries the filter string.
		/// </summary>
		public bool SelectedToolboxItemSupportsFilterString(string filterString)
		{
			IToolboxService toolbox = this.Toolbox;
			ToolboxItem item = toolbox == null ? null : toolbox.GetSelectedToolboxItem();
			if (item == null || item.Filter == null)
			{
				return false;
			}
			foreach (ToolboxItemFilterAttribute filter in item.Filter)
			{
				if (filter.FilterString == filterString)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// The area of a view the diagram is drawn in; the active mouse action gets its mouse input.
	/// </summary>
	public class DiagramClientView : Control
	{
		private MouseAction activeMouseAction;

		internal DiagramClientView(DiagramView diagramView)
		{
			this.DiagramView = diagramView;
		}

		/// <summary>
		/// The view holding this client view.
		/// </summary>
		public DiagramView DiagramView
		{
			get; private set;
		}

		/// <summary>
		/// The diagram shown.
		/// </summary>
		public Diagram Diagram
		{
			get { return this.DiagramView.Diagram; }
		}

		/// <summary>
		/// The mouse action getting mouse input; replacing it deactivates the one before.
		/// </summary>
		public MouseAction ActiveMouseAction
		{
			get
			{
				return this.activeMouseAction;
			}
			set
			{
				MouseAction previous = this.activeMouseAction;
				if (previous == value)
				{
					return;
				}
				this.activeMouseAction = value;
				if (previous != null)
				{
					previous.Deactivated(this);
				}
			}
		}
	}

	/// <summary>
	/// Arguments of a diagram event.
	/// </summary>
	public class DiagramEventArgs : EventArgs
	{
		/// <summary>
		/// Creates the arguments.
		/// </summary>
		public DiagramEventArgs(DiagramClientView diagramClientView)
		{
			this.DiagramClientView = diagramClientView;
		}

		/// <summary>
		/// The client view the event happened in.
		/// </summary>
		public DiagramClientView DiagramClientView
		{
			get; private set;
		}
	}

	/// <summary>
	/// Arguments of a diagram event at a point.
	/// </summary>
	public class DiagramPointEventArgs : DiagramEventArgs
	{
		/// <summary>
		/// Creates the arguments.
		/// </summary>
		public DiagramPointEventArgs(DiagramClientView diagramClientView, PointD mousePosition)
			: base(diagramClientView)
		{
			this.MousePosition = mousePosition;
		}

		/// <summary>
		/// Where the mouse is, in diagram units.
		/// </summary>
		public PointD MousePosition
		{
			get; private set;
		}
	}

	/// <summary>
	/// Arguments of a mouse button event on a diagram.
	/// </summary>
	public class DiagramMouseEventArgs : DiagramPointEventArgs
	{
		/// <summary>
		/// Creates the arguments.
		/// </summary>
		public DiagramMouseEventArgs(DiagramClientView diagramClientView, PointD mousePosition)
			: base(diagramClientView, mousePosition)
		{
		}
	}

	/// <summary>
	/// A diagram item: the shape hit.
	/// </summary>
	public class DiagramItem
	{
		/// <summary>
		/// Creates the item for a shape.
		/// </summary>
		public DiagramItem(ShapeElement shape)
		{
			this.Shape = shape;
		}

		/// <summary>
		/// The shape.
		/// </summary>
		public ShapeElement Shape
		{
			get; private set;
		}
	}

	/// <summary>
	/// What a hit test found.
	/// </summary>
	public class DiagramHitTestInfo
	{
		/// <summary>
		/// Creates the hit test information for a client view.
		/// </summary>
		public DiagramHitTestInfo(DiagramClientView diagramClientView)
		{
			this.DiagramClientView = diagramClientView;
		}

		/// <summary>
		/// The client view tested in.
		/// </summary>
		public DiagramClientView DiagramClientView
		{
			get; private set;
		}

		/// <summary>
		/// The item hit.
		/// </summary>
		public DiagramItem HitDiagramItem
		{
			get; set;
		}
	}

	/// <summary>
	/// Feedback drawn while connecting; nothing is drawn here.
	/// </summary>
	public class PaintFeedbackArgs
	{
	}

	/// <summary>
	/// A tool that takes the mouse input of a client view.
	/// </summary>
	public abstract class MouseAction : IDisposable
	{
		/// <summary>
		/// Handles the end of a mouse action.
		/// </summary>
		public delegate void MouseActionDeactivatedEventHandler(object sender, DiagramEventArgs e);

		/// <summary>
		/// Raised when the action stops getting the mouse input.
		/// </summary>
		public event MouseActionDeactivatedEventHandler MouseActionDeactivated;

		/// <summary>
		/// Creates the action for a diagram.
		/// </summary>
		protected MouseAction(Diagram diagram)
		{
			this.Diagram = diagram;
		}

		/// <summary>
		/// The diagram the action works on.
		/// </summary>
		public Diagram Diagram
		{
			get; private set;
		}

		/// <summary>
		/// A mouse button went down.
		/// </summary>
		public virtual void MouseDown(DiagramMouseEventArgs e)
		{
		}

		/// <summary>
		/// A mouse button went up.
		/// </summary>
		public virtual void MouseUp(DiagramMouseEventArgs e)
		{
		}

		/// <summary>
		/// The cursor to show at the point.
		/// </summary>
		public virtual Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			return currentCursor;
		}

		internal virtual void Deactivated(DiagramClientView diagramClientView)
		{
			MouseActionDeactivatedEventHandler handler = this.MouseActionDeactivated;
			if (handler != null)
			{
				handler(this, new DiagramEventArgs(diagramClientView));
			}
		}

		/// <summary>
		/// Releases the action.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the action.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}
	}

	/// <summary>
	/// A kind of connection a connect action can make between two shapes.
	/// </summary>
	public abstract class ConnectionType
	{
		/// <summary>
		/// Creates the connection type.
		/// </summary>
		protected ConnectionType()
		{
		}

		/// <summary>
		/// Whether a connection can start at the source (target null) or join source and target.
		/// </summary>
		public virtual bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
		{
			if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");
			return targetShapeElement == null || this.IsValidSourceAndTarget(sourceShapeElement, targetShapeElement);
		}

		/// <summary>
		/// Whether the two shapes may be joined.
		/// </summary>
		public virtual bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			return true;
		}

		/// <summary>
		/// Makes the connection between the elements behind the shapes.
		/// </summary>
		public abstract void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs);
	}

	/// <summary>
	/// The connect tool: the mouse goes down on the source shape and up on the target shape; the
	/// first connection type that accepts them makes the connection in a transaction, and the
	/// action ends.
	/// </summary>
	public class ConnectAction : MouseAction
	{
		/// <summary>
		/// Creates the action for a diagram.
		/// </summary>
		public ConnectAction(Diagram diagram, bool connectByDragging)
			: base(diagram)
		{
		}

		/// <summary>
		/// The shape the mouse went down on (null before).
		/// </summary>
		public ShapeElement MouseDownHitShape
		{
			get; private set;
		}

		/// <summary>
		/// The connection types between two shapes; none by default.
		/// </summary>
		protected virtual ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			return new ConnectionType[0];
		}

		/// <summary>
		/// Takes the shape under the mouse as the source.
		/// </summary>
		public override void MouseDown(DiagramMouseEventArgs e)
		{
			if (e == null) throw new ArgumentNullException("e");
			this.MouseDownHitShape = this.HitShape(e);
		}

		/// <summary>
		/// Connects the source to the shape under the mouse, then ends the action.
		/// </summary>
		public override void MouseUp(DiagramMouseEventArgs e)
		{
			if (e == null) throw new ArgumentNullException("e");
			ShapeElement source = this.MouseDownHitShape;
			if (source == null)
			{
				return;
			}
			ShapeElement target = this.HitShape(e);
			string warning = string.Empty;
			foreach (ConnectionType connectionType in this.GetConnectionTypes(source, target))
			{
				if (connectionType.CanCreateConnection(source, target, ref warning))
				{
					using (Transaction transaction = this.Diagram.Store.TransactionManager.BeginTransaction("Connect"))
					{
						connectionType.CreateConnection(source, target, null);
						transaction.Commit();
					}
					break;
				}
			}
			this.MouseDownHitShape = null;
			e.DiagramClientView.ActiveMouseAction = null;
		}

		private ShapeElement HitShape(DiagramMouseEventArgs e)
		{
			DiagramHitTestInfo hitTestInfo = new DiagramHitTestInfo(e.DiagramClientView);
			this.Diagram.DoHitTest(e.MousePosition, hitTestInfo);
			return hitTestInfo.HitDiagramItem.Shape;
		}
	}

	#endregion
}
