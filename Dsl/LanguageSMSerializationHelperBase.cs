using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using DslModeling = global::Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	#region LanguageSMSerializationHelperBase class
	/// <summary>
	/// Loads and saves LanguageSM models (.sm files), and holds the serializer directory of each
	/// store the domain model is loaded in.
	/// </summary>
	public abstract partial class LanguageSMSerializationHelperBase
	{
		/// <summary>
		/// The serializer directory of each store set up by InitializeSerialization; shared by all
		/// helper instances, so a store set up through one is served by any other.
		/// </summary>
		private static readonly ConditionalWeakTable<DslModeling::Store, DslModeling::DomainXmlSerializerDirectory> directories = new ConditionalWeakTable<DslModeling::Store, DslModeling::DomainXmlSerializerDirectory>();

		#region Serialization setup
		/// <summary>
		/// Sets the store up for serialization: gives it a serializer directory holding the
		/// LanguageSM serializers. Called when the domain model is loaded into the store.
		/// </summary>
		/// <param name="store">The store the domain model was loaded in.</param>
		public virtual void InitializeSerialization(DslModeling::Store store)
		{
			directories.GetValue(store, delegate
			{
				DslModeling::DomainXmlSerializerDirectory directory = new DslModeling::DomainXmlSerializerDirectory();
				directory.AddBehavior(new LanguageSMSerializationBehavior());
				return directory;
			});
		}

		/// <summary>
		/// The serializer directory of a store set up by InitializeSerialization.
		/// </summary>
		protected DslModeling::DomainXmlSerializerDirectory GetDirectory(DslModeling::Store store)
		{
			DslModeling::DomainXmlSerializerDirectory directory;
			directories.TryGetValue(store, out directory);
			return directory;
		}

		/// <summary>
		/// A new moniker resolver for each domain model of the store whose elements can be referred
		/// to by name, keyed by domain model Id. The resolvers start empty.
		/// </summary>
		/// <param name="store">The store whose elements are to be resolved.</param>
		public virtual IDictionary<Guid, DslModeling::IMonikerResolver> GetMonikerResolvers(DslModeling::Store store)
		{
			Dictionary<Guid, DslModeling::IMonikerResolver> resolvers = new Dictionary<Guid, DslModeling::IMonikerResolver>();
			resolvers.Add(LanguageSMDomainModel.DomainModelId, new DslModeling::SimpleMonikerResolver(this.GetDirectory(store)));
			return resolvers;
		}
		#endregion

		#region Attributes and extensions
		/// <summary>
		/// Reads an attribute of the element under the reader; null when it is absent.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element being read.</param>
		/// <param name="reader">Reader on the element's start tag.</param>
		/// <param name="attributeName">The attribute's name.</param>
		public virtual string ReadAttribute(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, XmlReader reader, string attributeName)
		{
			return reader.GetAttribute(attributeName);
		}

		/// <summary>
		/// Writes an attribute on the element being written.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element being written.</param>
		/// <param name="writer">Writer on the element's start tag.</param>
		/// <param name="attributeName">The attribute's name.</param>
		/// <param name="attributeValue">The attribute's text.</param>
		public virtual void WriteAttributeString(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, XmlWriter writer, string attributeName, string attributeValue)
		{
			writer.WriteAttributeString(attributeName, attributeValue);
		}

		/// <summary>
		/// Reads the extension data at the start of an element's children. LanguageSM defines no
		/// extensions, so nothing is read and the reader stays on the first child.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element being read.</param>
		/// <param name="reader">Reader on the element's first child.</param>
		public virtual void ReadExtensions(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Writes the extension data of a root element. LanguageSM defines no extensions, so
		/// nothing is written.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The root element being written.</param>
		/// <param name="writer">Writer after the element's attributes.</param>
		public virtual void WriteExtensions(DslModeling::SerializationContext serializationContext, DslModeling::ModelElement element, XmlWriter writer)
		{
		}
		#endregion

		#region Load and save
		/// <summary>
		/// Loads a .sm file into the store in a serializing transaction. Warnings and errors go to
		/// the result; when it has failed the store is left as it was and null is returned.
		/// </summary>
		/// <param name="serializationResult">Receives the warnings and errors.</param>
		/// <param name="store">The store to load into; the LanguageSM domain model is loaded in it.</param>
		/// <param name="fileName">The .sm file.</param>
		/// <returns>The model's StateMachine, or null.</returns>
		public virtual StateMachine LoadModel(DslModeling::SerializationResult serializationResult, DslModeling::Store store, string fileName)
		{
			return this.LoadFile(serializationResult, store, fileName, StateMachine.DomainClassId) as StateMachine;
		}

		/// <summary>
		/// Saves the model to a .sm file. The file is written only when the result has not failed.
		/// </summary>
		/// <param name="serializationResult">Receives the warnings and errors.</param>
		/// <param name="modelRoot">The model's StateMachine.</param>
		/// <param name="fileName">The .sm file.</param>
		public virtual void SaveModel(DslModeling::SerializationResult serializationResult, StateMachine modelRoot, string fileName)
		{
			this.SaveFile(serializationResult, modelRoot, fileName);
		}

		/// <summary>
		/// Reads a file whose root element is of the given domain class into the store, in a
		/// serializing transaction. The references read are resolved once the whole file is read;
		/// a link whose role player is missing, for want of a target or because its reference
		/// names no element, is reported and dropped. When the result has failed the transaction
		/// is rolled back and null is returned.
		/// </summary>
		/// <param name="serializationResult">Receives the warnings and errors.</param>
		/// <param name="store">The store to load into.</param>
		/// <param name="fileName">The file to read.</param>
		/// <param name="rootDomainClassId">The domain class of the file's root element.</param>
		/// <returns>The root element, or null.</returns>
		protected DslModeling::ModelElement LoadFile(DslModeling::SerializationResult serializationResult, DslModeling::Store store, string fileName, Guid rootDomainClassId)
		{
			DslModeling::ModelElement rootElement = null;
			DslModeling::SerializationContext serializationContext = new DslModeling::SerializationContext(this.GetDirectory(store), fileName, serializationResult);
			using (DslModeling::Transaction transaction = store.TransactionManager.BeginTransaction("Load " + Path.GetFileName(fileName), true))
			{
				try
				{
					XmlReaderSettings settings = new XmlReaderSettings();
					settings.IgnoreWhitespace = true;
					settings.IgnoreComments = true;
					settings.IgnoreProcessingInstructions = true;
					using (XmlReader reader = XmlReader.Create(fileName, settings))
					{
						reader.MoveToContent();
						DslModeling::DomainClassXmlSerializer rootSerializer = serializationContext.Directory.GetSerializer(rootDomainClassId);
						rootElement = rootSerializer.TryCreateInstance(serializationContext, reader, store.DefaultPartition);
						if (rootElement != null)
						{
							serializationContext.Directory.GetSerializer(rootElement.GetDomainClass().Id).Read(serializationContext, rootElement, reader);
						}
						else if (!serializationResult.Failed)
						{
							LanguageSMSerializationBehaviorSerializationMessages.UnexpectedRootElement(serializationContext, reader);
						}
					}
				}
				catch (XmlException xmlException)
				{
					LanguageSMSerializationBehaviorSerializationMessages.InvalidXml(serializationContext, xmlException);
				}
				if (!serializationResult.Failed)
				{
					this.ResolveReferences(serializationContext, store);
				}
				if (serializationResult.Failed)
				{
					// Disposing the transaction without committing rolls the partial model back.
					return null;
				}
				transaction.Commit();
			}
			return rootElement;
		}

		/// <summary>
		/// Resolves the references of the elements read against all elements of the store; the
		/// links left without a role player are dropped, and each reference that named no element
		/// is reported.
		/// </summary>
		private void ResolveReferences(DslModeling::SerializationContext serializationContext, DslModeling::Store store)
		{
			DslModeling::SimpleMonikerResolver resolver = new DslModeling::SimpleMonikerResolver(serializationContext.Directory);
			foreach (DslModeling::ModelElement element in store.ElementDirectory.AllElements)
			{
				try
				{
					resolver.ProcessAddedElement(element);
				}
				catch (DslModeling::AmbiguousMonikerException)
				{
					// The first element keeps the moniker; Load validation reports the clash.
				}
			}
			foreach (DslModeling::Moniker moniker in DslModeling::SerializationUtilities.ResolveMonikers(store, resolver))
			{
				LanguageSMSerializationBehaviorSerializationMessages.UnresolvedMoniker(serializationContext, moniker);
			}
		}

		/// <summary>
		/// Writes the element as the root of a file. The XML is written to memory first, so the
		/// file is only replaced when the result has not failed.
		/// </summary>
		/// <param name="serializationResult">Receives the warnings and errors.</param>
		/// <param name="rootElement">The element written as the file's root.</param>
		/// <param name="fileName">The file to write.</param>
		protected void SaveFile(DslModeling::SerializationResult serializationResult, DslModeling::ModelElement rootElement, string fileName)
		{
			DslModeling::SerializationContext serializationContext = new DslModeling::SerializationContext(this.GetDirectory(rootElement.Store), fileName, serializationResult);
			DslModeling::RootElementSettings rootElementSettings = new DslModeling::RootElementSettings();
			rootElementSettings.SchemaTargetNamespace = LanguageSMSerializationBehavior.Namespace;
			rootElementSettings.Version = new Version(1, 0, 0, 0);
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = new UTF8Encoding(false);
			using (MemoryStream stream = new MemoryStream())
			{
				using (XmlWriter writer = XmlWriter.Create(stream, settings))
				{
					serializationContext.Directory.GetSerializer(rootElement.GetDomainClass().Id).Write(serializationContext, rootElement, writer, rootElementSettings);
				}
				if (!serializationResult.Failed)
				{
					File.WriteAllBytes(fileName, stream.ToArray());
				}
			}
		}
		#endregion
	}
	#endregion
}
