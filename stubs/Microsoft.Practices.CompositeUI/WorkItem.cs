// Stands in for the Composite UI Application Block (CAB): WorkItem, the container of a use case's objects,
// services, child work items, workspaces, commands, state and event topics.
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.CompositeUI
{
	public enum WorkItemStatus
	{
		Inactive,
		Active,
		Terminated
	}

	public class WorkItem : IDisposable, IBuilderAware
	{
		internal sealed class Entry
		{
			public string Id;
			public object Item;
			public bool Owned;
		}

		internal readonly List<Entry> entries = new List<Entry>();
		private string id = Guid.NewGuid().ToString();
		private WorkItem parent;
		private WorkItemStatus status = WorkItemStatus.Inactive;
		private readonly State state;
		private readonly ServiceCollection services;
		private readonly ManagedObjectCollection<object> items;
		private readonly ManagedObjectCollection<WorkItem> workItems;
		private readonly ManagedObjectCollection<object> smartParts;
		private readonly ManagedObjectCollection<IWorkspace> workspaces;
		private readonly ManagedObjectCollection<Command> commands;
		private readonly ManagedObjectCollection<EventTopic> eventTopics;
		private UIExtensionSiteCollection uiExtensionSites;
		private bool disposed;

		public WorkItem()
		{
			state = new State(id);
			services = new ServiceCollection(this);
			items = new ManagedObjectCollection<object>(this, false, null, null);
			workItems = new ManagedObjectCollection<WorkItem>(this, false, null, null);
			smartParts = new ManagedObjectCollection<object>(this, false,
				delegate(object o) { return o.GetType().IsDefined(typeof(SmartPartAttribute), true); }, null);
			workspaces = new ManagedObjectCollection<IWorkspace>(this, true, null, null);
			commands = new ManagedObjectCollection<Command>(this, true, null,
				delegate(string name) { return new Command(name); });
			eventTopics = new ManagedObjectCollection<EventTopic>(this, false, null,
				delegate(string name) { return new EventTopic(name); });
		}

		public event EventHandler Activated;
		public event EventHandler Deactivated;
		public event EventHandler Terminated;
		public event EventHandler Terminating;
		public event EventHandler RunStarted;
		public event EventHandler Disposed;

		public string ID
		{
			get { return id; }
			set
			{
				id = value;
				state.ID = value;
			}
		}

		public WorkItem Parent
		{
			get { return parent; }
		}

		public WorkItem RootWorkItem
		{
			get { return parent == null ? this : parent.RootWorkItem; }
		}

		public WorkItemStatus Status
		{
			get { return status; }
		}

		public State State
		{
			get { return state; }
		}

		public ServiceCollection Services
		{
			get { return services; }
		}

		public ManagedObjectCollection<object> Items
		{
			get { return items; }
		}

		public ManagedObjectCollection<WorkItem> WorkItems
		{
			get { return workItems; }
		}

		public ManagedObjectCollection<object> SmartParts
		{
			get { return smartParts; }
		}

		public ManagedObjectCollection<IWorkspace> Workspaces
		{
			get { return workspaces; }
		}

		public ManagedObjectCollection<Command> Commands
		{
			get { return commands; }
		}

		/// <summary>The event topics; they all live in the root work item.</summary>
		public ManagedObjectCollection<EventTopic> EventTopics
		{
			get { return parent == null ? eventTopics : RootWorkItem.EventTopics; }
		}

		public UIExtensionSiteCollection UIExtensionSites
		{
			get
			{
				if (uiExtensionSites == null)
					uiExtensionSites = new UIExtensionSiteCollection(this);
				return uiExtensionSites;
			}
		}

		/// <summary>Makes this the root work item of an application.</summary>
		public void InitializeRootWorkItem()
		{
			parent = null;
			Builder.BuildUp(this, this, id);
		}

		public void Run()
		{
			CheckNotTerminated();
			OnRunStarted();
		}

		protected virtual void OnRunStarted()
		{
			if (RunStarted != null)
				RunStarted(this, EventArgs.Empty);
		}

		public void Activate()
		{
			CheckNotTerminated();
			if (status == WorkItemStatus.Active)
				return;
			if (parent != null)
			{
				foreach (KeyValuePair<string, WorkItem> sibling in parent.WorkItems)
				{
					if (sibling.Value != this && sibling.Value.Status == WorkItemStatus.Active)
						sibling.Value.Deactivate();
				}
				if (parent.Status != WorkItemStatus.Active)
					parent.Activate();
			}
			status = WorkItemStatus.Active;
			OnActivated();
		}

		protected virtual void OnActivated()
		{
			if (Activated != null)
				Activated(this, EventArgs.Empty);
		}

		public void Deactivate()
		{
			CheckNotTerminated();
			if (status != WorkItemStatus.Active)
				return;
			foreach (KeyValuePair<string, WorkItem> child in WorkItems)
				child.Value.Deactivate();
			status = WorkItemStatus.Inactive;
			OnDeactivated();
		}

		protected virtual void OnDeactivated()
		{
			if (Deactivated != null)
				Deactivated(this, EventArgs.Empty);
		}

		/// <summary>Ends the work item: its children are terminated, its objects torn down, and it leaves its parent.</summary>
		public void Terminate()
		{
			if (status == WorkItemStatus.Terminated)
				return;
			OnTerminating();
			Dispose();
		}

		protected virtual void OnTerminating()
		{
			if (Terminating != null)
				Terminating(this, EventArgs.Empty);
		}

		protected virtual void OnTerminated()
		{
			if (Terminated != null)
				Terminated(this, EventArgs.Empty);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposed || !disposing)
				return;
			disposed = true;
			status = WorkItemStatus.Terminated;
			foreach (KeyValuePair<string, WorkItem> child in new List<KeyValuePair<string, WorkItem>>(WorkItems))
				child.Value.Dispose();
			foreach (Entry entry in new List<Entry>(entries))
			{
				RemoveEntry(entry);
				if (entry.Owned && entry.Item is IDisposable && !(entry.Item is WorkItem))
					((IDisposable)entry.Item).Dispose();
			}
			services.TearDownAll();
			Builder.TearDown(this, this);
			if (parent != null)
			{
				WorkItem oldParent = parent;
				Entry own = oldParent.FindEntry(this);
				if (own != null)
					oldParent.RemoveEntry(own);
			}
			OnTerminated();
			OnDisposed();
		}

		protected virtual void OnDisposed()
		{
			if (Disposed != null)
				Disposed(this, EventArgs.Empty);
		}

		/// <summary>Injects this work item's dependencies (called when it is built up in its parent).</summary>
		public virtual void OnBuiltUp(string id)
		{
			if (id != null)
				ID = id;
		}

		public virtual void OnTearingDown()
		{
		}

		/// <summary>Injects the dependencies of an object created elsewhere, without adding it to the work item.</summary>
		public object BuildUp(object item)
		{
			Builder.BuildUp(this, item, null);
			return item;
		}

		private void CheckNotTerminated()
		{
			if (status == WorkItemStatus.Terminated)
				throw new InvalidOperationException("The work item has been terminated.");
		}

		#region Storage used by the collections

		internal Entry FindEntry(object item)
		{
			foreach (Entry entry in entries)
			{
				if (ReferenceEquals(entry.Item, item))
					return entry;
			}
			return null;
		}

		internal Entry FindEntry(string id)
		{
			foreach (Entry entry in entries)
			{
				if (entry.Id == id)
					return entry;
			}
			return null;
		}

		/// <summary>Adds an object: registers it, then injects it and wires it (a work item becomes a child).</summary>
		internal object AddItem(object item, string itemId, bool owned)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			CheckNotTerminated();
			Entry existing = FindEntry(item);
			if (existing != null)
			{
				// Added again under a given id (e.g. a workspace first found as a child control): known by that id from now on.
				if (itemId != null && existing.Id != itemId && FindEntry(itemId) == null)
					existing.Id = itemId;
				return item;
			}
			if (itemId == null)
				itemId = item is WorkItem ? ((WorkItem)item).ID : Guid.NewGuid().ToString();
			if (FindEntry(itemId) != null)
				throw new ArgumentException("An item with the id '" + itemId + "' is already in the work item.");
			Entry entry = new Entry();
			entry.Id = itemId;
			entry.Item = item;
			entry.Owned = owned;
			entries.Add(entry);
			WorkItem child = item as WorkItem;
			if (child != null)
			{
				child.parent = this;
				child.ID = itemId;
				Builder.BuildUp(child, child, itemId);
			}
			else
			{
				Builder.BuildUp(this, item, itemId);
				ControlItems.Added(this, item);
			}
			OnItemAdded(itemId, item);
			return item;
		}

		internal void RemoveEntry(Entry entry)
		{
			if (!entries.Remove(entry))
				return;
			WorkItem child = entry.Item as WorkItem;
			if (child != null)
			{
				if (!child.disposed)
					child.Dispose();
				child.parent = null;
			}
			else
			{
				ControlItems.Removed(this, entry.Item);
				Builder.TearDown(this, entry.Item);
			}
			OnItemRemoved(entry.Id, entry.Item);
		}

		internal event Action<string, object> ItemAdded;
		internal event Action<string, object> ItemRemoved;

		private void OnItemAdded(string itemId, object item)
		{
			if (ItemAdded != null)
				ItemAdded(itemId, item);
		}

		private void OnItemRemoved(string itemId, object item)
		{
			if (ItemRemoved != null)
				ItemRemoved(itemId, item);
		}

		#endregion
	}
}
