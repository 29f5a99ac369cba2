using System;
using System.Globalization;
using System.Diagnostics;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	/// <summary>
	/// Serializer for StateMachineHasOneInitialState relationship.
	/// </summary>
	public class StateMachineHasOneInitialStateSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Lookup table between xml tag name and DomainClassInfo of the concrete class derived from StateMachineHasOneInitialState.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses = null;

		/// <summary>
		/// Lookup table between xml moniker tag name and DomainClassInfo of the concrete class derived from StateMachineHasOneInitialState.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers = null;

		/// <summary>
		/// DomainRelationshipXmlSerializer constructor
		/// </summary>
		public StateMachineHasOneInitialStateSerializer()
		{
		}

		/// <summary>
		/// Reset all cached state, so that the serializer can be re-used.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Reset all lazy-initialized state
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Returns the tag name of this relationship.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "stateMachineHasOneInitialState"; }
		}

		/// <summary>
		/// Returns the tag name of this relationship's moniker
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "stateMachineHasOneInitialStateMoniker"; }
		}

		/// <summary>
		/// Returns the attribute name of the moniker of this relationship.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Read the XML element of this relationship and produce domain model instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Pre-created element without having its properties set.</param>
		/// <param name="reader">XmlTextReader to read serialized data from.</param>
		public override
		void
		Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
#if DEBUG
			Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}

#if DEBUG
			Debug.Assert(element != null);
#endif
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}

#if DEBUG
			Debug.Assert(reader != null);
#endif
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}

			#region Read property attributes
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			#endregion

			#region Read elements
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Read new extension section.
					LanguageSMSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						// If we reached EOF or the current node type is not element, it is not unusual because the derived
						// class may override ReadElements and not read the cursor to EOF. This doesn't not mean we have a unexpected element.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// Relationship tag is empty, no source and target role player.
					LanguageSMSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "StateMachineHasOneInitialState");
				}
			}
			#endregion

			SerializationUtilities.Skip(reader);	// Exit Element
		}

		/// <summary>
		/// Read the XML element of this relationship's target and set correspondent role player.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Pre-created element without having its properties set.</param>
		/// <param name="reader">XmlTextReader to read serialized data from.</param>
		protected
		virtual
		void
		ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
#if DEBUG
			Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}

#if DEBUG
			Debug.Assert(element != null);
#endif
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}

#if DEBUG
			Debug.Assert(reader != null);
#endif
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}

			Moniker targetRolePlayerMoniker = null;
			// Get the serializer for state.
			DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(State.DomainClassId);
#if DEBUG
			Debug.Assert(classSerializer != null, "Cannot find serializer for State!");
#endif

			// The next element should be a moniker of role player of Role.State, which should be an instance of
			// State if required multiplicity is fullfilled.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				targetRolePlayerMoniker = classSerializer.TryCreateMonikerInstance(serializationContext, reader, ((StateMachineHasOneInitialState)element).StateMachine, StateMachineHasOneInitialState.DomainClassId, element.Partition);
				if (targetRolePlayerMoniker != null)
				{
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, StateMachineHasOneInitialState.StateDomainRoleId, targetRolePlayerMoniker);
					SerializationUtilities.Skip(reader);
					break;
				}
				else
				{
					LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}

			if (targetRolePlayerMoniker == null)
			{
				// We never finished parsing this element and couldn't create the target, which means the target is missing.
				LanguageSMSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "StateMachineHasOneInitialState");
			}
		}

		/// <summary>
		/// Read all properties of the instance of this link and update instance element.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Read child XML element.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Read the XML element of this relationship and produce domain model instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlTextReader to read serialized data from.</param>
		/// <param name="partition">Partition to create element in.</param>
		public override
		ModelElement
		TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
#if DEBUG
			Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}

#if DEBUG
			Debug.Assert(reader != null);
#endif
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}

#if DEBUG
			Debug.Assert(partition != null);
#endif
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}

			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Create an instance of one of the derived classes of this serializer (not including this classes's instances) and set up the domain properties according the values in Xml element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlTextReader to read serialized data from.</param>
		/// <param name="partition">Partition to create element in.</param>
		public override
		ElementLink
		TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
#if DEBUG
			Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}

#if DEBUG
			Debug.Assert(reader != null);
#endif
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}

#if DEBUG
			Debug.Assert(partition != null);
