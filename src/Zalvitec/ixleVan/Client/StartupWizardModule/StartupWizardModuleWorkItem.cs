using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common;
using Zalvitec.ixleVan.Client.StartupWizardModule.Services;

namespace Zalvitec.ixleVan.Client.StartupWizardModule
{
    /// <summary>
    /// The startup wizard's work item: its window (StartupWizardModuleShellView, whose wizard workspace shows the
    /// pages) and the pages (StartupCommonWorkItem). The window depends on the wizard's initialization service, which
    /// the work item holds.
    /// </summary>
    internal class StartupWizardModuleWorkItem : StartupCommonWorkItem
    {
        protected override void OnRunStarted()
        {
            Services.AddNew<StartupWizardInitializationService, IStartupWizardInitializationService>();
            Items.AddNew<StartupWizardModuleShellView>(WorkspaceNames.StartupWizardModuleWorkSpace);
            base.OnRunStarted();
        }
    }
}
