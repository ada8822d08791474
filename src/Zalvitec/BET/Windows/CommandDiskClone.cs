 /*
  * Builds a vixclone command that copies a source virtual disk to the destination described by an
  * IVddkTargetDevice, and checks its output. Under the Windows shell escaper, Build escapes the
  * source with a VDDK-specific escaper, but it escapes the destination parameter with the escaper
  * it was given. The EnvironmentVariables getter prepares the variables the tool runs with,
  * including a VIX_TMPDIR folder that it creates on first need and remembers in VixTmpDir.
  */
 using System.IO;
 using Zalvitec.BET.ESXHost;
 using Zalvitec.BET.TargetDevice;
 using Zalvitec.Common;
 using Zalvitec.Common.ErrorHandler;
 using Zalvitec.Common.ErrorHandler.BET;
 using Zalvitec.Common.Exceptions;
 using Zalvitec.Common.Exceptions.Shell;
 using Zalvitec.Common.FileSystem;
 using Zalvitec.Common.FileSystem.Unix;
 using Zalvitec.Common.FileSystem.Windows;
 using Zalvitec.Common.Utilities;
 using Zalvitec.Shell;
 using Zalvitec.Shell.Commands.Unix;

namespace Zalvitec.BET.Windows
{
    public class CommandDiskClone : ShellCommandBET
    {
        /// <summary>
        /// Build writes these numeric values after -A; UNKNOWN suppresses the option.
        /// </summary>
        public enum DiskAdapterTypes : int
        {
            IDE = 1,
            BUSLOGIC = 2,
            LSILOGIC = 3,
            UNKNOWN = 256,
        };

        /// <summary>
        /// Build writes these values after -D; UNKNOWN suppresses the option.
        /// </summary>
        public enum DiskTypes : int
        {
            MONOLITHIC_SPARSE = 1,
            MONOLITHIC_FLAT = 2,
            SPLIT_SPARSE = 3,
            SPLIT_FLAT = 4,
            VMFS_FLAT = 5,
            STREAM_OPTIMIZED = 6,
            VMFS_THIN = 7,
			VMFS_SPARSE=8,
            UNKNOWN = 256,
        };

        private const string EnvironmentVariableVixTmpdir = "VIX_TMPDIR";

        private IShellEscaper _escaper;
        public CommandDiskClone(string sourcePath, IVddkTargetDevice targetDevice)
        {
            TargetDevice = targetDevice;
            SourcePath = sourcePath;
            DiskAdapterType = DiskAdapterTypes.UNKNOWN;
        }

        public CommandDiskClone(string sourcePath, IVddkTargetDevice targetDevice, bool isThin)
            : this(sourcePath, targetDevice)
        {
            // When isThin is false, the disk type keeps its VMFS_FLAT default.
            if (isThin)
            {
                DiskType = DiskTypes.VMFS_THIN;
            }
        }

        public override string Build(IShellEscaper escaper)
        {
           // The is test also matches subclasses of WindowsShellCommandEscaper, including the VDDK
           // escaper itself.
           _escaper = escaper is WindowsShellCommandEscaper ? new WindowsShellVddkCommandEscaper() : escaper;

            string escapedPath = _escaper.Escape(SourcePath);

            System.Text.StringBuilder str = new System.Text.StringBuilder(base.Build(_escaper));
            // Example: the source C:\vm\a.vmdk, passed through the VDDK escaper, becomes
            // vix:l:C\:\\\vm\\\a.vmdk inside double quotes.
            str.AppendFormat("vixclone -b \"vix:l:{0}\"", escapedPath);

            // The destination uses the caller's escaper, not _escaper.
            str.AppendFormat(" -o {0}", escaper.Escape(TargetDevice.BuildCommandParameter()));

            if (DiskAdapterType != DiskAdapterTypes.UNKNOWN)
            {
                str.AppendFormat(" -A {0}", (int)DiskAdapterType);
            }

            // DiskType starts as VMFS_FLAT, so -D 5 is emitted unless a caller sets UNKNOWN or
            // another type.
            if (DiskType != DiskTypes.UNKNOWN)
            {
                str.AppendFormat(" -D {0}", (int)DiskType);
            }

            return str.ToString();
        }


        public override object Parse(string output)
        {
            if (ErrorHandlerBase.IsFatal(output))
            {
                throw new CommandException(output);
            }
            return output;
        }

        public override Zalvitec.Shell.ShellEnvironmentVariables EnvironmentVariables
        {
            get
            {
                // Device variables are merged only for the concrete VddkTargetDevice type, and the
                // merge happens on every read of this property.
                if (TargetDevice is VddkTargetDevice)
                {
                    base.EnvironmentVariables.AddRange(TargetDevice.GetEnvironmentVariables());
                }
                //  have to do this here because we construct the list in the constructor of CommandDiskClone, if we don't do it here 
                //  the directory never gets created (and the regular script will still work because the folder is reused)
                if (base.EnvironmentVariables != null)
                {
                    // When VIX_TMPDIR is already present, VixTmpDir is taken from TargetDevice
                    // rather than from the existing variable.
                    if (!base.EnvironmentVariables.ContainsKey(EnvironmentVariableVixTmpdir))
                    {
                        // The folder is created once per instance; later reads reuse the cached
                        // path.
                        if (string.IsNullOrEmpty(VixTmpDir))
                        {
                            VixTmpDir = CreateTempFolder();
                        }
                        base.EnvironmentVariables.Add(EnvironmentVariableVixTmpdir, StringFactory.CreateReadOnlySecureString(VixTmpDir));
                    }
                    else
                    {
                        VixTmpDir = TargetDevice.VixTmpDir;
                    }
                }
                return base.EnvironmentVariables;
            }
        }

        private static string CreateTempFolder()
        {
            // The name is a fixed prefix plus Path.GetRandomFileName under the current user's temp
            // path, and the directory is created on disk at once.
            string env_temp = Path.Combine(Path.GetTempPath(), "ixleVanPro." + Path.GetRandomFileName());
            Directory.CreateDirectory(env_temp);
            return env_temp;
        }

        public string VixTmpDir { get; private set; }

        public string SourcePath { get; set; }
        public IVddkTargetDevice TargetDevice { get; set; }

        public DiskAdapterTypes DiskAdapterType { get; set; }

        /// <summary>
        /// The field initializer makes VMFS_FLAT the default, unlike CommandDiskCreate, whose
        /// constructor sets UNKNOWN.
        /// </summary>
        private DiskTypes _diskType = DiskTypes.VMFS_FLAT;
        public DiskTypes DiskType
        {
            get { return _diskType; }
            set { _diskType = value; }
        }
    }
}
