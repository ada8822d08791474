using System;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.Common.Utilities;
using Zalvitec.Shell;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.TargetDevice
{
    public class VddkTargetDeviceBase : TargetDeviceBase
    {
        protected const string VddkSpecificationPrefix = "vix:r:";
        private const string CommandParameterFormat = "{0}{1}:{2}::moref={3}::";

        // Environment Variables
        private const string EnvironmentVariablePassword = "VIX_PASSWORD";
        private const string EnvironmentVariableUsername = "VIX_USERNAME";
        private const string EnvironmentVariableVixTmpdir = "VIX_TMPDIR";
        private const string EnvironmentVariableVixTimeout = "VIX_TIMEOUT";
        private const string EnvironmentVariableLdLibraryPath = "LD_LIBRARY_PATH";
        private string port = "902";

        public VddkTargetDeviceBase(string address, string username, string password, string moRef)
        {
            Address = address;
            Password = StringFactory.CreateReadOnlySecureString(password);
            UserName = StringFactory.CreateReadOnlySecureString(username);
            MoRef = moRef;
            VixTimeoutInSeconds = -1;
            Context = ExecutionContext.Local;
        }

        public string Port {
            get { return port; }
            set { port = value; }
        }

        public string Address { get; private set; }

        public string MoRef { get; private set; }

        public ExecutionContext Context { get; set; }

        public string VixTmpDir { get; set; }

        public int VixTimeoutInSeconds { get; set; }

        public string VDDKLibDirectory
        {
            get
            {
                switch (Context)
                {
                    case ExecutionContext.Local:
                        return new IxlevanCygwinPackage().VddkPath;
                    case ExecutionContext.VeeamZip:
                        return new VzvaPackage().VddkPath;
                }
                return string.Empty;
            }
        }

        public string VDDKPluginDirectory
        {
            get
            {
                switch (Context)
                {
                    case ExecutionContext.Local:
                        return string.Format("{0}:{1}:{1}/plugins32", new IxlevanCygwinPackage().RemoteInstalledPath, VDDKLibDirectory);
                    case ExecutionContext.VeeamZip:
                        return string.Format("{0}:{1}:{1}/plugins32", new VzvaPackage().RemoteInstalledPath, VDDKLibDirectory);

                }

                return string.Empty;
            }
        }

        public override string BuildCommandParameter()
        {
            string commandParameter = string.Format(CommandParameterFormat, VddkSpecificationPrefix, Address, Port, MoRef);
            return commandParameter;
        }

        public override string TargetDevicePath()
        {
            throw new NotSupportedException();
        }

        public override ShellEnvironmentVariables GetEnvironmentVariables()
        {
            if (VixTimeoutInSeconds < 0)
            {
                VixTimeoutInSeconds = 3600;
            }

            var env = new ShellEnvironmentVariables
                          {
                              {EnvironmentVariableUsername, UserName},
                              {EnvironmentVariablePassword, Password},
                              {"VIX_LIBDIR", StringFactory.CreateReadOnlySecureString(VDDKLibDirectory)},
                              {
                                  EnvironmentVariableVixTmpdir,
                                  StringFactory.CreateReadOnlySecureString(VixTmpDir ?? CreateTempFolder())
                              },
                              {
                                  EnvironmentVariableVixTimeout,
                                  StringFactory.CreateReadOnlySecureString(VixTimeoutInSeconds.ToString())
                              },
                              {EnvironmentVariableLdLibraryPath, StringFactory.CreateReadOnlySecureString(VDDKPluginDirectory)}
                          };

            return env;
        }

    }
}
