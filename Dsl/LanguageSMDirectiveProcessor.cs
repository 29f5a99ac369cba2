namespace Company.LanguageSM
{
	#region LanguageSMDirectiveProcessor

	/// <summary>
	/// Directive processor that gives a text template the StateMachine of a LanguageSM model file.
	/// </summary>
	/// <remarks>
	/// A template names it as
	/// &lt;#@ LanguageSM processor="LanguageSMDirectiveProcessor" requires="FileName='Sample.sm'" #&gt;
	/// and reads the model through the StateMachine property the directive adds to the template class.
	/// A relative file name is taken from the template's folder.
	/// </remarks>
	public sealed class LanguageSMDirectiveProcessor : global::Microsoft.VisualStudio.TextTemplating.RequiresProvidesDirectiveProcessor
	{
		#region Constants

		/// <summary>
		/// The name of the directive this processor handles.
		/// </summary>
		private const string LanguageSMDirectiveName = "LanguageSM";

		/// <summary>
		/// The required value: the model file to load.
		/// </summary>
		private const string FileNameRequirement = "FileName";

		/// <summary>
		/// The provided value: the name of the template's property holding the loaded StateMachine.
		/// </summary>
		private const string StateMachineProvision = "StateMachine";

		#endregion

		#region Directive

		/// <summary>
		/// The name the engine reports this processor under.
		/// </summary>
		protected override string FriendlyName
		{
			get
			{
				return "LanguageSMDirectiveProcessor";
			}
		}

		/// <summary>
		/// Tells whether this processor handles the named directive.
		/// </summary>
		/// <param name="directiveName">The name of the directive in the template.</param>
		/// <returns>True for the LanguageSM directive.</returns>
		public override bool IsDirectiveSupported(string directiveName)
		{
			return string.Equals(directiveName, LanguageSMDirectiveName, global::System.StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Names the file name as required; the engine has already put in the values the template wrote,
		/// and reports a required value that stays unset.
		/// </summary>
		protected override void InitializeRequiresDictionary(string directiveName, global::System.Collections.Generic.IDictionary<string, string> requiresDictionary)
		{
			if (!requiresDictionary.ContainsKey(FileNameRequirement))
			{
				requiresDictionary[FileNameRequirement] = null;
			}
		}

		/// <summary>
		/// Names the StateMachine property as provided, under its own name unless the template gave another.
		/// </summary>
		protected override void InitializeProvidesDictionary(string directiveName, global::System.Collections.Generic.IDictionary<string, string> providesDictionary)
		{
			if (!providesDictionary.ContainsKey(StateMachineProvision))
			{
				providesDictionary[StateMachineProvision] = StateMachineProvision;
			}
		}

		/// <summary>
		/// Takes the values as the template wrote them (the engine hands them over from the '=' on, quotes
		/// included) and finds the model file from the template's folder.
		/// </summary>
		protected override void PostProcessArguments(string directiveName, global::System.Collections.Generic.IDictionary<string, string> requiresArguments, global::System.Collections.Generic.IDictionary<string, string> providesArguments)
		{
			requiresArguments[FileNameRequirement] = this.Host.ResolvePath(Unquote(requiresArguments[FileNameRequirement]));
			providesArguments[StateMachineProvision] = Unquote(providesArguments[StateMachineProvision]);
		}

		/// <summary>
		/// A value without the '=' and the quotes around it.
		/// </summary>
		private static string Unquote(string value)
		{
			return value.TrimStart('=').Trim('\'', '"');
		}

		#endregion

		#region Generated code

		/// <summary>
		/// Adds to the template class the property holding the loaded StateMachine.
		/// </summary>
		protected override void GenerateTransformCode(string directiveName, global::System.Text.StringBuilder codeBuffer, global::System.CodeDom.Compiler.CodeDomProvider languageProvider, global::System.Collections.Generic.IDictionary<string, string> requiresArguments, global::System.Collections.Generic.IDictionary<string, string> providesArguments)
		{
			string propertyName = providesArguments[StateMachineProvision];
			codeBuffer.AppendLine("private global::Company.LanguageSM.StateMachine " + FieldName(propertyName) + ";");
			codeBuffer.AppendLine("/// <summary>");
			codeBuffer.AppendLine("/// The StateMachine loaded from the LanguageSM directive's file.");
			codeBuffer.AppendLine("/// </summary>");
			codeBuffer.AppendLine("public global::Company.LanguageSM.StateMachine " + propertyName);
			codeBuffer.AppendLine("{");
			codeBuffer.AppendLine("	get { return this." + FieldName(propertyName) + "; }");
			codeBuffer.AppendLine("}");
		}

		/// <summary>
		/// Nothing is needed before the template's own initialization.
		/// </summary>
		protected override void GeneratePreInitializationCode(string directiveName, global::System.Text.StringBuilder codeBuffer, global::System.CodeDom.Compiler.CodeDomProvider languageProvider, global::System.Collections.Generic.IDictionary<string, string> requiresArguments, global::System.Collections.Generic.IDictionary<string, string> providesArguments)
		{
		}

		/// <summary>
		/// Adds to the template's initialization the code that loads the model file through
		/// LanguageSMSerializationHelper into a new store; load errors become the template's errors.
		/// </summary>
		protected override void GeneratePostInitializationCode(string directiveName, global::System.Text.StringBuilder codeBuffer, global::System.CodeDom.Compiler.CodeDomProvider languageProvider, global::System.Collections.Generic.IDictionary<string, string> requiresArguments, global::System.Collections.Generic.IDictionary<string, string> providesArguments)
		{
			string fileName = "@\"" + requiresArguments[FileNameRequirement].Replace("\"", "\"\"") + "\"";
			string field = "this." + FieldName(providesArguments[StateMachineProvision]);
			codeBuffer.AppendLine("{");
			codeBuffer.AppendLine("	global::Microsoft.VisualStudio.Modeling.Store store = new global::Microsoft.VisualStudio.Modeling.Store(typeof(global::Company.LanguageSM.LanguageSMDomainModel));");
			codeBuffer.AppendLine("	global::Microsoft.VisualStudio.Modeling.SerializationResult serializationResult = new global::Microsoft.VisualStudio.Modeling.SerializationResult();");
			codeBuffer.AppendLine("	" + field + " = global::Company.LanguageSM.LanguageSMSerializationHelper.Instance.LoadModel(serializationResult, store, " + fileName + ");");
			codeBuffer.AppendLine("	foreach (global::Microsoft.VisualStudio.Modeling.SerializationMessage message in serializationResult)");
			codeBuffer.AppendLine("	{");
			codeBuffer.AppendLine("		if (message.Kind == global::Microsoft.VisualStudio.Modeling.SerializationMessageKind.Error)");
			codeBuffer.AppendLine("		{");
			codeBuffer.AppendLine("			this.Error(message.ToString());");
			codeBuffer.AppendLine("		}");
			codeBuffer.AppendLine("		else");
			codeBuffer.AppendLine("		{");
			codeBuffer.AppendLine("			this.Warning(message.ToString());");
			codeBuffer.AppendLine("		}");
			codeBuffer.AppendLine("	}");
			codeBuffer.AppendLine("}");
		}

		/// <summary>
		/// The field behind the provided property.
		/// </summary>
		private static string FieldName(string propertyName)
		{
			return propertyName.Substring(0, 1).ToLowerInvariant() + propertyName.Substring(1) + "Value";
		}

		/// <summary>
		/// The assemblies the generated code needs: this language's and the modeling store's.
		/// </summary>
		public override string[] GetReferencesForProcessingRun()
		{
			return new string[] { typeof(global::Company.LanguageSM.StateMachine).Assembly.Location, typeof(global::Microsoft.VisualStudio.Modeling.Store).Assembly.Location };
		}

		#endregion
	}

	#endregion
}
