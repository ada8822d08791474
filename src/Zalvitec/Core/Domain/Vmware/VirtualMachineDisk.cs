/*
 * Describes one disk of a virtual machine: its bus address, file names, type, mode and
 * change-tracking ids. It can also build a local disk with a given sector count and clone it onto
 * the VM's disk. CreateLocalOddSectorDisk creates the disk in a fresh temp folder and remembers
 * its path, CloneDisk copies that file through a VDDK target built from the VM's credentials, and
 * CleanLocallyCreatedDisk deletes it. All three share the remembered path, so they run in that
 * order, and the first two need AdapterFactory assigned beforehand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Zalvitec.BET.TargetDevice;
using Zalvitec.BET.Windows;
using Zalvitec.Common.Exceptions;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.Vmware.Vim;

namespace Zalvitec.Core.Domain.Vmware
{
    public class VirtualMachineDisk
    {
        #region Declarations
        public enum VirtualMachineDiskTypes
        {
            PhysicalRdm
          , VirtualRdm
          , Virtual
        }

        public enum VirtualMachineVirtualDiskModes
        {
            unset
          , persistent
          , independent_persistent
          , independent_nonpersistent
          , unsupported
        }

        /// <summary>
        /// Default ChangeId, set by the constructor, so a disk with no recorded change id starts at
        /// "*".
        /// </summary>
        public const string ALL_CHANGE_INFO = "*";

        protected bool _thinProvisioned;
        protected string _changeID;
        protected string _contentID;
        protected string _parentContentID;
        /// <summary>
        /// Matches a six-digit snapshot suffix at the end of a name, e.g. "-000002.vmdk", so the
        /// base stub can be derived from a snapshot stub.
        /// </summary>
        private static readonly Regex _snapshotStubFileRegex = new Regex(@"-\d{6}.vmdk$");
        private IAdapterFactory _adapterFactory;
        /// <summary>
        /// Set by CreateLocalOddSectorDisk and read by CloneDisk and CleanLocallyCreatedDisk.
        /// </summary>
        private string _locallyCreatedDiskPath;
        #endregion

        #region Constructors
        public VirtualMachineDisk()
        {
            _changeID = ALL_CHANGE_INFO;
            _thinProvisioned = false;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// True for both independent modes, persistent and nonpersistent.
        /// </summary>
        public bool IsIndependent
        {
            get
            {
                var isIndependent = DiskMode == VirtualMachineVirtualDiskModes.independent_nonpersistent ||
                                    DiskMode == VirtualMachineVirtualDiskModes.independent_persistent;
                return isIndependent;
            }
        }

        /// <summary>
        /// ContentId of the parent of this disk.
        /// </summary>
        public string ParentContentId
        {
            get
            {
                return this._parentContentID;
            }
            set
            {
                // Null or empty values are ignored, so once set the id can't be cleared. ContentId
                // and ChangeId follow the same rule.
                if (!string.IsNullOrEmpty(value))
                {
                    this._parentContentID = value;
                }
            }
        }

        /// <summary>
        /// Describes the disk's contents versus other disk content.
        /// </summary>
        public string ContentId
        {
            get
            {
                return this._contentID;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this._contentID = value;
                }
            }
        }

        /// <summary>
        /// Identifies what recently has changed on the disk.
        /// </summary>
        public string ChangeId
        {
            get
            {
                return this._changeID;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this._changeID = value;
                }
            }
        }

        /// <summary>
        /// Busnumber + Unit number are the SCSI Bus address of the underlying disk
        /// </summary>
        public string BusAddress
        {
            get
            {
                // For example, bus 0 and unit 2 give "0:2".
                return string.Format("{0}:{1}", this.BusNumber, this.UnitNumber);
            }
        }

        public int BusNumber { get; set; }

        public int UnitNumber { get; set; }

        /// <summary>
        /// This value is set internally, you must save first to find out whether the disk is thin-provisioned
        /// </summary>
        public bool ThinProvisioned
        {
            get
            {
                return this._thinProvisioned;
            }
            set
            {
                this._thinProvisioned = value;
            }
        }

        public string DatastoreVirtualizationObjectRefId { get; set; }

        public string DatastoreId { get; set; }

        public string FriendlyName { get; set; }

        public string FlatFileName { get; set; }

        public string BaseFlatFileName { get; set; }

        public string StubFileName { get; set; }

        public string SCSIID { get; set; }

        public long CapacityInKb { get; set; }

        public VirtualMachineDiskTypes DiskType { get; set; }

        public VirtualMachineVirtualDiskModes DiskMode { get; set; }

        public int DeviceKey { get; set; }

        /// <summary>
        /// Lists all of the files that are involved in the tracking of this disks' data.
        /// </summary>
        public List<string> DiskLayoutFiles { get; set; }

        /// <summary>
        /// With a base flat file, "-flat" is removed, so "[ds] vm/vm-flat.vmdk" becomes "[ds]
        /// vm/vm.vmdk". With an empty one, a snapshot stub like "vm-000003.vmdk" becomes "vm.vmdk".
        /// BaseFlatFileName must be non-null for either branch.
        /// </summary>
        public string BaseStubFileName
        {
            get
            {
                return !this.BaseFlatFileName.Equals(string.Empty)
                           ? new DatastorePath(this.BaseFlatFileName.Replace("-flat", string.Empty)).ToString()
                           : _snapshotStubFileRegex.Replace(this.StubFileName, ".vmdk"); ;
            }
        }

        /// <summary>
        /// The getter throws MemberAccessException until a factory has been assigned.
        /// </summary>
        public IAdapterFactory AdapterFactory
        {
            get
            {
                if (this._adapterFactory == null)
                {
                    throw new MemberAccessException("AdapterFactory has not been initialized.");
                }
                return this._adapterFactory;
            }
            set
            {
                this._adapterFactory = value;
            }
        }

        #endregion

        #region IVmdkInfo Members

        public override string ToString()
        {
            string s = string.Format("[VirtualMachineDisk: DatastoreID:{0}, FriendlyName:{1}, FlatFileName:{2}," +
                                     " StubFileName:{3}, SCSID: {4}, CapacityInKB:{5}, DiskType:{6}, DiskMode:{7}]",
                                     this.DatastoreId, this.FriendlyName, this.FlatFileName, this.StubFileName,
                                     this.SCSIID, this.CapacityInKb, this.DiskType, this.DiskMode);
            return s;
        }

        /// <summary>
        /// Returns the local path. The file name comes from StubFileName, and the requested size is
        /// passed on as a sector count. An empty file name throws ArgumentBlankStringException
        /// after the temp folder has already been made. A failed create is logged and rethrown as
        /// VirtualMachineDiskException.
        /// </summary>
        public string CreateLocalOddSectorDisk(long sizeInBytes)
        {
            var localDiskFolder = CreateLocalTempFolder();
            var localFileName = Path.GetFileName(this.StubFileName);
            if (string.IsNullOrEmpty(localFileName))
            {
                throw new ArgumentBlankStringException("Unable to retrieve vmdk file name.");
            }
            this._locallyCreatedDiskPath = Path.Combine(localDiskFolder, localFileName);

            try
            {
                // The sector count truncates; 1,000 bytes give one sector.
                var commandToCreateDisk = new CommandDiskCreate(_locallyCreatedDiskPath,
                                                                this.CalculateNumberOfSectors(sizeInBytes));
                using (var commands = this.AdapterFactory.CreateInstance())
                {
                    commands.Execute(commandToCreateDisk);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ex);
                throw new VirtualMachineDiskException(string.Format("Attempt to create odd sector disk failed for disk {0}, Reason: {1}.", this.FlatFileName, ex.Message));
            }

            return _locallyCreatedDiskPath;
        }

        /// <summary>
        /// Copies the file from the last CreateLocalOddSectorDisk call through a VDDK target built
        /// for StubFileName on vm's preferred host, passing ThinProvisioned. Errors are logged and
        /// rethrown as VirtualMachineDiskException.
        /// </summary>
        public void CloneDisk(VirtualMachine vm)
        {
            try
            {
                var vddkContext = CreateVddkTargetDevice(vm);
                var cloneCommand = new CommandDiskClone(_locallyCreatedDiskPath, vddkContext, ThinProvisioned);
                using (var commands = this.AdapterFactory.CreateInstance())
                {
                    commands.Execute(cloneCommand);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ex);
                throw new VirtualMachineDiskException(string.Format("Attempt to clone odd sector disk failed for disk {0}, Reason: {1}.", this.FlatFileName, ex.Message));
            }
        }

        /// <summary>
        /// A blank path means nothing was created locally, so there is nothing to delete. Only the
        /// file is deleted, not its temp folder.
        /// </summary>
        public void CleanLocallyCreatedDisk()
        {
            if (string.IsNullOrEmpty(this._locallyCreatedDiskPath))
                return;
            File.Delete(this._locallyCreatedDiskPath);
        }

        /// <summary>
        /// Integer division by 512-byte sectors drops any remainder: 1,536 bytes give 3 sectors,
        /// and so do 1,600 bytes.
        /// </summary>
        public long CalculateNumberOfSectors(long sizeInBytes)
        {
            long numberOfSectors = sizeInBytes / 512;
            return numberOfSectors;
        }

        /// <summary>
        /// Inverse for whole sectors: 3 sectors give 1,536 bytes.
        /// </summary>
        public long CalculateSizeInBytesFromSectors(long numberOfSectors)
        {
            long sizeInBytes = numberOfSectors * 512;
            return sizeInBytes;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Each call makes a new, randomly named folder under the system temp path, prefixed
        /// "ixleVanPro.".
        /// </summary>
        private static string CreateLocalTempFolder()
        {
            var localPath = Path.Combine(Path.GetTempPath(), "ixleVanPro." + Path.GetRandomFileName());
            Directory.CreateDirectory(localPath);
            return localPath;
        }

        /// <summary>
        /// Built from the VM's ESX credentials, its preferred connection host and its parent host
        /// version, with a local execution context.
        /// </summary>
        private IVddkTargetDevice CreateVddkTargetDevice(VirtualMachine vm)
        {
            string esxUserName;
            string esxPassword;
            vm.GetCredentials(out esxUserName, out esxPassword);

            IVddkTargetDevice vddkContext = new VddkTargetDevice(this.StubFileName, vm.PreferredConnection.Host, esxUserName, esxPassword, 3,
                                                                 vm.MoRefId, string.Empty, vm.ParentHost.Version.ToString(), false, Shell.DependencyManagement.ExecutionContext.Local);

            return vddkContext;
        }

        #endregion
    }
}
