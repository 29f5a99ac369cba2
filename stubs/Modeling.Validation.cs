// Stands in for Microsoft.VisualStudio.Modeling.Validation of the Visual Studio modeling SDK (served by
// no registry): the validation attributes, the controller that calls the [ValidationMethod]s of the
// elements it is given, and the context those methods log their errors to. Written from how
// LanguageSM calls it.
namespace Microsoft.VisualStudio.Modeling.Validation
{
	#region ValidationCategories

	/// <summary>
	/// The occasions on which validation runs; a validation method names the ones it takes part in.
	/// </summary>
	[global::System.Flags]
	public enum ValidationCategories
	{
		/// <summary>
		/// A document is opened.
		/// </summary>
		Open = 0x1,
		/// <summary>
		/// A document is saved.
		/// </summary>
		Save = 0x2,
		/// <summary>
		/// The user asks for validation through a menu command.
		/// </summary>
		Menu = 0x4,
		/// <summary>
		/// A model is loaded from its file.
		/// </summary>
		Load = 0x8,
	}

	#endregion

	#region ValidationState

	/// <summary>
	/// Whether a domain class takes part in validation.
	/// </summary>
	public enum ValidationState
	{
		/// <summary>
		/// The validation methods of the class are called.
		/// </summary>
		Enabled,
	}

