/*
 * Exposes files inside Linux backup images by driving a Linux virtual appliance over SSH as root.
 * The appliance is chosen by the UUID stored through SetLinuxVirtualApplianceInfo, and each shell
 * step runs through a newly built adapter from that appliance's IP address and root password.
 * Mount first starts one attach command per image on its own thread and waits for its Attached
 * signal. It then lists partitions with blkid and mounts those of supported types under
 * /tmp/vzmount, then does the same for volume groups under the key "VG". Two dictionaries keyed by
 * image UUID hold the mounted devices and attach commands, and UnmountAll walks them to unmount,
 * delete folders and abort attaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading;
using Zalvitec.BET;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.LinuxVA;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Interfaces;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Vmware;
using Zalvitec.Vmware.Vim;

namespace Zalvitec.ixleVan.Service.Services
{
    internal class LinuxFLRService : ILinuxFLRService
    {            
        private bool _isDisposed;

        #region Fields - Vz.Shell

        private const string SSH_USER = "root";
        private const int SSH_PORT = 22;

        /// <summary>
        /// Attach commands keyed by image UUID. CreatePartitionDevicesAsync writes them from worker
        /// threads, and UnmountBlockDevices reads them to set Abort.
        /// </summary>
        private readonly Dictionary<string, ShellCommandVaVznlinuxio> _vznlinuxioCommands =
            new Dictionary<string, ShellCommandVaVznlinuxio>();

        /// <summary>
        /// Filesystem types that MountBlockDevices mounts. Any other type reported by blkid is
        /// logged and skipped.
        /// </summary>
        private readonly List<string> _supportedFileSystems = new List<string>
        {
            "ext2",
            "ext3",
            "ext4",
            "reiserfs",
            "jfs",
            "xfs",
            "iso9660",
            "fat"
        };

        /// <summary>
        /// Mounted block devices per key. The key is an image UUID for partitions, or "VG" for
        /// volume groups. UnmountBlockDevices uses these lists to know what to unmount and which
        /// folders to delete.
        /// </summary>
        private readonly Dictionary<string, List<ShellCommandBlkid.BlockDevice>> _blockDevices =
            new Dictionary<string, List<ShellCommandBlkid.BlockDevice>>();
        #endregion

        #region Fields - Vz? 
        /// <summary>
        /// Set by SetLinuxVirtualApplianceInfo and matched by exact string equality in
        /// GetLinuxFLRVirtualAppliance. It must be set before any call that reaches the appliance.
        /// </summary>
        private string _virtualApplianceUUID;

        #endregion

        #region IOC

        private readonly IRepositoryService _repositoryService;
        private readonly IVirtualApplianceService _virtualApplianceService;
        private readonly IAdapterFactory _adapterFactory;
        private readonly IDependencyManagers _dependencyManagers;
        private readonly int _vznlinuxioTimeout;
        private readonly ILicensingService _licensingService;
        private readonly IClientManager _clientManager;

        public LinuxFLRService(
            IRepositoryService repositoryService,
            IVirtualApplianceService virtualApplianceService,
            IAdapterFactory adapterFactory,
            IDependencyManagers dependencyManagers,
            ILicensingService licensingService,
            IClientManager clientManager)
        {
            _repositoryService = repositoryService;
            _virtualApplianceService = virtualApplianceService;
            _adapterFactory = adapterFactory;
            _dependencyManagers = dependencyManagers;
            // LFLRTimeout is read in seconds with a default of 30 and kept in milliseconds, so 30
            // gives 30000. It bounds both the wait on Attached and the blocking attach command.
            _vznlinuxioTimeout = 1000 * AppConfigHelper.GetValue("LFLRTimeout", 30);
            _licensingService = licensingService;
            _clientManager = clientManager;
        }

        #endregion        
        #region VZ

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed == false)
            if (disposing)
            {
            }
            _isDisposed = true;
        }

        public void Initialize()
        {
        }

        public void Reset()
        {
        }

        public bool IsLicensed()
        {
            var vType = _licensingService.GetVersionType();

            // Returns true only when the version type is Professional. A null version type
            // compares unequal, so the result is false.
            return vType == VersionTypes.Professional && vType.HasValue;
        }

        public void SetLinuxVirtualApplianceInfo(ConfigOptionsLinuxFLRDTO dto)
        {
            // Later appliance lookups in GetHostConnectionDTO and GetVirtualApplianceSharePath
            // depend on this value.
            _virtualApplianceUUID = dto.VirtualApplianceUUID;
        }

        public void InjectToolsToVirtualAppliance(ConfigOptionsLinuxFLRDTO dto)
        {
            Logger.Get().EnterMethod("LinuxFLRService::InjectToolsToVirtualAppliance");

            try
            {
                // Building the credentials looks up the stored appliance and its IP address, which
                // are then used to prepare SSH and to check the package before any command runs.
                var credentials = GetHostConnectionDTO();
                Resolvers.ResolveSsh(_adapterFactory, credentials);
                var dm = _dependencyManagers.GetDependencyManager(credentials);
                dm.VerifyReadyToRunCommand(new VzvaPackage());
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("LFLRS inject exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                // The failure is passed to the client with the localized appliance text appended,
                // then rethrown so the caller also sees it.
                _clientManager.OnFlrFailure(new FlrFailureEventArgs(ex.Message + Environment.NewLine + ixleVanCommonStrings.VirtualApplianceVA, ex));
                throw;
            }
            finally
            {
                Logger.Get().LeaveMethod("LinuxFLRService::InjectToolsToVirtualAppliance");
            }
        }

        public string GetVirtualApplianceSharePath()
        {
            var va = GetLinuxFLRVirtualAppliance();
            if (null != va)
            {
                // Only the first connection's host name is used to resolve the appliance IP.
                var vaIpAddress = _virtualApplianceService.GetVAIPAddress(va.VirtualApplianceUUID,
                    va.VAConnections[0].HostName);

                return string.Format(String.Format("\\\\{0}\\vzmount", vaIpAddress));
            }

            return string.Empty;
        }


        #endregion
        
        #region Ported from Zeus with new Vz.Shell

        public void Mount(string[] varFileUuid, string[] varFilePath, RepositoryDTO repo,
                  string repoPassword)
        {
            Logger.Get().EnterMethod("LinuxFLRService::Mount");

            // The password is written onto the caller's repository object, where
            // GetRepositoryInformation reads it.
            repo.UserPassword = repoPassword;

            try {
              // One attach command per image. varFileUuid and varFilePath are paired by index, so
              // varFileUuid needs at least as many entries as varFilePath.
              var commandVznlinuxio = new ShellCommandVaVznlinuxio[varFilePath.Length];
              ThreadStart threadStart = null;
              for (var i = 0; i < varFilePath.Length; i++) {
                string repoString, relativePath;
                Dictionary<string, SecureString> envVars;
                GetRepositoryInformation(repo, varFilePath[i], out repoString, out relativePath, out envVars);
                commandVznlinuxio[i] = new ShellCommandVaVznlinuxio(varFileUuid[i], repoString, relativePath, (ShellEnvironmentVariables)envVars);

                if (threadStart == null) {
                  threadStart = () => { CreatePartitionDevicesAsync(varFileUuid[i], commandVznlinuxio[i]);};
                  }

                // The worker runs the attach command, which blocks on the appliance, while this
                // thread waits up to the timeout for its Attached signal. A missed signal throws,
                // and the remaining images are not attached.
                var worker = new Thread(threadStart);
                worker.Start();
                if (!commandVznlinuxio[i].Attached.WaitOne(_vznlinuxioTimeout)) {
                  throw new Exception("Failed to attach one or more var files.");
                }
              }

              for (var i = 0; i < varFilePath.Length; i++) {
                  var blockDevices = new List<ShellCommandBlkid.BlockDevice>();
                  var adapter = GetAdapter();
                  try {
                    // The filter matches the partition nodes of the attached disk. For a DiskId of
                    // x it is /dev/xp*.
                    GetBlockDevices(adapter, string.Format("/dev/{0}p*", commandVznlinuxio[i].DiskId), ref blockDevices);
                  }
                  finally {
                    // Each image gets its own adapter, which is disposed even when blkid throws.
                    if (adapter != null) {
                      adapter.Dispose();
                    }
                  }
                  // Partitions are stored under the image UUID, which is also the key of its
                  // attach command, so one UnmountBlockDevices call clears both.
                  MountBlockDevices(blockDevices, varFileUuid[i]);
                  }

              var vgs = new ShellCommandVgs();
                                              using (var adapter = GetAdapter()) {
                                                        adapter.ExecuteNoThrow(vgs);
                                                        var blockDevices = new List<ShellCommandBlkid.BlockDevice>();
                                                        vgs.VolumeGroups.ForEach(vg => { GetBlockDevices(adapter, string.Format("/dev/{0}*/*", vg), ref blockDevices); });
                                                      MountBlockDevices(blockDevices, "VG");
                                              }

                                              // Sleep 2 seconds to solve race conditions with the filesystems mounted under /tmp/vzmount
                                              Thread.Sleep(2000 /*ms*/);
            } catch (Exception e) {
                // The error is logged and rethrown. Images already attached or mounted stay
                // recorded for UnmountAll.
                Logger.Get().WriteError("LFLRS mount exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                throw;
            } finally {
                Logger.Get().LeaveMethod("LinuxFLRService::Mount");
            }
        }

        public void UnmountAll()
        {
            Logger.Get().EnterMethod("LinuxFLRService::Unmount");

            try
            {
                // "VG" is cleared first, then each image key. The keys are copied into a list
                // because UnmountBlockDevices removes entries from _blockDevices during the walk.
                UnmountBlockDevices("VG");
                List<string> disksMounted = _blockDevices.Keys.ToList();
                disksMounted.ForEach(UnmountBlockDevices);
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so UnmountAll does not throw to its caller.
                // Keys after the failing one are left in place.
                Logger.Get().WriteError("LFLRS unmount exception: {0}", e.Message);
                Logger.Get().WriteError(e);
            }
            finally
            {
                Logger.Get().LeaveMethod("LinuxFLRService::Unmount");
            }
        }        

        #endregion

        #region Private methods

        private HostConnectionDTO GetHostConnectionDTO()
        {
            var va = GetLinuxFLRVirtualAppliance();
            // The UUID is lowercased for the IP lookup, although GetLinuxFLRVirtualAppliance
            // compares it exactly.
            var vaIpAddress = _virtualApplianceService.GetVAIPAddress(va.VirtualApplianceUUID.ToLower(), va.VAConnections[0].HostName);

            // The same trimmed root password serves both the SSH credentials on port 22 and the
            // web service credentials.
            return new HostConnectionDTO(
                vaIpAddress,
                new SshCredentialsDTO(SSH_USER, va.RootPassword.Trim(), 1, SSH_PORT),
                new WebServiceCredentialsDTO(SSH_USER, va.RootPassword.Trim(), 1)
            );
        }

        public VirtualApplianceDTO GetLinuxFLRVirtualAppliance()
        {
            var virtualAppliances = _virtualApplianceService.GetAllVirtualAppliance();
            foreach (VirtualApplianceDTO va in virtualAppliances)
            {
                // A linear search that returns the first appliance with an equal UUID, or null
                // when none matches.
                if (va.VirtualApplianceUUID == _virtualApplianceUUID)
                {
                    return va;
                }
            }

            return null;
        }

        private ICommandAdapter GetAdapter()
        {
            var credentials = GetHostConnectionDTO();
            // Each call looks up the appliance list and IP again and returns a new adapter. The
            // caller owns the adapter and must dispose it.
            return _adapterFactory.CreateInstance(credentials);
        }

        private void GetRepositoryInformation(RepositoryDTO repo, string varFilePath, out string repoString, out string relativePath, out Dictionary<string, SecureString> envVars)
        {
            _repositoryService.GetRepositoryInformation(repo, out repoString, out envVars);

            relativePath = string.Empty;
            if (!string.IsNullOrEmpty(varFilePath))            
            {
                // Keeps the directory part, so "a/b/c.var" gives "a/b". A path with no '/' makes
                // LastIndexOf return -1, and Remove then throws ArgumentOutOfRangeException.
                relativePath = varFilePath.Remove(varFilePath.LastIndexOf('/'));
            }                
        }

        private void CreatePartitionDevicesAsync(string varFileUuid, object command)
        {
            // The command is registered before it runs so UnmountBlockDevices can set Abort while
            // it is still executing.
            _vznlinuxioCommands[varFileUuid] = (ShellCommandVaVznlinuxio)command;

            using (var adapter = GetAdapter())
            {
                try
                {
                    // This blocks for up to the timeout. Errors are only logged here, so Mount
                    // learns of a failure only through its wait on Attached.
                    adapter.ExecuteBlocking((ShellCommandVaVznlinuxio)command, _vznlinuxioTimeout).ToString();
                }
                catch (Exception e)
                {
                    Logger.Get().WriteError(e);
                }
            }
        }

        #endregion

        #region Vz.Shell helper methods

        private void MountBlockDevices(List<ShellCommandBlkid.BlockDevice> blockDevices, string key)
        {
            if (blockDevices.Count > 0)
            {
                blockDevices.ForEach(bd => Logger.Get().WriteDebug("VzBlockDevice {0} {1} {2}", bd.Name, bd.Type, bd.Uuid));
            }
            else
            {
                Logger.Get().WriteWarning("Var file has no supported Linux partitions.");
            }

            // Replaces any earlier list under this key. A second mount with the same key forgets
            // devices recorded before.
            _blockDevices[key] = new List<ShellCommandBlkid.BlockDevice>();
            foreach (var bd in blockDevices)
            {
                if (!_supportedFileSystems.Contains(bd.Type))
                {
                    Logger.Get().WriteWarning("Skipping unsupported filesystem {0} for LFLR", bd.Type);
                    continue;
                }

                // The device is recorded before the mount attempt, so even a device whose mount
                // fails is later unmounted and its folder removed.
                _blockDevices[key].Add(bd);
                var folder = MountFolderForBlockDevice(bd);
                var adapter = GetAdapter();
                try
                {
                    adapter.Execute(new ShellCommandMkdir(folder) { MakeParentDirectories = true });
                    // An ntfs device would be mounted read-only with the ntfs-3g type. Every other
                    // type keeps its blkid name and is mounted read-write.
                    string type = (bd.Type == "ntfs" ? "ntfs-3g" : bd.Type);
                    bool readOnly = (bd.Type == "ntfs");

                    try
                    {
                        adapter.Execute(new ShellCommandMount(bd.FullName, folder) { Type = type, ReadOnly = readOnly });
                    }
                    catch (Exception)
                    {
                        // If the blkid doesn't know about it, it's likely that the file system is dirty,
                        // fix it and remount.
                        if (type != "ntfs-3g")
                        {
                            // For non-ntfs types a failed mount triggers fsck and one more mount,
                            // neither of which throws. If the device still will not mount, its
                            // empty folder remains and the loop moves on.
                            adapter.ExecuteNoThrow(new ShellCommandFsck(bd.FullName));
                            adapter.ExecuteNoThrow(new ShellCommandMount(bd.FullName, folder) { Type = type, ReadOnly = readOnly });
                        }
                        else
                        {
                            // An ntfs mount failure is rethrown, and the devices after it in the
                            // list are not mounted.
                            throw;
                        }
                    }
                }
                finally
                {
                    if (adapter != null)
                    {
                        adapter.Dispose();
                    }
                }
            }            
        }

        private void UnmountBlockDevices(string key)
        {
            if (_blockDevices.ContainsKey(key))
            {
                using (var adapter = GetAdapter())
                {
                    // Each device gets a lazy unmount. After that, each folder is removed
                    // recursively and forcibly. One adapter serves the whole key.
                    _blockDevices[key].ForEach(bd =>
                        adapter.ExecuteNoThrow(new ShellCommandUmount(bd.FullName) { Lazy = true }));
                    _blockDevices[key].ForEach(bd =>
                        adapter.ExecuteNoThrow(new ShellCommandRm(MountFolderForBlockDevice(bd))
                        { Recursive = true, Force = true }));
                }
                _blockDevices[key].Clear();
                // After the list is cleared and removed, a repeated call for this key skips the
                // unmount step.
                _blockDevices.Remove(key);
            }
            if (_vznlinuxioCommands.ContainsKey(key))
            {
                Logger.Get().WriteDebug("ABORTing vznlinuxio {0}", key);
                // Asks the running attach command for this image to stop. "VG" never has an attach
                // command, so this step is skipped for it.
                _vznlinuxioCommands[key].Abort = true;
                _vznlinuxioCommands.Remove(key);
            }
        }

        private static string MountFolderForBlockDevice(ShellCommandBlkid.BlockDevice bd)
        {
            // A device named sda1 maps to /tmp/vzmount/sda1. The folder depends only on the device
            // name, not on the key.
            return string.Format("/tmp/vzmount/{0}", bd.Name);
        }

        private void GetBlockDevices(ICommandAdapter adapter, string deviceFilter, ref List<ShellCommandBlkid.BlockDevice> blockDevices)
        {
            var command = new ShellCommandBlkid(deviceFilter);

            // A string result is treated as an error message. It is logged and the command is
            // retried once with the same 30 second timeout. If the retry also returns a string, an
            // exception is thrown.
            var exec = adapter.Execute(command, 30 * 1000 /*ms*/);
            if (exec is string)
            {
                Logger.Get().WriteWarning(string.Format("ShellCommandBlkid: '{0}' ... Command will be retried.", exec as string));
                exec = adapter.Execute(command, 30 * 1000 /*ms*/); // Sometimes it requests a couple of times.
                if (exec is string)
                {
                    throw new Exception(string.Format("ShellCommandBlkid: '{0}'", exec as string));
                }
            }
            // Results are appended to the caller's list, so the volume group loop collects every
            // group into one list.
            blockDevices.AddRange(command.VzBlockDevices);
        }

        #endregion
    }    
}
