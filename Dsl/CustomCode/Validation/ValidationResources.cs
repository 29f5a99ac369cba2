using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.CodeDom.Compiler;
using System.Diagnostics;
namespace Company.LanguageSM.CustomCode.Validation {

	/// <summary>
	/// Wraps access to resources specific to the custom validation below
	/// </summary>
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode()]
	internal class ValidationResources {
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal ValidationResources() {
		}
		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					ResourceManager temp = new ResourceManager("Company.LanguageSM.CustomCode.Validation.ValidationResources", typeof(ValidationResources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		/// <summary>
		/// Overrides the current thread's CurrentUICulture property for all
		/// resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		/// <summary>
		/// Looks up the localized error message for a state with an empty name.
		/// </summary>
		internal static string EmptyStateNameError {
			get {
				return ResourceManager.GetString("EmptyStateNameError", resourceCulture);
			}
		}
		/// <summary>
		/// Looks up the localized error message for a final state with outgoing transitions.
		/// </summary>
		internal static string FinalStateShouldNotHaveOutgoingTransitions {
			get {
				return ResourceManager.GetString("FinalStateShouldNotHaveOutgoingTransitions", resourceCulture);
			}
		}
		/// <summary>
		/// Looks up the localized error message for an invalid state identifier.
		/// </summary>
		internal static string InvalidStateIdentifierError {
			get {
				return ResourceManager.GetString("InvalidStateIdentifierError", resourceCulture);
			}
		}
	}
}
