// Stands in for the Composite UI Application Block (CAB): the typed views (Items, WorkItems, SmartParts, Workspaces,
// Commands, EventTopics) over the objects a work item holds.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Utility;

namespace Microsoft.Practices.CompositeUI.Collections
{
	public class ManagedObjectCollection<TItem> : IEnumerable<KeyValuePair<string, TItem>>
	{
		private readonly WorkItem owner;
		private readonly bool searchUp;
		private readonly Predicate<object> filter;
		private readonly Func<string, TItem> createOnMissing;

		internal ManagedObjectCollection(WorkItem owner, bool searchUp, Predicate<object> filter, Func<string, TItem> createOnMissing)
		{
			this.owner = owner;
			this.searchUp = searchUp;
			this.filter = filter;
			this.createOnMissing = createOnMissing;
			owner.ItemAdded += delegate(string id, object item)
			{
				if (Added != null && Accepts(item))
					Added(this, new DataEventArgs<TItem>((TItem)item));
			};
			owner.ItemRemoved += delegate(string id, object item)
			{
				if (Removed != null && Accepts(item))
					Removed(this, new DataEventArgs<TItem>((TItem)item));
			};
		}

		public event EventHandler<DataEventArgs<TItem>> Added;
		public event EventHandler<DataEventArgs<TItem>> Removed;

		private bool Accepts(object item)
		{
			return item is TItem && (filter == null || filter(item));
		}

		private ManagedObjectCollection<TItem> ParentCollection
		{
			get
			{
				if (!searchUp || owner.Parent == null)
					return null;
				if (typeof(TItem) == typeof(Commands.Command))
					return (ManagedObjectCollection<TItem>)(object)owner.Parent.Commands;
				return (ManagedObjectCollection<TItem>)(object)owner.Parent.Workspaces;
			}
		}

		public int Count
		{
			get
			{
				int count = 0;
				foreach (WorkItem.Entry entry in owner.entries)
				{
					if (Accepts(entry.Item))
						count++;
				}
				return count;
			}
		}

		/// <summary>The item with the id; for commands and event topics, a new one is made when there is none.</summary>
		public TItem this[string id]
		{
			get
			{
				TItem item = Get(id);
				if (item == null && createOnMissing != null)
				{
					item = createOnMissing(id);
					Add(item, id);
				}
				return item;
			}
		}

		public void Add(TItem item)
		{
			Add(item, null);
		}

		public void Add(TItem item, string id)
		{
			owner.AddItem(item, id, false);
		}

		public TTypeToBuild AddNew<TTypeToBuild>() where TTypeToBuild : TItem
		{
			return (TTypeToBuild)AddNew(typeof(TTypeToBuild), null);
		}

		public TTypeToBuild AddNew<TTypeToBuild>(string id) where TTypeToBuild : TItem
		{
			return (TTypeToBuild)AddNew(typeof(TTypeToBuild), id);
		}

		public TItem AddNew(Type typeToBuild)
		{
			return AddNew(typeToBuild, null);
		}

		public TItem AddNew(Type typeToBuild, string id)
		{
			if (id != null && owner.FindEntry(id) != null)
				throw new ArgumentException("An item with the id '" + id + "' is already in the work item.");
			object item = Builder.Create(owner, typeToBuild);
			owner.AddItem(item, id, true);
			return (TItem)item;
		}

		public TItem Get(string id)
		{
			WorkItem.Entry entry = owner.FindEntry(id);
			if (entry != null && Accepts(entry.Item))
				return (TItem)entry.Item;
			ManagedObjectCollection<TItem> parentCollection = ParentCollection;
			return parentCollection == null ? default(TItem) : parentCollection.Get(id);
		}

		public TTypeToGet Get<TTypeToGet>(string id) where TTypeToGet : TItem
		{
			TItem item = Get(id);
			return item is TTypeToGet ? (TTypeToGet)(object)item : default(TTypeToGet);
		}

		public bool Contains(string id)
		{
			WorkItem.Entry entry = owner.FindEntry(id);
			return entry != null && Accepts(entry.Item);
		}

		public bool ContainsObject(TItem item)
		{
			WorkItem.Entry entry = owner.FindEntry(item);
			return entry != null && Accepts(entry.Item);
		}

		public ICollection<TSearchType> FindByType<TSearchType>()
		{
			List<TSearchType> found = new List<TSearchType>();
			foreach (KeyValuePair<string, TItem> pair in this)
			{
				if (pair.Value is TSearchType)
					found.Add((TSearchType)(object)pair.Value);
			}
			return found;
		}

		public ICollection<TItem> FindByType(Type searchType)
		{
			List<TItem> found = new List<TItem>();
			foreach (KeyValuePair<string, TItem> pair in this)
			{
				if (searchType.IsInstanceOfType(pair.Value))
					found.Add(pair.Value);
			}
			return found;
		}

		public void Remove(TItem item)
		{
			WorkItem.Entry entry = owner.FindEntry(item);
			if (entry != null && Accepts(entry.Item))
				owner.RemoveEntry(entry);
		}

		public IEnumerator<KeyValuePair<string, TItem>> GetEnumerator()
		{
			List<KeyValuePair<string, TItem>> list = new List<KeyValuePair<string, TItem>>();
			foreach (WorkItem.Entry entry in owner.entries)
			{
				if (Accepts(entry.Item))
					list.Add(new KeyValuePair<string, TItem>(entry.Id, (TItem)entry.Item));
			}
			return list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
