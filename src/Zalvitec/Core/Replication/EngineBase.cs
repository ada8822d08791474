/*
 * Serves as the shared base for replication engines that copy virtual machine disk data from a
 * source to a target through an external replicate shell command. A subclass's Start drives the
 * run: it validates the target VM and transport, calls SetupSshSource and CreateTempDirectories,
 * calls PerformFiltering per disk, and then calls ReplicateFile. ReplicateFiles builds a
 * line-based script (sources with optional filters, destinations, undo script, environment, SSH
 * details, then "run"), feeds it on stdin to a ShellCommandReplicate, and retries on timeouts. On
 * failure it runs the undo files; for virtual appliance hot-add it also starts and stops
 * disk-mount watching. The engine's state is shared across calls: the current command, a
 * per-engine temporary directory, the source SSH credentials, and an index into the transport
 * failover list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using Zalvitec.BET;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.BET.ReturnTypes;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Common.Types;
using Zalvitec.Common.Utilities;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.Core.Domain.Vmware.FilterFile;
using Zalvitec.Core.Replication.Enums;
using Zalvitec.Core.Replication.Interfaces;
using Zalvitec.Logging;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.Shell;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Unix;
using Zalvitec.TaskFramework;
using Zalvitec.Unix.Shell;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Vmware.Vim;
using AutoMapper;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Vmware;

namespace Zalvitec.Core.Replication
{
    /// <summary>
    /// Subclasses implement Start and reuse the script-building, filtering, undo and transport
    /// helpers; most helpers read SourceVm, TargetVm and the current transport through
    /// Configuration, so these must be set before the helpers run.
    /// </summary>
    internal abstract class EngineBase : IDisposable
    {
        /// <summary>
        /// Block size handed to every CBT and ABM filter generator built in PerformFiltering.
        /// </summary>
        protected const int DEFAULT_BLOCKSIZEINKILOBYTES = 256;

        #region Member Variables

        /// <summary>
        /// Creates the shell adapters that run commands over SSH; it is also passed to every
        /// EsxHostFileManager and FilterManager built here.
        /// </summary>
        protected readonly IAdapterFactory _adapterFactory;
        private readonly IDependencyManagers _dependencyManagers;
        /// <summary>
        /// Defaults to true and is only exposed through RemoveSourceSnapshot; nothing shown here
        /// reads it.
        /// </summary>
        private bool _removeSourceSnapshot = true;
        /// <summary>
        /// Guarded by _cancelLock in both IsCanceled and Cancel, so readers on other threads see a
        /// consistent value.
        /// </summary>
        private bool _cancel;
        protected readonly object _cancelLock = new object();
        /// <summary>
        /// Index into TransportFailOverPriority; it is only advanced by MoveToNextTransportType and
        /// must stay within that list's bounds because CurrentTransportType indexes it directly.
        /// </summary>
        private int _currentTransportTypePosition;
        /// <summary>
        /// Holds the replicate command while a transfer is built and running, so Cancel can abort
        /// it and UndoReplicateFiles can copy its environment variables; Dispose clears it.
        /// </summary>
        protected ShellCommandReplicate _currentExecutingCommand;
        private TargetDeviceFactory _targetDeviceFactory = new TargetDeviceFactory();
        /// <summary>
        /// Remains empty until CreateTempDirectories assigns a GUID-based path once; the same path
        /// is then used for every later transfer by this engine instance.
        /// </summary>
        private string _vixTmpDir = string.Empty;
        /// <summary>
        /// Keeps the last undo command built by UndoReplicateFiles.
        /// </summary>
        protected ShellCommand _shellCommandReplundo;
        /// <summary>
        /// Set by SetupSshSource; ReplicateFiles and the source VA helpers depend on it, so
        /// SetupSshSource must run first.
        /// </summary>
        private IHostSshCredentials _sshSourceConnection;
        /// <summary>
        /// Emitted as repl_size_check=1 or 0 in the service console target environment line.
        /// </summary>
        private bool _haveToolsPerformSizeCheck = true;
        protected Dictionary<int, bool> ThinDiskPropertyListing = new Dictionary<int, bool>();
        /// <summary>
        /// Holds "2" for DEBUG, "1" for INFO, or null; when it is null, no vddk_debug setting is
        /// added to either the target script or the source environment.
        /// </summary>
        private string _vddkDebug;

        #endregion

        #region Events

        /// <summary>
        /// Not raised anywhere in the shown code; subscribers attach through this field.
        /// </summary>
        internal EventHandler<VmTargetCreatedEventArgs> OnTargetVmCreation;
        /// <summary>
        /// Raised by BlockFilterRan with the filter kind and whether it was applied.
        /// </summary>
        internal EventHandler<FilterEventArgs> OnBlockFilterRan;
        internal EventHandler OnFailoverToLan;

        #endregion

        #region EngineBase Constructor

        /// <summary>
        /// Constructs the EngineBase, that can be used as a template for the replication engine.
        /// </summary>
        /// <param name="configuration">A data transfer object containing the configuration the EngineBase should use.</param>
        /// <param name="relayTo">An optional progress reporter that the engine can report long running status with.</param>
        /// <param name="adapterFactory">A instance of the adaptor factory to create adaptor instances with.</param>
        /// <param name="dependencyManagers">The service leveraged to ensure remote systems are ready to accept commands.</param>
        internal EngineBase(EngineConfiguration configuration, IProgressRelayer relayTo, IAdapterFactory adapterFactory, IDependencyManagers dependencyManagers)
        {
            Configuration = configuration;
            RelayTo = relayTo;
            _adapterFactory = adapterFactory;
            _dependencyManagers = dependencyManagers;
            // The setting is read once per engine; only the values DEBUG and INFO, in any letter
            // case, turn on VDDK debug output.
            string vddkDebug = AppConfigHelper.GetValue("BetDebugLogging", (string)null);

            if (!string.IsNullOrEmpty(vddkDebug))
            {
                // ToUpper makes the match case-insensitive: for example "debug" and "Debug" both
                // give "2", while any other text leaves _vddkDebug null.
                if (vddkDebug.ToUpper() == "DEBUG")
                {
                    _vddkDebug = "2";
                }
                else if (vddkDebug.ToUpper() == "INFO")
                {
                    _vddkDebug = "1";
                }
            }
        }

        #endregion

        #region Dispose Pattern

        public void Dispose()
        {
            // The finalizer has no separate work to do, because Dispose only drops the command
            // reference.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the reference is dropped; the command object itself is not cancelled or
            // disposed here.
            _currentExecutingCommand = null;
        }

        ~EngineBase()
        {
            Dispose(false);
        }

        #endregion

        protected EngineConfiguration Configuration { get; private set; }
        protected IProgressRelayer RelayTo { get; private set; }
        protected string SourceSnapshotMoRefId { get; set; }
        protected string TargetSnapshotMoRefId { get; set; }
        protected bool ForceFull { get; set; }

        #region Protected Properties

        protected VirtualMachine TargetVm
        {
            // TargetVm is stored on Configuration rather than on the engine, so a replacement VM
            // assigned here is seen by everything else that reads the configuration.
            get { return Configuration.TargetVm; }
            set { Configuration.TargetVm = value; }
        }

        protected FilterFileGenerator FilterGenerator { get; set; }
        protected VirtualMachine SourceVm { get { return Configuration.SourceVm; } }
        protected HostSystem TargetHost { get { return Configuration.TargetHost; } }
        protected HostSystem SourceHost { get { return Configuration.SourceHost; } }

        /// <summary>
        /// Returns true when the source VM has vmtools running and the abm setting is enabled. 
        /// </summary>
        protected bool UseABM
        {
            // Gives true only when the source guest ID contains "win" in any case and the
            // EnableABM bit is set in FlagType; a null SourceVm or a non-Windows guest gives false
            // even when the flag is on.
            get
            {
                bool isWindows = false;
                if (SourceVm != null)
                {
                    var guestId = SourceVm.GuestId;
                    if (guestId.ToLower().IndexOf("win") != -1)
                    {
                        isWindows = true;
                    }
                }

                // A bitwise test of the flag: when FlagType is EnableABM combined with other bits,
                // masking leaves exactly EnableABM, so the comparison holds.
                bool abmEnabled =
                    ((((int)Configuration.FlagType & (int)FlagTypes.EnableABM) == (int)FlagTypes.EnableABM) ? true : false);
                Logger.Get().WriteDebug("UseABM verification ran -> isWindows={0} abmEnabled={1}", isWindows, abmEnabled);

                return isWindows
                           ? abmEnabled
                           : false;
            }
        }

        /// <summary>
        /// Enables or disables the use of VMSnapshot when replicating.
        /// </summary>
        protected bool RemoveSourceSnapshot
        {
            // Simple backing-field accessors; nothing else here changes the default of true.
            get { return _removeSourceSnapshot; }
            set { _removeSourceSnapshot = value; }
        }

        internal bool IsCanceled
        {
            // Takes the same lock as Cancel, so a read cannot interleave with a cancel that is in
            // progress.
            get
            {
                lock (_cancelLock)
                {
                    return _cancel;
                }
            }
            set
            {
                lock (_cancelLock)
                {
                    _cancel = value;
                }
            }
        }

        protected VirtualAppliance SourceVa { get { return Configuration.SourceVa; } }
        protected VirtualAppliance TargetVa { get { return Configuration.TargetVa; } }
        /// <summary>
        /// Service console transport never goes through the source appliance, so switching to that
        /// transport turns off VA use even when a SourceVa is configured.
        /// </summary>
        protected bool UseSourceVa { get { return SourceVa != null && CurrentTransportType != TransportTypes.ServiceConsole; } }
        /// <summary>
        /// Same rule as UseSourceVa, applied to the target side.
        /// </summary>
        protected bool UseTargetVa { get { return TargetVa != null && CurrentTransportType != TransportTypes.ServiceConsole; } }
        protected List<TransportTypes> TransportFailOverPriority
        {
            // The list is rebuilt on every access; the custom-transport setting takes precedence,
            // and HOTADD technology forces a one-element list holding only ServiceConsole, so in
            // those cases CurrentTransportType works only at position 0.
            get
            {
                if (UseCustomTransport)
                {
                    return new List<TransportTypes> { TransportTypes.Custom };
                }
                return Configuration.TechnologyType == TechnologyTypes.HOTADD
                    ? new List<TransportTypes> { TransportTypes.ServiceConsole }
                    : Configuration.TransportFailOverPriority;
            }
        }

        protected bool UseCustomTransport
        {
            // Read from application configuration on every access and defaults to false when the
            // key is absent.
            get
            {
                return AppConfigHelper.GetValue("UseCustomTransport", false);
            }
        }

        protected string SourceScratchDiskFolder { get; set; }
        protected bool WipeTargetVzMapFiles { get; set; }

        protected bool HaveToolsPerformSizeCheck
        {
            get { return _haveToolsPerformSizeCheck; }
            set { _haveToolsPerformSizeCheck = value; }
        }

        protected bool ForceVddkToUseHosts
        {
            // When true, VDDK addresses and credentials come from the host connection instead of
            // the preferred connection, and DNS resolution to an IP is skipped.
            get
            {
                return AppConfigHelper.GetValue("ForceVddkToUseHosts", false);
            }
        }

        protected IDependencyManagers DependencyManagers { get { return _dependencyManagers; } }
        protected IHostSshCredentials SshSourceConnection { get { return _sshSourceConnection; } }
        protected string VixTmpDir { get { return _vixTmpDir; } }

        protected bool UsingCustomTransport
        {
            get
            {
                // This is a type check on the engine itself, which differs from
                // UseCustomTransport, a configuration switch.
                return this is CustomTransportEngine;
            }
        }

        #endregion

        #region Internal Interface

        internal abstract void Start();

        internal void UpdateVMBios(RunReplicationTask task)
        {
            // The BIOS is copied only when reading the source BIOS succeeds and a target VM
            // exists; progress still advances by 2 either way.
            if (SourceVm.RetrieveVMBios() && TargetVm != null)
            {
                TargetVm.VmConfiguration.Bios = SourceVm.VmConfiguration.Bios;
                TargetVm.WriteVMBios();
            }

            task.SetStatus((task.PercentCompleted + 2));
        }

        internal void UpdateNotes(RunReplicationTask task, bool isSucessful)
        {
            // With no source VM, it returns before the progress update, so callers see no 2-point
            // advance in that case.
            if (SourceVm == null)
            {
                return;
            }

            try
            {
                try
                {
                    // Masks FlagType with UpdateNotes; a nonzero result converts to true, so the
                    // notes are written only when the flag bit is set.
                    if (Convert.ToBoolean(Configuration.FlagType & FlagTypes.UpdateNotes))
                    {
                        SourceVm.UpdateNotes(string.Format(ixleVanCommonStrings.NotesVMReplication,
                                                          ixleVanCommonStrings.ixleVanLongName,
                                                          ReadableDescriptionAttribute.GetFriendlyName(Configuration.TechnologyType),
                                                          isSucessful
                                                              ? ixleVanCommonStrings.Successful
                                                              : ixleVanCommonStrings.Failed,
                                                          DateTime.Now.ToShortDateString() + " " +
                                                          DateTime.Now.ToShortTimeString(),
                                                          ((Connection)TargetVm.PreferredConnection).Host + ":" + TargetVm.Name));
                    }
                }
                catch (Exception ex)
                {
                    // Errors while writing notes, including a missing target VM or connection, are
                    // logged and swallowed so the replication outcome is not changed.
                    Logger.Get().WriteError("Error writing VM Notes ({0}).", ex.Message);
                    Logger.Get().WriteError(ex);
                }
            }
            finally
            {
                // Placed in finally so the progress step happens whether or not the notes were
                // written.
                task.SetStatus((task.PercentCompleted + 2));
            }

            try
            {
                // The VM event is attempted whether or not the notes flag is set; a failure here
                // is logged and ignored.
                SourceVm.SetVMEvent(string.Format(ixleVanCommonStrings.EventVMReplication, isSucessful ? ixleVanCommonStrings.Successful : ixleVanCommonStrings.Failed, (((Connection)TargetVm.PreferredConnection).Host + ":" + TargetVm.Name)));
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Error setting VM events({0}).", ex.Message);
                Logger.Get().WriteError(ex);

            }
        }

        internal void Cancel()
        {
            // Holds the cancel lock for the whole call, so IsCanceled readers block until the
            // running command has been told to cancel.
            lock (_cancelLock)
            {
                _cancel = true;
                Logger.Get().WriteDebug("Attempting to cancel replication engine.");
                try
                {
                    if (_currentExecutingCommand != null)
                    {
                        Logger.Get().WriteDebug("Calling Cancel() on the replicate command.");
                        // Cancels only the command currently assigned; if no transfer has started
                        // yet, only the flag is set.
                        _currentExecutingCommand.Cancel();
                        Logger.Get().WriteDebug("Cancel() on the replicate command completed.");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("An exception occurred while cancelling the {0} command.  ",
                                            _currentExecutingCommand + ex.Message);
                }
            }
        }
        #endregion

        #region Protected Methods & Utilities

        protected delegate void TaskActionHandler(Task task);

        protected void ValidateTargetVm()
        {
            // Checks run in order and throw on the first failure: connection state, then power
            // state, then any independent disk.
            if (TargetVm.ConnectionState != VirtualMachineConnectionStateTypes.Connected)
            {
                throw new VirtualMachineInvalidConnectionStateException(TargetVm.Name);
            }

            if (TargetVm.PowerState != PowerStateTypes.PoweredOff)
            {
                throw new VirtualMachineInvalidPowerStateException(TargetVm.Name);
            }

            foreach (VirtualMachineDisk disk in TargetVm.Disks)
            {
                // An independent disk anywhere on the target stops validation with a message
                // giving its SCSI bus, unit and flat file.
                if (disk.IsIndependent)
                {
                    throw new ReplicationException(string.Format("This disk is an independent disk. Replication is not allowed on this disk. SCSI {0}:{1} {2}", disk.BusNumber,
                                                                    disk.UnitNumber, disk.FlatFileName));
                }
            }
        }

        protected void RetrieveCidsForDisksBySsh()
        {
            List<string> diskfiles = new List<string>();
            foreach (VirtualMachineDisk disk in TargetVm.Disks)
            {
                // Each stub path is converted to its datastore-name Unix form; the same conversion
                // is repeated below so the lookup keys match the grep keys.
                var restMappedCid = new DatastorePath(disk.BaseStubFileName).AsDatastoreNameUnixPath();
                diskfiles.Add(restMappedCid);
            }
            EsxHostFileManager mgr = new EsxHostFileManager(_adapterFactory, Mapper.Map<HostConnection, IHostSshCredentials>(TargetVm.HostConnection));
            {
                // A single grep call over every descriptor returns the matching "CID=" line, keyed
                // by file path.
                var cids = mgr.GrepFiles(diskfiles.ToArray(), "^CID=");
                foreach (VirtualMachineDisk disk in TargetVm.Disks)
                {
                    var restMappedCid = new DatastorePath(disk.BaseStubFileName).AsDatastoreNameUnixPath();
                    // Strips the prefix and the CRLF: for example "CID=1a2b3c4d\r\n" becomes
                    // "1a2b3c4d".
                    disk.ContentId = cids[restMappedCid].Replace("CID=", string.Empty).Replace("\r\n", string.Empty);
                }
            }
        }

        protected static T CreateFromXml<T>(string xml) where T : class
        {
            // Returns null for null input; an empty string is still passed to the serializer.
            if (xml == null)
            {
                return default(T);
            }
            using (StringReader reader = new StringReader(xml))
            {
                XmlTextReader xrdr = new XmlTextReader(reader);
                // With no XmlResolver, the reader does not resolve external resources such as DTDs
                // or entities referenced by the XML.
                xrdr.XmlResolver = null;
                XmlSerializer xs = new XmlSerializer(typeof(T));

                return (T)xs.Deserialize(xrdr);
            }
        }

        protected bool AreDisksOutOfSync(ICidsMapping previousCids, bool isPreseed)
        {
            try
            {
                // Missing or empty recorded CIDs count as out of sync, with one exception: a
                // pre-seed run with a null mapping gives false, because no previous run exists to
                // compare against.
                if (previousCids == null || previousCids.CidMaps.Count == 0)
                {
                    // Worked cases: null and pre-seed gives !(true && true) = false; null and not
                    // pre-seed gives true; an empty list with pre-seed gives !(true && false) =
                    // true.
                    bool noCidMaps = !(isPreseed && (previousCids == null));

                    Logger.Get().WriteDebug("Was .vzcids check out of sync? {0}, {1}.", noCidMaps,
                                            noCidMaps ? "no cidmaps were found" : "Pre-seed");
                    return noCidMaps;
                }

                // Copies the maps into a List so Find can look them up by device key.
                List<ICidMap> cidMaps = new List<ICidMap>(previousCids.CidMaps);
                foreach (VirtualMachineDisk disk in TargetVm.Disks)
                {
                    string diskCid = disk.ContentId;
                    string diskParentCid = disk.ParentContentId;


                    Logger.Get().WriteDebug("Current target CID for key {0} is: {1}", disk.DeviceKey, diskCid);

                    int key = disk.DeviceKey;

                    ICidMap entry = cidMaps.Find(map => map.Key == key);

                    if (entry != null)
                    {
                        Logger.Get().WriteDebug("Current disk cid: {0} vs last recorded cid {1} vs parent cid {2}", diskCid, entry.Cid, string.IsNullOrEmpty(diskParentCid) ? "none" : diskParentCid);
                        // A disk stays in sync when the recorded CID equals its current CID or its
                        // parent CID: for example, recorded "aa", current "bb" and parent "aa"
                        // still matches.
                        if (entry.Cid == diskCid || (!string.IsNullOrEmpty(diskParentCid) && entry.Cid == diskParentCid))
                        {
                            continue;
                        }
                    }

                    Logger.Get().WriteDebug("Was .vzcids check out of sync? True, entry not found or CIDS do not match.");
                    // The first target disk with no entry or a mismatched CID ends the scan and
                    // reports out of sync.
                    return true;
                }

                Logger.Get().WriteDebug("Was .vzcids check out of sync? False");
                return false;
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("EB disks out of sync exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                Logger.Get().WriteDebug("Was .vzcids check out of sync? True, exception occurred.");
                // Any exception is treated as out of sync, so the caller takes the conservative
                // path instead of trusting a failed comparison.
                return true;
            }
        }

        protected void UpdateCids(Zalvitec.TaskFramework.IProgressable task)
        {
            // The progress task is created before the try so the finally block can dispose it on
            // every path.
            UpdateCidMappingTask cidTask = new UpdateCidMappingTask(task, TargetVm.Name);

            try
            {
                // The map is built fresh from the target's current disks and records each disk's
                // CID, stub file name and device key.
                CidsMapping mapping = new CidsMapping {VmName = TargetVm.Name, VmUuid = TargetVm.Uuid};

                foreach (VirtualMachineDisk disk in TargetVm.Disks)
                {
                    string contentId = disk.ContentId;

                    //vzCids
                    mapping.CidMaps.Add(new CidsMapping.CIDMapEntry(contentId, disk.BaseStubFileName, disk.DeviceKey));

                    Logger.Get().WriteDebug("Updated CID map CurrentTargetCid:{0} Stubfilename:{1} DeviceKey:{2}",
                                            contentId, disk.BaseStubFileName, disk.DeviceKey);
                }

                // Assigned only after every disk is added; on an exception the previous
                // Configuration.CidsMapping is kept.
                Configuration.CidsMapping = mapping;
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("EB update cids exception: {0}", e.Message);
                Logger.Get().WriteError(e);
            }
            finally
            {
                if (cidTask != null)
                {
                    cidTask.Dispose();
                }
            }
        }

        protected void PerformFiltering(ShellCommandReplicate.SourceFilePath sourceFilePath, String targetDevicePath, int deviceKey, string changeId, string currentStubFile)
        {
            // Filtering applies only when ABM is on or a change ID exists; otherwise
            // sourceFilePath is left unchanged and no filter line is written for it.
            if (!UseABM && string.IsNullOrEmpty(changeId)) { return; } //no filtering needed

            // The disk is looked up on the source VM by device key; if it is not found, the method
            // returns without filtering.
            VirtualMachineDisk disk = SourceVm.Disks.Find(x => x.DeviceKey == deviceKey);
            if (disk == null) { return; } //weird, fail silently

            FilterManager filterManager;
            // Filter files go to the appliance's scratch area under the source VM UUID when the
            // source VA is in use; otherwise they go to the source host.
            if (UseSourceVa)
            {
                filterManager = FilterManager.GetEsxFileShellManager(_adapterFactory, SourceVa.VaConnection,
                                                                     SourceScratchDiskFolder, SourceVm.Uuid);
            }
            else
            {
                filterManager = FilterManager.GetEsxFileShellManager(_adapterFactory, SourceVm.HostConnection);
            }

            List<FilterGenerator> filterGenerators = new List<FilterGenerator>();

            // A CBT generator is added only for a non-empty change ID when a full copy is not
            // forced; otherwise the saved CBT mapping is cleared.
            if (!string.IsNullOrEmpty(changeId) && !ForceFull)
            {
                filterGenerators.Add(new CBTFilterGenerator(filterManager, disk, DEFAULT_BLOCKSIZEINKILOBYTES, changeId, 
                    SourceVm.PreferredConnection, SourceVm.MoRefId, SourceSnapshotMoRefId, SourceHost.BitVersion, 
                    CurrentTransportType == TransportTypes.ServiceConsole));
            }
            else
            {
                Configuration.CbtMapping = null; //clear out the cbt mappings    
            }
            // Only these two engine types report the CBT status, and the result shows only whether
            // a change ID was supplied.
            if (this is ChangeBlockTrackingEngine || this is SnapshotRotationEngine)
            {
                BlockFilterRan(ixleVanCommonStrings.CBT, !string.IsNullOrEmpty(changeId));
            }

            if (UseABM)
            {
                ITargetDevice parseableTargetDevice;
                // Service console transport parses the physical flat file directly; other
                // transports open the disk through a VDDK device tied to the source VM, its
                // snapshot and the temporary directory.
                if (CurrentTransportType == TransportTypes.ServiceConsole)
                {
                    parseableTargetDevice = _targetDeviceFactory.BuildPhysicalDevice((string)new DatastorePath(disk.FlatFileName));
                }
                else
                {
                    parseableTargetDevice = _targetDeviceFactory.BuildVddkDevice(currentStubFile,
                                                                                 ((Connection) SourceVm.PreferredConnection)
                                                                                     .Host,
                                                                                 new WebServiceCredentialsDTO(
                                                                                     SourceVm.PreferredConnection.
                                                                                         ApiUser,
                                                                                     SourceVm.PreferredConnection.
                                                                                         ApiPassword),
                                                                                 6, SourceVm.MoRefId,
                                                                                 SourceSnapshotMoRefId,
                                                                                 SourceVm.ParentHost.Version.ToString(),
                                                                                 disk.BaseFlatFileName,
                                                                                 SourceVm.PreferredConnection.ApiPort.
                                                                                     ToString(), _vixTmpDir,
                                                                                 Zalvitec.Shell.DependencyManagement.ExecutionContext.BinarySet, false);
                }

                filterGenerators.Add(new ABMFilterGenerator(filterManager, parseableTargetDevice, disk, DEFAULT_BLOCKSIZEINKILOBYTES, SourceHost.BitVersion));
            }

            // Kept in a property so CleanupFilters can later delete the files it produced.
            FilterGenerator = new FilterFileGenerator(filterGenerators, Configuration.UserLog, SourceHost.BitVersion);

            FilterFileData result = FilterGenerator.Generate(targetDevicePath);

            // An empty result reports ABM as unused and returns, so the disk is copied without any
            // filter.
            if (result.IsEmpty())
            {
                if (UseABM)
                {
                    BlockFilterRan(ixleVanCommonStrings.ABM,false);
                }
                Logger.Get().WriteDebug("ABM generation Failed, The replication of the disk will proceed normally without ABM. Reason: {0}");
                return;
            }

            if(UseABM)
            {
                BlockFilterRan(ixleVanCommonStrings.ABM, true);
            }
            // These fields decide in AddSourceToScript whether a filter line follows the source
            // line; UseCBT depends on the change ID alone.
            sourceFilePath.UseABT = UseABM;
            sourceFilePath.UseCBT = !string.IsNullOrEmpty(changeId);
            sourceFilePath.FilterPath = result.FileName;
        }

        protected virtual void CleanupFilters()
        {
            try
            {
                // The generator exists only after PerformFiltering has run past its early exits.
                if (FilterGenerator != null)
                {
                    FilterGenerator.CleanUpFilterFiles();
                }
            }
            catch (Exception ex)
            {
                // Cleanup failure is downgraded to a warning so it does not fail a finished
                // replication.
                Logger.Get().WriteWarning("Could not clean up CBT and/or ABT files due to: {0}", ex.Message);
            }
        }

        protected void ReplicateFile(Task task, string undoScriptPath, ShellCommandReplicate.SourceFilePath[] sourceFilePaths,
                                   ShellCommandReplicate.TargetFilePath[] targetFilePaths, int retryAttempts)
        {
            // Convenience overload that never forces a full copy by itself.
            ReplicateFile(task, undoScriptPath, sourceFilePaths, targetFilePaths, retryAttempts, false);
        }

        /// <summary>
        /// Transfers data from one file to another.
        /// </summary>
        /// <param name="task"></param>
        /// <param name="undoScriptPath"></param>
        /// <param name="sourceFilePaths"></param>
        /// <param name="targetFilePaths"></param>
        /// <param name="retryAttempts"></param>
        /// <param name="forceFullReplication"></param>
        /// <exception cref="InvalidDataException"></exception>
        protected virtual void ReplicateFile(Task task, string undoScriptPath, ShellCommandReplicate.SourceFilePath[] sourceFilePaths,
                                   ShellCommandReplicate.TargetFilePath[] targetFilePaths, int retryAttempts, bool forceFullReplication)
        {
            // Requires at least one source and an equal number of targets, because sources and
            // targets are paired by position in the script.
            if (sourceFilePaths.Length < 1)
            {
                throw new InvalidDataException("No files to replicate.");
            }

            if (sourceFilePaths.Length != targetFilePaths.Length)
            {
                throw new InvalidDataException("The number of source files should match the number of target files when replicating.");
            }

            // ReplicateFiles is virtual, so a subclass can change the transfer while keeping these
            // checks.
            ReplicateFiles(task, undoScriptPath, sourceFilePaths, targetFilePaths, retryAttempts, forceFullReplication);
        }

        protected void SetupSshSource()
        {
            //prepare the source connection
            _sshSourceConnection = UseSourceVa
                             ? Mapper.Map<ISshConnection, IHostSshCredentials>(SourceVa.VaConnection)
                             : Mapper.Map<HostConnection, IHostSshCredentials>(SourceVm.HostConnection);

            // For a source VA, it finds the data folder under /scratch and creates
            // /scratch/<folder>/<VM UUID>, which PerformFiltering later uses for filter files.
            if (UseSourceVa)
            {
                SourceScratchDiskFolder = FindVaDataMountPath(_sshSourceConnection);
                CreateDirectory(string.Format("/scratch/{0}/{1}", SourceScratchDiskFolder, SourceVm.Uuid),
                                _sshSourceConnection);
            }
        }

        protected void CreateTempDirectories()
        {
            // The path is generated only once, so repeated transfers and the cleanup code all use
            // the same directory.
            if (_vixTmpDir.Equals(string.Empty))
            {
                _vixTmpDir = string.Format("/var/tmp/vix/{0}", Guid.NewGuid());
            }

            IHostSshCredentials sshTargetConnection = UseTargetVa ? Mapper.Map<ISshConnection, IHostSshCredentials>(TargetVa.VaConnection)
                                         : Mapper.Map<HostConnection, IHostSshCredentials>(TargetVm.HostConnection);

            // The directory is created on an appliance only when the last cleanup succeeded; after
            // a failed cleanup, ReplicateFiles skipped removing it, so it still exists.
            if (UseSourceVa && _wasSourceDisksCleanedUp)
            {
                CreateDirectory(_vixTmpDir, _sshSourceConnection);
            }
            if (UseTargetVa && _wasTargetDisksCleanedUp)
            {
                CreateDirectory(_vixTmpDir, sshTargetConnection);
            }
        }

        /// <summary>
        /// Both flags start true and are updated by DiskMountCleanup after hot-add transfers; they
        /// decide whether the temp directory is removed and later recreated.
        /// </summary>
        bool _wasSourceDisksCleanedUp = true;
        bool _wasTargetDisksCleanedUp = true;
        protected virtual void ReplicateFiles(Task task, string undoScriptPath, ShellCommandReplicate.SourceFilePath[] sourceFilePaths,
                                              ShellCommandReplicate.TargetFilePath[] targetFilePaths, 
                                              int retryAttempts, bool forceFullReplication)
        {
            //prepare the target for undo scripts if we are going to use a virtual appliance target we need to perform some tricks here when it comes to placing undo scripts

            String targetDevicePath;
            // Filled by InjectTargetBinaries and left empty when the target package is not a
            // VzvaPackage.
            String targetVddkFolder;
            var targetDiskMountFolder = string.Empty;
            bool wasSuccessful = false;

            IHostSshCredentials sshTargetConnection = UseTargetVa ? Mapper.Map<ISshConnection, IHostSshCredentials>(TargetVa.VaConnection)
                                           : Mapper.Map<HostConnection, IHostSshCredentials>(TargetVm.HostConnection);

            // Ensures the tools are on the target and yields the directory used by the cd line and
            // in LD_LIBRARY_PATH.
            InjectTargetBinaries(task, sshTargetConnection, out targetDevicePath, out targetVddkFolder);

            task.SetStatus((task.PercentCompleted + 2));

            if (UseTargetVa)
            {
                // On a target VA, the data folder under /scratch becomes the root for map, undo
                // and undo-script paths.
                targetDiskMountFolder = FindVaDataMountPath(sshTargetConnection);
            }

            // The source dependency manager is requested here, so SetupSshSource must already have
            // set _sshSourceConnection.
            IDependencyManager dependencyManager = _dependencyManagers.GetDependencyManager(_sshSourceConnection);

            // The command must exist before the script is finished, because
            // AddVaSourceEnvironmentVariables reads its package and fills its environment
            // variables.
            _currentExecutingCommand = new ShellCommandReplicate(ShellCommandReplicate.StatusMonitorTypes.Both)
                                           {
                                               StdIn = true,
                                               BitType = SourceHost.BitVersion,
                                               HashAlgorithm = "md5",
                                               ForceFull = !Configuration.IsPreseed && (ForceFull || forceFullReplication),
                                               ExecutionContext = dependencyManager.ExecutionContext
                                           };
            // Checked after the command is assigned; when binaries are missing, this throws before
            // any script is built or run.
            if (string.IsNullOrEmpty(targetDevicePath))
            {
                throw new ShellCommandException("Could not deploy binaries to target.");
            }

            // The script is order-sensitive: sources, destinations, undo script, environment, SSH
            // details, and finally "run" as the last line.
            var cmd = new StringBuilder();
            //add sources
            AddSourcesToScript(cmd, sourceFilePaths);
            //add dest
            AddDestinationsToScript(cmd, targetFilePaths, targetDiskMountFolder);
            //add undo script
            var realUndoPath = AddUndoInfoToScript(cmd, undoScriptPath, targetDiskMountFolder, sshTargetConnection);
            //VA target environment
            if (UseTargetVa)
            {
                // A VA target gets VDDK credentials and library paths; a host target gets only the
                // size-check setting.
                AddVaTargetEnvironmentToScript(cmd, targetDevicePath, _vixTmpDir, targetVddkFolder);
            }
            else
            {
                //COS target environment
                AddCosTargetEnvironmentToScript(cmd);
            }
            //ssh information
            AddSshInfoToScript(cmd, targetDevicePath);

            // Source VA settings go into the command's environment variables rather than into the
            // script text.
            if (UseSourceVa)
            {
                AddVaSourceEnvironmentVariables(_vixTmpDir);
            }

            // Each platform newline is replaced with a carriage return before the script is
            // written to stdin.
            _currentExecutingCommand.InputString =
                cmd.ToString().Replace(Environment.NewLine, "\r");

            try
            {
                //clean this up if we are a va as we ran into issues where the mounting of partitions happened before headindex existed in the vzmap <-- personally... doesn't make sense, but... OK
                if (WipeTargetVzMapFiles)
                {
                    // Clears stale .vzmap files before writing when WipeTargetVzMapFiles is set;
                    // per-file errors are only logged.
                    RemoveVzMapFiles(targetFilePaths, targetDiskMountFolder, sshTargetConnection);
                }

                // Mounted disks are watched only for VA hot-add transport, and each side is
                // handled only when its appliance is used.
                if (CurrentTransportType == TransportTypes.VirtualApplianceHotAdd)
                {
                    if (UseSourceVa)
                    {
                        StartWatchingMountedDisks(SourceVm, sourceFilePaths[0], SourceSnapshotMoRefId, _vixTmpDir, _sshSourceConnection, SourceVa.Uuid);
                    }

                    if (UseTargetVa)
                    {
                        StartWatchingMountedDisks(TargetVm, targetFilePaths[0], TargetSnapshotMoRefId, _vixTmpDir, sshTargetConnection, TargetVa.Uuid);
                    }
                }


                // The replication progress task is told how many transports are in the failover
                // list.
                using (var replTask = new ReplicationTask(task, TransportFailOverPriority.Count, SourceVm.Name, SourceVm.ParentHost.Name, TargetVm.ParentHost.Name))
                {
                    // Forwards each status sample to the progress task and shows 100 once the
                    // command reports it is done.
                    _currentExecutingCommand.StatusChanged +=
                        (sender, e) =>
                        replTask.SetStatus(!e.Data.IsDone ? e.Data.Progress : 100, e.Data.BytesRead,
                                           e.Data.BytesWritten,
                                           e.Data.Duration, e.Data.BytesReadPerSecond,
                                           e.Data.BytesWrittenPerSecond, e.Data.SampleRate);

                    using (var adapter = _adapterFactory.CreateInstance(_sshSourceConnection))
                    {
                        Logger.Get().WriteDebug("Executing replication with input parameters:");
                        // Masks the values of the ssh-password line and the vix_password setting
                        // before logging; the second pattern depends on vix_tmpdir directly
                        // following vix_password in the environment line.
                        var sanitizedCmd = Regex.Replace(cmd.ToString(), "^ssh-password (?<pw>.*)", "ssh-password __CLOAKED__",
                                              RegexOptions.IgnoreCase | RegexOptions.Multiline);
                        sanitizedCmd = Regex.Replace(sanitizedCmd, "vix_password=.*? vix_tmpdir=", "vix_password=__CLOAKED__ vix_tmpdir=",
                                              RegexOptions.IgnoreCase);
                        Logger.Get().WriteDebug(sanitizedCmd);
                        while (true)
                        {
                            try
                            {
                                // Set at the start of each attempt, so the catch block below runs
                                // the undo files only when execution was actually attempted, not
                                // for failures during setup.
                                wasSuccessful = true;
                                // The handler is attached for each attempt and detached in
                                // finally, so it never accumulates; removing a newly made delegate
                                // works because delegates compare equal by target and method.
                                _currentExecutingCommand.OnRehash += new EventHandler(ReplicaRehash);
                                ReplicationResults results =
                                    adapter.Execute(_currentExecutingCommand) as ReplicationResults;


                                // A result of another type returns without statistics, but the
                                // finally cleanup still runs.
                                if (results == null)
                                {
                                    return;
                                }

                                //Update Statistics
                                task.Statistics["Bytes Written"] = results.BytesWritten;
                                task.Statistics["Bytes Read"] = results.BytesRead;
                                task.Statistics["TIME"] = results.TimeInSeconds;

                                break;
                            }
                            catch (ReplicateCommandTimeoutException ex)
                            {
                                Logger.Get().WriteDebug("Replicate command timed out with error: {0}", ex.Message);
                                // Timeouts use up retryAttempts: with a value of 2, the command
                                // runs up to three times before the timeout is rethrown.
                                if (retryAttempts > 0)
                                {
                                    retryAttempts--;
                                }
                                else
                                {
                                    throw;
                                }
                            }
                            catch (StatusDaemonBindException)
                            {
                                // A status port bind failure picks a new port and loops again
                                // without using up a retry attempt.
                                _currentExecutingCommand.ResetStatusPort();
                            }
                            finally
                            {
                                _currentExecutingCommand.OnRehash -= new EventHandler(ReplicaRehash);
                            }
                        }
                    }
                }
            }
            catch
            {
                if (wasSuccessful)
                {
                    // The undo runs before the original exception is rethrown; UndoReplicateFiles
                    // swallows its own errors, so the original failure is what propagates.
                    UndoReplicateFiles(sshTargetConnection, realUndoPath);
                }

                throw;
            }
            finally
            {
                if (CurrentTransportType == TransportTypes.VirtualApplianceHotAdd)
                {
                    // Waits 5 seconds before unmount cleanup after hot-add transport.
                    Thread.Sleep(5000);
                    if (UseSourceVa)
                    {
                        // The cleanup result is stored so CreateTempDirectories and the removal
                        // below both know whether the temp directory can be handled.
                        _wasSourceDisksCleanedUp = DiskMountCleanup(_sshSourceConnection, SourceVm, sourceFilePaths[0],
                                                                    SourceSnapshotMoRefId, _vixTmpDir, SourceVa.Uuid);
                    }

                    if (UseTargetVa)
                    {
                        _wasTargetDisksCleanedUp = DiskMountCleanup(sshTargetConnection, TargetVm, targetFilePaths[0], TargetSnapshotMoRefId,
                                                                    _vixTmpDir, TargetVa.Uuid);
                    }
                }

                // For transports other than hot-add, the flags keep their earlier values, which
                // start as true.
                if (UseSourceVa && _wasSourceDisksCleanedUp)
                {
                    RemoveDirectory(_vixTmpDir, _sshSourceConnection);
                }

                if (UseTargetVa && _wasTargetDisksCleanedUp)
                {
                    RemoveDirectory(_vixTmpDir, sshTargetConnection);
                }
            }

        }

        protected void ReplicaRehash(object sender, EventArgs e)
        {
            // Called through OnRehash while the command runs and only writes a message to the user
            // log.
            Configuration.UserLog.WriteMessage(ixleVanCommonStrings.ReplicationRehash);
        }

        protected void AddSourcesToScript(StringBuilder sb, ShellCommandReplicate.SourceFilePath[] sourceFilePaths)
        {
            // The address comes from the host connection when ForceVddkToUseHosts is set,
            // otherwise from the preferred connection.
            string networkAddress = ForceVddkToUseHosts ? ((Connection)SourceVm.HostConnection).Host : ((Connection)SourceVm.PreferredConnection).Host;

            //vddk doesn't properly handle FQDN
            if (!ForceVddkToUseHosts)
            {
                try
                {
                    // Replaces the name with its first resolved IP; if resolution fails or returns
                    // nothing, the original name is kept.
                    var ip = HostResolver.RetrieveFirstIpAddressFound(networkAddress);
                    if (!string.IsNullOrEmpty(ip))
                    {
                        networkAddress = ip;
                    }
                }
                catch
                {
                    Logger.Get().WriteWarning("EngineBase::AddSourcesToScript-> Unable to resolve {0} to IP.", networkAddress);
                }
            }

            // Header line with the source count, for example "sources 2" before two source blocks.
            sb.AppendLine(string.Format("sources {0}", sourceFilePaths.Length));

            // VirtualApplianceNetwork is sent as the NetworkNbdOnlyVddk value; every other
            // transport is sent as its own integer value.
            var transport = CurrentTransportType == TransportTypes.VirtualApplianceNetwork
                                ? (int)TransportTypes.NetworkNbdOnlyVddk
                                : (int)CurrentTransportType;

            VirtualMachine sourceNodeVm = SourceVm;

            string snapshotMoRefId = SourceSnapshotMoRefId;

            // Reloads the VM through its host so the MoRef and outer snapshot MoRef are the ones
            // that host knows.
            if (ForceVddkToUseHosts)
            {
                HostSystem host = HostSystem.Load(SourceVm.HostConnection);
                sourceNodeVm = VirtualMachine.Load(SourceVm.Uuid, host);
                snapshotMoRefId = sourceNodeVm.GetOuterZalvitecSnapshotMoRefId();
            }
            foreach (ShellCommandReplicate.SourceFilePath filePath in sourceFilePaths)
            {
                // Every source uses the same address, VM MoRef, snapshot, port and transport.
                AddSourceToScript(sb, filePath, networkAddress, sourceNodeVm.MoRefId, snapshotMoRefId, 902, transport);
            }
        }

        protected virtual void AddSourceToScript(StringBuilder sb, ShellCommandReplicate.SourceFilePath sfp,
                                                string networkAddress, string sourceVmMoRefId, string sourceSnapshotMoRefId, int port, int transport)
        {
            //source info
            var sourcePath = UseSourceVa
                ? sfp.ToVaSource(networkAddress, sourceVmMoRefId, sourceSnapshotMoRefId, port, transport)
                : sfp.ToSource();

            sb.AppendLine(sourcePath);

            //if we are running abt/cbt we'll want to add the filter
            if (sfp.UseABT || sfp.UseCBT)
            {
                var filterPath = sfp.ToFilter();
                sb.AppendLine(filterPath);
            }
        }

        protected void AddDestinationsToScript(StringBuilder sb, ShellCommandReplicate.TargetFilePath[] targetFilePaths, string targetDiskMountFolder)
        {
            // Address selection and IP resolution follow the same rules as AddSourcesToScript,
            // applied to the target.
            string networkAddress = ForceVddkToUseHosts ? ((Connection)TargetVm.HostConnection).Host :
                ((Connection)TargetVm.PreferredConnection).Host;

            //vddk doesn't properly handle FQDN
            if (!ForceVddkToUseHosts)
            {
                try
                {
                    var ip = HostResolver.RetrieveFirstIpAddressFound(networkAddress);
                    if (!string.IsNullOrEmpty(ip))
                    {
                        networkAddress = ip;
                    }
                }
                catch
                {
                    Logger.Get().WriteWarning("EngineBase::AddDestinationsToScript-> Unable to resolve {0} to IP.", networkAddress);
                }
            }

            // Writes a fixed "destinations 1" header, then one destination block per target file
            // path.
            sb.AppendLine(string.Format("destinations 1"));

            int transport = CurrentTransportType == TransportTypes.VirtualApplianceNetwork
                                                ? (int)TransportTypes.NetworkNbdOnlyVddk
                                                : (int)CurrentTransportType;

            VirtualMachine targetNodeVm = TargetVm;

            string snapshotMoRefId = TargetSnapshotMoRefId;

            // As on the source side, forcing host usage reloads the target through its host to get
            // the host-side MoRef and snapshot.
            if (ForceVddkToUseHosts)
            {
                HostSystem host = HostSystem.Load(TargetVm.HostConnection);
                targetNodeVm = VirtualMachine.Load(TargetVm.Uuid, host);
                snapshotMoRefId = targetNodeVm.GetOuterZalvitecSnapshotMoRefId();
            }

            foreach (ShellCommandReplicate.TargetFilePath filePath in targetFilePaths)
                AddDestinationToScript(sb, filePath, networkAddress, targetNodeVm.MoRefId, snapshotMoRefId, 902, transport, targetDiskMountFolder, targetNodeVm.Uuid);
        }

        protected virtual void AddDestinationToScript(StringBuilder sb, ShellCommandReplicate.TargetFilePath tfp, string networkAddress,
                                               string targetVmMoRefId, string targetSnapshotMoRefId, int port, int transport, string targetDiskMountFolder, string targetVmUuid)
        {
            VirtualMachineDisk targetDisk = null;
            string destPath;

            if (UseTargetVa)
            {
                int deviceKey = tfp.DeviceKey;
                // A VA target must already contain a disk with this device key; otherwise the
                // script is not built.
                targetDisk = TargetVm.Disks.Find(x => x.DeviceKey == deviceKey);
                if (targetDisk == null)
                {
                    throw new ReplicationException(string.Format("Target disk [{0}] is missing.", deviceKey));
                }
                // When the target flat file name already contains this file name, no snapshot
                // MoRef is passed, so the existing disk is addressed directly.
                bool isDiskPreviouslyAdded = targetDisk.FlatFileName.Contains(tfp.Filename);
                destPath = tfp.ToVaTarget(networkAddress, targetVmMoRefId,
                                                            isDiskPreviouslyAdded ? string.Empty : targetSnapshotMoRefId, port, transport);
            }
            else
            {
                destPath = tfp.ToTarget();
            }

            sb.AppendLine(destPath);

            // Marks the destination as thin when the target path is flagged thin.
            if (tfp.IsThin)
            {
                sb.AppendLine("thin");
            }

            // Map and undo files sit next to the target file, or under /scratch/<mount>/<VM UUID>
            // for a VA target; RemoveVzMapFiles rebuilds the same path.
            var targetPath = UseTargetVa
                ? tfp.VaFilePath(targetDiskMountFolder, targetVmUuid)
                : tfp.FilePath;

            sb.AppendLine(string.Format("map phys:{0}.vzmap", targetPath));
            sb.AppendLine(string.Format("undo phys:{0}.vzundo", targetPath));
            // The targetDisk variable is set only on the VA branch, so only VA targets get an
            // undo-target line.
            if (targetDisk != null)
            {
                sb.AppendLine(string.Format("undo-target {0}{1}:{2}:{3}:moref={4}::3", "vix:r:", networkAddress, 902, targetDisk.BaseStubFileName,
                              targetVmMoRefId));
            }
        }

        protected string AddUndoInfoToScript(StringBuilder sb, string undoScriptPath, string targetDiskMountFolder, IHostSshCredentials sshTargetConnection)
        {
            // For a VA target, the caller's path is replaced with /scratch/<mount>/<VM UUID>/ and
            // that directory is created.
            if (UseTargetVa)
            {
                undoScriptPath = string.Format("/scratch/{0}/{1}/", targetDiskMountFolder, TargetVm.Uuid);
                CreateDirectory(undoScriptPath, sshTargetConnection);
            }

            var undoPath = string.Format("phys:{0}", undoScriptPath);
            // The file name is appended with no separator, so the path must end with "/": for
            // example, mount "data1" and UUID "u1" give "script
            // phys:/scratch/data1/u1/vzundo-script".
            sb.AppendLine(string.Format("script {0}{1}", undoPath, "vzundo-script"));
            
            // Returns the path actually used, so UndoReplicateFiles looks in the same directory.
            return undoScriptPath;
        }

        protected void AddCosTargetEnvironmentToScript(StringBuilder sb)
        {
            // Convert.ToByte turns the flag into 1 or 0, for example "environment
            // repl_size_check=1".
            var sizeCheck = string.Format("environment repl_size_check={0}", Convert.ToByte(HaveToolsPerformSizeCheck));
            sb.AppendLine(sizeCheck);
        }

        protected void AddVaTargetEnvironmentToScript(StringBuilder sb, string pathToTargetBinaries, string vixTmpDir,
                                                      string targetVddkFolder)
        {
            string tempUser;
            string tempPass;

            // Credentials come from GetCredentials using the same host-forcing rule as the
            // addresses.
            GetCredentials(TargetVm, out tempUser, out tempPass, ForceVddkToUseHosts);
            // Lists the binaries, the VDDK folder and its plugins32 folder: "/b" and "/v" give
            // "/b:/v:/v/plugins32".
            string ldString = string.Format("{0}:{1}:{1}/plugins32",
                                            pathToTargetBinaries,
                                            targetVddkFolder);

            // Escaped because the environment line is space-separated, and so that special
            // characters in the credentials do not break it.
            tempUser = Util.Escape(tempUser);
            tempPass = Util.Escape(tempPass);

            // vix_tmpdir must stay directly after vix_password so the logging regex in
            // ReplicateFiles can mask the password.
            string environmentArgs = string.Format(
                "environment vix_username={0} vix_password={1} vix_tmpdir={2} vix_libdir={3} LD_LIBRARY_PATH={4}",
                tempUser, tempPass,
                vixTmpDir, targetVddkFolder, ldString);

            if (_vddkDebug != null)
            {
                environmentArgs += string.Format(" vddk_debug={0}", _vddkDebug);
            }
            
            sb.AppendLine(environmentArgs);
        }

        protected void AddSshInfoToScript(StringBuilder sb, string pathToTargetBinaries)
        {
            // Each SSH value comes from the target appliance when it is used, otherwise from the
            // target host connection.
            var sshHost = UseTargetVa ? TargetVa.VaConnection.IpAddress : ((Connection)TargetVm.HostConnection).Host;
            var sshPort = UseTargetVa ? TargetVa.VaConnection.SshPort : TargetVm.HostConnection.SshPort;
            var sshUser = UseTargetVa ? TargetVa.VaConnection.SshUser : TargetVm.HostConnection.SshUser;
            var sshPassword = UseTargetVa ? TargetVa.VaConnection.SshPassword : TargetVm.HostConnection.SshPassword;

            sb.AppendLine(string.Format("ssh-host {0}", sshHost));
            sb.AppendLine(string.Format("ssh-port {0}", sshPort));
            sb.AppendLine(string.Format("ssh-username {0}", sshUser));
            // Written at the start of its own line so the multiline "^ssh-password" mask in
            // ReplicateFiles matches it.
            sb.AppendLine(string.Format("ssh-password {0}", sshPassword));
            sb.AppendLine(string.Format("cd {0}", pathToTargetBinaries));
            // "run" must be the last line; everything before it configures the transfer.
            sb.AppendLine("run");
        }

        protected void AddVaSourceEnvironmentVariables(string vixTmpDir)
        {
            // Reads the package of the command already assigned in ReplicateFiles; anything other
            // than a VzvaPackage is rejected.
            var vzvaPackage = _currentExecutingCommand.RequiredPackage();
            VzvaPackage vp = vzvaPackage as VzvaPackage;
            if (vp == null)
            {
                throw new ShellCommandException("The package to be deployed for the source was not a VzvaPackage.");
            }

            var vddkPath = vp.VddkPath;

            var tempUser = string.Empty;
            var tempPass = string.Empty;

            GetCredentials(SourceVm, out tempUser, out tempPass, ForceVddkToUseHosts);
            // An LD_LIBRARY_PATH that is already present is left as it is; otherwise it is built
            // from the install path, the VDDK folder and plugins32.
            if (_currentExecutingCommand.EnvironmentVariables.ContainsKey("LD_LIBRARY_PATH") == false)
            {
                var ldString = String.Format("{0}:{1}:{1}/plugins32",
                                                  vp.RemoteInstalledPath,
                                                  vddkPath);

                _currentExecutingCommand.EnvironmentVariables.Add("LD_LIBRARY_PATH", StringFactory.CreateReadOnlySecureString(ldString));
            }
            // Values are stored as read-only secure strings; UndoReplicateFiles later copies this
            // whole set to the undo commands.
            _currentExecutingCommand.EnvironmentVariables.Add("vix_libdir", StringFactory.CreateReadOnlySecureString(vddkPath));
            _currentExecutingCommand.EnvironmentVariables.Add("vix_tmpdir", StringFactory.CreateReadOnlySecureString(vixTmpDir));
            _currentExecutingCommand.EnvironmentVariables.Add("vix_username", StringFactory.CreateReadOnlySecureString(tempUser));
            _currentExecutingCommand.EnvironmentVariables.Add("vix_password", StringFactory.CreateReadOnlySecureString(tempPass));
            if (_vddkDebug != null)
            {
                _currentExecutingCommand.EnvironmentVariables.Add("vddk_debug", StringFactory.CreateReadOnlySecureString(_vddkDebug));
            }
        }

        /// <summary>
        /// The default credential model has vsphere credentials with appropriate permissions
        /// it should use preferred connection else it will use the host.
        /// </summary>
        /// <param name="vm">The vm to extract credentials from</param>
        /// <param name="user">the default credential username</param>
        /// <param name="password">the default credential password</param>
        protected static void GetCredentials(VirtualMachine vm, out string user, out string password)
        {
            // This overload never forces host credentials, so a vCenter preferred connection
            // always supplies the API user.
            GetCredentials(vm, out user, out password, false);
        }

        static void GetCredentials(VirtualMachine vm, out string user, out string password, bool useHostCredentials)
        {
            // API credentials are used only for a vCenter preferred connection without host
            // forcing; otherwise the user is root, with the SSH password when the SSH user is root
            // and the separate root password when it is not.
            if (!useHostCredentials && (vm.PreferredConnection is VcConnection))
            {
                user = vm.PreferredConnection.ApiUser;
                password = vm.PreferredConnection.ApiPassword;
            }
            else
            {
                user = "root";
                password = vm.HostConnection.SshUser == "root" ? vm.HostConnection.SshPassword : vm.HostConnection.SshRootPassword;
            }
        }

        protected void UndoReplicateFiles(IHostSshCredentials credentials, string undoFilePath)
        {
            try
            {
                // With no undo directory, it returns without doing anything.
                if (string.IsNullOrEmpty(undoFilePath))
                {
                    return;
                }
                
                Logger.Get().WriteDebug("ReplUndo path: {0}", undoFilePath);
                var undoFileManager = new EsxHostFileManager(_adapterFactory, credentials);
                UnixDirectoryEntry[] results = undoFileManager.ListDirectoryContents(undoFilePath);

                
                List<string> undoFileList = new List<string>();

                if (results == null)
                {
                    return;
                }

                foreach (UnixDirectoryEntry entry in results)
                {
                    // Only files ending in .vzundo are replayed; any other entries in the
                    // directory are ignored.
                    if (entry.FileName.EndsWith(".vzundo"))
                    {
                        undoFileList.Add(entry.FileName);
                    }
                }
                var dependencyManager = _dependencyManagers.GetDependencyManager(credentials);
                foreach (string undoFile in undoFileList)
                {
                    // Plain concatenation, so undoFilePath must end with "/", as the VA path built
                    // in AddUndoInfoToScript does.
                    string singleUndoFilePath = undoFilePath + undoFile;
                    Logger.Get().WriteDebug("ReplUndo file path: {0}", singleUndoFilePath);
                    _shellCommandReplundo = new ShellCommandReplundo(singleUndoFilePath);
                    _shellCommandReplundo.ExecutionContext = dependencyManager.ExecutionContext;
                    // The undo command inherits the replicate command's environment variables,
                    // including the VDDK settings added for a VA source.
                    _shellCommandReplundo.EnvironmentVariables.AddRange(_currentExecutingCommand.EnvironmentVariables);

                    using (var adapter = _adapterFactory.CreateInstance(credentials))
                    {
                        // Each undo file runs on its own adapter, one after another, in directory
                        // listing order.
                        adapter.Execute(_shellCommandReplundo).ToString();
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged as warnings and swallowed, so a failed undo does not replace
                // the exception the caller is rethrowing.
                Logger.Get().WriteWarning(e);
                return;
            }
        }

        protected void InjectTargetBinaries(IProgressable task, IHostSshCredentials sshTargetConnection, out string betToolsPath, out string vddkPath)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            using (ProcessBinariesTask binariesTask = new ProcessBinariesTask(task, TargetVm.ParentHost.Name))
            {
                // VERIFY the files exist on the target
                var dependencyManager = _dependencyManagers.GetDependencyManager(sshTargetConnection);

                // The replslave command is never executed; it is used only to get its required
                // package and check that the package is deployed on the target.
                ShellCommandReplslave cmdRepls = new ShellCommandReplslave
                {
                    ExecutionContext = dependencyManager.ExecutionContext
                };

                var package = cmdRepls.RequiredPackage();
                dependencyManager.VerifyReadyToRunCommand(package);
                
                // The remote install path becomes the cd directory and the first part of
                // LD_LIBRARY_PATH; the VDDK path stays empty when the package is not a
                // VzvaPackage.
                betToolsPath = cmdRepls.RequiredPackage().RemoteInstalledPath;
                var vzvaPackage = package as VzvaPackage;
                vddkPath = vzvaPackage != null ? vzvaPackage.VddkPath : string.Empty;
            }

            sw.Stop();
            Console.WriteLine("Target binaries injected in {0} seconds.", sw.Elapsed.TotalSeconds);
        }

        protected string FindVaDataMountPath(IHostSshCredentials sshTargetConnection)
        {
            var fileManager = new EsxHostFileManager(_adapterFactory, sshTargetConnection);
            // Uses the head entry under /scratch as the appliance's data folder; without one, an
            // exception tells the user to add a data disk.
            UnixDirectoryEntry root = fileManager.ListHeadDirectoryContent("/scratch");
            if (root == null || string.IsNullOrEmpty(root.FileName))
            {
                throw new DirectoryNotFoundException(
                    "Unable to find a data directory on the virtual appliance. Please verify that a disk for data has been added to the virtual appliance.");
            }

            return root.FileName;
        }

        private void CreateDirectory(string directoryPath, IHostSshCredentials sshConnection)
        {
            var fileManager = new EsxHostFileManager(_adapterFactory, sshConnection);
            // Called from SetupSshSource, CreateTempDirectories and AddUndoInfoToScript; unlike
            // RemoveDirectory, errors are not caught here.
            fileManager.MakeDirectory(directoryPath, true);
        }

        protected void RemoveDirectory(string directoryPath, IHostSshCredentials sshConnection)
        {
            try
            {
                var fileManager = new EsxHostFileManager(_adapterFactory, sshConnection);
                // Errors are only logged, so a leftover temp directory never fails the transfer.
                fileManager.RemoveDirectory(directoryPath, true);
            }
            catch (Exception e)
            {
                Logger.Get().WriteWarning("EngineBase::RemoveDirectory failed. Reason: {0}", e.Message);
                Logger.Get().WriteWarning(e);
            }
        }

        /// <summary>
        /// Attempts to remove the .vzmap files on the target in case there was a disk left attached causing the target to try to process the disk while it's being written 
        /// </summary>
        /// <param name="targetFilePaths">the file path being written to -- since the method paths into here are wonky it seems we have to reconstruct the same way here for the moment until the paths are cleaned up</param>
        /// <param name="targetDiskMountFolder">if the target has a transport path the destination is slightly different</param>
        /// <param name="sshCredentials">the target authentication</param>
        protected void RemoveVzMapFiles(IEnumerable<ShellCommandReplicate.TargetFilePath> targetFilePaths, string targetDiskMountFolder, IHostSshCredentials sshCredentials)
        {
            var fileManager = new EsxHostFileManager(_adapterFactory, sshCredentials);
            // Each file is tried on its own, so one failed removal does not stop the rest.
            foreach (ShellCommandReplicate.TargetFilePath filePath in targetFilePaths)
            {
                try
                {
                    // Rebuilds the same path that AddDestinationToScript writes on the map line,
                    // so the same .vzmap file is removed.
                    var targetPath = UseTargetVa
                                         ? filePath.VaFilePath(targetDiskMountFolder, TargetVm.Uuid)
                                         : filePath.FilePath;

                    var targetFile = string.Format("{0}.vzmap", targetPath);
                    Logger.Get().WriteDebug("EngineBase::RemoveVzMapFiles: Attempting to remove vzmap file: {0}", targetFile);
                    fileManager.RemoveFile(targetFile);
                }
                catch (Exception e)
                {
                    Logger.Get().WriteWarning("EngineBase::RemoveVzMapFiles: failure. Reason: {0}", e.Message);
                    Logger.Get().WriteWarning(e);
                }
            }
        }

        #region SourceIOMonitors

        private void BlockFilterRan(string filterType, bool isUsed)
        {
            // The event is raised only when there are subscribers.
            if (OnBlockFilterRan != null)
            {
                OnBlockFilterRan(this,new FilterEventArgs(filterType, isUsed));
            }
        }


        protected TransportTypes CurrentTransportType
        {
            // Reads the list at the current index; the list is rebuilt on each access, so the
            // index must stay within the current list length.
            get { return TransportFailOverPriority[_currentTransportTypePosition]; }
        }

        protected bool MoveToNextTransportType()
        {
            // At the end of the list, the index is restored and false is returned: with three
            // transports at position 2, it moves to 3, which equals the count, so it goes back to
            // 2.
            var origPosition = _currentTransportTypePosition;
            _currentTransportTypePosition++;

            if (_currentTransportTypePosition == TransportFailOverPriority.Count)
            {
                _currentTransportTypePosition = origPosition;
                return false;
            }

            return true;
        }

        protected bool ValidateCurrentTransportType()
        {
            var currentTransportType = CurrentTransportType;

            // Hot-add is refused when any source disk has "IDE" in its SCSI ID, and the reason is
            // written to the user log.
            if (currentTransportType == TransportTypes.VirtualApplianceHotAdd)
            {
                if (SourceVm.Disks.Exists(disk => disk.SCSIID.Contains("IDE")))
                {
                    Configuration.UserLog.WriteMessage(
                        ixleVanCommonStrings.UnableToUseVDDKHotAdd_IDE);
                    return false;
                }
            }

            if (currentTransportType == TransportTypes.ServiceConsole)
            {
                // Service console transport needs hosts that are not of type ESX and host
                // connections on both VMs; the first failing check logs its message and returns
                // false.
                if ((SourceVm.ParentHost.HostType == HostTypes.ESX) ||
                    (TargetVm.ParentHost.HostType == HostTypes.ESX))
                {
                    Configuration.UserLog.WriteMessage(ixleVanCommonStrings.Thesourceortargethost);
                    return false;
                }

                if ((SourceVm.HostConnection == null) || (TargetVm.HostConnection == null))
                {
                    Configuration.UserLog.WriteMessage(ixleVanCommonStrings.Validcredentialsforthesource);
                    return false;
                }
            }

            return true;
        }

        protected virtual void StartWatchingMountedDisks(VirtualMachine vm, ShellCommandReplicate.FilePathBase filePath, string snapshot,
                                                 string vixTmpDir, IHostSshCredentials sshCredentials, string virtualApplianceUuid)
        {
            // Does nothing when no disk watcher is configured; failures to start watching are only
            // logged.
            if (Configuration.DiskWatcher != null)
            {
                string user, password;
                GetCredentials(vm, out user, out password);
                try
                {
                    Configuration.DiskWatcher.StartWatchingMountedDisk(filePath.StubPath, ((Connection)vm.PreferredConnection).Host, user,
                                                           password, (int)CurrentTransportType, vm.MoRefId,
                                                           snapshot, vm.ParentHost.Version.ToString(), vixTmpDir, sshCredentials, virtualApplianceUuid);
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteWarning("StartWatchingMountedDisks failed.");
                    Logger.Get().WriteWarning(ex);
                }
            }
        }

        protected virtual bool DiskMountCleanup(IHostSshCredentials sshCredentials, VirtualMachine vm, ShellCommandReplicate.FilePathBase filePath,
                                               string snapshot, string vixTmpDir, string virtualApplianceUuid)
        {
            // With no watcher, it returns false, so ReplicateFiles keeps the temp directory and
            // CreateTempDirectories does not recreate it.
            if (Configuration.DiskWatcher != null)
            {
                string user, password;
                GetCredentials(vm, out user, out password);
                bool wasSuccessful = false;
                try
                {
                    // If cleanup throws, wasSuccessful stays false.
                    wasSuccessful = Configuration.DiskWatcher.DiskMountCleanup(filePath.StubPath, ((Connection)vm.PreferredConnection).Host,
                                                                                 user, password, (int)CurrentTransportType,
                                                                                 vm.MoRefId, snapshot,
                                                                                 vm.ParentHost.Version.ToString(), vixTmpDir, sshCredentials, virtualApplianceUuid);
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteWarning("Replication DiskMountCleanup failed for {0}", vm.Name);
                    Logger.Get().WriteWarning(ex);
                }

                try
                {
                    // Stopping the watch is attempted even after a failed cleanup, and the outcome
                    // is passed along.
                    Configuration.DiskWatcher.StopWatchingMountedDisk(wasSuccessful, filePath.StubPath, ((Connection)vm.PreferredConnection).Host,
                                                                            user, password, (int)CurrentTransportType, vm.MoRefId, snapshot,
                                                                            vm.ParentHost.Version.ToString(), vixTmpDir);
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteWarning("Replication StopWatchingMountedDisk failed for {0}", vm.Name);
                    Logger.Get().WriteWarning(ex);
                }

                return wasSuccessful;
            }
            return false;
        }
        #endregion
        #endregion
    }
}
