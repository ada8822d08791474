/*
 * Registers the repository module with the Composite UI shell: the root work item is injected, and
 * Load adds a ModuleController-driven child work item under the REPOSITORY_MODULE name.
 */
using System.Windows.Forms;


using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.ObjectBuilder;

using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.RepositoryModule
{
	public class RepositoryModuleInit : ModuleInit
	{
		private readonly WorkItem _rootWorkItem;

		[InjectionConstructor]
		public RepositoryModuleInit([ServiceDependency] WorkItem rootWorkItem)
		{
			_rootWorkItem = rootWorkItem;

		}

		public override void Load()
		{
			base.Load();

			_rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>(ModuleNames.REPOSITORY_MODULE);
		}
	}
}
