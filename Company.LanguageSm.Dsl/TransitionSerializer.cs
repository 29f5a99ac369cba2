using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace Company.LanguageSm
{
	#region TransitionSerializer
	/// <summary>
	/// Serializer Transition in DomainModel DomainModel1
	/// </summary>
	public class TransitionSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor
		/// <summary>
		/// TransitionSerializer Constructor
		/// </summary>
		public TransitionSerializer()
		{
		}
		#endregion	//Constructor

		#region Public Properties
		/// <summary>
		/// Xml tag name
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "transition"; }
		}

		/// <summary>
		/// Provides the Xml Tag Name for a moniker if the serializer supports monikers as attributes.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Provides the Xml attribute name for a moniker if the serializer supports monikers as attributes.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		#endregion	//Public Properties

		#region Deserialize
		/// <summary>
		/// Read the component from XML and populate with data or add to store as properties specify.
		/// Assume reader is positioned on the Xml Tag with which this serializer is associated.
		///
		/// </summary>
		/// <param name="serializationContext">Serialization context that provides error context and directory resolution.</param>
		/// <param name="element">ModelElement * to use.  If existing model root, then read data into this element, otherwise instantiate a new element(s).</param>
		/// <param name="reader">Xml Reader to read data.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Attributes are read first, while the reader is still on the start tag; once it moves
			// to a child they are no longer available through GetAttribute.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					// The target reference must be the first child content; it is read before any
					// other child elements, and Write emits it in the same position, so the two
					// orders must stay in step.
					ReadTargetRolePlayer(serializationContext, element, reader);

					// Loop ends on failure, end of input, or a non-element node such as the
					// closing tag; each pass gives ReadElements a chance, then skips one
					// unrecognised element so the loop always advances.
					while (!serializationContext.Result.Failed &&
						   !reader.EOF &&
						   reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed &&
							!reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							// ReadElements is empty here, so every extra child element after the
							// target reference is reported as unexpected and skipped.
							LanguageSmSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty transition element carries no target reference, so the relationship
					// has no successor; this is reported instead of thrown.
					LanguageSmSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Transition");
				}
			}
			// Runs on every path, including after failure, so the reader always leaves this
			// element and the caller does not re-read it.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read the TargetRolePlayer element from XML and add the corresponding ModelElement.
		/// </summary>
		/// <remarks>
		/// Target roles
		/// SourceRolePlayer: Transition.Predecessor
		/// TargetRolePlayer: Transition.Successor
		/// </remarks>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Moniker moniker = null;
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(State.DomainClassId);
			Debug.Assert(serializer != null, "Cannot find serializer for State!");
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The Predecessor (already set as source role player) is passed so a relative
				// moniker to the successor state can be qualified against the source state's path.
				moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, ((Transition)element).Predecessor, Transition.DomainClassId, element.Partition);
				if (moniker != null)
				{
					// Only a moniker is recorded here, not the State itself; the link's Successor
					// end is resolved later, after all states in the file have been read, so
					// forward references to states written further down still work.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, Transition.SuccessorDomainRoleId, moniker);
					// Skip past the moniker element before leaving the loop, so the caller's loop
					// starts on the next sibling rather than on the reference just consumed.
					SerializationUtilities.Skip(reader);
					break;
				}
				// Any element ahead of a recognisable State reference is reported and skipped; the
				// search continues until a moniker is found, the content ends, or the context
				// fails.
				LanguageSmSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			// Null here means no State reference was found among the children, so the link would
			// have no target; this is reported rather than thrown, leaving the decision to the
			// serialization result.
			if (moniker == null)
			{
				LanguageSmSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Transition");
			}
		}

		/// <summary>
		/// Read domain properties from XML from an XmlAttribute.
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Transition instanceOfTransition = element as Transition;
			Debug.Assert(instanceOfTransition != null, "Expecting an instance of Transition");
			if (!serializationContext.Result.Failed)
			{
				// A missing attribute returns null and leaves the property at its current value;
				// Write omits empty values, so an empty string and absence load the same way.
				string stringValue = reader.GetAttribute("event");
				if (stringValue != null)
				{
					string valueOfEvent;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(stringValue), out valueOfEvent))
					{
						instanceOfTransition.Event = valueOfEvent;
					}
					else
					{
						// A value that cannot be converted is reported and ignored; the property
						// keeps its previous value and the remaining attributes are still read.
						LanguageSmSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "event", typeof(string), stringValue);
					}
				}
			}
			// Each attribute block checks the result again so that a failure recorded while
			// handling an earlier attribute stops further assignments.
			if (!serializationContext.Result.Failed)
			{
				string stringValue = reader.GetAttribute("condition");
				if (stringValue != null)
				{
					string valueOfCondition;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(stringValue), out valueOfCondition))
					{
						instanceOfTransition.Condition = valueOfCondition;
					}
					else
					{
						LanguageSmSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "condition", typeof(string), stringValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string stringValue = reader.GetAttribute("action");
				if (stringValue != null)
				{
					string valueOfAction;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(stringValue), out valueOfAction))
					{
						instanceOfTransition.Action = valueOfAction;
					}
					else
					{
						LanguageSmSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "action", typeof(string), stringValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string stringValue = reader.GetAttribute("label");
				if (stringValue != null)
				{
					string valueOfLabel;
					if (SerializationUtilities.TryGetValue<string>(SerializationUtilities.UnescapeXmlString(stringValue), out valueOfLabel))
					{
						instanceOfTransition.Label = valueOfLabel;
					}
					else
					{
						LanguageSmSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "label", typeof(string), stringValue);
					}
				}
			}
		}

		/// <summary>
		/// Read domain properties from XML from child elements or attributes.
		/// This method is called repeatedly until the reader has reached the closing Xml tag
		/// for this element.
		/// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Create a Transition instance or one of its derived types.
		/// <para>Don't manipulate the reader (e.g. don't call a Read/Skip method on the reader, and don't rely on the reader's location inside this method).</para>
		/// </summary>
		/// <param name="serializationContext">Dictionary of all domain serializers.</param>
		/// <param name="reader">Instance of an XmlReader to use for reading an Xml fragment describing the element.</param>
		/// <param name="partition">Partition to use for creating the element.</param>
		/// <returns>A Transition, or null if this serializer could not deduce the type of the element from the XML.  The
		/// return value only needs to be the shell of Transition, as the caller will populate the properties and role 
		/// links from a subsequent method.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Used by deserializers of other DomainRoles, whose RolePlayers might be instances of child Classes of Transition.
		/// <para>Don't manipulate the reader (e.g. don't call a Read/Skip method on the reader, and don't rely on the reader's location inside this method).</para>
		/// </summary>
		/// <param name="serializationContext">Dictionary of all domain serializers.</param>
		/// <param name="reader">Instance of an XmlReader to use for reading an Xml fragment describing the element.</param>
		/// <param name="partition">Partition to use for creating the element.</param>
		/// <returns>A Transition, or null if this serializer could not deduce the type of the element from the XML.  The
		/// return value only needs to be the shell of Transition, as the caller will populate the properties and role 
		/// links from a subsequent method.</returns>
		/// <remarks>
		/// This method will only create instances of classes derived from Transition, but not Transition itself.
		/// Callers should expect a null return value if element represents an instance of Transition.
		/// </remarks>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement newElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// With derivedTypesOnly set, a "transition" tag falls through to the derived
				// lookup, which holds only derived types, so null is returned for a plain
				// Transition.
				if (!derivedTypesOnly &&
					string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The derived-class table is built lazily on first use and then cached for the
					// lifetime of this serializer instance.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedClass = null;
					if (derivedClasses.TryGetValue(elementName, out derivedClass) && derivedClass != null)
					{
						TransitionSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as TransitionSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						// The derived class's own serializer creates the instance, so a subclass
						// gets its own type and role placeholders.
						newElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}

		/// <summary>
		/// Create an instance of a Transition in partition
		/// </summary>
		/// <returns>New instance of a Transition.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Partition p = partition;
			// Both roles start as placeholders; the predecessor is supplied by the caller and the
			// successor is resolved from the moniker read in ReadTargetRolePlayer.
			RoleAssignment[] emptyRoleAssignments =
			   new RoleAssignment[] { 
				// Placeholder for the role played by Predecessor.
				RoleAssignment.CreatePlaceholderRoleAssignment(Transition.PredecessorDomainRoleId),
				// Placeholder for the role played by Successor.
				RoleAssignment.CreatePlaceholderRoleAssignment(Transition.SuccessorDomainRoleId),
			};
			return new Transition(p, emptyRoleAssignments);
		}

		private Dictionary<string, DomainClassInfo> derivedClasses;

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// Tag names are compared culture-sensitively, matching the comparison used in
			// InternalTryCreateInstance.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Transition.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo info in allDescendants)
				{
					Type type = info.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from XML.
					if (!type.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							// Descendants without a tag name cannot be matched by element name, so
							// they are not entered; two descendants with the same tag would make
							// Add throw.
							if (!string.IsNullOrEmpty(tagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, info);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Create an instance of a Moniker based upon the Xml element.
		/// </summary>
		/// <param name="serializationContext">,.</param>
		/// <param name="reader">,.</param>
		/// <param name="sourceRolePlayer">,.</param>
		/// <param name="relDomainClassId">,.</param>
		/// <param name="partition">,.</param>
		/// <returns>A Moniker.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, 
		ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker newMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// MonikerTagName is empty for this class, so an element name only matches here if
				// it is empty; normally lookup goes to derived classes.
				if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					newMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built lazily on first use and kept for later calls, like the derived-class
					// table.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(elementName, out derivedClass) && derivedClass != null)
					{
						TransitionSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as TransitionSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						newMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return newMoniker;
		}

		/// <summary>
		/// Create an instance of a Moniker based upon the Xml element.
		/// </summary>
		/// <param name="serializationContext">,.</param>
		/// <param name="reader">,.</param>
		/// <param name="sourceRolePlayer">,.</param>
		/// <param name="relDomainClassId">,.</param>
		/// <param name="partition">,.</param>
		/// <returns>A Moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader,
		    ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Transitions are not referenced through monikers, so this is reached only if a
			// derived serializer with a moniker tag name does not override it.
			throw new System.NotSupportedException();
		}

		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Transition.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo info in allDescendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, info);
						}
					}
				}
			}
		}
		#endregion	//Deserialize

		#region Serialize
		/// <summary>
		/// Write the component to XML.
		/// Assume XmlWriter is positioned on the element to write, and 
		/// leave it positioned after element written.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">Domain Relationship instance to serialize.</param>
		/// <param name="writer">XmlWriter with proper location for writing.</param>
		/// <param name="relSerializer">Serializer associated with the element.  This may be a derived serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Transitions cannot be written as references to themselves; the request is reported
			// through the context instead of writing anything.
			LanguageSmSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Transition");
		}

		/// <summary>
		/// Write the component to XML.
		/// Assume XmlWriter is positioned on the element to write, and 
		/// leave it positioned after element written.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">Domain Relationship instance to serialize.</param>
		/// <param name="writer">XmlWriter with proper location for writing.</param>      
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
			else
				writer.WriteStartElement(this.XmlTagName);

			// The version is written with all four parts, for example 1.0.0.0.
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Attributes must be written before any child content, since XmlWriter cannot add
			// attributes to an element once content follows.
			WritePropertiesAsAttributes(serializationContext, element, writer);

			Transition instance = element as Transition;
			Debug.Assert(instance != null, "Expecting an instance of Transition!");
			ModelElement role2 = instance.Successor;
			// The successor's serializer writes the reference, so the tag and moniker form follow
			// the target state's class; the predecessor is passed so the reference can be made
			// relative to it.
			DomainClassXmlSerializer successorSerializer = serializationContext.Directory.GetSerializer(role2.GetDomainClass().Id);
			Debug.Assert(successorSerializer != null, "Cannot find serializer for " + role2.GetDomainClass().Name + "!");
			successorSerializer.WriteMoniker(serializationContext, role2, writer, (ModelElement)(instance.Predecessor), this);
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			// The end tag is written even after a failure so the writer's element nesting stays
			// balanced.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write domain properties to XML as attributes.  Can throw XmlException on bad values.
		/// It is not the responsibility of this method to write the root Xml tag.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element which contains the properties to serialize.</param>
		/// <param name="writer">XmlWriter in proper position ready to write an Xml attribute.</param>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Transition instance = element as Transition;
			Debug.Assert(instance != null, "Expecting an instance of Transition");
			if (!serializationContext.Result.Failed)
			{
				string valueOfProperty = instance.Event;
				if (!serializationContext.Result.Failed)
				{
					// Null and empty values are left out entirely, which is why Read leaves the
					// property unchanged when the attribute is absent.
					if (!string.IsNullOrEmpty(valueOfProperty))
						writer.WriteAttributeString("event", valueOfProperty);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string valueOfProperty = instance.Condition;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(valueOfProperty))
						writer.WriteAttributeString("condition", valueOfProperty);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string valueOfProperty = instance.Action;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(valueOfProperty))
						writer.WriteAttributeString("action", valueOfProperty);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string valueOfProperty = instance.Label;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(valueOfProperty))
						writer.WriteAttributeString("label", valueOfProperty);
				}
			}
		}

		/// <summary>
		/// Write domain properties to XML from child elements or attributes.
		/// This method is called after writing the Xml start tag, and
		/// before the end tag.  Assume the writer is positioned directly after
		/// the Xml start tag for this instance.
		/// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		#endregion	//Serialize

		#region FixUp
		/// <summary>
		/// Calculates the predecessor element moniker.
		/// Returns an empty string if any of the following conditions are met:
		/// 1) directory is null
		/// 2) element is null
		/// 3) predecessor role player is null
		/// 4) directory doesn't contain a serializer for the predecessor role player's domain class.
		/// </summary>
		/// <param name="directory">DomainSerializersById</param>
		/// <param name="element">Element</param>
		/// <returns>XmlDerivations value</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Transition instance = element as Transition;
			Debug.Assert(instance != null, "Expecting an instance of Transition!");

			ModelElement sourceElement = instance.Predecessor;
			if (sourceElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				// The transition's qualified name is its source state's name, so transitions are
				// located beneath their predecessor.
				return serializer.CalculateQualifiedName(directory, sourceElement);			}
			// An unset predecessor gives an empty string instead of an error.
			return string.Empty;
		}

		/// <summary>
		/// This method provides the moniker qualifier for an element.
		/// This is always based on the container of an element,
		/// not on containment relationship domain roles.
		/// </summary>
		/// <param name="directory">DomainSerializersById</param>
		/// <param name="element">Element</param>
		/// <returns>XmlDerivations value</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Transition instance = element as Transition;
			Debug.Assert(instance != null, "Expecting an instance of Transition!");

			ModelElement sourceElement = instance.Predecessor;
			if (sourceElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				// The qualifier is taken from the source state, since a transition has no
				// container of its own.
				return serializer.GetMonikerQualifier(directory, sourceElement);			}
			return string.Empty;
		}

		/// <summary>
		/// Needed by relationships with EmbeddingTargetDomainRole.RootDomainClass. Given a moniker string and DomainClassId,
		/// create a Moniker for the relationship that points to a model element. Model elements serializers override
		/// this method to specify how to create a Moniker for themselves only.
		/// </summary>
		/// <param name="serializationContext">Context in which monikers are created.</param>
		/// <param name="sourceElement">The moniker source element of the ElementLink should monikerize itself.</param>
		/// <param name="domainClassId">Class of the model element this moniker should resolve to.</param>
		/// <param name="monikerString">String that represents this moniker.</param>
		/// <param name="store">Store in which the moniker should be created.</param>
		/// <returns>Moniker that points to the model element found by the rest of the moniker string.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is State, "Expecting an instance of State!");
			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			if (string.IsNullOrEmpty(monikerString)) throw new ArgumentNullException("monikerString");
			Debug.Assert(store != null);
			if (store == null) throw new ArgumentNullException("store");

			MonikerKey key = null;
			// A fully qualified moniker is used as is; otherwise it is prefixed with the source
			// state's qualifier, for example qualifier "Root" and "S1" give "Root/S1".
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, Transition.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializerOfSourceElement = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializerOfSourceElement != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string prefixOfElement = serializerOfSourceElement.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", prefixOfElement, monikerString), Transition.DomainClassId, domainClassId, store);
			}
			return new Moniker(key, store);
		}

		/// <summary>
		/// Needed by relationships with EmbeddingTargetDomainrole.RootDomainClass. Used by relationships
		/// to serialize reference from one of their source roles to one of their target role players.
		/// Whenever possible, this method should call down to serializer for target element.
		/// </summary>
		/// <param name="serializationContext">Context in which serialization takes place.</param>
		/// <param name="sourceElement">The moniker source element of the ElementLink should monikerize itself.</param>
		/// <param name="targetElement">Target element whose serialized reference is requested.</param>
		/// <returns>Serialized reference to targetElement.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(sourceElement != null);
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is State, "Expecting an instance of State!");
			Debug.Assert(targetElement != null);
			if (targetElement == null) throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is State, "Expecting an instance of State!");

			DomainClassXmlSerializer serializerOfTargetElement = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(serializerOfTargetElement != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			string qualifiedName = serializerOfTargetElement.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string monikerQualifier = serializerOfTargetElement.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (! string.IsNullOrEmpty(monikerQualifier))
			{
				DomainClassXmlSerializer serializerOfSourceElement = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializerOfSourceElement != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string sourceElementMonikerQualifier = serializerOfSourceElement.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// When source and target share a qualifier the prefix and slash are removed to
				// give a shorter relative reference, for example "Root/S2" becomes "S2".
				if (string.Compare(monikerQualifier, sourceElementMonikerQualifier, StringComparison.CurrentCulture) == 0)
				{
					Debug.Assert(qualifiedName.StartsWith(monikerQualifier + "/", global::System.StringComparison.CurrentCulture));
					string temp = qualifiedName.Substring(monikerQualifier.Length + 1);
					// The shortened form is kept only if it would not itself read as fully
					// qualified; otherwise loading would resolve it without the prefix and point
					// elsewhere.
					if (!SimpleMonikerResolver.IsFullyQualified(temp))
						qualifiedName = temp;
				}
			}
			return qualifiedName;
		}

		/// <summary>
		/// ElementLinks do not serialize Id.
		/// </summary>
		public override bool SerializesId
		{
			// Links are matched by their role players, so no Id attribute is written for them.
			get { return false; }
		}

		/// <summary>
		/// Transitions always underlying serialization format verbosely.
		/// </summary>
		public override bool UsesFullForm
		{
			// Transitions are written in the long form with the target reference as a child
			// element, which ReadTargetRolePlayer expects.
			get { return true; }
		}
		#endregion	//FixUp

	}
	#endregion	//TransitionSerializer
}
