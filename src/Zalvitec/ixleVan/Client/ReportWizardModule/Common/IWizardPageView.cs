namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common
{
    /// <summary>
    /// Page Wizard View interface
    /// </summary>
    public interface IWizardPageView
    {
        /// <summary>
        /// Disable Wizard's next button
        /// </summary>
        void InvalidSettings();

        /// <summary>
        /// Enable Wizard's next button
        /// </summary>
        void ValidSettings();
    }
}
