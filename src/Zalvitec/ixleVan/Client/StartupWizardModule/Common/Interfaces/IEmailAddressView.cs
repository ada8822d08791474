namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces
{
    /// <summary>The startup wizard's page for the mail server and e-mail addresses.</summary>
    public interface IEmailAddressView : IWizardPageView
    {
    }
}
