namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum FlrType
    {
        Unknown,
        WindowsFlr,
        LinuxFlr,
        NvsdFlr
    }
}
