/*
 * Reads and writes ExitAction model elements as "exitAction" XML elements and picks which element
 * to create from the tag the reader is on. TryCreateInstance and TryCreateMonikerInstance first
 * try this class's own tag. If it does not match, they look the tag up in a lazily built table of
 * descendant domain classes and pass creation to that class's serializer. Read and Write move
 * attributes and then child elements through base-class hooks, and they stop early once the
 * serialization result has failed. Qualified names and moniker qualifiers come from the State that
 * owns the action.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	/// <summary>
	/// Acts as the serializer for ExitAction and as the dispatcher for its subclasses, whose
	/// serializers are expected to derive from this class so that the casts in the Try methods
	/// succeed.
	/// </summary>
	public class ExitActionSerializer : ActionSerializer
		{
			/// <summary>
			/// Maps each XML tag of a non-abstract descendant of ExitAction to its domain class; it
			/// stays null until the first tag that this class does not own is met in
			/// TryCreateInstance.
			/// </summary>
			private Dictionary<string, DomainClassInfo> derivedClasses;
			/// <summary>
			/// Maps each moniker tag of a descendant of ExitAction to its domain class, built on
			/// first use by TryCreateMonikerInstance.
			/// </summary>
			private Dictionary<string, DomainClassInfo> derivedClassMonikers;

			#region [Constructor(s)]
			
			public ExitActionSerializer()
			{
				// nothing to do
			}
			
			#endregion // [Constructor(s)]
		
			public override string XmlTagName
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return "exitAction";
				}
			}
			
			public override string MonikerTagName
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return string.Empty;
				}
			}
			
			public override string MonikerAttributeName
			{
				[System.Diagnostics.DebuggerStepThrough]
				get
				{
					return string.Empty;
				}
			}

			/// <summary>
			/// Expects the reader to be positioned on the start of this element; on return the
			/// reader is past the element whether reading succeeded or not.
			/// </summary>
			public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
			{
				Debug.Assert(serializationContext != null);
				if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			
				Debug.Assert(element != null);
				if (element == null) { throw new ArgumentNullException("element"); }
							
				Debug.Assert(reader != null);		
				if (reader == null) { throw new ArgumentNullException("reader"); }
		
				// Attributes are read before any child, because they live on the start tag, which
				// is left behind once the reader moves to the first child.
				ReadPropertiesFromAttributes(serializationContext, element, reader);
				if (!serializationContext.Result.Failed)
				{
					// A self-closing element has no children, so the child loop is skipped and
					// only the final Skip runs.
					if (!reader.IsEmptyElement)
					{
						SerializationUtilities.SkipToFirstChild(reader);	
				
						// The loop continues while the reader sits on an element, so text or end
						// tags end it, and so does a failed result.
						while (!serializationContext.Result.Failed && !reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							ReadElements(serializationContext, element, reader);
							// If ReadElements returns still on an element, that child was not
							// recognised; it is reported and skipped, and the loop retries with
							// the next sibling.
							if (!serializationContext.Result.Failed && !reader.EOF &&
								reader.NodeType == XmlNodeType.Element)
							{
								LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
								
								// Skip unrecognized (unexpected) element along with children.
								SerializationUtilities.Skip(reader); 
							}
						}
					}
				}
				
				// Skip till reader is advanced past the current element
				SerializationUtilities.Skip(reader);
			}

			/// <summary>
			/// Returns null, without creating anything, when the result has failed, the reader is
			/// at EOF, the reader is not on an element, or the tag matches neither this class nor
			/// any known descendant.
			/// </summary>
			public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
			{
				Debug.Assert(serializationContext != null);
			
				if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			
				Debug.Assert(reader != null);		
				if (reader == null) { throw new ArgumentNullException("reader"); }

				Debug.Assert(partition != null);
			
				if (partition == null) { throw new ArgumentNullException("partition"); }
			
				ModelElement instance = null;
				if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string localName = reader.LocalName;
					
					// The comparison uses the current culture, the same comparer the lookup table
					// is built with, so both paths match tags the same way.
					if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
					{
						instance = CreateInstance(serializationContext, reader, partition);
					}
					else
					{
						// The table is built once per serializer instance and then reused for
						// every later element in the document.
						if (derivedClasses == null)
							ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
			
						Debug.Assert(derivedClasses != null);
						DomainClassInfo derivedClass = null;
						if (derivedClasses.TryGetValue( localName, out derivedClass) && derivedClass != null)
						{
							// Need to call the serializer of the derived class to delegate.
							ExitActionSerializer derivedClassSerializer =
								serializationContext.Directory.GetSerializer(derivedClass.Id) as ExitActionSerializer;
							Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
							// Calls the derived serializer's CreateInstance directly rather than
							// its TryCreateInstance, since the tag has already been matched here.
							instance = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
				
				return instance;
			}

			protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
			{
				return new ExitAction(partition);
			}

			/// <summary>
			/// Call only while derivedClasses is null. Because Add would throw on a repeated key,
			/// two descendants that share a tag cannot both be registered.
			/// </summary>
			private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
			{
				Debug.Assert(derivedClasses == null);
				derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
				// Walk all the classes deriving from ExitAction, and cache their tags with the key
				DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(ExitAction.DomainClassId);
				Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");
				
				foreach (DomainClassInfo domainClass in rootClass.AllDescendants)
				{
					Type implClass = domainClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so their tags are left out of the
					// table and reading them yields null.
					if (!implClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id);
						if (derivedSerializer != null)
						{
							string tagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, domainClass);
							}
						}
					}
				}
			}

			/// <summary>
			/// Follows the same steps as TryCreateInstance but for moniker tags, so a moniker
			/// element naming a subclass is created by that subclass's serializer.
			/// </summary>
			public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
			{
				Debug.Assert(serializationContext != null);
			
				if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			
				Debug.Assert(reader != null);		
				if (reader == null) { throw new ArgumentNullException("reader"); }
			
				Debug.Assert(sourceRolePlayer != null);
			
				if (sourceRolePlayer == null) { throw new ArgumentNullException("sourceRolePlayer"); }
			
				Debug.Assert(partition != null);
			
				if (partition == null) { throw new ArgumentNullException("partition"); }
			
				Moniker instance = null;
			
				if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string localName = reader.LocalName;
					
					if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
					{
						instance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
					else
					{
						if (derivedClassMonikers == null)
							ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
			
						Debug.Assert(derivedClassMonikers != null);
						DomainClassInfo derivedClass = null;
						if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
						{
							// Need to call the serializer of the derived class to delegate.
							ExitActionSerializer derivedSerializer =
								serializationContext.Directory.GetSerializer(derivedClass.Id) as ExitActionSerializer;
							Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
							instance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
				
				return instance;
			}

			/// <summary>
			/// Any moniker element handled by this class itself ends here with
			/// NotSupportedException, so only subclass serializers can supply moniker instances.
			/// </summary>
			protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Unlike the instance table, this table keeps abstract descendants too, provided their
			/// serializer reports a moniker tag.
			/// </summary>
			private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
			{
				Debug.Assert(derivedClassMonikers == null);
				derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
				// Walk all the classes deriving from ExitAction, and cache their tags with the key
				DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(ExitAction.DomainClassId);
				Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");
				
				foreach (DomainClassInfo domainClass in rootClass.AllDescendants)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id);
					if (derivedSerializer != null)
					{
						string monikerTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, domainClass);
						}
					}
				}
			}

			/// <summary>
			/// Writes nothing and only reports to the serialization context that an ExitAction
			/// cannot be written as a moniker.
			/// </summary>
			public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
			{
				LanguageSMSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ExitAction");
			}
		
			public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
			{
				Debug.Assert(serializationContext != null);
				if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			
				Debug.Assert(element != null);					
				if (element == null) { throw new ArgumentNullException("element"); }
		
				Debug.Assert(writer != null);						
				if (writer == null) { throw new ArgumentNullException("writer"); }

				// The schema namespace is used only when settings are given and the namespace is
				// non-empty; otherwise the element is written without a namespace.
				if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
					writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				else
					writer.WriteStartElement(XmlTagName);
					
				if (rootElementSettings != null && rootElementSettings.Version != null)
					writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
					
				// Attributes must be written before child elements, because XmlWriter cannot add
				// attributes once content has started.
				WritePropertiesAsAttributes(serializationContext, element, writer);
				if (!serializationContext.Result.Failed)
				{
					WriteElements(serializationContext, element, writer);
				}

				// The end tag is written even after a failure, which keeps the writer's element
				// nesting balanced.
				writer.WriteEndElement();	
			}

			/// <summary>
			/// An ExitAction has no name of its own here: it takes the qualified name of its State,
			/// worked out by that State's serializer. Without a State the result is an empty
			/// string.
			/// </summary>
			public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
			{
				Debug.Assert(directory != null);
				if (directory == null) { throw new ArgumentNullException("directory"); }
			
				Debug.Assert(element != null);
				if (element == null) { throw new ArgumentNullException("element"); }
	 
				ExitAction roleElement = element as ExitAction;
				Debug.Assert(roleElement != null, "Expecting an instance of ExitAction!");
				// Relies on the element really being an ExitAction; the Debug.Assert catches other
				// types only in debug builds.
				ModelElement rolePlayer = roleElement.State;
				if (rolePlayer != null)
				{
					DomainClassXmlSerializer serializer =
						directory.GetSerializer(rolePlayer.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
					return serializer.CalculateQualifiedName(directory, rolePlayer);
				}
				else
					return string.Empty;
			}

			/// <summary>
			/// Passes the moniker qualifier request to the serializer of the owning State in the
			/// same way as CalculateQualifiedName, and returns an empty string when there is no
			/// State.
			/// </summary>
			public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
			{
				Debug.Assert(directory != null);
				if (directory == null) { throw new ArgumentNullException("directory"); }
			
				Debug.Assert(element != null);
				if (element == null) { throw new ArgumentNullException("element"); }
	 
				ExitAction roleElement = element as ExitAction;
				Debug.Assert(roleElement != null, "Expecting an instance of ExitAction!");
				ModelElement rolePlayer = roleElement.State;
				if (rolePlayer != null)
				{
					DomainClassXmlSerializer serializer =
						directory.GetSerializer(rolePlayer.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
					return serializer.GetMonikerQualifier(directory, rolePlayer);
				}
				else
					return string.Empty;
			}
		}
}
