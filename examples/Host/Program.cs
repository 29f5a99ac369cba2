using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Reflection;
using System.Drawing.Design;
using System.Windows.Forms;
using Company.LanguageSM;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell;

namespace HostExample
{
	/// <summary>
	/// Does Visual Studio's part for the LanguageSM package and no more: creates the package as the
	/// shell does, sites and initializes it, opens the .sm file named first on the command line
	/// through the registered editor factory, then performs the user's gestures named after it, each
	/// through the package's own code, and prints what the user would see.
	/// </summary>
	internal static class Program
	{
		private const string Usage =
@"usage: HostExample FILE.sm [GESTURE...]
gestures:
  validate-model | validate | view-explorer | cut | copy | paste | delete   menu commands
  select:NAME          select the shape of a state (NAME1:NAME2: of a transition; no NAME: nothing)
  drop-state           drop the State toolbox item on the diagram
  connect:NAME1:NAME2  the Transition tool from one state to another
  set:NAME.PROPERTY=VALUE  set a domain property as the Properties window does (NAME as for select)
  save                 save the model and its diagram";

		private static ServiceContainer shell;
		private static Toolbox toolbox;
		private static DiagramDocView view;

		private static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.Error.WriteLine(Usage);
				return 2;
			}

			// The shell's services are the package's site; editor factories register there.
			shell = new ServiceContainer();
			toolbox = new Toolbox();
			shell.AddService(typeof(IToolboxService), toolbox);
			Type packageType = FindPackageType(Assembly.Load("Company.LanguageSM.DslPackage"));
			Package package = (Package)Activator.CreateInstance(packageType);
			package.SetSite(shell);
			Console.WriteLine("package {0} initialized", packageType.FullName);

			// The editor registered for the file's extension opens it; the shell shows its view.
			string fileName = Path.GetFullPath(args[0]);
			ModelingEditorFactory factory = null;
			foreach (ProvideEditorExtensionAttribute extension in packageType.GetCustomAttributes(typeof(ProvideEditorExtensionAttribute), true))
			{
				if (string.Equals(extension.Extension, Path.GetExtension(fileName), StringComparison.OrdinalIgnoreCase))
				{
					factory = (ModelingEditorFactory)shell.GetService(extension.FactoryType);
				}
			}
			if (factory == null)
			{
				Console.Error.WriteLine("no editor is registered for " + Path.GetExtension(fileName));
				return 1;
			}
			try
			{
				view = factory.CreateEditorInstance(fileName);
			}
			catch (InvalidOperationException e)
			{
				Console.WriteLine("could not open {0}:", fileName);
				Console.WriteLine(e.Message);
				return 1;
			}
			view.Show();
			Console.WriteLine("opened {0}", fileName);
			PrintErrorList();
			PrintModel();

