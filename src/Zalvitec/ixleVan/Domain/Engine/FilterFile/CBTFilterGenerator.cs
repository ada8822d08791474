/*
 * Produces a changed-block filter for one virtual machine disk. ShouldPerfom rejects disks whose
 * stub file name matches the six-digit pattern. GenerateFilterFile asks the virtualization service
 * for a bitmap of changed blocks and writes it through the manager's file manager. The change id,
 * the connection and the two object reference ids are fixed at construction and passed unchanged
 * to that query. The base FilterGenerator supplies Disk, BlockSize, FilterMan and Log.
 */
using System;
using System.Text.RegularExpressions;
using Zalvitec.BET.ESXHost;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Types;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain.Engine.FilterFile
{
    internal class CBTFilterGenerator : FilterGenerator
    {
        /// <summary>
        /// Matches a dash, exactly six digits and ".vmdk" anywhere in the name, e.g.
        /// "disk-000001.vmdk". It is unanchored, so a match in the middle of a longer name also
        /// counts.
        /// </summary>
        private static readonly Regex _snapshotRegex = new Regex(@"-\d{6}\.vmdk");

        private const string _filterExtension = "-abfg";

        private readonly ConnectionDTO _vmConn;
        private readonly string _vmORI;
        private readonly string _snapORI;
        private readonly string _changeId;

        protected string ChangeId { get { return _changeId; } }
        protected ConnectionDTO VirtualMachineConnection { get { return _vmConn; } }
        protected string VirtualMachineObjectRefId { get { return _vmORI; } }
        protected string SnapshotObjectRefId { get { return _snapORI; } }

        public CBTFilterGenerator(FilterManager manager, VirtualMachineDisk disk, int blockSize, string changeId,
            ConnectionDTO virtualMachineConnection, string vMObjectRefId, string snapshotObjectRefId, BitTypes bitType)
            : base(manager, disk, blockSize, bitType)
        {
            _changeId = changeId;
            _vmConn = virtualMachineConnection;
            _vmORI = vMObjectRefId;
            _snapORI = snapshotObjectRefId;
        }

        protected override string FILTER_EXTENSION
        {
            get { return _filterExtension; }
        }

        protected override string ReadableFilterName
        {
            get { return ixleVanCommonStrings.changeblock; }
        }

        protected override bool ShouldPerfom()
        {
            // A match means this filter is skipped for the disk, and a message naming the filter
            // is logged.
            bool should = !_snapshotRegex.IsMatch(Disk.StubFileName);

            if (!should)
                Log.WriteMessage(string.Format(ixleVanCommonStrings.Skippingbecausevirtualmachine, ReadableFilterName));

            return should;
        }

        protected override FilterFileData GenerateFilterFile(string filterFileName)
        {
            FilterFileData outFile = new FilterFileData();

            byte[] bitmap = DoChangeBlockTracking();

            // A null or empty bitmap writes nothing and returns a FilterFileData with no file name
            // and no filter names.
            if (bitmap != null && bitmap.Length > 0)
            {
                FilterMan.FileManager.WriteFile(filterFileName, bitmap);
                outFile.FileName = filterFileName;
                outFile.FilterNames.Add(ReadableFilterName);
            }
            return outFile;
        }

        /// <summary>
        /// Return a bitmap of the changed blocks for the machine
        /// </summary>
        private byte[] DoChangeBlockTracking()
        {
            try
            {
                // The block size is multiplied by 1024 before the cast, e.g. 64 becomes 65536, and
                // the disk capacity is passed in KB.
                return VirtualizationAccess.VirtualMachineManager(VirtualMachineConnection)
                  .QueryForChangeBlockFilterByRefID(
                  VirtualMachineObjectRefId,
                  SnapshotObjectRefId,
                  Disk.DeviceKey,
                  ChangeId,
                  (uint)(BlockSize * 1024),
                  Disk.CapacityInKB);
            }
            catch(Exception ex)
            {
                // These two message checks only add log lines saying change block tracking is off
                // for this SCSI id. Every exception, whether it matched or not, is rethrown with
                // its stack intact.
                if (ex.Message.Equals("A specified parameter was not correct. \ndeviceKey") || ex.Message.StartsWith("Error caused by file "))
                {
                    Log.WriteMessage(string.Format(ixleVanCommonStrings.ChangeBlockTrackingnotenabled, Disk.SCSIID));
                    Log.WriteMessage(string.Format(ixleVanCommonStrings.Thefilterwillnot, ReadableFilterName, Disk.FlatFileName));
                }

                throw;
            }
        }
    }
}
