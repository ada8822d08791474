/*
 * Builds the WCF client through which each cmdlet shown here reaches the remote host service, and
 * registers the assembly as a PowerShell snap-in. Create reads the API configuration and takes the
 * address of the first client endpoint listed under system.serviceModel/client. It pairs that
 * address with a binding built in code. Each cmdlet calls Create at the start of ProcessRecord and
 * Dispose in its finally block, so a new client is made for every pipeline record.
 */
using System.ComponentModel;
using System.Management.Automation;
using System.ServiceModel;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell {
    #region Factory
    public class VAPIHostClientFactory {
        /// <summary>
        /// Returns a new client on every call, with nothing cached. It throws ArgumentException
        /// when the client section or an endpoint element is missing, and the calling cmdlets turn
        /// that into a non-terminating error record.
        /// </summary>
        public static IVAPIHost Create() {
            System.Configuration.Configuration c = ABapiConfiguration.GetApiConfiguration();
            var serviceModelConfigSect = c.GetSection("system.serviceModel/client");
            if (serviceModelConfigSect == null)
                throw new System.ArgumentException
                    ("Unable to get the servicemodel configuration group.");
            System.ServiceModel.Configuration.ChannelEndpointElement endpointConfig = null;
           
            // Each level is checked for null, so a configuration without endpoint elements ends in
            // the ArgumentException below rather than a NullReferenceException.
            if (serviceModelConfigSect.ElementInformation != null && serviceModelConfigSect.ElementInformation.Properties != null)
            {
                if (serviceModelConfigSect.ElementInformation.Properties[string.Empty] != null)
                {
                    var endpoints =
                        serviceModelConfigSect.ElementInformation.Properties[string.Empty].Value as
                        System.ServiceModel.Configuration.ChannelEndpointElementCollection;
                    if (endpoints != null && endpoints.Count > 0)
                    {
                        // Only the first endpoint is used. For example, with two client endpoints
                        // configured, the second is never read.
                        endpointConfig = endpoints[0];
                    }
                }
            }

            if (endpointConfig == null)
                throw new System.ArgumentException
                ("Unable to find any endpoint elements in the configuration section.");

            #region vapi client
            // Only the address is taken from the configured endpoint; its binding and behaviour
            // settings are not read.
            var endpointAddress = new System.ServiceModel.EndpointAddress(endpointConfig.Address);

            // The binding is fixed in code: plain HTTP with security mode None, five-minute send
            // and receive timeouts so long-running calls are not cut off early, and a receive
            // limit of int.MaxValue so large result arrays are accepted.
            var service = new ixleVan.API.PowerShell.vAPIService.VAPIHostClient
                (new System.ServiceModel.BasicHttpBinding(System.ServiceModel.BasicHttpSecurityMode.None)
                {
                    SendTimeout = new System.TimeSpan(0, 5, 0),
                    ReceiveTimeout = new System.TimeSpan(0, 5, 0),
                    MaxReceivedMessageSize = int.MaxValue
                }, endpointAddress);
            #endregion vapi client
            return service;
        }
        #endregion Factory

        public static void Dispose()
        {
           
        }

    }
    #region CMDLET snapin config
    /// <summary>
    /// Here the PowerShell snapin is defined.
    /// </summary>
    [RunInstaller(true)]
    public class vAPISnapIn : System.Management.Automation.PSSnapIn
    {
        /// <summary>
        /// Name of the snapin
        /// </summary>
        public override string Name { get { return "ixleVan.API.PowerShell"; } }

        /// <summary>
        /// Vendor description of the snapin
        /// </summary>
        public override string Vendor { get { return "Example Vendor"; } }

        /// <summary>
        /// PowerShell reads the *Resource properties as "resource base name,resource name" pairs to
        /// look up text in the assembly's resources.
        /// </summary>
        public override string VendorResource { get { return "ixleVan.API.PowerShell,Zalvitec Inc."; } }

        /// <summary>
        /// Description of the snapin
        /// </summary>
        public override string Description { get { return "Registers the CmdLets and Providers in this assembly"; } }

        public override string DescriptionResource { get { return "ixleVan.API.PowerShell,Registers the CmdLets and Providers in this assembly"; } }
    }

    #endregion CMDLET snap in
}
