namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces
{
    /// <summary>
    /// The report's header and footer (styling) page.
    /// </summary>
    interface IHeaderFooter : IWizardPageView
    {
    }
}
