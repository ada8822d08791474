 /*
  * Builds a vixcreate command that makes a new virtual disk of a given size at TargetPath, and
  * fails Parse on fatal output. Build mirrors CommandDiskClone: the target path goes through the
  * VDDK escaper under the Windows shell, -A and -D appear only for known values, and the capacity
  * is always appended. Reading EnvironmentVariables adds a VIX_TMPDIR folder, created once per
  * instance, when none is set.
  */
 using System.IO;
 using Zalvitec.BET.ESXHost;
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
    public class CommandDiskCreate : ShellCommandBET
    {
        public enum DiskAdapterTypes : int
        {
            IDE = 1,
            BUSLOGIC = 2,
            LSILOGIC = 3,
            UNKNOWN = 256,
        };

        public enum DiskTypes : int
        {
            MONOLITHIC_SPARSE = 1,
			MONOLITHIC_FLAT = 2,
			SPLIT_SPARSE = 3,
			SPLIT_FLAT = 4,
			VMFS_FLAT = 5,
			STREAM_OPTIMIZED = 6,
			VMFS_THIN = 7,
			VMFS_SPARSE = 8,
            UNKNOWN = 256,
        };

        private const string EnvironmentVariableVixTmpdir = "VIX_TMPDIR";
        private IShellEscaper _escaper;

        /// <summary>
        /// Adapter type and disk type both start as UNKNOWN, so a bare instance emits only the path
        /// and the capacity.
        /// </summary>
        public CommandDiskCreate(string targetPath, long capacityInSectors)
        {
            TargetPath = targetPath;
            CapacityInSectors = capacityInSectors;
            DiskAdapterType = DiskAdapterTypes.UNKNOWN;
            DiskType = DiskTypes.UNKNOWN;
        }

        public override string Build(IShellEscaper escaper)
        {
            // Same escaper substitution as in CommandDiskClone; other escapers are used as given.
            _escaper = escaper is WindowsShellCommandEscaper ? new WindowsShellVddkCommandEscaper() : escaper;
            string escapedPath = _escaper.Escape(TargetPath);

            System.Text.StringBuilder str = new System.Text.StringBuilder(base.Build(_escaper));
            str.AppendFormat("vixcreate -o \"vix:l:{0}\"", escapedPath);

            if (DiskAdapterType != DiskAdapterTypes.UNKNOWN)
            {
                str.AppendFormat(" -A {0}", (int)DiskAdapterType);
            }

            if (DiskType != DiskTypes.UNKNOWN)
            {
                str.AppendFormat(" -D {0}", (int)DiskType);
            }

            // The capacity is in sectors and written as a plain number, e.g. 2097152 gives " -C
            // 2097152"; no range check is made here.
            str.AppendFormat(" -C {0}", CapacityInSectors);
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
                if (base.EnvironmentVariables != null)
                {
                    // An existing VIX_TMPDIR entry is left untouched, and VixTmpDir keeps whatever
                    // value it had.
                    if (!base.EnvironmentVariables.ContainsKey(EnvironmentVariableVixTmpdir))
                    {
                        if (string.IsNullOrEmpty(VixTmpDir))
                        {
                            // The directory is created on disk the first time the property is read
                            // without a VIX_TMPDIR entry.
                            VixTmpDir = CreateTempFolder();
                        }
                        base.EnvironmentVariables.Add(EnvironmentVariableVixTmpdir, StringFactory.CreateReadOnlySecureString(VixTmpDir));
                    }
                }

                return base.EnvironmentVariables;
            }
        }

        public string VixTmpDir { get; private set; }

        public string TargetPath { get; set; }
        public long CapacityInSectors { get; set; }

        public DiskAdapterTypes DiskAdapterType { get; set; }

        public DiskTypes DiskType { get; set; }

        /// <summary>
        /// Makes and returns a folder under the user's temp path, named with a fixed prefix and a
        /// random suffix.
        /// </summary>
        private static string CreateTempFolder()
        {
            string env_temp = Path.Combine(Path.GetTempPath(), "ixleVanPro." + Path.GetRandomFileName());
            Directory.CreateDirectory(env_temp);
            return env_temp;
        }
    }
}
