// Stands in for the Composite UI Application Block (CAB): UI extension sites (named places such as a menu or a toolbar
// where modules add UI elements) and the adapters that do the adding.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.UIElements
{
	public interface IUIElementAdapter
	{
		object Add(object uiElement);
		void Remove(object uiElement);
	}

	/// <summary>Base class for adapters of one element type.</summary>
	public abstract class UIElementAdapter<TUIElement> : IUIElementAdapter
	{
		protected abstract TUIElement Add(TUIElement uiElement);
		protected abstract void Remove(TUIElement uiElement);

		object IUIElementAdapter.Add(object uiElement)
		{
			return Add(Cast(uiElement));
		}

		void IUIElementAdapter.Remove(object uiElement)
		{
			Remove(Cast(uiElement));
		}

		private static TUIElement Cast(object uiElement)
		{
			if (!(uiElement is TUIElement))
				throw new ArgumentException("The element is not a " + typeof(TUIElement).Name + ".", "uiElement");
			return (TUIElement)uiElement;
		}
	}

	/// <summary>Makes adapters for the UI elements it supports (used by RegisterSite(name, element)).</summary>
	public interface IUIElementAdapterFactory
	{
		IUIElementAdapter GetAdapter(object uiElement);
		bool Supports(object uiElement);
	}

	public interface IUIElementAdapterFactoryCatalog
	{
		IList<IUIElementAdapterFactory> Factories { get; }
		IUIElementAdapterFactory GetFactory(object uiElement);
		void RegisterFactory(IUIElementAdapterFactory factory);
	}

	public class UIElementAdapterFactoryCatalog : IUIElementAdapterFactoryCatalog
	{
		private readonly List<IUIElementAdapterFactory> factories = new List<IUIElementAdapterFactory>();

		public IList<IUIElementAdapterFactory> Factories
		{
			get { return factories.AsReadOnly(); }
		}

		/// <summary>The last registered factory that supports the element.</summary>
		public IUIElementAdapterFactory GetFactory(object uiElement)
		{
			for (int i = factories.Count - 1; i >= 0; i--)
			{
				if (factories[i].Supports(uiElement))
					return factories[i];
			}
			throw new ArgumentException("No UI adapter factory supports " + uiElement.GetType() + ".");
		}

		public void RegisterFactory(IUIElementAdapterFactory factory)
		{
			factories.Add(factory);
		}
	}
}

namespace Microsoft.Practices.CompositeUI
{
	using Microsoft.Practices.CompositeUI.UIElements;

	/// <summary>A named place where UI elements are added, through its adapter.</summary>
	public class UIExtensionSite : IEnumerable<object>
	{
		private readonly IUIElementAdapter adapter;
		private readonly List<object> items = new List<object>();

		public UIExtensionSite(IUIElementAdapter adapter)
		{
			if (adapter == null)
				throw new ArgumentNullException("adapter");
			this.adapter = adapter;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public TUIElement Add<TUIElement>(TUIElement uiElement)
		{
			TUIElement added = (TUIElement)adapter.Add(uiElement);
			items.Add(added);
			return added;
		}

		public bool Contains(object uiElement)
		{
			return items.Contains(uiElement);
		}

		public void Remove(object uiElement)
		{
			if (items.Remove(uiElement))
				adapter.Remove(uiElement);
		}

		internal void Clear()
		{
			foreach (object item in items.ToArray())
				Remove(item);
		}

		internal IUIElementAdapter Adapter
		{
			get { return adapter; }
		}

		public IEnumerator<object> GetEnumerator()
		{
			return ((IEnumerable<object>)items.ToArray()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>The sites of a work item: its own, and its parents' (elements added through a child's view of a parent's site
	/// are removed when the child work item goes away).</summary>
	public class UIExtensionSiteCollection : IEnumerable<string>
	{
		private readonly WorkItem owner;
		private readonly Dictionary<string, UIExtensionSite> sites = new Dictionary<string, UIExtensionSite>();

		public UIExtensionSiteCollection(WorkItem owner)
		{
			this.owner = owner;
			owner.Disposed += delegate
			{
				foreach (UIExtensionSite site in new List<UIExtensionSite>(sites.Values))
					site.Clear();
				sites.Clear();
			};
		}

		public int Count
		{
			get { return sites.Count; }
		}

		public UIExtensionSite this[string siteName]
		{
			get
			{
				UIExtensionSite site;
				if (sites.TryGetValue(siteName, out site))
					return site;
				if (owner.Parent != null && owner.Parent.UIExtensionSites.Contains(siteName))
				{
					site = new UIExtensionSite(owner.Parent.UIExtensionSites[siteName].Adapter);
					sites[siteName] = site;
					return site;
				}
				throw new KeyNotFoundException("No UI extension site is registered as '" + siteName + "'.");
			}
		}

		public bool Contains(string siteName)
		{
			return sites.ContainsKey(siteName) || (owner.Parent != null && owner.Parent.UIExtensionSites.Contains(siteName));
		}

		public void RegisterSite(string siteName, IUIElementAdapter adapter)
		{
			if (sites.ContainsKey(siteName))
				throw new ArgumentException("A UI extension site is already registered as '" + siteName + "'.");
			sites[siteName] = new UIExtensionSite(adapter);
		}

		/// <summary>Registers a site for the element, with an adapter from the work item's adapter factory catalog.</summary>
		public void RegisterSite(string siteName, object uiElement)
		{
			if (uiElement is IUIElementAdapter)
			{
				RegisterSite(siteName, (IUIElementAdapter)uiElement);
				return;
			}
			IUIElementAdapterFactoryCatalog catalog = owner.Services.Get<IUIElementAdapterFactoryCatalog>();
			if (catalog == null)
				throw new ServiceMissingException(typeof(IUIElementAdapterFactoryCatalog), this);
			RegisterSite(siteName, catalog.GetFactory(uiElement).GetAdapter(uiElement));
		}

		public void UnregisterSite(string siteName)
		{
			sites.Remove(siteName);
		}

		public IEnumerator<string> GetEnumerator()
		{
			return new List<string>(sites.Keys).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
