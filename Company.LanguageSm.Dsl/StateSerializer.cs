namespace Company.LanguageSm
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Serializer for State.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	public class StateSerializer : DomainClassXmlSerializer
	{
		#region Lookup tables

		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructs a new instance of the StateSerializer class.
		/// </summary>
		public StateSerializer()
		{
		}

		#endregion

		#region Methods

		#region Attributes

		/// <summary>
		/// The string value to use as the tag name for the XML element associated with the serialized class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "state"; }
		}

		/// <summary>
		/// The string value to use as the tag name for the XML element associated with the serialized class moniker.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "stateMoniker"; }
		}

		/// <summary>
		/// The string value to use as the XML attribute name for the XML element associated with the serialized class moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "name"; }
		}

		#endregion

		#region Model XML data

		/// <summary>
		/// Reads the data for a ModelElement from the specified XmlReader.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The ModelElement to load the data into.</param>
		/// <param name="reader">The XmlReader providing the data.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="element"/> or <paramref name="reader"/> parameter is null.</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Each argument is asserted in debug builds and also checked in release builds, where
			// a null throws ArgumentNullException.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Once the context has failed, the children are not read, but the reader is still
			// advanced past the element.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Each pass hands the reader to ReadElements, which stops at the first child
					// it does not recognise. Without the report-and-skip below, an unknown child
					// would leave the reader in place and this loop would never end.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						// If ReadElements returned while the reader is still on an element, no
						// handler claimed that element. It is reported and skipped so the
						// remaining children can still be read.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							//if we still haven't managed to parse this element raise an error about an unexpected element
							//and just skip it
							LanguageSmSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This final Skip runs even when reading failed. It moves the reader past this
			// element's end tag, or past the element itself if it is empty, so the caller resumes
			// at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads any properties defined to be xml attributes of their model element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The ModelElement to load the data into.</param>
		/// <param name="reader">The XmlReader providing the data.</param>
		/// <remarks>Inheriting serializers can override this to alter property reading behavior.</remarks>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The element must be a State. In a release build a wrong type gives null here and
			// fails at the first property assignment.
			State elementInstance = element as State;
			Debug.Assert(elementInstance != null, "Expecting an instance of State");
			if (!serializationContext.Result.Failed)
			{
				string XMLValue_Name = reader.GetAttribute("name");
				if (XMLValue_Name != null)
				{
					string PersistedValue_Name;
					// A value that fails conversion is reported and ignored, so the property keeps
					// the value it had before reading. A missing attribute is ignored silently.
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(XMLValue_Name), out PersistedValue_Name))
					{
						elementInstance.Name = PersistedValue_Name;
					}
					else
					{
						LanguageSmSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), XMLValue_Name);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string XMLValue_Kind = reader.GetAttribute("kind");
				if (XMLValue_Kind != null)
				{
					StateKind PersistedValue_Kind;
					// An unparsable kind is reported and ignored, and Kind keeps the value it had
					// before reading.
					if (SerializationUtilities.TryGetValue<StateKind>(SerializationUtilities.UnescapeXmlString(XMLValue_Kind), out PersistedValue_Kind))
					{
						elementInstance.Kind = PersistedValue_Kind;
					}
					else
					{
						LanguageSmSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "kind", typeof(StateKind), XMLValue_Kind);
					}
				}
			}
		}

		/// <summary>
		/// Reads the elements on a ModelElement from the specified XmlReader. This includes child model elements and relationships.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The ModelElement to load the data into.</param>
		/// <param name="reader">The XmlReader providing the data.</param>
		/// <remarks>Inheriting serializers can override this to alter reading behavior.</remarks>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			State elementInstance = element as State;
			Debug.Assert(elementInstance != null, "Expecting an instance of State!");
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// process child elements that were not custom handled
				ReadChildElements(serializationContext, elementInstance, reader);
			}
		}

		/// <summary>
		/// Reads the child elements on a ModelElement from the specified XmlReader.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element on which to read child elements.</param>
		/// <param name="reader">The reader providing the data.</param>
		private static void ReadChildElements(SerializationContext serializationContext, State element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "successors":
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadTransitionInstances(serializationContext, element, reader);
							// After the inner reader returns, this Skip consumes the container's
							// end tag.
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.Skip(reader);
						}
						break;
					case "entryActions":
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadStateHasEntryActionsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.Skip(reader);
						}
						break;
					case "exitActions":
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadStateHasExitActionsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.Skip(reader);
						}
						break;
					// Returning here leaves the reader on the unrecognised element. An overriding
					// ReadElements in a derived serializer gets a chance to handle it; otherwise
					// Read reports it as unexpected.
					default:
						//if we don't recognize the element it is either from an inheriting metaclass, or an error
						return;
				}
			}
		}
		private static void ReadTransitionInstances(SerializationContext serializationContext, State element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Transition.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for Transition!");
				Transition childInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Transition;
				if (childInstance != null)
				{
					// The predecessor end is set before the child is read, so the child's Read
					// sees a transition already attached to this state.
					DomainRoleInfo.SetRolePlayer(childInstance, Transition.PredecessorDomainRoleId, element);
					// The serializer is looked up again for the instance's actual class, because
					// TryCreateInstance may have produced a derived Transition whose serializer
					// reads extra data.
					serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + childInstance.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, childInstance, reader);
					// The child's Read consumed its whole element, so the loop continues straight
					// at the next sibling.
					continue;
				}
				//we could not instantiate the child and it is not an abstract,
				//let's see if the child is a shortened moniker
				DomainClassXmlSerializer stateSerializer = serializationContext.Directory.GetSerializer(State.DomainClassId);
				Debug.Assert(stateSerializer != null, "Cannot find serializer for State!");
				// The element did not match a Transition tag. It is then tried as a state moniker,
				// the short form that names only the target state.
				Moniker targetState = stateSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Transition.DomainClassId, element.Partition);
				if (targetState != null)
				{
					// In the short form a transition is built with only its two ends. Any
					// transition properties cannot be present in this form, and the warning asks
					// for the full form.
					LanguageSmSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Transition));
					new Transition(element.Partition, new RoleAssignment(Transition.PredecessorDomainRoleId, element), new RoleAssignment(Transition.SuccessorDomainRoleId, targetState));
					// The moniker element carries no further data, so it is consumed here, unlike
					// the full form, where the child's Read consumes its own element.
					SerializationUtilities.Skip(reader);
				}
				else
				{
					// A child that is neither a Transition nor a state moniker is dropped without
					// any message.
					SerializationUtilities.Skip(reader);
				}
			}
		}
		private static void ReadStateHasEntryActionsInstances(SerializationContext serializationContext, State element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(EntryAction.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for EntryAction!");
				EntryAction childInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as EntryAction;
				if (childInstance != null)
				{
					// The action is attached to this state before its own data is read, in the
					// same order as for transitions.
					element.EntryActions.Add(childInstance);
					serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + childInstance.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, childInstance, reader);
					continue;
				}
				//we could not instantiate the child and it is not an abstract,
				//let's see if the child is an actor model element from the 
				//external relationship serialization form
				Type relationshipType = typeof(StateHasEntryActions);
				DomainRelationshipXmlSerializer relationshipXmlSerializer = serializationContext.Directory.GetSerializer(StateHasEntryActions.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relationshipXmlSerializer != null, "Cannot find serializer for StateHasEntryActions!");
				StateHasEntryActions relationship = relationshipXmlSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as StateHasEntryActions;
				if (relationship != null)
				{
					// A link of exactly StateHasEntryActions was found in relationship (full)
					// form, where the short form, the bare EntryAction, is expected. A warning is
					// raised, but the link is still loaded. Derived relationship types are written
					// in full form on purpose, so they get no warning.
					if (relationship.GetType() == relationshipType)
					{
						LanguageSmSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(StateHasEntryActions));
					}
					// The state end of the relationship is set from context, because the
					// relationship element sits inside this state and does not name it.
					DomainRoleInfo.SetRolePlayer(relationship, StateHasEntryActions.StateDomainRoleId, element);
					serializer = serializationContext.Directory.GetSerializer(relationship.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + relationship.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, relationship, reader);
					continue;
				}
				else
				{
					// A child that matches neither an EntryAction nor the relationship form is
					// dropped without any message.
					SerializationUtilities.Skip(reader);
				}
			}
		}
		private static void ReadStateHasExitActionsInstances(SerializationContext serializationContext, State element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(ExitAction.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for ExitAction!");
				ExitAction childInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as ExitAction;
				if (childInstance != null)
				{
					element.ExitActions.Add(childInstance);
					serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + childInstance.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, childInstance, reader);
					continue;
				}
				//we could not instantiate the child and it is not an abstract,
				//let's see if the child is an actor model element from the 
				//external relationship serialization form
				Type relationshipType = typeof(StateHasExitActions);
				DomainRelationshipXmlSerializer relationshipXmlSerializer = serializationContext.Directory.GetSerializer(StateHasExitActions.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relationshipXmlSerializer != null, "Cannot find serializer for StateHasExitActions!");
				StateHasExitActions relationship = relationshipXmlSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as StateHasExitActions;
				if (relationship != null)
				{
					// Same rule as for entry actions. An exact StateHasExitActions in full form
					// triggers a warning but is still read.
					if (relationship.GetType() == relationshipType)
					{
						LanguageSmSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(StateHasExitActions));
					}
					DomainRoleInfo.SetRolePlayer(relationship, StateHasExitActions.StateDomainRoleId, element);
					serializer = serializationContext.Directory.GetSerializer(relationship.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + relationship.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, relationship, reader);
					continue;
				}
				else
				{
					// A child that matches neither an ExitAction nor the relationship form is
					// dropped without any message.
					SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>
		/// Attempts to create the element for the specified partition, using the information in the reader. Returns null if reader does not represent such an element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader definning the ModelElement.</param>
		/// <param name="partition">The partition for the returned instance.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="reader"/> or <paramref name="partition"/> parameter is null - or - <paramref name="serializationContext"/> is null.</exception>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Only the exact tag "state" creates a plain State. Any other tag is looked up
				// among derived classes. The comparison uses current-culture rules, and so does
				// the lookup table.
				if (String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built lazily on first use and kept for the life of this
					// serializer instance. A later change to the domain model will not be picked
					// up.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo domClass = null;
					// An unknown tag leaves instance null, which tells callers that the element is
					// not a State.
					if (derivedClasses.TryGetValue(localName, out domClass) && domClass != null)
					{
						// A derived class's serializer must itself derive from StateSerializer.
						// Otherwise the cast yields null and the CreateInstance call throws.
						StateSerializer serializer = serializationContext.Directory.GetSerializer(domClass.Id) as StateSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domClass.Name + "!");
						instance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// Creates a new instance of the serialized class exactly matching the xml tag name.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader providing the data.</param>
		/// <param name="partition">The partition the instance will reside.</param>
		/// <remarks>Used to create inheriting instances when the xml tag name doesn't match the dsl class name.</remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new State(partition);
		}

		#endregion

		#region Model moniker XML

		/// <summary>
		/// Gets the lookup tables necessary to load XML elements representing instances of the associated
		/// domain class or its descendents.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">The data directory for the sotre.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// The table uses current-culture comparison to match the tag comparison in
			// TryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domClass = domainDataDirectory.GetDomainClass(State.DomainClassId);
			Debug.Assert(domClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			// AllDescendants excludes State itself, whose tag is checked directly in
			// TryCreateInstance.
			ReadOnlyCollection<DomainClassInfo> descendents = domClass.AllDescendants;
			if (descendents != null)
			{
				foreach (DomainClassInfo descendent in descendents)
				{
					Type implementationType = descendent.ImplementationClass;
					// Abstract classes cannot be instantiated, so their tags are never mapped.
					if (!implementationType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendent.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two descendants sharing one tag name would make Add throw after
								// this assert, so tag names must be unique among descendants.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, descendent);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempts to create a moniker for the specified partition, using the information in the reader. Returns null if reader does not represent such an element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader definning the ModelElement.</param>
		/// <param name="sourceRolePlayer">The element this reference is being made from.</param>
		/// <param name="relDomainClassId">The id of the relationship this serializer represents a target end point of.</param>
		/// <param name="partition">The partition for the returned moniker.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="reader"/> or <paramref name="partition"/> parameter is null - or - <paramref name="serializationContext"/> is null.</exception>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The base moniker tag is "stateMoniker". Derived classes may use their own
				// moniker tags, which the table resolves.
				if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo domClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out domClass) && domClass != null)
					{
						// The serializer found for a derived class must derive from
						// StateSerializer, or the cast gives null and the next call throws.
						StateSerializer serializer = serializationContext.Directory.GetSerializer(domClass.Id) as StateSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domClass.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates a new moniker instance of the serialized class to the specified reference.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The reader providing the data.</param>
		/// <param name="sourceRolePlayer">The element this reference is being made from.</param>
		/// <param name="relDomainClassId">The id of the relationship this serializer represents a target end point of.</param>
		/// <param name="partition">The partition the instance will reside.</param>
		/// <remarks>Used to create inheriting instances when the xml tag name doesn't match the dsl class name.</remarks>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// A missing "name" attribute and an empty one are treated alike. Both are reported and
			// give a null moniker, which callers treat as "not a moniker".
			string name = SerializationUtilities.UnescapeXmlString(reader.GetAttribute(this.MonikerAttributeName));
			if (string.IsNullOrEmpty(name))
			{
				LanguageSmSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			DomainRelationshipXmlSerializer relationshipSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relationshipSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			// The relationship serializer turns the written name into a moniker for later
			// resolution. The target state need not have been loaded yet.
			Moniker moniker = relationshipSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, State.DomainClassId, name, partition.Store);
			// Location, line and column are recorded so that a reference that later fails to
			// resolve can be reported at its place in the file.
			moniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			// Line data is present only when the reader supports IXmlLineInfo. Otherwise line and
			// column keep their defaults.
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		}

		/// <summary>
		/// Gets the lookup tables necessary to load XML elements representing monikers for instances
		/// of the associated domain class or its descendents.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">The data directory for the sotre.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domClass = domainDataDirectory.GetDomainClass(State.DomainClassId);
			Debug.Assert(domClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendents = domClass.AllDescendants;
			if (descendents != null)
			{
				// Unlike the instance table, abstract descendants are included here. A moniker
				// only names an existing element, so nothing is instantiated from it.
				foreach (DomainClassInfo descendent in descendents)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendent.Id);
					if (serializer != null)
					{
						string xmlTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							// Moniker tag names must be unique among descendants, or Add throws.
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(xmlTagName));
							this.derivedClassMonikers.Add(xmlTagName, descendent);
						}
					}
				}
			}
		}

		/// <summary>
		/// Serializes the moniker element to the Xml writer.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter for the model.</param>
		/// <param name="sourceRolePlayer">The element this reference is being made from.</param>
		/// <param name="relSerializer">The serializer of the relationship element this moniker is the target for.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");

			// The reference text comes from the relationship serializer, so the written form
			// matches what MonikerizeReference accepts on load.
			string reference = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!string.IsNullOrEmpty(reference));
			writer.WriteStartElement(this.MonikerTagName);
			// The attribute name comes from MonikerAttributeName, the same property
			// CreateMonikerInstance reads, so a change to it affects both directions.
			writer.WriteAttributeString(this.MonikerAttributeName, reference);
			writer.WriteEndElement();
		}

		#endregion

		#region Model xml generation

		/// <summary>
		/// Serializes the Model Element to the Xml writer.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter for the model.</param>
		/// <param name="rootElementSettings">The root element settings, if the element is written as the root.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			
			// A namespace is written only when this state is the document root and a target
			// namespace is set. Nested states use the inherited default.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(this.XmlTagName);
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Child elements are skipped after a failure, but the end tag is still written, so the
			// XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the properties defined to be xml attributes of the model element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter for the model.</param>
		/// <remarks>Inheriting serializers can override this to alter property writing behavior.</remarks>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			State elementInstance = element as State;
			Debug.Assert(elementInstance != null, "Expecting an instance of State");
			if (!serializationContext.Result.Failed)
			{
				string value_Name = elementInstance.Name;
				if (!serializationContext.Result.Failed)
				{
					// XmlWriter writes a null Name as an empty attribute value. On load, an empty
					// name is still assigned, unlike a missing attribute, which leaves the
					// default.
					writer.WriteAttributeString("name", value_Name);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				StateKind value_Kind = elementInstance.Kind;
				// GetString may mark the context failed for a value it cannot convert. The check
				// below then omits the attribute.
				string valueString_Kind = SerializationUtilities.GetString<StateKind>(serializationContext, value_Kind);
				if (!serializationContext.Result.Failed)
				{
					writer.WriteAttributeString("kind", valueString_Kind);
				}
			}
		}

		/// <summary>
		/// Writes the elements on a ModelElement to the specified XmlWriter. This includes child model elements and relationships.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The Xml writer.</param>
		/// <remarks>Inheriting serializers can override this to alter the writing behavior.</remarks>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			State elementInstance = element as State;
			Debug.Assert(elementInstance != null, "Expecting an instance of State!");
			if (!serializationContext.Result.Failed)
			{
				// write child elements that were not custom handled
				WriteChildElements(serializationContext, elementInstance, writer);
			}
		}

		/// <summary>
		/// Writes the child elements on a ModelElement to the specified XmlWriter.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element on which to write child elements.</param>
		/// <param name="writer">The writer providing the data.</param>
		private static void WriteChildElements(SerializationContext serializationContext, State element, XmlWriter writer)
		{
			ReadOnlyCollection<Transition> successors = Transition.GetLinksToSuccessors(element);
			// A container element is written only when it has at least one item. On load an absent
			// container is fine, and an empty one is skipped by the IsEmptyElement branch.
			if (!serializationContext.Result.Failed && successors.Count > 0)
			{
				writer.WriteStartElement("successors");
				foreach (Transition item in successors)
				{
					// Items written before a failure stay in the output. The loop just stops
					// adding more, and the container is still closed.
					if (serializationContext.Result.Failed) break;
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(item.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + item.GetDomainClass().Name + "!");
					serializer.Write(serializationContext, item, writer);
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<StateHasEntryActions> entryActions = StateHasEntryActions.GetLinksToEntryActions(element);
			if (!serializationContext.Result.Failed && entryActions.Count > 0)
			{
				writer.WriteStartElement("entryActions");
				Type relationshipType = typeof(StateHasEntryActions);
				foreach (StateHasEntryActions item in entryActions)
				{
					if (serializationContext.Result.Failed) break;
					// This mirrors the read side. A derived relationship type is written in full
					// relationship form so its extra data survives. The exact type is written as
					// the bare action only.
					if (item.GetType() != relationshipType)
					{
						//The external relationship is being serialized, let's serialize it here
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(item.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + item.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, item, writer);
					}
					else
					{
						//The external relationship is already being serialized as a child, just serialize the
						//actor end that is not the parent
						ModelElement actor = item.EntryAction;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(actor.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + actor.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, actor, writer);
					}
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<StateHasExitActions> exitActions = StateHasExitActions.GetLinksToExitActions(element);
			if (!serializationContext.Result.Failed && exitActions.Count > 0)
			{
				writer.WriteStartElement("exitActions");
				Type relationshipType = typeof(StateHasExitActions);
				foreach (StateHasExitActions item in exitActions)
				{
					if (serializationContext.Result.Failed) break;
					// Same rule as for entry actions: a derived type is written in full form, the
					// exact type as the bare action.
					if (item.GetType() != relationshipType)
					{
						//The external relationship is being serialized, let's serialize it here
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(item.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + item.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, item, writer);
					}
					else
					{
						//The external relationship is already being serialized as a child, just serialize the
						//actor end that is not the parent
						ModelElement actor = item.ExitAction;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(actor.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + actor.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, actor, writer);
					}
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Gets the fully qualified name for the element. The default simply uses the MonikerTagName attribute value.
		/// </summary>
		/// <param name="directory">The serializer directory for the store.</param>
		/// <param name="element">The element to serialize.</param>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			State elementInstance = element as State;
			Debug.Assert(elementInstance != null, "Expecting an instance of State!");
			string monikerName = elementInstance.Name;
			string monikerQualifier = null;
			ModelElement parent = elementInstance.StateMachine;
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				monikerQualifier = parentSerializer.CalculateQualifiedName(directory, parent);
			}
			if (!string.IsNullOrEmpty(monikerQualifier))
			{
				// Example: with parent qualifier "/M" (fully qualified) and name "S", the result
				// is "/M/S". With qualifier "M" it is also "/M/S". With no parent or an empty
				// qualifier, it is "/S".
				return (SimpleMonikerResolver.IsFullyQualified(monikerQualifier)) ? string.Format(CultureInfo.CurrentCulture, "{0}/{1}", monikerQualifier, monikerName) : string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", monikerQualifier, monikerName);
			}
			return string.Format(CultureInfo.CurrentCulture, "/{0}", monikerName);
		}

		/// <summary>
		/// Gets the qualifier for the element. Derived classes can override this to
		/// provide fully qualified monikers if necessary.
		/// </summary>
		/// <param name="directory">The serializer directory for the store.</param>
		/// <param name="element">The element to serialize.</param>
		/// <returns>The qualifier to use when serializing this element. A return
		/// value of string.Empty indicates that this element will use the fully qualified
		/// name of its parent.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			State elementInstance = element as State;
			Debug.Assert(elementInstance != null, "Expecting an instance of State!");
			ModelElement parent = elementInstance.StateMachine;
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				// The qualifier is always taken from the parent state machine's serializer, so
				// states never add a qualifier of their own.
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			// A state without a state machine has an empty qualifier, which means it uses its
			// parent's fully qualified name.
			return string.Empty;
		}

		#endregion

		#endregion
	}
}
