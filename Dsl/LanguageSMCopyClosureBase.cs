using System;
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	/// <summary>
	/// LanguageSM copy closure Visitor filter.  This is a generated feature.
	/// </summary>
	[CLSCompliant(true)]
	public class LanguageSMCopyClosureBase : CopyClosureFilter, IElementVisitorFilter
	{
		/// <summary>
		/// Initializes a new <see cref="LanguageSMCopyClosureBase"/> instance.
		/// </summary>
		public LanguageSMCopyClosureBase()
		{
		}
	}
}
