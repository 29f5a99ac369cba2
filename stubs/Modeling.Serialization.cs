// Stand-in for the XML serialization support of Microsoft.VisualStudio.Modeling (the Visual Studio
// modeling SDK): serialization contexts, results and messages, the serializer directory, the base
// classes of the domain class and relationship serializers, monikers and their resolution. Only the
// members this project calls are here; they read and write real XML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Microsoft.VisualStudio.Modeling
{
	#region Serialization results and messages

	/// <summary>
	/// How serious a serialization message is.
	/// </summary>
	public enum SerializationMessageKind
	{
		/// <summary>
		/// Something was skipped or repaired; the rest of the file is still read.
		/// </summary>
		Warning,
		/// <summary>
		/// The file cannot be read or written as it stands; the operation fails.
		/// </summary>
		Error,
	}

	/// <summary>
	/// One warning or error met while reading or writing a file, with its place in the file.
	/// </summary>
	public class SerializationMessage
	{
		/// <summary>
		/// Creates a message.
		/// </summary>
		/// <param name="kind">Warning or error.</param>
		/// <param name="message">The text shown to the user.</param>
		/// <param name="location">The file the message is about.</param>
		/// <param name="line">Line in the file, 0 when not known.</param>
		/// <param name="column">Column in the line, 0 when not known.</param>
		public SerializationMessage(SerializationMessageKind kind, string message, string location, int line, int column)
		{
			this.Kind = kind;
			this.Message = message;
			this.Location = location;
			this.Line = line;
			this.Column = column;
		}

		/// <summary>
		/// Warning or error.
		/// </summary>
		public SerializationMessageKind Kind { get; private set; }

		/// <summary>
		/// The text shown to the user.
		/// </summary>
		public string Message { get; private set; }

		/// <summary>
		/// The file the message is about.
		/// </summary>
		public string Location { get; private set; }

		/// <summary>
		/// Line in the file, 0 when not known.
		/// </summary>
		public int Line { get; private set; }

		/// <summary>
		/// Column in the line, 0 when not known.
		/// </summary>
		public int Column { get; private set; }

		/// <summary>
		/// The message as a compiler would print it: file(line,column): kind: text.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}({1},{2}): {3}: {4}", this.Location, this.Line, this.Column, this.Kind == SerializationMessageKind.Error ? "error" : "warning", this.Message);
		}
	}

	/// <summary>
	/// The messages of one load or save. It has failed as soon as it holds an error.
	/// </summary>
	public class SerializationResult : IEnumerable<SerializationMessage>
	{
		private readonly List<SerializationMessage> messages = new List<SerializationMessage>();

		/// <summary>
		/// True once an error was added: readers and writers stop, and the file is not used.
		/// </summary>
		public bool Failed { get; private set; }

		/// <summary>
		/// Adds a message; an error makes the result failed.
		/// </summary>
		public void AddMessage(SerializationMessage message)
		{
			this.messages.Add(message);
			if (message.Kind == SerializationMessageKind.Error)
			{
				this.Failed = true;
			}
		}

		/// <summary>
		/// The messages in the order they were added.
		/// </summary>
		public IEnumerator<SerializationMessage> GetEnumerator()
		{
			return this.messages.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	/// <summary>
	/// What every serializer of one load or save shares: the serializers, the file and the result.
	/// </summary>
	public class SerializationContext
	{
		/// <summary>
		/// Creates the context of one load or save.
		/// </summary>
		/// <param name="directory">The serializers to use.</param>
		/// <param name="location">The file read or written.</param>
		/// <param name="result">Where messages are collected.</param>
		public SerializationContext(DomainXmlSerializerDirectory directory, string location, SerializationResult result)
		{
			this.Directory = directory;
			this.Location = location;
			this.Result = result;
		}

		/// <summary>
		/// The serializers to use, by domain class.
		/// </summary>
		public DomainXmlSerializerDirectory Directory { get; private set; }

		/// <summary>
		/// The file read or written.
		/// </summary>
		public string Location { get; private set; }

		/// <summary>
		/// Where messages are collected.
		/// </summary>
		public SerializationResult Result { get; private set; }
	}

	/// <summary>
	/// What is written on the root element of a file only.
	/// </summary>
	public class RootElementSettings
	{
		/// <summary>
		/// The XML namespace of the file; nested elements inherit it.
		/// </summary>
		public string SchemaTargetNamespace { get; set; }

		/// <summary>
		/// The version written as the dslVersion attribute.
		/// </summary>
		public Version Version { get; set; }
	}

	#endregion

	#region Serializer directory

	/// <summary>
	/// Pairs a domain class with the type of its serializer.
	/// </summary>
	public struct DomainXmlSerializerDirectoryEntry
	{
		/// <summary>
		/// Creates an entry.
		/// </summary>
		public DomainXmlSerializerDirectoryEntry(Guid domainClassId, Type serializerType)
			: this()
		{
			this.DomainClassId = domainClassId;
			this.SerializerType = serializerType;
		}

		/// <summary>
		/// The domain class serialized.
		/// </summary>
		public Guid DomainClassId { get; private set; }

		/// <summary>
		/// The serializer's type, a DomainClassXmlSerializer with a public default constructor.
		/// </summary>
		public Type SerializerType { get; private set; }
	}

	/// <summary>
	/// The serializers of one domain model and the XML namespace its files use.
	/// </summary>
	public abstract class DomainXmlSerializationBehavior
	{
		/// <summary>
		/// The XML namespace of the domain model's files.
		/// </summary>
		public abstract string XmlNamespace { get; }

		/// <summary>
		/// The serializer type of each domain class of the model.
		/// </summary>
		public abstract DomainXmlSerializerDirectoryEntry[] GetSerializers();
	}

	/// <summary>
	/// Finds the serializer of a domain class; holds one serializer instance per class.
	/// </summary>
	public class DomainXmlSerializerDirectory
	{
		private readonly Dictionary<Guid, DomainClassXmlSerializer> serializers = new Dictionary<Guid, DomainClassXmlSerializer>();
		private readonly List<string> namespaces = new List<string>();

		/// <summary>
		/// Adds the serializers of a behavior. Serializers already present are reset, so the
		/// derived-class tables they cache are built again with the new ones.
		/// </summary>
		public void AddBehavior(DomainXmlSerializationBehavior behavior)
		{
			foreach (DomainClassXmlSerializer serializer in this.serializers.Values)
			{
				serializer.Reset();
			}
			foreach (DomainXmlSerializerDirectoryEntry entry in behavior.GetSerializers())
			{
				this.serializers[entry.DomainClassId] = (DomainClassXmlSerializer)Activator.CreateInstance(entry.SerializerType);
			}
			if (!this.namespaces.Contains(behavior.XmlNamespace))
			{
				this.namespaces.Add(behavior.XmlNamespace);
			}
		}

		/// <summary>
		/// The serializer of exactly this domain class, or null when it has none.
		/// </summary>
		public DomainClassXmlSerializer GetSerializer(Guid domainClassId)
		{
			DomainClassXmlSerializer serializer;
			this.serializers.TryGetValue(domainClassId, out serializer);
			return serializer;
		}

		/// <summary>
		/// The XML namespaces of the behaviors added, in the order they were added.
		/// </summary>
		internal IList<string> Namespaces
		{
			get { return this.namespaces; }
		}
	}

	#endregion

	#region Serializer base classes

	/// <summary>
	/// Reads and writes the elements of one domain class as XML elements, and references to them
	/// as moniker elements.
	/// </summary>
	public abstract class DomainClassXmlSerializer
	{
		/// <summary>
		/// Creates the serializer.
		/// </summary>
		protected DomainClassXmlSerializer()
		{
		}

		/// <summary>
		/// Drops what the serializer cached from the directory.
		/// </summary>
		public virtual void Reset()
		{
		}

		#region Names

		/// <summary>
		/// The tag of an element of the class.
		/// </summary>
		public abstract string XmlTagName { get; }

		/// <summary>
		/// The tag of a reference to an element of the class; empty when it has none.
		/// </summary>
		public abstract string MonikerTagName { get; }

		/// <summary>
		/// The attribute of a reference element that holds the moniker.
		/// </summary>
		public abstract string MonikerAttributeName { get; }

		#endregion

		#region Reading

		/// <summary>
		/// Reads the element under the reader into the given element and moves past it.
		/// </summary>
		public abstract void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader);

		/// <summary>
		/// Reads the properties held as attributes; this base holds none.
		/// </summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Reads the child elements the class knows; this base knows none.
		/// </summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Creates an element of the class or a derived one when the reader is on its tag, else
		/// returns null without a message.
		/// </summary>
		public abstract ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition);

		/// <summary>
		/// Creates an element of exactly this class from the element under the reader.
		/// </summary>
		protected abstract ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition);

		/// <summary>
		/// Creates a moniker when the reader is on a reference to the class or a derived one, else
		/// returns null without a message.
		/// </summary>
		public abstract Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition);

		/// <summary>
		/// Creates a moniker from the reference element under the reader.
		/// </summary>
		protected abstract Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition);

		#endregion

		#region Writing

		/// <summary>
		/// Writes a reference to the element.
		/// </summary>
		public abstract void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer);

		/// <summary>
		/// Writes the element; rootElementSettings is given only for the root of a file.
		/// </summary>
		public abstract void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings);

		/// <summary>
		/// Writes the element nested in another one.
		/// </summary>
		public void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			this.Write(serializationContext, element, writer, null);
		}

		/// <summary>
		/// Writes the properties held as attributes; this base holds none.
		/// </summary>
		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		/// <summary>
		/// Writes the child elements; this base has none.
		/// </summary>
		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		#endregion

		#region Monikers

		/// <summary>
		/// The name the element is referred to by in a file.
		/// </summary>
		public abstract string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element);

		/// <summary>
		/// The part of the qualified names of the element's references that a reference from the
		/// same scope may leave out.
		/// </summary>
		public abstract string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element);

		#endregion
	}

	/// <summary>
	/// Reads and writes the links of one domain relationship.
	/// </summary>
	public abstract class DomainRelationshipXmlSerializer : DomainClassXmlSerializer
	{
		/// <summary>
		/// Creates the serializer.
		/// </summary>
		protected DomainRelationshipXmlSerializer()
		{
		}

		/// <summary>
		/// Creates a link of a class derived from the relationship when the reader is on its tag,
		/// else returns null.
		/// </summary>
		public abstract ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition);

		/// <summary>
		/// True when the link's Id is written and read back.
		/// </summary>
		public abstract bool SerializesId { get; }

		/// <summary>
		/// True when the link is always written as a full relationship element.
		/// </summary>
		public abstract bool UsesFullForm { get; }

		/// <summary>
		/// Makes the moniker of a reference read from the source element's link. Only
		/// relationships whose targets are referred to by name do this.
		/// </summary>
		public virtual Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The moniker string written for a reference from the source to the target. Only
		/// relationships whose targets are referred to by name do this.
		/// </summary>
		public virtual string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			throw new NotSupportedException();
		}
	}

	#endregion

	#region SerializationUtilities

	/// <summary>
	/// Reader moves, value conversions and names shared by the serializers.
	/// </summary>
	public static class SerializationUtilities
	{
		/// <summary>
		/// Moves past the element (with its children) or end tag under the reader, to the next
		/// start or end tag.
		/// </summary>
		public static void Skip(XmlReader reader)
		{
			reader.Skip();
			MoveToTag(reader);
		}

		/// <summary>
		/// Moves from a start tag to its first child element, or to its end tag when it has none.
		/// </summary>
		public static void SkipToFirstChild(XmlReader reader)
		{
			reader.Read();
			MoveToTag(reader);
		}

		/// <summary>
		/// Skips text and other nodes up to the next start or end tag.
		/// </summary>
		private static void MoveToTag(XmlReader reader)
		{
			while (!reader.EOF && reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.EndElement)
			{
				reader.Read();
			}
		}

		/// <summary>
		/// Converts an attribute's text to a property value; false when the text is no value of T.
		/// </summary>
		public static bool TryGetValue<T>(SerializationContext serializationContext, string input, out T value)
		{
			value = default(T);
			if (typeof(T).IsEnum && !Enum.IsDefined(typeof(T), input))
			{
				return false;
			}
			try
			{
				value = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(input);
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (NotSupportedException)
			{
				return false;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		/// <summary>
		/// Converts a property value to the text written in an attribute.
		/// </summary>
		public static string GetString<T>(SerializationContext serializationContext, T value)
		{
			return TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
		}

		/// <summary>
		/// Declares on the root element the namespaces of the directory's other domain models.
		/// </summary>
		public static void WriteDomainModelNamespaces(DomainXmlSerializerDirectory directory, XmlWriter writer, string targetNamespace)
		{
			int index = 0;
			foreach (string xmlNamespace in directory.Namespaces)
			{
				if (xmlNamespace != targetNamespace)
				{
					writer.WriteAttributeString("xmlns", "dm" + index.ToString(CultureInfo.InvariantCulture), null, xmlNamespace);
					index++;
				}
			}
		}

		/// <summary>
		/// The name of an element as messages show it: its name property's value, else its
		/// class name and Id.
		/// </summary>
		public static string GetElementName(ModelElement element)
		{
			DomainPropertyInfo nameProperty = element.GetDomainClass().NameDomainProperty;
			if (nameProperty != null)
			{
				return (string)nameProperty.GetValue(element);
			}
			return string.Format(CultureInfo.CurrentCulture, "{0} {1}", element.GetDomainClass().Name, element.Id);
		}

		/// <summary>
		/// Resolves every moniker a load placed on a link of the store and sets the link's role
		/// player to the element found; then removes, without rules, every link of the store
		/// still short of a role player (a reference no element answers, or no target read). The
		/// monikers no element answers are returned.
		/// </summary>
		public static ReadOnlyCollection<Moniker> ResolveMonikers(Store store, IMonikerResolver resolver)
		{
			List<Moniker> unresolved = new List<Moniker>();
			foreach (Moniker moniker in Moniker.TakePending(store))
			{
				ModelElement element = resolver.ResolveMoniker(moniker);
				if (element != null)
				{
					DomainRoleInfo.SetRolePlayer(moniker.Link, moniker.DomainRoleId, element);
				}
				else
				{
					unresolved.Add(moniker);
				}
			}
			foreach (ElementLink link in store.ElementDirectory.FindElements<ElementLink>())
			{
				if (link.LinkedElements.Contains(null))
				{
					store.TransactionManager.CurrentTransaction.DropIncompleteLink(link);
				}
			}
			return unresolved.AsReadOnly();
		}
	}

	#endregion

	#region Monikers

	/// <summary>
	/// What a moniker names: a string and the class of the element it names.
	/// </summary>
	public class MonikerKey
	{
		/// <summary>
		/// Creates a key.
		/// </summary>
		/// <param name="moniker">The qualified name or Id of the element named.</param>
		/// <param name="relationshipDomainClassId">The relationship of the reference.</param>
		/// <param name="domainClassId">The class (or base class) of the element named.</param>
		/// <param name="store">The store the element is looked for in.</param>
		public MonikerKey(string moniker, Guid relationshipDomainClassId, Guid domainClassId, Store store)
		{
			this.MonikerString = moniker;
			this.DomainClassId = domainClassId;
		}

		/// <summary>
		/// The qualified name or Id of the element named.
		/// </summary>
		public string MonikerString { get; private set; }

		/// <summary>
		/// The class (or base class) of the element named.
		/// </summary>
		public Guid DomainClassId { get; private set; }
	}

	/// <summary>
	/// A reference read from a file that is resolved to an element once the whole file is read.
	/// </summary>
	public class Moniker
	{
		private static readonly ConditionalWeakTable<Store, List<Moniker>> pending = new ConditionalWeakTable<Store, List<Moniker>>();

		/// <summary>
		/// Creates a moniker.
		/// </summary>
		public Moniker(MonikerKey key, Store store)
		{
			this.Key = key;
			this.Store = store;
		}

		/// <summary>
		/// What the moniker names.
		/// </summary>
		public MonikerKey Key { get; private set; }

		/// <summary>
		/// The store the moniker is resolved in.
		/// </summary>
		public Store Store { get; private set; }

		/// <summary>
		/// The file the reference was read from.
		/// </summary>
		public string Location { get; set; }

		/// <summary>
		/// The line of the reference in the file.
		/// </summary>
		public int Line { get; set; }

		/// <summary>
		/// The column of the reference in the line.
		/// </summary>
		public int Column { get; set; }

		/// <summary>
		/// The link whose role player the moniker stands for.
		/// </summary>
		public ElementLink Link { get; private set; }

		/// <summary>
		/// The role of the link the moniker stands for.
		/// </summary>
		public Guid DomainRoleId { get; private set; }

		/// <summary>
		/// The moniker string.
		/// </summary>
		public override string ToString()
		{
			return this.Key.MonikerString;
		}

		/// <summary>
		/// Records that the moniker stands for the player of the link's role until it is resolved.
		/// </summary>
		internal void Bind(ElementLink link, Guid domainRoleId)
		{
			this.Link = link;
			this.DomainRoleId = domainRoleId;
			pending.GetOrCreateValue(this.Store).Add(this);
		}

		/// <summary>
		/// The monikers bound in the store since the last call, which forgets them.
		/// </summary>
		internal static List<Moniker> TakePending(Store store)
		{
			List<Moniker> monikers = pending.GetOrCreateValue(store);
			pending.Remove(store);
			return monikers;
		}
	}

	/// <summary>
	/// Role assignments of links whose role players are only known once a file is read.
	/// </summary>
	public partial class RoleAssignment
	{
		/// <summary>
		/// Gives the role the player the moniker names, once it is resolved.
		/// </summary>
		public RoleAssignment(Guid domainRoleId, Moniker rolePlayerMoniker)
		{
			this.DomainRoleId = domainRoleId;
			this.RolePlayerMoniker = rolePlayerMoniker;
		}

		/// <summary>
		/// The moniker naming the role player, or null.
		/// </summary>
		internal Moniker RolePlayerMoniker { get; private set; }

		/// <summary>
		/// True for a role the link is created without; a reader sets its player afterwards.
		/// </summary>
		internal bool IsPlaceholder { get; private set; }

		/// <summary>
		/// Leaves the role without a player as the link is created; a reader sets it afterwards.
		/// </summary>
		public static RoleAssignment CreatePlaceholderRoleAssignment(Guid domainRoleId)
		{
			RoleAssignment assignment = new RoleAssignment(domainRoleId, (ModelElement)null);
			assignment.IsPlaceholder = true;
			return assignment;
		}
	}

	/// <summary>
	/// Role players given by moniker.
	/// </summary>
	public partial class DomainRoleInfo
	{
		/// <summary>
		/// Makes the element the moniker names the link's player of the role, once the file is
		/// read and the moniker resolved.
		/// </summary>
		public static void SetRolePlayerMoniker(ElementLink link, Guid domainRoleId, Moniker moniker)
		{
			moniker.Bind(link, domainRoleId);
		}
	}

	/// <summary>
	/// Links a reader could not complete.
	/// </summary>
	public partial class Transaction
	{
		/// <summary>
		/// Removes a link that a reader created but could not give all its role players: it was
		/// never whole, so no rule or event hears of its removal. Rolling back brings it back.
		/// </summary>
		internal void DropIncompleteLink(ElementLink link)
		{
			Remove(link);
			undo.Add(() => Restore(link));
		}
	}

	/// <summary>
	/// Finds the element a moniker names.
	/// </summary>
	public interface IMonikerResolver
	{
		/// <summary>
		/// The element the moniker names, or null when there is none.
		/// </summary>
		ModelElement ResolveMoniker(Moniker moniker);
	}

	/// <summary>
	/// Resolves monikers against the elements given to it, by the qualified names their
	/// serializers calculate.
	/// </summary>
	public class SimpleMonikerResolver : IMonikerResolver
	{
		private readonly DomainXmlSerializerDirectory directory;
		private readonly Dictionary<string, ModelElement> elements = new Dictionary<string, ModelElement>(StringComparer.CurrentCulture);

		/// <summary>
		/// Creates a resolver that calculates names with the serializers of the directory.
		/// </summary>
		public SimpleMonikerResolver(DomainXmlSerializerDirectory directory)
		{
			this.directory = directory;
		}

		/// <summary>
		/// True when the moniker string is a full path from the root ("/...").
		/// </summary>
		public static bool IsFullyQualified(string moniker)
		{
			return moniker.StartsWith("/", StringComparison.Ordinal);
		}

		/// <summary>
		/// Adds the element under its qualified name when its class can be referred to.
		/// </summary>
		/// <exception cref="AmbiguousMonikerException">Another element holds the same name.</exception>
		public void ProcessAddedElement(ModelElement element)
		{
			DomainClassXmlSerializer serializer = this.directory.GetSerializer(element.GetDomainClass().Id);
			if (serializer == null || string.IsNullOrEmpty(serializer.MonikerTagName))
			{
				return;
			}
			string moniker = serializer.CalculateQualifiedName(this.directory, element);
			ModelElement holder;
			if (this.elements.TryGetValue(moniker, out holder) && holder != element)
			{
				throw new AmbiguousMonikerException(moniker, holder);
			}
			this.elements[moniker] = element;
		}

		/// <summary>
		/// Forgets the elements added.
		/// </summary>
		public void Reset()
		{
			this.elements.Clear();
		}

		/// <summary>
		/// The element added under the moniker string, when it is of the moniker's class.
		/// </summary>
		public ModelElement ResolveMoniker(Moniker moniker)
		{
			ModelElement element;
			if (this.elements.TryGetValue(moniker.Key.MonikerString, out element) && element.GetDomainClass().IsDerivedFrom(moniker.Key.DomainClassId))
			{
				return element;
			}
			return null;
		}
	}

	/// <summary>
	/// Two elements have the same moniker.
	/// </summary>
	[Serializable]
	public class AmbiguousMonikerException : Exception
	{
		/// <summary>
		/// Creates the exception for the moniker and the element that held it first.
		/// </summary>
		public AmbiguousMonikerException(string moniker, ModelElement element)
			: base(string.Format(CultureInfo.CurrentCulture, "The moniker '{0}' is ambiguous.", moniker))
		{
			this.Moniker = moniker;
			this.Element = element;
		}

		/// <summary>
		/// The moniker two elements have.
		/// </summary>
		public string Moniker { get; private set; }

		/// <summary>
		/// The element that held the moniker first.
		/// </summary>
		public ModelElement Element { get; private set; }
	}

	#endregion
}
