// Stands in for the Composite UI Application Block (CAB): what happens when a Control is added to a work item
// (its child workspaces and smart parts are added too; a disposed control leaves the work item).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI
{
	internal static class ControlItems
	{
		private static readonly Dictionary<Control, List<object>> children = new Dictionary<Control, List<object>>();

		public static void Added(WorkItem workItem, object item)
		{
			Control control = item as Control;
			if (control == null)
				return;
			List<object> added = new List<object>();
			AddChildren(workItem, control, added);
			lock (children)
				children[control] = added;
			control.Disposed += delegate
			{
				WorkItem.Entry entry = workItem.FindEntry(control);
				if (entry != null && workItem.Status != WorkItemStatus.Terminated)
					workItem.RemoveEntry(entry);
			};
		}

		private static void AddChildren(WorkItem workItem, Control parent, List<object> added)
		{
			foreach (Control child in parent.Controls)
			{
				bool isWorkspace = child is IWorkspace;
				bool isSmartPart = child.GetType().IsDefined(typeof(SmartPartAttribute), true);
				if ((isWorkspace || isSmartPart) && workItem.FindEntry(child) == null)
				{
					string id = String.IsNullOrEmpty(child.Name) || workItem.FindEntry(child.Name) != null ? null : child.Name;
					workItem.AddItem(child, id, false);
					added.Add(child);
				}
				if (!isSmartPart)
					AddChildren(workItem, child, added);
			}
		}

		public static void Removed(WorkItem workItem, object item)
		{
			Control control = item as Control;
			if (control == null)
				return;
			List<object> added;
			lock (children)
			{
				if (!children.TryGetValue(control, out added))
					return;
				children.Remove(control);
			}
			foreach (object child in added)
			{
				WorkItem.Entry entry = workItem.FindEntry(child);
				if (entry != null)
					workItem.RemoveEntry(entry);
			}
		}
	}
}
