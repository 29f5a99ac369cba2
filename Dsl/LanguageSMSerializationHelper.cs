/*
 * Exposes one shared serialization helper. The private constructor blocks creation from outside,
 * and the Instance getter builds the object the first time it is read.
 */
namespace Company.LanguageSM
{
	public sealed class LanguageSMSerializationHelper : LanguageSMSerializationHelperBase
	{
		private static LanguageSMSerializationHelper instance;
		
		private LanguageSMSerializationHelper()
		{ }
		
		/// <summary>
		/// Gets the sole instance of the LanguageSMSerializationHelper serialization helper.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public static LanguageSMSerializationHelper Instance
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The first read creates the helper, and every later read returns that same cached
				// object.
				if (instance == null)
				{
					instance = new LanguageSMSerializationHelper();
				}
				return instance;
			}
		}
	}
}
