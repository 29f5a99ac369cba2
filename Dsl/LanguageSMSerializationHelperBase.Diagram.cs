using System.IO;
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	#region LanguageSMSerializationHelperBase class: model and diagram
	/// <summary>
	/// Loads and saves a model together with its diagram file (the model's file name with
	/// Constants.DefaultDiagramExtension, ".diagram", appended), which keeps the layout.
	/// </summary>
	public abstract partial class LanguageSMSerializationHelperBase
	{
		#region Load and save with the diagram
		/// <summary>
		/// Loads a .sm file and its diagram file into the store. Without a diagram file, or when
		/// the diagram read shows no model of this file, a new diagram is made; either way the
		/// diagram is then fixed up, so every state and transition of the model has its shape.
		/// </summary>
		/// <param name="serializationResult">Receives the warnings and errors.</param>
		/// <param name="store">The store to load into; the LanguageSM domain model is loaded in it.</param>
		/// <param name="modelFileName">The .sm file.</param>
		/// <param name="diagramFileName">The diagram file.</param>
		/// <returns>The model's StateMachine, shown by the diagram; null when the result has failed.</returns>
		public virtual StateMachine LoadModelAndDiagram(DslModeling::SerializationResult serializationResult, DslModeling::Store store, string modelFileName, string diagramFileName)
		{
			StateMachine modelRoot = this.LoadModel(serializationResult, store, modelFileName);
			if (modelRoot == null)
			{
				return null;
			}
			LanguageSMDiagram diagram = null;
			if (File.Exists(diagramFileName))
			{
				diagram = this.LoadFile(serializationResult, store, diagramFileName, LanguageSMDiagram.DomainClassId) as LanguageSMDiagram;
				if (serializationResult.Failed)
				{
					return null;
				}
			}
			using (DslModeling::Transaction transaction = store.TransactionManager.BeginTransaction("Fix up diagram"))
			{
				if (diagram != null && diagram.ModelElement != modelRoot)
				{
					diagram.Delete();
					diagram = null;
				}
				if (diagram == null)
				{
					diagram = new LanguageSMDiagram(store);
					diagram.Associate(modelRoot);
				}
				foreach (State state in modelRoot.States)
				{
					DslDiagrams::Diagram.FixUpDiagram(modelRoot, state);
				}
				foreach (State state in modelRoot.States)
				{
					foreach (Transition transition in Transition.GetLinksToSuccessors(state))
					{
						DslDiagrams::Diagram.FixUpDiagram(modelRoot, transition);
					}
				}
				transaction.Commit();
			}
			return modelRoot;
		}

		/// <summary>
		/// Saves the model to its .sm file and the diagram to its diagram file. Each file is
		/// written only when the result has not failed.
		/// </summary>
		/// <param name="serializationResult">Receives the warnings and errors.</param>
		/// <param name="modelRoot">The model's StateMachine.</param>
		/// <param name="modelFileName">The .sm file.</param>
		/// <param name="diagram">The diagram showing the model.</param>
		/// <param name="diagramFileName">The diagram file.</param>
		public virtual void SaveModelAndDiagram(DslModeling::SerializationResult serializationResult, StateMachine modelRoot, string modelFileName, LanguageSMDiagram diagram, string diagramFileName)
		{
			this.SaveModel(serializationResult, modelRoot, modelFileName);
			if (!serializationResult.Failed)
			{
				this.SaveFile(serializationResult, diagram, diagramFileName);
			}
		}
		#endregion
	}
	#endregion
}
