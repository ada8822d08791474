/*
 * Bundles a file manager, a shell command adapter and an operation location, chosen by one of
 * three factory methods. The ESX and virtual appliance variants differ only in Location: both use
 * EsxFileManager and an adapter created from SSH credentials. The local variant uses
 * LocalFileManager and an adapter created without credentials.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.ixleVan.Domain.Engine.FilterFile
{
    public class FilterManager
    {
        public enum OperationLocation
        {
            /// <summary>
            /// This is the default value. None of the constructors assign it, and
            /// FilterFileGenerator rejects generators whose manager reports it.
            /// </summary>
            Unset = 0,
            Esx,
            Local,
            VirtualAppliance
        }
        

        public static FilterManager GetEsxFileShellManager(IAdapterFactory adapterFactory, IHostSshCredentials sshCredentials)
        {
            return new FilterManager(adapterFactory, sshCredentials, false);
        }

        /// <summary>
        /// The connection argument is not used; only the adapter factory matters.
        /// </summary>
        public static FilterManager GetLocalFileShellManager(IAdapterFactory adapterFactory, HostConnectionDTO connection)
        {
            return new FilterManager(adapterFactory);
        }

        public static FilterManager GetVirtualApplianceFileShellManager(IAdapterFactory adapterFactory, IHostSshCredentials sshCredentials)
        {
            return new FilterManager(adapterFactory, sshCredentials, true);
        }

        private FilterManager(IAdapterFactory adapterFactory, IHostSshCredentials sshCredentials, bool forVa)
        {
            Location = forVa ? OperationLocation.VirtualAppliance : OperationLocation.Esx;
            FileManager = new EsxFileManager(adapterFactory, sshCredentials);
            ShellManager = adapterFactory.CreateInstance(sshCredentials);
        }

        private FilterManager(IAdapterFactory adapterFactory)
        {
            Location = OperationLocation.Local;
            FileManager = new LocalFileManager();
            ShellManager = adapterFactory.CreateInstance();
        }

        //properties
        internal ICommandAdapter ShellManager { get; private set; }
        internal IFilterFileManager FileManager { get; private set; }
        internal OperationLocation Location { get; private set; }
    }
}
