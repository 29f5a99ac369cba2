using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace HostExample
{
	/// <summary>
	/// The shell's toolbox: the items put on it and the one the user has picked. What the package
	/// does not ask of a toolbox is not supported.
	/// </summary>
	internal sealed class Toolbox : IToolboxService
	{
		private List<ToolboxItem> items = new List<ToolboxItem>();
		private ToolboxItem selected;

		/// <summary>
		/// Puts an item on the toolbox.
		/// </summary>
		public void AddToolboxItem(ToolboxItem toolboxItem)
		{
			this.items.Add(toolboxItem);
		}

		/// <summary>
		/// Puts an item on a tab of the toolbox.
		/// </summary>
		public void AddToolboxItem(ToolboxItem toolboxItem, string category)
		{
			this.items.Add(toolboxItem);
		}

		/// <summary>
		/// The item the user has picked, or null.
		/// </summary>
		public ToolboxItem GetSelectedToolboxItem()
		{
			return this.selected;
		}

		/// <summary>
		/// The item the user has picked, or null.
		/// </summary>
		public ToolboxItem GetSelectedToolboxItem(IDesignerHost host)
		{
			return this.selected;
		}

		/// <summary>
		/// The user picks an item.
		/// </summary>
		public void SetSelectedToolboxItem(ToolboxItem toolboxItem)
		{
			this.selected = toolboxItem;
		}

		/// <summary>
		/// The picked item has been used: the toolbox goes back to the pointer.
		/// </summary>
		public void SelectedToolboxItemUsed()
		{
			this.selected = null;
		}

		// The rest is not asked of the toolbox by the package.
		public CategoryNameCollection CategoryNames { get { throw new NotSupportedException(); } }
		public string SelectedCategory { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public void AddCreator(ToolboxItemCreatorCallback creator, string format) { throw new NotSupportedException(); }
		public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host) { throw new NotSupportedException(); }
		public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host) { throw new NotSupportedException(); }
		public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host) { throw new NotSupportedException(); }
		public ToolboxItem DeserializeToolboxItem(object serializedObject) { throw new NotSupportedException(); }
		public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host) { throw new NotSupportedException(); }
		public ToolboxItemCollection GetToolboxItems() { throw new NotSupportedException(); }
		public ToolboxItemCollection GetToolboxItems(IDesignerHost host) { throw new NotSupportedException(); }
		public ToolboxItemCollection GetToolboxItems(string category) { throw new NotSupportedException(); }
		public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host) { throw new NotSupportedException(); }
		public bool IsSupported(object serializedObject, IDesignerHost host) { throw new NotSupportedException(); }
		public bool IsSupported(object serializedObject, ICollection filterAttributes) { throw new NotSupportedException(); }
		public bool IsToolboxItem(object serializedObject) { throw new NotSupportedException(); }
		public bool IsToolboxItem(object serializedObject, IDesignerHost host) { throw new NotSupportedException(); }
		public void Refresh() { throw new NotSupportedException(); }
		public void RemoveCreator(string format) { throw new NotSupportedException(); }
		public void RemoveCreator(string format, IDesignerHost host) { throw new NotSupportedException(); }
		public void RemoveToolboxItem(ToolboxItem toolboxItem) { throw new NotSupportedException(); }
		public void RemoveToolboxItem(ToolboxItem toolboxItem, string category) { throw new NotSupportedException(); }
		public object SerializeToolboxItem(ToolboxItem toolboxItem) { throw new NotSupportedException(); }
		public bool SetCursor() { throw new NotSupportedException(); }
	}
}
