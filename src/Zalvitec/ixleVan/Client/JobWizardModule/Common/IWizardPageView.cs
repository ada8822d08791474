namespace Zalvitec.ixleVan.Client.JobWizardModule.Common
{
    /// <summary>
    /// A page of the job wizard: its settings enable or disable the wizard's Next button.
    /// </summary>
    public interface IWizardPageView
    {
        /// <summary>Disable the wizard's Next button.</summary>
        void InvalidSettings();

        /// <summary>Enable the wizard's Next button.</summary>
        void ValidSettings();
    }
}
