using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Resources;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Windows.Forms;

namespace Company.LanguageSM
{
	#region Toolbox Helper class
	/// <summary>
	/// LanguageSM Doamin Model specific Toolbox helper
	/// </summary>
	public abstract class LanguageSMToolboxHelperBase
	{
		#region ToolboxHelperBase implementation
		/// <summary>
		/// Toolbox filter string to be used to filter toolbox items being serialized through the toolbox service.
		/// </summary>
		public const string ToolboxFilterString = "LanguageSM.1.0";
		
		/// <summary>
		/// Toolbox filter string to be used to filter the role specific toolbox items being serialized through the referenced toolbox service.
		/// </summary>
		public const string TansitionFilterString = "Tansition.1.0";

		private Store toolboxStore; // Store is only created if access to ElementFactory is needed.
		private IServiceProvider sp;
		
		/// <summary>
		/// Caches ModelingToolboxItem instances.
		/// </summary>
		private Dictionary<string, ModelingToolboxItem> toolboxItemCache = new Dictionary<string, ModelingToolboxItem>();

		/// <summary>
		/// Toolbox helper for this domain specific language.  Passed in service provider is used to access the Domain Model Schema extender.
		/// </summary>
		/// <param name="serviceProvider">Service provider to use</param>
		protected LanguageSMToolboxHelperBase(IServiceProvider serviceProvider)	
		{
			if (serviceProvider == null)
			{
				throw new ArgumentNullException("serviceProvider");
			}
			this.sp = serviceProvider;
		}

		/// <summary>
		/// Provides access to the service provider this toolbox helper was created with.
		/// </summary>
		protected IServiceProvider ServiceProvider
		{
			get
			{
				return this.sp;
			}
		}

		/// <summary>
		/// The human readable default tab name for the Domain Model defined LanguageSM toolbox items. 
		/// </summary>
		public static string DefaultToolboxTabName
		{
			get
			{
				// Uses the same resource key as the tab name given to each item in GetToolboxItem,
				// so change both together.
				return  LanguageSMDomainModel.SingletonResourceManager.GetString("State MachineToolboxTab", CultureInfo.CurrentUICulture);			
			}
		}

		/// <summary>
		/// The number of toolbox items in the default tab.
		/// </summary>
		public static int DefaultToolboxTabToolboxItemsCount
		{
			get
			{
				// Matches the two item ids handled in GetToolboxItem (state and transition).
				// Update this value whenever that switch gains or loses a case.
				return 2;
			}
		}

		/// <summary>
		///  Create all ModelingToolboxItems owned by this LanguageSMDomainModel domain model.
		/// </summary>
		/// <returns></returns>
		public virtual IList<ModelingToolboxItem> CreateToolboxItems()
		{
			// Returns an empty list. Items are built one id at a time through GetToolboxItem
			// instead.
			IList<ModelingToolboxItem> toolboxItems = new List<ModelingToolboxItem>();
			return toolboxItems;
		}

		/// <summary>
		/// Create an element tool prototype for the given domain class.
		/// </summary>
		/// <param name="store">The Store where the element is to be created.</param>
		/// <param name="domainClassId">The elenent class of the element being created.</param>
		/// <returns>ElementGroupPrototype for the prototype.</returns>
		/// <remarks>Derived classes need not override this default implementation.</remarks>
		protected virtual ElementGroupPrototype CreateElementToolPrototype(Store store, Guid domainClassId)
		{
			// Creating an element needs an open transaction on the store. The private
			// GetToolboxItem opens one before it reaches this call.
			ModelElement mel = store.ElementFactory.CreateElement(domainClassId);
			ElementGroup elemGroup = new ElementGroup(store.DefaultPartition);
			// Passing true also takes in the elements embedded under mel, so the prototype carries
			// the whole embedded subtree.
			elemGroup.AddGraph(mel, true);
			return elemGroup.CreatePrototype();
		}