#endif
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}

			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}


		/// <summary>
		/// Internal method to call by TryCreateInstance and TryCreateDerivedInstance.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlTextReader to read serialized data from.</param>
		/// <param name="partition">Partition to create element in.</param>
		/// <param name="derivedTypesOnly">Only instantiate instance of derived class.</param>
		private
		ModelElement
		InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				if (!derivedTypesOnly && String.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// The caller requests an instance of this class (not sub-class).
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (this.derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
#if DEBUG
					Debug.Assert(this.derivedClasses != null);
#endif
					// Check whether the XML tag name matches the tag name of any of derived classes of this serializer.
					DomainClassInfo domainClassInfo = null;
					if (this.derivedClasses.TryGetValue(elementName, out domainClassInfo) && domainClassInfo != null)
					{
						// Get Serializer for this type.
						StateMachineHasOneInitialStateSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as StateMachineHasOneInitialStateSerializer;
#if DEBUG
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
#endif

						// Create the debug information. Because a serializer might have been drived from other serializer, we need
						// create the element by the serializer of the actual type.
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Create an instance of this type and set up the domain properties according the values in Xml element.
		/// NOTE: this method does not create instances of the derived classes. To do this, TryCreateDerivedInstance method has to be used.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlTextReader to read serialized data from.</param>
		/// <param name="partition">Partition to create element in.</param>
		protected
		override
		ModelElement
		CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string elementId = reader.GetAttribute("Id");
			Guid id;
			ModelElement element;
			try
			{
				if (String.IsNullOrEmpty(elementId))
				{
					id = Guid.NewGuid();
					LanguageSMSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(elementId);
				}
				element = new StateMachineHasOneInitialState(partition, new RoleAssignment[] { RoleAssignment.CreatePlaceholderRoleAssignment(StateMachineHasOneInitialState.StateMachineDomainRoleId),RoleAssignment.CreatePlaceholderRoleAssignment(StateMachineHasOneInitialState.StateDomainRoleId)}, new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, id) });
			}
			catch (ArgumentNullException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), elementId);
				element = null;
			}
			catch (FormatException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), elementId);
				element = null;
			}
			catch (OverflowException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), elementId);
				element = null;
			}

			return element;
		}

		/// <summary>
		/// Construct lookup table between xml tag name and DomainClassInfo of the concrete class derived from StateMachineHasOneInitialState.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private
		void
		ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			Dictionary<String, DomainClassInfo> table = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			// Get DomainClassInfo for StateMachineHasOneInitialState.
			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(StateMachineHasOneInitialState.DomainClassId);
#if DEBUG
			Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");
#endif
			ReadOnlyCollection<DomainClassInfo> allClasses = rootClass.AllDescendants;

			if (allClasses != null)
			{
				foreach (DomainClassInfo domainClass in allClasses)
				{
					// We won't create object for classes that are abstract.
					Type type = domainClass.ImplementationClass;
					if (!type.IsAbstract)
					{
						// Note that, not all relationship serializers have the associated semantic class defined for it. If the relationship does not have
						// semantic area and have no need to store the pure existence of the relationship, a semantic class doesn't need to be defined.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
						if (serializer != null)
						{
							string name = serializer.XmlTagName;
							if (!String.IsNullOrEmpty(name))
							{
#if DEBUG
								Debug.Assert(
									!table.ContainsKey(name)
								);
#endif

								table.Add(name, domainClass);
							}
						}
					}
				}
			}
			
			this.derivedClasses = table;
		}

		/// <summary>
		/// Create an instance of a subclass of monikerType and return its moniker based on Xml element.
		/// </summary>
		public override
		Moniker
		TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
#if DEBUG
			Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}

#if DEBUG
			Debug.Assert(reader != null);
#endif
			if (reader == null)
			{
				throw new System.ArgumentNullException("reader");
			}

#if DEBUG
			Debug.Assert(sourceRolePlayer != null);
#endif
			if (sourceRolePlayer == null)
			{
				throw new System.ArgumentNullException("sourceRolePlayer");
			}

#if DEBUG
			Debug.Assert(partition != null);
#endif
			if (partition == null)
			{
				throw new System.ArgumentNullException("partition");
			}

			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				if (String.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// The caller requests a moniker of this class (not sub-class).
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
#if DEBUG
					Debug.Assert(derivedClassMonikers != null);
#endif

					// Check whether the XML tag name matches the tag name of any of derived classes of this serializer.
					DomainClassInfo domainClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out domainClassInfo) && domainClassInfo != null)
					{
						// Get serializer for this type.
						StateMachineHasOneInitialStateSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as StateMachineHasOneInitialStateSerializer;
#if DEBUG
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
#endif

						// Create the debug information. Because a serializer might have been drived from other serializer, we need
						// create the element by the serializer of the actual type.
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Create an instance of the moniker based on Xml element.
		/// </summary>
		protected
		override
		Moniker
		CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerAttribute = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (String.IsNullOrEmpty(monikerAttribute))
			{
				LanguageSMSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				Guid id = new Guid(monikerAttribute);
				monikerAttribute = id.ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(monikerAttribute, relDomainClassId, StateMachineHasOneInitialState.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// We want to keep track of where the moniker element was present in the file in case we need to later
				// refer to it for errors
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
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttribute);
				return null;
			}
			catch (OverflowException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttribute);
				return null;
			}
		}
		#region Monikerization

		/// <summary>
		/// Construct lookup table between xml tag name and DomainClassInfo of the concrete class derived from StateMachineHasOneInitialState.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private
		void
		ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
