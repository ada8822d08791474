namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum FlrType
    {
        Unknown,
        WindowsFlr,
        LinuxFlr,
        NvsdFlr,
        // names that other versions of the callers use for the same values
        Windows = WindowsFlr,
        Linux = LinuxFlr,
        NVSD = NvsdFlr,
        Nvsd = NvsdFlr
    }
}
