using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	/// <summary>
	/// Reads and writes TransitionConnector shapes of the diagram file as "transitionConnector" tags.
	/// </summary>
	public class TransitionConnectorSerializer : LanguageSMShapeSerializerBase
	{
		#region Constructor
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public TransitionConnectorSerializer()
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
				return "transitionConnector";
			}
		}

		/// <summary>
		/// Creates a TransitionConnector with the given Id.
		/// </summary>
		protected override ShapeElement CreateShape(Partition partition, PropertyAssignment idAssignment)
		{
			return new TransitionConnector(partition, idAssignment);
		}
		#endregion
	}
}
