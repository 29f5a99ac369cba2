using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	/// <summary>
	/// Reads and writes the LanguageSMDiagram, the root of the diagram file, as a
	/// "languageSMDiagram" tag whose "nestedChildShapes" child holds the state shapes and then
	/// the transition connectors.
	/// </summary>
	public class LanguageSMDiagramSerializer : LanguageSMShapeSerializerBase
	{
		/// <summary>
		/// The classes of the shapes a diagram holds, in the order they are written.
		/// </summary>
		private static readonly Guid[] childShapeClassIds = new Guid[] { StateShape.DomainClassId, TransitionConnector.DomainClassId };

		#region Constructor
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public LanguageSMDiagramSerializer()
			: base()
		{
		}
		#endregion //Constructor

		#region Serializer methods
		/// <summary>
		/// Local name of the XML tag.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "languageSMDiagram";
			}
		}

		/// <summary>
		/// Creates a LanguageSMDiagram with the given Id.
		/// </summary>
		protected override ShapeElement CreateShape(Partition partition, PropertyAssignment idAssignment)
		{
			return new LanguageSMDiagram(partition, idAssignment);
		}

		/// <summary>
		/// Reads the nested child shapes. A shape whose subject is not in the store is dropped.
		/// Once all are read, each connector is attached to the shapes of its transition's states,
		/// found as the diagram finds them for a new connector; a connector whose states have no
		/// shapes is dropped.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			LanguageSMDiagram diagram = (LanguageSMDiagram)element;
			if (serializationContext.Result.Failed || reader.EOF || reader.NodeType != XmlNodeType.Element
				|| string.Compare(reader.LocalName, "nestedChildShapes", StringComparison.CurrentCulture) != 0)
			{
				return;
			}
			if (!reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ShapeElement shape = null;
					DomainClassXmlSerializer serializer = null;
					foreach (Guid classId in childShapeClassIds)
					{
						serializer = serializationContext.Directory.GetSerializer(classId);
						shape = serializer.TryCreateInstance(serializationContext, reader, diagram.Partition) as ShapeElement;
						if (shape != null)
						{
							break;
						}
					}
					if (shape == null)
					{
						LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
						continue;
					}
					serializer.Read(serializationContext, shape, reader);
					if (shape.ModelElement == null)
					{
						shape.Delete();
					}
					else
					{
						diagram.NestedChildShapes.Add(shape);
					}
				}
			}
			SerializationUtilities.Skip(reader);
			foreach (ShapeElement child in new List<ShapeElement>(diagram.NestedChildShapes))
			{
				BinaryLinkShape connector = child as BinaryLinkShape;
				if (connector != null)
				{
					NodeShape fromShape;
					NodeShape toShape;
					diagram.GetSourceAndTargetForConnector(connector, out fromShape, out toShape);
					if (fromShape != null && toShape != null)
					{
						connector.Connect(fromShape, toShape);
					}
					else
					{
						connector.Delete();
					}
				}
			}
		}

		/// <summary>
		/// Writes the nested child shapes: the node shapes first, then the connectors, so that
		/// reading finds a connector's end shapes before it. Shapes of a class with no serializer
		/// (compartments, which are made again from the model) are not written.
		/// </summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			LanguageSMDiagram diagram = (LanguageSMDiagram)element;
			writer.WriteStartElement("nestedChildShapes");
			foreach (Guid classId in childShapeClassIds)
			{
				foreach (ShapeElement child in diagram.NestedChildShapes)
				{
					if (child.GetDomainClass().Id == classId)
					{
						serializationContext.Directory.GetSerializer(classId).Write(serializationContext, child, writer);
					}
				}
			}
			writer.WriteEndElement();
		}
		#endregion
	}
}
