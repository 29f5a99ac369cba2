using System;
using System.Globalization;
using System.Xml;
using DslModeling = global::Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	#region LanguageSMSerializationBehavior
	/// <summary>
	/// The serializers of the LanguageSM domain model and the XML namespace of its files.
	/// </summary>
	public sealed class LanguageSMSerializationBehavior : DslModeling::DomainXmlSerializationBehavior
	{
		/// <summary>
		/// The XML namespace of .sm files.
		/// </summary>
		public const string Namespace = "http://schemas.microsoft.com/dsltools/LanguageSM";

		/// <summary>
		/// The XML namespace of .sm files.
		/// </summary>
		public override string XmlNamespace
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return Namespace; }
		}

		/// <summary>
		/// One serializer for each domain class and relationship of the model.
		/// </summary>
		public override DslModeling::DomainXmlSerializerDirectoryEntry[] GetSerializers()
		{
			return new DslModeling::DomainXmlSerializerDirectoryEntry[]
				{
					new DslModeling::DomainXmlSerializerDirectoryEntry(StateMachine.DomainClassId, typeof(StateMachineSerializer)),
					new DslModeling::DomainXmlSerializerDirectoryEntry(State.DomainClassId, typeof(StateSerializer)),
					new DslModeling::DomainXmlSerializerDirectoryEntry(Action.DomainClassId, typeof(ActionSerializer)),
					new DslModeling::DomainXmlSerializerDirectoryEntry(EntryAction.DomainClassId, typeof(EntryActionSerializer)),
					new DslModeling::DomainXmlSerializerDirectoryEntry(ExitAction.DomainClassId, typeof(ExitActionSerializer)),
					new DslModeling::DomainXmlSerializerDirectoryEntry(StateMachineHasStates.DomainClassId, typeof(StateMachineHasStatesSerializer)),
					new DslModeling::DomainXmlSerializerDirectoryEntry(Transition.DomainClassId, typeof(TransitionSerializer)),
					new DslModeling::DomainXmlSerializerDirectoryEntry(StateHasEntryAction.DomainClassId, typeof(StateHasEntryActionSerializer)),
					new DslModeling::DomainXmlSerializerDirectoryEntry(StateHasExitAction.DomainClassId, typeof(StateHasExitActionSerializer)),
					new DslModeling::DomainXmlSerializerDirectoryEntry(StateMachineHasOneInitialState.DomainClassId, typeof(StateMachineHasOneInitialStateSerializer)),
					new DslModeling::DomainXmlSerializerDirectoryEntry(LanguageSMDiagram.DomainClassId, typeof(LanguageSMDiagramSerializer)),
					new DslModeling::DomainXmlSerializerDirectoryEntry(StateShape.DomainClassId, typeof(StateShapeSerializer)),
					new DslModeling::DomainXmlSerializerDirectoryEntry(TransitionConnector.DomainClassId, typeof(TransitionConnectorSerializer)),
				};
		}
	}
	#endregion

	#region LanguageSMSerializationBehaviorSerializationMessages
	/// <summary>
	/// The warnings and errors the LanguageSM serializers report. Each is added to the context's
	/// result with the file, line and column of the reader; the texts come from the domain
	/// model's resources.
	/// </summary>
	public static class LanguageSMSerializationBehaviorSerializationMessages
	{
		/// <summary>
		/// Warning: an element the serializer does not know was skipped.
		/// </summary>
		public static void UnexpectedXmlElement(DslModeling::SerializationContext serializationContext, XmlReader reader)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, "UnexpectedXmlElement", reader.LocalName);
		}

		/// <summary>
		/// Warning: an attribute's text is no value of its property, so the property keeps its value.
		/// </summary>
		public static void IgnoredPropertyValue(DslModeling::SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, "IgnoredPropertyValue", value, propertyName, propertyType.Name);
		}

		/// <summary>
		/// Error: an attribute's text is no value of its property and the element cannot do without it.
		/// </summary>
		public static void InvalidPropertyValue(DslModeling::SerializationContext serializationContext, XmlReader reader, string propertyName, Type propertyType, string value)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Error, "InvalidPropertyValue", value, propertyName, propertyType.Name);
		}

		/// <summary>
		/// Warning: an element has no Id, so it was given a new one.
		/// </summary>
		public static void MissingId(DslModeling::SerializationContext serializationContext, XmlReader reader, Guid id)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, "MissingId", reader.LocalName, id);
		}

		/// <summary>
		/// Warning: a reference element has no moniker attribute, so it names nothing.
		/// </summary>
		public static void MissingMoniker(DslModeling::SerializationContext serializationContext, XmlReader reader, string monikerAttributeName)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, "MissingMoniker", reader.LocalName, monikerAttributeName);
		}

		/// <summary>
		/// Warning: a relationship element has no target, so the link is dropped.
		/// </summary>
		public static void DanglingRelationship(DslModeling::SerializationContext serializationContext, XmlReader reader, string relationshipName)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, "DanglingRelationship", relationshipName);
		}

		/// <summary>
		/// Warning: a link was written as a full relationship element where its target alone is expected.
		/// </summary>
		public static void ExpectingShortFormRelationship(DslModeling::SerializationContext serializationContext, XmlReader reader, Type relationshipType)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, "ExpectingShortFormRelationship", relationshipType.Name);
		}

		/// <summary>
		/// Warning: a link was written as its target alone where a full relationship element is expected.
		/// </summary>
		public static void ExpectingFullFormRelationship(DslModeling::SerializationContext serializationContext, XmlReader reader, Type relationshipType)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Warning, "ExpectingFullFormRelationship", relationshipType.Name);
		}

		/// <summary>
		/// Warning: a reference to an element of a class that has no moniker was left out of the file.
		/// </summary>
		public static void CannotMonikerizeElement(DslModeling::SerializationContext serializationContext, string domainClassName)
		{
			serializationContext.Result.AddMessage(new DslModeling::SerializationMessage(DslModeling::SerializationMessageKind.Warning, Format("CannotMonikerizeElement", domainClassName), serializationContext.Location, 0, 0));
		}

		/// <summary>
		/// Warning: a reference names no element of the file, so its link is dropped.
		/// </summary>
		public static void UnresolvedMoniker(DslModeling::SerializationContext serializationContext, DslModeling::Moniker moniker)
		{
			serializationContext.Result.AddMessage(new DslModeling::SerializationMessage(DslModeling::SerializationMessageKind.Warning, Format("UnresolvedMoniker", moniker), moniker.Location, moniker.Line, moniker.Column));
		}

		/// <summary>
		/// Error: the root element of the file is not the model's root.
		/// </summary>
		public static void UnexpectedRootElement(DslModeling::SerializationContext serializationContext, XmlReader reader)
		{
			AddMessage(serializationContext, reader, DslModeling::SerializationMessageKind.Error, "UnexpectedRootElement", reader.LocalName);
		}

		/// <summary>
		/// Error: the file is not well-formed XML.
		/// </summary>
		public static void InvalidXml(DslModeling::SerializationContext serializationContext, XmlException exception)
		{
			serializationContext.Result.AddMessage(new DslModeling::SerializationMessage(DslModeling::SerializationMessageKind.Error, Format("InvalidXml", exception.Message), serializationContext.Location, exception.LineNumber, exception.LinePosition));
		}

		/// <summary>
		/// Adds a message placed at the reader's line and column.
		/// </summary>
		private static void AddMessage(DslModeling::SerializationContext serializationContext, XmlReader reader, DslModeling::SerializationMessageKind kind, string resourceName, params object[] args)
		{
			int line = 0;
			int column = 0;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				line = lineInfo.LineNumber;
				column = lineInfo.LinePosition;
			}
			serializationContext.Result.AddMessage(new DslModeling::SerializationMessage(kind, Format(resourceName, args), serializationContext.Location, line, column));
		}

		/// <summary>
		/// The text of the named resource with the arguments put in.
		/// </summary>
		private static string Format(string resourceName, params object[] args)
		{
			return string.Format(CultureInfo.CurrentCulture, LanguageSMDomainModel.SingletonResourceManager.GetString(resourceName), args);
		}
	}
	#endregion
}
