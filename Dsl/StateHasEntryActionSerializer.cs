using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace Company.LanguageSM
{
	/// <summary>
	/// Serialization routines for the domain relationship StateHasEntryAction.
	/// </summary>
	public class StateHasEntryActionSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Maps the XML tag name of each non-abstract descendant of StateHasEntryAction to its
		/// class info. It is null until the first tag that does not match this class's own tag is
		/// looked up, and null again after Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the moniker tag name of each descendant to its class info. Unlike derivedClasses,
		/// abstract descendants are included. It is built lazily and cleared by Reset in the same
		/// way.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public StateHasEntryActionSerializer()
			: base()
		{
		}

		/// <summary>
		/// Clears the serializer instance of state related to a particular serialization pass.
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables are dropped so that the next pass rebuilds them from the
			// directory and domain data of that pass.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#region IDomainXmlSerializer Members

		#region Properties
		/// <summary>
		/// The name of the XML tag used to serialize instances of this class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "stateHasEntryAction"; }
		}

		/// <summary>
		/// The name of the XML tag used to serialize monikers to instances of this class.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "stateHasEntryActionMoniker"; }
		}

		/// <summary>
		/// The name of the XML attribute used to serialize the moniker of an instance of this class.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion Properties

		#region Read Methods

		/// <summary>
		/// Reads an instance of a model element from XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context used during this deserialization pass.</param>
		/// <param name="element">The existing element that was identified in TryCreateInstance.</param>
		/// <param name="reader">XmlReader positioned immediately after the element's XML tag.</param>
		[SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", MessageId = "Microsoft.VisualStudio.Modeling.ElementLink.SetRolePlayer(Microsoft.VisualStudio.Modeling.DomainRoleInfo,Microsoft.VisualStudio.Modeling.ModelElement)",
			Justification = "Generated code.")]
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Debug.Assert flags a null argument in debug builds, and the explicit check throws in
			// release builds as well.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Attributes are read before any child element. If that fails, nothing nested is read,
			// but the Skip at the end still moves the reader past this element.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				// A self-closing tag has no target child, so the link can never get its
				// EntryAction and is reported as dangling.
				if (!reader.IsEmptyElement)
				{
					// Moves the reader onto the first child, which is where the extension reader
					// and the target reader both expect to start.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read any optional custom extension xml
					LanguageSMSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The target must be the first child after any extensions. This matches Write,
					// which writes the EntryAction before WriteElements.
					ReadTargetRolePlayer(serializationContext, element, reader);

					// Read the rest of the XML
					while (!serializationContext.Result.Failed &&
						   !reader.EOF &&
						   reader.NodeType == XmlNodeType.Element)
					{
						// ReadElements consumes the elements it recognises. Anything still
						// positioned on an element afterwards is reported and skipped, so every
						// pass through the loop moves the reader forward.
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed &&
							!reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					LanguageSMSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "StateHasEntryAction");
				}
			}

			// This always runs, whether reading succeeded, failed or found an empty tag, so the
			// caller's reader ends up past this element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads an instance of a target rolePlayer from XML.
		/// </summary>
		/// <param name="serializationContext">Serialization context used during this deserialization pass.</param>
		/// <param name="element">The existing element that was identified in TryCreateInstance.</param>
		/// <param name="reader">XmlReader positioned immediately after the element's XML tag.</param>
		[SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", MessageId = "Microsoft.VisualStudio.Modeling.ElementLink.SetRolePlayer(Microsoft.VisualStudio.Modeling.DomainRoleInfo,Microsoft.VisualStudio.Modeling.ModelElement)",
			Justification = "Generated code.")]
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Stays null if no child element could be created as an EntryAction, and then the link
			// is reported as dangling below.
			ModelElement targetRolePlayer = null;
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(EntryAction.DomainClassId);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for EntryAction!");
			while (!serializationContext.Result.Failed &&
				   !reader.EOF &&
				   reader.NodeType == XmlNodeType.Element)
			{
				// Children are tried in order. Those that are not an EntryAction, or a type
				// derived from it, are reported and skipped until one succeeds, a failure is
				// recorded, or the elements run out.
				targetRolePlayer = targetSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					// The role is set before the target's own Read, so the target is already
					// attached to this link while its content is read. The Read call uses the
					// serializer of the target's actual class, which may be a derived class, not
					// targetSerializer.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, StateHasEntryAction.EntryActionDomainRoleId, targetRolePlayer);
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, targetRolePlayer, reader);
					// Only one target is taken. Any further children are left for the loop in
					// Read, which passes them to ReadElements or reports them as unexpected.
					break;
				}
				LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			if (targetRolePlayer == null)
			{
				LanguageSMSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "StateHasEntryAction");
			}
		}

		/// <summary>
		/// Read an element's attributes that correspond to properties.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">element to read.</param>
		/// <param name="reader">XmlReader to read from.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Reads the element nested within the element XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">element whose nested elements are read.</param>
		/// <param name="reader">XmlReader to read from.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}
		#endregion ReadMethods

		#region CreateInstance Methods

		/// <summary>
		/// Examines the passed reader (which must be positioned on the start tag of an element) to determine
		/// if it represents an instance of the class associated with this serializer. If the element can be created, a new
		/// instance is returned in the specified partitiion, otherwise null is returned.
		/// </summary>
		/// <param name="serializationContext">Serialization context used during this deserialization pass.</param>
		/// <param name="reader">XmlReader used as the source of the instance data.</param>
		/// <param name="partition">Partition the instance should be created in.</param>
		/// <returns>A new instance if the serializer understands the XML element, otherwise null.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Examines the passed reader (which must be positioned on the start tag of an element) to determine
		/// if it represents an instance of a class derived from the class associated with this serializer.
		/// If the element can be created, a new instance is returned in the specified partitiion, otherwise
		/// null is returned. This method is being added for performance reasons.
		/// </summary>
		/// <param name="serializationContext">Serialization context used during this deserialization pass.</param>
		/// <param name="reader">XmlReader used as the source of the instance data.</param>
		/// <param name="partition">Partition the instance should be created in.</param>
		/// <returns>A new instance if the serializer understands the XML element, otherwise null.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Examines the passed reader (which must be positioned on the start tag of an element) to determine
		/// if it represents an instance of the class associated with this serializer or of a type derived from
		/// the class associated with this serializer. If the element can be created, a new
		/// instance is returned in the specified partitiion, otherwise null is returned.
		/// </summary>
		/// <param name="serializationContext">Serialization context used during this deserialization pass.</param>
		/// <param name="reader">XmlReader used as the source of the instance data.</param>
		/// <param name="partition">Partition to create element in.</param>
		/// <param name="derivedTypesOnly">Indicates whether this serializer should be used
		/// to create elements of types derived from the class associated with this serializer instance.</param>
		/// <returns>A new instance of this class if the serializer understands the XML element, otherwise null.</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;

			if (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// The own tag is matched only when derived types are allowed in the result. The
				// comparison is case-sensitive, so "StateHasEntryAction" does not match
				// "stateHasEntryAction".
				if (!derivedTypesOnly &&
					string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on the first miss and then reused for the rest of the
					// pass until Reset.
					if (this.derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo derivedClass = null;
					// An unknown tag leaves element null, so the caller can offer the element to
					// other serializers.
					if (this.derivedClasses.TryGetValue(elementName, out derivedClass) && derivedClass != null)
					{
						// The cast requires each derived class's serializer to derive from this
						// serializer. If it does not, serializer is null, which the assertion
						// flags.
						StateHasEntryActionSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as StateHasEntryActionSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Creates an instance of this class from XML. This method should not be used to create
		/// instances of derived classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context used during this deserialization pass.</param>
		/// <param name="reader">XmlReader used as the source of the instance data.</param>
		/// <param name="partition">Partition the instance should be created in.</param>
		/// <returns>A new instance.</returns>
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Guid.#ctor(System.String)",
			Justification = "Generated code.")]
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Read Id attribut
			// A missing or empty Id still yields a link with a freshly generated Guid, and this is
			// reported through MissingId. A malformed Id is reported as an invalid value, and null
			// is returned with no link created.
			string attrNameId = reader.GetAttribute("Id");
			Guid id;
			try
			{
				if (string.IsNullOrEmpty(attrNameId))
				{
					id = Guid.NewGuid();
					LanguageSMSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(attrNameId);
				}
				// Both role players start as placeholders. The target is set in
				// ReadTargetRolePlayer after creation, so the link can exist before either end is
				// known.
				RoleAssignment[] roleAssignments = new RoleAssignment[]{
						RoleAssignment.CreatePlaceholderRoleAssignment(StateHasEntryAction.StateDomainRoleId),
						RoleAssignment.CreatePlaceholderRoleAssignment(StateHasEntryAction.EntryActionDomainRoleId)
				};
				// The Id read from the file becomes the element's identity, so monikers that carry
				// the same Guid can resolve to this link.
				PropertyAssignment[] propertyAssignments = new PropertyAssignment[]{
						new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
				};
				return new StateHasEntryAction(partition, roleAssignments, propertyAssignments);
			}
			catch (ArgumentNullException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attrNameId);
			}
			catch (FormatException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attrNameId);
			}
			catch (OverflowException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attrNameId);
			}
			#endregion Read Id attribut

			return null;
		}

		/// <summary>
		/// Constructs a lookup table that maps the XML tag name to the class of create.
		/// This method should be called the first time an attempt is made to create
		/// an instance of a derived class.
		/// </summary>
		/// <param name="serializationContext">Serialization context used during this deserialization pass.</param>
		/// <param name="domainDataDirectory">domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// Tag lookups here use the same culture-sensitive, case-sensitive comparison as
			// InternalTryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classOfInterest = domainDataDirectory.GetDomainClass(StateHasEntryAction.DomainClassId);
			Debug.Assert(classOfInterest != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> classes = classOfInterest.AllDescendants;
			if (classes != null)
			{
				foreach (DomainClassInfo derivedClass in classes)
				{
					Type classType = derivedClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so their tags are never mapped to a
					// class to create.
					if (!classType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two descendants with the same tag would make Add throw an
								// ArgumentException. The assertion reports the clash earlier in
								// debug builds.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		#endregion CreateInstance Methods

		#region Moniker Methods

		/// <summary>
		/// Examines the passed reader (which must be positioned on the start tag of an element) to determine
		/// if it represents a moniker to an instance of the class associated with this serializer.
		/// If a moniker can be created, a new moniker is returned in the specified partition, otherwise null is returned.
		/// </summary>
		/// <param name="serializationContext">Serialization context used during this deserialization pass.</param>
		/// <param name="reader">XmlReader used as the source of the instance data.</param>
		/// <param name="sourceRolePlayer">Starting point of this link.</param>
		/// <param name="relDomainClassId">Domain class of the relationship for this link.</param>
		/// <param name="partition">Partition the instance should be created in.</param>
		/// <returns>A new moniker instance or null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext,
										XmlReader reader,
										ModelElement sourceRolePlayer,
										Guid relDomainClassId,
										Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			Moniker moniker = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;

				// Moniker tags use the same case-sensitive comparison as element tags, so
				// "StateHasEntryActionMoniker" falls through to the derived-class lookup.
				if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					// An unknown moniker tag returns null, so the caller can try other
					// serializers.
					if (this.derivedClassMonikers.TryGetValue(elementName, out derivedClass) && derivedClass != null)
					{
						StateHasEntryActionSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as StateHasEntryActionSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Create a moniker instance from a moniker tag.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">Starting point of this link.</param>
		/// <param name="relDomainClassId">Domain class of the relationship for this link.</param>
		/// <param name="partition">Partition the instance should be created in.</param>
		/// <returns>A new <see cref="Moniker"/> instance, or null.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext,
										XmlReader reader,
										ModelElement sourceRolePlayer,
										Guid relDomainClassId,
										Partition partition)
		{
			// The Id is read through the helper, which receives the source role player, rather
			// than directly from the reader.
			string monikerId = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty Id is reported and null is returned, so no reference is created.
			if (string.IsNullOrEmpty(monikerId))
			{
				LanguageSMSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
			}
			else
			{
				try
				{
					Guid id = new Guid(monikerId);
					// Ids are rewritten in "D" form, lowercase with hyphens and no braces, so
					// "{0A1B2C3D-...}" and "0a1b2c3d-..." produce the same key. This is also the
					// form that Write and CalculateQualifiedName emit.
					monikerId = id.ToString("D", CultureInfo.CurrentCulture);	// Normalize the id for case comparison
					Moniker moniker = new Moniker(new MonikerKey(monikerId, relDomainClassId, StateHasEntryAction.DomainClassId, partition.Store), partition.Store);
					// The file location and the line and column are kept on the moniker so that a
					// reference that cannot be resolved later can be reported at its place in the
					// file.
					moniker.Location = serializationContext.Location;
					// Line information is only available when the reader implements IXmlLineInfo;
					// otherwise Line and Column stay unset.
					IXmlLineInfo iXmlLineInfo = reader as IXmlLineInfo;
					if (iXmlLineInfo != null)
					{
						moniker.Line = iXmlLineInfo.LineNumber;
						moniker.Column = iXmlLineInfo.LinePosition;
					}
					return moniker;
				}
				catch (FormatException)
				{
					LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerId);
				}
				catch (OverflowException)
				{
					LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerId);
				}
			}
			return null;
		}

		/// <summary>
		/// Constructs a lookup table that maps the monikerXmlTag to the class to create.
		/// This method should be called the first time an attempt is made to create
		/// a moniker instance of a derived class.
		/// </summary>
		/// <param name="serializationContext">Serialization context used during this deserialization pass.</param>
		/// <param name="domainDataDirectory">domainDate directories.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo classOfInterest = domainDataDirectory.GetDomainClass(StateHasEntryAction.DomainClassId);
			Debug.Assert(classOfInterest != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> classes = classOfInterest.AllDescendants;
			if (classes != null)
			{
				foreach (DomainClassInfo derivedClass in classes)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						// A descendant whose serializer gives no moniker tag name gets no entry,
						// so references in that form are not recognised.
						string monikerXmlTag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerXmlTag))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerXmlTag));
							this.derivedClassMonikers.Add(monikerXmlTag, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write a moniker instance to a moniker tag.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">element to write.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="sourceRolePlayer">Starting point of this link.</param>
		/// <param name="relSerializer">Serializer for this relationship.</param>
		public override void WriteMoniker(
								SerializationContext serializationContext,
								ModelElement element,
								XmlWriter writer,
								ModelElement sourceRolePlayer,
								DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(writer != null);
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}

			// The qualified name is the link's Id in "D" form, which is the same form
			// CreateMonikerInstance normalises to, so a written reference reads back to the same
			// key.
			string attrNameFullName = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(attrNameFullName));

			writer.WriteStartElement(this.MonikerTagName);
			LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, attrNameFullName);
			writer.WriteEndElement();
		}

		#endregion Moniker Methods

		#region Write Methods

		/// <summary>
		/// Write an instance to XML as a child of a parent XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">element to write.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="rootElementSettings">Root settings for this serialization. Applies only when element is written as a root.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(writer != null);
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			// The schema namespace and the domain model namespace declarations are written only
			// when this link is the root element and a namespace is given.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// Version.ToString(4) always writes four parts, for example 1.0.0.0. It throws if the
			// version has fewer defined components.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written, in line with SerializesId returning true. It is the value
			// that CreateInstance reads back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write any optional custom extension xml
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				LanguageSMSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			StateHasEntryAction targetRelationship = element as StateHasEntryAction;
			Debug.Assert(targetRelationship != null, "Expecting an instance of StateHasEntryAction!");

			// The target must be set, because its class is looked up without a null check.
			ModelElement target = targetRelationship.EntryAction;
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
			// The target is written nested inside the link, before any other nested elements,
			// which is the order ReadTargetRolePlayer expects when reading.
			targetSerializer.Write(serializationContext, target, writer);

			// Other nested elements are skipped once a failure is recorded, but the end tag below
			// is still written so the XML stays well-formed.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Write an element's properties as XmlAttributes of the passed XmlWriter. Only properties that
		/// need to be serialized are serialized.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">element whose properties are written.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Write nested elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">element to write.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// Calculate the qualified name for the relationship.
		/// </summary>
		/// <param name="directory">domainDataDirectory for this DomainModel.</param>
		/// <param name="element">element.</param>
		/// <returns>A <see cref="string"/> representing qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			StateHasEntryAction relLink = element as StateHasEntryAction;
			Debug.Assert(relLink != null, "Expecting an instance of StateHasEntryAction!");
			return relLink.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Calculate the qualifier for monikers.
		/// </summary>
		/// <param name="directory">domainDataDirectory for this DomainModel.</param>
		/// <param name="element">element.</param>
		/// <returns>A <see cref="string"/> representing the qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			// Monikers for this link carry no qualifier; the Guid from CalculateQualifiedName
			// alone identifies it.
			return string.Empty;
		}
		#endregion Write Methods

		#region Properties

		/// <summary>
		/// Serializes the linked element's id as part of the XML serialization.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// Must stay true while Write emits the Id attribute and CreateInstance reads it
				// back into the element's identity.
				return true;
			}
		}

		/// <summary>
		/// Linked relationships are always serialized in their full form.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// True means the link is written as its own element with the target nested inside
				// it, which is the layout Read expects.
				return true;
			}
		}
		#endregion Properties
		#endregion IDomainXmlSerializer Members
	}
}