	/// <summary>
	/// Marks a domain class whose validation methods the controller calls.
	/// </summary>
	[global::System.AttributeUsage(global::System.AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ValidationStateAttribute : global::System.Attribute
	{
		/// <summary>
		/// Marks a domain class with the given validation state.
		/// </summary>
		/// <param name="state">Whether the class takes part in validation.</param>
		public ValidationStateAttribute(ValidationState state)
		{
			this.State = state;
		}

		/// <summary>
		/// Whether the class takes part in validation.
		/// </summary>
		public ValidationState State { get; private set; }
	}

	#endregion

	#region ValidationMethodAttribute

	/// <summary>
	/// Marks an instance method taking a <see cref="ValidationContext"/> as a validation method of its class.
	/// </summary>
	[global::System.AttributeUsage(global::System.AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
	public sealed class ValidationMethodAttribute : global::System.Attribute
	{
		/// <summary>
		/// Marks a validation method that runs in the given categories.
		/// </summary>
		/// <param name="categories">The categories the method runs in.</param>
		public ValidationMethodAttribute(ValidationCategories categories)
		{
			this.Categories = categories;
		}

		/// <summary>
		/// The categories the method runs in.
		/// </summary>
		public ValidationCategories Categories { get; private set; }
	}

	#endregion

	#region Messages

	/// <summary>
	/// The kind of a logged violation.
	/// </summary>
	public enum ViolationType
	{
		/// <summary>
		/// The model is not valid.
		/// </summary>
		Error,
	}

	/// <summary>
	/// One violation logged by a validation method: what the error list shows.
	/// </summary>
	public sealed class ValidationMessage
	{
		internal ValidationMessage(ViolationType type, string description, string code, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.ModelElement> elements)
		{
			this.Type = type;
			this.Description = description;
			this.Code = code;
			this.Elements = elements;
		}

		/// <summary>
		/// The kind of the violation.
		/// </summary>
		public ViolationType Type { get; private set; }

		/// <summary>
		/// The text of the message.
		/// </summary>
		public string Description { get; private set; }

		/// <summary>
		/// The code the validation method gave the violation.
		/// </summary>
		public string Code { get; private set; }

		/// <summary>
		/// The elements the violation is about.
		/// </summary>
		public global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.ModelElement> Elements { get; private set; }
	}

	#endregion

	#region ValidationContext

	/// <summary>
	/// Handed to each validation method of one validation run; records what the methods log.
	/// </summary>
	public class ValidationContext
	{
		private readonly global::System.Collections.Generic.List<ValidationMessage> messages;

		internal ValidationContext(global::System.Collections.Generic.List<ValidationMessage> messages)
		{
			this.messages = messages;
		}

		/// <summary>
		/// Logs an error about the given elements.
		/// </summary>
		/// <param name="description">The text of the message.</param>
		/// <param name="code">The code of the error.</param>
		/// <param name="elements">The elements the error is about.</param>
		public void LogError(string description, string code, params global::Microsoft.VisualStudio.Modeling.ModelElement[] elements)
		{
			this.LogViolation(ViolationType.Error, description, code, elements);
		}

		/// <summary>
		/// Logs a violation of the given kind about the given elements.
		/// </summary>
		/// <param name="type">The kind of the violation.</param>
		/// <param name="description">The text of the message.</param>
		/// <param name="code">The code of the violation.</param>
		/// <param name="elements">The elements the violation is about.</param>
		public void LogViolation(ViolationType type, string description, string code, params global::Microsoft.VisualStudio.Modeling.ModelElement[] elements)
		{
			this.messages.Add(new ValidationMessage(type, description, code, global::System.Array.AsReadOnly(elements)));
		}
	}

	#endregion

	#region ValidationController

	/// <summary>
	/// Runs the validation methods of model elements and keeps the messages of its last run.
	/// </summary>
	public class ValidationController
	{
		private global::System.Collections.Generic.List<ValidationMessage> messages = new global::System.Collections.Generic.List<ValidationMessage>();

		/// <summary>
		/// Creates a controller that has not run yet.
		/// </summary>
		public ValidationController()
		{
		}

		/// <summary>
		/// The messages logged during the last run, in the order they were logged.
		/// </summary>
		public global::System.Collections.Generic.IList<ValidationMessage> ValidationMessages
		{
			get
			{
				return this.messages.AsReadOnly();
			}
		}

		/// <summary>
		/// Calls, for each element once, every validation method of the element's class and of its base
		/// classes (bases first) that runs in one of the given categories, where the declaring class is
		/// marked <see cref="ValidationState.Enabled"/>. The messages of earlier runs are dropped.
		/// </summary>
		/// <param name="elements">The elements to validate.</param>
		/// <param name="categories">The categories to run.</param>
		/// <returns>True when no error was logged.</returns>
		public bool Validate(global::System.Collections.Generic.IEnumerable<global::Microsoft.VisualStudio.Modeling.ModelElement> elements, ValidationCategories categories)
		{
			this.messages = new global::System.Collections.Generic.List<ValidationMessage>();
			ValidationContext context = new ValidationContext(this.messages);
			global::System.Collections.Generic.HashSet<global::Microsoft.VisualStudio.Modeling.ModelElement> validated = new global::System.Collections.Generic.HashSet<global::Microsoft.VisualStudio.Modeling.ModelElement>();
			foreach (global::Microsoft.VisualStudio.Modeling.ModelElement element in elements)
			{
				if (validated.Add(element))
				{
					foreach (global::System.Reflection.MethodInfo method in GetValidationMethods(element.GetType(), categories))
					{
						global::System.Action<ValidationContext> validate = (global::System.Action<ValidationContext>)global::System.Delegate.CreateDelegate(typeof(global::System.Action<ValidationContext>), element, method);
						validate(context);
					}
				}
			}
			return !this.messages.Exists(message => message.Type == ViolationType.Error);
		}

		/// <summary>
		/// The validation methods of the enabled classes from the root of the hierarchy down to the given
		/// class that run in one of the given categories.
		/// </summary>
		private static global::System.Collections.Generic.List<global::System.Reflection.MethodInfo> GetValidationMethods(global::System.Type type, ValidationCategories categories)
		{
			global::System.Collections.Generic.List<global::System.Reflection.MethodInfo> methods = new global::System.Collections.Generic.List<global::System.Reflection.MethodInfo>();
			for (global::System.Type current = type; current != null; current = current.BaseType)
			{
				ValidationStateAttribute state = (ValidationStateAttribute)global::System.Attribute.GetCustomAttribute(current, typeof(ValidationStateAttribute), false);
				if (state == null || state.State != ValidationState.Enabled)
				{
					continue;
				}
				global::System.Collections.Generic.List<global::System.Reflection.MethodInfo> declared = new global::System.Collections.Generic.List<global::System.Reflection.MethodInfo>();
				foreach (global::System.Reflection.MethodInfo method in current.GetMethods(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly))
				{
					ValidationMethodAttribute attribute = (ValidationMethodAttribute)global::System.Attribute.GetCustomAttribute(method, typeof(ValidationMethodAttribute), false);
					if (attribute != null && (attribute.Categories & categories) != 0)
					{
						declared.Add(method);
					}
				}
				methods.InsertRange(0, declared);
			}
			return methods;
		}
	}

	#endregion
}
