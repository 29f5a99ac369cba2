using System;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	/// <summary>
	/// Reads and writes EntryAction elements as "entryAction" tags. Everything else, the label
	/// and code attributes and the Id, is read and written as for any Action.
	/// </summary>
	public class EntryActionSerializer : ActionSerializer
	{
		#region Constructor
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public EntryActionSerializer()
			: base()
		{
		}
		#endregion //Constructor

		#region Serializer methods
		/// <summary>
		/// Local name of the XML tag.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "entryAction";
			}
		}

		/// <summary>
		/// Local name of the Moniker XML tag.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "entryActionMoniker";
			}
		}

		/// <summary>
		/// Creates an EntryAction when the reader is on an "entryAction" tag, and null for any other
		/// tag, so that no other kind of action is taken for an entry action.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="partition">Partition to create the element in.</param>
		/// <returns>If succeed, return the newly created element; otherwise null.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Arguments are expected to be valid
			Debug.Assert(serializationContext != null);
			if (null == serializationContext) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (null == reader) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (null == partition) throw new ArgumentNullException("partition");
			#endregion //Arguments are expected to be valid

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element
				&& string.Compare(reader.LocalName, XmlTagName, StringComparison.CurrentCulture) == 0)
			{
				return CreateInstance(serializationContext, reader, partition);
			}
			return null;
		}

		/// <summary>
		/// Instantiate an EntryAction with the Id read from the Xml reader.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="partition">Partition to create the element in.</param>
		/// <returns>If succeed, return the newly created element; otherwise null.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// As for Action: a missing Id gets a new one with a message, a malformed one is
			// reported and no element is created.
			string idString = reader.GetAttribute("Id");
			try
			{
				Guid idValue;
				if (String.IsNullOrEmpty(idString))
				{
					idValue = Guid.NewGuid();
					LanguageSMSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idValue);
				}
				else
				{
					idValue = new Guid(idString);
				}
				return new EntryAction(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, idValue));
			}
			catch (FormatException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
				return null;
			}
			catch (OverflowException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
				return null;
			}
		}
		#endregion //Serializer methods
	}
}
