using System;
using System.Collections.Generic;
using System.IO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.FLR;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Services
{
    /// <summary>
    /// Windows file-level restore on this machine: mounts a save point's virtual disks (through the FLR controller's disk
    /// image service), lists their volumes, gives each volume a mount directory, and unmounts them all at the end.
    /// </summary>
    public class WindowsFLRService : IWindowsFLRProvider, IDisposable
    {
        private readonly Controller _controller = new Controller();
        private readonly Dictionary<string, DiskImageContainer> _mounted = new Dictionary<string, DiskImageContainer>();

        /// <summary>
        /// Mounts the virtual disk of a save point (uuid: the disk's id in the save point; env: the repository's connect
        /// options; repo: the repository user; relativePath: the disk's folder in the repository).
        /// </summary>
        public void Mount(string uuid, string env, string repo, string relativePath, Guid repoId)
        {
            lock (_mounted)
            {
                if (_mounted.ContainsKey(uuid))
                    return;

                ControllerReturnObject result = _controller.Mount(uuid, env, repo, relativePath, repoId);
                if (!result.Success)
                    throw new InvalidOperationException(result.ErrorMessage);
                _mounted[uuid] = result.DiskImageContainerPointer;
            }
        }

        /// <summary>
        /// Gives a mounted volume a directory to be browsed under (one per disk and volume).
        /// </summary>
        public void SetMountPath(Volume selectedVolume, string vmdkMountPath, int volumeIndex)
        {
            string path = Path.Combine(Path.Combine(Path.Combine(Path.GetTempPath(), "ixleVanFLR"), vmdkMountPath), volumeIndex.ToString());
            Directory.CreateDirectory(path);
            if (!selectedVolume.SetMountPath(path + "\\"))
                throw new InvalidOperationException(string.Format("Unable to mount volume {0} at {1}", volumeIndex, path));
        }

        public void UnmountAll()
        {
            lock (_mounted)
            {
                foreach (KeyValuePair<string, DiskImageContainer> mounted in _mounted)
                {
                    if (!mounted.Value.UnmountAll())
                        Logger.Get().WriteError("Unable to unmount the disk {0}", mounted.Key);
                }
                _mounted.Clear();
            }
        }

        /// <summary>
        /// The volumes of a mounted disk.
        /// </summary>
        public List<Volume> GetVolumes(string uuid)
        {
            List<Volume> volumes = new List<Volume>();
            DiskImageContainer container;
            lock (_mounted)
            {
                if (!_mounted.TryGetValue(uuid, out container))
                    return volumes;
            }
            foreach (DiskImage diskImage in container)
                volumes.AddRange(diskImage);
            return volumes;
        }

        public void Dispose()
        {
            UnmountAll();
            _controller.Dispose();
        }
    }
}
