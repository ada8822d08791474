/*
 * Exposes one UI extension site name as a static readonly string, shared by every caller.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Constants
{
    public class LocalUIExtensionSiteNames
    {
        public LocalUIExtensionSiteNames()
        {
        }

        public static readonly string JOB_WIZARD_CONNECTION_BUTTON_PANEL = "JobWizardConnectionButtonPanel";
    }
}
