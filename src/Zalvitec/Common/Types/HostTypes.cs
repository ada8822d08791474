/*
 * Host kinds in which several names alias 0 or 1, followed by Standalone at 2 and Virtual at 3.
 */
namespace Zalvitec.Common.Types
{
    public enum HostTypes
    {
        ESX, ESXi,
        ESXServer = ESX,
        EmbeddedHost = ESXi,
        ESXEMBEDDED = ESXi,
        Host = ESX,
        Standalone = 2,
        Virtual = 3
    }
}
