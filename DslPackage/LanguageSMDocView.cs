using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using System;
namespace Company.LanguageSM
{
	#region LanguageSMDocView class
	/// <summary>
	/// View showing the diagram of a LanguageSM document.
	/// </summary>
	internal class LanguageSMDocView : DiagramDocView
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageSMDocView"/> class.
		/// </summary>
		/// <param name="docData">The document shown.</param>
		/// <param name="serviceProvider">Service Provider.</param>
		public LanguageSMDocView(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}
		#endregion

		#region Framework overrides
		/// <summary>
		/// Finds the diagram of the document.
		/// </summary>
		/// <returns>True when the document holds a LanguageSMDiagram.</returns>
		protected override bool LoadView()
		{
			// A document holds one diagram, loaded from its .diagram file or made for its model.
			foreach (LanguageSMDiagram diagram in this.DocData.Store.ElementDirectory.FindElements<LanguageSMDiagram>())
			{
				this.Diagram = diagram;
				return true;
			}
			return false;
		}
		#endregion
	}
	#endregion
}
