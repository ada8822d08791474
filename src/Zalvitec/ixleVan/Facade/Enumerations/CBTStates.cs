namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum CBTStates
    {
        Unknown,
        Enabled,
        Disabled,
        Unsupported,
        Supported,
        // names that other versions of the callers use for the same values
        NotSupported = Unsupported,
        NotSupportedForVM = Unsupported,
        EnableCBT = Enabled,
        DisableCBT = Disabled,
        Enable = Enabled,
        Disable = Disabled,
        enabled = Enabled,
        Disbaled = Disabled
    }
}
