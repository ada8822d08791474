/*
 * Lets a presenter read the network settings entered in an IP configuration view: two flags for
 * DHCP and static DNS, then address, mask, gateway, DNS servers, search and domain as raw strings.
 */
namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces
{
    internal interface IIPConfigView
    {
        bool GetUseDHCP();
        bool GetUseStaticDNS();
        
        string GetIPAddress();
        string GetSubnetMask();
        string GetGateway();
        string GetPrimaryDNS();
        string GetSecondaryDNS();
        string GetSearch();
        string GetDomain();
    }
}
