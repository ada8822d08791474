/*
 * Tells the startup wizard whether to show its welcome screen.
 */
namespace Zalvitec.ixleVan.Client.Common.ServiceInterfaces
{
    public interface IStartupWizardInitializationService
    {
        bool ShowWelcomeScreen { get; set; }
    }
}
