using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using System;
using System.Collections.Generic;
namespace Company.LanguageSM
{
	#region LanguageSMDocData class
	/// <summary>
	/// Document of a LanguageSM file: the state machine of the .sm file and the diagram of its
	/// .sm.diagram file in one store.
	/// </summary>
	internal class LanguageSMDocData : ModelingDocData
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageSMDocData"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service Provider.</param>
		/// <param name="editorFactoryId">The guid of the editor factory that opens the document.</param>
		public LanguageSMDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
			: base(serviceProvider, editorFactoryId)
		{
		}
		#endregion

		#region Framework overrides
		/// <summary>
		/// The domain models of the document's store.
		/// </summary>
		/// <returns>The LanguageSM domain model; the models it depends on are loaded with it.</returns>
		protected override IList<Type> GetDomainModels()
		{
			return new Type[] { typeof(global::Company.LanguageSM.LanguageSMDomainModel) };
		}

		/// <summary>
		/// Loads the model and its diagram, reports the load messages, then validates the model.
		/// </summary>
		/// <param name="fileName">The .sm file.</param>
		/// <param name="isReload">Whether the document is loaded again.</param>
		protected override void Load(string fileName, bool isReload)
		{
			SerializationResult serializationResult = new SerializationResult();
			string diagramFileName = fileName + Constants.DefaultDiagramExtension;
			LanguageSMSerializationHelper.Instance.LoadModelAndDiagram(serializationResult, this.Store, fileName, diagramFileName);
			this.ReportMessages(serializationResult);
			if (serializationResult.Failed)
			{
				// The document is not opened; the user is told why.
				throw new InvalidOperationException(string.Join(Environment.NewLine, this.ErrorList));
			}

			// The diagram rules stay off while the diagram is read, so that the loaded shapes are
			// kept; from now on they make and remove shapes as the model changes.
			LanguageSMDomainModel.EnableDiagramRules(this.Store);

			this.ValidationController.Validate(this.GetAllElementsForValidation(), ValidationCategories.Load | ValidationCategories.Open);
		}

		/// <summary>
		/// Validates the model, then saves it and its diagram.
		/// </summary>
		/// <param name="fileName">The .sm file.</param>
		protected override void Save(string fileName)
		{
			this.ValidationController.Validate(this.GetAllElementsForValidation(), ValidationCategories.Save);

			SerializationResult serializationResult = new SerializationResult();
			StateMachine modelRoot = this.Store.ElementDirectory.FindElements<StateMachine>()[0];
			LanguageSMDiagram diagram = this.Store.ElementDirectory.FindElements<LanguageSMDiagram>()[0];
			LanguageSMSerializationHelper.Instance.SaveModelAndDiagram(serializationResult, modelRoot, fileName, diagram, fileName + Constants.DefaultDiagramExtension);
			this.ReportMessages(serializationResult);
		}
		#endregion

		#region Validation
		/// <summary>
		/// The elements the Validate Model command and the Load, Open and Save validations check:
		/// every element of the store.
		/// </summary>
		/// <returns>The elements to validate.</returns>
		public IEnumerable<ModelElement> GetAllElementsForValidation()
		{
			return this.Store.ElementDirectory.AllElements;
		}
		#endregion

		#region Helper methods
		/// <summary>
		/// Puts each serialization message on the error list, as a compiler would print it.
		/// </summary>
		/// <param name="serializationResult">The messages of a load or save.</param>
		private void ReportMessages(SerializationResult serializationResult)
		{
			foreach (SerializationMessage message in serializationResult)
			{
				this.ErrorList.Add(message.ToString());
			}
		}
		#endregion
	}
	#endregion
}
