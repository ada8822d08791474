namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common
{
    /// <summary>
    /// A page of the startup wizard: its settings enable or disable the wizard's Next button.
    /// </summary>
    public interface IWizardPageView
    {
        /// <summary>Disable the wizard's Next button.</summary>
        void InvalidSettings();

        /// <summary>Enable the wizard's Next button.</summary>
        void ValidSettings();
    }
}
