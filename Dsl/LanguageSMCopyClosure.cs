using System;
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	/// <summary>
	/// LanguageSM copy closure Visitor filter.
	/// </summary>
	[CLSCompliant(true)]
	public class LanguageSMCopyClosure : LanguageSMCopyClosureBase, IElementVisitorFilter
	{
		/// <summary>
		/// Initializes a new <see cref="LanguageSMCopyClosure"/> instance.
		/// </summary>
		public LanguageSMCopyClosure()
		{
		}
	}
}
