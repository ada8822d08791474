namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants
{
    /// <summary>
    /// Being const, the value is compiled into calling code, so callers need rebuilding after a
    /// change.
    /// </summary>
    public class CommandNames
    {
        public const string OPEN_REPORT_WIZARD = "local://OpenReportWizard";
    }
}
