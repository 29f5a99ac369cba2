using System;
using Microsoft.VisualStudio.Modeling;

namespace Company.LanguageSM
{
	/// <summary>
	/// LanguageSM delete closure Visitor filter.
	/// </summary>
	[CLSCompliant(true)]
	public class LanguageSMDeleteClosure : LanguageSMDeleteClosureBase, IElementVisitorFilter
	{
		/// <summary>
		/// Initializes a new <see cref="LanguageSMDeleteClosure"/> instance.
		/// </summary>
		public LanguageSMDeleteClosure()
		{
		}
	}
}
