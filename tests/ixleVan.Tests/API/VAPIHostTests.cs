using System;
using System.IO;
using System.ServiceModel;
using ixleVan.API.PowerShell;
using Xunit;
using Client = ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.Tests.API
{
    /// <summary>
    /// The vAPI service hosts the WCF services VAPIHost and VApiService; the ixleVan cmdlets reach VAPIHost through
    /// VAPIHostClientFactory, over basicHttp at the address their configuration names.
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class VAPIHostTests
    {
        /// <summary>
        /// Opens the vAPI service's two service hosts as its Program does: a ServiceHost over each service type, with the
        /// endpoints of the program's App.config (this object runs in an application domain that reads that file).
        /// </summary>
        public class VApiServiceHosts : MarshalByRefObject
        {
            private ServiceHost _serviceHost;
            private ServiceHost _apiHost;

            public void Open()
            {
                _serviceHost = new ServiceHost(typeof(ixleVan.API.Services.VAPIHost));
                _serviceHost.Open();

                _apiHost = new ServiceHost(typeof(ixleVan.API.VApiService));
                _apiHost.Open();
            }

            public void Close()
            {
                _serviceHost.Close();
                _apiHost.Close();
            }
        }

        private static string FindInRepository(string relativePath)
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, relativePath);
                if (File.Exists(path))
                {
                    return path;
                }
            }
            throw new FileNotFoundException(relativePath);
        }

        /// <summary>
        /// GetConnections through the cmdlets' client: the vAPI service asks the ixleVan service over Remoting for the
        /// connections; with no ixleVan service running here its answer is its fault "Unable to get list of connections."
        /// </summary>
        [Fact]
        public void GetConnections_ThroughTheCmdletsClient_GetsTheServicesAnswer()
        {
            var setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = FindInRepository(Path.Combine("build", "VAPIService", "App.config"))
            };
            AppDomain serviceDomain = AppDomain.CreateDomain("vAPIService", null, setup);
            try
            {
                var hosts = (VApiServiceHosts)serviceDomain.CreateInstanceAndUnwrap(typeof(VApiServiceHosts).Assembly.FullName, typeof(VApiServiceHosts).FullName);
                hosts.Open();
                try
                {
                    Client.IVAPIHost client = VAPIHostClientFactory.Create();
                    Assert.IsType<Client.VAPIHostClient>(client);

                    var fault = Assert.Throws<FaultException<Client.VAPIFaultContract>>(() => client.GetConnections(Client.ConnectableType.All));
                    Assert.StartsWith("Unable to get list of connections.", fault.Detail.Message);

                    ((ICommunicationObject)client).Abort();
                }
                finally
                {
                    hosts.Close();
                }
            }
            finally
            {
                AppDomain.Unload(serviceDomain);
            }
        }
    }
}
