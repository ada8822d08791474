/*
 * Enumerates command kinds and holds internal string constants naming an executable, a service and
 * a configuration file.
 */
namespace Zalvitec.ixleVan.Service.Services
{
    public enum PhysicalCommandType
    {
        /// <summary>
        /// Only this member has an explicit value, so the members after it count up by one, and
        /// inserting or reordering members shifts their integer values.
        /// </summary>
        AddConnection = 0,
        InstallService,
        IsServiceInstalled,
        IsServiceStarted,
        UninstallService,
        GetServicePath,
        CanUninstall,
        OSVersion,
        IsOSSupported,
        OSDescription,
        SetPhysicalPort,
        StartPhysicalService,
        CanGetWMIConnection
    }

    internal static class PhysicalConstants
    {
        public const string PAInstallerFile = ".\\ixleVanPhysicalClient.exe";
        public const string PAServiceName = "Quest Physical Client Service";
        public const string PAServiceConfig = "serviceconfig.txt";
        public const string PAUninstallerDaemon = "Au_.exe";
    }
}
