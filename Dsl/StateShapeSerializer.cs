using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	/// <summary>
	/// Reads and writes StateShape shapes of the diagram file as "stateShape" tags.
	/// </summary>
	public class StateShapeSerializer : LanguageSMShapeSerializerBase
	{
		#region Constructor
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public StateShapeSerializer()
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
				return "stateShape";
			}
		}

		/// <summary>
		/// Creates a StateShape with the given Id.
		/// </summary>
		protected override ShapeElement CreateShape(Partition partition, PropertyAssignment idAssignment)
		{
			return new StateShape(partition, idAssignment);
		}
		#endregion
	}
}
