// Stand-in for Microsoft.VisualStudio.Modeling.Shell (the modeling SDK's part inside Visual Studio:
// the modeling package, command sets, the Model Explorer, documents, views and editor factories).
// Commands live in the package's real System.ComponentModel.Design.MenuCommandService; the shell's
// selection is kept by a MonitorSelectionService that windows update when they are shown or their
// selection changes; the Model Explorer is a real WinForms TreeView. The clipboard is kept in the
// process, as element group prototypes. Painting and the registration attributes' values are plain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	#region ModelingPackage
	/// <summary>
	/// Base of a package that hosts a domain-specific language: editor factories, tool windows and
	/// toolbox items.
	/// </summary>
	public abstract class ModelingPackage : global::Microsoft.VisualStudio.Shell.Package
	{
		/// <summary>
		/// The tool windows added, by type; the value stays null until the window is first asked for.
		/// </summary>
		private Dictionary<Type, ToolWindow> toolWindows = new Dictionary<Type, ToolWindow>();

		/// <summary>
		/// Sets up the menu command service and the selection monitor.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			this.Services.AddService(typeof(MonitorSelectionService), new MonitorSelectionService());
		}

		/// <summary>
		/// Registers an editor factory with the host, under the factory's own type.
		/// </summary>
		/// <param name="factory">The editor factory.</param>
		protected void RegisterEditorFactory(ModelingEditorFactory factory)
		{
			IServiceContainer shell = this.Site.GetService(typeof(IServiceContainer)) as IServiceContainer;
			shell.AddService(factory.GetType(), factory);
		}

		/// <summary>
		/// Adds a tool window that the package creates when it is first asked for.
		/// </summary>
		/// <param name="toolWindowType">The tool window's type; it takes a service provider.</param>
		protected void AddToolWindow(Type toolWindowType)
		{
			this.toolWindows[toolWindowType] = null;
		}

		/// <summary>
		/// Gets a tool window added to this package.
		/// </summary>
		/// <param name="toolWindowType">The tool window's type.</param>
		/// <param name="create">Whether to create the window when it does not exist yet.</param>
		/// <returns>The tool window, or null when it was never added or not created.</returns>
		public ToolWindow GetToolWindow(Type toolWindowType, bool create)
		{
			ToolWindow window;
			if (!this.toolWindows.TryGetValue(toolWindowType, out window))
			{
				return null;
			}
			if (window == null && create)
			{
				window = (ToolWindow)Activator.CreateInstance(toolWindowType, new object[] { this });
				this.toolWindows[toolWindowType] = window;
			}
			return window;
		}

		/// <summary>
		/// Puts the toolbox items the package creates on the host's toolbox.
		/// </summary>
		protected void SetupDynamicToolbox()
		{
			global::System.Drawing.Design.IToolboxService toolbox = this.GetService(typeof(global::System.Drawing.Design.IToolboxService)) as global::System.Drawing.Design.IToolboxService;
			foreach (ModelingToolboxItem item in this.CreateToolboxItems())
			{
				toolbox.AddToolboxItem(item);
			}
		}

		/// <summary>
		/// Creates the toolbox items of the package.
		/// </summary>
		/// <returns>The toolbox items.</returns>
		protected abstract IList<ModelingToolboxItem> CreateToolboxItems();

		/// <summary>
		/// Gets the data of a toolbox item in the given format.
		/// </summary>
		/// <param name="itemId">The toolbox item's id.</param>
		/// <param name="format">The data format.</param>
		/// <returns>The item's data.</returns>
		protected abstract object GetToolboxItemData(string itemId, DataFormats.Format format);
	}
	#endregion

	#region MonitorSelectionService
	/// <summary>
	/// The shell's record of the active document, its view and the window whose selection is current.
	/// </summary>
	public class MonitorSelectionService
	{
		/// <summary>
		/// The document of the active editor.
		/// </summary>
		public object CurrentDocument { get; internal set; }

		/// <summary>
		/// The view of the active editor.
		/// </summary>
		public object CurrentDocumentView { get; internal set; }

		/// <summary>
		/// The window whose selection is the current selection.
		/// </summary>
		public ModelingWindowPane CurrentWindow { get; internal set; }
	}
	#endregion

	#region Commands
	/// <summary>
	/// A command whose visibility and enabled state are set by a handler each time the shell asks.
	/// </summary>
	public class DynamicStatusMenuCommand : MenuCommand
	{
		private EventHandler statusHandler;

		/// <summary>
		/// Initializes a new instance of the <see cref="DynamicStatusMenuCommand"/> class.
		/// </summary>
		/// <param name="statusHandler">Sets the command's status.</param>
		/// <param name="invokeHandler">Runs the command.</param>
		/// <param name="id">The command's id.</param>
		public DynamicStatusMenuCommand(EventHandler statusHandler, EventHandler invokeHandler, CommandID id)
			: base(invokeHandler, id)
		{
			this.statusHandler = statusHandler;
		}

		/// <summary>
		/// The status the shell asks for, after the status handler has set it.
		/// </summary>
		public override int OleStatus
		{
			get
			{
				this.statusHandler(this, EventArgs.Empty);
				return base.OleStatus;
			}
		}
	}

	/// <summary>
	/// A command shown and enabled only while a view of one of the given editors is active.
	/// </summary>
	public class CommandContextBoundMenuCommand : MenuCommand
	{
		private IServiceProvider serviceProvider;
		private Guid[] contexts;

		/// <summary>
		/// Initializes a new instance of the <see cref="CommandContextBoundMenuCommand"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service provider offering the selection monitor.</param>
		/// <param name="invokeHandler">Runs the command.</param>
		/// <param name="id">The command's id.</param>
		/// <param name="contexts">The editor factory guids whose views enable the command.</param>
		public CommandContextBoundMenuCommand(IServiceProvider serviceProvider, EventHandler invokeHandler, CommandID id, Guid[] contexts)
			: base(invokeHandler, id)
		{
			this.serviceProvider = serviceProvider;
			this.contexts = contexts;
		}

		/// <summary>
		/// The status the shell asks for: shown and enabled while a view of a context editor is active.
		/// </summary>
		public override int OleStatus
		{
			get
			{
				MonitorSelectionService monitorSelection = (MonitorSelectionService)this.serviceProvider.GetService(typeof(MonitorSelectionService));
				DiagramDocView view = monitorSelection.CurrentDocumentView as DiagramDocView;
				this.Visible = this.Enabled = view != null && Array.IndexOf(this.contexts, view.DocData.EditorFactoryId) >= 0;
				return base.OleStatus;
			}
		}
	}

	/// <summary>
	/// The ids of the commands that every modeling designer offers.
	/// </summary>
	public static class CommonModelingCommands
	{
		/// <summary>
		/// The command group of the modeling commands.
		/// </summary>
		private static readonly Guid CommandGroup = new Guid("6f0d7ab1-4cf3-4b5e-9c47-2e3d8a0b5c11");

		/// <summary>
		/// Validates the whole model.
		/// </summary>
		public static readonly CommandID ValidateModel = new CommandID(CommandGroup, 1);

		/// <summary>
		/// Validates the selected elements.
		/// </summary>
		public static readonly CommandID Validate = new CommandID(CommandGroup, 2);
	}

	/// <summary>
	/// A set of commands that registers itself with the menu command service.
	/// </summary>
	public abstract class CommandSet
	{
		private IServiceProvider serviceProvider;

		/// <summary>
		/// Initializes a new instance of the <see cref="CommandSet"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service provider offering the menu command service.</param>
		protected CommandSet(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
		}

		/// <summary>
		/// Registers the set's commands with the menu command service.
		/// </summary>
		public void Initialize()
		{
			IMenuCommandService menuCommandService = (IMenuCommandService)this.serviceProvider.GetService(typeof(IMenuCommandService));
			foreach (MenuCommand command in this.GetMenuCommands())
			{
				menuCommandService.AddCommand(command);
			}
		}

		/// <summary>
		/// The commands of the set: Delete.
		/// </summary>
		/// <returns>The commands to register.</returns>
		protected virtual IList<MenuCommand> GetMenuCommands()
		{
			List<MenuCommand> commands = new List<MenuCommand>();
			commands.Add(new DynamicStatusMenuCommand(new EventHandler(this.OnStatusDelete), new EventHandler(this.OnMenuDelete), StandardCommands.Delete));
			return commands;
		}

		/// <summary>
		/// The service provider the set was created with.
		/// </summary>
		protected IServiceProvider ServiceProvider
		{
			get { return this.serviceProvider; }
		}

		/// <summary>
		/// The shell's selection monitor.
		/// </summary>
		protected MonitorSelectionService MonitorSelection
		{
			get { return (MonitorSelectionService)this.serviceProvider.GetService(typeof(MonitorSelectionService)); }
		}

		/// <summary>
		/// The objects selected in the current window.
		/// </summary>
		protected ICollection CurrentSelection
		{
			get
			{
				ModelingWindowPane window = this.MonitorSelection.CurrentWindow;
				return window == null ? new object[0] : window.GetSelectedComponents();
			}
		}

		/// <summary>
		/// The model elements that the selection stands for: the subjects of selected shapes and the
		/// selected elements themselves; a diagram stands for nothing.
		/// </summary>
		internal List<ModelElement> SelectedModelElements
		{
			get
			{
				List<ModelElement> elements = new List<ModelElement>();
				foreach (object selected in this.CurrentSelection)
				{
					if (selected is Diagram)
					{
						continue;
					}
					PresentationElement shape = selected as PresentationElement;
					ModelElement element = shape != null ? PresentationViewsSubject.GetSubject(shape) : selected as ModelElement;
					if (element != null && !elements.Contains(element))
					{
						elements.Add(element);
					}
				}
				return elements;
			}
		}

		/// <summary>
		/// Delete is shown and enabled while the selection stands for model elements.
		/// </summary>
		private void OnStatusDelete(object sender, EventArgs e)
		{
			MenuCommand command = (MenuCommand)sender;
			command.Visible = command.Enabled = this.SelectedModelElements.Count > 0;
		}

		/// <summary>
		/// Deletes the selected elements, with what their delete closure takes along.
		/// </summary>
		private void OnMenuDelete(object sender, EventArgs e)
		{
			this.DeleteSelection("Delete");
		}

		/// <summary>
		/// Deletes the elements the selection stands for in one transaction and empties the selection.
		/// </summary>
		internal void DeleteSelection(string transactionName)
		{
			List<ModelElement> elements = this.SelectedModelElements;
			if (elements.Count == 0)
			{
				return;
			}
			using (Transaction transaction = elements[0].Store.TransactionManager.BeginTransaction(transactionName))
			{
				foreach (ModelElement element in elements)
				{
					if (!element.IsDeleted)
					{
						element.Delete();
					}
				}
				transaction.Commit();
			}
			this.MonitorSelection.CurrentWindow.SetSelectedComponents(new object[0]);
		}
	}

	/// <summary>
	/// The Cut, Copy and Paste commands of a modeling designer.
	/// </summary>
	public abstract class ClipboardCommandSet : CommandSet
	{
		/// <summary>
		/// What was last cut or copied in this process.
		/// </summary>
		private static ElementGroupPrototype clipboard;

		/// <summary>
		/// Initializes a new instance of the <see cref="ClipboardCommandSet"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service provider offering the menu command service.</param>
		protected ClipboardCommandSet(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		/// <summary>
		/// Cut is shown, and enabled while the selection stands for model elements.
		/// </summary>
		/// <param name="command">The Cut command.</param>
		protected void ProcessOnStatusCutCommand(MenuCommand command)
		{
			command.Visible = true;
			command.Enabled = this.SelectedModelElements.Count > 0;
		}

		/// <summary>
		/// Copy is shown, and enabled while the selection stands for model elements.
		/// </summary>
		/// <param name="command">The Copy command.</param>
		protected void ProcessOnStatusCopyCommand(MenuCommand command)
		{
			command.Visible = true;
			command.Enabled = this.SelectedModelElements.Count > 0;
		}

		/// <summary>
		/// Paste is shown, and enabled while the clipboard holds elements that the model shown by
		/// the active diagram accepts.
		/// </summary>
		/// <param name="command">The Paste command.</param>
		protected void ProcessOnStatusPasteCommand(MenuCommand command)
		{
			command.Visible = true;
			ModelElement target = this.PasteTarget;
			command.Enabled = target != null && new ElementOperations(target.Store).CanMerge(target, clipboard);
		}

		/// <summary>
		/// Copies the selection to the clipboard and deletes it.
		/// </summary>
		protected void ProcessOnMenuCutCommand()
		{
			this.ProcessOnMenuCopyCommand();
			this.DeleteSelection("Cut");
		}

		/// <summary>
		/// Puts the selected elements, with what their copy closure takes along, on the clipboard.
		/// </summary>
		protected void ProcessOnMenuCopyCommand()
		{
			List<ModelElement> elements = this.SelectedModelElements;
			if (elements.Count > 0)
			{
				clipboard = new ElementOperations(elements[0].Store).Copy(elements);
			}
		}

		/// <summary>
		/// Merges the clipboard into the model shown by the active diagram, in one transaction; the
		/// diagram shows the new elements.
		/// </summary>
		protected void ProcessOnMenuPasteCommand()
		{
			ModelElement target = this.PasteTarget;
			if (target == null || !new ElementOperations(target.Store).CanMerge(target, clipboard))
			{
				return;
			}
			using (Transaction transaction = target.Store.TransactionManager.BeginTransaction("Paste"))
			{
				new ElementOperations(target.Store).Merge(target, clipboard);
				transaction.Commit();
			}
		}

		/// <summary>
		/// The element the active diagram shows, which pasted elements join.
		/// </summary>
		private ModelElement PasteTarget
		{
			get
			{
				DiagramDocView view = this.MonitorSelection.CurrentDocumentView as DiagramDocView;
				return view == null || view.Diagram == null ? null : PresentationViewsSubject.GetSubject(view.Diagram);
			}
		}
	}
	#endregion

	#region Windows
	/// <summary>
	/// A window of the shell that has a selection.
	/// </summary>
	public abstract class ModelingWindowPane : IServiceProvider
	{
		private IServiceProvider serviceProvider;
		private ICollection selection = new object[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelingWindowPane"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service provider of the package.</param>
		protected ModelingWindowPane(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
		}

		/// <summary>
		/// Gets a service of the package or its host.
		/// </summary>
		/// <param name="serviceType">The type of the service.</param>
		/// <returns>The service, or null.</returns>
		public object GetService(Type serviceType)
		{
			return this.serviceProvider.GetService(serviceType);
		}

		/// <summary>
		/// The shell's selection monitor.
		/// </summary>
		internal MonitorSelectionService MonitorSelection
		{
			get { return (MonitorSelectionService)this.GetService(typeof(MonitorSelectionService)); }
		}

		/// <summary>
		/// Shows the window and makes its selection the current one.
		/// </summary>
		public virtual void Show()
		{
			this.MonitorSelection.CurrentWindow = this;
		}

		/// <summary>
		/// The objects selected in this window.
		/// </summary>
		/// <returns>The selected objects.</returns>
		public ICollection GetSelectedComponents()
		{
			return this.selection;
		}

		/// <summary>
		/// Selects the given objects, as a click in the window does, and makes the window current.
		/// </summary>
		/// <param name="components">The objects to select.</param>
		public void SetSelectedComponents(ICollection components)
		{
			this.selection = components;
			this.MonitorSelection.CurrentWindow = this;
			this.OnSelectionChanged(EventArgs.Empty);
		}

		/// <summary>
		/// The first selected object, or null.
		/// </summary>
		public object PrimarySelection
		{
			get
			{
				foreach (object selected in this.selection)
				{
					return selected;
				}
				return null;
			}
		}

		/// <summary>
		/// The host's help service, which keeps the help context of the selection.
		/// </summary>
		protected IHelpService SelectionHelpService
		{
			get { return this.GetService(typeof(IHelpService)) as IHelpService; }
		}

		/// <summary>
		/// Called when the selection changed: the help context of the old selection is dropped.
		/// </summary>
		/// <param name="e">EventArgs instance.</param>
		protected virtual void OnSelectionChanged(EventArgs e)
		{
			if (this.SelectionHelpService != null)
			{
				this.SelectionHelpService.ClearContextAttributes();
			}
		}
	}

	/// <summary>
	/// A tool window of a modeling package.
	/// </summary>
	public abstract class ToolWindow : ModelingWindowPane
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ToolWindow"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service provider of the package.</param>
		protected ToolWindow(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		/// <summary>
		/// The window's title.
		/// </summary>
		public abstract string WindowTitle { get; }

		/// <summary>
		/// The native resource holding the window's icon.
		/// </summary>
		protected virtual int BitmapResource
		{
			get { return 0; }
		}

		/// <summary>
		/// The index of the window's icon in its bitmap.
		/// </summary>
		protected virtual int BitmapIndex
		{
			get { return 0; }
		}
	}

	/// <summary>
	/// The Model Explorer: a tool window showing the model of the active document as a tree.
	/// </summary>
	public abstract class ModelExplorerToolWindow : ToolWindow
	{
		private ModelExplorerTreeContainer treeContainer;

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelExplorerToolWindow"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service provider of the package.</param>
		protected ModelExplorerToolWindow(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		/// <summary>
		/// Creates the control that shows the tree.
		/// </summary>
		/// <returns>The tree container.</returns>
		protected abstract ModelExplorerTreeContainer CreateTreeContainer();

		/// <summary>
		/// The control showing the tree, created when the window is first shown.
		/// </summary>
		public ModelExplorerTreeContainer TreeContainer
		{
			get { return this.treeContainer; }
		}

		/// <summary>
		/// Shows the window with the model of the active document.
		/// </summary>
		public override void Show()
		{
			if (this.treeContainer == null)
			{
				this.treeContainer = this.CreateTreeContainer();
				this.treeContainer.ObjectModelBrowser.AfterSelect += delegate(object sender, TreeViewEventArgs e)
				{
					this.SetSelectedComponents(new object[] { e.Node.Tag });
				};
			}
			this.treeContainer.ModelingDocData = this.MonitorSelection.CurrentDocument as ModelingDocData;
			base.Show();
		}
	}

	/// <summary>
	/// The control of the Model Explorer: a tree of the elements of a document's store, each root
	/// found by the container and its embedded elements added by the element visitor.
	/// </summary>
	public abstract class ModelExplorerTreeContainer : UserControl
	{
		private IServiceProvider serviceProvider;
		private TreeView objectModelBrowser;
		private ModelingDocData docData;
		private Dictionary<Guid, bool> expandedClasses = new Dictionary<Guid, bool>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelExplorerTreeContainer"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service provider of the tool window.</param>
		protected ModelExplorerTreeContainer(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
			this.objectModelBrowser = new TreeView();
			this.objectModelBrowser.Dock = DockStyle.Fill;
			this.objectModelBrowser.ImageList = new ImageList();
			this.objectModelBrowser.MouseUp += new MouseEventHandler(this.OnTreeMouseUp);
			this.Controls.Add(this.objectModelBrowser);
		}

		/// <summary>
		/// The tree view.
		/// </summary>
		public TreeView ObjectModelBrowser
		{
			get { return this.objectModelBrowser; }
		}

		/// <summary>
		/// The document whose model the tree shows; setting it fills the tree again.
		/// </summary>
		public ModelingDocData ModelingDocData
		{
			get
			{
				return this.docData;
			}
			set
			{
				this.docData = value;
				this.RefreshBrowser();
			}
		}

		/// <summary>
		/// Gives the nodes of a domain class an image, and says whether they start expanded.
		/// </summary>
		/// <param name="domainClassId">The domain class.</param>
		/// <param name="image">The image of its nodes.</param>
		/// <param name="expandNode">Whether its nodes start expanded.</param>
		protected void AddExplorerNodeCustomSetting(Guid domainClassId, Image image, bool expandNode)
		{
			this.objectModelBrowser.ImageList.Images.Add(domainClassId.ToString(), image);
			this.expandedClasses[domainClassId] = expandNode;
		}

		/// <summary>
		/// Creates the visitor that adds the nodes below a root.
		/// </summary>
		/// <returns>The element visitor.</returns>
		protected abstract IElementVisitor CreateElementVisitor();

		/// <summary>
		/// The context menu shown on a right click in the tree.
		/// </summary>
		protected abstract CommandID ContextMenuCommandId { get; }

		/// <summary>
		/// The domain class of the root elements.
		/// </summary>
		protected abstract Guid RootElementDomainClassId { get; }

		/// <summary>
		/// Finds the elements shown as roots of the tree.
		/// </summary>
		/// <param name="store">The store of the document.</param>
		/// <returns>The root elements.</returns>
		protected abstract IList FindRootElements(Store store);

		/// <summary>
		/// Fills the tree: each root element, walked along its embeddings by the element visitor.
		/// </summary>
		private void RefreshBrowser()
		{
			this.objectModelBrowser.Nodes.Clear();
			if (this.docData == null || this.docData.Store == null)
			{
				return;
			}
			DepthFirstElementWalker walker = new DepthFirstElementWalker(this.CreateElementVisitor(), new EmbeddingVisitorFilter(), false);
			foreach (ModelElement root in this.FindRootElements(this.docData.Store))
			{
				walker.DoTraverse(root);
			}
		}

		/// <summary>
		/// The element that embeds the given one, or null for a root.
		/// </summary>
		private static ModelElement FindEmbeddingElement(ModelElement element)
		{
			foreach (KeyValuePair<Guid, ElementLink> played in element.AllLinks)
			{
				DomainRoleInfo role = element.Store.DomainDataDirectory.GetDomainRole(played.Key);
				if (role.IsEmbedded)
				{
					return played.Value.GetRolePlayer(role.OppositeDomainRole.Id);
				}
			}
			return null;
		}

		/// <summary>
		/// Adds the node of an element under the node of the element that embeds it.
		/// </summary>
		internal void AddNode(ModelElement element)
		{
			ModelElement parent = FindEmbeddingElement(element);
			TreeNode[] parentNodes = parent == null ? new TreeNode[0] : this.objectModelBrowser.Nodes.Find(parent.Id.ToString(), true);
			TreeNodeCollection nodes = parentNodes.Length == 0 ? this.objectModelBrowser.Nodes : parentNodes[0].Nodes;
			// A node shows the element's name and class; an element without a name shows its class.
			DomainClassInfo domainClass = element.GetDomainClass();
			string name = domainClass.NameDomainProperty == null ? null : (string)domainClass.NameDomainProperty.GetValue(element);
			TreeNode node = nodes.Add(element.Id.ToString(), string.IsNullOrEmpty(name) ? domainClass.DisplayName : name + " (" + domainClass.DisplayName + ")");
			node.Tag = element;
			for (DomainClassInfo current = domainClass; current != null; current = current.BaseDomainClass)
			{
				bool expand;
				if (this.expandedClasses.TryGetValue(current.Id, out expand))
				{
					node.ImageKey = node.SelectedImageKey = current.Id.ToString();
					if (expand)
					{
						node.Expand();
					}
					break;
				}
			}
		}

		/// <summary>
		/// A right click shows the explorer's context menu.
		/// </summary>
		private void OnTreeMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				IMenuCommandService menuCommandService = (IMenuCommandService)this.serviceProvider.GetService(typeof(IMenuCommandService));
				menuCommandService.ShowContextMenu(this.ContextMenuCommandId, e.X, e.Y);
			}
		}
	}

	/// <summary>
	/// The visitor that adds a node to the Model Explorer for each element walked.
	/// </summary>
	public class ExplorerElementVisitor : IElementVisitor
	{
		private ModelExplorerTreeContainer treeContainer;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExplorerElementVisitor"/> class.
		/// </summary>
		/// <param name="treeContainer">The explorer to fill.</param>
		public ExplorerElementVisitor(ModelExplorerTreeContainer treeContainer)
		{
			this.treeContainer = treeContainer;
		}

		/// <summary>
		/// Called before the walk.
		/// </summary>
		/// <param name="walker">The walker.</param>
		public void StartTraverse(ElementWalker walker)
		{
		}

		/// <summary>
		/// Called after the walk.
		/// </summary>
		/// <param name="walker">The walker.</param>
		public void EndTraverse(ElementWalker walker)
		{
		}

		/// <summary>
		/// Adds the node of an element.
		/// </summary>
		/// <param name="walker">The walker.</param>
		/// <param name="element">The element walked.</param>
		/// <returns>True: the walk goes on.</returns>
		public bool Visit(ElementWalker walker, ModelElement element)
		{
			this.treeContainer.AddNode(element);
			return true;
		}
	}
	#endregion

	#region Documents, views and editor factories
	/// <summary>
	/// A document of a modeling designer: a store loaded from a file.
	/// </summary>
	public abstract class ModelingDocData
	{
		private IServiceProvider serviceProvider;
		private Guid editorFactoryId;
		private ValidationController validationController = new ValidationController();
		private List<string> errorList = new List<string>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelingDocData"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service provider of the package.</param>
		/// <param name="editorFactoryId">The guid of the editor factory that opens the document.</param>
		protected ModelingDocData(IServiceProvider serviceProvider, Guid editorFactoryId)
		{
			this.serviceProvider = serviceProvider;
			this.editorFactoryId = editorFactoryId;
		}

		/// <summary>
		/// The service provider of the package.
		/// </summary>
		protected IServiceProvider ServiceProvider
		{
			get { return this.serviceProvider; }
		}

		/// <summary>
		/// The guid of the editor factory that opens the document.
		/// </summary>
		public Guid EditorFactoryId
		{
			get { return this.editorFactoryId; }
		}

		/// <summary>
		/// The store holding the document's model, created when the document is loaded.
		/// </summary>
		public Store Store { get; private set; }

		/// <summary>
		/// The file the document was loaded from or last saved to.
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// The controller that validates the document's model.
		/// </summary>
		public ValidationController ValidationController
		{
			get { return this.validationController; }
		}

		/// <summary>
		/// The lines the document put on the error list while it was loaded or saved.
		/// </summary>
		public IList<string> ErrorList
		{
			get { return this.errorList; }
		}

		/// <summary>
		/// The domain models the document's store holds.
		/// </summary>
		/// <returns>The domain model types.</returns>
		protected abstract IList<Type> GetDomainModels();

		/// <summary>
		/// Creates the store and loads the file into it.
		/// </summary>
		/// <param name="fileName">The file to load.</param>
		public void LoadDocData(string fileName)
		{
			this.errorList.Clear();
			this.FileName = fileName;
			this.Store = new Store(this.serviceProvider);
			this.Store.LoadDomainModels(new List<Type>(this.GetDomainModels()).ToArray());
			this.Load(fileName, false);
		}

		/// <summary>
		/// Saves the document to the file.
		/// </summary>
		/// <param name="fileName">The file to save to.</param>
		public void SaveDocData(string fileName)
		{
			this.errorList.Clear();
			this.Save(fileName);
			this.FileName = fileName;
		}

		/// <summary>
		/// Loads the file into the store.
		/// </summary>
		/// <param name="fileName">The file to load.</param>
		/// <param name="isReload">Whether the document is loaded again.</param>
		protected abstract void Load(string fileName, bool isReload);

		/// <summary>
		/// Saves the store to the file.
		/// </summary>
		/// <param name="fileName">The file to save to.</param>
		protected abstract void Save(string fileName);
	}

	/// <summary>
	/// A view showing a diagram of a document.
	/// </summary>
	public abstract class DiagramDocView : ModelingWindowPane
	{
		private ModelingDocData docData;

		/// <summary>
		/// Initializes a new instance of the <see cref="DiagramDocView"/> class.
		/// </summary>
		/// <param name="docData">The document shown.</param>
		/// <param name="serviceProvider">Service provider of the package.</param>
		protected DiagramDocView(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			this.docData = docData;
		}

		/// <summary>
		/// The document shown.
		/// </summary>
		public ModelingDocData DocData
		{
			get { return this.docData; }
		}

		/// <summary>
		/// The diagram shown.
		/// </summary>
		public Diagram Diagram { get; protected set; }

		/// <summary>
		/// The control showing the diagram, created when the view is first shown.
		/// </summary>
		public DiagramView DiagramView { get; private set; }

		/// <summary>
		/// Finds the diagram to show in the document.
		/// </summary>
		/// <returns>Whether the view has a diagram.</returns>
		protected abstract bool LoadView();

		/// <summary>
		/// Shows the view as the active editor: its document and its selection become current.
		/// </summary>
		public override void Show()
		{
			if (this.Diagram == null && !this.LoadView())
			{
				throw new InvalidOperationException("The document has no diagram to show.");
			}
			if (this.DiagramView == null)
			{
				// The control reaches the host's toolbox through this view's services.
				this.DiagramView = new DiagramView(this);
				this.DiagramView.Diagram = this.Diagram;
			}
			this.MonitorSelection.CurrentDocument = this.docData;
			this.MonitorSelection.CurrentDocumentView = this;
			base.Show();
		}
	}

	/// <summary>
	/// Opens files of a modeling designer: a document and its view.
	/// </summary>
	public abstract class ModelingEditorFactory
	{
		private IServiceProvider serviceProvider;

		/// <summary>
		/// Initializes a new instance of the <see cref="ModelingEditorFactory"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service provider of the package.</param>
		protected ModelingEditorFactory(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
		}

		/// <summary>
		/// The service provider of the package.
		/// </summary>
		protected IServiceProvider ServiceProvider
		{
			get { return this.serviceProvider; }
		}

		/// <summary>
		/// Opens a file: creates its document, loads it and creates the view on it.
		/// </summary>
		/// <param name="fileName">The file to open.</param>
		/// <returns>The view; the host shows it.</returns>
		public DiagramDocView CreateEditorInstance(string fileName)
		{
			ModelingDocData docData = this.CreateDocData();
			docData.LoadDocData(fileName);
			return this.CreateDocView(docData);
		}

		/// <summary>
		/// Creates an empty document.
		/// </summary>
		/// <returns>The document.</returns>
		protected abstract ModelingDocData CreateDocData();

		/// <summary>
		/// Creates the view on a document.
		/// </summary>
		/// <param name="docData">The document.</param>
		/// <returns>The view.</returns>
		protected abstract DiagramDocView CreateDocView(ModelingDocData docData);
	}
	#endregion

	#region Registration attributes
	/// <summary>
	/// How a file related to a designer's file is named.
	/// </summary>
	public enum RelatedFileType
	{
		/// <summary>By the designer file's name and an extension.</summary>
		FileName
	}

	/// <summary>
	/// Registers a file that goes with the designer's file in a project.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideRelatedFileAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProvideRelatedFileAttribute"/> class.
		/// </summary>
		/// <param name="primaryFileExtension">The designer file's extension.</param>
		/// <param name="relatedFileExtension">The related file's extension.</param>
		public ProvideRelatedFileAttribute(string primaryFileExtension, string relatedFileExtension)
		{
			this.PrimaryFileExtension = primaryFileExtension;
			this.RelatedFileExtension = relatedFileExtension;
		}

		/// <summary>The designer file's extension.</summary>
		public string PrimaryFileExtension { get; private set; }

		/// <summary>The related file's extension.</summary>
		public string RelatedFileExtension { get; private set; }

		/// <summary>The project system the registration is for.</summary>
		public string ProjectSystem { get; set; }

		/// <summary>How the related file is named.</summary>
		public RelatedFileType FileOptions { get; set; }
	}

	/// <summary>
	/// Registers a package as a designer of domain-specific languages.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class RegisterAsDslToolsEditorAttribute : Attribute
	{
	}

	/// <summary>
	/// Registers the path the host resolves the package's assemblies from.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class ProvideBindingPathAttribute : Attribute
	{
	}

	/// <summary>
	/// Keeps the XML editor from offering itself beside the designer for its files.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute"/> class.
		/// </summary>
		/// <param name="name">The designer's name.</param>
		/// <param name="factoryType">The designer's editor factory.</param>
		public ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute(string name, Type factoryType)
		{
			this.Name = name;
			this.FactoryType = factoryType;
		}

		/// <summary>The designer's name.</summary>
		public string Name { get; private set; }

		/// <summary>The designer's editor factory.</summary>
		public Type FactoryType { get; private set; }
	}

	/// <summary>
	/// Registers a toolbox tab of the package.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideStaticToolboxGroupAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProvideStaticToolboxGroupAttribute"/> class.
		/// </summary>
		/// <param name="name">The tab's display name, as a resource reference.</param>
		/// <param name="id">The tab's id.</param>
		public ProvideStaticToolboxGroupAttribute(string name, string id)
		{
			this.Name = name;
			this.Id = id;
		}

		/// <summary>The tab's display name, as a resource reference.</summary>
		public string Name { get; private set; }

		/// <summary>The tab's id.</summary>
		public string Id { get; private set; }
	}

	/// <summary>
	/// Registers a toolbox item of the package, whose data the package gives on request.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideStaticToolboxItemAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProvideStaticToolboxItemAttribute"/> class.
		/// </summary>
		/// <param name="groupId">The id of the item's tab.</param>
		/// <param name="name">The item's display name, as a resource reference.</param>
		/// <param name="id">The item's id.</param>
		/// <param name="formats">The data formats the item is offered in.</param>
		/// <param name="helpKeyword">The item's help keyword.</param>
		/// <param name="bitmap">The item's bitmap, as a resource reference.</param>
		/// <param name="transparentColor">The bitmap's transparent color.</param>
		public ProvideStaticToolboxItemAttribute(string groupId, string name, string id, string formats, string helpKeyword, string bitmap, int transparentColor)
		{
			this.GroupId = groupId;
			this.Name = name;
			this.Id = id;
			this.Formats = formats;
			this.HelpKeyword = helpKeyword;
			this.Bitmap = bitmap;
			this.TransparentColor = transparentColor;
		}

		/// <summary>The id of the item's tab.</summary>
		public string GroupId { get; private set; }

		/// <summary>The item's display name, as a resource reference.</summary>
		public string Name { get; private set; }

		/// <summary>The item's id.</summary>
		public string Id { get; private set; }

		/// <summary>The data formats the item is offered in.</summary>
		public string Formats { get; private set; }

		/// <summary>The item's help keyword.</summary>
		public string HelpKeyword { get; private set; }

		/// <summary>The item's bitmap, as a resource reference.</summary>
		public string Bitmap { get; private set; }

		/// <summary>The bitmap's transparent color.</summary>
		public int TransparentColor { get; private set; }
	}
	#endregion
}
