/*
 * Lists the size units for data storage; each is tagged with a resource key pair that supplies its
 * readable display name.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Enumeration
{
    public enum DataStorageTypes
    {
        [ReadableDescription("VADMegabyteFriendlyName", "VADMegabyteFriendlyName")]
        MB,
        [ReadableDescription("VADGigabyteFriendlyName", "VADGigabyteFriendlyName")]
        GB
    }
}
