using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using DslDiagrams = Microsoft.VisualStudio.Modeling.Diagrams;
using DslModeling = Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSm
{
	/// <summary>
	/// Serializer class for Action domain class.
	/// </summary>
	[CLSCompliant(false)]
	public class ActionSerializer : DslModeling::DomainClassXmlSerializer
	{
		/// <summary>
		/// Derived classes by XML tag name.
		/// </summary>
		private Dictionary<string, DslModeling::DomainClassInfo> derivedClasses;

		/// <summary>
		/// Derived classes by moniker tag name.
		/// </summary>
		private Dictionary<string, DslModeling::DomainClassInfo> derivedClassMonikers;

		#region Constructor.
		/// <summary>
		/// Serializer class for Action domain class.
		/// </summary>
		public ActionSerializer() { }
		#endregion

		#region XmlTagName.
		/// <summary>
		/// The XML element name corresponding to Action class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "action";
			}
		}
		#endregion

		#region MonikerTagName.
		/// <summary>
		/// The XML element name used in monikers for Action instances.
		/// </summary>
		/// <returns>Element name.</returns>
		public override string MonikerTagName {[DebuggerStepThrough] get { return string.Empty; } }
		#endregion

		#region MonikerAttributeName.
		/// <summary>
		/// The XML attribute name containing monikers for Action instances.
		/// </summary>
		/// <returns>Attribute name.</returns>
		public override string MonikerAttributeName { [DebuggerStepThrough] get { return string.Empty; } }
		#endregion

		#region Read methods.
		/// <summary>
		/// Read element.
		/// </summary>
		/// <remarks>
		/// This method reads information from the provided XML serialization into an existing in-memory element.
		/// </remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory element to read in to.</param>
		/// <param name="reader">Reader containing serialization data.</param>
		/// <returns>Void.</returns>
		public override void Read(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			// The asserts stop in debug builds, and the checks still guard release builds, where
			// Debug.Assert is removed.
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// Read data from attributes on the element.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If there is no error then move on to reading and processing child elements.
			if (!serializationContext.Result.Failed)
			{
				// An empty element such as <action label="x"/> has no children and no end tag, so
				// child reading is skipped and only the final Skip moves past it.
				if (!reader.IsEmptyElement)
				{
					// Move to the first child element.
					DslModeling::SerializationUtilities.SkipToFirstChild(reader);
					// The loop stops on failure, at end of input, or at the first non-element node
					// such as the parent's end tag. Each pass must either consume an element or
					// skip it, or it would never end.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// Read child element data from appropriate serializer code.
						ReadElements(serializationContext, element, reader);

						// If we still have an error or we are still on an element, we can't process the XML. Report it and move ahead.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							LanguageSmSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							DslModeling::SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Move ahead.
			DslModeling::SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Populate the read-only and mutable ('!' is the first character in the custom attribute) string type properties on the ModelElement from the attributes on the XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory element to read in to.</param>
		/// <param name="reader">Reader containing serialization data.</param>
		/// <returns>Void.</returns>
		protected virtual void ReadPropertiesFromAttributes(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, XmlReader reader)
		{
			// With release builds the assert is gone, so a non-Action element would fail with a
			// null reference at the first property assignment.
			Action xmlElement = element as Action;
			Debug.Assert(xmlElement != null, "Expecting an instance of Action");

			// label attribute.
			if (!serializationContext.Result.Failed)
			{
				string labelAttributeValueString = reader.GetAttribute("label");
				if (labelAttributeValueString != null)
				{
					string labelValue;
					// A value that TryGetValue rejects is reported and ignored, keeping the
					// property's default instead of failing the read. A missing attribute is
					// neither reported nor assigned.
					if (DslModeling::SerializationUtilities.TryGetValue(DslModeling::SerializationUtilities.UnescapeXmlString(labelAttributeValueString), out labelValue))
					{
						xmlElement.Label = labelValue;
					}
					else
					{
						LanguageSmSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "label", typeof(string), labelAttributeValueString);
					}
				}
			}

			// code attribute.
			if (!serializationContext.Result.Failed)
			{
				string codeAttributeValueString = reader.GetAttribute("code");
				if (codeAttributeValueString != null)
				{
					string codeValue;
					if (DslModeling::SerializationUtilities.TryGetValue(DslModeling::SerializationUtilities.UnescapeXmlString(codeAttributeValueString), out codeValue))
					{
						xmlElement.Code = codeValue;
					}
					else
					{
						LanguageSmSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "code", typeof(string), codeAttributeValueString);
					}
				}
			}
		}

		/// <summary>
		/// Read child elements which are relationship elements and role payer elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory element to read in to.</param>
		/// <param name="reader">Reader containing serialization data.</param>
		/// <returns>Void.</returns>
		protected virtual void ReadElements(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, XmlReader reader) { }

		/// <summary>
		/// Try creating an instance of Action or one of its descendant classes, if any to represent the given XML.
		/// </summary>
		/// <remarks>
		/// * This method can create an instance of this domain element factory's domain element, or one of its descendants that are not domain element classes.
		/// * This method may return null if serializationContext.Result.Failed becomes true upon return.
		/// </remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader for accessing the XML.</param>
		/// <param name="partition">Model element that owns the new model element.</param>
		/// <returns>ModelElement or null (see notes above).</returns>
		[CLSCompliant(false)]
		public override DslModeling::ModelElement TryCreateInstance(DslModeling::SerializationContext serializationContext, XmlReader reader, DslModeling::Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");
			
			// Figure out which class will act as the serializer
			DslModeling::ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Gets local (element) name of the current child element.
				string localName = reader.LocalName;
				if (String.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0) // The XmlTagName of this factory
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Initialize the derived class element factory dictionary used to construct derived classes based on
					// XML tag name if this hasn't been done yet.
					if (derivedClasses == null) this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);

					// Try to create a derived class instance.
					DslModeling::DomainClassInfo createdClass = null;
					// An unknown tag leaves element null without reporting anything; the caller
					// decides whether that is an error. A null from this method therefore means
					// either "not an action" or "context already failed".
					if (derivedClasses.TryGetValue(localName, out createdClass) && (createdClass != null))
					{
						// The subtype serializer must derive from ActionSerializer; if it does
						// not, the cast gives null and the next call throws in release builds,
						// where the assert is compiled out.
						ActionSerializer factory = serializationContext.Directory.GetSerializer(createdClass.Id) as ActionSerializer;
						Debug.Assert(factory != null, "Cannot find serializer for " + createdClass.Name + "!");
						element = factory.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Create an instance of the corresponding model element from the given XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader for accessing the XML to be used to obtain any properties of the element being created.
		/// Typically, this can be used to read an id for the model element.</param>
		/// <param name="partition">Partition where the new model element will live. It will be added to DomainModel.NewElementsPartition by the deserialization process.</param>
		/// <returns>A new instance of the domain model element.</returns>
		protected override DslModeling::ModelElement CreateInstance(DslModeling::SerializationContext serializationContext, XmlReader reader, DslModeling::Partition partition)
		{
			
			// The element is created with no property values; Label and Code are filled in later
			// by ReadPropertiesFromAttributes, not from the reader here.
			return new Action(partition, new DslModeling::PropertyAssignment[0]);
		}

		/// <summary>
		/// Construct a serializer directory for all the derived classes.
		/// </summary>
		/// <remarks>
		/// elementName -> DomainClassInfo
		/// </remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory of the current DSL.</param>
		/// <returns>Void.</returns>
		private void ConstructDerivedClassesLookupTable(DslModeling::SerializationContext serializationContext, DslModeling::DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// Keys use current-culture comparison to match the String.Compare test against
			// XmlTagName, so both lookups treat tag names the same way.
			derivedClasses = new Dictionary<string, DslModeling::DomainClassInfo>(StringComparer.CurrentCulture);
			DslModeling::DomainClassInfo elementClass = domainDataDirectory.GetDomainClass(Action.DomainClassId);
			Debug.Assert(elementClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DslModeling::DomainClassInfo> list = elementClass.AllDescendants;
			if (list != null)
			{
				foreach (DslModeling::DomainClassInfo derivedClass in list)
				{
					Type implClass = derivedClass.ImplementationClass;
					// Abstract subtypes are left out because no instance of them can be created;
					// their concrete descendants appear separately in AllDescendants.
					if (!implClass.IsAbstract)
					{
						DslModeling::DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							// A subtype with no tag name cannot be read back by element name, so
							// it is left out rather than added under an empty key.
							if (!String.IsNullOrEmpty(tagName))
							{
								// Two subtypes with the same tag would make Add throw at runtime;
								// the assert only reports it earlier in debug builds.
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion
		#region Moniker read methods.
		/// <summary>
		/// Try creating a Moniker to use to monikerize an instance of Action.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader for accessing the XML.</param>
		/// <param name="sourceRolePlayer">Source ModelElement</param>
		/// <param name="relDomainClassId">Relationship ID.</param>
		/// <param name="partition">Partition</param>
		/// <returns>Moniker or null.</returns>
		[CLSCompliant(false)]
		public override DslModeling::Moniker TryCreateMonikerInstance(DslModeling::SerializationContext serializationContext, XmlReader reader, DslModeling::ModelElement sourceRolePlayer, System.Guid relDomainClassId, DslModeling::Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");
			
			DslModeling::Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Gets local (element) name of the current child element.
				string localName = reader.LocalName;

				// MonikerTagName is empty for Action, so this matches only an element with an
				// empty local name; in practice monikers come only from subtypes that define their
				// own tag.
				if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Initialize the derived class element moniker factory dictionary used to construct 
					// derived classes based on moniker tag name if this hasn't been done yet.
					if (derivedClassMonikers == null) this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);

					// Try to create a derived class instance.
					DslModeling::DomainClassInfo createdClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out createdClass) && (createdClass != null))
					{
						ActionSerializer factory = serializationContext.Directory.GetSerializer(createdClass.Id) as ActionSerializer;
						Debug.Assert(factory != null, "Cannot find serializer for " + createdClass.Name + "!");
						moniker = factory.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Create an appropriate instance of Action from the given monikerReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to use to look up elements.</param>
		/// <param name="sourceRolePlayer">Source ModelElement.</param>
		/// <param name="relDomainClassId">Relationship ID.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>Moniker instance.</returns>
		protected override DslModeling::Moniker CreateMonikerInstance(DslModeling::SerializationContext serializationContext, XmlReader reader, DslModeling::ModelElement sourceRolePlayer, System.Guid relDomainClassId, DslModeling::Partition partition)
		{
			// Any call on an Action itself throws; only subtypes that override this can produce a
			// moniker.
			throw new NotSupportedException(); // Action instances have no moniker.
		}
		/// <summary>
		/// Construct a serializer directory for all the derived classes.
		/// </summary>
		/// <remarks>
		/// monikerTagName -> DomainClassInfo
		/// </remarks>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory of the current DSL.</param>
		/// <returns>Void.</returns>
		private void ConstructDerivedClassMonikersLookupTable(DslModeling::SerializationContext serializationContext, DslModeling::DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DslModeling::DomainClassInfo>(StringComparer.CurrentCulture);
			DslModeling::DomainClassInfo elementClass = domainDataDirectory.GetDomainClass(Action.DomainClassId);
			Debug.Assert(elementClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DslModeling::DomainClassInfo> list = elementClass.AllDescendants;
			if (list != null)
			{
				foreach (DslModeling::DomainClassInfo derivedClass in list)
				{
					DslModeling::DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						// Subtypes that inherit the empty moniker tag are left out, so only types
						// that define one can be found here.
						if (!String.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion

		#region Write methods.
		#region Write moniker methods.
		/// <summary>
		/// Write moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="writer">Writer to use to write serialization data to.</param>
		/// <param name="sourceRolePlayer">Source ModelElement.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
		/// <returns>Void.</returns>
		public override void WriteMoniker(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, XmlWriter writer, DslModeling::ModelElement sourceRolePlayer, DslModeling::DomainRelationshipXmlSerializer relSerializer)
		{
			// This domain object has no valid Moniker. This method should not have been called.
			LanguageSmSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Action");
		}
		#endregion
		#region Write methods.
		/// <summary>
		/// Write element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="writer">Writer to use to write serialization data to.</param>
		/// <param name="rootElementSettings">The setting for the element in the XML output.</param>
		/// <returns>Void.</returns>
		public override void Write(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, XmlWriter writer, DslModeling::RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			// Write Action
			if ((rootElementSettings != null) && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(XmlTagName);

			// Write version.
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Write attributes for all custom properties on Action.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write child elements.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			// The end tag is written even when writing failed part way, so the XML stays well
			// formed for the writer.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write all properties of this element or relationship as attributes to the XML writer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="writer">Writer to use to write serialization data to.</param>
		/// <returns>Void.</returns>
		protected virtual void WritePropertiesAsAttributes(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, XmlWriter writer)
		{
			Action xmlElement = element as Action;
			Debug.Assert(xmlElement != null, "Expecting an instance of Action");

			string val;

			// Write "label" attribute.
			if (!serializationContext.Result.Failed)
			{
				val = xmlElement.Label;
				if (!serializationContext.Result.Failed)
				{
					// Null and empty values are both left out, so reading back gives the
					// property's default, not an empty string. An empty label therefore does not
					// survive a save and load as a distinct value.
					if (!String.IsNullOrEmpty(val))
						writer.WriteAttributeString("label", val);
				}
			}

			// Write "code" attribute.
			if (!serializationContext.Result.Failed)
			{
				val = xmlElement.Code;
				if (!serializationContext.Result.Failed)
				{
					if (!String.IsNullOrEmpty(val))
						writer.WriteAttributeString("code", val);
				}
			}
		}
		/// <summary>
		/// Write child elements (role payers and relationships).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="writer">Writer to use to write serialization data to.</param>
		///<returns>Void.</returns>
		protected virtual void WriteElements(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, XmlWriter writer) { }
		#endregion
		#region Monikerize methods.
		/// <summary>
		/// Calculate qualified name.
		/// </summary>
		/// <param name="directory">Directory to get serializers from.</param>
		/// <param name="element">Model element.</param>
		/// <returns>Qualified name.</returns>
		[CLSCompliant(false)]
		public override string CalculateQualifiedName(DslModeling::DomainXmlSerializerDirectory directory, DslModeling::ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");
			Action xmlElement = element as Action;
			Debug.Assert(xmlElement != null, "Expecting an instance of Action!");
			// Qualified names come from the embedding parent only; an action adds no part of its
			// own, since it has no moniker key.
			DslModeling::ModelElement embeddingParent = DslModeling::DomainClassInfo.FindEmbeddingElement(xmlElement);
			if (embeddingParent != null)
			{
				DslModeling::DomainClassXmlSerializer embeddingRelSerializer = directory.GetSerializer(embeddingParent.GetDomainClass().Id);
				Debug.Assert(embeddingRelSerializer != null, "Cannot find serializer for " + embeddingParent.GetDomainClass().Name + "!");
				return embeddingRelSerializer.CalculateQualifiedName(directory, embeddingParent) ;
			}
			else
			{	// structure does not follow 'embedding reltionship' tree. Return empty qualified name.
				// An action with no embedding parent gets an empty qualified name instead of an
				// error.
				return String.Empty;
			}
		}

		/// <summary>
		/// Gets moniker qualifier - qualified name of embedding element relationship serializer.
		/// </summary>
		/// <param name="directory">Directory to get serializers from.</param>
		/// <param name="element">Model element.</param>
		/// <returns>Moniker qualifier.</returns>
		[CLSCompliant(false)]
		public override string GetMonikerQualifier(DslModeling::DomainXmlSerializerDirectory directory, DslModeling::ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");
			Action xmlElement = element as Action;
			Debug.Assert(xmlElement != null, "Expecting an instance of Action!");
			DslModeling::ModelElement embeddingParent = DslModeling::DomainClassInfo.FindEmbeddingElement(xmlElement);
			if (embeddingParent != null)
			{
				DslModeling::DomainClassXmlSerializer embeddingRelSerializer = directory.GetSerializer(embeddingParent.GetDomainClass().Id);
				Debug.Assert(embeddingRelSerializer != null, "Cannot find serializer for " + embeddingParent.GetDomainClass().Name + "!");
				return embeddingRelSerializer.GetMonikerQualifier(directory, embeddingParent);
			}
			else
			{	// structure does not follow 'embedding reltionship' tree. Return empty qualifier name.
				// An action with no embedding parent gets an empty qualifier as well, matching
				// CalculateQualifiedName.
				return String.Empty;
			}
		}
		#endregion
		#endregion
	}
}
