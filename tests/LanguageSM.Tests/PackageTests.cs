/*
 * Starts the package the way a host does and drives it like a user. The constructor finds the
 * single concrete package class in the package assembly, creates it by reflection and sites it in
 * a service container that already offers a test toolbox. After siting, the tests reach the editor
 * factory through the shell, the commands through the package's menu command service, and the
 * explorer through GetToolWindow. Each test opens a fresh copy of the sample model from a
 * temporary directory, which is deleted with the files saved in it. Selections, command
 * invocations and mouse gestures on the opened view then act on the store as the editor would.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Company.LanguageSM;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell;
using Xunit;

namespace LanguageSM.Tests
{
	/// <summary>
	/// The package as a host starts it (examples/Host does the same): created by reflection, sited
	/// in a shell whose services hold the registered editors and a toolbox, then driven by the
	/// user's gestures on a copy of the sample model.
	/// </summary>
	public class PackageTests : IDisposable
	{
		/// <summary>
		/// The sample model is copied into the test output under Data; tests read it and never
		/// write to it.
		/// </summary>
		private static readonly string SamplePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Turnstile.sm");

		/// <summary>
		/// A new directory for each test, removed recursively in Dispose with every model and
		/// diagram file saved in it.
		/// </summary>
		private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		private readonly ServiceContainer shell = new ServiceContainer();
		/// <summary>
		/// Registered as the shell's IToolboxService, so the diagram reads the selected tool from
		/// it and the Transition test can see the selection cleared.
		/// </summary>
		private readonly HostExample.Toolbox toolbox = new HostExample.Toolbox();
		private readonly Type packageType;
		private readonly ModelingPackage package;

		public PackageTests()
		{
			Directory.CreateDirectory(directory);
			shell.AddService(typeof(IToolboxService), toolbox);
			// Single throws unless exactly one non-abstract Package subtype carries
			// PackageRegistrationAttribute, so a second registered package in the assembly would
			// fail every test here.
			packageType = Assembly.Load("Company.LanguageSM.DslPackage").GetTypes()
				.Single(t => typeof(Package).IsAssignableFrom(t) && !t.IsAbstract && t.IsDefined(typeof(PackageRegistrationAttribute), true));
			package = (ModelingPackage)Activator.CreateInstance(packageType);
			package.SetSite(shell);
		}

		public void Dispose()
		{
			Directory.Delete(directory, true);
		}

		#region Helpers
		/// <summary>A copy of the sample, with pieces of its text replaced (old, new, old, new...).</summary>
		private string Sample(params string[] replacements)
		{
			// Each pair replaces every occurrence of its old text. The Assert.Contains stops a
			// test from quietly running on the unchanged sample if that text is missing.
			// Sample("a","b","c","d") swaps a for b, then c for d. An odd count would index past
			// the array at i + 1.
			string text = File.ReadAllText(SamplePath);
			for (int i = 0; i < replacements.Length; i += 2)
			{
				Assert.Contains(replacements[i], text);
				text = text.Replace(replacements[i], replacements[i + 1]);
			}
			// Every call writes to the same file name, so a second copy in one test overwrites the
			// first.
			string fileName = Path.Combine(directory, "Turnstile.sm");
			File.WriteAllText(fileName, text);
			return fileName;
		}

		private ModelingEditorFactory Factory
		{
			get
			{
				// The factory type comes from the package's editor registration for ".sm". The
				// factory is then looked up as a service under that type, so initialization must
				// have added it to the shell.
				Type factoryType = packageType.GetCustomAttributes(typeof(ProvideEditorExtensionAttribute), true)
					.Cast<ProvideEditorExtensionAttribute>().Single(a => a.Extension == ".sm").FactoryType;
				return (ModelingEditorFactory)shell.GetService(factoryType);
			}
		}

		/// <summary>Opens the file through the registered editor and shows its view.</summary>
		private DiagramDocView Open(string fileName)
		{
			// This opens the file through the same factory a host would use, so loading, error
			// reporting and validation on open all run as they do in the editor.
			DiagramDocView view = Factory.CreateEditorInstance(fileName);
			view.Show();
			return view;
		}

		private MenuCommand Command(CommandID id)
		{
			// Commands are looked up in the package's command service, where initialization put
			// them; FindCommand returns null for an unknown id.
			return ((IMenuCommandService)package.GetService(typeof(IMenuCommandService))).FindCommand(id);
		}

		/// <summary>Asks for the command's status as a menu does and runs it when it is shown and enabled.</summary>
		private bool Invoke(CommandID id)
		{
			MenuCommand command = Command(id);
			// Reading OleStatus runs the command's status query as a menu would before it shows
			// the command, so Visible and Enabled are up to date before they are checked.
			int status = command.OleStatus;
			if (!command.Visible || !command.Enabled)
			{
				return false;
			}
			command.Invoke();
			return true;
		}

		private CommandID ViewExplorerCommand
		{
			// The command id is a static field on a type in the package assembly, read by
			// reflection; GetValue(null) works because the field is static.
			get { return (CommandID)packageType.Assembly.GetType("Company.LanguageSM.Constants").GetField("ViewLanguageSMExplorerCommand").GetValue(null); }
		}

		private static State StateNamed(DiagramDocView view, string name)
		{
			return view.DocData.Store.ElementDirectory.FindElements<State>().Single(s => s.Name == name);
		}

		private static ShapeElement ShapeOf(ModelElement element)
		{
			// Single requires exactly one presentation element, so an element with no shape or
			// with two fails here.
			return (ShapeElement)PresentationViewsSubject.GetPresentation(element).Single();
		}

		private static void Rename(State state, string name)
		{
			using (Transaction transaction = state.Store.TransactionManager.BeginTransaction("Rename"))
			{
				state.Name = name;
				transaction.Commit();
			}
		}

		private static string[] Codes(DiagramDocView view)
		{
			// Only the codes are compared, sorted so the result does not depend on the order in
			// which validation reports them.
			return view.DocData.ValidationController.ValidationMessages.Select(m => m.Code).OrderBy(c => c).ToArray();
		}

		private ModelingToolboxItem ToolboxItem(DiagramDocView view, string itemId)
		{
			Store store = view.DocData.Store;
			// Toolbox items are built inside a transaction on the document's store.
			using (Transaction transaction = store.TransactionManager.BeginTransaction("CreateToolboxItems"))
			{
				return new LanguageSMToolboxHelper(package).GetToolboxItem(itemId, store);
			}
		}

		/// <summary>Picks the Transition tool, enters the diagram and drags from one state's shape to another's.</summary>
		private void Connect(DiagramDocView view, State source, State target)
		{
			// The item id is used as it stands. Selecting it in the toolbox is what the diagram
			// picks up when the mouse enters.
			toolbox.SetSelectedToolboxItem(ToolboxItem(view, "Company.LanguageSM.TansitionToolboxItem"));
			DiagramClientView clientView = view.DiagramView.DiagramClientView;
			// Entering the diagram with a tool selected makes the client view's active mouse
			// action the connect action that the next two calls drive.
			view.Diagram.OnViewMouseEnter(new DiagramPointEventArgs(clientView, Center(source)));
			MouseAction action = clientView.ActiveMouseAction;
			action.MouseDown(new DiagramMouseEventArgs(clientView, Center(source)));
			// Press on the source's centre and release on the target's centre, as a drag between
			// the two shapes.
			action.MouseUp(new DiagramMouseEventArgs(clientView, Center(target)));
		}

		private static PointD Center(State state)
		{
			RectangleD bounds = ((NodeShape)ShapeOf(state)).AbsoluteBounds;
			// The centre of the absolute bounds: bounds (5, 6, 2, 1) give the point (6, 6.5).
			return new PointD(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
		}
		#endregion

		[Fact]
		public void InitializingThePackageRegistersTheEditorFactoryBothCommandSetsAndTheExplorer()
		{
			Assert.NotNull(Factory);
			// Both validation commands, the explorer command and the four clipboard and delete
			// commands must all exist as soon as the package is sited, before any document is
			// opened.
			foreach (CommandID id in new[] { CommonModelingCommands.ValidateModel, CommonModelingCommands.Validate, ViewExplorerCommand, StandardCommands.Delete, StandardCommands.Cut, StandardCommands.Copy, StandardCommands.Paste })
			{
				Assert.NotNull(Command(id));
			}
			Type explorerType = packageType.GetCustomAttributes(typeof(ProvideToolWindowAttribute), true).Cast<ProvideToolWindowAttribute>().Single().ToolType;
			// Passing true creates the explorer window if it does not exist yet.
			ModelExplorerToolWindow explorer = (ModelExplorerToolWindow)package.GetToolWindow(explorerType, true);
			Assert.False(string.IsNullOrEmpty(explorer.WindowTitle));
		}

		[Fact]
		public void OpeningAModelShowsItsDiagramAndSavingWritesModelAndLayout()
		{
			string fileName = Sample();
			DiagramDocView view = Open(fileName);
			Assert.Empty(view.DocData.ErrorList);
			Assert.Empty(view.DocData.ValidationController.ValidationMessages);
			Assert.IsType<LanguageSMDiagram>(view.Diagram);
			// ShapeOf throws unless a state has exactly one shape, so this checks that each loaded
			// state is drawn.
			Assert.All(view.DocData.Store.ElementDirectory.FindElements<State>(), state => ShapeOf(state));

			NodeShape shape = (NodeShape)ShapeOf(StateNamed(view, "Broken"));
			using (Transaction transaction = shape.Store.TransactionManager.BeginTransaction("Move"))
			{
				// The move is committed so that the save writes the new bounds to the diagram
				// file.
				shape.AbsoluteBounds = new RectangleD(5, 6, 2, 1);
				transaction.Commit();
			}
			view.DocData.SaveDocData(fileName);
			// Saving the document writes the layout beside the model, under the model's name plus
			// ".diagram".
			Assert.True(File.Exists(fileName + ".diagram"));

			DiagramDocView reopened = Open(fileName);
			// Names are sorted, so only the set of states is compared, not their order in the
			// file.
			Assert.Equal(new[] { "Broken", "Locked", "Unlocked" }, reopened.DocData.Store.ElementDirectory.FindElements<State>().Select(s => s.Name).OrderBy(n => n));
			// Reopening a saved model brings back the moved bounds exactly.
			Assert.Equal(new RectangleD(5, 6, 2, 1), ((NodeShape)ShapeOf(StateNamed(reopened, "Broken"))).AbsoluteBounds);
		}

		[Fact]
		public void OpeningAndSavingValidateTheModel()
		{
			DiagramDocView view = Open(Sample("name=\"Broken\"", "name=\"Bro ken\""));
			// The sample with a space added to a state name gives exactly one message as soon as
			// it is opened, so validation runs on load.
			Assert.Equal(new[] { "StateMachines – State - 02" }, Codes(view));

			Rename(StateNamed(view, "Bro ken"), "Broken");
			// One state is fixed and another is given a blank name; the message from saving
			// replaces the earlier one.
			Rename(StateNamed(view, "Unlocked"), " ");
			view.DocData.SaveDocData(view.DocData.FileName);
			Assert.Equal(new[] { "StateMachine – State - 01" }, Codes(view));
			// The save still writes the file, blank name included, even though validation reported
			// an error.
			Assert.Contains("name=\" \"", File.ReadAllText(view.DocData.FileName));
		}

		[Fact]
		public void OpeningReportsLoadWarningsAndRefusesAFileWithErrors()
		{
			DiagramDocView view = Open(Sample("name=\"Unlocked\" kind=\"Normal\"", "name=\"Unlocked\" kind=\"Sideways\""));
			// An unknown kind gives one load warning, and all three states are still loaded.
			Assert.Contains("warning", view.DocData.ErrorList.Single());
			Assert.Equal(3, view.DocData.Store.ElementDirectory.FindElements<State>().Count);

			ModelingEditorFactory factory = Factory;
			// Removing the closing tag makes the file unreadable; the factory then throws, and the
			// message names the file.
			string fileName = Sample("</stateMachine>", "");
			InvalidOperationException exception = Assert.Throws<InvalidOperationException>(() => factory.CreateEditorInstance(fileName));
			Assert.Contains(fileName, exception.Message);
		}

		[Fact]
		public void ValidateModelListsTheErrorsOfAFaultyModel()
		{
			// Broken stays Final but gets an outgoing transition back to Locked, and the two
			// renames below add two more faults, so ValidateModel reports three codes across the
			// whole model.
			DiagramDocView view = Open(Sample("name=\"Broken\" kind=\"Final\" />", "name=\"Broken\" kind=\"Final\"><successors><transition event=\"fix\"><stateMoniker name=\"/6a1c2e3f-0b4d-4c5e-8f60-7182a3b4c5d6/Locked\" /></transition></successors></state>"));
			Rename(StateNamed(view, "Unlocked"), "");
			Rename(StateNamed(view, "Locked"), "1st");

			Assert.True(Invoke(CommonModelingCommands.ValidateModel));

			Assert.Equal(new[] { "StateMachine – State - 01", "StateMachines – State - 02", "StateMachines – State - 03" }, Codes(view));
		}

		[Fact]
		public void ValidateChecksOnlyTheSelectionAndIsHiddenWithoutAModelElementSelected()
		{
			DiagramDocView view = Open(Sample());
			Rename(StateNamed(view, "Unlocked"), "");
			Rename(StateNamed(view, "Locked"), "1st");

			// With nothing selected, Validate is hidden and Invoke does not run it.
			view.SetSelectedComponents(new object[0]);
			Assert.False(Invoke(CommonModelingCommands.Validate));
			Assert.False(Command(CommonModelingCommands.Validate).Visible);

			// Selecting the shape of one state validates only that state, so the empty name on
			// Unlocked is not reported.
			view.SetSelectedComponents(new object[] { ShapeOf(StateNamed(view, "1st")) });
			Assert.True(Invoke(CommonModelingCommands.Validate));
			Assert.Equal(new[] { "StateMachines – State - 02" }, Codes(view));
		}

		[Fact]
		public void ViewExplorerShowsTheMachineItsStatesAndTheirActionsOnceAModelIsOpen()
		{
			// Before any model is open the explorer command is not offered; opening a model makes
			// it available.
			Assert.False(Invoke(ViewExplorerCommand));
			DiagramDocView view = Open(Sample());

			Assert.True(Invoke(ViewExplorerCommand));

			Type explorerType = packageType.GetCustomAttributes(typeof(ProvideToolWindowAttribute), true).Cast<ProvideToolWindowAttribute>().Single().ToolType;
			TreeView tree = ((ModelExplorerToolWindow)package.GetToolWindow(explorerType, false)).TreeContainer.ObjectModelBrowser;
			TreeNode root = tree.Nodes.Cast<TreeNode>().Single();
			Assert.Equal("Turnstile", ((StateMachine)root.Tag).Name);
			// The states appear in the order the machine holds them, not sorted by name.
			Assert.Equal(new[] { "Locked", "Unlocked", "Broken" }, root.Nodes.Cast<TreeNode>().Select(n => ((State)n.Tag).Name));
			// Index 1 is Unlocked; its children are its entry action and then its exit action.
			TreeNode unlocked = root.Nodes[1];
			Assert.Equal(new[] { "Open gate", "Close gate" }, unlocked.Nodes.Cast<TreeNode>().Select(n => ((Company.LanguageSM.Action)n.Tag).Label));
		}

		[Fact]
		public void CopyThenPasteAddsACopyOfTheStateWithItsShape()
		{
			DiagramDocView view = Open(Sample());
			view.SetSelectedComponents(new object[] { ShapeOf(StateNamed(view, "Unlocked")) });

			// Copy and then Paste with the same selection adds the copy to the same machine.
			Assert.True(Invoke(StandardCommands.Copy));
			Assert.True(Invoke(StandardCommands.Paste));

			StateMachine machine = view.DocData.Store.ElementDirectory.FindElements<StateMachine>().Single();
			Assert.Equal(4, machine.States.Count);
			// The pasted state is appended, so it is last. It brings its entry action with it and
			// gets a StateShape from the diagram rules.
			State copy = machine.States.Last();
			Assert.Equal("Open gate", copy.EntryAction.Single().Label);
			Assert.IsType<StateShape>(ShapeOf(copy));
		}

		[Fact]
		public void CutRemovesTheStateAndPasteBringsItBack()
		{
			DiagramDocView view = Open(Sample());
			view.SetSelectedComponents(new object[] { ShapeOf(StateNamed(view, "Broken")) });

			// Cut removes the selected state from the machine; Paste then adds it back at the end
			// with a new shape.
			Assert.True(Invoke(StandardCommands.Cut));
			StateMachine machine = view.DocData.Store.ElementDirectory.FindElements<StateMachine>().Single();
			Assert.DoesNotContain("Broken", machine.States.Select(s => s.Name));

			Assert.True(Invoke(StandardCommands.Paste));
			Assert.IsType<StateShape>(ShapeOf(machine.States.Last()));
		}

		[Fact]
		public void DeleteRemovesTheStateWithItsTransitionsAndShapes()
		{
			DiagramDocView view = Open(Sample());
			State unlocked = StateNamed(view, "Unlocked");
			// Collects the state's shape and the connectors of every transition into or out of it.
			// In the sample that is one state shape and two connectors, hence 3.
			List<PresentationElement> shapes = PresentationViewsSubject.GetPresentation(unlocked)
				.Concat(Transition.GetLinksToSuccessors(unlocked).Concat(Transition.GetLinksToPredecessors(unlocked)).SelectMany(t => PresentationViewsSubject.GetPresentation(t)))
				.ToList();
			Assert.Equal(3, shapes.Count);
			view.SetSelectedComponents(new object[] { ShapeOf(unlocked) });

			Assert.True(Invoke(StandardCommands.Delete));

			Assert.True(unlocked.IsDeleted);
			Assert.All(shapes, shape => Assert.True(shape.IsDeleted));
			// Only the transition not touching Unlocked is left.
			Assert.Equal(new[] { "kick" }, view.DocData.Store.ElementDirectory.FindElements<Transition>().Select(t => t.Event));
			// Once the selected shape is deleted there is nothing to delete, so the command is not
			// run again.
			Assert.False(Invoke(StandardCommands.Delete));
		}

		[Fact]
		public void TheStateToolAddsAStateWithItsShape()
		{
			DiagramDocView view = Open(Sample());
			// The diagram's subject is the machine, which is the target for the drop.
			ModelElement machine = PresentationViewsSubject.GetSubject(view.Diagram);
			using (Transaction transaction = view.DocData.Store.TransactionManager.BeginTransaction("Drop"))
			{
				// Merging the tool's prototype into the machine is what a drop from the State tool
				// does; the diagram rules then add the shape.
				new ElementOperations(view.DocData.Store).Merge(machine, ToolboxItem(view, "Company.LanguageSM.StateToolboxItem").Prototype);
				transaction.Commit();
			}

			State added = ((StateMachine)machine).States.Last();
			Assert.Equal(4, ((StateMachine)machine).States.Count);
			Assert.IsType<StateShape>(ShapeOf(added));
			// A state added this way gets the default name State1.
			Assert.Equal("State1", added.Name);
		}

		[Fact]
		public void TheTransitionToolConnectsTwoStatesButNotFromAFinalState()
		{
			DiagramDocView view = Open(Sample());
			view.SetSelectedComponents(new object[] { ShapeOf(StateNamed(view, "Locked")) });
			// Locked is cut and pasted before the tool is used, so the connect gestures run after
			// clipboard operations on the same view.
			Assert.True(Invoke(StandardCommands.Cut));
			Assert.True(Invoke(StandardCommands.Paste));
			State unlocked = StateNamed(view, "Unlocked");
			State broken = StateNamed(view, "Broken");

			Connect(view, unlocked, broken);
			Transition transition = Transition.GetLink(unlocked, broken);
			Assert.IsType<TransitionConnector>(ShapeOf(transition));
			Assert.Same(ShapeOf(broken), ((TransitionConnector)ShapeOf(transition)).ToShape);
			// A completed connection clears the toolbox selection.
			Assert.Null(toolbox.GetSelectedToolboxItem());

			// A drag that starts on the Final state Broken creates no transition back to Unlocked.
			Connect(view, broken, unlocked);
			Assert.Null(Transition.GetLink(broken, unlocked));
		}
	}
}
