namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum CBTStates
    {
        Unknown,
        Enabled,
        Disabled,
        Unsupported,
        Supported,
    }
}
