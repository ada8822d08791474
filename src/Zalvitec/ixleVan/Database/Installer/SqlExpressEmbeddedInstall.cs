/*
 * Installs a SQL Server Express instance by running its setup executable unattended, then enables
 * TCP addresses for the new instance. A caller sets the public properties and then calls
 * InstallExpress. InstallExpress builds the setup arguments from those properties through
 * BuildCommandLine, waits for setup to exit and, on exit code 0, enables the instance's TCP IP
 * addresses through SMO WMI. The constructor defaults give an empty instance name, SQL security
 * mode, autostarted services and disabled network protocols. The static helpers read the registry
 * independently of any instance: whether a connection value is stored, whether this is a Vista
 * install without a service pack whose host name is missing or has a lowercase letter, and whether
 * a named SQL Server subkey exists.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.IO;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;

namespace Zalvitec.ixleVan.Database.Installer
{
    internal class SqlExpressEmbeddedInstall
    {
        #region "Variable"

        /// <summary>
        /// Fixed setup values that BuildCommandLine always emits; AddLocalAll is written as
        /// ADDLOCAL="All".
        /// </summary>
        private const string AddLocalAll = "All";
        private const string Action = "Install";
        private const string Feature = "SQLEngine";

        #endregion

        #region "Constructor / Destructor"

        public SqlExpressEmbeddedInstall()
        {
            // set defaults
            this.SqlInstallSharedDirectory = "";
            // Setup is expected as sqlexpr.exe in the TEMP directory; if TEMP is unset, the
            // concatenation yields just "\sqlexpr.exe".
            this.SetupFileLocation = Environment.GetEnvironmentVariable("TEMP") + "\\sqlexpr.exe";
            // An empty string means the matching setup argument is left out, because the append
            // helpers skip null, empty and whitespace-only values. SilentInstall is not set here
            // and stays false, which gives the /qb switch.
            this.InstanceName = "";
            this.SqlDataDirectory = "";
            this.AutostartSqlService = true;
            this.AutostartSqlBrowserService = true;
            this.SqlBrowserAccountName = "";
            this.SqlBrowserPassword = "";
            this.SqlServiceAccountName = "";
            this.UseSqlSecurityMode = true;
            this.SqlServicePassword = "";
            this.SysadminPassword = "";
            this.Collation = "";
            this.DisableNetworkProtocols = true;
            this.ReportErrors = true;
            this.SqlInstallDirectory = "";
            
        }

        #endregion

        #region " Public Properties "

        public String InstanceName
        {
            get;
            set;
        }

        public String SetupFileLocation
        {
            get;
            set;
        }

        public string SqlInstallSharedDirectory
        {
            get;
            set;
        }

        public String SqlDataDirectory
        {
            get;
            set;
        }

        public bool AutostartSqlBrowserService
        {
            get;
            set;
        }

        public String SqlBrowserAccountName
        {
            get;
            set;
        }

        public String SqlBrowserPassword
        {
            get;
            set;
        }

        public bool AutostartSqlService
        {
            get;
            set;
        }

        public String SqlServiceAccountName
        {
            get;
            set;
        }

        public String SqlServicePassword
        {
            get;
            set;
        }

        public bool UseSqlSecurityMode
        {
            get;
            set;
        }

        public String SysadminPassword
        {
            // The password can be set from outside but is read only by BuildCommandLine, which
            // passes it as SAPWD.
            private get;
            set;
        }

        public String Collation
        {
            get;
            set;
        }

        public bool DisableNetworkProtocols
        {
            get;
            set;
        }

        public bool ReportErrors
        {
            get;
            set;
        }

        public String SqlInstallDirectory
        {
            get;
            set;
        }

        public bool SilentInstall
        {
            get;
            set;
        }

        #endregion " Public Properties "

        #region " Public Functions "

        /// <summary>
        /// Returns true when the VZDATABASE value exists under the company key. GetValue hands back
        /// the very defaultValue array when the value is missing, so the reference comparison
        /// detects absence; a present value, even one equal in content, is a different array. A
        /// missing key or any exception gives false. Such exceptions include a non-binary value
        /// failing the byte[] cast, or lacking write access, since the key is opened writable.
        /// </summary>
        internal static bool IsConnectStringInstalled()
        {
            byte[] currentValue;
            byte[] tmp;
            try
            {
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Zalvitec, Inc.\\Zalvitec Server", true))
                {
                    if (registryKey == null)
                    {
                        return false;
                    }

                    byte[] defaultValue = new byte[1];
                    currentValue = defaultValue;
                    tmp = (byte[]) registryKey.GetValue("VZDATABASE", defaultValue);
                    if (currentValue == tmp)
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only for Windows Vista with an empty CSDVersion, meaning no service pack,
        /// where the TCP/IP HostName is missing, empty or contains a lowercase letter. For example,
        /// the host "Build-pc" gives true and "BUILD-PC" gives false. Any other product name, or a
        /// present CSDVersion, gives false.
        /// </summary>
        internal static bool CheckOSandMachineName()
        {
            var hostName = String.Empty;
            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion\\", false))
            {
                if (registryKey == null)
                {
                    return false; // no Windows NT version (not Windows): not the Vista RC1 case
                }

                // first check the Operation System
                // parse the value for Vista
                if (!((string) registryKey.GetValue("ProductName")).StartsWith("Windows Vista"))
                {
                    return false;
                }

                // check to see if it is installed with "RC1" or below
                if (String.IsNullOrEmpty((string) registryKey.GetValue("CSDVersion")))
                {
                    using (RegistryKey keyTcpip = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters\\"))
                    {
                        if (keyTcpip == null)
                        {
                            return true;
                        }

                        if (!String.IsNullOrEmpty((string) keyTcpip.GetValue("HostName")))
                        {
                            hostName = (string) keyTcpip.GetValue("HostName");
                        }
                    }

                    if (String.IsNullOrEmpty(hostName))
                    {
                        return true;
                    }

                    // check the machine name to see
                    return hostName.Any(c => (char.IsLetter(c) && char.IsLower(c)));
                }
                return false;
            }
        }

        internal static bool IsExpressInstalled(string instanceName)
        {
            using (RegistryKey vKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Microsoft SQL Server\\", false))
            {
                if (vKey == null)
                {
                    return false;
                }

                // Each subkey name under the SQL Server key is compared with instanceName by
                // case-sensitive ordinal equality, so "sqlexpress" does not match "SQLEXPRESS".
                String[] valueNames = vKey.GetSubKeyNames();
                if (valueNames.Length == 0)
                {
                    return false;
                }

                return valueNames.Any(name => instanceName == name);
            }
        }

        /// <summary>
        /// Throws FileNotFoundException before starting anything if setup is missing. The process
        /// runs without the shell and blocks until setup exits. EnableIpAddressesForInstance runs
        /// only when the exit code is 0, because of the short-circuit. If it fails, the result is
        /// false even though setup succeeded.
        /// </summary>
        public bool InstallExpress()
        {
            if (!File.Exists(SetupFileLocation)) {
                throw new FileNotFoundException("Cannot find the file: " + SetupFileLocation);
            }

            var procStartInfo = new ProcessStartInfo(SetupFileLocation)
                {
                    Arguments = BuildCommandLine(),
                    UseShellExecute = false
                };
            var process = new Process { StartInfo = procStartInfo};
            process.Start();
            process.WaitForExit();
            return process.ExitCode == 0 && EnableIpAddressesForInstance();
        }

        #endregion " Public Functions "

        #region " Private Functions "

        /// <summary>
        /// Concatenates the switches in a fixed order, each after the first with a leading space.
        /// With the constructor defaults it yields: /qb ACTION="Install" FEATURES="SQLEngine"
        /// SECURITYMODE=SQL SQLAUTOSTART=1 SQLBROWSERAUTOSTART=1 DISABLENETWORKPROTOCOLS=1
        /// ERRORREPORTING=1 ADDLOCAL="All". Every optional string property left empty is omitted.
        /// </summary>
        private string BuildCommandLine()
        {
            var strCommandLine = new StringBuilder();

            // SILENT
            strCommandLine.Append((this.SilentInstall) ? "/qn" : "/qb");

            // ACTION
            AppendIfNotEmpty(strCommandLine, " ACTION=", Action);

            // FEATURES
            AppendIfNotEmpty(strCommandLine, " FEATURES=", Feature);

            // SQLACCOUNT / SQLPASSWORD
            AppendIfNotEmpty(strCommandLine, " SQLACCOUNT=", this.SqlServiceAccountName);
            AppendIfNotEmpty(strCommandLine, " SQLPASSWORD=", this.SqlServicePassword);

            // SECURITYMODE
            strCommandLine.Append((this.UseSqlSecurityMode) ? " SECURITYMODE=SQL" : String.Empty);

            // SQLADMINACCOUNT / SQLADMINPASSWORD
            AppendIfNotEmpty(strCommandLine, " SAPWD=", this.SysadminPassword);

            // SQLAUTOSTART
            strCommandLine.Append((this.AutostartSqlService) ? " SQLAUTOSTART=1" : " SQLAUTOSTART=0");

            // SQLBROWSERAUTOSTART
            strCommandLine.Append((this.AutostartSqlBrowserService) ? " SQLBROWSERAUTOSTART=1" : " SQLBROWSERAUTOSTART=0");


            // SQLBROWSERACCOUNT / SQLBROWSERPASSWORD
            AppendIfNotEmpty(strCommandLine, " SQLBROWSERACCOUNT=", this.SqlBrowserAccountName);
            AppendIfNotEmpty(strCommandLine, " SQLBROWSERPASSWORD=", this.SqlBrowserPassword);

            // SQLCOLLATION
            AppendIfNotEmpty(strCommandLine, " SQLCOLLATION=", this.Collation);

            // DISABLENETWORKPROTOCOLS
            strCommandLine.Append((this.DisableNetworkProtocols) ? " DISABLENETWORKPROTOCOLS=1" : " DISABLENETWORKPROTOCOLS=0");

            // ERRORREPORTING
            strCommandLine.Append((this.ReportErrors) ? " ERRORREPORTING=1" : " ERRORREPORTING=0");

            // INSTANCENAME
            AppendIfNotEmpty(strCommandLine, " INSTANCENAME=", this.InstanceName);

            // INSTALLSQLDIR
            AppendWithQuotesIfNotEmpty(strCommandLine, " INSTALLSQLDIR=", this.SqlInstallDirectory);

            // SQLDATADIR
            AppendWithQuotesIfNotEmpty(strCommandLine, " INSTALLSQLDATADIR=", this.SqlDataDirectory);

            // INSTALLSQLSHAREDDIR (VISTA ONLY)
            AppendWithQuotesIfNotEmpty(strCommandLine, " INSTALLSQLSHAREDDIR=", this.SqlInstallSharedDirectory);

            // ADDLOCAL
            AppendWithQuotesIfNotEmpty(strCommandLine, " ADDLOCAL=", AddLocalAll);

            return strCommandLine.ToString();
        }

        /// <summary>
        /// Both append helpers write the key followed by the value in double quotes, and skip null,
        /// empty or whitespace-only values. The value itself is appended untrimmed.
        /// </summary>
        private static void AppendIfNotEmpty(StringBuilder strCommandLine, string actionKey, String actionValue)
        {
            if (!String.IsNullOrEmpty(actionValue) && !String.IsNullOrEmpty(actionValue.Trim()))
            {
                strCommandLine.Append(actionKey).Append("\"").Append(actionValue).Append("\"");
            }
        }

        private static void AppendWithQuotesIfNotEmpty(StringBuilder strCommandLine, string actionKey, String actionValue)
        {
            if (!String.IsNullOrEmpty(actionValue) && !String.IsNullOrEmpty(actionValue.Trim()))
            {
                strCommandLine.Append(actionKey).Append("\"").Append(actionValue).Append("\"");
            }
        }

        /// <summary>
        /// Connects to the local machine's SQL WMI provider and finds the instance by InstanceName,
        /// then its Tcp protocol. It marks every IP address that has an Enabled property as
        /// enabled, then commits all changes with one Alter call. Any exception yields false rather
        /// than propagating.
        /// </summary>
        private bool EnableIpAddressesForInstance()
        {
            try {
                var mc = new Microsoft.SqlServer.Management.Smo.Wmi.ManagedComputer("127.0.0.1");
                Microsoft.SqlServer.Management.Smo.Wmi.ServerInstance instance = mc.ServerInstances[this.InstanceName];
                Microsoft.SqlServer.Management.Smo.Wmi.ServerProtocol protocol = instance.ServerProtocols["Tcp"];

                foreach (Microsoft.SqlServer.Management.Smo.Wmi.ServerIPAddress ipa in protocol.IPAddresses) {
                    if (ipa.IPAddressProperties.Contains("Enabled")) {
                        ipa.IPAddressProperties["Enabled"].Value = true;
                    }
                }

                protocol.Alter();
            } catch {
                return false;
            }
            return true;
        }
        #endregion
    }
}
