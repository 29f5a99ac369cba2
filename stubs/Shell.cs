// Stand-in for Microsoft.VisualStudio.Shell (the Visual Studio package base and its registration
// attributes). The served Microsoft.VisualStudio.Shell.15.0 loads WPF when a package is sited,
// which Mono lacks, so the members the package calls are written here. A package keeps its own
// services (among them a real System.ComponentModel.Design.MenuCommandService) and asks its site,
// the host, for the rest. The registration attributes only hold their values.
using System;
using System.ComponentModel.Design;

namespace Microsoft.VisualStudio.Shell
{
	#region Package
	/// <summary>
	/// Base of a package that a host creates, sites and initializes.
	/// </summary>
	public abstract class Package : IServiceProvider
	{
		/// <summary>
		/// The services this package offers; the host's services answer what it does not hold.
		/// </summary>
		private ServiceContainer services;

		/// <summary>
		/// Sites the package in its host and initializes it.
		/// </summary>
		/// <param name="site">The host's service provider.</param>
		public void SetSite(IServiceProvider site)
		{
			this.Site = site;
			this.services = new ServiceContainer(site);
			this.services.AddService(typeof(Package), this);
			this.Initialize();
		}

		/// <summary>
		/// Called once the package is sited; sets up the menu command service.
		/// </summary>
		protected virtual void Initialize()
		{
			this.services.AddService(typeof(IMenuCommandService), new MenuCommandService(this));
		}

		/// <summary>
		/// The host's service provider.
		/// </summary>
		internal IServiceProvider Site { get; private set; }

		/// <summary>
		/// The container of the package's own services.
		/// </summary>
		internal IServiceContainer Services
		{
			get { return this.services; }
		}

		/// <summary>
		/// Gets a service of the package or of its host.
		/// </summary>
		/// <param name="serviceType">The type of the service.</param>
		/// <returns>The service, or null when neither the package nor the host offers it.</returns>
		public object GetService(Type serviceType)
		{
			return this.services == null ? null : this.services.GetService(serviceType);
		}
	}
	#endregion

	#region Registration attributes
	/// <summary>
	/// How a package is registered.
	/// </summary>
	public enum RegistrationMethod
	{
		/// <summary>By its assembly.</summary>
		Assembly
	}

	/// <summary>
	/// Docking style of a tool window.
	/// </summary>
	public enum VsDockStyle
	{
		/// <summary>Tabbed with other windows.</summary>
		Tabbed
	}

	/// <summary>
	/// Side of the main window where a tool window docks.
	/// </summary>
	public enum ToolWindowOrientation
	{
		/// <summary>The right side.</summary>
		Right
	}

	/// <summary>
	/// Registers a package.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class PackageRegistrationAttribute : Attribute
	{
		/// <summary>How the package is registered.</summary>
		public RegistrationMethod RegisterUsing { get; set; }

		/// <summary>Whether the package uses managed resources only.</summary>
		public bool UseManagedResourcesOnly { get; set; }
	}

	/// <summary>
	/// Registers an editor factory of a package.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideEditorFactoryAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProvideEditorFactoryAttribute"/> class.
		/// </summary>
		/// <param name="factoryType">The editor factory.</param>
		/// <param name="nameResourceID">The resource id of the editor's name.</param>
		public ProvideEditorFactoryAttribute(Type factoryType, short nameResourceID)
		{
			this.FactoryType = factoryType;
			this.NameResourceID = nameResourceID;
		}

		/// <summary>The editor factory.</summary>
		public Type FactoryType { get; private set; }

		/// <summary>The resource id of the editor's name.</summary>
		public short NameResourceID { get; private set; }

		/// <summary>How far the editor is trusted.</summary>
		public global::Microsoft.VisualStudio.Shell.Interop.__VSEDITORTRUSTLEVEL TrustLevel { get; set; }
	}

	/// <summary>
	/// Registers a file extension that an editor factory opens.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideEditorExtensionAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProvideEditorExtensionAttribute"/> class.
		/// </summary>
		/// <param name="factoryType">The editor factory.</param>
		/// <param name="extension">The file extension, with its dot.</param>
		/// <param name="priority">The priority among the editors of the extension.</param>
		public ProvideEditorExtensionAttribute(Type factoryType, string extension, int priority)
		{
			this.FactoryType = factoryType;
			this.Extension = extension;
			this.Priority = priority;
		}

		/// <summary>The editor factory.</summary>
		public Type FactoryType { get; private set; }

		/// <summary>The file extension, with its dot.</summary>
		public string Extension { get; private set; }

		/// <summary>The priority among the editors of the extension.</summary>
		public int Priority { get; private set; }
	}

	/// <summary>
	/// Names the registry root a package registers under.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class DefaultRegistryRootAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultRegistryRootAttribute"/> class.
		/// </summary>
		/// <param name="root">The registry root.</param>
		public DefaultRegistryRootAttribute(string root)
		{
			this.Root = root;
		}

		/// <summary>The registry root.</summary>
		public string Root { get; private set; }
	}

	/// <summary>
	/// Registers a tool window of a package.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideToolWindowAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProvideToolWindowAttribute"/> class.
		/// </summary>
		/// <param name="toolType">The tool window.</param>
		public ProvideToolWindowAttribute(Type toolType)
		{
			this.ToolType = toolType;
		}

		/// <summary>The tool window.</summary>
		public Type ToolType { get; private set; }

		/// <summary>Whether more than one instance may be open.</summary>
		public bool MultiInstances { get; set; }

		/// <summary>The docking style.</summary>
		public VsDockStyle Style { get; set; }

		/// <summary>The side the window docks to.</summary>
		public ToolWindowOrientation Orientation { get; set; }

		/// <summary>The guid of the window this one docks beside.</summary>
		public string Window { get; set; }
	}

	/// <summary>
	/// Shows a tool window while the given context is active.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideToolWindowVisibilityAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProvideToolWindowVisibilityAttribute"/> class.
		/// </summary>
		/// <param name="toolWindow">The tool window.</param>
		/// <param name="commandUIGuid">The context that shows it.</param>
		public ProvideToolWindowVisibilityAttribute(Type toolWindow, string commandUIGuid)
		{
			this.ToolWindow = toolWindow;
			this.CommandUIGuid = commandUIGuid;
		}

		/// <summary>The tool window.</summary>
		public Type ToolWindow { get; private set; }

		/// <summary>The context that shows it.</summary>
		public string CommandUIGuid { get; private set; }
	}

	/// <summary>
	/// Registers that a package offers toolbox items.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class ProvideToolboxItemsAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProvideToolboxItemsAttribute"/> class.
		/// </summary>
		/// <param name="version">The version of the items.</param>
		public ProvideToolboxItemsAttribute(int version)
		{
			this.Version = version;
		}

		/// <summary>The version of the items.</summary>
		public int Version { get; private set; }
	}

	/// <summary>
	/// Registers the command table resource of a package.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class ProvideMenuResourceAttribute : Attribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProvideMenuResourceAttribute"/> class.
		/// </summary>
		/// <param name="resourceID">The resource holding the command table.</param>
		/// <param name="version">The version of the command table.</param>
		public ProvideMenuResourceAttribute(string resourceID, int version)
		{
			this.ResourceID = resourceID;
			this.Version = version;
		}

		/// <summary>The resource holding the command table.</summary>
		public string ResourceID { get; private set; }

		/// <summary>The version of the command table.</summary>
		public int Version { get; private set; }
	}
	#endregion
}
