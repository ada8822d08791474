// Stands in for the Composite UI Application Block (CAB): the application classes that make the root work item,
// add the standard services, create the shell form, load the modules and run the Windows Forms message loop.
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.CompositeUI
{
	/// <summary>Runs an application whose root work item is a TWorkItem.</summary>
	public abstract class CabApplication<TWorkItem> where TWorkItem : WorkItem, new()
	{
		private TWorkItem rootWorkItem;

		public TWorkItem RootWorkItem
		{
			get { return rootWorkItem; }
		}

		/// <summary>Makes the root work item and its services, lets the subclass finish it (the shell), loads the modules
		/// (listed by the IModuleEnumerator service), runs the root work item and starts the application.</summary>
		public void Run()
		{
			rootWorkItem = new TWorkItem();
			AddRequiredServices();
			AddServices();
			rootWorkItem.InitializeRootWorkItem();
			OnRootWorkItemInitialized();
			LoadModules();
			rootWorkItem.Run();
			Start();
		}

		private void AddRequiredServices()
		{
			rootWorkItem.Services.Add<IWorkItemTypeCatalogService>(new WorkItemTypeCatalogService());
			rootWorkItem.Services.Add<IModuleLoaderService>(new ModuleLoaderService());
			UIElementAdapterFactoryCatalog catalog = new UIElementAdapterFactoryCatalog();
			catalog.RegisterFactory(new WinForms.ToolStripUIAdapterFactory());
			rootWorkItem.Services.Add<IUIElementAdapterFactoryCatalog>(catalog);
		}

		/// <summary>Adds the application's services (e.g. the IModuleEnumerator listing its modules).</summary>
		protected virtual void AddServices()
		{
		}

		protected virtual void OnRootWorkItemInitialized()
		{
		}

		private void LoadModules()
		{
			IModuleEnumerator enumerator = rootWorkItem.Services.Get<IModuleEnumerator>();
			if (enumerator == null)
				return;
			rootWorkItem.Services.Get<IModuleLoaderService>(true).Load(rootWorkItem, enumerator.EnumerateModules());
		}

		protected abstract void Start();
	}

	/// <summary>An application with a shell (created in the root work item, so it is injected) before the modules load.</summary>
	public abstract class CabShellApplication<TWorkItem, TShell> : CabApplication<TWorkItem> where TWorkItem : WorkItem, new()
	{
		private TShell shell;

		public TShell Shell
		{
			get { return shell; }
		}

		protected override void OnRootWorkItemInitialized()
		{
			BeforeShellCreated();
			shell = RootWorkItem.Items.AddNew<TShell>();
			AfterShellCreated();
		}

		protected virtual void BeforeShellCreated()
		{
		}

		protected virtual void AfterShellCreated()
		{
		}
	}
}

namespace Microsoft.Practices.CompositeUI.WinForms
{
	public abstract class WindowsFormsApplication<TWorkItem, TShell> : CabShellApplication<TWorkItem, TShell>
		where TWorkItem : WorkItem, new()
	{
		protected override void BeforeShellCreated()
		{
			Application.EnableVisualStyles();
			if (System.Threading.SynchronizationContext.Current == null)
				System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			base.BeforeShellCreated();
		}
	}

	/// <summary>An application whose shell is a Form: Start runs the message loop on it.</summary>
	public class FormShellApplication<TWorkItem, TShell> : WindowsFormsApplication<TWorkItem, TShell>
		where TWorkItem : WorkItem, new()
		where TShell : Form
	{
		protected override void Start()
		{
			Application.Run(Shell);
		}
	}
}
