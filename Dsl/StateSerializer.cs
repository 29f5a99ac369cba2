using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System;
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	#region StateSerializer
	#region Serializer
	/// <summary>
	/// Serializer class for State.
	/// </summary>
	public class StateSerializer : DomainClassXmlSerializer {
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor, domain class info

		#region StateSerializer Constructor
		/// <summary>
		/// StateSerializer Constructor
		/// </summary>
        public StateSerializer() : base() {
		}
		#endregion

		#region Reset
		/// <summary>
		/// Resets the instance so it can be re-used on a different element.
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables are cleared so that they are rebuilt from the directory of the
			// next use, and not kept from an earlier one.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region XmlTagName, MonikerTagName, MonikerAttributeName
		/// <summary>
		/// Gets the Xml tag name that serves as root for the properties of this class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "state";
			}
		}

			/// <summary>
		/// Gets the Xml moniker tag name that serves as root for the monikers of this class.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "stateMoniker";
			}
		}

		/// <summary>
		/// Gets the Xml attribute name that contains the name of the monikers of this class.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "name";
			}
		}
		#endregion
		#endregion

		#region Root Read, ReadPropertiesFromAttributes, ReadElements

		#region Read
		/// <summary>
		/// Deserializes an instance of <see cref="Company.LanguageSM.State"/>.
		/// </summary>
		/// <param name="serializationContext">An ISerializationContext object that provides context information about serialization.</param>
		/// <param name="element">The element to deserialize into.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Debug.Assert
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			#endregion
			
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if(!serializationContext.Result.Failed)
			{
				// An empty element has no children, and moving to a first child would step out of
				// it, so children are read only when the element is not empty.
				if(!reader.IsEmptyElement) // there are elements to read
				{
					SerializationUtilities.SkipToFirstChild(reader); // move to the first child of the element
					LanguageSMSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Children that ReadElements leaves in place are unexpected ones; each is
					// reported and skipped, and the loop goes on, so a single unknown tag does not
					// end the read.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader); // skip over the unexpected element
						}
					}
				}
			}
			// The reader is always moved past this element, even after a failure, so the caller's
			// reader stays in step with the document.
			SerializationUtilities.Skip(reader);
		}
		#endregion

		#region ReadPropertiesFromAttributes
		/// <summary>
		/// Reads the properties from attributes of the element.
		/// </summary>
		/// <param name="serializationContext">An ISerializationContext object that provides context information about serialization.</param>
		/// <param name="element">The element to deserialize into.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			State elementInstance = element as State;
			Debug.Assert(elementInstance != null, "Expecting an instance of State");
        	// Each attribute is read only while no earlier step has failed. An absent attribute
        	// leaves the property at its default, and a value that does not convert is reported
        	// and ignored rather than failing the read.
        	if(!serializationContext.Result.Failed)
        	{ 
        		string attribVal = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
        		if (attribVal != null) 
        		{ 
        			string propertyVal;
			 		if (SerializationUtilities.TryGetValue<string>(serializationContext, attribVal, out propertyVal)) 
			 		{
			 			elementInstance.Name = propertyVal;
			 		}
					else
					{
						LanguageSMSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), attribVal);
					}
				} 
			} 
        	if(!serializationContext.Result.Failed)
        	{ 
        		string attribVal = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "kind");
        		if (attribVal != null) 
        		{ 
        			StateKind propertyVal;
			 		if (SerializationUtilities.TryGetValue<StateKind>(serializationContext, attribVal, out propertyVal)) 
			 		{
			 			elementInstance.Kind = propertyVal;
			 		}
					else
					{
						LanguageSMSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "kind", typeof(StateKind), attribVal);
					}
				} 
			} 
		}
		#endregion
		
		#region ReadElements
		/// <summary>
		/// Reads the child elements of the element.
		/// </summary>
		/// <param name="serializationContext">An ISerializationContext object that provides context information about serialization.</param>
		/// <param name="element">The element to deserialize into.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			State elementInstance = element as State;
			Debug.Assert(elementInstance != null, "Expecting an instance of State!");
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				ReadChildElements(serializationContext, elementInstance, reader);
		}
		#endregion
		#endregion
		
		#region ReadChild for state
		#region ReadElements
		private static void ReadChildElements(SerializationContext serializationContext, State element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName) // the local name of the current element
				{
					#region successors
					case "successors":
						// An empty container tag has nothing to read, and moving to a first child
						// would step out of it, so it is only skipped; otherwise the instances are
						// read and the container's end tag is skipped afterwards.
						if(reader.IsEmptyElement)
							SerializationUtilities.Skip(reader);
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadTransitionInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					#endregion // successors
					#region entryAction
					case "entryAction":
						if(reader.IsEmptyElement)
							SerializationUtilities.Skip(reader);
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadStateHasEntryActionInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					#endregion // entryAction
					#region exitAction
					case "exitAction":
						if(reader.IsEmptyElement)
							SerializationUtilities.Skip(reader);
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadStateHasExitActionInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;
					#endregion // exitAction
					// An unknown tag ends this loop without consuming it; the caller in Read then
					// reports it as unexpected and skips it.
					default:
						return;
				}
			}
		}
		#endregion
				
		#region ReadInstance for successors
		private static void ReadTransitionInstances(SerializationContext serializationContext, State element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Transition.DomainClassId);
				#region Assert
				Debug.Assert(serializer != null, "Cannot find serializer for Transition!");
				#endregion
				Transition instance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Transition;
				if(instance != null)
				{
					// The predecessor role is set to this state before the link is read, so the
					// link's own Read sees the state it belongs to when it resolves the successor
					// reference.
					DomainRoleInfo.SetRolePlayer(instance, Transition.PredecessorDomainRoleId, element);
					// The serializer is looked up again by the created link's own class, so that a
					// link of a class derived from Transition is read by that class's serializer
					// rather than by the Transition one.
					serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
					#region Assert
					Debug.Assert(serializer != null, "Cannot find serializer for " + instance.GetDomainClass().Name + "!");
					#endregion
					serializer.Read(serializationContext, instance, reader);
				}
				else
				{
					// The element is not a full Transition form, so it is tried as a bare state
					// reference; the link is then built from that moniker with this state as
					// predecessor, and a message records that the full relationship form was
					// expected.
					DomainClassXmlSerializer stateSerializer = serializationContext.Directory.GetSerializer(State.DomainClassId);
					#region Assert
					Debug.Assert(stateSerializer != null, "Cannot find serializer for State!");
					#endregion
					Moniker successorMoniker = stateSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Transition.DomainClassId, element.Partition);
					if(successorMoniker != null)
					{
						LanguageSMSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Transition));
						new Transition(element.Partition, new RoleAssignment(Transition.PredecessorDomainRoleId, element), new RoleAssignment(Transition.SuccessorDomainRoleId, successorMoniker));
						// The moniker element has been consumed by the moniker creation only as
						// far as its attributes, so the reader is moved past it here; otherwise
						// the loop would see the same element again.
						SerializationUtilities.Skip(reader);
					}
					else 
						SerializationUtilities.Skip(reader);
				}
			}
		}
		#endregion
				
		#region ReadInstance for entryAction
		private static void ReadStateHasEntryActionInstances(SerializationContext serializationContext, State element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(StateHasEntryAction.DomainClassId);
				#region Assert
				Debug.Assert(serializer != null, "Cannot find serializer for StateHasEntryAction!");
				#endregion
				StateHasEntryAction instance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as StateHasEntryAction;
				if(instance != null)
				{
					DomainRoleInfo.SetRolePlayer(instance, StateHasEntryAction.StateDomainRoleId, element);
					serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
					#region Assert
					Debug.Assert(serializer != null, "Cannot find serializer for " + instance.GetDomainClass().Name + "!");
					#endregion
					serializer.Read(serializationContext, instance, reader);
				}
				else
				{
					DomainClassXmlSerializer entryActionSerializer = serializationContext.Directory.GetSerializer(EntryAction.DomainClassId);
					#region Assert
					Debug.Assert(entryActionSerializer != null, "Cannot find serializer for EntryAction!");
					#endregion
					// When the child is an EntryAction without its relationship wrapper, the
					// action is still accepted: it is added to this state's entry actions first,
					// then read, and a message records that the full relationship form was
					// expected.
					EntryAction newEntryAction = entryActionSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as EntryAction;
					if(newEntryAction != null)
					{
						LanguageSMSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(StateHasEntryAction));
						element.EntryAction.Add(newEntryAction);
						serializer = serializationContext.Directory.GetSerializer(newEntryAction.GetDomainClass().Id);
						#region Assert
						Debug.Assert(serializer != null, "Cannot find serializer for " + newEntryAction.GetDomainClass().Name + "!");
						#endregion
						serializer.Read(serializationContext, newEntryAction, reader);
					}
					else 
						SerializationUtilities.Skip(reader);
				}
			}
		}
		#endregion
				
		#region ReadInstance for exitAction
		private static void ReadStateHasExitActionInstances(SerializationContext serializationContext, State element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(StateHasExitAction.DomainClassId);
				#region Assert
				Debug.Assert(serializer != null, "Cannot find serializer for StateHasExitAction!");
				#endregion
				StateHasExitAction instance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as StateHasExitAction;
				if(instance != null)
				{
					DomainRoleInfo.SetRolePlayer(instance, StateHasExitAction.StateDomainRoleId, element);
					serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
					#region Assert
					Debug.Assert(serializer != null, "Cannot find serializer for " + instance.GetDomainClass().Name + "!");
					#endregion
					serializer.Read(serializationContext, instance, reader);
				}
				else
				{
					DomainClassXmlSerializer exitActionSerializer = serializationContext.Directory.GetSerializer(ExitAction.DomainClassId);
					#region Assert
					Debug.Assert(exitActionSerializer != null, "Cannot find serializer for ExitAction!");
					#endregion
					// As with entry actions, a bare ExitAction is accepted: it is attached to this
					// state before it is read, and a message records the missing relationship
					// form.
					ExitAction newExitAction = exitActionSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as ExitAction;
					if(newExitAction != null)
					{
						LanguageSMSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(StateHasExitAction));
						element.ExitAction.Add(newExitAction);
						serializer = serializationContext.Directory.GetSerializer(newExitAction.GetDomainClass().Id);
						#region Assert
						Debug.Assert(serializer != null, "Cannot find serializer for " + newExitAction.GetDomainClass().Name + "!");
						#endregion
						serializer.Read(serializationContext, newExitAction, reader);
					}
					else 
						SerializationUtilities.Skip(reader);
				}
			}
		}
		#endregion
		#endregion // ReadChild for state

		#region Serialization helpers for State.

		#region TryCreateInstance
		/// <summary>
		/// Creates an instance of State or one of its derived classes, and
		/// deserializes the element into it.
		/// </summary>
		/// <param name="serializationContext">An ISerializationContext object that provides context information about serialization.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		/// <param name="partition">The partition to load element into.</param>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Debug.Assert
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			#endregion
			
			ModelElement newElement = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
                // Tag names are compared with the current culture, as the derived-class table is
                // keyed, so a tag matches only when it is equal under that culture; any other tag
                // goes to the derived-class lookup and yields null when no derived class claims
                // it.
                if (string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0) // State
				{
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// the xml tag name is different from the default one. Try finding a derived class instead.
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo derivedClass = null;
					// A tag that matches no derived class leaves the result null; the caller then
					// treats the element as not being a State.
					if (this.derivedClasses.TryGetValue(xmlTagName, out derivedClass) && derivedClass != null) // found a derived class
					{
						StateSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as StateSerializer;
						#region Assert
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						#endregion
						newElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return newElement;
		}
		#endregion

		#region CreateInstance
		/// <summary>
		/// Creates an instance of State.
		/// </summary>
		/// <param name="serializationContext">An ISerializationContext object that provides context information about serialization.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		/// <param name="partition">The partition to load element into.</param>
		protected override ModelElement CreateInstance (SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			ModelElement newElement = null;
            // A missing or empty Id gets a fresh Guid and a warning, so the element is still
            // created. An Id that cannot be parsed as a Guid is reported and the method returns
            // null, so no element is created for it.
            string attribVal = reader.GetAttribute("Id");
            Guid idVal;
            try
            {
                if (string.IsNullOrEmpty(attribVal))
                {
                    idVal = Guid.NewGuid();
                    LanguageSMSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idVal);
                }
                else
                {
                    idVal = new Guid(attribVal);
                }
                newElement = new State(partition, new PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, idVal));
            }
            catch (ArgumentNullException)
            {
                LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), attribVal);
                return null;
            }
            catch (FormatException)
            {
                LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), attribVal);
                return null;
            }
            catch (OverflowException)
            {
                LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), attribVal);
                return null;
            }

            return newElement;
		}
		#endregion // CreateInstance
		
		#region derived classes lookup table
		/// <summary>
		/// Constructs a lookup table between the xml tag names for all those derived classes of State that can appear in
		/// its stead.
		/// This function sets the member variable 'derivedClasses' to the new instance created.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			#region Debug.Assert
			Debug.Assert(this.derivedClasses == null);
			#endregion
			
			// Keys use current-culture comparison to match the tag comparison in
			// TryCreateInstance. Two derived classes that share a tag name would make Add throw,
			// and the assert flags that in debug builds.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(State.DomainClassId);
			#region Assert
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			#endregion
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants; 
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					Type implementationClass = derivedClass.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created
					// from a tag.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								#region Assert
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								#endregion
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion
		
		#region TryCreateMonikerInstance
		/// <summary>
		/// Creates a moniker instance, or a derived class.
		/// </summary>
		/// <param name="serializationContext">An ISerializationContext object that provides context information about serialization.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">The belonging element of the reference.</param>
		/// <param name="relDomainClassId">The id of the relationship.</param>
		/// <param name="partition">The partition where the moniker should be added.</param>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Debug.Assert
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			#endregion
			
			Moniker newMoniker = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
                if (string.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0) // State
				{
					newMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// the xml tag name is different from the default one. Try finding a derived class instead.
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(xmlTagName, out derivedClass) && derivedClass != null) // found a derived class
					{
						StateSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as StateSerializer;
						#region Assert
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						#endregion
						newMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return newMoniker;
		}
		#endregion

		#region CreateMonikerInstance
		/// <summary>
		/// Creates a moniker instance.
		/// </summary>
		/// <param name="serializationContext">An ISerializationContext object that provides context information about serialization.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">The belonging element of the reference.</param>
		/// <param name="relDomainClassId">The id of the relationship.</param>
		/// <param name="partition">The partition where the moniker should be added.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string resolverName = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A reference with no name cannot be resolved, so it is reported and null is returned;
			// the caller then skips the element.
			if (string.IsNullOrEmpty(resolverName))
			{
				LanguageSMSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			else
			{
				DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
				#region Assert
				Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
				#endregion
				// The moniker only records the name; it is resolved against the store later, and
				// position and line data are kept so that a failed resolution can point to its
				// place in the file.
				Moniker newMoniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, State.DomainClassId, resolverName, partition.Store);
				//--Set PositionInStream for this newly created moniker instance
				newMoniker.Location = serializationContext.Location;
				//--End set PositionInStream for this newly created moniker instance
				//--Set line and column information for this newly created moniker instance
                IXmlLineInfo li = reader as IXmlLineInfo;
				// Line and column are set only when the reader tracks positions; otherwise they
				// keep their defaults.
				if (li != null)
				{
					newMoniker.Line = li.LineNumber;
					newMoniker.Column = li.LinePosition;
				}
				return newMoniker;
			}
		}
		#endregion
		
		#region derived classes moniker lookup table
		/// <summary>
		/// Constructs a lookup table between the xml moniker tag names for all those derived classes of State that can appear in
		/// its stead.
		/// This function sets the member variable 'derivedClassMonikers' to the new instance.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			#region Debug.Assert
			Debug.Assert(this.derivedClassMonikers == null);
			#endregion
			
			// Unlike the instance table, abstract descendants are kept here, since a moniker only
			// names an element and creates no instance of that class.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(State.DomainClassId);
			#region Assert
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			#endregion
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants; 
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							#region Assert
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							#endregion
							this.derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion

		#region WriteMoniker
		/// <summary>
		/// Writes out the moniker corresponding to a Xml reference moniker.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to be used for serialization.</param>
		/// <param name="element">The element playing the role of target in the DomainRelationship being serialized as Xml reference.</param>
		/// <param name="writer">The XmlWriter where Xml will be written out.</param>
		/// <param name="sourceRolePlayer">The element playing the role of source in the DomainRelationship being serialized as Xml reference.</param>
		/// <param name="relSerializer">The serializer to use for serialization of the Xml reference.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Debug.Assert
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");
			#endregion

			// We always resolve on resolver name.
			string resolverName = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
            System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(resolverName));
			writer.WriteStartElement(this.MonikerTagName);
			LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, resolverName);
			writer.WriteEndElement();
		}
		#endregion // WriteMoniker
		#endregion // Serialization helpers for StateXmlSerializer.
		
		#region Root Write, WritePropertiesAsAttributes, WriteElements

		#region Write
		/// <summary>
		/// Serializes an instance of <see cref="Company.LanguageSM.State"/>
		/// </summary>
		/// <param name="serializationContext">An ISerializationContext object that provides context information about serialization.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter to write to.</param>
		/// <param name="rootElementSettings">An instance of RootElementSettings containing information about the serialization of the root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Debug.Assert
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			#endregion
			
			// Is this serialization for serializing a root tag, and not element?
			if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Yes, write out the namespaces.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Is this serialization for serializing a root tag, and not element?
			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is written in the "D" format, for example
			// "xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx", which the Guid constructor in CreateInstance
			// parses back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for a root element, which matches Read, where they are
			// read before the first child.
			if ((rootElementSettings != null) && !serializationContext.Result.Failed)
			{
				LanguageSMSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if(!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		#endregion

		#region WritePropertiesAsAttributes
		/// <summary>
		/// Writes the properties of the element that are represented as xml attributes.
		/// </summary>
		/// <param name="serializationContext">An ISerializationContext object that provides context information about serialization.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter to write to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			State elementInstance = element as State;
			Debug.Assert(elementInstance != null, "Expecting an instance of State");
			if(!serializationContext.Result.Failed)
			{
				string propertyValue = elementInstance.Name;
                if (!serializationContext.Result.Failed)
        		{
				    LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", propertyValue);
				}
			}
			if(!serializationContext.Result.Failed)
			{
				StateKind propertyValue = elementInstance.Kind;
				string attribVal = SerializationUtilities.GetString(serializationContext, propertyValue);
                if (!serializationContext.Result.Failed)
        		{
				    LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "kind", attribVal);
				}
			}
		}
		#endregion
		
		

		#region WriteElements
		/// <summary>
		/// Writes out the child elements of this element.
		/// </summary>
		/// <param name="serializationContext">An ISerializationContext object that provides context information about serialization.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter to write to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			State elementInstance = element as State;
			Debug.Assert(elementInstance != null, "Expecting an instance of State!");
			if(!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, elementInstance, writer);
		}
		#endregion

		#region WriteChild for State
		private static void WriteChildElements(SerializationContext serializationContext, State element, XmlWriter writer)
		{
			ReadOnlyCollection<Transition> successorsChildren = Transition.GetLinksToSuccessors(element);
			DomainClassXmlSerializer serializer;
			// A container tag is written only when the state has at least one link of its kind, so
			// states without links produce no empty containers. On load such states simply keep no
			// links.
			if(!serializationContext.Result.Failed && successorsChildren.Count > 0)
			{
				writer.WriteStartElement("successors");
				foreach(Transition child in successorsChildren)
				{
					// Writing stops at the first failure, but the container's end tag is still
					// written so that the output stays well-formed.
					if(serializationContext.Result.Failed)
						break;
					serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					#region Assert
					Debug.Assert(serializer != null, "Cannot find serializer for " + child.GetDomainClass().Name + "!");
					#endregion
					serializer.Write(serializationContext, child, writer);
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<StateHasEntryAction> entryActionChildren = StateHasEntryAction.GetLinksToEntryAction(element);
			if(!serializationContext.Result.Failed && entryActionChildren.Count > 0)
			{
				writer.WriteStartElement("entryAction");
				foreach(StateHasEntryAction child in entryActionChildren)
				{
					if(serializationContext.Result.Failed)
						break;
					serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					#region Assert
					Debug.Assert(serializer != null, "Cannot find serializer for " + child.GetDomainClass().Name + "!");
					#endregion
					serializer.Write(serializationContext, child, writer);
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<StateHasExitAction> exitActionChildren = StateHasExitAction.GetLinksToExitAction(element);
			if(!serializationContext.Result.Failed && exitActionChildren.Count > 0)
			{
				writer.WriteStartElement("exitAction");
				foreach(StateHasExitAction child in exitActionChildren)
				{
					if(serializationContext.Result.Failed)
						break;
					serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
					#region Assert
					Debug.Assert(serializer != null, "Cannot find serializer for " + child.GetDomainClass().Name + "!");
					#endregion
					serializer.Write(serializationContext, child, writer);
				}
				writer.WriteEndElement();
			}
		}
		#endregion // WriteChild for State
		#endregion
		
		#region CalculateQualifiedName
		/// <summary>
		/// Calculates the resolver name for an element, if it needs to be
		/// referred from other document(s).
		/// </summary>
		/// <param name="directory">The serializer directory.</param>
		/// <param name="element">The element to create the name of.</param>
		/// <devnote>If you change the format of the name created here, please also change CreateMonikerInstance in this file.</devnote>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Debug.Assert
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			State elementInstance = element as State;
			Debug.Assert(elementInstance != null, "Expecting an instance of State!");
			string nameAttributeValue = elementInstance.Name;
			string parentQualifiedName = null;
			// The qualified name is the owning machine's name followed by the state name. For
			// example, a machine name "M" that is not fully qualified gives "/M/S" for state "S",
			// while a fully qualified machine name "/M" gives "/M/S". With no owner, or when the
			// owner's name is empty, the result is "/S".
			ModelElement parent = elementInstance.StateMachine;
			if (parent != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
                #region Assert
                Debug.Assert(serializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
                #endregion
				parentQualifiedName = serializer.CalculateQualifiedName(directory, parent);
			}
			// An empty or null parent name is treated as the root, so the name is taken directly
			// under "/".
			if (string.IsNullOrEmpty(parentQualifiedName))
			{
                // root or no containment path reach to root, use name directly
				return string.Format(CultureInfo.CurrentCulture, "/{0}", nameAttributeValue);
			}
            else if (SimpleMonikerResolver.IsFullyQualified(parentQualifiedName))
			{
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", parentQualifiedName, nameAttributeValue);
			}
            else
            {
				return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", parentQualifiedName, nameAttributeValue);
            }
		}
		#endregion // CalculateQualifiedName
		
		#region GetMonikerQualifier
		/// <summary>
		/// Calculates the qualifier for a moniker for the element.
		/// </summary>
		/// <param name="directory">The serializer directory.</param>
		/// <param name="element">The element to retrieve the qualifier of.</param>
		/// <returns>The qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Debug.Assert
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			State elementInstance = element as State;
			Debug.Assert(elementInstance != null, "Expecting an instance of State!");
			// A state takes its qualifier from its owning machine; a state with no owner gets an
			// empty qualifier.
			ModelElement parent = elementInstance.StateMachine;
			if (parent != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
                #region Assert
                Debug.Assert(serializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
                #endregion
                return serializer.GetMonikerQualifier(directory, parent);
            }
            return string.Empty;
		}
		#endregion // GetMonikerQualifier
	}
	#endregion
	#endregion
}
