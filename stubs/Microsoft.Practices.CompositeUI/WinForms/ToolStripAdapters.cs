// Stands in for the Composite UI Application Block (CAB): the UI adapters for Windows Forms menus and tool strips.
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.CompositeUI.WinForms
{
	/// <summary>Adds ToolStripItems to a ToolStripItemCollection (a menu, a tool strip, a menu item's drop-down).</summary>
	public class ToolStripItemCollectionUIAdapter : UIElementAdapter<ToolStripItem>
	{
		private readonly ToolStripItemCollection collection;

		public ToolStripItemCollectionUIAdapter(ToolStripItemCollection collection)
		{
			this.collection = collection;
		}

		protected override ToolStripItem Add(ToolStripItem uiElement)
		{
			collection.Add(uiElement);
			return uiElement;
		}

		protected override void Remove(ToolStripItem uiElement)
		{
			collection.Remove(uiElement);
		}
	}

	public class ToolStripUIAdapterFactory : IUIElementAdapterFactory
	{
		public IUIElementAdapter GetAdapter(object uiElement)
		{
			if (uiElement is ToolStrip)
				return new ToolStripItemCollectionUIAdapter(((ToolStrip)uiElement).Items);
			if (uiElement is ToolStripDropDownItem)
				return new ToolStripItemCollectionUIAdapter(((ToolStripDropDownItem)uiElement).DropDownItems);
			return new ToolStripItemCollectionUIAdapter((ToolStripItemCollection)uiElement);
		}

		public bool Supports(object uiElement)
		{
			return uiElement is ToolStrip || uiElement is ToolStripDropDownItem || uiElement is ToolStripItemCollection;
		}
	}
}
