using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.ReportWizardModule
{
    /// <summary>
    /// Report Wizard Host Form declared as the workspace wizard workspace
    /// where the Report Wizard Views will show up
    /// </summary>
    internal interface IReportWizardModuleShellView
    {
        /// <summary>
        /// Write-only; views set the wizard title but cannot read it back.
        /// </summary>
        string WizardTitle { set; }
    }
}
