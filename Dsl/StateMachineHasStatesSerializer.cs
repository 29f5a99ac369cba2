using System;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	/// <summary>
	/// Serialization routines for the domain relationship StateMachineHasStates. A machine writes
	/// its states in short form, the state elements alone; this serializer reads and writes the
	/// full form, a "stateMachineHasStates" element holding the state.
	/// </summary>
	public class StateMachineHasStatesSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public StateMachineHasStatesSerializer()
			: base()
		{
		}

		#region IDomainXmlSerializer Members

		#region Properties
		/// <summary>
		/// The name of the XML tag used to serialize instances of this class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "stateMachineHasStates"; }
		}

		/// <summary>
		/// The name of the XML tag used to serialize monikers to instances of this class.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "stateMachineHasStatesMoniker"; }
		}

		/// <summary>
		/// The name of the XML attribute used to serialize the moniker of an instance of this class.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion Properties

		#region Read Methods
		/// <summary>
		/// Reads the link: its attributes, then the embedded State as target role player.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The StateMachineHasStates link; its StateMachine is already set.</param>
		/// <param name="reader">Reader on the link's start tag.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					LanguageSMSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					ReadTargetRolePlayer(serializationContext, element, reader);
					// Whatever follows the state is not part of the link; each element is
					// reported and skipped.
					while (!serializationContext.Result.Failed &&
						   !reader.EOF &&
						   reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed &&
							!reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty element holds no state, so the link has no target.
					LanguageSMSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "StateMachineHasStates");
				}
			}
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the first State element among the children as the link's target; elements before
		/// it are reported and skipped.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The StateMachineHasStates link.</param>
		/// <param name="reader">Reader on the first child.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			ModelElement targetRolePlayer = null;
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(State.DomainClassId);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for State!");
			while (!serializationContext.Result.Failed &&
				   !reader.EOF &&
				   reader.NodeType == XmlNodeType.Element)
			{
				targetRolePlayer = targetSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					DomainRoleInfo.SetRolePlayer(element as ElementLink, StateMachineHasStates.ElementDomainRoleId, targetRolePlayer);
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, targetRolePlayer, reader);
					break;
				}
				LanguageSMSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}
			if (targetRolePlayer == null)
			{
				LanguageSMSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "StateMachineHasStates");
			}
		}
		#endregion ReadMethods

		#region CreateInstance Methods
		/// <summary>
		/// Creates a StateMachineHasStates link when the reader is on its tag, else returns null.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == XmlNodeType.Element &&
				string.Compare(reader.LocalName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
			{
				return this.CreateInstance(serializationContext, reader, partition);
			}
			return null;
		}

		/// <summary>
		/// No relationship derives from StateMachineHasStates, so there is never a derived link to create.
		/// </summary>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return null;
		}

		/// <summary>
		/// Creates the link with the Id read from the reader; both role players are set afterwards.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string attrNameId = reader.GetAttribute("Id");
			Guid id;
			try
			{
				if (string.IsNullOrEmpty(attrNameId))
				{
					id = Guid.NewGuid();
					LanguageSMSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					id = new Guid(attrNameId);
				}
				RoleAssignment[] roleAssignments = new RoleAssignment[]{
						RoleAssignment.CreatePlaceholderRoleAssignment(StateMachineHasStates.StateMachineDomainRoleId),
						RoleAssignment.CreatePlaceholderRoleAssignment(StateMachineHasStates.ElementDomainRoleId)
				};
				PropertyAssignment[] propertyAssignments = new PropertyAssignment[]{
						new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
				};
				return new StateMachineHasStates(partition, roleAssignments, propertyAssignments);
			}
			catch (FormatException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attrNameId);
			}
			catch (OverflowException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), attrNameId);
			}
			return null;
		}
		#endregion CreateInstance Methods

		#region Moniker Methods
		/// <summary>
		/// Creates a moniker when the reader is on a reference to a StateMachineHasStates link, else
		/// returns null.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == XmlNodeType.Element &&
				string.Compare(reader.LocalName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
			{
				return this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
			}
			return null;
		}

		/// <summary>
		/// Creates a moniker from the link's Id held by the reference element.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerId = LanguageSMSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerId))
			{
				LanguageSMSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				// Normalized to the "D" form that CalculateQualifiedName writes.
				monikerId = new Guid(monikerId).ToString("D", CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(monikerId, relDomainClassId, StateMachineHasStates.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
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
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerId);
			}
			catch (OverflowException)
			{
				LanguageSMSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerId);
			}
			return null;
		}

		/// <summary>
		/// Writes a reference to the link by its Id.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			writer.WriteStartElement(this.MonikerTagName);
			LanguageSMSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, this.CalculateQualifiedName(serializationContext.Directory, element));
			writer.WriteEndElement();
		}
		#endregion Moniker Methods

		#region Write Methods
		/// <summary>
		/// Writes the link in full form: its Id, then the State it embeds.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				LanguageSMSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// The state is written in full inside the link, where ReadTargetRolePlayer reads it.
			ModelElement target = ((StateMachineHasStates)element).Element;
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
			targetSerializer.Write(serializationContext, target, writer);
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// The link is referred to by its Id.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return element.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Ids need no qualifier.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return string.Empty;
		}
		#endregion Write Methods

		#region Properties
		/// <summary>
		/// The link's Id is written and read back.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Written by this serializer, the link is always in full form.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return true;
			}
		}
		#endregion Properties

		#endregion IDomainXmlSerializer Members
	}
}
