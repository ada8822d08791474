/*
 * Builds the active-map filter file for one virtual machine disk by running a block-tracking shell
 * command against the target device. Disks whose stub file name looks like a snapshot are skipped
 * and the skip is logged; the base FilterGenerator names the output, registers it for cleanup and
 * turns failures into an empty result.
 */
using System.Text.RegularExpressions;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.Types;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain.Engine.FilterFile
{
    public class ABMFilterGenerator : FilterGenerator
    {
        #region Nested Classes

        #endregion

        #region Constants

        private readonly ITargetDevice _targetDevice;

        private const string FilterExtensionConstant = "-abbt";
        private const string ReadableName = "active map";
        private const string ABM_SCAN_LIST = "mbr:ntfs";


        #endregion

        #region Public Operations

        /// <summary>
        /// A snapshot disk, such as one whose stub file is named disk-000001.vmdk, yields false and
        /// a skip message naming the active map and the given target path.
        /// </summary>
        public static bool ShouldPerform(FilterManager manager, VirtualMachineDisk disk,  IUserLogger log, string targetDevicePath)
        {
            bool result = !IsSnapshotDisk(disk);
            if(!result)
            {
                log.WriteMessage(ixleVanCommonStrings.Skipping0of1because, new object[] { ReadableName, targetDevicePath });
            }
            return  result;
        }

        /// <summary>
        /// The block size argument is multiplied by 1024 before it reaches the base class, so 64 is
        /// stored as 65536 and that larger value goes to the shell command.
        /// </summary>
        public ABMFilterGenerator(FilterManager manager, ITargetDevice targetDevice, VirtualMachineDisk disk, int blockSize, BitTypes bitType)
            : base(manager, disk, blockSize * 1024, bitType)
        {
            _targetDevice = targetDevice;
        }

        #endregion

        #region Protected Operations

        protected override string FILTER_EXTENSION
        {
            get
            {
                return FilterExtensionConstant;
            }
        }

        protected override string ReadableFilterName
        {
            get
            {
                return ReadableName;
            }
        }

        protected override bool ShouldPerfom()
        {
            // Reuses the static check with an empty target path, so a skip logged from here names
            // no device.
            return ShouldPerform(FilterMan, Disk, Log, string.Empty);
        }

        protected override FilterFileData GenerateFilterFile(string filterFileName)
        {
            // Any exception from Execute propagates to the base Generate, which logs the failure
            // and returns an empty result.
            Zalvitec.Shell.Commands.Unix.ShellCommand command = new ShellCommandActiveBlockTracking(_targetDevice, filterFileName, BlockSize, ABM_SCAN_LIST) { BitType = BitType };
            FilterMan.ShellManager.Execute(command);

            return new FilterFileData(filterFileName, ReadableFilterName);
        }

        #endregion

        #region Private Operations

        private static bool IsSnapshotDisk(VirtualMachineDisk disk)
        {
            return SnapshotRegex.IsMatch(disk.StubFileName);
        }
        #endregion

        #region Private Members

        private static readonly Regex SnapshotRegex = new Regex(@"-\d{6}\.vmdk");

        #endregion
    }
}
