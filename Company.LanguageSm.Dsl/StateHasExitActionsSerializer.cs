#pragma warning disable 1591, 0108, 0162
namespace Company.LanguageSm
{
	/// <summary>
	/// Serializer for the link from a State to its ExitAction. Only reading is supported here:
	/// Write throws NotSupportedException, WriteMoniker reports that the link cannot be written as
	/// a moniker, and CreateMonikerInstance throws.
	/// </summary>
	public class StateHasExitActionsSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		private global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		private global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		
		#region Constructor
		public StateHasExitActionsSerializer()
			: base()
		{
		}
		#endregion
		
		#region Property Accessors
		
		/// <summary>
		/// Gets the XML tag name to serialize the StateHasExitActions element to.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return @"stateHasExitActions"; }
		}
		
		/// <summary>
		/// Gets the XML tag name to serialize the StateHasExitActions element to as a Moniker.
		/// </summary>
		public override string MonikerTagName
		{
			// Empty means this class has no moniker tag; see TryCreateMonikerInstance.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}
		
		/// <summary>
		/// Gets the XML attribute name to serialize the StateHasExitActions element to as a Moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; }
		}
		#endregion
		
		#region Method Overrides
		
		/// <summary>
		/// Reads a StateHasExitActions element from the provided reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The existing StateHasExitActions element that we are reading into.</param>
		/// <param name="reader">The reader to read the element from.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{			
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			// The assert only stops Debug builds. The throw enforces the same rule in Release
			// builds.
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			
			// Read attributes into DomainProperty values on the element
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// Once the context has failed, nothing more is parsed. The final Skip still runs, so
			// the reader always ends up past this element.
			if (!serializationContext.Result.Failed)
			{
				// An empty link element has no ExitAction child, so the link cannot be completed
				// and is reported as dangling.
				if (!reader.IsEmptyElement)
				{
					// Skip to the first child element.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					
					// The role player must be read before the loop below. Otherwise the ExitAction
					// element would be taken as an unexpected sub-element and skipped, and the
					// link would be left dangling.
					ReadTargetRolePlayer(serializationContext, element, reader);
					
					// ReadElements does nothing in this class. Any element still present at this
					// point is reported as unexpected and skipped, one per pass, so the loop
					// always advances and ends at the end tag or at EOF.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						// Read sub-elements as required
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							LanguageSmSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					LanguageSmSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, @"StateHasExitActions");
				}
			}
			
			// Move past end element or empty element.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Reads the State role player from a StateHasExitActions element from the provided reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The existing StateHasExitActions element, and the parent of the role player, that we are reading into.</param>
		/// <param name="reader">The reader to read the role player from.</param>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			
			Microsoft.VisualStudio.Modeling.ModelElement roleChild = null;
			
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(ExitAction.DomainClassId);
			global::System.Diagnostics.Debug.Assert(childSerializer != null, "Cannot find serializer for ExitAction!");
			
			// Elements that the ExitAction serializer rejects are reported and skipped until one
			// is accepted. The loop stops on failure, at EOF, or at the first node that is not an
			// element.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// TryCreateInstance returns null for any tag it does not recognise, which sends
				// the element to the else branch below.
				roleChild = childSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (roleChild != null)
				{
					// The link was built with placeholder role assignments in CreateInstance, so
					// the ExitAction role must be set here before the child's own content is read.
					// The State role is not set by this method.
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as Microsoft.VisualStudio.Modeling.ElementLink, StateHasExitActions.ExitActionDomainRoleId, roleChild);
					
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer grandChildSerializer = serializationContext.Directory.GetSerializer(roleChild.GetDomainClass().Id);
					global::System.Diagnostics.Debug.Assert(grandChildSerializer != null, "Cannot find serializer for " + roleChild.GetDomainClass().Name + "!");
					// The role player reads its own content and advances the reader past it, using
					// the serializer for its actual class. That class may derive from ExitAction.
					grandChildSerializer.Read(serializationContext, roleChild, reader);
					// Only the first child that the ExitAction serializer accepts becomes the role
					// player. Any later elements are left for the loop in Read, which hands them
					// to ReadElements and then reports and skips them.
					break;
				}
				else
				{
					LanguageSmSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}
			
			// This is reached when no child was accepted, either because there were no elements or
			// because all of them were skipped. The link still exists but has no ExitAction.
			if (roleChild == null)
			{
				LanguageSmSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, @"StateHasExitActions");
			}
		}
		
		/// <summary>
		/// Reads data from attributes of the current XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The existing StateHasExitActions element that we are reading into.</param>
		/// <param name="reader">The reader to read the element from.</param>
		protected virtual void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		}
		
		/// <summary>
		/// Reads data from a child custom sub-element from a StateHasExitActions element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The existing StateHasExitActions element that we are reading into.</param>
		/// <param name="reader">The reader to read the element from.</param>
		protected virtual void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
		}
		
		/// <summary>
		/// Attempts to create an instance of StateHasExitActions from the provided reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read the element from.</param>
		/// <param name="partition">The partition to create the element in (if it is not a link class).</param>
		/// <returns>The model element instance.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		
		/// <summary>
		/// Attempts to create an instance of StateHasExitActions or a derived class from the provided reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read the element from.</param>
		/// <param name="partition">The partition to create the element in (if it is not a link class).</param>
		/// <returns>The ElementLink instance.</returns>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as Microsoft.VisualStudio.Modeling.ElementLink;
		}
		
		/// <summary>
		/// Attempts to create an instance of StateHasExitActions (or a derived class, depending on derivedTypesOnly) from the provided reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read the element from.</param>
		/// <param name="partition">The partition to create the element in (if it is not a link class).</param>
		/// <param name="derivedTypesOnly">Whether to only return instance of derived classes,
		///		and not the base class itself.</param>
		/// <returns>The model element instance.</returns>
		private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			Microsoft.VisualStudio.Modeling.ModelElement elem = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// When derivedTypesOnly is true, the base tag never matches here, so only a tag
				// registered for a derived class can produce an instance. Tags are compared with
				// the current culture and are case-sensitive.
				if (!derivedTypesOnly && global::System.String.Compare(tagName, XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					elem = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The lookup table is built lazily on the first tag that does not match and is
					// then cached for the life of this serializer. Classes added after that point
					// will not appear in it.
					if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					global::System.Diagnostics.Debug.Assert(derivedClasses != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// An unknown tag yields null rather than an error, so the caller decides
					// whether the element is unexpected.
					if (derivedClasses.TryGetValue(tagName, out derivedClass) && derivedClass != null)
					{
						StateHasExitActionsSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as StateHasExitActionsSerializer;
						global::System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
		
						elem = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return elem;
		}
		
		/// <summary>
		/// Creates an instance of StateHasExitActions from the provided reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read the element from.</param>
		/// <param name="partition">The partition to create the element in (if it is not a link class).</param>
		/// <returns>The model element instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Both roles start as placeholders. The ExitAction role is filled by
			// ReadTargetRolePlayer; the State role is expected to be filled by whatever reads the
			// link in its parent context.
			return new StateHasExitActions(partition, new[]{	Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(StateHasExitActions.StateDomainRoleId), Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(StateHasExitActions.ExitActionDomainRoleId)});
		}
		
		/// <summary>
		/// Construct a lookup table between XmlTagName and derived classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(derivedClasses == null);
			derivedClasses = new global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
		
			Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClass;
			rootDomainClass = domainDataDirectory.GetDomainClass(StateHasExitActions.DomainClassId);
			global::System.Diagnostics.Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> descendants = rootDomainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in descendants)
				{
					global::System.Type implType = derivedClass.ImplementationClass;
					// Abstract descendants are left out because they cannot be instantiated from a
					// tag.
					if (!implType.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							// Descendants whose serializer has no tag name cannot be matched by a
							// tag, so they are not added.
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two descendants sharing one tag would make lookup ambiguous. Add
								// throws on a duplicate key even when this assert is compiled out.
								global::System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, derivedClass);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Attempts to create an instance of Moniker from the provided reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read the element from.</param>
		/// <param name="sourceRolePlayer">The source role player of the Moniker being created.</param>
		/// <param name="relDomainClassId">The ID of the element.s type (or relationship) that we are creating.</param>
		/// <param name="partition">The partition to create the element in (if it is not a relationship).</param>
		/// <returns>The model element instance.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			
			Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// MonikerTagName is empty for this class. A real element's LocalName is not empty,
				// so this branch cannot match, and only a derived class's moniker tag can lead to
				// a moniker.
				if (global::System.String.Compare(tagName, MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This table is built lazily and cached in the same way as derivedClasses.
					// Unlike that table, abstract classes are not filtered out here.
					if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					global::System.Diagnostics.Debug.Assert(derivedClassMonikers != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(tagName, out derivedClass) && derivedClass != null)
					{
						StateHasExitActionsSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as StateHasExitActionsSerializer;
						global::System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
		
						moniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			
			return moniker;
		}
		
		/// <summary>
		/// Creates an instance of Moniker from the provided reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The reader to read the element from.</param>
		/// <param name="sourceRolePlayer">The source role player of the Moniker being created.</param>
		/// <param name="relDomainClassId">The ID of the element.s type (or relationship) that we are creating.</param>
		/// <param name="partition">The partition to create the element in (if it is not a relationship).</param>
		/// <returns>The model element instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Monikers to this link are refused; this class has no moniker form.
			throw new global::System.NotSupportedException();
		}
		
		/// <summary>
		/// Construct a lookup table between MonikerTagName and derived moniker classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			
			Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClass;
			rootDomainClass = domainDataDirectory.GetDomainClass(StateHasExitActions.DomainClassId);
			global::System.Diagnostics.Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = rootDomainClass.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in derivedClasses)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							global::System.Diagnostics.Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, derivedClass);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Writes StateHasExitActions as a moniker to the provided writer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The StateHasExitActions element that we are writing from.</param>
		/// <param name="writer">The writer to write the moniker to.</param>
		/// <param name="sourceRolePlayer">The source role player that initiated the request to write this element as moniker.</param>
		/// <param name="relSerializer">If the element is a relationship being serialized as attribute, then this is the parent serializer of the attribute. Null otherwise.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			LanguageSmSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "StateHasExitActions");
		}
		
		/// <summary>
		/// Writes a StateHasExitActions element to the provided writer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The StateHasExitActions element that we are writing from.</param>
		/// <param name="writer">The writer to write the element to.</param>
		/// <param name="rootElementSettings">The settings for writing a root element.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// The link is never written as a standalone element by this serializer.
			throw new global::System.NotSupportedException();
		}
		
		/// <summary>
		/// Writes StateHasExitActions properties as attributes at the current position from the provided writer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The StateHasExitActions element that we are writing from.</param>
		/// <param name="writer">The writer to write the attributes to.</param>
		protected virtual void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
		}
		
		/// <summary>
		/// Writes data from a child custom sub-element for a StateHasExitActions element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The StateHasExitActions element that we are writing from.</param>
		/// <param name="writer">The writer to write the element's child element to.</param>
		protected virtual void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
		}
		
		/// <summary>
		/// Calculates the Qualified Name (QName) of the StateHasExitActions element.
		/// </summary>
		/// <param name="directory">Serializer Directory.</param>
		/// <param name="element">The element we are serializing.</param>
		/// <returns>The QName of the element's child.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			
			StateHasExitActions caller = element as StateHasExitActions;
			global::System.Diagnostics.Debug.Assert(caller != null, @"Expecting an instance of StateHasExitActions!");
			// The qualified name is taken from the State side of the link. A link with no State
			// gets an empty name rather than an exception.
			Microsoft.VisualStudio.Modeling.ModelElement directRole = caller.State;
			if (directRole != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(directRole.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + directRole.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, directRole);
			}
			else
			{
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Calculates the Moniker Qualifier of the StateHasExitActions element.
		/// </summary>
		/// <param name="directory">Serializer Directory.</param>
		/// <param name="element">The element we are serializing.</param>
		/// <returns>The Moniker Qualifier of the element's child.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			
			StateHasExitActions caller = element as StateHasExitActions;
			global::System.Diagnostics.Debug.Assert(caller != null, @"Expecting an instance of StateHasExitActions!");
			// The moniker qualifier is delegated to the State's serializer, the same way
			// CalculateQualifiedName works. It is empty when there is no State.
			Microsoft.VisualStudio.Modeling.ModelElement directRole = caller.State;
			if (directRole != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(directRole.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + directRole.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, directRole);
			}
			else
			{
				return string.Empty;
			}
		}
		#endregion
		
		#region Custom serialization settings
		/// <summary>
		/// Whether the serializer serializes the id of an element.
		/// </summary>
		public override bool SerializesId
		{
			// No id attribute is written or read for this link, so it cannot be referenced by id.
			get { return false; }
		}
		
		/// <summary>
		/// Whether the serializer uses the full form when serializing the element with respect to its parent.
		/// </summary>
		public override bool UsesFullForm
		{
			// False selects the short form relative to the parent, so the link's tag is not
			// written around its target.
			get { return false; }
		}
		#endregion
	}
}
