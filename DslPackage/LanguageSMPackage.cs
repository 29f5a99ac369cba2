using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
namespace Company.LanguageSM
{
	#region LanguageSMExplorerBase class
	/// <summary>
	/// Model Explorer implementation.
	/// </summary>
	/// <remarks>
	/// The Model Explorer is a tool window that shows the hierarchical relationship between model elements in the
	/// current model. 
	/// </remarks>
	internal abstract class LanguageSMExplorerBase : ModelExplorerTreeContainer
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageSMExplorer"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service Provider.</param>
		protected LanguageSMExplorerBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			// The resource manager is shared by the whole domain model, so explorer images come
			// from the same resources as the rest of the model.
			ResourceManager resourceManager = LanguageSMDomainModel.SingletonResourceManager;

			// Add customized settings for DomainClass State.
			AddExplorerNodeCustomSetting(State.DomainClassId, ImageHelper.GetImage(resourceManager.GetObject("StateExplorerImage")), false);
		}
		#endregion

		/// <summary>
		/// Create the element visitor for this explorer.
		/// </summary>
		/// <remarks>
		/// Derived classes can override this method to create a different element visitor, example for
		/// implementing a filtered model explorer tool window.
		/// </remarks>
		///<returns>An IElementVisitor instance to traverse all elements in the model.</returns>
		protected override IElementVisitor CreateElementVisitor()
		{
			return new ExplorerElementVisitor(this);
		}

		/// <summary>
		/// The context menu command ID to use.
		/// </summary>
		protected override CommandID ContextMenuCommandId
		{
			get
			{
				// The context menu ID has to match the menu defined in the package's command table
				// resource.
				return Constants.LanguageSMExplorerMenu;
			}
		}

		/// <summary>
		/// The domain class id for the root node of the explorer.
		/// </summary>
		protected override Guid RootElementDomainClassId
		{
			get
			{
				// This must stay the domain class whose elements are root nodes, because
				// FindRootElements looks them up through this value.
				return Company.LanguageSM.StateMachine.DomainClassId;
			}
		}

		/// <summary>
		/// Find the root elements to be shown in the model explorer.
		/// </summary>
		/// <param name="store"></param>
		/// <returns>List of root elements.</returns>
		protected override IList FindRootElements(Store store)
		{
			// Every element of the root domain class in the store is returned, so a store that
			// holds several StateMachine elements shows several roots.
			return store.ElementDirectory.FindElements(RootElementDomainClassId);
		}
	}
	#endregion

	#region LanguageSMExplorer class
	/// <summary>
	/// LanguageSMExplorer class.
	/// </summary>
	internal class LanguageSMExplorer : LanguageSMExplorerBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageSMExplorer"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service Provider.</param>
		public LanguageSMExplorer(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
		#endregion
	}
	#endregion

	#region LanguageSMCommandSetBase class
	/// <summary>
	/// Class to register commands.
	/// </summary>
	/// <remarks>
	/// Besides the default commands for DocData, View and Explorer defined in the DSL, you can use
	/// this class for adding your own custom commands and commands for automation.
	/// </remarks>
	internal abstract class LanguageSMCommandSetBase : CommandSet
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageSMCommandSet"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service Provider.</param>
		protected LanguageSMCommandSetBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
		#endregion

		#region public Methods
		/// <summary>
		/// This method registers MenuCommands to IMenuCommandService. 
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Estabilished Pattern in the DSL.")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Accepted Pattern in the DSL.")]
		protected override IList<MenuCommand> GetMenuCommands()
		{
			// The base list is kept and extended, so the default DocData, view and explorer
			// commands stay registered next to the ones added here.
			IList<MenuCommand> menuCommandList = base.GetMenuCommands();

			// Register command for Model Explorer tool Window.
			MenuCommand viewCommands = new CommandContextBoundMenuCommand(
				this.ServiceProvider,
				new EventHandler(this.OnMenuViewModelExplorer),
				Constants.ViewLanguageSMExplorerCommand,
				new Guid[] { typeof(Company.LanguageSM.LanguageSMEditorFactory).GUID });
			menuCommandList.Add(viewCommands);
			MenuCommand dynamic = new DynamicStatusMenuCommand(
				new EventHandler(OnStatusValidateModel),
				new EventHandler(OnMenuValidateModel),
				CommonModelingCommands.ValidateModel);
			menuCommandList.Add(dynamic);
			dynamic = new DynamicStatusMenuCommand(
				new EventHandler(OnStatusValidate),
				new EventHandler(OnMenuValidate),
				CommonModelingCommands.Validate);
			menuCommandList.Add(dynamic);
			return menuCommandList;
		}
		#endregion

		#region Command Handlers
		/// <summary>
		/// Event handler for the Open Model Explorer Toolwindow command.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">EventArgs</param>
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Microsoft.VisualStudio.Modeling.Shell.ModelingWindowPane.Show", Justification = "Suppress any return value.")]
		internal virtual void OnMenuViewModelExplorer(object sender, EventArgs e)
		{
			LanguageSMExplorerToolWindow explorer = this.LanguageSMExplorerToolWindow;
			if (explorer != null)
			{
				explorer.Show();
			}
		}

		/// <summary>
		/// Event handler for the Validate Model command
		/// </summary>
		/// <remarks>
		/// This method determines the visible and enabled status of the Validate Model tool bar command and shortcut menu command
		/// </remarks>
		/// <param name="sender">Sender</param>
		/// <param name="e">EventArgs</param>
		internal virtual void OnStatusValidateModel(object sender, EventArgs e)
		{
			// The cast assumes the sender is always a MenuCommand; any other sender makes the next
			// line throw a NullReferenceException.
			MenuCommand menuCommand = sender as MenuCommand;
			// Validate Model is always shown and enabled, even with no current document; the
			// handler itself checks for a document and store and does nothing without them.
			menuCommand.Enabled = menuCommand.Visible = true;
		}

		/// <summary>
		/// Event handler for the Validate Model menu command.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">EventArgs</param>
		internal virtual void OnMenuValidateModel(object sender, EventArgs e)
		{
			// Both the document data and its store must exist before validating; otherwise the
			// command is a silent no-op.
			if (CurrentLanguageSMDocData != null && CurrentLanguageSMDocData.Store != null)
			{
				// The whole model is validated under the Menu category, independent of the current
				// selection.
				CurrentLanguageSMDocData.ValidationController.Validate(CurrentLanguageSMDocData.GetAllElementsForValidation(), ValidationCategories.Menu);
			}
		}

		/// <summary>
		/// Event handler for the Validate menu command
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">EventArgs</param>
		internal virtual void OnStatusValidate(object sender, EventArgs e)
		{
			MenuCommand menuCommand = sender as MenuCommand;
			// Chained assignment sets Enabled first and then Visible to the same false value.
			menuCommand.Visible =
			menuCommand.Enabled = false;
			// Start hidden and disabled, then turn on as soon as one selected object resolves to a
			// model element, so a selection of only non-model objects keeps the command hidden.
			foreach (object item in CurrentSelection)
			{
				if (GetValidationTarget(item) != null)
				{
					menuCommand.Enabled =
					menuCommand.Visible = true;
					// One valid target is enough to show the command, so the rest of the selection
					// is not examined.
					break;
				}
			}
		}

		/// <summary>
		/// Event handler for the Validate menu command.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">EventArgs</param>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "validationList", Justification = "We cannot dispose of the validationList because it is part of the return value of the walker, which is a list.")]
		internal virtual void OnMenuValidate(object sender, EventArgs e)
		{
			// Same guard as the model-wide command: no document or no store means nothing is
			// validated.
			if (CurrentLanguageSMDocData != null && CurrentLanguageSMDocData.Store != null)
			{
				List<ModelElement> validationList = new List<ModelElement>();
				// The walker is created once and reused for every selected item; the shared list
				// collects elements from all traversals, so the later Contains check can skip a
				// selected element that an earlier item's embedding walk already reached.
				DepthFirstElementWalker walker = new DepthFirstElementWalker(new ValidateCommandVisitor(validationList), new EmbeddingVisitorFilter(), true);
				foreach (object item in CurrentSelection)
				{
					ModelElement element = GetValidationTarget(item);
					// Elements already gathered are not walked again, which keeps duplicates out
					// when a parent and its child are both selected. Selection order matters: a
					// child selected before its parent is still walked twice, once on its own and
					// once under the parent, so the list can hold that child more than once.
					if (element != null && !validationList.Contains(element))
					{
						walker.DoTraverse(element);
					}
				}
				// Validation runs even when nothing in the selection resolves to a model element;
				// in that case an empty list is passed to the controller.
				CurrentLanguageSMDocData.ValidationController.Validate(validationList, ValidationCategories.Menu);
			}
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// Helper Method to get the valid targets for Validation.
		/// </summary>
		/// <param name="selectedObject">Selected object.</param>
		/// <returns>The target element to validate.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Accepted Pattern.")]
		protected static ModelElement GetValidationTarget(object selectedObject)
		{
			// Stays null when a presentation element has no subject, and for any object that is
			// neither a presentation element nor a model element; callers treat null as "not a
			// validation target".
			ModelElement element = null;
			PresentationElement pel = selectedObject as PresentationElement;
			if (pel != null)
			{
				// A shape whose Subject is null is not validated, and the code does not fall back
				// to treating the shape itself as a model element.
				if (pel.Subject != null)
				{
					element = pel.Subject;
				}
			}
			else
			{
				// Objects already being model elements, such as nodes selected in the model
				// explorer, are used directly.
				element = selectedObject as ModelElement;
			}
			return element;
		}
		#endregion

		#region CurrentDocData 
		/// <summary>
		/// Returns LanguageSMDocData instance for the current document
		/// </summary>
		protected LanguageSMDocData CurrentLanguageSMDocData
		{
			get
			{
				// Null when the active document is not one of this designer's documents, so every
				// caller must check for null.
				return this.MonitorSelection.CurrentDocument as LanguageSMDocData;
			} // CurrentLanguageSMDocData
		}

		/// <summary>
		/// Returns LanguageSMDocView instance for a active view
		/// </summary>
		protected LanguageSMDocView CurrentLanguageSMDocView
		{
			get
			{
				// Null when the active view belongs to another editor.
				return this.MonitorSelection.CurrentDocumentView as LanguageSMDocView;
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Find the LanguageSMExplorer tool window for this designer session.
		/// </summary>
		protected LanguageSMExplorerToolWindow LanguageSMExplorerToolWindow
		{
			get
			{
				LanguageSMExplorerToolWindow window = null;
				IServiceProvider servProvider = this.ServiceProvider;

				// Find the correct instance of the tool window.
				ModelingPackage package = servProvider.GetService(typeof(Package)) as ModelingPackage;
				if (package != null)
				{
					// The true argument asks the package to create the tool window when it does
					// not yet exist, so the first View command can open it.
					window = package.GetToolWindow(typeof(LanguageSMExplorerToolWindow), true) as LanguageSMExplorerToolWindow;
				}
				return window;
			} // LanguageSMExplorerToolWindow
		}

		/// <summary>
		/// Returns current selection in the ModelExplorer
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "They are not unnecessary.")]
		protected object ExplorerSelection
		{
			get
			{
				object selected = null;
				// May be null when the package cannot be found, in which case there is no
				// selection.
				LanguageSMExplorerToolWindow explorer = this.LanguageSMExplorerToolWindow;
				if (explorer != null)
				{
					// A tool window displays a single model.
					foreach (object obj in explorer.GetSelectedComponents())
					{
						// Only the first selected component is taken; further items in a multiple
						// selection are ignored.
						selected = obj;
						break;
					}
					return selected;
				}
				// Also reached when the window exists but nothing is selected, giving null.
				return selected;
			} // ExplorerSelection
		}
		#endregion
		/// <summary>
		/// A visitor instance to use for the command requiring an IElementVisitor.
		/// </summary>
		protected sealed class ValidateCommandVisitor : IElementVisitor
		{
			private IList<ModelElement> validationList;

			/// <summary>
			/// Initializes a new instance of the <see cref="ValidateCommandVisitor"/> class.
			/// </summary>
			/// <param name="elementList">The list to hold the elements for validation.</param>
			[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "It is a paramter that must be a list.")]
			public ValidateCommandVisitor(IList<ModelElement> elementList)
			{
				this.validationList = elementList;
			}

			/// <summary>
			/// This method is executed when an element walker is about to start.
			/// </summary>
			/// <param name="walker">Element Walker.</param>
			public void StartTraverse(ElementWalker walker)
			{
				// no-op.
			}

			/// <summary>
			/// This method is executed when an element walker finished traversal.
			/// </summary>
			/// <param name="walker">ElementWalker instance.</param>
			public void EndTraverse(ElementWalker walker)
			{
				// no-op.
			}

			/// <summary>
			/// This method is executed when an element is encountered. This method implements 
			/// IElementVisitor.Visit method.
			/// </summary>
			/// <param name="walker">ElementWalker instance.</param> 
			/// <param name="element">ModelElement instance encountered.</param>
			/// <returns>True always.</returns>
			public bool Visit(ElementWalker walker, ModelElement element)
			{
				// Each element is appended with no duplicate check, so de-duplication relies on
				// the caller's Contains test before each traversal.
				this.validationList.Add(element);
				// Returning true tells the walker to keep going into embedded children, so the
				// whole embedding subtree below each target is gathered.
				return true;
			}
		}
	}
	#endregion

	#region LanguageSMCommandSet class
	/// <summary>
	/// This class defines the commands.
	/// </summary>
	internal class LanguageSMCommandSet : LanguageSMCommandSetBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageSMCommandSet"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service Provider.</param>
		public LanguageSMCommandSet(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
		#endregion
	}
	#endregion

	#region LanguageSMClipboardCommandSetBase class
	/// <summary>
	/// Class to register Clipboard commands.
	/// </summary>
	/// <remarks>
	/// This class only contains Clipboard Commands.
	/// </remarks>
	internal abstract class LanguageSMClipboardCommandSetBase : ClipboardCommandSet
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageSMClipboardCommandSet"/> class.
		/// </summary>
		/// <param name="serviceProvider">IServiceProvider Instance.</param>
		protected LanguageSMClipboardCommandSetBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
		#endregion

		#region Public methods.
		/// <summary>
		/// This method registers MenuCommands to IMenuCommandService.
		/// </summary>
		/// <returns>List of registered menu commands.</returns>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Accepted Pattern in the DSL.")]
		[SuppressMessage("Microsoft.Usage", "CA2214:CallVirtualFunctionsInConstructors", Justification = "Accepted Pattern in the DSL.")]
		protected override IList<MenuCommand> GetMenuCommands()
		{
			// The capacity of 3 matches the Cut, Copy and Paste commands added below. This list
			// starts empty and does not include base commands.
			List<MenuCommand> menuCommandList = new List<MenuCommand>(3);

			// Command to Cut.
			MenuCommand dynamic = new DynamicStatusMenuCommand(
				new EventHandler(this.OnStatusCut),
				new EventHandler(this.OnMenuCut),
				StandardCommands.Cut);
			menuCommandList.Add(dynamic);

			// Command to Copy.
			dynamic = new DynamicStatusMenuCommand(
				new EventHandler(this.OnStatusCopy),
				new EventHandler(this.OnMenuCopy),
				StandardCommands.Copy);
			menuCommandList.Add(dynamic);

			// Command to Paste.
			dynamic = new DynamicStatusMenuCommand(
				new EventHandler(this.OnStatusPaste),
				new EventHandler(this.OnMenuPaste),
				StandardCommands.Paste);
			menuCommandList.Add(dynamic);
			return menuCommandList;
		}
		#endregion

		#region Command Handlers.

		/// <summary>
		/// Event Handler for Cut.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">EventArgs.</param>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Accepted Pattern in the DSL.")]
		private void OnStatusCut(object sender, EventArgs args)
		{
			// A sender that is not a MenuCommand reaches the base status processing as null.
			MenuCommand command = sender as MenuCommand;
			this.ProcessOnStatusCutCommand(command);
		}

		/// <summary>
		/// Event Handler for Copy.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">EventArgs.</param>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Accepted Pattern in the DSL.")]
		private void OnStatusCopy(object sender, EventArgs args)
		{
			MenuCommand command = sender as MenuCommand;
			this.ProcessOnStatusCopyCommand(command);
		}

		/// <summary>
		/// Event Handler for Paste.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">EventArgs.</param>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Accepted Pattern in the DSL.")]
		private void OnStatusPaste(object sender, EventArgs args)
		{
			MenuCommand command = sender as MenuCommand;
			this.ProcessOnStatusPasteCommand(command);
		}

		/// <summary>
		/// Event Handler for Cut.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">EventArgs.</param>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Accepted Pattern in the DSL.")]
		private void OnMenuCut(object sender, EventArgs args)
		{
			this.ProcessOnMenuCutCommand();
		}

		/// <summary>
		/// Event Handler for Copy.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">EventArgs.</param>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Accepted Pattern in the DSL.")]
		private void OnMenuCopy(object sender, EventArgs args)
		{
			this.ProcessOnMenuCopyCommand();
		}

		/// <summary>
		/// Event Handler for Paste.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">EventArgs.</param>
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Accepted Pattern in the DSL.")]
		private void OnMenuPaste(object sender, EventArgs args)
		{
			this.ProcessOnMenuPasteCommand();
		}
		#endregion
	}
	#endregion

	#region LanguageSMClipboardCommandSet class
	/// <summary>
	/// This class defines the Clipboard Commands.
	/// </summary>
	internal class LanguageSMClipboardCommandSet : LanguageSMClipboardCommandSetBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageSMClipboardCommandSet"/> class.
		/// </summary>
		/// <param name="serviceProvider">IServiceProvider instance.</param>
		public LanguageSMClipboardCommandSet(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
		#endregion
	}
	#endregion

	#region LanguageSMPackage class
	/// <summary>
	/// Class to handle the loading of the package.
	/// To register the Domain Specific Language with Visual Studio.
	/// </summary>
	[PackageRegistration(RegisterUsing = RegistrationMethod.Assembly, UseManagedResourcesOnly = true)]
	[ProvideEditorFactory(typeof(LanguageSMEditorFactory), 103, TrustLevel = __VSEDITORTRUSTLEVEL.ETL_AlwaysTrusted)]
	[ProvideEditorExtension(typeof(LanguageSMEditorFactory), "." + Constants.DesignerFileExtension, 50)]
	[ProvideRelatedFile("." + Constants.DesignerFileExtension, Constants.DefaultDiagramExtension, ProjectSystem = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", FileOptions = RelatedFileType.FileName)]
	[ProvideRelatedFile("." + Constants.DesignerFileExtension, Constants.DefaultDiagramExtension, ProjectSystem = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", FileOptions = RelatedFileType.FileName)]
	[RegisterAsDslToolsEditor]
	[DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\10.0")]
	[ProvideToolWindow(typeof(LanguageSMExplorerToolWindow), MultiInstances = false, Style = VsDockStyle.Tabbed, Orientation = ToolWindowOrientation.Right, Window = "{3AE79031-E1BC-11D0-8F78-00A0C9110057}")]
	[ComVisible(true)]			// must be ComVisible in order to be located when the project is loaded
	[ProvideToolWindowVisibility(typeof(LanguageSMExplorerToolWindow), Constants.LanguageSMEditorFactoryId)]
	[Microsoft.VisualStudio.Modeling.Shell.ProvideBindingPath]
	[ProvideXmlEditorChooserBlockSxSWithXmlEditor("LanguageSM", typeof(LanguageSMEditorFactory))]
	[ProvideStaticToolboxGroup(@"@State MachineToolboxTab;Company.LanguageSM.Dsl.dll", @"Company.LanguageSM.State MachineToolboxTab")]
	[ProvideStaticToolboxItem(@"Company.LanguageSM.State MachineToolboxTab",
		@"@StateToolboxItem;Company.LanguageSM.Dsl.dll",
		@"Company.LanguageSM.StateToolboxItem",
		@"CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
		@"CreateExampleClassF1Keyword",
		@"@StateToolboxBitmap;Company.LanguageSM.Dsl.dll",
		0xff00ff)]
	[ProvideStaticToolboxItem(@"Company.LanguageSM.State MachineToolboxTab",
		@"@TansitionToolboxItem;Company.LanguageSM.Dsl.dll",
		@"Company.LanguageSM.TansitionToolboxItem",
		@"CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS",
		@"ConnectExampleRelationF1Keyword",
		@"@TansitionToolboxBitmap;Company.LanguageSM.Dsl.dll",
		0xff00ff)]
	internal abstract class LanguageSMPackageBase : ModelingPackage
	{
		#region Fields
		/// <summary>
		/// Helper class to setup toolbox items.
		/// </summary>
		protected LanguageSMToolboxHelper toolboxHelper;
		#endregion

		#region Framework overrides
		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageSMPackage"/> class.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "myCommandSet", Justification = "Established Pattern in the DSL.")]
		protected override void Initialize()
		{
			// Base initialization must run first, because the registrations below rely on the
			// modeling package services it sets up.
			base.Initialize();

			// Register the DiagramDocData factory.
			this.RegisterEditorFactory(new LanguageSMEditorFactory(this));

			// Setup toolbox
			toolboxHelper = new LanguageSMToolboxHelper(this);

			// Creating and initializing the command sets registers their commands with the menu
			// command service. Only the registered commands are needed afterwards, so no reference
			// to either set is kept.
			LanguageSMCommandSet myCommandSet = new LanguageSMCommandSet(this);
			myCommandSet.Initialize();
			LanguageSMClipboardCommandSet myClipboardCommandSet = new LanguageSMClipboardCommandSet(this);
			myClipboardCommandSet.Initialize();

			// Add the Model Explorer tool window.
			this.AddToolWindow(typeof(LanguageSMExplorerToolWindow));
			// Toolbox setup comes last, after toolboxHelper has been assigned, because item
			// creation calls back into CreateToolboxItems.
			SetupDynamicToolbox();
		}

		/// <summary>
		/// Creates the ModelingToolboxItem instances for the Package. 
		/// </summary>
		/// <returns>A list of the toolbox items.</returns>
		protected override IList<ModelingToolboxItem> CreateToolboxItems()
		{
			try
			{
				// This assertion only checks debug builds; in a release build a missing helper
				// causes a NullReferenceException, which is then rethrown.
				Debug.Assert(this.toolboxHelper != null, "Toolbox helper is not initialized");
				return this.toolboxHelper.CreateToolboxItems();
			}
			catch (Exception e)
			{
				// The exception is reported in debug builds and then rethrown unchanged, so the
				// failure still reaches the shell.
				Debug.Fail("Exception thrown during toolbox item creation.  This may result in Package Load Failure:\r\n\r\n" + e);
				throw;
			}
		}

		/// <summary>
		/// Gets the ModelingToolboxItem data associated with the itemId and format.
		/// </summary>
		/// <param name="itemId">The identifier of the dynamic toolbox item.</param>
		/// <param name="format">The DataFormat the toolbox item data should be encoded in.</param>
		/// <returns>The ModelingToolboxItem encoded with the DataFormat.</returns>
		protected override object GetToolboxItemData(string itemId, System.Windows.Forms.DataFormats.Format format)
		{
			Debug.Assert(this.toolboxHelper != null, "Toolbox helper is not initialized");
			// The lookup of an item by its id and data format is left entirely to the helper.
			return this.toolboxHelper.GetToolboxItemData(itemId, format);
		}
		#endregion
	}
	#endregion

	#region LanguageSMPackage class
	/// <summary>
	/// LanguageSMPackage class.
	/// </summary>
	[Guid(Constants.LanguageSMPackageId)]
	[ProvideToolboxItems(1)]		// How many columns to show on the toolbox out of the box with Visual Studio.
	[ProvideMenuResource("1000.ctmenu", 1)]
	[ProvideDirectiveProcessor(typeof(Company.LanguageSM.LanguageSMDirectiveProcessor),
	"LanguageSMDirectiveProcessor", "A directive processor that provides access to LanguageSM files")]
	internal sealed class LanguageSMPackage : LanguageSMPackageBase
	{
	}
	#endregion

	#region LanguageSMExplorerToolWindowBase class
	/// <summary>
	/// Implementation of the LanguageSMExplorerToolWindow.
	/// </summary>
	internal abstract class LanguageSMExplorerToolWindowBase : ModelExplorerToolWindow
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageSMExplorerToolWindow"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service Provider.</param>
		protected LanguageSMExplorerToolWindowBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		/// <summary>
		/// The Window Title for this Explorer.
		/// </summary>
		public override string WindowTitle
		{
			get
			{
				ResourceManager resourceManager = LanguageSMDomainModel.SingletonResourceManager;
				// The title comes from the domain model resources, so it follows the UI culture.
				return resourceManager.GetString("ModelExplorerTitle");
			}
		}

		#region Model Explorer tool window overrides
		/// <summary>
		/// Create the ModelExplorerTreeContainer derivative for this instance.
		/// </summary>
		/// <returns>ModelExplorerTreeContainer implementation.</returns>
		protected override ModelExplorerTreeContainer CreateTreeContainer()
		{
			return new LanguageSMExplorer(this);
		}

		/// <summary>
		/// The Resource ID for the Bitmap.
		/// </summary>
		protected override int BitmapResource
		{
			get
			{
				// These values select the tool window icon from the package's native resources;
				// resource 104 has to exist there.
				return 104;
			}
		}

		/// <summary>
		/// The Index within the Bitmap.
		/// </summary>
		protected override int BitmapIndex
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Handle the selection changes.
		/// </summary>
		/// <param name="e">EventArgs instance.</param>
		protected override void OnSelectionChanged(EventArgs e)
		{
			// Update help context.
			base.OnSelectionChanged(e);

			// Get help keyword.
			if (LanguageSMHelpKeywordHelper.Instance != null)
			{
				ModelElement element = this.PrimarySelection as ModelElement;
				if (element != null)
				{
					string helpKeyword = LanguageSMHelpKeywordHelper.Instance.GetHelpKeyword(element);
					// A null or empty keyword adds no F1 context, so the context set by the base
					// call stays as it is.
					if (!string.IsNullOrEmpty(helpKeyword))
					{
						if (this.SelectionHelpService != null)
						{
							// An empty attribute name with the F1Keyword type makes this keyword
							// the F1 help target for the selected element.
							this.SelectionHelpService.AddContextAttribute(string.Empty, helpKeyword, HelpKeywordType.F1Keyword);
						}
					}
				}
			}
		}
		#endregion
	}
	#endregion

	#region LanguageSMExplorerToolWindow class
	/// <summary>
	/// Implementation of the LanguageSMExplorerToolWindow.
	/// </summary>
	[Guid(Constants.LanguageSMModelExplorerToolWindowId)]
	internal class LanguageSMExplorerToolWindow : LanguageSMExplorerToolWindowBase
	{
		#region Constructor.
		/// <summary>
		/// Initializes a new instance of the <see cref="LanguageSMExplorerToolWindow"/> class.
		/// </summary>
		/// <param name="serviceProvider">Service Provider.</param>
		public LanguageSMExplorerToolWindow(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
		#endregion
	}
	#endregion

	#region Constants class
	/// <summary>
	/// Class to hold all Domain Specific Language constants.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Established Pattern in the DSL.")]
	[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "CompanyName cannot be changed.")]
	internal static class Constants
	{
		#region Constants
		/// <summary>
		/// Designer File Extension.
		/// </summary>
		public const string DesignerFileExtension = "sm";

		/// <summary>
		/// Product Name.
		/// </summary>
		public const string ProductName = "LanguageSM";

		/// <summary>
		/// Company Name.
		/// </summary>
		public const string CompanyName = "Company";

		/// <summary>
		/// Product Version.
		/// </summary>
		public const string ProductVersion = "1.0.0.0";

		/// <summary>
		/// Constant to get the Guid of the Package.
		/// </summary>
		public const string LanguageSMPackageId = "f06d32ba-5a05-4fee-b08a-ea1b28155e8c";

		/// <summary>
		/// Constant to get the Guid of the LanguageSMEditorFactory.
		/// </summary>
		public const string LanguageSMEditorFactoryId = "1ef03162-180c-4b52-88ba-366d2a76e78b";
		#endregion

		/// <summary>
		/// Constant to get the name of the default diagram to create for new files.
		/// </summary>
		public const string DefaultDiagramExtension = ".diagram";
		#region Constants
		/// <summary>
		/// Constant to get the Guid of the LanguageSMModelExplorerToolWindow.
		/// </summary>
		public const string LanguageSMModelExplorerToolWindowId = "4fd23109-9e73-4086-a2d3-66936998c564";
		#endregion

		#region Command behavior objects
		/// <summary>
		/// A constant defining the Guid for the LanguageSM Command Set.
		/// </summary>
		public const string LanguageSMCommandSetId = "1a44d92d-d55f-4ba3-ac67-053377776cad";

		/// <summary>
		/// IDM menu item defined by LanguageSM.
		/// </summary>
		public static readonly System.ComponentModel.Design.CommandID LanguageSMDiagramMenu =
			new System.ComponentModel.Design.CommandID(new Guid(Constants.LanguageSMCommandSetId),
			0x10000);

		/// <summary>
		/// CtxMenu menu item defined by LanguageSM.
		/// </summary>
		public static readonly System.ComponentModel.Design.CommandID LanguageSMExplorerMenu =
			new System.ComponentModel.Design.CommandID(new Guid(Constants.LanguageSMCommandSetId),
			0x10001);

		/// <summary>
		/// ViewExplorerWindow menu item defined by LanguageSM
		/// </summary>
		public static readonly System.ComponentModel.Design.CommandID ViewLanguageSMExplorerCommand =
			new System.ComponentModel.Design.CommandID(new Guid(Constants.LanguageSMCommandSetId), 1);

		#endregion
	}
	#endregion
}