#if DEBUG
			Debug.Assert(this.derivedClassMonikers == null);
#endif
			Dictionary<String, DomainClassInfo> table = new Dictionary<String, DomainClassInfo>(StringComparer.CurrentCulture);
			// Get DomainClassInfo for StateMachineHasOneInitialState.
			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(StateMachineHasOneInitialState.DomainClassId);
#if DEBUG
			Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");
#endif
			ReadOnlyCollection<DomainClassInfo> allClasses = rootClass.AllDescendants;

			if (allClasses != null)
			{
				foreach (DomainClassInfo domainClass in allClasses)
				{
					// Note that, not all relationship serializers have the associated semantic class defined for it. If the relationship does not have
					// semantic area and have no need to store the pure existence of the relationship, a semantic class doesn't need to be defined.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
					if (serializer != null)
					{
						string name = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(name))
						{
#if DEBUG
							Debug.Assert(
								!table.ContainsKey(name)
							);
#endif

							table.Add(name, domainClass);
						}
					}
				}
			}
			
			this.derivedClassMonikers = table;
		}

		/// <summary>
		/// Write out a moniker element for the element. 
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element to write out.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		/// <param name="sourceRolePlayer">The source rolePlayer of the relationship</param>
		/// <param name="relSerializer">The serializer of the relationship object.</param>
		public
		override
		void
		WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
#if DEBUG
			Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}

#if DEBUG
			Debug.Assert(element != null);
#endif
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}

#if DEBUG
			Debug.Assert(writer != null);
#endif
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}

#if DEBUG
			Debug.Assert(sourceRolePlayer != null);
#endif
			if (sourceRolePlayer == null)
			{
				throw new System.ArgumentNullException("sourceRolePlayer");
			}

#if DEBUG
			Debug.Assert(relSerializer != null);
#endif
			if (relSerializer == null)
			{
				throw new System.ArgumentNullException("relSerializer");
			}

			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);

#if DEBUG
			Debug.Assert(!String.IsNullOrEmpty(qualifiedName));
#endif

			writer.WriteStartElement(MonikerTagName);
			LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
		#endregion

		/// <summary>
		/// Write out an element for the element
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element to write out.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		/// <param name="rootElementSettings">The settings will be applied when writing Xml document such as embedded graph language, schema namespace and etc.</param>
		public
		override
		void
		Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
#if DEBUG
			Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}

#if DEBUG
			Debug.Assert(element != null);
#endif
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}

#if DEBUG
			Debug.Assert(writer != null);
