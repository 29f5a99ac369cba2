namespace Company.LanguageSm
{
	using System;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Xml;
	using System.Diagnostics;
	
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	
	// Disable warning 618 - "Obsolete: This type or member has been replaced"
	// Disable warning 672 - "Obsolete: This type or member is obsolete. Please use the DepthFirstStore<ElementType> to take advantage of improved performance when iterating deeply nested stores"
	#pragma warning disable 618, 672
	
	/// <summary>
	/// The StateHasEntryActions Serializer
	/// </summary>
	
	public class StateHasEntryActionsSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		public StateHasEntryActionsSerializer()
			: base()
		{
		}
		
		public override string XmlTagName
		{
			[DebuggerStepThrough()]
			get { return "stateHasEntryActions"; }
		}
		
		public override string MonikerTagName
		{
			[DebuggerStepThrough()]
			get { return string.Empty; } // No monikers for relationship types
		}
		
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough()]
			get { return string.Empty; } // No monikers for relationship types
		}
		
		#region Deserialize
		// ===========================================================================
		//  Deserialize
		// ===========================================================================
		/// <summary>
		/// Deserializes an instance of type <see cref="StateHasEntryActions"/>.
		/// </summary>
		
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					
					// The target role player must be the first child element, so it is read before
					// any other child elements.
					SerializationUtilities.SkipToFirstChild(reader);
					ReadTargetRolePlayer(serializationContext, element, reader);
					
					// ReadElements does nothing here, so every remaining child element is reported
					// as unexpected and skipped. Each pass either skips an element or stops, which
					// keeps this loop from spinning on the same node.
					while (!serializationContext.Result.Failed &&
						!reader.EOF &&
						reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							//Unexpected xml element :{0}
							LanguageSmSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					//Dangling relationship
					LanguageSmSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "StateHasEntryActions");
				}
			}
			
			// Skip the current element regardless of what happened and return it to the parent for processing
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Deserialize all target role players.  Called after properties and attributes have been deserialized.
		/// </summary>
		
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			
			// A ModelElement is the minimum type that can be read here.
			ModelElement modelElement = null;
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(EntryAction.DomainClassId);
			Debug.Assert(serializer != null, "Cannot find serializer for EntryAction!");

			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				modelElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (modelElement != null)
				{
					// The link was created with placeholder role players; this fills the entry
					// action role before the child is read, so the child's own Read sees an
					// element already attached to its link.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, StateHasEntryActions.EntryActionDomainRoleId, modelElement);
					DomainClassXmlSerializer modelElementSerializer = serializationContext.Directory.GetSerializer(modelElement.GetDomainClass().Id);
					Debug.Assert(modelElementSerializer != null, "Cannot find serializer for " + modelElement.GetDomainClass().Name + "!");
					modelElementSerializer.Read(serializationContext, modelElement, reader);
					// Only the first element this serializer can create becomes the role player;
					// any later sibling elements are left for the loop in Read, where they are
					// reported as unexpected and skipped.
					break;
				}
				
				//Unexpected xml element :{0}
				LanguageSmSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				
				SerializationUtilities.Skip(reader);
			}

			// Reached when no child element could be created as an EntryAction, including when the
			// loop ended at once on a non-element node or end of file. The link is then left with
			// a placeholder for its entry action role.
			if (modelElement == null)
			{
				//Dangling relationship
				LanguageSmSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "StateHasEntryActions");
			}
		}
		
		/// <summary>
		/// Deserialize or MetaAttribute properties into the model.
		/// </summary>
		
		
		protected virtual void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
		}
		
		/// <summary>
		/// Deserialize all child elements.  Called after properties and attributes have been deserialized.
		/// </summary>
		
		
		protected virtual void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
		}
		
		/// <summary>
		/// Creates an instance of type <see cref="StateHasEntryActions"/>.
		/// </summary>
		
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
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
		/// Creates an instance of type <see cref="StateHasEntryActions"/> or any of its derived types.
		/// </summary>
		
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		
		private ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				
				string qualifiedTagName = reader.LocalName;
				// With derivedTypesOnly false, a tag matching XmlTagName creates this exact type;
				// any other tag, or any tag when only derived types are wanted, is looked up among
				// descendants. The comparison is culture-sensitive, matching the comparer used for
				// the lookup table.
				if (!derivedTypesOnly && string.Compare(qualifiedTagName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// handle derived types
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedClass = null;
					// Tags with no entry give a null result rather than an error, so the caller
					// decides how to report content it cannot place.
					if (derivedClasses.TryGetValue(qualifiedTagName, out derivedClass) && derivedClass != null)
					{
						// The derived type's own serializer creates the instance, so a derived
						// link gets its own constructor and role assignments.
						StateHasEntryActionsSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as StateHasEntryActionsSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}
		
		/// <summary>
		/// Construct an instance of type <see cref="StateHasEntryActions"/>.
		/// </summary>
		
		
		protected override ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			Partition partitionTemp = partition;
			// Both roles start as placeholders because the state and the entry action are not
			// known yet when the element tag is first seen; ReadTargetRolePlayer fills the entry
			// action later.
			return new StateHasEntryActions(partitionTemp, new RoleAssignment[]  {
			                RoleAssignment.CreatePlaceholderRoleAssignment(StateHasEntryActions.StateDomainRoleId),
			                RoleAssignment.CreatePlaceholderRoleAssignment(StateHasEntryActions.EntryActionDomainRoleId)});
		}
		
		/// <summary>
		/// Construct a lookup table for all valid XmlTagName for the derived classes of type <see cref="StateHasEntryActions"/>.
		/// </summary>
		
		
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// Keys are XML tag names; a tag shared by two derived types would trip the assertion
			// below in debug builds and throw on Add otherwise.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(StateHasEntryActions.DomainClassId);
			Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo child in allDerivedClasses)
				{
					Type instanceType = child.ImplementationClass;
					// Abstract classes cannot be instantiated from XML, so they get no tag entry.
					if (!instanceType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							// Serializers without a tag name cannot be matched from XML and are
							// left out.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								derivedClasses.Add(xmlTagName, child);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Deserialize the moniker model element when <see cref="StateHasEntryActions"/> was the active serializer.
		/// </summary>
		
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			
			Microsoft.VisualStudio.Modeling.Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				
				string qualifiedTagName = reader.LocalName;
				// MonikerTagName is empty for this type, so a real element tag never matches here
				// and only derived types that define a moniker tag can produce a moniker.
				if (string.Compare(qualifiedTagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// handle derived types
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(qualifiedTagName, out derivedClass) && derivedClass != null)
					{
						StateHasEntryActionsSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as StateHasEntryActionsSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Create a StateHasEntryActions moniker instance.
		/// </summary>
		
		
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// There are no monikers for relationship types, so we should throw here.
			throw new System.NotSupportedException();
		}
		
		
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			// Unlike the element table, abstract classes are not skipped here, since only the
			// moniker tag is needed.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(StateHasEntryActions.DomainClassId);
			Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo child in allDerivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(child.Id);
					if (serializer != null)
					{
						string xmlTagName = serializer.MonikerTagName;
						// Serializers with an empty moniker tag, including this one, add no entry.
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(xmlTagName));
							derivedClassMonikers.Add(xmlTagName, child);
						}
					}
				}
			}
		}
		
		#endregion // Deserialize

		#region Serialize
		// ===========================================================================
		//  Serialize
		// ===========================================================================
		/// <summary>
		/// Serialize a moniker for <see cref="StateHasEntryActions"/> in the active serializer.
		/// </summary>
		
		
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// There are no monikers for relationship types, so we write out an
			// error message here and bail out.
			//Cannot write a moniker for this element type: {0}
			LanguageSmSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "StateHasEntryActions");
		}

		/// <summary>
		/// Serialize an instance of type <see cref="StateHasEntryActions"/>.
		/// </summary>
		
		
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// Root element serialization is not a supported operation on relationship types.
			throw new System.NotSupportedException();
		}
		
		/// <summary>
		/// Serialize all properties and MetaAttributes belonging to the model element instance as attributes of the XmlWriter.
		/// </summary>
		
		
		protected virtual void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
		}
		
		/// <summary>
		/// Serialize all child elements of type <see cref="Microsoft.VisualStudio.Modeling.ModelElement"/>.
		/// </summary>
		
		
		protected virtual void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
		}
		
		/// <summary>
		/// Calculates the qualified name of the Relationship for MonikerPaths.
		/// </summary>
		
		
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			// The (typed) relationship doesn't have a moniker itself, so we return the qualified name
			// of the source role player.
			StateHasEntryActions relationship = element as StateHasEntryActions;
			Debug.Assert(relationship != null, "Expecting an instance of StateHasEntryActions!");
			ModelElement source = relationship.State;
			if (source != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(source.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + source.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, source);
			}
			return string.Empty;
		}

		/// <summary>
		/// Retrieves the Qualifier of the Relationship for a MonikerPath if it exists.
		/// </summary>
		
		
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			// The (typed) relationship doesn't have a moniker itself, so we return the moniker
			// qualifier of the source role player.
			StateHasEntryActions relationship = element as StateHasEntryActions;
			Debug.Assert(relationship != null, "Expecting an instance of StateHasEntryActions!");
			ModelElement source = relationship.State;
			if (source != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(source.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + source.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, source);
			}
			return string.Empty;
		}
		#endregion // Serialize
		
		// ===========================================================================
		//  SerializationBehavior Configuration
		// ===========================================================================
		public override bool SerializesId { get { return false; } }
		public override bool UsesFullForm { get { return false; } }
	}
}
