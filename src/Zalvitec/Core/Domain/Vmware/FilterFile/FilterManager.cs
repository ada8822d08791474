/*
 * Bundles the shell command adapter, the file manager and the location that filter generators use,
 * and can only be built through its factory methods. Each factory maps the connection to SSH
 * credentials with AutoMapper and creates the shell adapter from them. The factories differ only
 * in the file manager and location they set.
 */
using AutoMapper;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.Core.Domain.Vmware.FilterFile
{
    public class FilterManager
    {
        internal ICommandAdapter ShellManager { get; private set; }
        internal IFilterFileManager FileManager { get; private set; }
        internal OperationLocation Location { get; private set; }
        
        private FilterManager() {}
        
        /// <summary>
        /// Files go under the scratch path when both sourceDiskMountFolder and uuid are non-empty,
        /// and under /tmp/ otherwise.
        /// </summary>
        public static FilterManager GetEsxFileShellManager(IAdapterFactory adapterFactory, ISshConnection connection, string sourceDiskMountFolder, string uuid)
        {
            IHostSshCredentials credentials = Mapper.Map<ISshConnection, IHostSshCredentials>(connection);
            var manager = new FilterManager
            {
                Location = OperationLocation.Esx,
                FileManager = new EsxFileManager(adapterFactory, credentials, sourceDiskMountFolder, uuid),
                ShellManager = adapterFactory.CreateInstance(credentials)
            };
            return manager;
        }

        public static FilterManager GetEsxFileShellManager(IAdapterFactory adapterFactory, HostConnection connection)
        {
            IHostSshCredentials credentials = Mapper.Map<HostConnection, IHostSshCredentials>(connection);
            var manager = new FilterManager
            {
                Location = OperationLocation.Esx,
                FileManager = new EsxFileManager(adapterFactory, connection),
                ShellManager = adapterFactory.CreateInstance(credentials)
            };
            return manager;
        }

        /// <summary>
        /// Shell commands still go through the adapter built from the host credentials, while
        /// LocalFileManager writes and removes files on this machine.
        /// </summary>
        public static FilterManager GetLocalFileShellManager(IAdapterFactory adapterFactory, HostConnection connection)
        {
            IHostSshCredentials credentials = Mapper.Map<HostConnection, IHostSshCredentials>(connection);
            var manager = new FilterManager
            {
                Location = OperationLocation.Local,
                FileManager = new LocalFileManager(),
                ShellManager = adapterFactory.CreateInstance(credentials)
            };
            return manager;
        }

        /// <summary>
        /// FilterFileGenerator rejects generators whose location is Unset or differs from the first
        /// one's; the factories here set only Esx or Local.
        /// </summary>
        public enum OperationLocation
        {
            Unset,
            Esx,
            Local,
            Proxy
        }
    }
}
