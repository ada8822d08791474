using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Web.Services.Protocols;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.Vmware.Vim;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using VimVersion = Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.VimVersion;


namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    /// <summary>
    /// Wrapper class to manage internal VIM connector class
    /// </summary>
    public class VimConnector : IDisposable
    {
        #region Declarations

        /// <summary>
        /// Reads value from app.config (InventoryLoadTimeOut). Amount of time, in seconds, to wait for VC inventory to load.         
        /// <remarks>Increase this value if you receive WebException alerts.</remarks>
        /// </summary>
        private static readonly int _inventoryLoadTimeOut = AppConfigHelper.GetValue("InventoryLoadTimeOut", -1);
        /// <summary>
        /// Default timeout (in milliseconds)
        /// </summary>
        public static int DEFAULT_TIMEOUT = _inventoryLoadTimeOut == -1 ? _inventoryLoadTimeOut : _inventoryLoadTimeOut * 1000;
        /// <summary>
        /// Amount of time passed before the connection is expired and should be disposed
        /// </summary>
        private const int CONNECTOR_EXPIRATION_TIME = 60000; // 1 minute
        /// <summary>
        /// Indefinite timeout value
        /// </summary>
        private const int CONNECTOR_INFINITE_TIME = -1; // timer timeout for indefinite

        /// <summary>
        /// Default pooling behavior for new connections
        /// </summary>
        public const bool DEFAULT_POOLING = true;

        #region version



        private const string FullName_Version50 = "VMware ESX 5.0.0 build";
        private const string ApiVersion_Version50 = "5.0";

        private const string FullName_Version40 = "VMware ESX 4.0.0 build";
        private const string ApiVersion_Version40 = "4.0";

        private const string FullName_Version25 = "VMware ESX Server 3.5.0 build";
        private const string ApiVersion_Version25 = "2.5";

        #endregion

        /// <summary>
        /// Internal pool for connections
        /// </summary>
        /// <remarks>Connections must timeout (untouched) after more than 1 minute or force dispose via the GarbageCollector</remarks>
        private static System.Collections.Generic.Dictionary<WebServiceConnectionDTO, System.Collections.Generic.List<VimInternalConnector>> _internalPool =
            new System.Collections.Generic.Dictionary<WebServiceConnectionDTO, System.Collections.Generic.List<VimInternalConnector>>();
        /// <summary>
        /// Queue to track expirations
        /// </summary>
        private static System.Collections.Generic.List<VimInternalConnector> _expirationQueue =
            new System.Collections.Generic.List<VimInternalConnector>();
        /// <summary>
        /// Timeout for next connection to expire
        /// </summary>
        private static System.Threading.Timer _expireConnectorTimer = new Timer(ExpireConnector, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        /// <summary>
        /// The next connector to be expired
        /// </summary>
        private static VimInternalConnector _nextExpirationConnector = null;
        /// <summary>
        /// Dictionary to map a url to a specific version of the api
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _serviceVersions = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// Custom sorting comparer for internal connectors
        /// </summary>
        private class QueueSorter : System.Collections.Generic.IComparer<VimInternalConnector>
        {
            /// <summary>
            /// Compares the LastUseTime of each queue entry
            /// </summary>
            /// <param name="x">First queue entry</param>
            /// <param name="y">Second queue entry</param>
            /// <returns>Integer that indicates the order of the queue entries</returns>
            public int Compare(VimInternalConnector x, VimInternalConnector y)
            {
                return DateTime.Compare(x.LastUseTime, y.LastUseTime);
            }
        }


        /// <summary>
        /// Actual connection class to manage
        /// </summary>
        private class VimInternalConnector
        {
            private const string VirtSessionEstablishmentRetriesAppConfigKey = "VirtSessionEstablishmentRetries";
            private const string VirtSessionEstablishmentWaitTimeAppConfigKey = "VirtSessionEstablishmentWaitTime";
            private const string VirtLoginRetriesAppConfigKey = "VirtLoginRetries";
            private const string VirtLoginWaitTimeAppConfigKey = "VirtLoginWaitTime";

            public const int VIRT_SESSION_ESTABLISHMENT_RETRIES = 5;
            public const int VIRT_SESSION_ESTABLISHMENT_WAIT_TIME = 100; // milliseconds

            public const int VIRT_LOGIN_RETRIES = 3;
            public const int VIRT_LOGIN_WAIT_TIME = 250; // milliseconds

            private IVimService _service;
            private IVimServiceContent _serviceContent;
            private readonly WebServiceConnectionDTO _connectionInfo;
            private bool _isConnected;
            private int _timeout;
            /// <summary>
            /// Tells if connection is currently being used
            /// </summary>
            private bool _isInUse;

            public static readonly int SessionEstablishmentRetries;
            public static readonly int SessionEstablishmentWait;
            private static readonly int LoginRetries;
            private static readonly int LoginWait;

            static VimInternalConnector()
            {
                SessionEstablishmentRetries = AppConfigHelper.GetValue(VirtSessionEstablishmentRetriesAppConfigKey, VIRT_SESSION_ESTABLISHMENT_RETRIES);
                SessionEstablishmentWait = AppConfigHelper.GetValue(VirtSessionEstablishmentWaitTimeAppConfigKey, VIRT_SESSION_ESTABLISHMENT_WAIT_TIME);

                LoginRetries = AppConfigHelper.GetValue(VirtLoginRetriesAppConfigKey, VIRT_LOGIN_RETRIES);
                LoginWait = AppConfigHelper.GetValue(VirtLoginWaitTimeAppConfigKey, VIRT_LOGIN_WAIT_TIME);
            }

            /// <summary>
            /// Default constructor
            /// </summary>
            /// <param name="connectionInfo">Connection information</param>
            /// <param name="timeout">Timeout for service calls</param>
            public VimInternalConnector(WebServiceConnectionDTO connectionInfo, int timeout)
                : this(connectionInfo, timeout, "2.0")
            {
            }

            private DateTime _lastUseTime = DateTime.MinValue;

            /// <summary>
            /// Default constructor
            /// </summary>
            /// <param name="connectionInfo">Connection information</param>
            /// <param name="timeout">Timeout for service calls</param>
            /// <param name="version">template version of the service</param>
            public VimInternalConnector(WebServiceConnectionDTO connectionInfo, int timeout, string version)
            {
                _timeout = timeout;

                if (connectionInfo == null)
                    throw new ArgumentNullException("connectionInfo");

                if (string.IsNullOrEmpty(version))
                    version = "2.0";
                _connectionInfo = connectionInfo;

                switch (version)
                {
                    case ApiVersion_Version25:
                        Connect25();
                        break;
                    case ApiVersion_Version40:
                        Connect40();
                        break;
                    case ApiVersion_Version50:
                    case "X.X":
                        Connect50();
                        break;
                    default:
                        Connect();
                        break;
                }
            }

            /// <summary>
            /// Finalizer
            /// </summary>
            ~VimInternalConnector()
            {
                Dispose(false);
            }

            #region Connect / Disconnect
            /// <summary>
            /// Initiates a connection to the Virtualization Service; catches connection timeouts, reconnects, and logs the user in.
            /// </summary>
            public void Connect()
            {
                if (!_isConnected)
                {
                    Logger.Get().WriteObject(string.Format("Connecting to 2.0 API on Host: {0}", _connectionInfo.Host), _connectionInfo, true);

                    VimService vimService = null;
                    ServiceContent serviceContent = null;

                    vimService = new VimService();
                    vimService.AllowAutoRedirect = true;
                    vimService.Url = VimConnector.GetServiceURL(_connectionInfo);
                    vimService.CookieContainer = new CookieContainer();
                    vimService.Timeout = Timeout;

                    var stopWatch = new Stopwatch();
                    stopWatch.Start();
                    for (int retries = SessionEstablishmentRetries; retries > -1; retries--)
                    {
                        try
                        {
                            var content = VimConnector.RetrieveServiceContent(vimService, _connectionInfo);
                            serviceContent = content;
                            break;
                        }
                        catch (WebException ex)
                        {
                            Logger.Get().WriteError("VIC connect exception: {0}", ex.Message);
                            Logger.Get().WriteError(ex);

                            if ((ex.Status != WebExceptionStatus.ProtocolError && ex.Status != WebExceptionStatus.ConnectFailure && ex.Status != WebExceptionStatus.Timeout) || retries == 0)
                            {
                                throw;
                            }
                            Thread.Sleep(SessionEstablishmentWait);
                        }
                    }
                    stopWatch.Stop();
                    Logger.Get().WriteDebug(String.Format("Elapsed time to connect: {0} seconds", stopWatch.Elapsed.TotalSeconds));
                    if (serviceContent.sessionManager == null)
                    {
                        throw new VirtualizationProviderException("Session manager failed to initialize");
                    }
                    //Try to login 
                    for (int retries = LoginRetries; ; retries--)
                    {
                        try
                        {
                            vimService.Login(serviceContent.sessionManager, _connectionInfo.WebServiceCredentials.User, _connectionInfo.WebServiceCredentials.Password, null);

                            _service = new VimService20(vimService);
                            _serviceContent = new ServiceContent20(serviceContent);
                            _isConnected = true;
                            break;
                        }
                        catch (SoapException ex)
                        {
                            if (retries == 0 || ex.Message.IndexOf("Login failed due to a bad username or password") > -1)
                            {
                                string error = string.Format("Could not log in to [{0}] as {1}", vimService.Url, _connectionInfo.WebServiceCredentials.User);
                                Logger.Get().WriteError(error);
                                Logger.Get().WriteError(ex);
                                throw new Zalvitec.Vmware.Vim.LoginFailedException(error, ex);
                            }

                            Thread.Sleep(LoginWait);
                        }
                    }
                }
            }
            //Connect overload for 2.5
            public void Connect25()
            {
                if (!_isConnected)
                {
                    Logger.Get().WriteObject(string.Format("Connecting to 2.5 API on Host: {0}", _connectionInfo.Host), _connectionInfo, true);

                    Zalvitec.Vmware.Vim25.VimService vimService = null;
                    Zalvitec.Vmware.Vim25.ServiceContent serviceContent = null;

                    vimService = new Zalvitec.Vmware.Vim25.VimService();
                    vimService.AllowAutoRedirect = true;
                    vimService.Url = VimConnector.GetServiceURL(_connectionInfo);
                    vimService.CookieContainer = new CookieContainer();
                    vimService.Timeout = Timeout;

                    var stopWatch = new Stopwatch();
                    stopWatch.Start();
                    for (int retries = SessionEstablishmentRetries; retries > -1; retries--)
                    {
                        try
                        {
                            var content = VimConnector.RetrieveServiceContent(vimService, _connectionInfo);
                            serviceContent = (Zalvitec.Vmware.Vim25.ServiceContent)new Zalvitec.Vmware.Vim.ServiceContent25(content);
                            break;
                        }
                        catch (WebException ex)
                        {
                            Logger.Get().WriteError("VIC 25 connect exception: {0}", ex.Message);
                            Logger.Get().WriteError(ex);

                            if ((ex.Status != WebExceptionStatus.ProtocolError && ex.Status != WebExceptionStatus.ConnectFailure && ex.Status != WebExceptionStatus.Timeout) || retries == 0)
                            {
                                throw;
                            }
                            Thread.Sleep(SessionEstablishmentWait);
                        }
                    }
                    stopWatch.Stop();
                    Logger.Get().WriteDebug(String.Format("Elapsed time to connect: {0} seconds", stopWatch.Elapsed.TotalSeconds));
                    if (serviceContent.sessionManager == null)
                    {
                        throw new VirtualizationProviderException("Session manager failed to initialize");
                    }
                    //Try to login 
                    for (int retries = LoginRetries; ; retries--)
                    {
                        try
                        {
                            vimService.Login(serviceContent.sessionManager, _connectionInfo.WebServiceCredentials.User, _connectionInfo.WebServiceCredentials.Password, null);

                            _service = new VimService25(vimService);
                            _serviceContent = new ServiceContent25(serviceContent);
                            _isConnected = true;
                            break;
                        }
                        catch (SoapException ex)
                        {
                            if (retries == 0 || ex.Message.IndexOf("Login failed due to a bad username or password") > -1)
                            {
                                string error = string.Format("Could not log in to [{0}] as {1}", vimService.Url, _connectionInfo.WebServiceCredentials.User);

                                throw new Zalvitec.Vmware.Vim.LoginFailedException(error, ex);
                            }

                            Thread.Sleep(LoginWait);
                        }
                    }
                }
            }
            //Connect overload for 4.0
            public void Connect40()
            {
                if (!_isConnected)
                {
                    Logger.Get().WriteObject(string.Format("Connecting to 4.0 API on Host: {0}", _connectionInfo.Host), _connectionInfo, true);

                    Zalvitec.Vmware.Vim40.VimService vimService = null;
                    Zalvitec.Vmware.Vim40.ServiceContent serviceContent = null;

                    vimService = new Zalvitec.Vmware.Vim40.VimService();
                    vimService.AllowAutoRedirect = true;
                    vimService.Url = VimConnector.GetServiceURL(_connectionInfo);
                    vimService.CookieContainer = new CookieContainer();
                    vimService.Timeout = Timeout;

                    var stopWatch = new Stopwatch();
                    stopWatch.Start();
                    for (int retries = SessionEstablishmentRetries; retries > -1; retries--)
                    {
                        try
                        {
                            var content = VimConnector.RetrieveServiceContent(vimService, _connectionInfo);
                            serviceContent = (Zalvitec.Vmware.Vim40.ServiceContent)new Zalvitec.Vmware.Vim.ServiceContent40(content);
                            break;
                        }
                        catch (WebException ex)
                        {
                            Logger.Get().WriteError("VIC 40 connect exception: {0}", ex.Message);
                            Logger.Get().WriteError(ex);

                            if ((ex.Status != WebExceptionStatus.ProtocolError && ex.Status != WebExceptionStatus.ConnectFailure && ex.Status != WebExceptionStatus.Timeout) || retries == 0)
                            {
                                throw;
                            }
                            Thread.Sleep(SessionEstablishmentWait);
                        }
                    }
                    stopWatch.Stop();
                    Logger.Get().WriteDebug(String.Format("Elapsed time to connect: {0} seconds", stopWatch.Elapsed.TotalSeconds));
                    if (serviceContent == null || serviceContent.sessionManager == null)
                    {
                        throw new VirtualizationProviderException("Session manager failed to initialize");
                    }
                    //Try to login 
                    for (int retries = LoginRetries; ; retries--)
                    {
                        try
                        {
                            vimService.Login(serviceContent.sessionManager, _connectionInfo.WebServiceCredentials.User, _connectionInfo.WebServiceCredentials.Password, null);

                            _service = new VimService40(vimService);
                            _serviceContent = new ServiceContent40(serviceContent);
                            _isConnected = true;
                            break;
                        }
                        catch (SoapException ex)
                        {
                            if (retries == 0 || ex.Message.IndexOf("Login failed due to a bad username or password") > -1)
                            {
                                string error = string.Format("Could not log in to [{0}] as {1}", vimService.Url, _connectionInfo.WebServiceCredentials.User);

                                throw new Zalvitec.Vmware.Vim.LoginFailedException(error, ex);
                            }

                            Thread.Sleep(LoginWait);
                        }
                    }
                }
            }
            //Connect overload for 5.0
            public void Connect50()
            {
                if (!_isConnected)
                {
                    Logger.Get().WriteObject(string.Format("Connecting to 4.0 API on Host: {0}", _connectionInfo.Host), _connectionInfo, true);

                    Zalvitec.Vmware.Vim50.VimService vimService = null;
                    Zalvitec.Vmware.Vim50.ServiceContent serviceContent = null;

                    vimService = new Zalvitec.Vmware.Vim50.VimService();
                    vimService.AllowAutoRedirect = true;
                    vimService.Url = VimConnector.GetServiceURL(_connectionInfo);
                    vimService.CookieContainer = new CookieContainer();
                    vimService.Timeout = Timeout;

                    var stopWatch = new Stopwatch();
                    stopWatch.Start();
                    for (int retries = SessionEstablishmentRetries; retries > -1; retries--)
                    {
                        try
                        {
                            var content = VimConnector.RetrieveServiceContent(vimService, _connectionInfo);
                            serviceContent = (Zalvitec.Vmware.Vim50.ServiceContent)new Zalvitec.Vmware.Vim.ServiceContent50(content);
                            break;
                        }
                        catch (WebException ex)
                        {
                            Logger.Get().WriteError("VIC 50 connect exception: {0}", ex.Message);
                            Logger.Get().WriteError(ex);

                            if ((ex.Status != WebExceptionStatus.ProtocolError && ex.Status != WebExceptionStatus.ConnectFailure && ex.Status != WebExceptionStatus.Timeout) || retries == 0)
                            {
                                throw;
                            }
                            Thread.Sleep(SessionEstablishmentWait);
                        }
                    }
                    stopWatch.Stop();
                    Logger.Get().WriteDebug(String.Format("Elapsed time to connect: {0} seconds", stopWatch.Elapsed.TotalSeconds));
                    if (serviceContent == null || serviceContent.sessionManager == null)
                    {
                        throw new VirtualizationProviderException("Session manager failed to initialize");
                    }
                    //Try to login 
                    for (int retries = LoginRetries; ; retries--)
                    {
                        try
                        {
                            vimService.Login(serviceContent.sessionManager, _connectionInfo.WebServiceCredentials.User, _connectionInfo.WebServiceCredentials.Password, null);

                            _service = new VimService50(vimService);
                            _serviceContent = new ServiceContent50(serviceContent);
                            _isConnected = true;
                            break;
                        }
                        catch (SoapException ex)
                        {
                            if (retries == 0 || ex.Message.IndexOf("Login failed due to a bad username or password") > -1)
                            {
                                string error = string.Format("Could not log in to [{0}] as {1}", vimService.Url, _connectionInfo.WebServiceCredentials.User);

                                throw new Zalvitec.Vmware.Vim.LoginFailedException(error, ex);
                            }

                            Thread.Sleep(LoginWait);
                        }
                    }
                }
            }
            //Logout during disconnect, version based
            private void Logout()
            {

                switch (_service.Version)
                {
                    case ApiVersion_Version25:
                        Service25.Logout(Content25.sessionManager);
                        break;
                    case ApiVersion_Version40:
                        Service40.Logout(Content40.sessionManager);
                        break;
                    case ApiVersion_Version50:
                        Service50.Logout(Content50.sessionManager);
                        break;
                    case "2.0":
                        Service.Logout(Content.sessionManager);
                        break;
                }

            }
            //Version specific dispose
            private void ServiceDispose()
            {

                switch (_service.Version)
                {
                    case ApiVersion_Version25:
                        Service25.Dispose();
                        break;
                    case ApiVersion_Version40:
                        Service40.Dispose();
                        break;
                    case ApiVersion_Version50:
                        Service50.Dispose();
                        break;
                    case "2.0":
                        Service.Dispose();
                        break;
                }
            }
            //version specific current time request
            private void CurrentTime()
            {
                switch (_service.Version)
                {
                    case ApiVersion_Version25:
                        Service25.CurrentTime(VimServiceFacade.GetObjectRef25("ServiceInstance", "ServiceInstance"));
                        break;
                    case ApiVersion_Version40:
                        Service40.CurrentTime(VimServiceFacade.GetObjectRef40("ServiceInstance", "ServiceInstance"));
                        break;
                    case ApiVersion_Version50:
                        Service50.CurrentTime(VimServiceFacade.GetObjectRef50("ServiceInstance", "ServiceInstance"));
                        break;
                    case "2.0":
                        Service.CurrentTime(VimServiceFacade.GetObjectRef20("ServiceInstance", "ServiceInstance"));
                        break;
                }
            }

            /// <summary>
            /// Disconnects from the Virtualization Service; catches web errors and timeouts
            /// </summary>
            public void Disconnect()
            {
                if (!(_service is null) && _isConnected)
                {
                    try
                    {
                        Logout();
                    }
                    catch (WebException ex)
                    {
                        Logger.Get().WriteError("VIC web disconnect exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                    }
                    catch (SoapException ex)
                    {
                        Logger.Get().WriteError("VIC SOAP disconnect exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                    }
                    finally
                    {
                        _isConnected = false;
                        if (!(_service is null))
                        {
                            ServiceDispose();
                        }
                    }
                }
            }



            /// <summary>
            /// Tests if the connection is functional.
            /// </summary>
            /// <returns>True if the connection is functional, false if not.</returns>
            public bool TestConnection()
            {
                ManualResetEvent waitHandle = new ManualResetEvent(false);

                bool success = false;
                ThreadPool.QueueUserWorkItem(
                    delegate
                    {
                        try
                        {
                            CurrentTime();
                            success = true;
                        }
                        catch (Exception ex)
                        {
                            string error = "VIC test connection: " + ex.GetType() + ": " + ex.Message;
                            Logger.Get().WriteError(error);
                            Logger.Get().WriteError(ex);
                        }
                        finally
                        {
                            waitHandle.Set();
                        }
                    });

                return waitHandle.WaitOne(TimeSpan.FromSeconds(2), false) && success != false;
            }

            #endregion

            #region Properties

            #region 2.0

            /// <summary>
            /// VimService 2.0
            /// </summary>
            public VimService Service
            {
                get
                {
                    VimService service = null;

                    if (_service is VimService20)
                    {
                        var wrapper = (VimService20)_service;
                        service = wrapper.Service;
                    }

                    return service;
                }
            }

            /// <summary>
            /// ServiceContent 2.0
            /// </summary>
            public ServiceContent Content
            {
                get
                {
                    ServiceContent content = null;

                    if (_serviceContent is ServiceContent20)
                    {
                        var wrapper = (ServiceContent20)_serviceContent;
                        content = wrapper.Content;
                    }

                    return content;
                }
            }

            /// <summary>
            /// PropertyCollector ManagedObjectReference 2.0
            /// </summary>
            public ManagedObjectReference PropertyCollector
            {
                get { return Content.propertyCollector; }
            }

            /// <summary>
            /// RootFolder ManagedObjectReference 2.0
            /// </summary>
            public ManagedObjectReference RootFolder
            {
                get { return Content.rootFolder; }
            }


            /// <summary>
            /// SearchIndex ManagedObjectReference 2.0
            /// </summary>
            public ManagedObjectReference SearchIndex
            {
                get { return Content.searchIndex; }
            }
            #endregion

            #region 2.5

            /// <summary>
            /// VimService 2.5
            /// </summary>
            public virtual Zalvitec.Vmware.Vim25.VimService Service25
            {
                get
                {
                    Zalvitec.Vmware.Vim25.VimService service = null;

                    if (_service is VimService25)
                    {
                        var wrapper = (VimService25)_service;
                        service = wrapper.Service;
                    }

                    return service;
                }
            }

            /// <summary>
            /// ServiceContent 2.5
            /// </summary>
            public virtual Zalvitec.Vmware.Vim25.ServiceContent Content25
            {
                get
                {
                    Zalvitec.Vmware.Vim25.ServiceContent content = null;

                    if (_serviceContent is ServiceContent25)
                    {
                        var wrapper = (ServiceContent25)_serviceContent;
                        content = wrapper.Content;
                    }

                    return content;
                }
            }

            /// <summary>
            /// PropertyCollector ManagedObjectReference 2.5
            /// </summary>
            public virtual Zalvitec.Vmware.Vim25.ManagedObjectReference PropertyCollector25
            {
                get { return Content25.propertyCollector; }
            }

            /// <summary>
            /// RootFolder ManagedObjectReference 2.5
            /// </summary>
            public virtual Zalvitec.Vmware.Vim25.ManagedObjectReference RootFolder25
            {
                get { return Content25.rootFolder; }
            }

            /// <summary>
            /// SearchIndex ManagedObjectReference 2.5
            /// </summary>
            public virtual Zalvitec.Vmware.Vim25.ManagedObjectReference SearchIndex25
            {
                get { return Content25.searchIndex; }
            }
            #endregion

            #region 4.0

            /// <summary>
            /// VimService 4.0
            /// </summary>
            public virtual Zalvitec.Vmware.Vim40.VimService Service40
            {
                get
                {
                    Zalvitec.Vmware.Vim40.VimService service = null;

                    if (_service is VimService40)
                    {
                        var wrapper = (VimService40)_service;
                        service = wrapper.Service;
                    }

                    return service;
                }
            }

            /// <summary>
            /// ServiceContent 4.0
            /// </summary>
            public virtual Zalvitec.Vmware.Vim40.ServiceContent Content40
            {
                get
                {
                    Zalvitec.Vmware.Vim40.ServiceContent content = null;

                    if (_serviceContent is ServiceContent40)
                    {
                        var wrapper = (ServiceContent40)_serviceContent;
                        content = wrapper.Content;
                    }

                    return content;
                }
            }

            /// <summary>
            /// PropertyCollector ManagedObjectReference 4.0
            /// </summary>
            public virtual Zalvitec.Vmware.Vim40.ManagedObjectReference PropertyCollector40
            {
                get { return Content40.propertyCollector; }
            }

            /// <summary>
            /// RootFolder ManagedObjectReference 4.0
            /// </summary>
            public virtual Zalvitec.Vmware.Vim40.ManagedObjectReference RootFolder40
            {
                get { return Content40.rootFolder; }
            }

            /// <summary>
            /// SearchIndex ManagedObjectReference 4.0
            /// </summary>
            public virtual Zalvitec.Vmware.Vim40.ManagedObjectReference SearchIndex40
            {
                get { return Content40.searchIndex; }
            }


            #endregion

            #region 5.0

            /// <summary>
            /// VimService
            /// </summary>
            public virtual Zalvitec.Vmware.Vim50.VimService Service50
            {
                get
                {
                    Zalvitec.Vmware.Vim50.VimService service = null;

                    if (_service is VimService50)
                    {
                        var wrapper = (VimService50)_service;
                        service = wrapper.Service;
                    }

                    return service;
                }
            }

            /// <summary>
            /// ServiceContent
            /// </summary>
            public virtual Zalvitec.Vmware.Vim50.ServiceContent Content50
            {
                get
                {
                    Zalvitec.Vmware.Vim50.ServiceContent content = null;

                    if (_serviceContent is ServiceContent50)
                    {
                        var wrapper = (ServiceContent50)_serviceContent;
                        content = wrapper.Content;
                    }

                    return content;
                }
            }

            /// <summary>
            /// PropertyCollector ManagedObjectReference
            /// </summary>
            public virtual Zalvitec.Vmware.Vim50.ManagedObjectReference PropertyCollector50
            {
                get { return Content50.propertyCollector; }
            }

            /// <summary>
            /// RootFolder ManagedObjectReference
            /// </summary>
            public virtual Zalvitec.Vmware.Vim50.ManagedObjectReference RootFolder50
            {
                get { return Content50.rootFolder; }
            }

            /// <summary>
            /// SearchIndex ManagedObjectReference
            /// </summary>
            public virtual Zalvitec.Vmware.Vim50.ManagedObjectReference SearchIndex50
            {
                get { return Content50.searchIndex; }
            }
            #endregion


            /// <summary>
            /// Gets the type of vim currently being managed
            /// </summary>
            public string Version
            {
                get
                {
                    string vim = "2.0";
                    if (_service != null)
                        vim = _service.Version;

                    return vim;
                }
            }

            /// <summary>
            /// VimService interface instance
            /// </summary>
            public virtual IVimService IService
            {
                get
                {
                    
                    return _service;
                }
            }

            /// <summary>
            /// Connection information
            /// </summary>
            public WebServiceConnectionDTO ConnectionInfo
            {
                get { return _connectionInfo; }
            }

            /// <summary>
            /// Determines if this connection is open
            /// </summary>
            public bool Connected
            {
                get { return _isConnected; }
            }

            /// <summary>
            /// Timeout (in milliseconds) 
            /// </summary>
            public int Timeout
            {
                get { return _timeout; }

                set { _timeout = value; }
            }

            /// <summary>
            /// Determines if this connection is being used
            /// </summary>
            public bool IsInUse
            {
                get { return _isInUse; }

                set { _isInUse = value; }
            }

            /// <summary>
            /// Last time this connection was touched by a function or call
            /// </summary>
            public DateTime LastUseTime
            {
                get { return _lastUseTime; }

                set { _lastUseTime = value; }
            }

            #endregion

            #region IDisposable Members

            /// <summary>
            /// Dispose of internal service class
            /// </summary>
            public void Dispose()
            {
                GC.SuppressFinalize(this);
                Dispose(true);
            }

            /// <summary>
            /// Dispose of internal service class
            /// </summary>
            /// <param name="disposing">Managed or Unmanaged</param>
            public void Dispose(bool disposing)
            {
                if (disposing)
                {
                    Disconnect();
                }

                _service = null;
                _serviceContent = null;
            }

            #endregion
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor used to create an internal connection with a VC database
        /// </summary>        
        /// <param name="connectionInfo">Connection Information</param>
        /// <param name="version">Template of the desired VIM Service</param>
        public VimConnector(WebServiceConnectionDTO connectionInfo, string version)
        {
            _isPooled = true;
            _internalConnector = GetInternalConnector(connectionInfo, DEFAULT_TIMEOUT, true, version);
        }

        /// <summary>
        /// Constructor used to create an internal connection with a VC database
        /// </summary>        
        /// <param name="version">Template of the desired VIM Service</param>
        /// <param name="connectionInfo">Connection Information</param>
        internal VimConnector(WebServiceConnectionDTO connectionInfo, VimVersion version)
        {
            _isPooled = true;
            _internalConnector = GetInternalConnector(connectionInfo, DEFAULT_TIMEOUT, true, version);
        }
        
        
        
        /// <summary>
        /// Constructor used to create an internal connection with a VC database
        /// </summary>        
        /// <param name="connectionInfo">Connection Information</param>
        public VimConnector(WebServiceConnectionDTO connectionInfo)
            : this(connectionInfo, DEFAULT_TIMEOUT, DEFAULT_POOLING)
        {
        }

        /// <summary>
        /// Constructs a VimConnection that makes web service calls using a specific timeout value, using pooling
        /// </summary>
        /// <param name="connectionInfo">Service connection info containing credentials</param>
        /// <param name="timeout">Timeout (in seconds) for web service/API calls</param>
        public VimConnector(WebServiceConnectionDTO connectionInfo, int timeout)
            : this(connectionInfo, timeout, DEFAULT_POOLING)
        {
        }

        /// <summary>
        /// Constructs a VimConnection that makes web service calls using a specific timeout value, using pooling
        /// </summary>
        /// <param name="connectionInfo">Service connection info containing credentials</param>
        /// <param name="timeout">Timeout (in seconds) for web service/API calls</param>
        /// <param name="enablePooling">Do you want to enable pooling?</param>
        public VimConnector(WebServiceConnectionDTO connectionInfo, int timeout, bool enablePooling)
        {
            this._isPooled = enablePooling;

            this._internalConnector = GetInternalConnector(connectionInfo, timeout, enablePooling);
        }

        /// <summary>
        /// Constructs a VimConnection that makes web service calls using a specific timeout value, using pooling
        /// </summary>
        /// <param name="connectionInfo">Service connection info containing credentials</param>
        /// <param name="timeout">Timeout (in seconds) for web service/API calls</param>
        /// <param name="enablePooling">Do you want to enable pooling?</param>
        /// <param name="version">Vim service version template to create</param>
        public VimConnector(WebServiceConnectionDTO connectionInfo, int timeout, bool enablePooling, string version)
        {
            this._isPooled = enablePooling;

            this._internalConnector = GetInternalConnector(connectionInfo, timeout, enablePooling, version);
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~VimConnector()
        {
            Dispose(false);
        }

        #endregion

        #region Helper Methods

        private static bool HasVersionedInternalConnector(WebServiceConnectionDTO connectionInfo, string version)
        {
            bool hasConnection = false;

            lock (_internalPool)
            {
                List<VimInternalConnector> connectors = null;
                if (_internalPool.ContainsKey(connectionInfo))
                {
                    connectors = _internalPool[connectionInfo];
                }

                if (connectors != null)
                {
                    foreach (VimInternalConnector connector in connectors)
                    {
                        if (version == connector.IService.Version)
                        {
                            hasConnection = true;
                            break;
                        }
                    }
                }
            }
            return hasConnection;
        }




        /// <summary>
        /// Gets an internal connection by checking to see if we already have a connection and using one if we do; otherwise creating an internal connection. If this connection is more than a minute old, it gets disposed the next time someone tries to pull it.
        /// </summary>
        /// <param name="connectionInfo">Connection info used to get internal connection</param>
        /// <param name="timeout">Timeout in milliseconds</param>
        /// <param name="usePool">Turns pooling on or off</param>
        /// <returns>A current connection</returns>
        private static VimInternalConnector GetInternalConnector(WebServiceConnectionDTO connectionInfo, int timeout, bool usePool)
        {
            return GetInternalConnector(connectionInfo, timeout, usePool, "2.0");
        }

        /// <summary>
        /// Gets an internal connection by checking to see if we already have a connection and using one if we do; otherwise creating an internal connection. If this connection is more than a minute old, it gets disposed the next time someone tries to pull it.
        /// </summary>
        /// <param name="connectionInfo">Connection info used to get internal connection</param>
        /// <param name="timeout">Timeout in milliseconds</param>
        /// <param name="usePool">Turns pooling on or off</param>
        /// <param name="version">Vim Service version</param>
        /// <returns>A current connection</returns>
        private static VimInternalConnector GetInternalConnector(WebServiceConnectionDTO connectionInfo, int timeout, bool usePool, Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.VimVersion version)
        {
            string versionStr = "2.0";
            VimVersion ver = version;
            switch (ver)
            {
                case VimVersion.Vim20:
                    versionStr = "2.0";
                    break;
                case VimVersion.Vim25:
                    versionStr = ApiVersion_Version25;
                    break;
                case VimVersion.Vim40:
                    versionStr = ApiVersion_Version40;
                    break;
                case VimVersion.Vim50:
                    versionStr = ApiVersion_Version50;
                    break;
                default:
                    break;
            }
            return GetInternalConnector(connectionInfo, timeout, usePool, versionStr);
        }

        /// <summary>
        /// Gets an internal connection by checking to see if we already have a connection and using one if we do; otherwise creating an internal connection. If this connection is more than a minute old, it gets disposed the next time someone tries to pull it.
        /// </summary>
        /// <param name="connectionInfo">Connection info used to get internal connection</param>
        /// <param name="timeout">Timeout in milliseconds</param>
        /// <param name="usePool">Turns pooling on or off</param>
        /// <param name="version">Vim Service version</param>
        /// <returns>A current connection</returns>
        private static VimInternalConnector GetInternalConnector(WebServiceConnectionDTO connectionInfo, int timeout, bool usePool, string version)
        {
            if (string.IsNullOrEmpty(version))
                version = "2.0";


            if (!usePool)
            {
                Logger.Get().WriteDebug("Connection to be created without using pool. Timeout={0}, Version={1}", timeout, version);
                Logger.Get().WriteObject("connectionInfo", connectionInfo, true);
                return new VimInternalConnector(connectionInfo, timeout, version);
            }
            VimInternalConnector connector = null;
            lock (_internalPool)
            {
                List<VimInternalConnector> connectors = null;
                if (_internalPool.ContainsKey(connectionInfo))
                {
                    connectors = _internalPool[connectionInfo];
                }
                if (connectors != null)
                {
                    foreach (VimInternalConnector c in connectors)
                    {
                        if (!c.IsInUse
                            && c.Timeout == timeout
                            && c.IService != null
                            && version == c.IService.Version 
                           )
                        {
                            //Get the connection, set it as inuse
                            c.IsInUse = true;
                            //If the connection was in the expiration queue, now its used - remove it
                            _expirationQueue.Remove(c);
                            if (_nextExpirationConnector == c)
                            {
                                _nextExpirationConnector = null;
                                _expireConnectorTimer.Change(0, System.Threading.Timeout.Infinite);
                            }
                            connector = c;
                            break;
                        }
                    }
                }
            }

            if (connector != null)
            {
                //Test the connection
                if (connector.TestConnection())
                {
                    return connector;
                }

                lock (_internalPool)
                {
                    _internalPool[connector.ConnectionInfo].Remove(connector);
                }
                VimInternalConnector disposingConnector = connector;
                ThreadPool.QueueUserWorkItem(delegate { disposingConnector.Dispose(); });
            }
            //if no connection in the pool create new one
            connector = new VimInternalConnector(connectionInfo, timeout, version);
            connector.IsInUse = true;
            lock (_internalPool)
            {
                bool isNew = false;
                List<VimInternalConnector> connectors = null;
                if (_internalPool.ContainsKey(connectionInfo))
                {
                    connectors = _internalPool[connectionInfo];
                }

                if (connectors == null)
                {
                    isNew = true;
                    connectors = new List<VimInternalConnector>();
                }

                connectors.Add(connector);

                if (isNew)
                {
                    _internalPool.Add(connectionInfo, connectors);
                }
            }
            return connector;
        }

        /// <summary>
        /// Expires the next connection to expire in the expiration queue
        /// </summary>
        /// <param name="state">Not used</param>
        private static void ExpireConnector(object state)
        {
            WaitCallback asyncDisconnect = null;
            {
                VimInternalConnector expiringConnector = null;
                lock (_internalPool)
                {
                    if (_nextExpirationConnector != null)
                    {
                        if (_nextExpirationConnector.LastUseTime.AddMilliseconds(CONNECTOR_EXPIRATION_TIME) <= DateTime.Now)
                        {
                            expiringConnector = _nextExpirationConnector;
                            _expirationQueue.Remove(_nextExpirationConnector);
                            _internalPool[_nextExpirationConnector.ConnectionInfo].Remove(_nextExpirationConnector);
                            if (_internalPool[_nextExpirationConnector.ConnectionInfo].Count == 0)
                            {
                                _internalPool.Remove(_nextExpirationConnector.ConnectionInfo);
                            }
                            _nextExpirationConnector = null;
                        }
                    }
                }

                if (expiringConnector != null)
                {
                    if (asyncDisconnect == null)
                    {
                        asyncDisconnect = delegate(object c) { expiringConnector.Dispose(); };
                    }
                    ThreadPool.QueueUserWorkItem(asyncDisconnect);
                }
            }
            SetNextExpiration();
        }

        /// <summary>
        /// Determines which connection should expire next, and calls a timeout on it
        /// </summary>
        private static void SetNextExpiration()
        {
            lock (_internalPool)
            {
                if (_expirationQueue.Count == 0)
                {
                    _nextExpirationConnector = null;
                    _expireConnectorTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                    return;
                }
                else
                    _expirationQueue.Sort(new QueueSorter());
                var nextExpirationTime = _expirationQueue[0].LastUseTime;
                if (nextExpirationTime.AddMilliseconds(CONNECTOR_EXPIRATION_TIME) <= DateTime.Now)
                {
                    // Need to immediately expire this connection
                    _nextExpirationConnector = _expirationQueue[0];
                    _expireConnectorTimer.Change(0, System.Threading.Timeout.Infinite);
                }
                _nextExpirationConnector = _expirationQueue[0];
                var nextExpirationDate = _nextExpirationConnector.LastUseTime;
                int timeout = Convert.ToInt32(nextExpirationDate.AddMilliseconds(CONNECTOR_EXPIRATION_TIME).Subtract(DateTime.Now).TotalMilliseconds);
                _expireConnectorTimer.Change(timeout >= 0 ? timeout : 0, System.Threading.Timeout.Infinite);
            }
        }

        #endregion
        /// <summary>
        /// Checks if the destination supports the versions of vim
        /// </summary>
        /// <param name="connectionInfo">the web service connection to check</param>
        /// <param name="version">version of the destination</param>
        public static void GetConnectionVersion(WebServiceConnectionDTO connectionInfo, out string version)
        {
            version = "2.0";

            GetConnectionVersion(connectionInfo, DEFAULT_TIMEOUT, out version);
        }

        /// <summary>
        /// Checks if the destination supports the versions of vim
        /// </summary>
        /// <param name="connectionInfo">the web service connection to check</param>
        /// <param name="timeout">timeout in milliseconds</param>
        /// <param name="version">version of the destination</param>
        public static void GetConnectionVersion(WebServiceConnectionDTO connectionInfo, int timeout, out string version)
        {
            //Check cache first since those tests require full WSDL reads
            if (_serviceVersions.ContainsKey(connectionInfo.Host))
            {
                version = _serviceVersions[connectionInfo.Host];
            }
            else if (VimConnector.CanConnect50(connectionInfo, timeout))
            {
                version = ApiVersion_Version50;
            }
            else if (VimConnector.CanConnect40(connectionInfo, timeout))
            {
                version = ApiVersion_Version40;
            }
            else
            {
                version = "2.0";
            }

            _serviceVersions[connectionInfo.Host] = version;
        }

        /// <summary>
        /// Checks if the destination supports the 4.0 api
        /// </summary>
        /// <param name="connectionInfo">the web service connection to check</param>
        /// <returns>true if it supports the 4.0 api</returns>
        private static bool CanConnect40(WebServiceConnectionDTO connectionInfo)
        {
            return CanConnect40(connectionInfo, VimConnector.DEFAULT_TIMEOUT);
        }

        /// <summary>
        /// Checks if the destination supports the 4.0 api
        /// </summary>
        /// <param name="connectionInfo">the web service connection to check</param>
        /// <param name="timeout">timeout in milliseconds</param>
        /// <returns>true if it supports the 4.0 api</returns>
        private static bool CanConnect40(WebServiceConnectionDTO connectionInfo, int timeout)
        {
            bool ret = false;
            if (connectionInfo is null)
            {
                throw new ArgumentNullException("connectionInfo");
            }
            Logger.Get().WriteMessage("Testing connect to 4.0 API for {0}", connectionInfo);


            //See if we already have a connection of this version
            if (VimConnector.HasVersionedInternalConnector(connectionInfo, VimConnector.ApiVersion_Version40))
            {
                Logger.Get().WriteMessage("A connection already exists for 4.0 API");
                return true;
            }

            Logger.Get().WriteMessage("Connecting to 4.0 API");

            Zalvitec.Vmware.Vim40.VimService vimService = null;

            vimService = new Zalvitec.Vmware.Vim40.VimService();
            try
            {
                vimService.AllowAutoRedirect = true;
                vimService.Url = VimConnector.GetServiceURL(connectionInfo);
                vimService.CookieContainer = new CookieContainer();
                vimService.Timeout = timeout;

                //Try to connect to API
                for (int retries = VimInternalConnector.SessionEstablishmentRetries; retries > -1; retries--)
                {
                    try
                    {
                        Zalvitec.Vmware.Vim40.ServiceContent serviceContent = RetrieveServiceContent(vimService, connectionInfo);

                        string apiVersion = serviceContent.about.apiVersion;
                        float apiVersionF;
                        float.TryParse(apiVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out apiVersionF);
                        if (apiVersionF >= 4.0f)
                            ret = true;

                        serviceContent = null;

                        // Success!
                        break;
                    }
                    catch (WebException ex)
                    {
                        Logger.Get().WriteError("VIC can connect exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);

                        if ((ex.Status != WebExceptionStatus.ProtocolError && ex.Status != WebExceptionStatus.ConnectFailure && ex.Status != WebExceptionStatus.Timeout) || retries == 0)
                        {
                            throw;
                        }
                        Thread.Sleep(VimInternalConnector.SessionEstablishmentWait);
                    }
                    catch (SoapException)
                    {
                        Logger.Get().WriteMessage("Version 4.0 API not availible");
                        //When we get a soap exception, that usually means a service isn't available
                    }

                }
            }
            finally
            {
                vimService.Dispose();
                vimService = null;
            }
            return ret;
        }

        /// <summary>
        /// Checks if the destination supports the 5.0 api
        /// </summary>
        /// <param name="connectionInfo">the web service connection to check</param>
        /// <returns>true if it supports the 5.0 api</returns>
        private static bool CanConnect50(WebServiceConnectionDTO connectionInfo)
        {
            return CanConnect50(connectionInfo, DEFAULT_TIMEOUT);
        }

        /// <summary>
        /// Checks if the destination supports the 5.0 api
        /// </summary>
        /// <param name="connectionInfo">the web service connection to check</param>
        /// <param name="timeout">timeout in milliseconds</param>
        /// <returns>true if it supports the 5.0 api</returns>
        private static bool CanConnect50(WebServiceConnectionDTO connectionInfo, int timeout)
        {
            bool ret = false;
            if (connectionInfo is null)
            {
                throw new ArgumentNullException("connectionInfo");
            }
            Logger.Get().WriteMessage("Testing connect to 5.0 API for {0}", connectionInfo);


            //See if we already have a connection of this version
            if (VimConnector.HasVersionedInternalConnector(connectionInfo, VimConnector.ApiVersion_Version50))
            {
                Logger.Get().WriteMessage("A connection already exists for 5.0 API");
                return true;
            }

            Logger.Get().WriteMessage("Connecting to 5.0 API");

            Zalvitec.Vmware.Vim50.VimService vimService = null;

            vimService = new Zalvitec.Vmware.Vim50.VimService();
            try
            {
                vimService.AllowAutoRedirect = true;
                vimService.Url = VimConnector.GetServiceURL(connectionInfo);
                vimService.CookieContainer = new CookieContainer();
                vimService.Timeout = timeout;

                //Try to connect to API
                for (int retries = VimInternalConnector.SessionEstablishmentRetries; retries > -1; retries--)
                {
                    try
                    {
                        Zalvitec.Vmware.Vim50.ServiceContent serviceContent = RetrieveServiceContent(vimService, connectionInfo);

                        string apiVersion = serviceContent.about.apiVersion;
                        float apiVersionF;
                        float.TryParse(apiVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out apiVersionF);
                        if (apiVersionF >= 5.0f)
                            ret = true;

                        serviceContent = null;

                        // Success!
                        break;
                    }
                    catch (WebException ex)
                    {
                        Logger.Get().WriteError("VIC can connect exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);

                        if ((ex.Status != WebExceptionStatus.ProtocolError && ex.Status != WebExceptionStatus.ConnectFailure && ex.Status != WebExceptionStatus.Timeout) || retries == 0)
                        {
                            throw;
                        }
                        Thread.Sleep(VimInternalConnector.SessionEstablishmentWait);
                    }
                    catch (SoapException)
                    {
                        Logger.Get().WriteMessage("Version 4.0 API not availible");
                        //When we get a soap exception, that usually means a service isn't available
                    }

                }
            }
            finally
            {
                vimService.Dispose();
                vimService = null;
            }
            return ret;
        }


        /// <summary>
        /// Retrieves the service content, retrying with a punycoded host name if the host could not be resolved
        /// </summary>
        /// <param name="service">Version 2 service</param>
        /// <param name="connectionInfo">connection info</param>
        /// <returns>service context</returns>
        private static Zalvitec.Vmware.Vim20.ServiceContent RetrieveServiceContent(VimService service, WebServiceConnectionDTO connectionInfo)
        {
            try
            {
                return service.RetrieveServiceContent(VimServiceFacade.GetObjectRef20("ServiceInstance", "ServiceInstance"));
            }
            catch (WebException ex)
            {
                // If we have an unknown host, the host may have an International Domain Name with no proper punycode.
                // In this case, try again with punycode - that should resolve properly.
                string oldServiceUrl = service.Url;
                string punyServiceUrl = GetPunycodedURL(ex.Status, connectionInfo, service.Url);
                if (!oldServiceUrl.Equals(punyServiceUrl))
                {
                    service.Url = punyServiceUrl;
                    connectionInfo.Host = connectionInfo.PunycodeHost();
                    return service.RetrieveServiceContent(VimServiceFacade.GetObjectRef20("ServiceInstance", "ServiceInstance"));
                }

                // If we fail with a legit error, or with punycode did not resolve properly, re-throw the original exception.
                throw;
            }
        }
        private static Zalvitec.Vmware.Vim25.ServiceContent RetrieveServiceContent(Zalvitec.Vmware.Vim25.VimService service, WebServiceConnectionDTO connectionInfo)
        {
            try
            {
                return service.RetrieveServiceContent(VimServiceFacade.GetObjectRef25("ServiceInstance", "ServiceInstance"));
            }
            catch (WebException ex)
            {
                // If we have an unknown host, the host may have an International Domain Name with no proper punycode.
                // In this case, try again with punycode - that should resolve properly.
                string oldServiceUrl = service.Url;
                string punyServiceUrl = GetPunycodedURL(ex.Status, connectionInfo, service.Url);
                if (!oldServiceUrl.Equals(punyServiceUrl))
                {
                    service.Url = punyServiceUrl;
                    return service.RetrieveServiceContent(VimServiceFacade.GetObjectRef25("ServiceInstance", "ServiceInstance"));
                }

                // If we fail with a legit error, or with punycode did not resolve properly, re-throw the original exception.
                throw;
            }
        }
        private static Zalvitec.Vmware.Vim40.ServiceContent RetrieveServiceContent(Zalvitec.Vmware.Vim40.VimService service, WebServiceConnectionDTO connectionInfo)
        {
            try
            {
                return service.RetrieveServiceContent(VimServiceFacade.GetObjectRef40("ServiceInstance", "ServiceInstance"));
            }
            catch (WebException ex)
            {
                // If we have an unknown host, the host may have an International Domain Name with no proper punycode.
                // In this case, try again with punycode - that should resolve properly.
                string oldServiceUrl = service.Url;
                string punyServiceUrl = GetPunycodedURL(ex.Status, connectionInfo, service.Url);
                if (!oldServiceUrl.Equals(punyServiceUrl))
                {
                    service.Url = punyServiceUrl;
                    return service.RetrieveServiceContent(VimServiceFacade.GetObjectRef40("ServiceInstance", "ServiceInstance"));
                }

                // If we fail with a legit error, or with punycode did not resolve properly, re-throw the original exception.
                throw;
            }
        }
        private static Zalvitec.Vmware.Vim50.ServiceContent RetrieveServiceContent(Zalvitec.Vmware.Vim50.VimService service, WebServiceConnectionDTO connectionInfo)
        {
            try
            {
                return service.RetrieveServiceContent(VimServiceFacade.GetObjectRef50("ServiceInstance", "ServiceInstance"));
            }
            catch (WebException ex)
            {
                // If we have an unknown host, the host may have an International Domain Name with no proper punycode.
                // In this case, try again with punycode - that should resolve properly.
                string oldServiceUrl = service.Url;
                string punyServiceUrl = GetPunycodedURL(ex.Status, connectionInfo, service.Url);
                if (!oldServiceUrl.Equals(punyServiceUrl))
                {
                    service.Url = punyServiceUrl;
                    return service.RetrieveServiceContent(VimServiceFacade.GetObjectRef50("ServiceInstance", "ServiceInstance"));
                }

                // If we fail with a legit error, or with punycode did not resolve properly, re-throw the original exception.
                throw;
            }
        }

        /// <summary>
        /// Gets a punycoded url
        /// </summary>
        /// <param name="status">WebExceptionStatus</param>
        /// <param name="connectionInfo">webservice connection</param>
        /// <param name="serviceUrl">current url</param>
        /// <returns>provided url or punycoded url</returns>
        private static string GetPunycodedURL(WebExceptionStatus status, WebServiceConnectionDTO connectionInfo, string serviceUrl)
        {
            if (status == WebExceptionStatus.NameResolutionFailure && connectionInfo.IsHostUnicode())
            {
                return VimConnector.GetServiceURL(connectionInfo, true);
            }
            else
            {
                return serviceUrl;
            }
        }

        /// <summary>
        /// Gets the service url
        /// </summary>
        /// <param name="connectionInfo">webservice connection</param>
        /// <returns>the built service url</returns>
        private static string GetServiceURL(WebServiceConnectionDTO connectionInfo)
        {
            return VimConnector.GetServiceURL(connectionInfo, false);
        }

        /// <summary>
        /// Gets the service url
        /// </summary>
        /// <param name="connectionInfo">webservice connection</param>
        /// <param name="punyCode">use punycoded version</param>
        /// <returns>the built service url</returns>
        private static string GetServiceURL(WebServiceConnectionDTO connectionInfo, bool punyCode)
        {
            return string.Format("https://{0}:{1}/sdk/vimService",
                                 (punyCode ? connectionInfo.PunycodeHost() : connectionInfo.Host),
                                 connectionInfo.WebServiceCredentials.Port);
        }

        

        /// <summary>
        /// Connects to webservice
        /// </summary>
        public void Connect()
        {
            switch (_internalConnector.Version)
            {
                case ApiVersion_Version25:
                    _internalConnector.Connect25();
                    break;
                case ApiVersion_Version40:
                    _internalConnector.Connect40();
                    break;
                case ApiVersion_Version50:
                    _internalConnector.Connect50();
                    break;
                default:
                    _internalConnector.Connect();
                    break;
            }
        }

        /// <summary>
        /// Disconnects from webservice
        /// </summary>
        public void Disconnect()
        {
            _internalConnector.Disconnect();
        }

        #region Properties

        #region VimService 2.0
        //Vim 20
        

        /// <summary>
        /// VimService 2.0
        /// </summary>
        public virtual VimService Service
        {
            get
            {
                return _internalConnector.Service;
            }
        }

        /// <summary>
        /// ServiceContent 2.0
        /// </summary>
        public virtual ServiceContent Content
        {
            get
            {
                return _internalConnector.Content;
            }
        }

        /// <summary>
        /// PropertyCollector ManagedObjectReference 2.0
        /// </summary>
        public virtual ManagedObjectReference PropertyCollector
        {
            get { return Content.propertyCollector; }
        }

        /// <summary>
        /// RootFolder ManagedObjectReference 2.0
        /// </summary>
        public virtual ManagedObjectReference RootFolder
        {
            get { return Content.rootFolder; }
        }


        /// <summary>
        /// SearchIndex ManagedObjectReference 2.0
        /// </summary>
        public virtual ManagedObjectReference SearchIndex
        {
            get { return Content.searchIndex; }
        }
        #endregion

        #region VimService 2.5

        public virtual Zalvitec.Vmware.Vim25.VimService Service25
        {
            get
            {
                return _internalConnector.Service25;
            }
        }

        public virtual Zalvitec.Vmware.Vim25.ServiceContent Content25
        {
            get
            {
                return _internalConnector.Content25;
            }
        }

        public virtual Zalvitec.Vmware.Vim25.ManagedObjectReference PropertyCollector25
        {
            get
            {
                return Content25.propertyCollector;
            }
        }

        public virtual Zalvitec.Vmware.Vim25.ManagedObjectReference RootFolder25
        {
            get
            {
                return Content25.rootFolder;
            }
        }

        public virtual Zalvitec.Vmware.Vim25.ManagedObjectReference SearchIndex25
        {
            get
            {
                return Content25.searchIndex;
            }
        }

        #endregion

        #region VimService 4.0

        public virtual Zalvitec.Vmware.Vim40.VimService Service40
        {
            get
            {
                return _internalConnector.Service40;
            }
        }

        public virtual Zalvitec.Vmware.Vim40.ServiceContent Content40
        {
            get
            {
                return _internalConnector.Content40;
            }
        }

        public virtual Zalvitec.Vmware.Vim40.ManagedObjectReference PropertyCollector40
        {
            get { return Content40.propertyCollector; }
        }

        public virtual Zalvitec.Vmware.Vim40.ManagedObjectReference RootFolder40
        {
            get { return Content40.rootFolder; }
        }


        public virtual Zalvitec.Vmware.Vim40.ManagedObjectReference SearchIndex40
        {
            get { return Content40.searchIndex; }
        }

        public virtual Zalvitec.Vmware.Vim40.ManagedObjectReference LicenseManager40
        {
            get { return Content40.licenseManager; }
        }


        public virtual Zalvitec.Vmware.Vim40.ManagedObjectReference LicenseAssignmentManager40
        {
            get 
            { return new Zalvitec.Vmware.Vim40.ManagedObjectReference() { type = "LicenseAssignmentManager", Value = "LicenseAssignmentManager" }; }
        }
        #endregion

        #region VimService 5.0

        public virtual Zalvitec.Vmware.Vim50.VimService Service50
        {
            get
            {
                return _internalConnector.Service50;
            }
        }

        public virtual Zalvitec.Vmware.Vim50.ServiceContent Content50
        {
            get
            {
                return _internalConnector.Content50;
            }
        }

        public virtual Zalvitec.Vmware.Vim50.ManagedObjectReference PropertyCollector50
        {
            get { return Content50.propertyCollector; }
        }

        public virtual Zalvitec.Vmware.Vim50.ManagedObjectReference RootFolder50
        {
            get { return Content50.rootFolder; }
        }

        public virtual Zalvitec.Vmware.Vim50.ManagedObjectReference SearchIndex50
        {
            get { return Content50.searchIndex; }
        }

        public virtual Zalvitec.Vmware.Vim50.ManagedObjectReference LicenseManager50
        {
            get { return Content50.licenseManager; }
        }


        public virtual Zalvitec.Vmware.Vim50.ManagedObjectReference LicenseAssignmentManager50
        {
            get
            { return new Zalvitec.Vmware.Vim50.ManagedObjectReference() { type = "LicenseAssignmentManager", Value = "LicenseAssignmentManager" }; }
        }
        #endregion

        

        #region Shared

        /// <summary>
        /// Gets the version of the internal connector
        /// </summary>
        public string Version
        {
            get { return _internalConnector.Version; }
        }

        /// <summary>
        /// Gets the internal connector IVimService
        /// </summary>
        public virtual Zalvitec.Vmware.Vim.IVimService IService
        {
            get { return _internalConnector.IService; }
        }

        /// <summary>
        /// Connection information
        /// </summary>
        public WebServiceConnectionDTO ConnectionInfo
        {
            get { return _internalConnector.ConnectionInfo; }
        }

        /// <summary>
        /// Determines if this connection is open
        /// </summary>
        protected bool Connected
        {
            get { return _internalConnector.Connected; }
        }

        /// <summary>
        /// Timeout (in milliseconds) 
        /// </summary>
        public int Timeout
        {
            get { return _internalConnector.Timeout; }

            set { _internalConnector.Timeout = value; }
        }
        #endregion

        #endregion

        #region IDisposable Members

        private VimInternalConnector _internalConnector;
        private bool _isPooled;
        private bool _isDisposed;

        /// <summary>
        /// Dispose of the VimConnection class and remove it from the connection pool
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        /// <summary>
        /// Dispose of the VimConnection class or return it to the connection pool
        /// </summary>
        /// <param name="disposing">Boolean representing if this is currently disposing or not</param>
        public void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (_isPooled)
                {
                    lock (_internalPool)
                    {
                        if (_internalConnector != null)
                        {
                            _internalConnector.LastUseTime = DateTime.Now;
                            _internalConnector.IsInUse = false;
                            //Add the connection to the expiration queue and decide if we need to set a new expiration timer
                            _expirationQueue.Add(_internalConnector);
                            if (_expirationQueue.Count == 1)
                            {
                                _expireConnectorTimer.Change(0, System.Threading.Timeout.Infinite);
                            }
                        }
                        _internalConnector = null;
                        _isDisposed = true;
                    }
                }
                else if (disposing)
                {
                    VimInternalConnector disposingConnector = _internalConnector;
                    ThreadPool.QueueUserWorkItem(delegate { disposingConnector.Dispose(); });
                    _internalConnector = null;
                    _isDisposed = true;
                }
            }
        }

        #endregion


        
    }
}
