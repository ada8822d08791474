/*
 * Builds a filter file on the host by running an active block tracking shell command against the
 * target device. FilterGenerator.Generate drives it by calling ShouldPerfom and then
 * GenerateFilterFile. The constructor scales the block size by 1024, and the BitType set on the
 * generator is copied onto the command.
 */
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.Types;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware.FilterFile
{
    public class ABMFilterGenerator : FilterGenerator
    {
        private const string FilterExtensionConstant = "-abbt";
        private const string ReadableName = "active map";

        /// <summary>
        /// Passed unchanged as the scan list argument of the shell command.
        /// </summary>
        private const string ABM_SCAN_LIST = "mbr:ntfs";

        private readonly ITargetDevice _targetDevice;

        protected override string FilterExtension
        {
            get { return FilterExtensionConstant; }
        }

        protected override string ReadableFilterName
        {
            get { return ReadableName; }
        }

        /// <summary>
        /// The base stores blockSize * 1024, so a blockSize of 64 gives BlockSize 65536, which
        /// GenerateFilterFile hands to the command as is.
        /// </summary>
        public ABMFilterGenerator(FilterManager manager, ITargetDevice targetDevice, VirtualMachineDisk disk, int blockSize, BitTypes bitType)
            : base(manager, disk, blockSize * 1024, bitType)
        {
            _targetDevice = targetDevice;
        }

        protected override bool ShouldPerfom()
        {
            if (_targetDevice is VddkTargetDevice)
            {
                return true;
            }
            // For any other target device, a stub name matching SnapshotRegex, such as one ending
            // in -000001.vmdk, skips this filter and logs why.
            var performSnaphotAbm = !SnapshotRegex.IsMatch(Disk.StubFileName);
            if (!performSnaphotAbm)
            {
                Log.WriteMessage("Skipping {0} because the virtual machine has a snapshot and an advanced transport isn't being used.", ReadableFilterName);
            }
            return performSnaphotAbm;
        }

        protected override FilterFileData GenerateFilterFile(string filterFileName)
        {
            var abmCmd = new ShellCommandActiveBlockTracking(_targetDevice, filterFileName, BlockSize, ABM_SCAN_LIST) {BitType = BitType};

            FilterMan.ShellManager.Execute(abmCmd);

            return new FilterFileData(filterFileName, ReadableFilterName);
        }
    }
}
