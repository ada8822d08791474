/*
 * Manages a .NET Remoting client connection to a service. It reads the location and port from
 * local settings and registers one IPC or TCP channel with a server-side binary formatter, so the
 * service can call back into the client. It then obtains proxies for client registration and
 * licensing. Start must run before RegisterClient, SetServiceLogging and GetServiceLog, because
 * these use the registration proxy. Stop unregisters the client and drops the proxies but leaves
 * the channel registered, so a later Start reuses it.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using Zalvitec.Logging;
using Zalvitec.Common;
using System.Security.Principal;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Exceptions.Facade;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.Service
{
    public class ServiceManager
    {
        #region Fields
        /// <summary>
        /// Created eagerly and returned by Get; the public constructor still allows other
        /// instances.
        /// </summary>
        private static readonly ServiceManager __instance = new ServiceManager();

        private string _location = String.Empty;
        private string _port = String.Empty;

        private IChannel _channel;
        /// <summary>
        /// Once set, this flag is never cleared, so each instance registers a channel at most once,
        /// even across Stop and Start.
        /// </summary>
        private bool _isChannelRegistered;

        private IClientRegistration _clientRegistration;
        #endregion

        #region Properties
        /// <summary>
        /// Null until Start creates the proxy, and null again after Stop.
        /// </summary>
        internal ILicensingProvider RemoteLicenseService { get; private set; }
        /// <summary>
        /// Refreshed only after a successful registration and after support logging is changed.
        /// </summary>
        public ServiceSettingsDTO ServiceSettings { get; private set; }
        #endregion

        #region Public Methods
        public static ServiceManager Get()
        {
            return __instance;
        }

        public ServiceManager()
        {
            IsRemotingInitialized = false;
            RemoteLicenseService = null;
        }

        /// <summary>
        /// A repeated call while initialized does nothing; otherwise opens the channel and creates
        /// both proxies.
        /// </summary>
        public void Start()
        {
            if (IsRemotingInitialized)
            {
                return;
            }

            InitializeRemoting();
            IsRemotingInitialized = true;
        }

        /// <summary>
        /// Opens the channel but creates no proxies, so RegisterClient, SetServiceLogging and
        /// GetServiceLog need Start instead.
        /// </summary>
        public void StartWithoutClientRegistration()
        {
            if (IsRemotingInitialized)
            {
                return; 
            }

            Connect();
            IsRemotingInitialized = true;
        }

        /// <summary>
        /// Registers the callback under its own identifier. If the service refuses, settings stay
        /// unchanged and ServiceNotStartedException is thrown.
        /// </summary>
        public void RegisterClient(IClientCallback callback)
        {
            Logger.Get().EnterMethod("ServiceManager::RegisterClient");
            bool registered;
            try
            {
                registered = _clientRegistration.RegisterClient(callback.ClientIdentifier, callback);
                if (registered)
                {
                    ServiceSettings = _clientRegistration.CurrentServiceSettings();
                }
                else
                {
                    Logger.Get().WriteDebug("Unable to register client");
                    Logger.Get().LeaveMethod("ServiceManager::RegisterClient");
                    throw new ServiceNotStartedException("Unable to register the client, please ensure the service is in a started state.");
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("ServiceManager::RegisterClient");
            }
        }

        public void SetServiceLogging(bool enable)
        {
            // The settings are read again afterwards so that ServiceSettings reflects the new
            // logging state.
            _clientRegistration.SetupSupportLogging(enable);
            ServiceSettings = _clientRegistration.CurrentServiceSettings();
        }

        public string GetServiceLog()
        {
            return _clientRegistration.GetSupportLog();
        }

        /// <summary>
        /// Does nothing unless a start ran. The channel stays registered after this.
        /// </summary>
        public void Stop()
        {
            if (!IsRemotingInitialized)
            {
                return;
            }

            UninitializeRemoting();
            IsRemotingInitialized = false;
        }

        public bool IsRemotingInitialized { get; private set; }
        #endregion

        #region Private Methods
        private void Connect()
        {
            _location = LocalSettings.ServiceLocation;
            _port = LocalSettings.LocalPort;

            establishChannel();
        }

        private void InitializeRemoting()
        {
            Logger.Get().EnterMethod("ServiceManager::InitializeRemoting");

            Connect();

            Logger.Get().WriteDebug("Initiating proxies");
            Type clientRegistrationType = typeof(IClientRegistration);
            Type remoteLicensingType = typeof(ILicensingProvider);
            // Activator.GetObject only builds a proxy for the location plus the type's URI, so an
            // unreachable service shows up on the first call made through it.
            _clientRegistration = (IClientRegistration)Activator.GetObject(clientRegistrationType, _location + URICreator.GetURI(clientRegistrationType));
            RemoteLicenseService = (ILicensingProvider)Activator.GetObject(remoteLicensingType, _location + URICreator.GetURI(remoteLicensingType));

            Logger.Get().LeaveMethod("ServiceManager::InitializeRemoting");
        }

        private void establishChannel()
        {
            if (_isChannelRegistered)
            {
                return;
            }

            // The server sink lets this client channel accept incoming calls, such as the callback
            // passed to RegisterClient; the Low filter level limits which types those calls may
            // deserialize.
            var serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Low;


            IDictionary properties = new Hashtable();

            // Resolving Everyone from its well-known SID yields the local account name whatever
            // the system language.
            SecurityIdentifier worldSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            string everyone = worldSid.Translate(typeof(NTAccount)).ToString();

            properties["authorizedGroup"] = everyone;
            properties["port"] = _port;

            // A location starting with "ipc" in any letter case selects an IpcChannel; any other
            // location selects a TcpChannel on _port.
            if (_location.ToLower().StartsWith("ipc"))
            {
                // A fresh GUID gives each client its own pipe name, so several clients on one
                // machine do not collide.
                properties["portName"] = "IxleVanClient" + Guid.NewGuid().ToString();
                _channel = new IpcChannel(properties, null, serverProvider);
            }
            else
            {
                _channel = new TcpChannel(properties, null, serverProvider);
            }

            ChannelServices.RegisterChannel(_channel, false);
            _isChannelRegistered = true;
        }

        private void UninitializeRemoting()
        {
            try
            {
                if (_clientRegistration != null)
                {
                    // Unregisters the identifier of the shared ClientCallBack, not the callback
                    // given to RegisterClient, so the two must match.
                    _clientRegistration.UnregisterClient(ClientCallBack.Get().ClientIdentifier);
                }
            }
            catch (RemotingException e)
            {
                // An unreachable service is only logged, so the proxies below are still cleared.
                Logger.Get().WriteError(e.Message + " This may occur if the application is closing and the service is not running.  In this case we don't need to worry about unregistering and can continue on are way.");
                Logger.Get().WriteError(e);
            }

            _clientRegistration = null;

            RemoteLicenseService = null;
        }
        #endregion
    }
}
