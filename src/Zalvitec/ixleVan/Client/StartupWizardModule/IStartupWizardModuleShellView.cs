namespace Zalvitec.ixleVan.Client.StartupWizardModule
{
    /// <summary>The startup wizard's window.</summary>
    public interface IStartupWizardModuleShellView
    {
        string WizardTitle { set; }
    }
}
