using System;                                         // For exception classes
using System.Collections.Generic;                     // For Dictionary
using System.Diagnostics;                             // For Debug.Assert
using System.Globalization;                           // For CultureInfo.CurrentCulture
using System.Xml;                                     // For XmlReader, XmlWriter, XmlNodeType
using System.Linq;                                    // For Linq
using System.Collections.ObjectModel;                 // For ReadOnlyCollection
using Microsoft.VisualStudio.Modeling;                // For DomainXmlSerializationBehavior and others

namespace Company.LanguageSM
{
	/// <summary>
	/// Reads and writes Action elements as "action" tags and references to them as "actionMoniker"
	/// tags carrying an Id attribute. Tags of derived action types are resolved through lookup
	/// tables, which are built on first use and cached.
	/// </summary>
	public class ActionSerializer : DomainClassXmlSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor, Reset
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public ActionSerializer()
			: base()
		{
		}

		/// <summary>
		/// Clear cached information.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Both caches depend on the domain directory in use. Clearing them forces a rebuild
			// rather than a reuse of stale type maps.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion //Constructor, Reset

		#region Serializer methods
		/// <summary>
		/// Local name of the XML tag.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "action";
			}
		}

		/// <summary>
		/// Local name of the Moniker XML tag.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "actionMoniker";
			}
		}

		/// <summary>
		/// Name of the Moniker XML attribute.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		/// <summary>
		/// Read the XML and apply it to the model element.
		/// Reading XML is similar to read from a property grid window 
		/// </summary>
		/// It is possible that the XML is corrupt, report error upon failures.
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Domain element to be serialized</param>
		/// <param name="reader">Xml reader</param>
		public override void Read(SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
			#region Arguments are expected to be valid
			Debug.Assert(serializationContext != null);
			if (null == serializationContext) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (null == element) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (null == reader) throw new ArgumentNullException("reader");
			#endregion //Arguments are expected to be valid

			// Attributes must be read first, while the reader is still on the start tag. Once
			// SkipToFirstChild moves into the children, the attributes can no longer be reached.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// Extensions are read before ReadElements, so the extension data must come
					// first among the children.
					SerializationUtilities.SkipToFirstChild(reader);

								// Invoke ReadExtensions on tool before invoking ReadElements
							LanguageSMSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The loop runs while child elements remain. ReadElements consumes the ones it
					// knows. Anything still sitting on an element is reported and skipped, so each
					// pass makes progress and cannot spin on an unknown tag.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed)
						{
							if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
							{
								LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
								SerializationUtilities.Skip(reader); // Skip any unrecognized XML tag.
							}
						}
					}
				}
			}
			// This one call moves past the end tag on every path. That covers a normal finish, an
			// empty element and a failed attribute read. Without it the caller would see this
			// element again.
			SerializationUtilities.Skip(reader); // Skip the ending tag.
		}

		/// <summary>
		/// Read properties from XML attributes
		/// Failures are reported and would skip the whole XML tag if reading failed.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Element to be serialized</param>
		/// <param name="reader">Xml Text reader</param>
		protected override void ReadPropertiesFromAttributes(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			Action modelElement = element as Action;
			Debug.Assert(modelElement != null, "Expecting an instance of Action");

						// Deserialize Label
			if (!serializationContext.Result.Failed)
			{
				string valueAttribute = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "label");
				// A null result means the attribute is absent, and the property keeps its default
				// value.
				if (null != valueAttribute)
				{
					string value;
					// A value that fails to convert is reported and ignored. Reading continues
					// with the remaining attributes.
					if (SerializationUtilities.TryGetValue<string>(serializationContext, valueAttribute, out value))
					{
										// Set the value
							modelElement.Label = value;
										
					}
					else			//otherwise, if the format is incorrect
					{
						LanguageSMSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "label", typeof(string), valueAttribute);
					}
				}
			}
			
			// Deserialize Code
			if (!serializationContext.Result.Failed)
			{
				string valueAttribute = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "code");
				if (null != valueAttribute)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, valueAttribute, out value))
					{
										// Set the value
							modelElement.Code = value;
										
					}
					else			//otherwise, if the format is incorrect
					{
						LanguageSMSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "code", typeof(string), valueAttribute);
					}
				}
			}
		}

		/// <summary>
		/// Read XML elements.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Element to be deserialized</param>
		/// <param name="reader">Xml Text reader</param>
		protected override void ReadElements(
			SerializationContext serializationContext,
			ModelElement element,
			XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);

			// No child XML element
		}

		/// <summary>
		/// Finds a serializer, uses it to create an instance of ModelElement and reads the data in it. 
		/// Invoked when it is detected that the xml tag describes something in the current reader that is not the type supported/produced by this serializer.
		/// Look up the xml tag against the derived types. (This is required now that we support polymorphic xml serialization)
		/// If any type matches, create an instance element of the type and delegate it
		/// to the corresponding serializer. Otherwise, report the unexpected xml element
		/// and skip to the end tag.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="partition">Partition to create the element in.</param>
		/// <returns>If succeed, return the newly created element; otherwise null.</returns>
		public override ModelElement TryCreateInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			Partition partition)
		{
			#region Arguments are expected to be valid
			//The arguments are not expected to be null
			Debug.Assert(serializationContext != null);
			if (null == serializationContext) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (null == reader) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (null == partition) throw new ArgumentNullException("partition");
			#endregion //Arguments are expected to be valid

			ModelElement modelElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;
				// An exact tag match creates a plain Action. Any other tag is looked up among the
				// derived types.
				if (string.Compare(name, XmlTagName, StringComparison.CurrentCulture) == 0)// Create the instance directly if the name matches
				{
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else	// Match any derived type is any
				{
					// The table is built once and then reused. Reset sets it back to null so that
					// it is rebuilt on the next use.
					if (null == this.derivedClasses)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(null != this.derivedClasses);

					DomainClassInfo classInfo = null;
					// Tags with no entry leave the result null, and the caller decides how to
					// report that. A matching entry hands creation to that type's own serializer.
					if (this.derivedClasses.TryGetValue(name, out classInfo) && classInfo != null)
					{
						// The derived type's serializer must also be an ActionSerializer, because
						// CreateInstance is called on it directly.
						ActionSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as ActionSerializer;
						Debug.Assert(null != serializer, "Cannot find serializer for " + classInfo.Name + "!");
						modelElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return modelElement;
		}

		/// <summary>
		/// Instantiate a model element from the Xml reader.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="partition">Partition to create the element in.</param>
		/// <returns>If succeed, return the newly created element; otherwise null.</returns>
		protected override ModelElement CreateInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			Partition partition)
		{
			// A missing Id does not stop loading. A fresh GUID is generated and a message is
			// recorded, so the element gets a new identity that earlier references cannot match.
			string idString = reader.GetAttribute("Id");

			try
			{
				Guid idValue;
				if (String.IsNullOrEmpty(idString))
				{
					idValue = Guid.NewGuid();
					LanguageSMSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idValue);
				}
				else
				{
					// A malformed GUID string throws. The catch blocks below turn that into a
					// reported invalid value and a null result instead of an exception.
					idValue = new Guid(idString);
				}
				// The Id is assigned during construction, so the element keeps the identity read
				// from the file.
				return new Action(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, idValue));

			}
			catch (ArgumentNullException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
				return null;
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

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			// Now find all the implementations
			DomainClassInfo root = domainDataDirectory.GetDomainClass(Action.DomainClassId);
			Debug.Assert(null != root, "Cannot find DomainClassInfo for ModelRoot!");
			// Get all non-abstract types that derive from root type and build a name map
			ReadOnlyCollection<DomainClassInfo> derived = root.AllDescendants;
			if (null != derived)
			{
				foreach (DomainClassInfo current in derived)
				{
					Type implType = current.ImplementationClass;
					// Abstract types are left out because they cannot be instantiated from a tag.
					// The moniker table below keeps them, because a reference may name any
					// descendant.
					if (!implType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(current.Id);
						if (null != serializer)
						{
							string name = serializer.XmlTagName;
							// Types whose serializer has no tag name cannot be matched from XML
							// and are not entered.
							if (!String.IsNullOrEmpty(name))
							{
								// Two descendants with the same tag name would make Add throw. Tag
								// names must be unique across the hierarchy.
								Debug.Assert(!this.derivedClasses.ContainsKey(name));
								this.derivedClasses.Add(name, current);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Instantiate a Moniker or delegate the task to another serializer if the XmlTag is known.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="sourceRolePlayer">Source player of the relationship</param>
		/// <param name="reader">Xml text reader.</param>
		/// <param name="relDomainClassId">Domain Id of the implementation class of the relationship.</param>
		/// <param name="partition">Partition to create the moniker in.</param>
		/// <returns></returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Arguments are expected to be valid
			//The arguments are not expected to be null
			Debug.Assert(serializationContext != null);
			if (null == serializationContext) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (null == reader) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (null == sourceRolePlayer) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (null == partition) throw new ArgumentNullException("partition");
			#endregion //Arguments are expected to be valid

			Moniker monikerInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string monikerName = reader.LocalName;
				if (0 == string.Compare(monikerName, this.MonikerTagName, StringComparison.CurrentCulture))	// Create the moniker directly if the name matches
				{
					monikerInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else	// Match any derived type if any
				{
					if (null == this.derivedClassMonikers)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(null != this.derivedClassMonikers);

					DomainClassInfo classInfo = null;
					// The lookup mirrors TryCreateInstance, but it is keyed on moniker tag names.
					// An unknown tag yields null.
					if (this.derivedClassMonikers.TryGetValue(monikerName, out classInfo) && classInfo != null)
					{
						ActionSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as ActionSerializer;
						Debug.Assert(null != serializer, "Cannot find serializer for " + classInfo.Name + "!");
						monikerInstance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return monikerInstance;
		}

		/// <summary>
		/// Instantiate a relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="sourceRolePlayer">Source player of the relationship</param>
		/// <param name="relDomainClassId">Domain Id of the implementation class of the relationship.</param>
		/// <param name="partition">Partition to create the relationship in.</param>
		/// <returns>If succeed, return the newly created relationship; otherwise null.</returns>
		protected override Moniker CreateMonikerInstance(
			SerializationContext serializationContext,
			XmlReader reader,
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			// A missing or empty Id cannot name any target. It is reported and no moniker is
			// created.
			string idString = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);

			if (string.IsNullOrEmpty(idString))
			{
				LanguageSMSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid idValue = new Guid(idString);
				// The parsed GUID is rewritten in "D" form, which is 36 characters: 32 hex digits
				// with 4 hyphens. An Id written with braces or without hyphens therefore gives the
				// same key as CalculateQualifiedName produces when writing. Without this step,
				// such references would not resolve.
				idString = idValue.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the Id, the relationship class and Action.DomainClassId. The
				// moniker is resolved later against the store, so a reference to an element that
				// does not exist is not detected here.
				Moniker moniker = new Moniker(new MonikerKey(idString, relDomainClassId, Action.DomainClassId, partition.Store), partition.Store);

				// Set Location and Line and Column annotations
				moniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader tracks them, so error messages
				// can point into the file.
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				if (xmlLineInfo != null)
				{
					moniker.Line = xmlLineInfo.LineNumber;
					moniker.Column = xmlLineInfo.LinePosition;
				}

				return moniker;
			}
			catch (FormatException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idString);
				return null;
			}
			catch (OverflowException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idString);
				return null;
			}
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			// Now find all the implementations
			DomainClassInfo root = domainDataDirectory.GetDomainClass(Action.DomainClassId);
			Debug.Assert(null != root, "Cannot find DomainClassInfo for ModelRoot!");
			// Get all types that derive from root type and build a name map
			ReadOnlyCollection<DomainClassInfo> derived = root.AllDescendants;
			if (null != derived)
			{
				foreach (DomainClassInfo current in derived)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(current.Id);
					if (null != serializer)
					{
						string monikerName = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(monikerName))
						{
							// Moniker tag names must also be unique, or Add throws.
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerName));
							this.derivedClassMonikers.Add(monikerName, current);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write a moniker referring to a model element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context. Specify SerializationContext.Empty if no errors are to be published.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">Xml writer</param>
		/// <param name="sourceRolePlayer">Source player of the relationship</param>
		/// <param name="relSerializer">The serializer of the relationship</param>
		public override void WriteMoniker(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer,
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{
			#region Arguments are expected to be valid
			//The arguments are not expected to be null
			Debug.Assert(serializationContext != null);
			if (null == serializationContext) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (null == element) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (null == writer) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (null == sourceRolePlayer) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (null == relSerializer) throw new ArgumentNullException("relSerializer");
			#endregion //Arguments are expected to be valid

			// The moniker value is the target's Id in "D" form, and it must match the key built in
			// CreateMonikerInstance.
			string valueString = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(valueString));
			writer.WriteStartElement(MonikerTagName);
			LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, valueString);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write a model element.
		/// In general, code gets a serializer to serialize any children inside this element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context. Specify SerializationContext.Empty if no errors are to be published.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">Xml writer</param>
		/// <param name="rootElementSettings">Settings for root element.</param>
		public override void Write(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer,
			RootElementSettings rootElementSettings)
		{
			#region Arguments are expected to be valid
			//The arguments are not expected to be null
			Debug.Assert(serializationContext != null);
			if (null == serializationContext) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (null == element) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (null == writer) throw new ArgumentNullException("writer");
			#endregion //Arguments are expected to be valid

			// Namespace declarations are written only when this element is the document root and a
			// target namespace is set.
			if (null != rootElementSettings && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if (null != rootElementSettings && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// The Id is always written, so reloading keeps the identity and monikers can resolve.
			// Without it, CreateInstance would generate a new GUID.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for a root write, which mirrors the reader taking them
			// before the child elements.
			if (null != rootElementSettings && !serializationContext.Result.Failed)
				{
									LanguageSMSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
										}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write XmlAttributes that define myraid set of properties on a Model Element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Element that contains information that would be serialized</param>
		/// <param name="writer">XmlWriter that is used for writing the output</param>
		protected override void WritePropertiesAsAttributes(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write out attributes for properties of the Model Element instance.
			Action modelElement = element as Action;
			Debug.Assert(modelElement != null, "Expecting an instance of Action");
			string valueString;

						// Serialize Label
			if (!serializationContext.Result.Failed)
			{
				valueString = modelElement.Label;
				if (!serializationContext.Result.Failed)
				{
										// An empty or null Label is not written. On reading, the
										// absent attribute leaves the default in place, so empty
										// and default values round-trip to the same state.
										if (!string.IsNullOrEmpty(valueString))
						LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "label", valueString);
									}
			} 
			
			// Serialize Code
			if (!serializationContext.Result.Failed)
			{
				valueString = modelElement.Code;
				if (!serializationContext.Result.Failed)
				{
										// The same rule applies to Code: an empty value produces
										// no attribute.
										if (!string.IsNullOrEmpty(valueString))
						LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "code", valueString);
									}
			} 
		}

		/// <summary>
		/// Write XmlElements that are owned by this model element.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Element that contains information that would be serialized</param>
		/// <param name="writer">XmlWriter that is used for writing the output</param>
		protected override void WriteElements(
			SerializationContext serializationContext,
			ModelElement element,
			XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// Calculates the qualified name of the monkier.
		/// </summary>
		/// <param name="directory">Xml directory for serializers.</param>
		/// <param name="element">Action element to build the moniker for.</param>
		/// <returns></returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Arguments are expected to be valid
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (null == element) throw new ArgumentNullException("element");
			#endregion //Arguments are expected to be valid

			Action modelElement = element as Action;
			Debug.Assert(modelElement != null, "Expecting an instance of Action!");

			// The "D" format must stay the same as in CreateMonikerInstance, or written references
			// will not resolve.
			return modelElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Support poly morphism, the qualifier decides what value to use for the "Element" sub-element.
		/// </summary>
		/// <param name="directory">Xml directory for serializers.</param>
		/// <param name="element">Action element to build the moniker for.</param>
		/// <returns>A string specified the qualifier of the comments entry Moniker.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Arguments are expected to be valid
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (null == element) throw new ArgumentNullException("element");
			#endregion //Arguments are expected to be valid

			// Monikers carry no qualifier, so an empty string is returned for every element.
			return string.Empty; // No need to support polymorphism.
		}
		#endregion //Serializer methods
	}
}
