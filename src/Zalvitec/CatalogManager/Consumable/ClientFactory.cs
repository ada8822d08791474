/*
 * Builds catalog managers wired to a WCF HTTP client, using the "Catalog" configuration section
 * or, when it is absent, its defaults. The constructor prepares the working directory and the
 * path-token filter file once and hands both to a single capturer factory. Every manager created
 * afterwards shares that factory. CreateCatalogService builds an unsecured WSHttpBinding client
 * for BaseAddress joined with the service name, plus a watchdog on that endpoint's host and port,
 * and passes both to a new CapturingCatalogManager.
 */
using System;
using System.Configuration;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Zalvitec.CatalogManager.Consumable.Capture;
using Zalvitec.CatalogManager.Consumable.Configuration;
using Zalvitec.CatalogManager.Consumable.Generated;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.CatalogManager.Consumable
{
    public class ClientFactory : ICatalogManagerFactory
    {
        #region Fields

        private readonly CatalogConfigSection config;
        private CatalogCapturerFactory capturerFactory;

        #endregion

        #region Construction

        public ClientFactory(IAdapterFactory adapterFactory)
        {
            // A missing section yields a fresh CatalogConfigSection, so every property returns its
            // declared default.
            this.config = (CatalogConfigSection) ConfigurationManager.GetSection("Catalog") ?? new CatalogConfigSection();

            // The directory is created and its ACL adjusted before the capturer factory is built
            // with its full path.
            var cap = this.SetupWorkingDirectory(this.config.WorkingDirectory);
            var filter = this.GetPathTokenFilterFile(this.config.PathFilterTokensFilePath);

            this.capturerFactory = new CatalogCapturerFactory(adapterFactory, cap.FullName, filter);
        }

        /// <summary>
        /// Make sure the working directory exists and has proper security attributes.
        /// </summary>
        private DirectoryInfo SetupWorkingDirectory(string workingDirectoryPath)
        {
            var workingDirectory = new DirectoryInfo(workingDirectoryPath);

            Logger.Get().WriteDebug("Working directory:  {0}", workingDirectory.FullName);

            if (!workingDirectory.Exists)
            {
                workingDirectory.Create();
                Logger.Get().WriteDebug("Working directory created");
            }

            if (Environment.OSVersion.Platform != PlatformID.Win32NT) // ACLs are Windows'; elsewhere the folder is readable already
                return workingDirectory;

            var everyOneSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            var everyOneAccount = everyOneSid.Translate(typeof(NTAccount)) as NTAccount;

            // Grants read access to the world group on files created inside the directory
            // (ObjectInherit with InheritOnly), not on the directory itself or on subfolders.
            var permissionsRule = new FileSystemAccessRule(
                everyOneAccount.Value,
                FileSystemRights.Read,
                InheritanceFlags.ObjectInherit,
                PropagationFlags.InheritOnly,
                AccessControlType.Allow
            );

            // The rule is added to the existing ACL rather than replacing it, then written back in
            // one SetAccessControl call.
            var dirSecurity = workingDirectory.GetAccessControl();
            dirSecurity.AddAccessRule(permissionsRule);

            workingDirectory.SetAccessControl(dirSecurity);

            Logger.Get().WriteDebug("Permissions set on working directory");

            return workingDirectory;
        }

        /// <summary>
        /// Returns the configured path when the file exists; otherwise logs an error and returns an
        /// empty string, which the capturer factory then receives. A relative path such as the
        /// default is resolved by File.Exists against the process's current directory.
        /// </summary>
        protected virtual string GetPathTokenFilterFile(string pathFromConfig)
        {
            Func<string, string> filterErrorHandler = (path) =>
            {
                Logger.Get().WriteError("Path specified for path token filtering ({0}) does not exist;  it will be ignored", path);
                return string.Empty;
            };

            if (!File.Exists(pathFromConfig))
            {
                return filterErrorHandler.Invoke(pathFromConfig);
            }

            return pathFromConfig;
        }

        #endregion

        #region ICatalogManagerFactory

        public ICatalogManager CreateCatalogService()
        {
            // No transport or message security; five-minute send and receive timeouts and an
            // int.MaxValue message size limit allow long calls and large replies.
            var binding = 
                new WSHttpBinding(SecurityMode.None)
                {
                    SendTimeout = new TimeSpan(0, 5, 0),
                    ReceiveTimeout = new TimeSpan(0, 5, 0),
                    MaxReceivedMessageSize = int.MaxValue
                };
            var endpointAddress = new EndpointAddress(this.BuildAddress(this.config.CatalogConfig.ServiceName));

            Logger.Get().WriteDebug("Connecting to endpoint at {0}", endpointAddress.ToString());

            var client = new CatalogManagerClient(binding, endpointAddress);
            // The watchdog checks the same host and port the client calls, taken from the
            // endpoint's listen URI.
            var watchdog = new ServiceWatchdog(client.Endpoint.ListenUri.Host, client.Endpoint.ListenUri.Port);

            // Every manager shares the capturer factory built in the constructor but gets its own
            // client and watchdog.
            return new CapturingCatalogManager(client, this.capturerFactory, watchdog);
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Joins with a single slash, so a BaseAddress ending in '/' produces a double slash before
        /// the service name.
        /// </summary>
        private string BuildAddress(string serviceName)
        {
            return string.Join("/", this.config.BaseAddress, serviceName);
        }
        #endregion
    }
}
