/*
 * Tests run text templates against .sm models: Transform registers LanguageSMDirectiveProcessor
 * with the Mono.TextTemplating generator, preprocesses the template into C# source, compiles it in
 * memory and calls the resulting class to get its output. One test checks the lines written for a
 * sample model; the other checks the error when the directive gives no FileName.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Company.LanguageSM;
using Microsoft.CSharp;
using Microsoft.VisualStudio.TextTemplating;
using Mono.TextTemplating;
using Xunit;

namespace LanguageSM.Tests
{
	/// <summary>
	/// Text templates reading .sm models through LanguageSMDirectiveProcessor, run by the
	/// Mono.TextTemplating engine.
	/// </summary>
	public class TextTemplateTests
	{
		/// <summary>
		/// Templates and models are read from a Data folder beside the test assembly, so they must
		/// be copied to the output directory.
		/// </summary>
		private static readonly string DataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");

		/// <summary>
		/// Runs a template as the engine does: the engine turns it into a class with the directive
		/// processor's code in it, the C# compiler of Mono's CodeDom compiles that class, and its
		/// TransformText gives the output.
		/// </summary>
		private static string Transform(string templateFile, string template)
		{
			TemplateGenerator generator = new TemplateGenerator();
			// The first argument is the name a template's processor attribute must use to reach
			// this processor.
			generator.AddDirectiveProcessor("LanguageSMDirectiveProcessor", typeof(LanguageSMDirectiveProcessor).FullName, typeof(LanguageSMDirectiveProcessor).Assembly.Location);
			ParsedTemplate parsed = generator.ParseTemplate(templateFile, template);
			// Settings come from the parsed template's own directives; the lines after it fix the
			// generated class's name and namespace.
			TemplateSettings settings = TemplatingEngine.GetSettings(generator, parsed);
			settings.Name = "GeneratedTemplate";
			settings.Namespace = "Templates";
			settings.IsPreprocessed = true;
			settings.IncludePreprocessingHelpers = true;
			string[] references;
			string code = generator.PreprocessTemplate(parsed, templateFile, template, settings, out references);
			// All generator errors are joined into the failure message so one failed run shows
			// every one.
			Assert.False(generator.Errors.HasErrors, string.Join(Environment.NewLine, generator.Errors.Cast<CompilerError>()));

			CompilerParameters parameters = new CompilerParameters(references);
			parameters.GenerateInMemory = true;
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, code);
			Assert.False(results.Errors.HasErrors, string.Join(Environment.NewLine, results.Errors.Cast<CompilerError>()));

			// The type name is Namespace plus Name as set in the settings above.
			Type type = results.CompiledAssembly.GetType("Templates.GeneratedTemplate");
			object instance = Activator.CreateInstance(type);
			// Initialize runs before TransformText because the generated class expects it to have
			// run first.
			type.GetMethod("Initialize").Invoke(instance, null);
			return (string)type.GetMethod("TransformText").Invoke(instance, null);
		}

		[Fact]
		public void ATemplateWritesALineForEachStateOfTheModelItNames()
		{
			string templateFile = Path.Combine(DataPath, "StateList.tt");

			string output = Transform(templateFile, File.ReadAllText(templateFile));

			// Splitting on both CR and LF with empty entries removed accepts either line ending
			// and drops blank lines.
			string[] lines = output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal(new[] { "Locked (Initial)", "Unlocked (Normal)", "Broken (Final)" }, lines);
		}

		[Fact]
		public void ATemplateWithoutFileNameGetsTheEnginesError()
		{
			// The LanguageSM directive names the processor but gives no FileName parameter.
			string template = "<#@ template language=\"C#\" #>\n<#@ LanguageSM processor=\"LanguageSMDirectiveProcessor\" #>\n<#= this.StateMachine.Name #>\n";

			// The template text is passed directly, so the path is only used as the template's
			// name; the exception escapes Transform itself.
			DirectiveProcessorException error = Assert.Throws<DirectiveProcessorException>(() => Transform(Path.Combine(DataPath, "NoFileName.tt"), template));
			Assert.Equal("Could not resolve required value 'FileName'", error.Message);
		}
	}
}
