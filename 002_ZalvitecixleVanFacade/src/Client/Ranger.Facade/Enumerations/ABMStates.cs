namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum ABMStates
    {
        Unknown,
        Enabled,
        Disabled,
        Unsupported,
    }
}
