/*
 * Bit flags that choose which install details to gather, one bit per member from 1 to 0x100. All
 * is 0x7fffffff, so it covers every member.
 */
namespace Zalvitec.ixleVan.Facade.BugReport
{
    using System;

    [Flags]
    public enum IxleVanInstallGatheredInfo
    {
        None = 0,
        RangerVersion = 1,
        InstallDirectory = 2,
        DbLocation = 4,
        DbName = 8,
        DbAuthenticationMode = 0x10,
        LicenseInfo = 0x20,
        AssemblyInfo = 0x40,
        ConfigOptions = 0x80,
        VaConfiguration = 0x100,
        All = 0x7fffffff
    }
}
