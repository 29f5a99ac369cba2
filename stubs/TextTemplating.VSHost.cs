// Stand-in for Microsoft.VisualStudio.TextTemplating.VSHost (the registration of a directive
// processor with Visual Studio's text templating host). The attribute only holds its values.
using System;

namespace Microsoft.VisualStudio.TextTemplating.VSHost
{
	#region ProvideDirectiveProcessorAttribute
	/// <summary>
	/// Registers a directive processor that a package provides to text templates.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideDirectiveProcessorAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProvideDirectiveProcessorAttribute"/> class.
		/// </summary>
		/// <param name="type">The directive processor.</param>
		/// <param name="processorName">The name templates use for it.</param>
		/// <param name="description">What it provides.</param>
		public ProvideDirectiveProcessorAttribute(Type type, string processorName, string description)
		{
			this.Type = type;
			this.ProcessorName = processorName;
			this.Description = description;
		}

		/// <summary>The directive processor.</summary>
		public Type Type { get; private set; }

		/// <summary>The name templates use for it.</summary>
		public string ProcessorName { get; private set; }

		/// <summary>What it provides.</summary>
		public string Description { get; private set; }
	}
	#endregion
}