			try
			{
				return Perform(args, package, packageType);
			}
			catch (ArgumentException e)
			{
				Console.Error.WriteLine(e.Message);
				return 2;
			}
		}

		/// <summary>
		/// Performs the gestures named after the file, in order.
		/// </summary>
		private static int Perform(string[] args, Package package, Type packageType)
		{
			IMenuCommandService menuCommandService = (IMenuCommandService)package.GetService(typeof(IMenuCommandService));
			for (int i = 1; i < args.Length; i++)
			{
				string gesture = args[i];
				Console.WriteLine();
				Console.WriteLine("> " + gesture);
				CommandID command = FindCommand(gesture, packageType);
				if (command != null)
				{
					Invoke(menuCommandService, command, package);
				}
				else if (gesture.StartsWith("select:", StringComparison.Ordinal))
				{
					Select(gesture.Substring("select:".Length));
				}
				else if (gesture == "drop-state")
				{
					DropState(package);
				}
				else if (gesture.StartsWith("connect:", StringComparison.Ordinal))
				{
					string[] names = gesture.Substring("connect:".Length).Split(':');
					Connect(package, names[0], names[1]);
				}
				else if (gesture.StartsWith("set:", StringComparison.Ordinal))
				{
					string assignment = gesture.Substring("set:".Length);
					int dot = assignment.LastIndexOf('.', assignment.IndexOf('='));
					int equals = assignment.IndexOf('=');
					SetProperty(assignment.Substring(0, dot), assignment.Substring(dot + 1, equals - dot - 1), assignment.Substring(equals + 1));
				}
				else if (gesture == "save")
				{
					view.DocData.SaveDocData(view.DocData.FileName);
					Console.WriteLine("saved {0} and its diagram", view.DocData.FileName);
					PrintErrorList();
				}
				else
				{
					Console.Error.WriteLine(Usage);
					return 2;
				}
			}
			return 0;
		}

		#region The package
		/// <summary>
		/// The package class of the assembly: the one that is registered and can be created.
		/// </summary>
		private static Type FindPackageType(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes())
			{
				if (typeof(Package).IsAssignableFrom(type) && !type.IsAbstract && type.IsDefined(typeof(PackageRegistrationAttribute), true))
				{
					return type;
				}
			}
			throw new InvalidOperationException(assembly.FullName + " holds no package");
		}

		/// <summary>
		/// The command a menu gesture names, as the package's command table gives it.
		/// </summary>
		private static CommandID FindCommand(string gesture, Type packageType)
		{
			switch (gesture)
			{
				case "validate-model":
					return CommonModelingCommands.ValidateModel;
				case "validate":
					return CommonModelingCommands.Validate;
				case "view-explorer":
					return (CommandID)packageType.Assembly.GetType("Company.LanguageSM.Constants").GetField("ViewLanguageSMExplorerCommand").GetValue(null);
				case "cut":
					return StandardCommands.Cut;
				case "copy":
					return StandardCommands.Copy;
				case "paste":
					return StandardCommands.Paste;
				case "delete":
					return StandardCommands.Delete;
			}
			return null;
		}

		/// <summary>
		/// Asks for the command's status as a menu does, and runs it when it is shown and enabled.
		/// </summary>
		private static void Invoke(IMenuCommandService menuCommandService, CommandID id, Package package)
		{
			MenuCommand command = menuCommandService.FindCommand(id);
			// A menu asks for the status before it shows the command; the answer sets Visible and Enabled.
			int status = command.OleStatus;
			if (!command.Visible || !command.Enabled)
			{
				Console.WriteLine("the command is {0}", command.Visible ? "disabled" : "hidden");
				return;
			}
			command.Invoke();
			if (id.Equals(CommonModelingCommands.ValidateModel) || id.Equals(CommonModelingCommands.Validate))
			{
				PrintErrorList();
			}
			else if (id.Equals(StandardCommands.Copy))
			{
				Console.WriteLine("copied");
			}
			else if (id.Equals(StandardCommands.Cut) || id.Equals(StandardCommands.Paste) || id.Equals(StandardCommands.Delete))
			{
				PrintModel();
			}
			else
			{
				ModelExplorerToolWindow explorer = (ModelExplorerToolWindow)((ModelingPackage)package).GetToolWindow(FindExplorerType(package), false);
				Console.WriteLine(explorer.WindowTitle);
				PrintNodes(explorer.TreeContainer.ObjectModelBrowser.Nodes, "  ");
			}
		}

		/// <summary>
		/// The tool window type the package registers.
		/// </summary>
		private static Type FindExplorerType(Package package)
		{
			foreach (ProvideToolWindowAttribute toolWindow in package.GetType().GetCustomAttributes(typeof(ProvideToolWindowAttribute), true))
			{
				return toolWindow.ToolType;
			}
			return null;
		}
		#endregion

		#region Gestures on the diagram and the Properties window
		/// <summary>
		/// Selects the shape of the named element on the diagram, or nothing.
		/// </summary>
		private static void Select(string name)
		{
			if (name.Length == 0)
			{
				view.SetSelectedComponents(new object[0]);
				Console.WriteLine("selected nothing");
				return;
			}
			object selected = PresentationViewsSubject.GetPresentation(FindElement(name))[0];
			view.SetSelectedComponents(new object[] { selected });
			Console.WriteLine("selected the shape of {0}", name);
		}

		/// <summary>
		/// Drops the State toolbox item on the diagram: its prototype is merged into the model the
		/// diagram shows, and the diagram's rules add the shape.
		/// </summary>
		private static void DropState(Package package)
		{
			ElementGroupPrototype prototype = GetToolboxItem(package, "Company.LanguageSM.StateToolboxItem").Prototype;
			ModelElement target = PresentationViewsSubject.GetSubject(view.Diagram);
			ElementOperations operations = new ElementOperations(target.Store);
			using (Transaction transaction = target.Store.TransactionManager.BeginTransaction("Drop State"))
			{
				operations.Merge(target, prototype);
				transaction.Commit();
			}
			PrintModel();
		}

		/// <summary>
		/// Uses the Transition tool from one state's shape to another's: the tool is picked on the
		/// toolbox, the mouse enters the diagram, goes down on the source and up on the target.
		/// </summary>
		private static void Connect(Package package, string source, string target)
		{
			toolbox.SetSelectedToolboxItem(GetToolboxItem(package, "Company.LanguageSM.TansitionToolboxItem"));
			DiagramClientView clientView = view.DiagramView.DiagramClientView;
			PointD sourcePoint = Center(source);
			view.Diagram.OnViewMouseEnter(new DiagramPointEventArgs(clientView, sourcePoint));
			MouseAction action = clientView.ActiveMouseAction;
			action.MouseDown(new DiagramMouseEventArgs(clientView, sourcePoint));
			action.MouseUp(new DiagramMouseEventArgs(clientView, Center(target)));
			PrintModel();
		}

		/// <summary>
		/// A toolbox item as the package's toolbox helper makes it.
		/// </summary>
		private static ModelingToolboxItem GetToolboxItem(Package package, string itemId)
		{
			// Mono's ToolboxItemContainer, in which the package's GetToolboxItemData hands items
			// over, is not implemented, so the item is taken from the toolbox helper the way the
			// helper makes it: in a transaction that is rolled back once the item is made.
			Store store = view.DocData.Store;
			using (Transaction transaction = store.TransactionManager.BeginTransaction("CreateToolboxItems"))
			{
				return new LanguageSMToolboxHelper(package).GetToolboxItem(itemId, store);
			}
		}

		/// <summary>
		/// The middle of the shape of the named state.
		/// </summary>
		private static PointD Center(string name)
		{
			RectangleD bounds = ((NodeShape)PresentationViewsSubject.GetPresentation(FindElement(name))[0]).AbsoluteBounds;
			return new PointD(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
		}

		/// <summary>
		/// Sets a domain property from its text, as the Properties window does.
		/// </summary>
		private static void SetProperty(string name, string property, string value)
		{
			ModelElement element = FindElement(name);
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(element)[property];
			using (Transaction transaction = element.Store.TransactionManager.BeginTransaction("Set " + property))
			{
				descriptor.SetValue(element, descriptor.Converter.ConvertFromInvariantString(value));
				transaction.Commit();
			}
			PrintModel();
		}

		/// <summary>
		/// The state machine or state of the given name, or the transition NAME1:NAME2.
		/// </summary>
		private static ModelElement FindElement(string name)
		{
			int colon = name.IndexOf(':');
			if (colon >= 0)
			{
				return Transition.GetLink((State)FindElement(name.Substring(0, colon)), (State)FindElement(name.Substring(colon + 1)));
			}
			foreach (ModelElement element in view.DocData.Store.ElementDirectory.AllElements)
			{
				StateMachine machine = element as StateMachine;
				State state = element as State;
				if ((machine != null && machine.Name == name) || (state != null && state.Name == name))
				{
					return element;
				}
			}
			throw new ArgumentException("no element is named " + name);
		}
		#endregion

		#region What the user sees
		/// <summary>
		/// Prints the error list: what the document reported and the last validation's messages.
		/// </summary>
		private static void PrintErrorList()
		{
			IList<ValidationMessage> messages = view.DocData.ValidationController.ValidationMessages;
			Console.WriteLine("error list: {0} item(s)", view.DocData.ErrorList.Count + messages.Count);
			foreach (string line in view.DocData.ErrorList)
			{
				Console.WriteLine("  " + line);
			}
			foreach (ValidationMessage message in messages)
			{
				Console.WriteLine("  {0} {1}: {2}", message.Type, message.Code, message.Description);
			}
		}

		/// <summary>
		/// Prints the model: each machine with its states, their actions and transitions, and the
		/// shapes that show them.
		/// </summary>
		private static void PrintModel()
		{
			foreach (StateMachine machine in view.DocData.Store.ElementDirectory.FindElements<StateMachine>())
			{
				Console.WriteLine("state machine {0}, initial state {1}", machine.Name, machine.InitialState == null ? "none" : machine.InitialState.Name);
				foreach (State state in machine.States)
				{
					Console.WriteLine("  state {0} ({1}){2}", state.Name, state.Kind, ShapeText(state));
					foreach (EntryAction action in state.EntryAction)
					{
						Console.WriteLine("    entry {0}", action.Label);
					}
					foreach (ExitAction action in state.ExitAction)
					{
						Console.WriteLine("    exit {0}", action.Label);
					}
					foreach (Transition transition in Transition.GetLinksToSuccessors(state))
					{
						Console.WriteLine("    -> {0} [{1}]{2}", transition.Successor.Name, transition.Label, ShapeText(transition));
					}
				}
			}
		}

		/// <summary>
		/// Tells which shapes show an element.
		/// </summary>
		private static string ShapeText(ModelElement element)
		{
			List<string> shapes = new List<string>();
			foreach (PresentationElement shape in PresentationViewsSubject.GetPresentation(element))
			{
				shapes.Add(shape.GetType().Name);
			}
			return shapes.Count == 0 ? ", no shape" : ", shown by " + string.Join(", ", shapes.ToArray());
		}

		/// <summary>
		/// Prints the nodes of the explorer's tree, indented by depth.
		/// </summary>
		private static void PrintNodes(TreeNodeCollection nodes, string indent)
		{
			foreach (TreeNode node in nodes)
			{
				Console.WriteLine(indent + node.Text);
				PrintNodes(node.Nodes, indent + "  ");
			}
		}
		#endregion
	}
}
