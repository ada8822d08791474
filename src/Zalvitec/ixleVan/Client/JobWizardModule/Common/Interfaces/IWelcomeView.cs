namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces
{
    /// <summary>
    /// The job wizard's welcome page.
    /// </summary>
    public interface IWelcomeView
    {
    }
}
