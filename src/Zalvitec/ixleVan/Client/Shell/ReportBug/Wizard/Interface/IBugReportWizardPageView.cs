namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.Interface
{
    /// <summary>
    /// Defines an interface used to instruct the Wizard to 
    /// to call SetValidPageBit() and ClearValidPageBit().
    /// </summary>
    public interface IBugReportWizardPageView
    {
        /// <summary>
        /// Tells the wizard this page's settings are invalid.
        /// </summary>
        void InvalidSettings();
        /// <summary>
        /// Tells the wizard this page's settings are valid.
        /// </summary>
        void ValidSettings();
    }
}