		/// <summary>
		/// Create the requested ModelingToolboxItem
		/// </summary>
		/// <returns></returns>
		public virtual ModelingToolboxItem GetToolboxItem(string itemId, Store store)
		{
			ModelingToolboxItem toolboxItem = null;
			// An empty id or a missing store yields null rather than an exception.
			// GetToolboxItemData turns a null item into an InvalidOperationException.
			if (string.IsNullOrEmpty(itemId))
			{
				return null;
			}
			if (store == null)
			{
				return null;
			}
			// Get current resourceManager and culture
			ResourceManager resourceManager = LanguageSMDomainModel.SingletonResourceManager;
			CultureInfo cultureInfo = CultureInfo.CurrentUICulture;
			// An id not listed here falls through the switch and returns null.
			switch(itemId)
			{
				// Element tool: dropping it creates a State from the prototype built below. Its
				// order of 1 puts it ahead of the transition tool.
				case "Company.LanguageSM.StateToolboxItem":
				{
					// Toolbox Item Id
					string toolboxItemId = @"Company.LanguageSM.StateToolboxItem";
					
					// Order
					int order = 1;
					
					// Display Name
					string displayName = resourceManager.GetString("StateToolboxItem", cultureInfo);
					
					// Bitmap
					Bitmap bitmap = (Bitmap) (Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(resourceManager.GetObject("StateToolboxBitmap", cultureInfo)));
					
					// Tab Category Name
					string tabCategoryDisplayName = @"Company.LanguageSM.State MachineToolboxTab";
					
					// Tab Category Name
					string tabCategoryName = resourceManager.GetString("State MachineToolboxTab", cultureInfo);
					
					// Help keyword
					string helpKeyword = @"CreateExampleClassF1Keyword";
					
					// Tooltip
					string toolTip = resourceManager.GetString("StateToolboxTooltip", cultureInfo);
					
					// Element tool prototype
					ElementGroupPrototype elementTool = CreateElementToolPrototype(store, State.DomainClassId);
					
					//  Filter attibute
					ToolboxItemFilterAttribute[] itemFilters = new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(LanguageSMToolboxHelper.ToolboxFilterString, ToolboxItemFilterType.Require) };
					
					toolboxItem = new ModelingToolboxItem(toolboxItemId, order, displayName, bitmap, tabCategoryDisplayName, tabCategoryName, helpKeyword, toolTip, elementTool, itemFilters);
				}
				break;
				// Connection tool: it passes null for the prototype, so no element is built for
				// it. It also carries TansitionFilterString next to the required language filter.
				case "Company.LanguageSM.TansitionToolboxItem":
				{
					// Toolbox Item Id
					string toolboxItemId = @"Company.LanguageSM.TansitionToolboxItem";
					
					// Order
					int order = 2;
					
					// Display Name
					string displayName = resourceManager.GetString("TansitionToolboxItem", cultureInfo);
					
					// Bitmap
					Bitmap bitmap = (Bitmap) (Microsoft.VisualStudio.Modeling.Diagrams.ImageHelper.GetImage(resourceManager.GetObject("TansitionToolboxBitmap", cultureInfo)));
					
					// Tab Category Name
					string tabCategoryDisplayName = @"Company.LanguageSM.State MachineToolboxTab";
					
					// Tab Category Name
					string tabCategoryName = resourceManager.GetString("State MachineToolboxTab", cultureInfo);
					
					// Help keyword
					string helpKeyword = @"ConnectExampleRelationF1Keyword";
					
					// Tooltip
					string toolTip = resourceManager.GetString("TansitionToolboxTooltip", cultureInfo);
					
					//  Filter attibute
					ToolboxItemFilterAttribute[] itemFilters = new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(LanguageSMToolboxHelper.ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(LanguageSMToolboxHelper.TansitionFilterString) };
					
					toolboxItem = new ModelingToolboxItem(toolboxItemId, order, displayName, bitmap, tabCategoryDisplayName, tabCategoryName, helpKeyword, toolTip, null, itemFilters);
				}
				break;
			}
			return toolboxItem;
		}

		/// <summary>
		/// Provides cached access to the store used to create toolbox items.
		/// </summary>
		protected Store ToolboxStore
		{
			get
			{
				if (toolboxStore == null)
				{
					toolboxStore = new Store(this.ServiceProvider);
					// Disposes the private store on process exit or AppDomain unload. The handler
					// clears the field, so a later access builds a new store.
					EventHandler disposeToolboxStore = delegate { if (toolboxStore != null) { toolboxStore.Dispose(); } toolboxStore = null; }; AppDomain.CurrentDomain.ProcessExit += disposeToolboxStore.Invoke; AppDomain.CurrentDomain.DomainUnload += disposeToolboxStore.Invoke;
					// Loads the domain model so that ElementFactory can create State elements for
					// prototypes.
					toolboxStore.LoadDomainModels(typeof(LanguageSMDomainModel));
				}
				return toolboxStore;
			}
		}

		/// <summary>
		/// Map element group prototypes to toolbox item ids.
		/// </summary>
		private ModelingToolboxItem GetToolboxItem(string itemId)
		{
			ModelingToolboxItem toolboxItem = null;
			// On a miss the item is built once and cached. A null result for an unknown id is
			// cached too.
			if (!toolboxItemCache.TryGetValue(itemId, out toolboxItem))
			{
				Store store = this.ToolboxStore;
				// The transaction is disposed without Commit, so the elements created for the
				// prototype are rolled back. The prototype is captured while the transaction is
				// still open.
				using (Transaction t = store.TransactionManager.BeginTransaction("CreateToolboxItems"))
				{
					toolboxItemCache[itemId] = toolboxItem = this.GetToolboxItem(itemId, store);
				}
			}
			return toolboxItem;
		}

		#region IToolboxItemData implementation
		/// <summary>
		/// Return toolbox item data to for the toolbox service.
		/// </summary>
		public virtual object GetToolboxItemData(string itemId, DataFormats.Format format)
		{
			ModelingToolboxItem toolboxItem = null;
			ResourceManager resourceManager = LanguageSMDomainModel.SingletonResourceManager;
			CultureInfo cultureInfo = CultureInfo.CurrentUICulture;
			
			toolboxItem = this.GetToolboxItem(itemId);
			if (toolboxItem != null)
			{
				ToolboxItemContainer container = new ToolboxItemContainer(toolboxItem);
				IDataObject data = container.ToolboxData;
				// If the container cannot supply the requested format, an error is raised that
				// includes the format name.
				if (data.GetDataPresent(format.Name))
				{
					return data.GetData(format.Name);
				}
				else
				{
					string msg = resourceManager.GetString("UnsupportedToolboxFormat", cultureInfo);
					throw new InvalidOperationException(String.Format(cultureInfo, msg, format.Name));
				}
			}
			else
			{
				// Ids that GetToolboxItem does not recognise end here.
				string msg = resourceManager.GetString("UnresolvedToolboxItem", cultureInfo);
				throw new InvalidOperationException(String.Format(cultureInfo, msg, itemId));
			}
		}

		#endregion
		#endregion
	}
	#endregion
}
