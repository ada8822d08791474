namespace Zalvitec.Common.Types
{
    public enum HostTypes
    {
        ESX, ESXi
    }
}
