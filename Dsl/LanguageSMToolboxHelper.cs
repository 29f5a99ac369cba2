/*
 * A concrete toolbox helper that adds nothing of its own, so all item creation, caching and lookup
 * come from LanguageSMToolboxHelperBase.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Resources;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Windows.Forms;

namespace Company.LanguageSM
{
	/// <summary>
	/// LanguageSM Doamin Model specific Toolbox helper implementation
	/// </summary>
	public class LanguageSMToolboxHelper : LanguageSMToolboxHelperBase
	{
		/// <summary>
		/// The base constructor throws ArgumentNullException when serviceProvider is null.
		/// </summary>
		public LanguageSMToolboxHelper(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
	}
}
