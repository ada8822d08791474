using System.IO;
using System.Security;
using Zalvitec.Common.Utilities;
using Zalvitec.Common.FileSystem;
using Zalvitec.Shell;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.TargetDevice
{
    public abstract class TargetDeviceBase : ITargetDevice
    {
        public const string TARGET_DEVICE_PATH_DELIMITER = "'";

        public SecureString UserName {
            set;
            get;
        }

        public SecureString Password
        {
            set;
            get;
        }
 
        public abstract string BuildCommandParameter();

        public virtual string BuildPrefixedCommandParameters()
        {
            return string.Empty;
        }

        public abstract string TargetDevicePath();

        public virtual ShellEnvironmentVariables GetEnvironmentVariables()
        {
            return new ShellEnvironmentVariables();
        }

        public virtual string CreateTempFolder()
        {
            string tempFolderPath = Path.Combine(Path.GetTempPath(), "ixleVanPro." + Path.GetRandomFileName());
            Directory.CreateDirectory(tempFolderPath);

            return tempFolderPath;
        }
    }
}
