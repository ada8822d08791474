// Stands in for the Composite UI Application Block (CAB): modules (ModuleInit, [Module], [ModuleDependency]) and the
// services that list and load them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.CompositeUI.Services;

namespace Microsoft.Practices.CompositeUI
{
	/// <summary>The start of a module: its services are added, then it is loaded.</summary>
	public class ModuleInit : IModule
	{
		public virtual void AddServices()
		{
		}

		public virtual void Load()
		{
		}
	}

	public interface IModule
	{
		void AddServices();
		void Load();
	}

	/// <summary>Names a module (on its ModuleInit class); without it the module's name is the class name.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
	public sealed class ModuleAttribute : Attribute
	{
		private readonly string name;

		public ModuleAttribute(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}
	}

	/// <summary>The module must be loaded after the named one.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ModuleDependencyAttribute : Attribute
	{
		private readonly string name;

		public ModuleDependencyAttribute(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}
	}
}

namespace Microsoft.Practices.CompositeUI.Services
{
	public interface IModuleInfo
	{
		/// <summary>The module's ModuleInit class.</summary>
		Type ModuleType { get; }
		string Name { get; }
	}

	public class ModuleInfo : IModuleInfo
	{
		private readonly Type moduleType;

		public ModuleInfo(Type moduleType)
		{
			if (!typeof(IModule).IsAssignableFrom(moduleType))
				throw new ArgumentException(moduleType + " is no ModuleInit.");
			this.moduleType = moduleType;
		}

		public Type ModuleType
		{
			get { return moduleType; }
		}

		public string Name
		{
			get
			{
				object[] names = moduleType.GetCustomAttributes(typeof(ModuleAttribute), false);
				return names.Length > 0 ? ((ModuleAttribute)names[0]).Name : moduleType.Name;
			}
		}
	}

	/// <summary>Lists the modules the application loads.</summary>
	public interface IModuleEnumerator
	{
		IModuleInfo[] EnumerateModules();
	}

	/// <summary>The modules given as a list of ModuleInit classes.</summary>
	public class TypeListModuleEnumerator : IModuleEnumerator
	{
		private readonly List<IModuleInfo> modules = new List<IModuleInfo>();

		public TypeListModuleEnumerator(params Type[] moduleTypes)
		{
			foreach (Type type in moduleTypes)
				modules.Add(new ModuleInfo(type));
		}

		public IModuleInfo[] EnumerateModules()
		{
			return modules.ToArray();
		}
	}

	public class LoadedModuleInfo
	{
		private readonly string name;
		private readonly IModule module;

		public LoadedModuleInfo(string name, IModule module)
		{
			this.name = name;
			this.module = module;
		}

		public string Name
		{
			get { return name; }
		}

		public IModule Module
		{
			get { return module; }
		}
	}

	public interface IModuleLoaderService
	{
		event EventHandler<Utility.DataEventArgs<LoadedModuleInfo>> ModuleLoaded;

		IList<LoadedModuleInfo> LoadedModules { get; }

		void Load(WorkItem workItem, params IModuleInfo[] modules);
	}

	/// <summary>Loads modules in dependency order: each ModuleInit is created in the work item (injected), then its
	/// services are added and it is loaded.</summary>
	public class ModuleLoaderService : IModuleLoaderService
	{
		private readonly List<LoadedModuleInfo> loaded = new List<LoadedModuleInfo>();

		public event EventHandler<Utility.DataEventArgs<LoadedModuleInfo>> ModuleLoaded;

		public IList<LoadedModuleInfo> LoadedModules
		{
			get { return new ReadOnlyCollection<LoadedModuleInfo>(loaded); }
		}

		public void Load(WorkItem workItem, params IModuleInfo[] modules)
		{
			foreach (IModuleInfo info in Order(modules))
			{
				if (loaded.Exists(delegate(LoadedModuleInfo l) { return l.Name == info.Name; }))
					continue;
				IModule module = (IModule)Builder.Create(workItem, info.ModuleType);
				workItem.BuildUp(module);
				module.AddServices();
				module.Load();
				LoadedModuleInfo done = new LoadedModuleInfo(info.Name, module);
				loaded.Add(done);
				if (ModuleLoaded != null)
					ModuleLoaded(this, new Utility.DataEventArgs<LoadedModuleInfo>(done));
			}
		}

		private List<IModuleInfo> Order(IModuleInfo[] modules)
		{
			List<IModuleInfo> ordered = new List<IModuleInfo>();
			List<IModuleInfo> visiting = new List<IModuleInfo>();
			foreach (IModuleInfo module in modules)
				Visit(module, modules, ordered, visiting);
			return ordered;
		}

		private void Visit(IModuleInfo module, IModuleInfo[] modules, List<IModuleInfo> ordered, List<IModuleInfo> visiting)
		{
			if (ordered.Contains(module))
				return;
			if (visiting.Contains(module))
				throw new InvalidOperationException("The modules depend on each other in a cycle: " + module.Name + ".");
			visiting.Add(module);
			foreach (ModuleDependencyAttribute dependency in module.ModuleType.GetCustomAttributes(typeof(ModuleDependencyAttribute), false))
			{
				IModuleInfo needed = Array.Find(modules, delegate(IModuleInfo m) { return m.Name == dependency.Name; });
				if (needed == null)
				{
					if (!loaded.Exists(delegate(LoadedModuleInfo l) { return l.Name == dependency.Name; }))
						throw new InvalidOperationException("The module " + module.Name + " needs the module " + dependency.Name + ", which is not listed.");
					continue;
				}
				Visit(needed, modules, ordered, visiting);
			}
			visiting.Remove(module);
			ordered.Add(module);
		}
	}

	/// <summary>The work item types the application knows.</summary>
	public interface IWorkItemTypeCatalogService
	{
		ReadOnlyCollection<Type> RegisteredWorkItemTypes { get; }
		void RegisterWorkItem<TWorkItem>() where TWorkItem : WorkItem;
		void RegisterWorkItem(Type workItemType);
		ICollection<Type> GetRegisteredWorkItemsTypes<TWorkItem>() where TWorkItem : WorkItem;
	}

	public class WorkItemTypeCatalogService : IWorkItemTypeCatalogService
	{
		private readonly List<Type> types = new List<Type>();

		public ReadOnlyCollection<Type> RegisteredWorkItemTypes
		{
			get { return types.AsReadOnly(); }
		}

		public void RegisterWorkItem<TWorkItem>() where TWorkItem : WorkItem
		{
			RegisterWorkItem(typeof(TWorkItem));
		}

		public void RegisterWorkItem(Type workItemType)
		{
			if (!typeof(WorkItem).IsAssignableFrom(workItemType))
				throw new ArgumentException(workItemType + " is no WorkItem.");
			if (!types.Contains(workItemType))
				types.Add(workItemType);
		}

		public ICollection<Type> GetRegisteredWorkItemsTypes<TWorkItem>() where TWorkItem : WorkItem
		{
			return types.FindAll(delegate(Type t) { return typeof(TWorkItem).IsAssignableFrom(t); });
		}
	}
}
