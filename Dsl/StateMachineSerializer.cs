using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Company.LanguageSM
{
	/// <summary>
	/// StateMachine serializer.
	/// </summary>
	public class StateMachineSerializer : Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer
	{
		#region Private Variables

		/// <summary>
		/// Lookup from a derived class's XML tag name to its domain class. It is built lazily on
		/// the first tag that isn't "stateMachine" and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Lookup from a derived class's moniker tag name to its domain class. It is kept apart
		/// from derivedClasses because moniker tags and element tags are distinct names.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region Construction, Initialization and Disposal
		/// <summary>
		/// StateMachineSerializer constructor.
		/// </summary>
		public StateMachineSerializer()
		{
		}

		/// <summary>
		/// StateMachineSerializer Reset.
		/// </summary>
		public override void Reset()
		{
			// The lookup tables are dropped after the base reset, so the next read rebuilds them
			// against whatever serializer directory is current then.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region DomainClassXmlSerializer Members

		#region Serialization

		/// <summary>
		/// Returns the string that is the name of the XML element for StateMachine.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "stateMachine"; }
		}

		/// <summary>
		/// Returns the string that is the name of the XML element for a moniker to StateMachine.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "stateMachineMoniker"; }
		}

		/// <summary>
		/// Returns the string that is the name of the XML attribute for the moniker value
		/// on a moniker element for StateMachine.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Populates the properties and embedded elements of the specified element from the given XmlReader.
		/// </summary>
		/// <param name="serializationContext">current serialization context</param>
		/// <param name="element">element to populate from XmlReader</param>
		/// <param name="reader">the XmlReader to read the data from</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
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
			// Attributes are read before any child element, so a failure in the name or comment
			// attribute stops the whole element without touching its children.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// Extensions are read first, at the first child, so they are consumed before
					// the loop below starts matching known child tags.
					SerializationUtilities.SkipToFirstChild(reader);
					LanguageSMSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// ReadElements returns as soon as it meets a tag it doesn't know. This loop
					// reports that tag, skips it and resumes, so one stray element doesn't end the
					// read of its siblings.
					while (!serializationContext.Result.Failed &&
						!reader.EOF &&
						reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed &&
							!reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// The reader always moves past this element, even after a failure or for an empty
			// element, so the caller continues at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the XML element attributes from the given reader context to initialize
		/// properties of the ModelElement instance.
		/// The default XML format for an element will have all DomainProperties serialized as XML 
		/// attributes and will have all DomainRelationships serialized as child nested elements.
		/// All custom serializers must override this method even if they just delegate to a base 
		/// class register.
		/// </summary>
		/// <param name="serializationContext">current serialization context</param>
		/// <param name="element">the ModelElement instance to populate</param>
		/// <param name="reader">the XmlReader over the current element</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base class reads its own attributes first. After that, each property is read
			// only while the context has not failed, so the first error stops further attributes.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			StateMachine instanceOfStateMachine = element as StateMachine;
			Debug.Assert(instanceOfStateMachine != null, "Expecting an instance of StateMachine");
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
				// A missing attribute leaves Name unchanged. A value that can't be converted is
				// reported and ignored rather than failing the read.
				if (attributeValue != null)
				{
					string currentValue;
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out currentValue))
					{
						instanceOfStateMachine.Name = currentValue;
					}
					else
					{
						LanguageSMSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof (string), attributeValue);
					}
				}
			}
			// The comment is handled the same way as the name: absent means unchanged, and an
			// unconvertible value is reported and skipped.
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "comment");
				if (attributeValue != null)
				{
					string currentValue;
					if (SerializationUtilities.TryGetValue(serializationContext, attributeValue, out currentValue))
					{
						instanceOfStateMachine.Comment = currentValue;
					}
					else
					{
						LanguageSMSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "comment", typeof (string), attributeValue);
					}
				}
			}
		}

		/// <summary>
		/// Serialization of expected nested elements of the given ModelElement
		/// from reader. The default XML format for an element will have
		/// DomainProperties serialized as XML attributes and will have
		/// DomainRelationships serialized as child nested elements.
		/// All custom serializers must override this method even if they
		/// just delegate to a base class register.
		/// </summary>
		/// <param name="serializationContext">current serialization context</param>
		/// <param name="element">the ModelElement instance to populate</param>
		/// <param name="reader">the XmlReader to populate the ModelElement instance from</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			StateMachine instanceOfStateMachine = element as StateMachine;
			Debug.Assert(instanceOfStateMachine != null, "Expecting an instance of StateMachine!");
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				// Child elements are read only when the reader is on an element start; end tags
				// and text are left for the caller.
				ReadChildElements(serializationContext, instanceOfStateMachine, reader);
			}
		}

		/// <summary>
		/// Reads the known child tags, "states" and "initialState", in any order and any number of
		/// times. It returns on the first other tag and leaves the reader on it, so the caller can
		/// report it.
		/// </summary>
		private static void ReadChildElements(SerializationContext serializationContext, StateMachine element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "states":
						// An empty <states/> has no children to step into; skipping it alone
						// keeps the reader aligned.
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadStateMachineHasStatesInstances(serializationContext, element, reader);
							// This skips the closing </states> once the inner reader has
							// consumed its children.
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.Skip(reader);
						}
						break;
					case "initialState":
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadStateMachineHasOneInitialStateInstance(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.Skip(reader);
						}
						break;
					default:
						return;
				}
			}
		}
		

		/// <summary>
		/// Each child of &lt;states&gt; is either a State element, added through the States
		/// collection, or a relationship element in full form. Anything matching neither is skipped
		/// silently.
		/// </summary>
		private static void ReadStateMachineHasStatesInstances(SerializationContext serializationContext, StateMachine element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				// First try to read in child as the target of a reference relationship
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(State.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for State!");
				// TryCreateInstance returns null for a tag it doesn't recognise. Null therefore
				// means "not a State", not an error, and the code goes on to try the relationship
				// form.
				State childElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as State;
				if (childElement != null)
				{
					element.States.Add(childElement);
					// The serializer is looked up again by the created instance's own class, so a
					// derived State is read by its own serializer rather than State's.
					serializer = serializationContext.Directory.GetSerializer(childElement.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + childElement.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, childElement, reader);
				}
				else
				{
					// The child element could also be specified in short-hand notation as a relationship element
					Type expectedRelType = typeof (StateMachineHasStates);

					// Try to get a serializer for the relationship
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(StateMachineHasStates.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for StateMachineHasStates!");
					// The full relationship form is accepted. When the link is exactly
					// StateMachineHasStates, a warning is still logged because the short form is
					// the expected one for this relationship.
					StateMachineHasStates instanceOfStateMachineHasStates = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as StateMachineHasStates;
					if (instanceOfStateMachineHasStates != null)
					{
						// We're reading in an outgoing relationship with explicit relationship type information
						if (instanceOfStateMachineHasStates.GetType() == expectedRelType)
						{
							// Explicit relationship for an implicit element
							LanguageSMSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof (StateMachineHasStates));
						}

						// Attach the relationship to this element and read it in
						DomainRoleInfo.SetRolePlayer(instanceOfStateMachineHasStates, StateMachineHasStates.StateMachineDomainRoleId, element);
						serializer = serializationContext.Directory.GetSerializer(instanceOfStateMachineHasStates.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + instanceOfStateMachineHasStates.GetDomainClass().Name + "!");
						// The relationship's serializer reads its own attributes and target once
						// the StateMachine has been attached as the source role player.
						serializer.Read(serializationContext, instanceOfStateMachineHasStates, reader);
					}
					else
					{
						// An unrecognised child is skipped without a message; the loop then
						// continues with the next sibling.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Reads the 0..1 initial-state link. The full relationship element is preferred. A bare
		/// State moniker is accepted with a warning, and only the first usable child is kept.
		/// </summary>
		private static void ReadStateMachineHasOneInitialStateInstance(SerializationContext serializationContext, StateMachine element, XmlReader reader)
		{
			// An existing link means a previous <initialState> element already set one. Later
			// duplicates are skipped, which keeps the 0..1 multiplicity.
			if (DomainRoleInfo.GetElementLinks<StateMachineHasOneInitialState>(element, StateMachineHasOneInitialState.StateMachineDomainRoleId).Count > 0)
			{
				// A property element has already been read into this target element instance
				SerializationUtilities.Skip(reader);
				return;
			}

			// The loop runs only until one link is created. Each non-matching child is skipped and
			// the next one is tried.
			while (!serializationContext.Result.Failed &&
				   !reader.EOF &&
				   reader.NodeType == XmlNodeType.Element)
			{
				// First try to read in the relationship as it was serialized
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(StateMachineHasOneInitialState.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for StateMachineHasOneInitialState!");
				StateMachineHasOneInitialState instanceOfStateMachineHasOneInitialState = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as StateMachineHasOneInitialState;
				if (instanceOfStateMachineHasOneInitialState != null)
				{
					DomainRoleInfo.SetRolePlayer(instanceOfStateMachineHasOneInitialState, StateMachineHasOneInitialState.StateMachineDomainRoleId, element);
					serializer = serializationContext.Directory.GetSerializer(instanceOfStateMachineHasOneInitialState.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + instanceOfStateMachineHasOneInitialState.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, instanceOfStateMachineHasOneInitialState, reader);
					// This returns right after one link, so any further children are left for the
					// caller's Skip of </initialState>.
					return;
				}

				// The relationship could also be specified in short-hand notation as an element reference
				serializer = serializationContext.Directory.GetSerializer(State.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for State!");
				// The moniker holds only an id reference. The target State is resolved later, so
				// the referenced state may appear anywhere in the file.
				Moniker initialStateMoniker = serializer.TryCreateMonikerInstance(serializationContext, reader, element, StateMachineHasOneInitialState.DomainClassId, element.Partition);
				if (initialStateMoniker != null)
				{
					// We have a short-hand notation. Expecting full form.
					LanguageSMSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof (StateMachineHasOneInitialState));
					// The link is created from the moniker even though the short form triggered a
					// warning, so the initial state is still kept.
					new StateMachineHasOneInitialState(element.Partition,
						   new RoleAssignment(StateMachineHasOneInitialState.StateMachineDomainRoleId, element),
						   new RoleAssignment(StateMachineHasOneInitialState.StateDomainRoleId, initialStateMoniker));
						SerializationUtilities.Skip(reader);
						return;
				}
				// A child that is neither a relationship nor a State moniker is skipped, and the
				// loop tries the next sibling.
				SerializationUtilities.Skip(reader);
			}
		}
		

		/// <summary>
		/// Creates the XML element instance for a specific ModelElement from the given XmlReader.
		/// If there is not enough information to create a unique instance the serializer should
		/// return null and no error should be reported.
		/// If the element contained in reader is a type that derives from the domain class this
		/// register is responsible for, TryCreateInstance should NOT create an instance of this
		/// type; instead it should return null and the SerializationDirectory should delegate
		/// the call to the register for the appropriate type.
		/// </summary>
		/// <param name="serializationContext">current serialization context</param>
		/// <param name="reader">current reader</param>
		/// <param name="partition">the Partition to create instances with</param>
		/// <returns>the newly-created instance or null</returns>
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
			ModelElement element = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The comparison is culture-sensitive but case-sensitive. Only an exact
				// "stateMachine" tag creates a StateMachine here; any other tag is looked up as a
				// derived class.
				if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// This element derives from the domain class we're responsible for,
					// not the domain class itself; create the appropriate instance by
					// delegating to the appropriate serializer.
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo derivedClass = null;
					// An unknown tag leaves element null, which tells the caller this serializer
					// cannot handle it. No error is reported.
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// Creation is delegated through CreateInstance on the derived class's
						// serializer, so the derived tag isn't matched again and the call doesn't
						// recurse.
						StateMachineSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as StateMachineSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Helper method creates an instance for StateMachine
		/// If the id is not specified in the xml when deserializing, we'll need a new id
		/// </summary>
		/// <param name="serializationContext">serialization context</param>
		/// <param name="reader">current XmlReader</param>
		/// <param name="partition">the Partition to create instances with</param>
		/// <returns>newly created element</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The id attribute becomes the element's Guid, so monikers written elsewhere in the
			// file resolve to this element.
			string instanceId = reader.GetAttribute(this.MonikerAttributeName);
			Guid instanceIdGuid;
			ModelElement instance;

			try
			{
				// A missing or empty id gets a fresh Guid and a warning. Any monikers that pointed
				// at the old id will then not resolve to this element.
				if (String.IsNullOrEmpty(instanceId))
				{
					instanceIdGuid = Guid.NewGuid();
					LanguageSMSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, instanceIdGuid);
				}
				else
				{
					// A malformed id throws FormatException, or OverflowException for out-of-range
					// parts. Both are reported and null is returned instead of an element.
					instanceIdGuid = new Guid(instanceId);
				}

				instance = new StateMachine(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, instanceIdGuid));
			}
			catch (ArgumentNullException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof (Guid), instanceId);
				return null;
			}
			catch (FormatException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof (Guid), instanceId);
				return null;
			}
			catch (OverflowException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof (Guid), instanceId);
				return null;
			}

			return instance;
		}
		
		/// <summary>
		/// This method will be called the first time we need to TryCreateInstance for a type
		/// that derives from StateMachine. For code maintainability reasons, we'll only defer
		/// the instance creation to the right serializer instead of doing it all here.
		/// We'll only build the lookup table with the right serializer types indexed by their
		/// XmlTagName.
		/// </summary>
		/// <param name="serializationContext">serialization context</param>
		/// <param name="domainDataDirectory">Domain data directory associated with the partition containing the element</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// This runs at most once per reset, because the caller checks for null first.
			Debug.Assert(this.derivedClasses == null);
			// Since the tag name is case-sensitive, we'll use a case-sensitive comparer for the lookup table
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo sourceDCInfo = domainDataDirectory.GetDomainClass(StateMachine.DomainClassId);
			Debug.Assert(sourceDCInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> sourceAllDesc = sourceDCInfo.AllDescendants;
			if (sourceAllDesc != null)
			{
				foreach (DomainClassInfo current in sourceAllDesc)
				{
					// Abstract classes are left out because no instance of them can be created
					// from a tag.
					if (!current.ImplementationClass.IsAbstract)
					{
						// Ok, we know that the current DomainClass derives from the class this
						// serializer instance is responsible for; we can therefore safely cast the returned serializer to a DomainClassXmlSerializer
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(current.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two derived classes sharing a tag name would throw on Add. The
								// assert only catches this in debug builds.
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								// The dictionary uses StringComparer.CurrentCulture, which matches
								// the culture-sensitive Compare on the other tag check.
								this.derivedClasses.Add(tagName, current);
							}
						}
					}
				}
			}
		}
		#endregion
		#region Monikers

		/// <summary>
		/// Creates a moniker instance for a specific ModelElement from the XmlReader.
		/// The reader is positioned `before` the start element for the tag for MonikerTagName.
		/// The serializer should allow a location-based, name-based reference etc.
		/// The exact requirement including how much information is required to resolve
		/// the reference exists in the moniker uniquely depend either on the moniker partitioning
		/// policy or on the fixup policy, or some combination of these two policies.
		/// If there is not enough information to create a unique moniker the serializer
		/// should return null and no error should be reported.
		/// If the elements read from reader are a type that derives from the domain class
		/// this register is responsible for, TryCreateMonikerInstance should NOT create
		/// an instance of this type; instead it should return null and the
		/// SerializationDirectory should delegate the call to the register for the
		/// appropriate type.
		/// The default implementation picks up the moniker value from an attribute with name
		/// same as the MonikerAttributeName.
		/// </summary>
		/// <param name="serializationContext">current serialization register</param>
		/// <param name="reader">current reader</param>
		/// <param name="sourceRolePlayer">the element that will play the source role
		/// (or one of the source roles if it is a multi-target relationship)</param>
		/// <param name="relDomainClassId">the DomainClass for the relationship</param>
		/// <param name="partition">the Partition to create instances with</param>
		/// <returns>the newly-created Moniker instance or null</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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
				!reader.EOF &&
				reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Only the exact "stateMachineMoniker" tag is handled here. Other tags are looked
				// up among derived classes, and unknown ones return null with no error.
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This moniker element represents to a class that derives from the domain class we're responsible for,
					// not the domain class itself; create the appropriate moniker instance by
					// delegating to the appropriate serializer.
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						StateMachineSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as StateMachineSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Helper method creates a moniker instance for StateMachine
		/// </summary>
		/// <param name="serializationContext">serialization context</param>
		/// <param name="reader">current XmlReader</param>
		/// <param name="sourceRolePlayer">the element that will play the source role
		/// (or one of the source roles if it is a multi-target relationship)</param>
		/// <param name="relDomainClassId">the DomainClass for the relationship</param>
		/// <param name="partition">the Partition to create instances with</param>
		/// <returns>newly created moniker</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The Id attribute is required. Missing or empty gives a MissingMoniker message and
			// null, so no dangling reference is created.
			string monikerEncoded = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerEncoded))
			{
				// Moniker attribute is required
				LanguageSMSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			try
			{
				// The text is parsed and written back in "D" form, so ids written in other Guid
				// layouts or letter cases produce the same moniker key.
				Guid monikerId = new Guid(monikerEncoded);
				// Normalize the id value
				monikerEncoded = monikerId.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the id, the relationship and the StateMachine class, so the
				// same id under another relationship gives a separate key.
				Moniker moniker = new Moniker(new MonikerKey(monikerEncoded, relDomainClassId, StateMachine.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// Line and column are recorded when the reader provides them, so a reference that
				// fails to resolve can be reported at its place in the file.
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof (Guid), monikerEncoded);
				return null;
			}
			catch (OverflowException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof (Guid), monikerEncoded);
				return null;
			}
		}

		/// <summary>
		/// This method will be called the first time we need to TryCreateMonikerInstance for a type
		/// that derives from StateMachine. For code maintainability reasons, we'll only defer
		/// the moniker instance creation to the right serializer instead of doing it all here.
		/// We'll only build the lookup table with the right serializer types indexed by their
		/// MonikerTagName.
		/// </summary>
		/// <param name="serializationContext">serialization context</param>
		/// <param name="domainDataDirectory">Domain data directory associated with the partition containing the element</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			// Since the tag name is case-sensitive, we'll use a case-sensitive comparer for the lookup table
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo sourceDCInfo = domainDataDirectory.GetDomainClass(StateMachine.DomainClassId);
			Debug.Assert(sourceDCInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> sourceAllDesc = sourceDCInfo.AllDescendants;
			if (sourceAllDesc != null)
			{
				// Unlike the element table, abstract descendants are kept here; a moniker may
				// refer to an element of any class below StateMachine.
				foreach (DomainClassInfo current in sourceAllDesc)
				{
					// Ok, we know that the current DomainClass derives from the class this
					// serializer instance is responsible for; we can therefore safely cast the returned serializer to a DomainClassXmlSerializer
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(current.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, current);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a moniker element for the given element to the given XmlWriter.
		/// The moniker element carries the qualified name of the given StateMachine
		/// as the value of the moniker attribute.
		/// </summary>
		/// <param name="serializationContext">current serialization register</param>
		/// <param name="element">the instance for which we need to write a moniker</param>
		/// <param name="writer">current writer</param>
		/// <param name="sourceRolePlayer">the element that will play the source role
		/// (or one of the source roles if it is a multi-target relationship)</param>
		/// <param name="relSerializer">
		/// serializer for the relationship for which a moniker to StateMachine is required
		/// </param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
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
			// The qualified name is the element's Id in "D" form. It matches what Write puts in
			// the Id attribute, so the moniker resolves on reading.
			string monikerAttrValue = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerAttrValue));
			writer.WriteStartElement(this.MonikerTagName);
			LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerAttrValue);
			writer.WriteEndElement();
		}

		#endregion
		#region Full Node Serialization

		/// <summary>
		/// Serialize the fields of a ModelElement instance
		/// </summary>
		/// <param name="serializationContext">the serialization context that specifies a root element to start serializing from</param>
		/// <param name="writer">the XmlWriter</param>
		/// <param name="rootElementSettings">if non-null, this element is the root element being serialized and these settings need to be emitted.</param>
		/// <param name="element">The element to serialize</param>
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
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Namespace declarations are written only on the root element and only when a
				// target namespace is set. Nested elements inherit them.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// ToString(4) writes all four version parts, for example 1.0.0.0.
			if (rootElementSettings != null && rootElementSettings.Version != null) writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written, even though the reader tolerates a missing one. Monikers
			// from other elements resolve against this value.
			writer.WriteAttributeString(this.MonikerAttributeName, element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null &&
				!serializationContext.Result.Failed)
			{
				// Extensions are written only for the root element, and they come before the
				// children, the same order in which Read expects them.
				LanguageSMSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write properties of the given element as XML element attributes
		/// </summary>
		/// <param name="serializationContext">current serialization register</param>
		/// <param name="element">element to serialize</param>
		/// <param name="writer">current XmlWriter</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			StateMachine instance = element as StateMachine;
			Debug.Assert(instance != null, "Expecting an instance of StateMachine");
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = instance.Name;
				if (!serializationContext.Result.Failed)
				{
					// An empty or null name is not written at all. On reading, a missing attribute
					// leaves the property unchanged, so it round-trips as unset.
					if (!string.IsNullOrEmpty(attributeValue)) LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", attributeValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string attributeValue = instance.Comment;
				if (!serializationContext.Result.Failed)
				{
					// An empty or null comment is likewise omitted and reads back as unchanged.
					if (!string.IsNullOrEmpty(attributeValue)) LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "comment", attributeValue);
				}
			}
		}

		/// <summary>
		/// Serialize the nested elements of a ModelElement instance. The reader is positioned before the first nested element
		/// </summary>
		/// <param name="serializationContext">current serialization register</param>
		/// <param name="element">element to serialize</param>
		/// <param name="writer">current XmlWriter</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			StateMachine instance = element as StateMachine;
			Debug.Assert(instance != null, "Expecting an instance of StateMachine!");
			if (!serializationContext.Result.Failed) WriteChildElements(serializationContext, instance, writer);
		}

		/// <summary>
		/// Writes &lt;states&gt; in short form where possible, then &lt;initialState&gt; always in
		/// full form, matching the forms the readers expect.
		/// </summary>
		private static void WriteChildElements(SerializationContext serializationContext, StateMachine element, XmlWriter writer)
		{
			// All relationships where the source class, StateMachine, plays the source role
			// First write short-hand serialization
			ReadOnlyCollection<StateMachineHasStates> instanceOfStateMachineHasStates = StateMachineHasStates.GetLinksToStates(element);
			// No <states> element is written for a machine without states, and the reader treats
			// that the same as an empty one.
			if (!serializationContext.Result.Failed && instanceOfStateMachineHasStates.Count > 0)
			{
				writer.WriteStartElement("states");
				Type expectedRelType = typeof (StateMachineHasStates);
				foreach (StateMachineHasStates relInstance in instanceOfStateMachineHasStates)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// A link of a class derived from StateMachineHasStates is written as a full
					// relationship element, so its extra data survives. The reader accepts this
					// form without the warning it gives for the base type.
					if (relInstance.GetType() != expectedRelType)
					{
						DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						Debug.Assert(relSerializer != null, "Cannot find serializer for " + relInstance.GetDomainClass().Name + "!");
						relSerializer.Write(serializationContext, relInstance, writer);
					}
					else
					{
						// The full relationship element can be ommmitted, we need to serialize the related element itself
						ModelElement instanceOfState = relInstance.Element;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instanceOfState.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + instanceOfState.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, instanceOfState, writer);
					}
				}
				writer.WriteEndElement();
			}

			// Serializing the outgoing relationship to 'initialState' (0..1) on StateMachineHasOneInitialState in full form.
			StateMachineHasOneInitialState instanceOfStateMachineHasOneInitialState = StateMachineHasOneInitialState.GetLinkToInitialState(element);
			if (!serializationContext.Result.Failed && instanceOfStateMachineHasOneInitialState != null)
			{
				writer.WriteStartElement("initialState");
				// We write out the full relationship element
                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instanceOfStateMachineHasOneInitialState.GetDomainClass().Id);
                Debug.Assert(serializer != null, "Cannot find serializer for " + instanceOfStateMachineHasOneInitialState.GetDomainClass().Name + "!");
                // The full relationship element is written here, because reading a bare State
                // moniker triggers a warning.
                serializer.Write(serializationContext, instanceOfStateMachineHasOneInitialState, writer);
                writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Calculate a string that uniquely identifies an element serialized as a full node.
		/// For StateMachine this is the element's Id.
		/// </summary>
		/// <param name="directory">serialization directory</param>
		/// <param name="element">instance of StateMachine</param>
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
			StateMachine instance = element as StateMachine;
			Debug.Assert(instance != null, "Expecting an instance of StateMachine!");
			// This must match the "D" form used by CreateMonikerInstance and by the Id attribute
			// in Write, or references will not resolve.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Gets the moniker qualifier, which is empty for StateMachine.
		/// </summary>
		/// <param name="directory">Serialization context directory.</param>
		/// <param name="element">The element (ModelElement) whose monikerQualifier must be retrieved.</param>
		/// <returns>Moniker qualifier</returns>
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
			// The qualifier is empty because ids are unique across the store and need no scope.
			return string.Empty;
		}

		#endregion
		#endregion

	}

}
