namespace Company.LanguageSM
{
    /// <summary>
    /// Serializer StateHasExitActionSerializer for relationship StateHasExitAction
    /// </summary>
    public class StateHasExitActionSerializer : global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
    {
        #region Instance members

        #region Protected

        /// <summary>
        /// Resets serializer.
        /// </summary>
        public override void Reset()
        {
            // Clears the lazily built tag and moniker lookup tables as well, so the next use
            // rebuilds them from the serializer directory current at that time rather than reusing
            // entries gathered earlier.
            base.Reset();
            // Setting this to null is what makes InternalTryCreateInstance rebuild the table on
            // its next call.
            derivedClasses = null;
            // Setting this to null is what makes TryCreateMonikerInstance rebuild the table on its
            // next call.
            derivedClassMonikers = null;
        }

        /// <summary>
        /// A lookup table that maps element tag names to the respective <see cref="DomainClassInfo"/> instances.
        /// </summary>
        private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>/*!*/ derivedClasses;

        #endregion

        #region Private

        /// <summary>
        /// A lookup table that maps element qualified names (aka monikers) to the respective <see cref="DomainClassInfo"/> instances.
        /// </summary>
        private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>/*!*/ derivedClassMonikers;

        #endregion

        #endregion

        #region Constructor, Destructor, Finalizer

        /// <summary>
        /// Initializes a new instance of the StateHasExitActionSerializer class.
        /// </summary>
        public StateHasExitActionSerializer()
            : base()
        {
        }

        #endregion

        #region XML tags / attributes