#endif
			if (writer == null)
			{
				throw new System.ArgumentNullException("writer");
			}

			if((rootElementSettings != null) && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Write the tag name with schema namespace.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				
				// Only the document root should contain namespaces declaration.
				// Write out the domain model namespace started with rootElementSettings.SchemaTargetNamespace.
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if((rootElementSettings != null) && (rootElementSettings.Version != null))
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// Write out the id as attribute instead of element for LINQ to XML ease.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			#region Write Properties
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			#endregion

			#region Write Extensions
			if((rootElementSettings != null) && !serializationContext.Result.Failed)
			{
				LanguageSMSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			#endregion // end of Write Extensions

			#region Write Roles
			StateMachineHasOneInitialState link = element as StateMachineHasOneInitialState;
#if DEBUG
			Debug.Assert(link != null, "Expecting an instance of StateMachineHasOneInitialState!");
#endif
			ModelElement targetRolePlayer = link.State;

			// Get the serializer for targetRolePlayer.
			DomainClassXmlSerializer memberSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
#if DEBUG
			Debug.Assert(memberSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
#endif

			// Write out the moniker element.
			memberSerializer.WriteMoniker(serializationContext, targetRolePlayer, writer, link.StateMachine, this);
			#endregion

			#region Write Elements
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			#endregion

			// Write the end tag
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write out properties as attributes for the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element to write out.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Write out child XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element to write out.</param>
		/// <param name="writer">XmlWriter to write serialized data to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// Return a string specified the qualified name of the element for cross reference. The qualified name is the
		/// element's Id.
		/// </summary>
		/// <param name="directory">Directory of DomainClassXmlSerializers.</param>
		/// <param name="element">Element to write out.</param>
		/// <returns>String specifying the qualified name of the element for cross reference.</returns>
		public
		override
		string
		CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
#if DEBUG
			Debug.Assert(directory != null);
#endif
			if (directory == null)
			{
				throw new System.ArgumentNullException("directory");
			}

#if DEBUG
			Debug.Assert(element != null);
#endif
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}

			StateMachineHasOneInitialState link = element as StateMachineHasOneInitialState;
#if DEBUG
			Debug.Assert(link != null, "Expecting an instance of StateMachineHasOneInitialState!");
#endif

			return link.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Calculate the qualifier for the element. This serializer uses an empty string.
		/// </summary>
		/// <param name="directory">Directory of DomainClassXmlSerializers.</param>
		/// <param name="element">Element to calculate qualifier.</param>
		/// <returns>String specifying qualifier of the element.</returns>
		public
		override
		string
		GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
#if DEBUG
			Debug.Assert(directory != null);
#endif
			if (directory == null)
			{
				throw new System.ArgumentNullException("directory");
			}

#if DEBUG
			Debug.Assert(element != null);
#endif
			if (element == null)
			{
				throw new System.ArgumentNullException("element");
			}

			return string.Empty;
		}

		/// <summary>
		/// Convert a string to a moniker that point to the proper element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="sourceElement">The source element of the relationship.</param>
		/// <param name="domainClassId">Id of the domain class should be returned.</param>
		/// <param name="monikerString">String to turn into the moniker.</param>
		/// <param name="store">Store</param>
		/// <returns>Moniker pointing the element matches the moniker string.</returns>
		public
		override
		Moniker
		MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
#if DEBUG
			Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
#if DEBUG
			Debug.Assert(sourceElement != null);
#endif
			if (sourceElement == null)
			{
				throw new System.ArgumentNullException("sourceElement");
			}
#if DEBUG
			Debug.Assert(sourceElement is StateMachine, "Expecting an instance of StateMachine!");
#endif
#if DEBUG
			Debug.Assert(!String.IsNullOrEmpty(monikerString));
#endif
			if (String.IsNullOrEmpty(monikerString))
			{
				throw new System.ArgumentNullException("monikerString");
			}
#if DEBUG
			Debug.Assert(store != null);
#endif
			if (store == null)
			{
				throw new System.ArgumentNullException("store");
			}

			MonikerKey monikerKey;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				monikerKey = new MonikerKey(monikerString, StateMachineHasOneInitialState.DomainClassId, domainClassId, store);
			}
			else
			{
				// Get the serializer for sourceDeclaration.
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
#if DEBUG
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
#endif
				// Add the source element qualifier.
				string qualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				monikerKey = new MonikerKey(String.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, monikerString), StateMachineHasOneInitialState.DomainClassId, domainClassId, store);
			}
			
			return new Moniker(monikerKey, store);
		}

		/// <summary>
		/// Serialize a moniker to a simplified string format
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="sourceElement">Source element.</param>
		/// <param name="targetElement">Target element.</param>
		/// <returns>A String corresponding to the moniker for the target element.</returns>
		public
		override
		String
		SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
#if DEBUG
			Debug.Assert(serializationContext != null);
#endif
			if (serializationContext == null)
			{
				throw new System.ArgumentNullException("serializationContext");
			}
#if DEBUG
			Debug.Assert(sourceElement != null);
#endif
			if (sourceElement == null)
			{
				throw new System.ArgumentNullException("sourceElement");
			}
#if DEBUG
			Debug.Assert(sourceElement is StateMachine, "Expecting an instance of StateMachine!");
#endif
#if DEBUG
			Debug.Assert(targetElement != null);
#endif
			if (targetElement == null)
			{
				throw new System.ArgumentNullException("targetElement");
			}
#if DEBUG
			Debug.Assert(targetElement is State, "Expecting an instance of State!");
#endif
			// Get the serializer for targetElement.
			DomainClassXmlSerializer targetClassSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
#if DEBUG
			Debug.Assert(targetClassSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
#endif
			string qualifiedName = targetClassSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetClassSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!String.IsNullOrEmpty(targetQualifier))
			{
				// Get the serializer for sourceElement.
				DomainClassXmlSerializer sourceClassSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
#if DEBUG
				Debug.Assert(sourceClassSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
#endif
				string sourceQualifier = sourceClassSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				if (String.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
#if DEBUG
					Debug.Assert(qualifiedName.StartsWith(targetQualifier + "/", StringComparison.CurrentCulture));
#endif
					string tempString = qualifiedName.Substring(targetQualifier.Length + 1);
					if (!SimpleMonikerResolver.IsFullyQualified(tempString))
						qualifiedName = tempString;
				}
			}

			return qualifiedName;
		}

		/// <summary>
		/// Determine whether the qualified name of the element is serialized. It should return false for abstract element class since
		/// serialized element will not contain Id property. The default implementation returns false. 
		/// </summary>
		public
		override
		bool
		SerializesId
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Determine whether the moniker of the element is serialized in the full form (starting from root element). The default implementation returns true. 
		/// </summary>
		public
		override
		bool
		UsesFullForm
		{
			get
			{
				return true;
			}
		}
	}
}
