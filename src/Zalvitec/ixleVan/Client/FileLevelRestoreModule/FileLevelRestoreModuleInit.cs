/*
 * On Load, registers WindowsFLRService as the IWindowsFLRProvider service on the root work item,
 * then adds a child work item driven by ModuleController under the file level restore module name.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Services;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule
{
	public class FileLevelRestoreModuleInit : ModuleInit    
	{
		private readonly WorkItem _rootWorkItem;
		[InjectionConstructor]
		public FileLevelRestoreModuleInit([ServiceDependency] WorkItem rootWorkItem)
		{
			_rootWorkItem = rootWorkItem;
		}

		public override void Load()
		{
			base.Load();
			// The service goes on the root work item so that work items below it can resolve
			// IWindowsFLRProvider.
			_rootWorkItem.Services.AddNew<WindowsFLRService, IWindowsFLRProvider>();
			_rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>(ModuleNames.FILELEVELRESTORE_MODULE);
		}
	}
}
