using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	/// <summary>
	/// What the serializers of the diagram file share. A shape is written with its Id, the Id of
	/// the model element it shows ("subject") and, for a node shape, its bounds
	/// ("absoluteBounds"); reading it back makes the shape a presentation of that element, which
	/// the model file has loaded before. Shapes are referred to by no moniker.
	/// </summary>
	public abstract class LanguageSMShapeSerializerBase : DomainClassXmlSerializer
	{
		#region Constructor
		/// <summary>
		/// Default Constructor.
		/// </summary>
		protected LanguageSMShapeSerializerBase()
			: base()
		{
		}
		#endregion //Constructor

		#region Monikers
		/// <summary>
		/// Shapes have no moniker tag.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Shapes have no moniker attribute.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Shapes are referred to by no moniker, so none is read.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return null;
		}

		/// <summary>
		/// Shapes are referred to by no moniker, so none is made.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			return null;
		}

		/// <summary>
		/// Shapes are referred to by no moniker.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Shapes have no qualified name.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return string.Empty;
		}

		/// <summary>
		/// Shapes have no moniker qualifier.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return string.Empty;
		}
		#endregion

		#region Read
		/// <summary>
		/// Creates the shape when the reader is on this serializer's tag; null for any other tag.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element
				&& string.Compare(reader.LocalName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
			{
				return this.CreateInstance(serializationContext, reader, partition);
			}
			return null;
		}

		/// <summary>
		/// Creates the shape with the Id read. A missing Id gets a new one and a warning; an Id
		/// that is no Guid is an error and no shape is created.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idString = reader.GetAttribute("Id");
			Guid id;
			if (string.IsNullOrEmpty(idString))
			{
				id = Guid.NewGuid();
				LanguageSMSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
			}
			else
			{
				try
				{
					id = new Guid(idString);
				}
				catch (FormatException)
				{
					LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
					return null;
				}
				catch (OverflowException)
				{
					LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
					return null;
				}
			}
			return this.CreateShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
		}

		/// <summary>
		/// Creates a shape of the serializer's class.
		/// </summary>
		/// <param name="partition">The partition to create the shape in.</param>
		/// <param name="idAssignment">The assignment of the shape's Id.</param>
		protected abstract ShapeElement CreateShape(Partition partition, PropertyAssignment idAssignment);

		/// <summary>
		/// Reads the attributes, then the children (which only the diagram has), and leaves the
		/// reader after the element.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the subject and, for a node shape, the bounds. A subject that names no element
		/// of the store is reported and leaves the shape without one; bounds that cannot be read
		/// are reported and left as they are.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			ShapeElement shape = (ShapeElement)element;
			string subjectString = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "subject");
			ModelElement subject = null;
			Guid subjectId;
			if (subjectString != null && Guid.TryParse(subjectString, out subjectId))
			{
				subject = element.Store.ElementDirectory.FindElement(subjectId);
			}
			if (subject != null)
			{
				shape.Associate(subject);
			}
			else
			{
				LanguageSMSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PresentationViewsSubject");
			}
			NodeShape node = element as NodeShape;
			string boundsString = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "absoluteBounds");
			if (node != null && boundsString != null)
			{
				try
				{
					node.AbsoluteBounds = RectangleD.Parse(boundsString);
				}
				catch (FormatException)
				{
					LanguageSMSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "absoluteBounds", typeof(RectangleD), boundsString);
				}
			}
		}
		#endregion

		#region Write
		/// <summary>
		/// Writes the shape as an element of this serializer's tag; as the file's root it carries
		/// the namespace and the version.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null) writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the subject's Id and, for a node shape, the bounds.
		/// </summary>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			ShapeElement shape = (ShapeElement)element;
			LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "subject", shape.ModelElement.Id.ToString("D", CultureInfo.CurrentCulture));
			NodeShape node = element as NodeShape;
			if (node != null)
			{
				LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "absoluteBounds", node.AbsoluteBounds.ToString());
			}
		}
		#endregion
	}
}
