/*
 * Stores, removes and names filter files on an ESX host through EsxHostFileManager, which either
 * constructor builds from SSH credentials.
 */
using AutoMapper;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Vmware;

namespace Zalvitec.Core.Domain.Vmware.FilterFile
{
    internal class EsxFileManager: IFilterFileManager
    {
        private readonly EsxHostFileManager _hostFileMan;
        private const string _baseDir = "/tmp/";
        private readonly string _uuid = string.Empty;
        private readonly string _sourceDiskMountFolder = string.Empty;

        /// <summary>
        /// The mount folder and _uuid stay empty here, so every full name falls back to the /tmp/
        /// directory.
        /// </summary>
        public EsxFileManager(IAdapterFactory adapterFactory, HostConnection connection)
        {
            IHostSshCredentials credentials = Mapper.Map<HostConnection, IHostSshCredentials>(connection);
            _hostFileMan = new EsxHostFileManager(adapterFactory, credentials);
        }

        public EsxFileManager(IAdapterFactory adapterFactory, IHostSshCredentials connection, string sourceDiskMountFolder, string uuid)
        {
            _sourceDiskMountFolder = sourceDiskMountFolder;
            _uuid = uuid;
            _hostFileMan = new EsxHostFileManager(adapterFactory, connection);
        }

        public string GetFullFileName(string fileName)
        {
            // Both values must be non-empty to use the scratch path. For example, folder m, _uuid
            // u and file f.vztemp give /scratch/m/u/f.vztemp; otherwise the name is /tmp/f.vztemp.
            if (!string.IsNullOrEmpty(_sourceDiskMountFolder) && !string.IsNullOrEmpty(_uuid))
            {
                return string.Format("/scratch/{0}/{1}/{2}", _sourceDiskMountFolder, _uuid, fileName);
            }
            return string.Format("{0}{1}", _baseDir, fileName);
        }

        public void WriteFile(string fileName, byte[] bitmap)
        {
            _hostFileMan.WriteToFile(fileName, bitmap);
        }

        public void RemoveFile(string fileName)
        {
            _hostFileMan.RemoveFile(fileName);
        }
    }
}
