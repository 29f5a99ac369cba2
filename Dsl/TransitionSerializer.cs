/*
 * Converts Transition links between the modeling store and XML, in both directions. On load, Read
 * takes the event, condition, action and label attributes, then looks among the child elements for
 * the successor State's moniker, then hands the remaining children to ReadElements. Unknown
 * elements are reported and skipped. TryCreateInstance and TryCreateMonikerInstance compare the
 * current tag with this serializer's own tag names. When the tag does not match, they hand off to
 * a descendant class's serializer, found through lookup tables that are built on first use and
 * cleared by Reset. On save, Write emits the tag, Id, non-empty attributes, the successor moniker
 * and then child elements, in the same order Read expects them.
 */
namespace Company.LanguageSM
{
	/// <summary>
	/// Deserialization behavior for the DomainRelationship Transition.
	/// </summary>
	public class TransitionSerializer : global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Maps the XML tag name of each non-abstract descendant of Transition to its
		/// DomainClassInfo. It stays null until InternalTryCreateInstance meets a tag that is not
		/// this serializer's own. It is then reused until Reset sets it back to null.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the moniker tag name of each descendant of Transition, abstract ones included, to
		/// its DomainClassInfo. It is built on first need by TryCreateMonikerInstance and kept
		/// until Reset.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#region Constructor
		/// <summary>
		/// TransitionSerializer Constructor.
		/// </summary>
		public TransitionSerializer()
		{
		}
		#endregion
		#region Reset
		/// <summary>
		/// Reset this instance of TransitionSerializer.
		/// </summary>
		public override void Reset()
		{
			// Base state is reset first, then both lazy tables are dropped. The next lookup then
			// rebuilds them from the serializer directory of the context in use at that time,
			// instead of reusing tables built for an earlier one.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion		
		/// <summary>
		/// Returns the name of the xml tag for this element.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// InternalTryCreateInstance compares the reader's LocalName against this value,
				// and Write opens the element with it. Reading and writing therefore agree on the
				// same tag.
				return "transition";
			}
		}
		/// <summary>
		/// Returns the name of the xml tag for the moniker.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The tag of the reference element that WriteMoniker writes.
				// TryCreateMonikerInstance matches it when a Transition is referenced rather than
				// defined inline.
				return "transitionMoniker";
			}
		}
		/// <summary>
		/// Returns the name of the xml attribute for the moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The moniker attribute holds the link's Id in Guid text form.
				// CreateMonikerInstance parses it, and WriteMoniker fills it from
				// CalculateQualifiedName.
				return "Id";
			}
		}
		#region Deserialization
		#region Read
		/// <summary>
		/// Deserialize the xml into a ModelElement.
		/// </summary>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Each argument is checked twice. Debug builds stop at the assertion, and release
			// builds throw ArgumentNullException with the parameter name.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			// Read the properties of the ModelElement from the attributes in the xml.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// A failure while reading attributes skips all child processing. The Skip at the end
			// of the method still runs, so the reader always moves past this element.
			if(!serializationContext.Result.Failed)
			{
				// Check if the node has any child. If true, start processing child nodes.
				if(!reader.IsEmptyElement)
				{
					// Move over to the first child node.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					// The helper gets the first children before the role player search starts.
					// ReadTargetRolePlayer then begins at whatever element the reader is left on.
					LanguageSMSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Read the child relationships and embedded elements that do not require any handling.
					this.ReadTargetRolePlayer(serializationContext, element, reader);
					// Read the child nodes.
					while(!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
					{
						// ReadElements consumes the children it knows. If the reader still rests
						// on an element afterwards, that element is unexpected. The loop ends on
						// failure, at end of input, or on a non-element node such as the closing
						// tag.
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
						{
							// The unknown element is reported and then skipped, without a break,
							// so later siblings are still examined rather than abandoning the rest
							// of the link.
							LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skip over this element since we do not know how to handle it.
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
							// No "break" so that we can skip over unknown elements in while loop.
						}
					}
				}
				else
				{
					// A self-closing transition element has no children, so it cannot carry the
					// successor moniker. It is reported as a dangling relationship instead.
					LanguageSMSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Transition");
				}
			}
			// Move to next node.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Read the target role player from the xml.
		/// </summary>
		protected virtual void ReadTargetRolePlayer(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Must be called with the reader on the first child element. Read sets this up with
			// SkipToFirstChild and the extensions call.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			// Stays null unless some child element is accepted as a State moniker. The check after
			// the loop depends on this.
			global::Microsoft.VisualStudio.Modeling.Moniker targetMoniker = null;
			// Get the serializer for the target role.
			global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(State.DomainClassId);
			global::System.Diagnostics.Debug.Assert(targetSerializer != null, "Cannot find serializer for State!");
			// Siblings are scanned in order until one is accepted as a moniker. Elements ahead of
			// it are reported and skipped here, so they never reach ReadElements; Write places the
			// moniker before other children for this reason.
			while(!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
				// Iterate over all candidate monikers for this role player's type. If we find one that matches, use it.
				targetMoniker = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, ((global::Company.LanguageSM.Transition)element).Predecessor, global::Company.LanguageSM.Transition.DomainClassId, element.Partition);
				// The State serializer receives the link's Predecessor as source role player and
				// Transition's DomainClassId. A null result means the current element is not one
				// of that serializer's moniker tags.
				if (targetMoniker != null)
				{
					// The moniker is stored against the Successor role, whose placeholder
					// CreateInstance set up. The moniker element is then skipped and the scan
					// stops, so only the first matching moniker is used.
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayerMoniker(element as global::Microsoft.VisualStudio.Modeling.ElementLink, global::Company.LanguageSM.Transition.SuccessorDomainRoleId, targetMoniker);
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					break;
				}
				else
				{
					LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					// Skip over this element since we do not know how to handle it.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}
			// Covers every way the loop can end without a match: no moniker element, a failed
			// context, end of input, or a non-element node. In each case the link is reported as
			// dangling.
			if (targetMoniker == null)
			{
				LanguageSMSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Transition");
			}
		}
		/// <summary>
		/// Read the properties of the ModelElement from the attributes in the xml.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Base attributes are read first. Each of the four string properties then sits in its
			// own block guarded by Result.Failed, so one failure stops all later attributes from
			// being applied.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			global::Company.LanguageSM.Transition instanceOfTransition = element as global::Company.LanguageSM.Transition;
			global::System.Diagnostics.Debug.Assert(instanceOfTransition != null, "Expecting an instance of Transition");
			if (!serializationContext.Result.Failed)
			{
				// A null result leaves Event as it was on the new element. The attribute is
				// optional because WritePropertiesAsAttributes omits empty values.
				string event_AttributeValue = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "event");
				if (event_AttributeValue != null)
				{
					string event_AttributeValue_PropertyValue;
					// The raw text is converted to the property type through
					// SerializationUtilities. If that fails, IgnoredPropertyValue is reported with
					// the original text, and the property keeps its previous value.
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(serializationContext, event_AttributeValue, out event_AttributeValue_PropertyValue))
					{
						instanceOfTransition.Event = event_AttributeValue_PropertyValue;
					}
					else
					{
						LanguageSMSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "event", typeof(global::System.String), event_AttributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// The same read, convert and report steps as for event, applied to the condition
				// attribute and the Condition property.
				string condition_AttributeValue = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "condition");
				if (condition_AttributeValue != null)
				{
					string condition_AttributeValue_PropertyValue;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(serializationContext, condition_AttributeValue, out condition_AttributeValue_PropertyValue))
					{
						instanceOfTransition.Condition = condition_AttributeValue_PropertyValue;
					}
					else
					{
						LanguageSMSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "condition", typeof(global::System.String), condition_AttributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// The same pattern for the action attribute. A missing attribute leaves Action
				// unchanged.
				string action_AttributeValue = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "action");
				if (action_AttributeValue != null)
				{
					string action_AttributeValue_PropertyValue;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(serializationContext, action_AttributeValue, out action_AttributeValue_PropertyValue))
					{
						instanceOfTransition.Action = action_AttributeValue_PropertyValue;
					}
					else
					{
						LanguageSMSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "action", typeof(global::System.String), action_AttributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// The same pattern for the label attribute, feeding the Label property.
				string label_AttributeValue = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "label");
				if (label_AttributeValue != null)
				{
					string label_AttributeValue_PropertyValue;
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(serializationContext, label_AttributeValue, out label_AttributeValue_PropertyValue))
					{
						instanceOfTransition.Label = label_AttributeValue_PropertyValue;
					}
					else
					{
						LanguageSMSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "label", typeof(global::System.String), label_AttributeValue);
					}
				}
			}
		}
		/// <summary>
		/// Read the child nodes and process the known embedded elements and relationships.
		/// </summary>
		protected override void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Adds no element handling beyond the base class. Read treats any element still left
			// after this call as unexpected.
			base.ReadElements(serializationContext, element, reader);
		}
		#endregion
		#region TryCreateInstance
		/// <summary>
		/// Will try to create a ModelElement if this serializer represents a ModelElement.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Passing false lets this serializer's own tag match as well as tags of descendant
			// classes.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			// Null arguments are rejected above. A null result from here only means the current
			// node could not be turned into a Transition or descendant.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		/// <summary>
		/// Will try to create an ElementLink if this serializer represents an ElementLink.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			// Passing true limits matching to descendant tags. The `as` cast gives null if the
			// created element is not an ElementLink.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as global::Microsoft.VisualStudio.Modeling.ElementLink;
		}
		/// <summary>
		/// Tries to create an instance from the xml.
		/// </summary>
		private global::Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			// Stays null when the context has failed, at end of input, on a non-element node, or
			// on an unknown tag.
			global::Microsoft.VisualStudio.Modeling.ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF)
			{
				if(reader.NodeType == global::System.Xml.XmlNodeType.Element)
				{
					string localName = reader.LocalName;
					// With derivedTypesOnly false, a LocalName equal to "transition" creates a
					// Transition directly. Any other name, or any name when derivedTypesOnly is
					// true, falls through to the descendant table.
					if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
					{
						element = this.CreateInstance(serializationContext, reader, partition);
					}
					else
					{
						// The table is built once, on the first mismatched tag, and reused for
						// later calls until Reset clears it.
						if (derivedClasses == null) this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						global::System.Diagnostics.Debug.Assert(derivedClasses != null);
						global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
						// A tag that belongs to no registered descendant leaves element null. The
						// derivedClass null check also covers a null value in the table.
						if (derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
						{
							// The descendant's own serializer creates the instance, so that
							// serializer's CreateInstance decides the concrete type and role
							// setup.
							global::Company.LanguageSM.TransitionSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::Company.LanguageSM.TransitionSerializer;
							global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
							element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Create an instance of the ModelElement corresponding to this serializer.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// GetAttribute returns null when the attribute is absent. The text is kept in tmpId so
			// that error reports show it as written.
			string tmpId = reader.GetAttribute("Id");
			try
			{
				global::System.Guid id;
				// A missing or empty Id does not stop loading. A new Guid is generated, MissingId
				// is reported with it, and the link is still created.
				if (string.IsNullOrEmpty(tmpId))
				{
					id = global::System.Guid.NewGuid();
					LanguageSMSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Malformed text makes the Guid constructor throw FormatException, which the
					// catch blocks below handle. For example, "abc" ends in InvalidPropertyValue
					// and a null return.
					id = new global::System.Guid(tmpId);
				}
				// No need to store the result in a local variable. The returned object is stored in a master data structure.
				// Create the RoleAssignments for the newly created object.
				return new global::Company.LanguageSM.Transition(partition,
					new global::Microsoft.VisualStudio.Modeling.RoleAssignment[]
					{
						global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::Company.LanguageSM.Transition.PredecessorDomainRoleId),
						global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::Company.LanguageSM.Transition.SuccessorDomainRoleId)
					},
					new global::Microsoft.VisualStudio.Modeling.PropertyAssignment[]
					{
						new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id),
					});
			}
			catch (global::System.ArgumentNullException)
			{
				// All three catch blocks report the same InvalidPropertyValue with the original Id
				// text. Control then falls through to the null return, so no link is created for
				// that element.
				global::Company.LanguageSM.LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), tmpId);
			}
			catch (global::System.FormatException)
			{
				global::Company.LanguageSM.LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), tmpId);
			}
			catch (global::System.OverflowException)
			{
				global::Company.LanguageSM.LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), tmpId);
			}
			// Reached only after a parse failure. The successful path returns the new Transition,
			// whose two roles start as placeholders; ReadTargetRolePlayer later fills the
			// Successor from its moniker.
			return null;
		}
		/// <summary>
		/// Keys each descendant's serializer XmlTagName to its DomainClassInfo. A descendant is
		/// skipped if its implementation class is abstract, if it has no serializer, or if its tag
		/// name is null or empty.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(derivedClasses == null);
			// The culture-sensitive comparer matches the CurrentCulture comparison that
			// InternalTryCreateInstance uses for its own tag.
			derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::Company.LanguageSM.Transition.DomainClassId);
			global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			// AllDescendants is checked for null. With no descendants the table stays empty, and
			// every mismatched tag then yields no element.
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDerivedClasses)
				{
					global::System.Type implementationClass = derivedClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so they get no tag entry for
					// element creation.
					if (!implementationClass.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string xmlTagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Duplicate tags are only asserted against. In release builds,
								// Dictionary.Add throws ArgumentException on a second class with
								// the same tag.
								global::System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion
		#region TryCreateMoniker/CreateMoniker
		/// <summary>
		/// Try to create a moniker from the xml.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Uses the same two-way dispatch as InternalTryCreateInstance, but on moniker tag
			// names. It has no flag to exclude this serializer's own tag.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			global::Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF)
			{
				if(reader.NodeType == global::System.Xml.XmlNodeType.Element)
				{
					string localName = reader.LocalName;
					// A LocalName of "transitionMoniker" is handled by this serializer directly.
					// Any other name is looked up among the descendants' moniker tags.
					if (string.Compare(localName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
					{
						moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
					else
					{
						// The moniker table is built independently of derivedClasses, on the first
						// mismatched moniker tag, and kept until Reset.
						if (derivedClassMonikers == null) this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
						global::System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
						global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
						if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
						{
							global::Company.LanguageSM.TransitionSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::Company.LanguageSM.TransitionSerializer;
							global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
							// The descendant serializer builds the moniker, so its own moniker
							// attribute and domain class id are used.
							moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			// Null tells the caller the element was not a Transition moniker. ReadTargetRolePlayer
			// in a State context relies on such null results to keep scanning.
			return moniker;
		}
		/// <summary>
		/// Always creates a moniker from the xml.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The attribute is read through the helper with sourceRolePlayer as the element
			// argument, not the link itself.
			string attrValue = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A null or empty Id is reported as MissingMoniker. Control then reaches the null
			// return without creating a moniker.
			if(string.IsNullOrEmpty(attrValue))
			{
				LanguageSMSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
			}
			else
			{
				// Convert type of moniker attribute from string to Guid.
				try
				{
					// Null and empty values are excluded above, so only FormatException and
					// OverflowException are expected from this constructor.
					global::System.Guid monikerValue = new global::System.Guid(attrValue);
					// Re-formatting in "D" form (hyphenated, lowercase) makes different accepted
					// spellings of the same Guid, such as braced and plain forms, produce
					// identical key text.
					attrValue = monikerValue.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
					// The key combines the normalized Id text, the relationship id passed in, and
					// Transition's DomainClassId, all within the partition's store.
					global::Microsoft.VisualStudio.Modeling.Moniker moniker = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(attrValue, relDomainClassId, global::Company.LanguageSM.Transition.DomainClassId, partition.Store), partition.Store);
					// The location and, when the reader supports IXmlLineInfo, the line and column
					// are stored so the moniker can point back to its place in the file. Otherwise
					// Line and Column keep their defaults.
					moniker.Location = serializationContext.Location;
					global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
					if(lineInfo != null)
					{
						moniker.Line = lineInfo.LineNumber;
						moniker.Column = lineInfo.LinePosition;
					}
					return moniker;
				}
				catch (global::System.FormatException)
				{
					// Both catch blocks report the original attribute text, because attrValue is
					// only overwritten after a successful parse. Control then reaches the null
					// return.
					LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), attrValue);
				}
				catch (global::System.OverflowException)
				{
					LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), attrValue);
				}
			}
			return null;
		}
		/// <summary>
		/// Built like ConstructDerivedClassesLookupTable, except that abstract descendants are
		/// kept. Any descendant with a serializer and a non-empty moniker tag gets an entry.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::Company.LanguageSM.Transition.DomainClassId);
			global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDerivedClasses)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string monikerTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// Duplicate moniker tags are asserted only. Dictionary.Add throws
							// ArgumentException in release builds if two descendants share one.
							global::System.Diagnostics.Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion
		#endregion
		#region Serialization
		#region WriteMoniker
		/// <summary>
		/// Write the xml form of an existing moniker.
		/// </summary>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new global::System.ArgumentNullException("writer");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new global::System.ArgumentNullException("relSerializer");
			// The qualified name is the link's Id in "D" form, from CalculateQualifiedName. The
			// assertion expects it to be non-empty.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
			global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			writer.WriteStartElement(this.MonikerTagName);
			// Written under MonikerAttributeName "Id", the same attribute CreateMonikerInstance
			// reads, so a written reference loads back to the same Guid.
			LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
		#endregion
		#region Write Method
		/// <summary>
		/// Serialize this element and all embedded elements in property-element form.
		/// </summary>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new global::System.ArgumentNullException("writer");
			// Check if we need to write a custom schemaTargetNamespace.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// When a schema target namespace is given, the element is opened in that
				// namespace, and the domain model namespaces are declared on it.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				// Without settings or a namespace, the element is opened without a namespace.
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null) writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written in "D" form, in line with SerializesId returning true.
			// CreateInstance reads this attribute back to restore the same Guid.
			writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when rootElementSettings is supplied and nothing has
			// failed so far.
			if(rootElementSettings != null && !serializationContext.Result.Failed)
			{
				LanguageSMSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the element and relationship target role players that do not require any special handling.
			global::Company.LanguageSM.Transition instanceOfTransition = element as global::Company.LanguageSM.Transition;
			global::System.Diagnostics.Debug.Assert(instanceOfTransition != null,  "Expecting an instance of Transition!");
			// The Successor State is written as a moniker through its own serializer, with
			// Predecessor as source. Coming right after the attributes and extensions, it is the
			// first child ReadTargetRolePlayer sees on load.
			global::Microsoft.VisualStudio.Modeling.ModelElement state = instanceOfTransition.Successor;
			global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer successorSerializer = serializationContext.Directory.GetSerializer(state.GetDomainClass().Id);
			global::System.Diagnostics.Debug.Assert(successorSerializer != null, "Cannot find serializer for " + state.GetDomainClass().Name + "!");
			successorSerializer.WriteMoniker(serializationContext, state, writer, instanceOfTransition.Predecessor, this);
			// Serialize the known embedded elements and relationships.
			if (!serializationContext.Result.Failed)
			{
				// Other child elements come after the moniker, matching the order in which Read
				// processes them.
				this.WriteElements(serializationContext, element, writer);
			}
			// Closes the element in either namespace form opened above.
			writer.WriteEndElement();
		}
		#endregion
		#region WritePropertiesAsAttributes
		/// <summary>
		/// Write non derived or non serialized properties out as attributes.
		/// </summary>
		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Base attributes are written first. Each of the four properties is then written only
			// when non-empty, so null and "" both leave the attribute out. On load, the property
			// then keeps whatever value the new element already had.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			global::Company.LanguageSM.Transition instanceOfTransition = element as global::Company.LanguageSM.Transition;
			global::System.Diagnostics.Debug.Assert(instanceOfTransition != null, "Expecting an instance of Transition");
			if (!serializationContext.Result.Failed)
			{
				string value = instanceOfTransition.Event;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(value)) LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, instanceOfTransition, writer, "event", value);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = instanceOfTransition.Condition;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(value)) LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, instanceOfTransition, writer, "condition", value);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = instanceOfTransition.Action;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(value)) LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, instanceOfTransition, writer, "action", value);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = instanceOfTransition.Label;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(value)) LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, instanceOfTransition, writer, "label", value);
				}
			}
		}
		#endregion
		#region WriteElements
		/// <summary>
		/// Serialize any embedded elements and relationships.
		/// </summary>
		protected override void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Adds nothing to the base class output. Together with ReadElements it keeps the child
			// element handling symmetric.
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion
		#region CalculateQualifiedName
		/// <summary>
		/// Calculate the qualified name of an element that can be used as a suffix for a moniker string.
		/// </summary>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			// The `as` cast is only asserted. A non-Transition element reaches the Id access as
			// null.
			global::Company.LanguageSM.Transition instanceOfTransition = element as global::Company.LanguageSM.Transition;
			global::System.Diagnostics.Debug.Assert(instanceOfTransition != null,  "Expecting an instance of Transition!");
			// The qualified name has no path prefix, just the Id in "D" form. This matches the
			// normalized text that CreateMonikerInstance puts into its key.
			return instanceOfTransition.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		}
		#endregion
		#region GetMonikerQualifier
		/// <summary>
		/// Gets the fully qualified name of the source element that can be used as the moniker qualifier for the
		/// monikers for any outgoing links.
		/// </summary>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			// Transitions add no qualifier. If a target serializer also returns empty,
			// SerializeReference returns the full qualified name unchanged.
			return string.Empty;
		}
		#endregion
		#region MonikerizeReference
		/// <summary>
		/// Get the Moniker from the serialized MonikerKey.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Moniker MonikerizeReference(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::System.Guid domainClassId, string monikerString, global::Microsoft.VisualStudio.Modeling.Store store)
		{
			// Both sourceElement and the link's source are expected to be State instances. Release
			// builds check only for null.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(sourceElement != null);
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			global::System.Diagnostics.Debug.Assert(sourceElement is global::Company.LanguageSM.State,  "Expecting an instance of State!");
			global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString)) throw new global::System.ArgumentNullException("monikerString");
			global::System.Diagnostics.Debug.Assert(store != null);
			if (store == null) throw new global::System.ArgumentNullException("store");
			// Create the actual moniker key corresponding to this moniker suffix.
			global::Microsoft.VisualStudio.Modeling.MonikerKey monikerKey = null;
			// Fully qualified strings become the key text as they are. Anything else gets the
			// source's qualifier and a slash in front: qualifier "Q" with "S" gives "Q/S", and an
			// empty qualifier gives "/S".
			if (global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				// Transition's DomainClassId is passed as the relationship id, and the
				// domainClassId argument identifies the referenced element's class.
				monikerKey = new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerString, global::Company.LanguageSM.Transition.DomainClassId, domainClassId, store);
			}
			else
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				monikerKey = new global::Microsoft.VisualStudio.Modeling.MonikerKey(string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), global::Company.LanguageSM.Transition.DomainClassId, domainClassId, store);
			}
			return new global::Microsoft.VisualStudio.Modeling.Moniker(monikerKey, store);
		}
		#endregion
		#region SerializeReference
		/// <summary>
		/// Moniker and serialize a reference to another element.
		/// </summary>
		public override string SerializeReference(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ModelElement targetElement)
		{
			// Returns the target's qualified name, shortened to the part after its qualifier when
			// source and target share the same non-empty qualifier.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(sourceElement != null);
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			global::System.Diagnostics.Debug.Assert(sourceElement is global::Company.LanguageSM.State,  "Expecting an instance of State!");
			global::System.Diagnostics.Debug.Assert(targetElement != null);
			if (targetElement == null) throw new global::System.ArgumentNullException("targetElement");
			global::System.Diagnostics.Debug.Assert(targetElement is global::Company.LanguageSM.State,  "Expecting an instance of State!");
			global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetElementSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			global::System.Diagnostics.Debug.Assert(targetElementSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string targetQualifiedName = targetElementSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string monikerSuffixQualifier = targetElementSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// An empty target qualifier skips shortening entirely, and the full qualified name is
			// returned.
			if (!string.IsNullOrEmpty(monikerSuffixQualifier))
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceElementSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(sourceElementSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceQualifier = sourceElementSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Shortening applies only when both qualifiers match under a CurrentCulture
				// comparison. Otherwise the target is written with its full name.
				if (string.Compare(monikerSuffixQualifier, sourceQualifier, global::System.StringComparison.CurrentCulture) == 0)
				{
					// Substring relies on the qualified name starting with the qualifier plus "/".
					// For example, qualifier "A" and name "A/B" give the suffix "B".
					global::System.Diagnostics.Debug.Assert(targetQualifiedName.StartsWith(monikerSuffixQualifier + "/", global::System.StringComparison.CurrentCulture));
					string suffix = targetQualifiedName.Substring(monikerSuffixQualifier.Length + 1);
					// The suffix replaces the full name only if it does not itself count as fully
					// qualified to SimpleMonikerResolver. This keeps it resolvable through
					// MonikerizeReference's prefixing.
					if (!global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(suffix)) targetQualifiedName = suffix;
				}
			}
			return targetQualifiedName;
		}
		#endregion
		/// <summary>
		/// Returns true if this member element actually serializes its Id.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// Write always emits the Id attribute, and CreateInstance reads it back, so a link
				// keeps its Guid across a save and load.
				return true;
			}
		}
		/// <summary>
		/// Returns true if this element will be always be referenced using its qualified name.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// References to a Transition are always written with the qualified name that
				// CalculateQualifiedName produces, its Id in "D" form.
				return true;
			}
		}
		#endregion
	}
}
