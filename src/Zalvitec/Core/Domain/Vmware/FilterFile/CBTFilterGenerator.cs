/*
 * Produces a changed-block filter by asking the virtualization service for the disk's changed
 * blocks since a given change ID and writing the returned bitmap to the filter file. Under
 * FilterGenerator.Generate it first checks ShouldPerfom, then GenerateFilterFile calls
 * DoChangeBlockTracking and writes the bytes through the FilterManager's file manager. A null or
 * zero-length answer yields an empty FilterFileData, which registers nothing for cleanup and lets
 * the AND step pass the other filter through. Query errors are logged and rethrown for the base
 * class to handle.
 */
using System;
using Zalvitec.BET.ESXHost;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Types;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService;

namespace Zalvitec.Core.Domain.Vmware.FilterFile
{
    public class CBTFilterGenerator : FilterGenerator
    {
        private const string FilterExtensionConstant = "-abfg";
        private readonly ApiConnection _vmConn;
        private readonly string _vmORI;
        private readonly string _snapORI;
        private readonly bool _usingConsoleTransport;
        private readonly string _changeId;

        protected string ChangeId
        {
            get { return _changeId; }
        }

        protected ApiConnection ApiConnection
        {
            get { return _vmConn; }
        }

        protected string VirtualMachineObjectRefId
        {
            get { return _vmORI; }
        }

        protected string SnapshotObjectRefId
        {
            get { return _snapORI; }
        }

        /// <summary>
        /// Unlike the active map generator, blockSize is stored unscaled here and is only
        /// multiplied by 1024 when the query is made.
        /// </summary>
        public CBTFilterGenerator(FilterManager manager, VirtualMachineDisk disk, int blockSize, string changeId, ApiConnection virtualMachineConnection, string vMObjectRefId, string snapshotObjectRefId, BitTypes bitType, bool usingConsoleTransport)
            : base(manager, disk, blockSize, bitType)
        {
            _changeId = changeId;
            _vmConn = virtualMachineConnection;
            _vmORI = vMObjectRefId;
            _snapORI = snapshotObjectRefId;
            _usingConsoleTransport = usingConsoleTransport;
        }

        protected override string FilterExtension
        {
            get { return FilterExtensionConstant; }
        }

        protected override string ReadableFilterName
        {
            get { return ixleVanCommonStrings.changeblock; }
        }

        protected override bool ShouldPerfom()
        {
            // Without console transport the filter always runs; with it, disks whose stub name
            // matches SnapshotRegex are skipped with a logged message.
            if(!_usingConsoleTransport)
            {
                return true;
            }
            bool performSnaphotCbt = !SnapshotRegex.IsMatch(Disk.StubFileName);
            if (!performSnaphotCbt)
            {
                Log.WriteMessage(string.Format(ixleVanCommonStrings.Skippingbecausevirtualmachine, ReadableFilterName));
            }
            return performSnaphotCbt;
        }

        protected override FilterFileData GenerateFilterFile(string filterFileName)
        {
            var result = new FilterFileData();
            byte[] cbt = DoChangeBlockTracking();
            if (cbt != null && cbt.Length > 0)
            {
                FilterMan.FileManager.WriteFile(filterFileName, cbt);
                result.FileName = filterFileName;
                result.FilterNames.Add(ReadableFilterName);
            }
            return result;
        }

        private byte[] DoChangeBlockTracking()
        {
            byte[] result;
            try
            {
                var authorization = DtoMapper.MapConnection(ApiConnection);
                // The block size goes out as BlockSize * 1024 cast to uint, so 64 becomes 65536.
                // The disk's device key and capacity in KB identify what to scan, and the change
                // ID and snapshot reference bound the changes.
                result = VirtualizationAccess.VirtualMachineManager(authorization)
                    .QueryForChangeBlockFilterByRefID(VirtualMachineObjectRefId, SnapshotObjectRefId, Disk.DeviceKey,
                                                                        ChangeId, (uint)(BlockSize*1024),
                                                                        Disk.CapacityInKb);
            }
            catch (Exception e)
            {
                Logger.Get().WriteDebug("CBTFilterGenerator error during DoCBT: {0}", e.Message);
                Logger.Get().WriteError(e);
                // Only this exact message text triggers the user messages: one says change
                // tracking is not enabled for the disk's SCSI ID, and one says the filter will not
                // be used. Any other message only reaches the debug and error logs.
                if (e.Message.Equals("A specified parameter was not correct. \ndeviceKey"))
                {
                    Log.WriteMessage(string.Format(ixleVanCommonStrings.ChangeBlockTrackingnotenabled, Disk.SCSIID));
                    Log.WriteMessage(string.Format(ixleVanCommonStrings.Thefilterwillnot, ReadableFilterName,
                                         Disk.FlatFileName));
                }
                // Rethrowing lets FilterGenerator.Generate report the failure and return an empty
                // result.
                throw;
            }
            return result;
        }
    }
}
