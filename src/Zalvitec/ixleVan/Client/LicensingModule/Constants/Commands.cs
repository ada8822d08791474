/*
 * String keys that ModuleController passes to OptionsTreeGroup when it builds the licensing
 * options-tree nodes.
 */
namespace Zalvitec.ixleVan.Client.LicensingModule.Constants
{
    internal class Commands
    {
        public const string HostLicensing = "HostLicesning";
        public const string PhysicalLicensing = "PhysicalLicensing";
        public const string ProductLicensing = "ProductLicensing";
    }
}
