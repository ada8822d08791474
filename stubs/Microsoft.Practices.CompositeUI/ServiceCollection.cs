// Stands in for the Composite UI Application Block (CAB): the services of a work item (looked up in its parents too).
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI
{
	public class ServiceCollection
	{
		private readonly WorkItem owner;
		private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
		private readonly Dictionary<Type, Type> onDemand = new Dictionary<Type, Type>();
		private readonly List<object> built = new List<object>();

		internal ServiceCollection(WorkItem owner)
		{
			this.owner = owner;
		}

		public event EventHandler<Utility.DataEventArgs<object>> Added;
		public event EventHandler<Utility.DataEventArgs<object>> Removed;

		public void Add<TService>(TService serviceInstance)
		{
			Add(typeof(TService), serviceInstance);
		}

		public void Add(Type serviceType, object serviceInstance)
		{
			if (serviceInstance == null)
				throw new ArgumentNullException("serviceInstance");
			if (services.ContainsKey(serviceType) || onDemand.ContainsKey(serviceType))
				throw new ArgumentException("A service of type " + serviceType + " is already registered.");
			services[serviceType] = serviceInstance;
			if (!built.Contains(serviceInstance))
			{
				built.Add(serviceInstance);
				Builder.BuildUp(owner, serviceInstance, null);
			}
			if (Added != null)
				Added(this, new Utility.DataEventArgs<object>(serviceInstance));
		}

		public TService AddNew<TService>()
		{
			return (TService)AddNew(typeof(TService), typeof(TService));
		}

		public TRegisterAs AddNew<TService, TRegisterAs>() where TService : TRegisterAs
		{
			return (TRegisterAs)AddNew(typeof(TService), typeof(TRegisterAs));
		}

		public object AddNew(Type serviceType)
		{
			return AddNew(serviceType, serviceType);
		}

		public object AddNew(Type serviceType, Type registerAs)
		{
			if (services.ContainsKey(registerAs) || onDemand.ContainsKey(registerAs))
				throw new ArgumentException("A service of type " + registerAs + " is already registered.");
			object service = Builder.Create(owner, serviceType);
			Add(registerAs, service);
			return service;
		}

		/// <summary>Registers a service that is created the first time it is asked for.</summary>
		public void AddOnDemand<TService>()
		{
			AddOnDemand(typeof(TService), typeof(TService));
		}

		public void AddOnDemand<TService, TRegisterAs>()
		{
			AddOnDemand(typeof(TService), typeof(TRegisterAs));
		}

		public void AddOnDemand(Type serviceType, Type registerAs)
		{
			if (services.ContainsKey(registerAs) || onDemand.ContainsKey(registerAs))
				throw new ArgumentException("A service of type " + registerAs + " is already registered.");
			onDemand[registerAs] = serviceType;
		}

		public TService Get<TService>()
		{
			return (TService)Get(typeof(TService), false);
		}

		public TService Get<TService>(bool ensureExists)
		{
			return (TService)Get(typeof(TService), ensureExists);
		}

		public object Get(Type serviceType)
		{
			return Get(serviceType, false);
		}

		public object Get(Type serviceType, bool ensureExists)
		{
			for (WorkItem w = owner; w != null; w = w.Parent)
			{
				object service = w.Services.GetLocal(serviceType);
				if (service != null)
					return service;
			}
			if (ensureExists)
				throw new ServiceMissingException(serviceType, owner);
			return null;
		}

		private object GetLocal(Type serviceType)
		{
			object service;
			if (services.TryGetValue(serviceType, out service))
				return service;
			Type implementation;
			if (onDemand.TryGetValue(serviceType, out implementation))
			{
				onDemand.Remove(serviceType);
				return AddNew(implementation, serviceType);
			}
			return null;
		}

		public bool Contains<TService>()
		{
			return Contains(typeof(TService));
		}

		public bool Contains(Type serviceType)
		{
			return services.ContainsKey(serviceType) || onDemand.ContainsKey(serviceType);
		}

		public void Remove<TService>()
		{
			Remove(typeof(TService));
		}

		public void Remove(Type serviceType)
		{
			onDemand.Remove(serviceType);
			object service;
			if (!services.TryGetValue(serviceType, out service))
				return;
			services.Remove(serviceType);
			if (!services.ContainsValue(service))
			{
				built.Remove(service);
				Builder.TearDown(owner, service);
			}
			if (Removed != null)
				Removed(this, new Utility.DataEventArgs<object>(service));
		}

		/// <summary>Tears down every service (the work item is going away).</summary>
		internal void TearDownAll()
		{
			foreach (Type type in new List<Type>(services.Keys))
				Remove(type);
			onDemand.Clear();
		}
	}
}
