// Stands in for the Composite UI Application Block (CAB): the named values a work item keeps, with change notification.
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Microsoft.Practices.CompositeUI
{
	public class StateChangedEventArgs : EventArgs
	{
		private readonly string key;
		private readonly object newValue;
		private readonly object oldValue;

		public StateChangedEventArgs(string key, object newValue, object oldValue)
		{
			this.key = key;
			this.newValue = newValue;
			this.oldValue = oldValue;
		}

		public string Key
		{
			get { return key; }
		}

		public object NewValue
		{
			get { return newValue; }
		}

		public object OldValue
		{
			get { return oldValue; }
		}
	}

	[Serializable]
	public class State
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();
		[NonSerialized]
		private List<KeyValuePair<string, Subscription>> handlers = new List<KeyValuePair<string, Subscription>>();
		private string id;
		private bool hasChanges;

		public State()
		{
		}

		public State(string id)
		{
			this.id = id;
		}

		public event EventHandler<StateChangedEventArgs> StateChanged;

		public string ID
		{
			get { return id; }
			set { id = value; }
		}

		public bool HasChanges
		{
			get { return hasChanges; }
		}

		public int Count
		{
			get { return values.Count; }
		}

		public ICollection<string> Keys
		{
			get { return values.Keys; }
		}

		public object this[string key]
		{
			get
			{
				object value;
				values.TryGetValue(key, out value);
				return value;
			}
			set
			{
				object old = this[key];
				values[key] = value;
				hasChanges = true;
				OnStateChanged(key, value, old);
			}
		}

		public bool Contains(string key)
		{
			return values.ContainsKey(key);
		}

		public void Remove(string key)
		{
			object old = this[key];
			if (values.Remove(key))
			{
				hasChanges = true;
				OnStateChanged(key, null, old);
			}
		}

		public void AcceptChanges()
		{
			hasChanges = false;
		}

		private void OnStateChanged(string key, object newValue, object oldValue)
		{
			StateChangedEventArgs e = new StateChangedEventArgs(key, newValue, oldValue);
			foreach (KeyValuePair<string, Subscription> handler in handlers.ToArray())
			{
				if (handler.Key == key)
					handler.Value.Invoke(this, e);
			}
			if (StateChanged != null)
				StateChanged(this, e);
		}

		/// <summary>Wires the item's [StateChanged] methods.</summary>
		internal void RegisterHandlers(object item)
		{
			foreach (MethodInfo method in Builder.Methods(item.GetType()))
			{
				foreach (StateChangedAttribute attribute in method.GetCustomAttributes(typeof(StateChangedAttribute), true))
					handlers.Add(new KeyValuePair<string, Subscription>(attribute.Key, new Subscription(item, method, attribute.Thread, null)));
			}
		}

		internal void UnregisterHandlers(object item)
		{
			handlers.RemoveAll(delegate(KeyValuePair<string, Subscription> h) { return ReferenceEquals(h.Value.Subscriber, item); });
		}
	}
}