        /// <summary>
        /// The XML tag name.
        /// </summary>
        public override string/*!*/ XmlTagName
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return "stateHasExitAction";
            }
        }

        /// <summary>
        /// The element moniker XML tag name.
        /// </summary>
        public override string/*!*/ MonikerTagName
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return "stateHasExitActionMoniker";
            }
        }

        /// <summary>
        /// The element moniker XML attribute name.
        /// </summary>
        public override string/*!*/ MonikerAttributeName
        {
            [global::System.Diagnostics.DebuggerStepThrough]
            get
            {
                return "Id";
            }
        }

        #endregion

        #region Deserialization

        /// <summary>
        /// Reads the serialization state of a model element from a file.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">An element corresponding to the XML element. If <c>null</c>, the element must be created.</param>
        /// <param name="reader">The XmlReader for this class.</param>
        public override void/*!*/ Read(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ element, global::System.Xml.XmlReader/*!*/ reader)
        {
            global::System.Diagnostics.Debug.Assert(serializationContext != null);

            if (serializationContext == null)
                throw new global::System.ArgumentNullException("serializationContext");

            global::System.Diagnostics.Debug.Assert(element != null);

            if (element == null)
                throw new global::System.ArgumentNullException("element");

            global::System.Diagnostics.Debug.Assert(reader != null);

            if (reader == null)
                throw new global::System.ArgumentNullException("reader");

            // Attributes must be consumed while the reader is still on the relationship's start
            // tag; moving to the first child before this would lose them.
            ReadPropertiesFromAttributes(serializationContext, element, reader);

            if (!serializationContext.Result.Failed)
            {
                // The exit action is stored as a child element, so a self-closing relationship tag
                // cannot carry a target role player and is reported as dangling.
                if (!reader.IsEmptyElement)
                {
                    // Moves onto the first child so that extensions, then the target role player,
                    // then any further elements are read in the same order Write emits them.
                    global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

                    // Extensions are read before the target role player because Write places them
                    // ahead of the nested exit action.
                    LanguageSMSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

                    ReadTargetRolePlayer(serializationContext, element, reader);

                    // Each pass must either consume an element or skip it; otherwise the loop
                    // would stay on the same node indefinitely.
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
                    {
                        ReadElements(serializationContext, element, reader);

                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
                        {
                            // ReadElements left the reader on an element it did not recognise, so
                            // the element is reported and skipped, keeping the loop moving.
                            LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

                            global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                        }
                    }
                }
                else
                {
                    // An empty relationship element is reported but still consumed by the Skip
                    // below, so reading continues with the next sibling.
                    LanguageSMSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "StateHasExitAction");
                }
            }

            // Runs on every path, including failure, so the caller always finds the reader
            // positioned after this relationship element.
            global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);

            return;
        }

        /// <summary>
        /// Reads the target role player from a file.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">An element corresponding to the XML element.</param>
        /// <param name="reader">The XmlReader for this class.</param>
        protected virtual void ReadTargetRolePlayer(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ element, global::System.Xml.XmlReader/*!*/ reader)
        {
            global::System.Diagnostics.Debug.Assert(serializationContext != null);

            if (serializationContext == null)
                throw new global::System.ArgumentNullException("serializationContext");

            global::System.Diagnostics.Debug.Assert(element != null);

            if (element == null)
                throw new global::System.ArgumentNullException("element");

            global::System.Diagnostics.Debug.Assert(reader != null);

            if (reader == null)
                throw new global::System.ArgumentNullException("reader");

            global::Microsoft.VisualStudio.Modeling.ModelElement targetRolePlayer = null;

            // The target must be an ExitAction or one of its descendants, so the ExitAction
            // serializer decides which child tags can start a target role player.
            global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(global::Company.LanguageSM.ExitAction.DomainClassId);
            global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for ExitAction!");
            // Scans child elements until one can be turned into an exit action; unrecognised
            // children ahead of it are reported and skipped.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
            {
                //No explicit target role provider found, first child element is root element of the target role provider
                targetRolePlayer = serializer.TryCreateInstance(serializationContext, reader, element.Partition);

                // A null result means the current child tag is not an ExitAction tag, not that
                // reading failed, so the scan goes on with the next sibling.
                if (targetRolePlayer != null)
                {
                    //Set the target role provider
                    global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as global::Microsoft.VisualStudio.Modeling.ElementLink, global::Company.LanguageSM.StateHasExitAction.ExitActionDomainRoleId, targetRolePlayer);

                    // The serializer is looked up again by the created element's own class, so a
                    // derived exit action is read with its own serializer and not with the base
                    // one.
                    global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
                    global::System.Diagnostics.Debug.Assert(targetRolePlayerSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
                    targetRolePlayerSerializer.Read(serializationContext, targetRolePlayer, reader);

                    // At most one target role player is read; any elements after it are left for
                    // the caller's ReadElements loop.
                    break;
                }

                LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

                global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
            }

            // Reached when no child could be created as an exit action, including when every child
            // was skipped; the link then has no target and is reported as dangling.
            if (targetRolePlayer == null)
            {
                LanguageSMSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "StateHasExitAction");
            }

            return;
        }

        /// <summary>
        /// Reads properties of a class/relationship encoded as attributes.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">An element corresponding to the XML element relationship.</param>
        /// <param name="reader">The XmlReader for this class.</param>
        protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ element, global::System.Xml.XmlReader/*!*/ reader)
        {
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);

            return;
        }

        /// <summary>
        /// Reads the serialization state of a model element from a file.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">An element corresponding to the XML element. If <c>null</c>, the element must be created.</param>
        /// <param name="reader">The XmlReader for this class.</param>
        protected override void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ element, global::System.Xml.XmlReader/*!*/ reader)
        {
            base.ReadElements(serializationContext, element, reader);

            return;
        }

        /// <summary>
        /// Creates an instance of <c>StateHasExitAction</c> relationship from class encoded in <paramref name="callbackInterface"/>.
        /// </summary>
        /// <param name="serializationContext">The current serialization context.</param>
        /// <param name="reader">The XML element possibly representing an instance of a DomainClass StateHasExitAction.</param>
        /// <param name="partition">The <see cref="Partition"/> to create the element in.</param>
        /// <returns>An instance of the DomainClass StateHasExitAction that was read, otherwise <c>null</c>.</returns>
        public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
        {
            global::System.Diagnostics.Debug.Assert(serializationContext != null);

            if (serializationContext == null)
                throw new global::System.ArgumentNullException("serializationContext");

            global::System.Diagnostics.Debug.Assert(reader != null);

            if (reader == null)
                throw new global::System.ArgumentNullException("reader");

            global::System.Diagnostics.Debug.Assert(partition != null);

            if (partition == null)
                throw new global::System.ArgumentNullException("partition");

            // Passing false lets the relationship's own tag match as well as the tags of derived
            // relationships.
            return InternalTryCreateInstance(serializationContext, reader, partition, false);
        }

        /// <summary>
        /// Creates an instance of <c>StateHasExitAction</c> relationship from class encoded in <paramref name="callbackInterface"/>.
        /// </summary>
        /// <param name="serializationContext">The current serialization context.</param>
        /// <param name="reader">The XML element possibly representing an instance of a DomainClass StateHasExitAction.</param>
        /// <param name="partition">The <see cref="Partition"/> to create the element in.</param>
        /// <returns>An instance of the DomainClass StateHasExitAction that was read, otherwise <c>null</c>.</returns>
        public override global::Microsoft.VisualStudio.Modeling.ElementLink/*?*/ TryCreateDerivedInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
        {
            global::System.Diagnostics.Debug.Assert(serializationContext != null);

            if (serializationContext == null)
                throw new global::System.ArgumentNullException("serializationContext");

            global::System.Diagnostics.Debug.Assert(reader != null);

            if (reader == null)
                throw new global::System.ArgumentNullException("reader");

            global::System.Diagnostics.Debug.Assert(partition != null);

            if (partition == null)
                throw new global::System.ArgumentNullException("partition");

            // Passing true ignores this serializer's own tag, so only a derived relationship tag
            // produces an instance here.
            return InternalTryCreateInstance(serializationContext, reader, partition, true) as global::Microsoft.VisualStudio.Modeling.ElementLink;
        }

        private global::Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::System.Xml.XmlReader/*!*/ reader, global::Microsoft.VisualStudio.Modeling.Partition/*!*/ partition, bool derivedTypesOnly)
        {
            global::Microsoft.VisualStudio.Modeling.ModelElement relationship = null;

            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
            {
                string elementName = reader.LocalName;

                // Compared with the current culture, so the tag must match XmlTagName exactly as
                // that comparison defines it.
                if (!derivedTypesOnly && string.Compare(elementName, XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
                {
                    relationship = CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // The table is built on first use and kept until Reset, so its cost is paid
                    // once for each loading pass.
                    if (this.derivedClasses == null)
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);

                    global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = null;
                    // An unknown tag leaves relationship null, which callers read as "this element
                    // is not a StateHasExitAction".
                    if (this.derivedClasses.TryGetValue(elementName, out classInfo) && classInfo != null)
                    {
                        // Derived relationship serializers are expected to derive from this class,
                        // so the cast can call their CreateInstance.
                        global::Company.LanguageSM.StateHasExitActionSerializer derivedSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as global::Company.LanguageSM.StateHasExitActionSerializer;
                        global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
                        relationship = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }

            return relationship;
        }

        /// <summary>
        /// Creates an instance of <c>StateHasExitAction</c> relationship from class encoded in <paramref name="classInfo"/>.
        /// </summary>
        /// <param name="serializationContext">The current serialization context.</param>
        /// <param name="reader">The XML element possibly representing an instance of a DomainClass StateHasExitAction.</param>
        /// <param name="partition">The <see cref="Partition"/> to create the element in.</param>
        /// <returns>A relationship instance of the DomainClass StateHasExitAction that was read, otherwise <c>null</c>.</returns>
        protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::System.Xml.XmlReader/*!*/ reader, global::Microsoft.VisualStudio.Modeling.Partition/*!*/ partition)
        {
            global::System.Guid id;

            // The Id attribute becomes the link's identity in the store, so monikers written
            // elsewhere in the file can find it.
            string idStr = reader.GetAttribute("Id");

            try
            {
                // A missing or empty Id does not stop loading: a fresh Guid is generated and a
                // warning records it, but monikers that referred to the old identity will not
                // resolve to this link.
                if (global::System.String.IsNullOrEmpty(idStr))
                {
                    id = global::System.Guid.NewGuid();
                    LanguageSMSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
                }
                else
                {
                    // Throws FormatException for text that is not a Guid in a recognised layout;
                    // the catch blocks below turn that into a reported invalid value and a null
                    // result.
                    id = new global::System.Guid(idStr);
                }

                // Both ends start as placeholders because neither role player exists yet;
                // ReadTargetRolePlayer fills in the exit action end, and the state end is assigned
                // by the code that reads the owning state.
                global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments = {
			global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::Company.LanguageSM.StateHasExitAction.StateDomainRoleId),
			global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::Company.LanguageSM.StateHasExitAction.ExitActionDomainRoleId)
		};
                // The Id is passed as a property assignment so the link is created with the saved
                // identity instead of a newly generated one.
                return new global::Company.LanguageSM.StateHasExitAction(partition, roleAssignments, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] { new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id) });
            }
            catch (global::System.ArgumentNullException)
            {
                // An exception of this type reports the same invalid-Id message as a malformed
                // value, so the caller sees a single kind of error for a bad Id.
                LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idStr);
            }
            catch (global::System.FormatException)
            {
                LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idStr);
            }
            catch (global::System.OverflowException)
            {
                LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), idStr);
            }

            // In case of a failure, return null.
            return null;
        }

        /// <summary>
        /// Constructs a lookup table that maps element tag names to the respective <see cref="DomainClassInfo"/> instances.
        /// </summary>
        /// <param name="serializationContext">The current serialization context.</param>
        /// <param name="domainDataDirectory">The domain data directory.</param>
        private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory/*!*/ domainDataDirectory)
        {
            // Built only once between resets; a second call without Reset would trip this
            // assertion.
            global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);

            // Keyed by XML tag name, so each concrete derived relationship must have a tag
            // distinct from the others.
            this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

            global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::Company.LanguageSM.StateHasExitAction.DomainClassId);
            global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

            global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
            if (derivedDomainClasses != null)
            {
                foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in derivedDomainClasses)
                {
                    global::System.Type implementationType = derivedDomainClass.ImplementationClass;

                    // Abstract classes are left out because an element cannot be created for them,
                    // so their tags are never matched.
                    if (!implementationType.IsAbstract)
                    {
                        global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);

                        if (derivedSerializer != null)
                        {
                            string derivedXmlTagName = derivedSerializer.XmlTagName;
                            // A derived serializer with no tag name is left out, since it could
                            // never match an element name.
                            if (!string.IsNullOrEmpty(derivedXmlTagName))
                            {
                                // Two derived classes with the same tag fail this check in debug
                                // builds, and Dictionary.Add throws ArgumentException in all
                                // builds.
                                System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(derivedXmlTagName));
                                this.derivedClasses.Add(derivedXmlTagName, derivedDomainClass);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a moniker instance for an automatically resolved relationship from class encoded in <paramref name="classInfo"/>.
        /// </summary>
        /// <param name="serializationContext">The current serialization context.</param>
        /// <param name="reader">The XML element possibly representing an instance of a moniker.</param>
        /// <param name="sourceRolePlayer">The source role player.</param>
        /// <param name="relDomainClassId">The relationship DomainClass id.</param>
        /// <param name="partition">The partition to create the relationship in.</param>
        /// <returns>A relationship moniker instance of the DomainClass StateHasExitAction that was read, otherwise <c>null</c>.</returns>
        public override global::Microsoft.VisualStudio.Modeling.Moniker/*?*/ TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::System.Xml.XmlReader/*!*/ reader, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition/*!*/ partition)
        {
            global::System.Diagnostics.Debug.Assert(serializationContext != null);

            if (serializationContext == null)
                throw new global::System.ArgumentNullException("serializationContext");

            global::System.Diagnostics.Debug.Assert(reader != null);

            if (reader == null)
                throw new global::System.ArgumentNullException("reader");

            global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);

            if (sourceRolePlayer == null)
                throw new global::System.ArgumentNullException("sourceRolePlayer");

            global::System.Diagnostics.Debug.Assert(partition != null);

            if (partition == null)
                throw new global::System.ArgumentNullException("partition");

            global::Microsoft.VisualStudio.Modeling.Moniker moniker = null;

            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
            {
                string elementName = reader.LocalName;

                // Only the moniker tag is accepted here, not XmlTagName, so a full relationship
                // element at this position yields null.
                if (string.Compare(elementName, MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
                {
                    moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Unlike the tag table, this one also takes in abstract classes, since a
                    // reference only names an existing link and never creates one.
                    if (this.derivedClassMonikers == null)
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

                    global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = null;
                    if (this.derivedClassMonikers.TryGetValue(elementName, out classInfo) && classInfo != null)
                    {
                        global::Company.LanguageSM.StateHasExitActionSerializer derivedSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as global::Company.LanguageSM.StateHasExitActionSerializer;
                        global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
                        moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }

            return moniker;
        }

        /// <summary>
        /// Creates a relationship moniker instance for an automatically resolved relationship from class encoded in <paramref name="classInfo"/>.
        /// </summary>
        /// <param name="serializationContext">The current serialization context.</param>
        /// <param name="reader">The XML element possibly representing an instance of a moniker.</param>
        /// <param name="sourceRolePlayer">The source role player.</param>
        /// <param name="relDomainClassId">The relationship DomainClass id.</param>
        /// <param name="partition">The partition to create the element in.</param>
        /// <returns>A relationship moniker instance of the DomainClass StateHasExitAction that was read, otherwise <c>null</c>.</returns>
        protected override global::Microsoft.VisualStudio.Modeling.Moniker/*?*/ CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::System.Xml.XmlReader/*!*/ reader, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition/*!*/ partition)
        {
            // The value goes through the helper and not straight to the reader, so any handling
            // the helper applies for the source role player comes into play before parsing.
            string monikerStr = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);

            // A missing reference is reported and returns null without an exception, so loading
            // carries on with the other elements.
            if (global::System.String.IsNullOrEmpty(monikerStr))
            {
                LanguageSMSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }

            try
            {
                global::System.Guid monikerGuid = new global::System.Guid(monikerStr);
                // Normalises the text to the hyphenated "D" form, 32 hex digits grouped 8-4-4-4-12
                // with no braces, so a value saved in braces or without hyphens yields the same
                // key as CalculateQualifiedName gives for the target link.
                monikerStr = monikerGuid.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
                // The key combines the normalised Id with the relationship class id passed in and
                // this relationship's class id, so a reference resolves only against links of the
                // matching kind in this store.
                global::Microsoft.VisualStudio.Modeling.Moniker moniker = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerStr, relDomainClassId, global::Company.LanguageSM.StateHasExitAction.DomainClassId, partition.Store), partition.Store);

                // Location, line and column are kept so an unresolved moniker can be reported at
                // the place in the file where it was written.
                moniker.Location = serializationContext.Location;

                global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
                // Readers that do not provide line information leave the line and column unset,
                // and the moniker is still returned.
                if (lineInfo != null)
                {
                    moniker.Line = lineInfo.LineNumber;
                    moniker.Column = lineInfo.LinePosition;
                }

                return moniker;
            }
            catch (global::System.FormatException)
            {
                LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), monikerStr);
            }
            catch (global::System.OverflowException)
            {
                LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), monikerStr);
            }

            // In case of a failure, return null.
            return null;
        }

        /// <summary>
        /// Constructs a lookup table that maps element qualified names (aka monikers) to the respective <see cref="DomainClassInfo"/> instances.
        /// </summary>
        /// <param name="serializationContext">The current serialization context.</param>
        /// <param name="domainDataDirectory">The domain data directory.</param>
        private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory/*!*/ domainDataDirectory)
        {
            global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);

            this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

            global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::Company.LanguageSM.StateHasExitAction.DomainClassId);
            global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

            global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
            if (derivedDomainClasses != null)
            {
                foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in derivedDomainClasses)
                {
                    global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);

                    if (derivedSerializer != null)
                    {
                        string derivedMonikerTagName = derivedSerializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(derivedMonikerTagName))
                        {
                            System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(derivedMonikerTagName));
                            this.derivedClassMonikers.Add(derivedMonikerTagName, derivedDomainClass);
                        }
                    }
                }
            }
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Writes the specified instance of a class/relationship to an XmlWriter as a moniker.
        /// </summary>
        /// <param name="serializationContext">The current serialization context.</param>
        /// <param name="element">An instance of the DomainClass StateHasExitAction to serialize to a file.</param>
        /// <param name="writer">The XmlWriter for this class.</param>
        /// <param name="sourceRolePlayer">The source role player.</param>
        /// <param name="relSerializer">The relationship serializer.</param>
        public override void/*!*/ WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ element, global::System.Xml.XmlWriter/*!*/ writer, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer/*!*/ relSerializer)
        {
            global::System.Diagnostics.Debug.Assert(serializationContext != null);

            if (serializationContext == null)
                throw new global::System.ArgumentNullException("serializationContext");

            global::System.Diagnostics.Debug.Assert(element != null);

            if (element == null)
                throw new global::System.ArgumentNullException("element");

            global::System.Diagnostics.Debug.Assert(writer != null);

            if (writer == null)
                throw new global::System.ArgumentNullException("writer");

            global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);

            if (sourceRolePlayer == null)
                throw new global::System.ArgumentNullException("sourceRolePlayer");

            global::System.Diagnostics.Debug.Assert(relSerializer != null);

            if (relSerializer == null)
                throw new global::System.ArgumentNullException("relSerializer");

            // The qualified name is the link's Id in "D" form, the same text CreateMonikerInstance
            // produces after normalising, so a written reference reads back to the same key.
            string name = CalculateQualifiedName(serializationContext.Directory, element);

            global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(name));

            // Uses MonikerTagName and not XmlTagName; TryCreateMonikerInstance accepts only that
            // tag.
            writer.WriteStartElement(MonikerTagName);

            LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, name);

            writer.WriteEndElement();

            return;
        }

        /// <summary>
        /// Writes the serialization state of a specified instance of class StateHasExitAction to the specified file.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">An instance of the DomainClass StateHasExitAction to serialize to a file.</param>
        /// <param name="writer">The XmlWriter for this class.</param>
        /// <param name="rootElementSettings">The settings associated with the instance to be serialized.</param>
        public override void/*!*/ Write(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ element, global::System.Xml.XmlWriter/*!*/ writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings/*!*/ rootElementSettings)
        {
            global::System.Diagnostics.Debug.Assert(serializationContext != null);

            if (serializationContext == null)
                throw new global::System.ArgumentNullException("serializationContext");

            global::System.Diagnostics.Debug.Assert(element != null);

            if (element == null)
                throw new global::System.ArgumentNullException("element");

            global::System.Diagnostics.Debug.Assert(writer != null);

            if (writer == null)
                throw new global::System.ArgumentNullException("writer");

            // Namespaces are written only when this element is the document root with a target
            // namespace; a nested relationship inherits its parent's namespace.
            if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                // Write the root element tag of this serializer together with all namespaces of this model.
                writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
                global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
                writer.WriteStartElement(XmlTagName);
            }

            //By default dslVersion is written too
            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

            // The Id is always written, matching SerializesId; CreateInstance reads it back to
            // restore the link's identity, and monikers refer to it.
            writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));

            WritePropertiesAsAttributes(serializationContext, element, writer);

            // Extensions are written only when root settings are given, before the exit action, in
            // the order Read expects them.
            if (rootElementSettings != null && !serializationContext.Result.Failed)
            {
                LanguageSMSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
            }

            global::Company.LanguageSM.StateHasExitAction link = element as global::Company.LanguageSM.StateHasExitAction;
            global::System.Diagnostics.Debug.Assert(link != null, "Expecting an instance of StateHasExitAction!");

            // The exit action is written nested inside the relationship element;
            // ReadTargetRolePlayer expects it as the first child after any extensions.
            global::Microsoft.VisualStudio.Modeling.ModelElement exitAction = link.ExitAction;

            // The serializer is chosen by the exit action's actual class, so a derived exit action
            // is written under its own tag and can be recreated by its own serializer.
            global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(exitAction.GetDomainClass().Id);
            global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + exitAction.GetDomainClass().Name + "!");

            serializer.Write(serializationContext, exitAction, writer);

            // A failure while writing the exit action stops any further elements, but the end tag
            // below is still written so the XML stays well formed.
            if (!serializationContext.Result.Failed)
            {
                WriteElements(serializationContext, element, writer);
            }

            writer.WriteEndElement();

            return;
        }

        /// <summary>
        /// Writes properties of a class encoded as a set of XML attributes.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">An instance of the DomainClass StateHasExitAction to serialize to a file.</param>
        /// <param name="writer">The XmlWriter for this class.</param>
        protected override void/*!*/ WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ element, global::System.Xml.XmlWriter/*!*/ writer)
        {
            base.WritePropertiesAsAttributes(serializationContext, element, writer);

            return;
        }

        /// <summary>
        /// Writes the serialization state of a specified instance of class StateHasExitAction to the specified file.
        /// </summary>
        /// <param name="serializationContext">The serialization context.</param>
        /// <param name="element">An instance of the DomainClass StateHasExitAction to serialize to a file.</param>
        /// <param name="writer">The XmlWriter for this class.</param>
        protected override void/*!*/ WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext/*!*/ serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ element, global::System.Xml.XmlWriter/*!*/ writer)
        {
            base.WriteElements(serializationContext, element, writer);

            return;
        }

        #endregion

        #region Serialization helpers

        /// <summary>
        /// Generates a string uniquely identifying the specified element.
        /// </summary>
        /// <param name="directory">The serializer directory.</param>
        /// <param name="element">The element to generate the qualified name for.</param>
        /// <returns>Qualified name, i.e. the string identifying the element.</returns>
        public override string/*!*/ CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory/*!*/ directory, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ element)
        {
            global::System.Diagnostics.Debug.Assert(directory != null);

            if (directory == null)
                throw new global::System.ArgumentNullException("directory");

            global::System.Diagnostics.Debug.Assert(element != null);

            if (element == null)
                throw new global::System.ArgumentNullException("element");

            global::Company.LanguageSM.StateHasExitAction link = element as global::Company.LanguageSM.StateHasExitAction;
            global::System.Diagnostics.Debug.Assert(link != null, "Expecting an instance of StateHasExitAction!");

            // The "D" form gives a fixed 36-character hyphenated Guid text, which
            // CreateMonikerInstance reproduces when it normalises a read reference.
            return link.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Gets the moniker qualifier for the specified element, e.g. the scope of the moniker.
        /// </summary>
        /// <param name="directory">The serializer directory.</param>
        /// <param name="element">The element to generate the moniker qualifier for.</param>
        /// <returns>Qualifier string uniquely identifying the moniker context scope.
        /// All monikers that require to be resolved within a single XML sub-tree for an element must have the same qualifier.</returns>
        public override string/*!*/ GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory/*!*/ directory, global::Microsoft.VisualStudio.Modeling.ModelElement/*!*/ element)
        {
            global::System.Diagnostics.Debug.Assert(directory != null);

            if (directory == null)
                throw new global::System.ArgumentNullException("directory");

            global::System.Diagnostics.Debug.Assert(element != null);

            if (element == null)
                throw new global::System.ArgumentNullException("element");

            // An empty qualifier places every reference to this relationship in one shared scope,
            // so the Id alone has to identify the link.
            return string.Empty;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Flag to indicate if the element Id is serialized.
        /// </summary>
        public override bool/*!*/ SerializesId
        {
            get
            {
                // True because Write always emits the Id attribute and CreateInstance relies on it
                // to restore identity.
                return true;
            }
        }

        /// <summary>
        /// Flag to indicate if the XML element syntax needs to be full form,
        /// i.e. contained in a parent element.
        /// </summary>
        public override bool/*!*/ UsesFullForm
        {
            get
            {
                // True because the relationship is written as its own element wrapping the exit
                // action, and not folded into the state's element.
                return true;
            }
        }

        #endregion
    }
}
