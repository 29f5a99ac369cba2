using Microsoft.VisualStudio.Modeling.Shell;
using System;
using System.Runtime.InteropServices;
namespace Company.LanguageSM
{
	#region LanguageSMEditorFactory class
	/// <summary>
	/// Editor factory that opens LanguageSM files: a LanguageSMDocData and a LanguageSMDocView on it.
	/// </summary>
	[Guid(Constants.LanguageSMEditorFactoryId)]
	internal class LanguageSMEditorFactory : ModelingEditorFactory
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageSMEditorFactory"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service Provider.</param>
		public LanguageSMEditorFactory(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
		#endregion

		#region Framework overrides
		/// <summary>
		/// Creates the document of a LanguageSM file.
		/// </summary>
		/// <returns>A new LanguageSMDocData.</returns>
		protected override ModelingDocData CreateDocData()
		{
			// The document records this factory's guid, which is the context the View Explorer
			// command is bound to.
			return new LanguageSMDocData(this.ServiceProvider, typeof(LanguageSMEditorFactory).GUID);
		}

		/// <summary>
		/// Creates the view on a LanguageSM document.
		/// </summary>
		/// <param name="docData">The document.</param>
		/// <returns>A new LanguageSMDocView.</returns>
		protected override DiagramDocView CreateDocView(ModelingDocData docData)
		{
			return new LanguageSMDocView(docData, this.ServiceProvider);
		}
		#endregion
	}
	#endregion
}
