/*
 * Run creates the FLR work item and then the manifest select work item as children under their
 * constant names, starting each one as soon as it is added.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Constants;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.WorkItems;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule
{
	public  class ModuleController : WorkItemController
	{
		[ServiceDependency]
		public ILinuxFLRProvider LinuxFLRService { get; set; }

		public override void Run()
		{
			// start the workitems that shadow the file level restore
			WorkItem.WorkItems.AddNew<FLRWorkItem>(WorkItemNames.FLR_WORK_ITEM).Run();
			WorkItem.WorkItems.AddNew<ManifestSelectWorkItem>(WorkItemNames.MANIFEST_SELECT_WORK_ITEM).Run();
		}
	}
}
