using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Web.Services.Protocols;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Vmware.Vim25;
using Zalvitec.Vmware.Vim40;
using Zalvitec.Vmware.Vim50;
using ManagedObjectReference=Zalvitec.Vmware.Vim20.ManagedObjectReference;

namespace Zalvitec.Vmware.Vim
{
  //This class is the table that is used by the VimConnector class non-static
  //methods to call getting to the VimInternalConnector class
  //To the outside world, there should only be one connection to a specified
  //host(when not pooling). For backwards compatibilty, we must make a connection 
  //at object creation time. If close is called, the internal connecting must be
  //disposed of because it will no longer be able to make calls. So, for a later
  //call, we must get a new connection to the same host(maybe with the same username/pw).
  //We could just get a new internal connection to the host, but when using the pool, we
  //want to get a connection from the pool. So as not to have to clean up any internalconnections
  //that the external connection is pointing too, the internal connection must be created
  //and owned by the vimconnector class
  //Note: if owned by the vimconnector class OR whoever called close on the external connection
  //      that internal connection will get destroyed, or checked into pool. The non-static
  //      methods must check for null and create a new connection when needed
  public class VimConnector : IDisposable
  {
    //Used to declare that the default timeout for a connection to a VC or ESX be lets WSDL class determine its timeout. This is preferable because WSDL has changed its internal default timeout for different versions
    public const int DEFAULT_TIMEOUT = -1;
    public const bool DEFAULT_POOLING = true;
    //Expiration for the VimInternalConnections when at 0 refcount, currently 1 min
    private const int CONNECTOR_EXPIRATION_TIME = 60000;
    private const int CONNECTOR_INFINITE_TIME = -1;
   
    //Pool of the connections
    private static Dictionary<WebServiceConnectionDTO, List<VimInternalConnector>> _internalPool = new Dictionary<WebServiceConnectionDTO, List<VimInternalConnector>>();
    
    //Queue of the connections that are in the pool, but not in use
    private static List<VimInternalConnector> _expirationQueue = new List<VimInternalConnector>();
    private static Timer _expireConnectorTimer = new Timer(ExpireConnector, null, CONNECTOR_INFINITE_TIME, CONNECTOR_INFINITE_TIME);
    private static VimInternalConnector _nextExpirationConnector = null;

    //Important normal class members
    VimInternalConnector _internalConnector;
    bool _isPooled;
    bool _isDisposed = false;

    //Creates and logs on to the VC or ESX
    public VimConnector(WebServiceConnectionDTO connectionInfo)
      : this(connectionInfo, DEFAULT_TIMEOUT, DEFAULT_POOLING)
    {
    }

    public VimConnector(WebServiceConnectionDTO connectionInfo, int timeout)
      : this(connectionInfo, timeout, DEFAULT_POOLING)
    {
    }

    public VimConnector(WebServiceConnectionDTO connectionInfo, int timeout, bool enablePooling)
    {
      _isPooled = enablePooling;
      _internalConnector = GetInternalConnector(connectionInfo, timeout, enablePooling);
    }

    ~VimConnector()
    {
      Dispose(false);
    }

    //These are implemented for backwards compatibilty only. They do not get a new connection
    //if the current one is disconnected
    public void Connect()
    {
      _internalConnector.Connect();
    }

    public void Disconnect()
    {
      _internalConnector.Disconnect();
    }

    //These properties are made virtual so we may use them as wrappers for the vim core and the mock core
    #region API2.0 Service Methods
    public virtual Zalvitec.Vmware.Vim20.VimService Service { get { return _internalConnector.Service; } }
    public virtual Zalvitec.Vmware.Vim20.ServiceContent Content { get { return _internalConnector.Content; } }
    public virtual ManagedObjectReference PropertyCollector { get { return Content.propertyCollector; } }
    public virtual ManagedObjectReference RootFolder { get { return Content.rootFolder; } }
    public virtual ManagedObjectReference SearchIndex { get { return Content.searchIndex; } }
    #endregion

    #region API2.5 Service Methods
    public virtual Zalvitec.Vmware.Vim25.VimService Service25 { get { return _internalConnector.Service25; } }
    public virtual Zalvitec.Vmware.Vim25.ServiceContent Content25 { get { return _internalConnector.Content25; } }
    public virtual Zalvitec.Vmware.Vim25.ManagedObjectReference PropertyCollector25 { get { return Content25.propertyCollector; } }
    public virtual Zalvitec.Vmware.Vim25.ManagedObjectReference RootFolder25 { get { return Content25.rootFolder; } }
    public virtual Zalvitec.Vmware.Vim25.ManagedObjectReference SearchIndex25 { get { return Content25.searchIndex; } }
    #endregion
    #region API4.0 Service Methods
    public virtual Zalvitec.Vmware.Vim40.VimService Service40 { get { return _internalConnector.Service40; } }
    public virtual Zalvitec.Vmware.Vim40.ServiceContent Content40 { get { return _internalConnector.Content40; } }
    public virtual Zalvitec.Vmware.Vim40.ManagedObjectReference PropertyCollector40 { get { return Content40.propertyCollector; } }
    public virtual Zalvitec.Vmware.Vim40.ManagedObjectReference RootFolder40 { get { return Content40.rootFolder; } }
    public virtual Zalvitec.Vmware.Vim40.ManagedObjectReference SearchIndex40 { get { return Content40.searchIndex; } }
    #endregion
    #region API5.0 Service Methods
    public virtual Zalvitec.Vmware.Vim50.VimService Service50 { get { return _internalConnector.Service50; } }
    public virtual Zalvitec.Vmware.Vim50.ServiceContent Content50 { get { return _internalConnector.Content50; } }
    public virtual Zalvitec.Vmware.Vim50.ManagedObjectReference PropertyCollector50 { get { return Content50.propertyCollector; } }
    public virtual Zalvitec.Vmware.Vim50.ManagedObjectReference RootFolder50 { get { return Content50.rootFolder; } }
    public virtual Zalvitec.Vmware.Vim50.ManagedObjectReference SearchIndex50 { get { return Content50.searchIndex; } }
    #endregion

    public string Version { get { return _internalConnector.Version; } }
    public virtual IVimService IService { get { return _internalConnector.IService; } }

    //Return the connection info that is being used by the connector
    public WebServiceConnectionDTO ConnectionInfo {get { return _internalConnector.ConnectionInfo; } }

    //Returns if connected
    protected bool Connected { get { return _internalConnector.Connected; } }

    //Changes the timeout
    public int Timeout
    {
      get { return _internalConnector.Timeout; }
      set { _internalConnector.Timeout = value; }
    }

    //Got to be able to dispose like normal
    public void Dispose()
    {
      GC.SuppressFinalize(this);
      Dispose(true);
    }

    public void Dispose(bool disposing)
    {
      //Got to pool our assigned connection and dispose of what logically will be our only
      //reference to them
      if (!_isDisposed)
      {
        //For connections that are pooled, we need to return them to the pool, set the references to null so the GC can get to them
        if (_isPooled)
        {
          lock (_internalPool)
          {
            //Mark as not being used and update whether to expire
            if (_internalConnector != null)
            {
              _internalConnector.LastUseTime = DateTime.Now;
              _internalConnector.IsInUse = false;
              _expirationQueue.Add(_internalConnector);

              //When there is only one connector in the queue, it is the next to expire and we must trigger a timer
              if (_expirationQueue.Count == 1)
              {
                _expireConnectorTimer.Change(0, CONNECTOR_INFINITE_TIME);
              }
            }
            _internalConnector = null;
            _isDisposed = true;
          }
        }
          //For connections that are not pooled, we need to clean them up ourselves
        else if (disposing)
        {
          VimInternalConnector disposingConnector = _internalConnector;
          ThreadPool.QueueUserWorkItem((c) => disposingConnector.Dispose());
     
          _internalConnector = null;
          _isDisposed = true;
        }
      }
    }

    //Fetch an internal connector
    static private VimInternalConnector GetInternalConnector(WebServiceConnectionDTO connectionInfo, int timeout, bool usePool)
    {
      if (!usePool)
      {
        return new VimInternalConnector(connectionInfo, timeout);
      }

      // See if there is a connection with the same username/pw/timeout
      VimInternalConnector connection = null;
      lock (_internalPool)
      {
        List<VimInternalConnector> connectorList = null;
        if (_internalPool.ContainsKey(connectionInfo))
        {
          connectorList = _internalPool[connectionInfo];
        }
        if (connectorList != null)
        {
          if (connectorList.Count > 0 && connectionInfo.WebServiceCredentials.Password == connectorList[0].ConnectionInfo.WebServiceCredentials.Password)
          {
            foreach (VimInternalConnector conn in connectorList)
            {
              if (!conn.IsInUse && conn.Timeout == timeout)
              {
                conn.IsInUse = true;
                //Take out of the queue
                _expirationQueue.Remove(conn);
                //Make sure we don't try to expire it
                if (_nextExpirationConnector == conn)
                {
                  _nextExpirationConnector = null;
                  _expireConnectorTimer.Change(0, CONNECTOR_INFINITE_TIME);
                }
                connection = conn;
                break;
              }
            }
          }
        }
      }
      if (connection != null)
      {
        if (connection.TestConnection())
        {
          return connection;
        }
        else
        {
          //Dispose connection that failed the test so it no longer lives in the pool dictionary
          lock (_internalPool)
          {
            _internalPool[connection.ConnectionInfo].Remove(connection);
          }
          VimInternalConnector disposingConnector = connection;
          ThreadPool.QueueUserWorkItem((c) => disposingConnector.Dispose());
        }
      }
      // Make a new connection and put it in the table
      connection = new VimInternalConnector(connectionInfo, timeout);
      connection.IsInUse = true;
      {
        lock (_internalPool)
        {
          bool hostNotInPool = false;
          List<VimInternalConnector> connList = null;
          if (_internalPool.ContainsKey(connectionInfo))
          {
            connList = _internalPool[connectionInfo];
          }
          if (connList == null)
          {
            hostNotInPool = true;
            connList = new List<VimInternalConnector>();
          }
          connList.Add(connection);
          if (hostNotInPool)
          {
            _internalPool.Add(connectionInfo, connList);
          }
        }
        return connection;
      }
    }

    //Callback of the expiration timer. This needs to run through the queue and expire at least the next connector, and set the timer again
    //for the next one if necessary
    static void ExpireConnector(object state)
    {
      WaitCallback callback = null;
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
        if (callback == null)
        {
          callback = delegate(object c) { expiringConnector.Dispose(); };
        }
        System.Threading.ThreadPool.QueueUserWorkItem(callback);
      }
      SetNextExpiration();
    }

    //Sets the timer for the next connector to expire
    static private void SetNextExpiration()
    {
      lock (_internalPool)
      {
        if (_expirationQueue.Count == 0)
        {
          _nextExpirationConnector = null;
          _expireConnectorTimer.Change(CONNECTOR_INFINITE_TIME, CONNECTOR_INFINITE_TIME);
          return;
        }
        //We want to set the next connector to the head of the connectors that are not in use sorted by last use time. If there are connectors in the queue
        //that are either in use or have been rentered in the queue and not expired yet (both outside the scope of this method), we need to sort to get the proper
        //one, but we cannot expire as part of this method since the lock can be grabbed at any time. So, after we determine the head of the queue is not supposed to be
        //expired based on 'datetime.now', we can expire it outside this call to avoid recursively locking, which is bad
        _expirationQueue.Sort(new QueueSorter());
        DateTime lastUseTime = _expirationQueue[0].LastUseTime;
        if (lastUseTime.AddMilliseconds(CONNECTOR_EXPIRATION_TIME) <= DateTime.Now)
        {
          //Expire this connection here
          _nextExpirationConnector = _expirationQueue[0];
          _expireConnectorTimer.Change(0, CONNECTOR_INFINITE_TIME);
        }
        _nextExpirationConnector = _expirationQueue[0];
        DateTime useTime = _nextExpirationConnector.LastUseTime;
        int nextExpirationIn = Convert.ToInt32(useTime.AddMilliseconds(CONNECTOR_EXPIRATION_TIME).Subtract(DateTime.Now).TotalMilliseconds);
        _expireConnectorTimer.Change(nextExpirationIn >= 0 ? nextExpirationIn : 0, CONNECTOR_INFINITE_TIME);
      }
    }
    
    //This class will compare two connectors by the last time they were used. This is used to sort our expiration queue
    private class QueueSorter : IComparer<VimInternalConnector>
    {
      public int Compare(VimInternalConnector x, VimInternalConnector y)
      {
        return DateTime.Compare(x.LastUseTime, y.LastUseTime);
      }
    }

    //Internal connection
    private class VimInternalConnector
    {
      private const string AppConfigKeyVirtSessionEstablishmentRetries = "VirtSessionEstablishmentRetries";
      private const string AppConfigKeyVirtSessionEstablishmentWaitTime = "VirtSessionEstablishmentWaitTime";
      private const string AppConfigKeyVirtLoginRetries = "VirtLoginRetries";
      private const string AppConfigKeyVirtLoginWaitTime = "VirtLoginWaitTime";
      
      private const int VirtSessionEstablishmentRetries = 5;
      private const int VirtSessionEstablishmentWaitTime = 100;

      private const int VirtLoginRetries = 3;
      private const int VirtLoginWaitTime = 250;

      private IVimService _service;
      private IVimServiceContent _serviceContent;
      private readonly WebServiceConnectionDTO _connectionInfo;
      private bool _isConnected;
      private int _timeout;
      private bool _isInUse;
      private DateTime _lastUseTime = DateTime.MinValue;
      private readonly int _sessionEstablishmentRetries;
      private readonly int _sessionEstablishmentWait;
      private readonly int _loginRetries;
      private readonly int _loginWait;

      //Constructor.. Sets up connection, and if necessary logs in
      public VimInternalConnector(WebServiceConnectionDTO connectionInfo, int timeout)
      {
        _timeout = timeout;
        if (connectionInfo == null)
        {
          throw new ArgumentNullException("_connectionInfo");
        }
        
        _sessionEstablishmentRetries = AppConfigHelper.GetValue(AppConfigKeyVirtSessionEstablishmentRetries, VirtSessionEstablishmentRetries);
        _sessionEstablishmentWait = AppConfigHelper.GetValue(AppConfigKeyVirtSessionEstablishmentWaitTime, VirtSessionEstablishmentWaitTime);
        _loginRetries = AppConfigHelper.GetValue(AppConfigKeyVirtLoginRetries, VirtLoginRetries);
        _loginWait = AppConfigHelper.GetValue(AppConfigKeyVirtLoginWaitTime, VirtLoginWaitTime);

        _connectionInfo = connectionInfo;
        Connect();
      }

      ~VimInternalConnector()
      {
        Dispose(false);
      }

      public void Connect()
      {
        if (!_isConnected)
        {
          Zalvitec.Vmware.Vim20.ServiceContent serviceContent = null;
          ServicePointManager.ServerCertificateValidationCallback = (c, e, i, o) => { return true; };

          Zalvitec.Vmware.Vim20.VimService service = new Zalvitec.Vmware.Vim20.VimService();
          service.AllowAutoRedirect = true;
          service.Url = GetServiceURL(_connectionInfo, false);
          service.CookieContainer = new CookieContainer();
          if (Timeout != DEFAULT_TIMEOUT) service.Timeout = Timeout;

          for (int i = _sessionEstablishmentRetries; i >= 0; i--)
          {
            try
            {
              Zalvitec.Vmware.Vim20.ServiceContent content = RetrieveServiceContent(service, _connectionInfo);
              serviceContent = content;
            }
            catch (WebException ex)
            {
              if ((ex.Status == WebExceptionStatus.ProtocolError
                   || ex.Status == WebExceptionStatus.ConnectFailure
                   || ex.Status == WebExceptionStatus.Timeout)
                  && i > 0)
              {
                System.Threading.Thread.Sleep(_sessionEstablishmentWait);
                continue;
              }
              else
              {
                throw;
              }
            }
            break;
          }
          if (serviceContent.sessionManager == null)
          {
            throw new VimException("Session manager failed to initialize");
          }
          for (int i = _loginRetries; true; i--)
          {
            try
            {
              service.Login(serviceContent.sessionManager, _connectionInfo.WebServiceCredentials.User, _connectionInfo.WebServiceCredentials.Password, null);
              _service = new VimService20(service);
              _serviceContent = new ServiceContent20(serviceContent);
              _isConnected = true;
            }
            catch (SoapException ex)
            {
              if (i == 0 || ex.Message.IndexOf("Login failed due to a bad username or password") > -1)
              {
                string message = String.Format("Could not log in to [{0}] as {1}", service.Url, _connectionInfo.WebServiceCredentials.User);
                throw new LoginFailedException(message, ex);
              }
              else
              {
                System.Threading.Thread.Sleep(_loginWait);
                continue;
              }
            }
            break;
          }
        }
      }

      public void Connect25()
      {
        if (!_isConnected)
        {
          Zalvitec.Vmware.Vim25.VimService service = null;
          Zalvitec.Vmware.Vim25.ServiceContent serviceContent = null;

          ServicePointManager.ServerCertificateValidationCallback = (c, e, i, o) => { return true; };
          
          Stopwatch watcher = new Stopwatch();
          watcher.Start();
          service = new Zalvitec.Vmware.Vim25.VimService();
          watcher.Stop();

          service.AllowAutoRedirect = true;
          service.Url = GetServiceURL(_connectionInfo, false);
          service.CookieContainer = new CookieContainer();
          if (Timeout != DEFAULT_TIMEOUT) service.Timeout = Timeout;
          
          for (int i = _sessionEstablishmentRetries; i >= 0; i--)
          {
            try
            {
              Zalvitec.Vmware.Vim25.ServiceContent content = RetrieveServiceContent(service, _connectionInfo);
              serviceContent = (Zalvitec.Vmware.Vim25.ServiceContent)new ServiceContent25(content);
            }
            catch (WebException ex)
            {
              if ((ex.Status == WebExceptionStatus.ProtocolError
                   || ex.Status == WebExceptionStatus.ConnectFailure
                   || ex.Status == WebExceptionStatus.Timeout)
                  && i > 0)
              {
                System.Threading.Thread.Sleep(_sessionEstablishmentWait);
                continue;
              }
              else
              {
                throw;
              }
            }
            break;
          }
          if (serviceContent.sessionManager == null)
          {
            throw new VimException("Session manager failed to initialize");
          }
          for (int i = _loginRetries; true; i--)
          {
            try
            {
              service.Login(serviceContent.sessionManager, _connectionInfo.WebServiceCredentials.User, _connectionInfo.WebServiceCredentials.Password, null);
              _service = new VimService25(service);
              _serviceContent = new ServiceContent25(serviceContent);
              _isConnected = true;
            }
            catch (SoapException ex)
            {
              if (i == 0 || ex.Message.IndexOf("Login failed due to a bad username or password") > -1)
              {
                string message = String.Format("Could not log in to [{0}] as {1}", service.Url, _connectionInfo.WebServiceCredentials.User);
                throw new LoginFailedException(message, ex);
              }
              else
              {
                System.Threading.Thread.Sleep(_loginWait);
                continue;
              }
            }
            break;
          }
        }
      }

      private Zalvitec.Vmware.Vim20.ServiceContent RetrieveServiceContent(Zalvitec.Vmware.Vim20.VimService service, WebServiceConnectionDTO connectionInfo)
      {
        try
        {
          return service.RetrieveServiceContent(VimServiceFacade.GetObjectRef20("ServiceInstance", "ServiceInstance"));
        }
        catch (WebException ex)
        {
          // Failover to PunyCode if name is unicode
          string url = GetPunycodedURL(ex.Status, connectionInfo, service.Url);
          if (service.Url != url)
          {
            service.Url = url;
            // Try again with https to punyCode string
            return service.RetrieveServiceContent(VimServiceFacade.GetObjectRef20("ServiceInstance", "ServiceInstance"));
          }
          else
          {
            throw;
          }
        }
      }

      private Zalvitec.Vmware.Vim25.ServiceContent RetrieveServiceContent(Zalvitec.Vmware.Vim25.VimService service, WebServiceConnectionDTO connectionInfo)
      {
        try
        {
          return service.RetrieveServiceContent(VimServiceFacade.GetObjectRef25("ServiceInstance", "ServiceInstance"));
        }
        catch (WebException ex)
        {
          // Failover to PunyCode if name is unicode
          string url = GetPunycodedURL(ex.Status, connectionInfo, service.Url);
          if (service.Url != url)
          {
            service.Url = url;
            // Try again with https to punyCode string
            return service.RetrieveServiceContent(VimServiceFacade.GetObjectRef25("ServiceInstance", "ServiceInstance"));
          }
          else
          {
            throw;
          }
        }
      }

      private static string GetPunycodedURL(WebExceptionStatus status, WebServiceConnectionDTO connectionInfo, String serviceUrl)
      {
        if (status == WebExceptionStatus.NameResolutionFailure 
          && connectionInfo.IsHostUnicode())
        {
          return GetServiceURL(connectionInfo, true);
        }
        return serviceUrl;
      }

      private static string GetServiceURL(WebServiceConnectionDTO connectionInfo, bool punyCode)
      {
        return String.Format(
          "https://{0}:{1}/sdk/vimService",
          punyCode? connectionInfo.PunycodeHost() : connectionInfo.Host,
          connectionInfo.WebServiceCredentials.Port
        ); 
      }

      private void Logout()
      {
        if (_service.Version == "2.0")
        {
          Service.Logout(Content.sessionManager);
        }
        else if (_service.Version == "2.5")
        {
          Service25.Logout(Content25.sessionManager);
        }
      }

      private void ServiceDispose()
      {
        if (_service.Version == "2.0")
          Service.Dispose();
        else if (_service.Version == "2.5")
          Service25.Dispose();
      }
      private void CurrentTime()
      {
        if (_service.Version == "2.0")
          Service.CurrentTime(VimServiceFacade.GetObjectRef20("ServiceInstance", "ServiceInstance"));
        else if (_service.Version == "2.5")
          Service25.CurrentTime(Vim25Helper.ToObjectRef("ServiceInstance", "ServiceInstance"));
      }


      public void Disconnect()
      {
        if (_service != null && _isConnected)
        {
          using (new Tracer())
          {
            try
            {
              try
              {
                Logout();
              }
              catch (WebException e)
              {
                Logger.Get().WriteError("Disconnect Web exception: {0}", e.Message);
                Logger.Get().WriteError(e);
              }
              catch (SoapException e)
              {
                Logger.Get().WriteError("Disconnect SOAP exception: {0}", e.Message);
                Logger.Get().WriteError(e);
              }
            }
            finally
            {
              _isConnected = false;
              if (_service != null)
              {
                ServiceDispose();
              }
            }
          }
        }
      }

      //Upon return from pool logic, we want to test the connection to make sure someone hasn't deleted the
      //session accidentally
      public bool TestConnection()
      {
        if (!_isConnected)
        {
          return false;
        }

        ManualResetEvent resetEvent = new ManualResetEvent(false);
        bool success = false;
        ThreadPool.QueueUserWorkItem(c =>
                                       {
                                         try
                                         {
                                           CurrentTime();
                                           success = true;
                                         }
                                         catch (Exception ex)
                                         {
                                           Logger.Get().WriteError(ex.GetType() + ": " + ex.Message);
                                           Logger.Get().WriteError(ex);
                                         }
                                         finally
                                         {
                                           resetEvent.Set();
                                         }
                                       });
        return (resetEvent.WaitOne(System.TimeSpan.FromSeconds(2.0), false) && success);
      }

      #region API2.0 Service Methods
      public Zalvitec.Vmware.Vim20.VimService Service
      {
        get
        {
          Zalvitec.Vmware.Vim20.VimService vimService = null;
          if (_service is VimService20)
          {
            VimService20 service20 = (VimService20)_service;
            vimService = service20.Service;
          }
          return vimService;
        }
      }
      public Zalvitec.Vmware.Vim20.ServiceContent Content
      {
        get
        {
          ServiceContent20 serviceContent20 = null;
          if (_serviceContent is ServiceContent20)
          {
            serviceContent20 = (ServiceContent20)_serviceContent;
          }
          return (Zalvitec.Vmware.Vim20.ServiceContent)serviceContent20;
        }
      }
      public ManagedObjectReference PropertyCollector { get { return Content.propertyCollector; } }
      public ManagedObjectReference RootFolder { get { return Content.rootFolder; } }
      public ManagedObjectReference SearchIndex { get { return Content.searchIndex; } }
      #endregion

      #region API2.5 Service Methods
      public virtual Zalvitec.Vmware.Vim25.VimService Service25
      {
        get
        {
          Zalvitec.Vmware.Vim25.VimService vimService = null;
          if (_service is VimService25)
          {
            VimService25 service25 = (VimService25)_service;
            vimService = service25.Service;
          }
          return vimService;
        }
      }
      public virtual Zalvitec.Vmware.Vim25.ServiceContent Content25
      {
        get
        {
          Zalvitec.Vmware.Vim25.ServiceContent content = null;
          ServiceContent25 service = null;
          if (_serviceContent is ServiceContent25)
          {
            service = (ServiceContent25)_serviceContent;
            content = service.Content;
          }
          return content;
        }
      }
      public virtual Zalvitec.Vmware.Vim25.ManagedObjectReference PropertyCollector25 { get { return Content25.propertyCollector; } }
      public virtual Zalvitec.Vmware.Vim25.ManagedObjectReference RootFolder25 { get { return Content25.rootFolder; } }
      public virtual Zalvitec.Vmware.Vim25.ManagedObjectReference SearchIndex25 { get { return Content25.searchIndex; } }
      #endregion
      #region API4.0 Service Methods
      public virtual Zalvitec.Vmware.Vim40.VimService Service40
      {
        get
        {
          Zalvitec.Vmware.Vim40.VimService vimService = null;
          if (_service is VimService40)
          {
            VimService40 service40 = (VimService40)_service;
            vimService = service40.Service;
          }
          return vimService;
        }
      }
      public virtual Zalvitec.Vmware.Vim40.ServiceContent Content40
      {
        get
        {
          Zalvitec.Vmware.Vim40.ServiceContent content = null;
          if (_serviceContent is ServiceContent40)
          {
            ServiceContent40 service40 = (ServiceContent40)_serviceContent;
            content = service40.Content;
          }
          return content;
        }
      }
      #endregion
      #region API5.0 Service Methods
      public virtual Zalvitec.Vmware.Vim50.VimService Service50
      {
        get
        {
          Zalvitec.Vmware.Vim50.VimService vimService = null;
          if (_service is VimService50)
          {
            VimService50 service50 = (VimService50)_service;
            vimService = service50.Service;
          }
          return vimService;
        }
      }
      public virtual Zalvitec.Vmware.Vim50.ServiceContent Content50
      {
        get
        {
          Zalvitec.Vmware.Vim50.ServiceContent content = null;
          if (_serviceContent is ServiceContent50)
          {
            ServiceContent50 service50 = (ServiceContent50)_serviceContent;
            content = service50.Content;
          }
          return content;
        }
      }
      #endregion

      public string Version
      {
        get
        {
          string version = "2.0";
          if (_service != null)
          {
            version = _service.Version; 
          }
          return version;
        }
      }
      public virtual IVimService IService { get { return _service; } }
      public WebServiceConnectionDTO ConnectionInfo { get { return _connectionInfo; } }
      public bool Connected { get { return _isConnected; } }

      //Changes the timeout
      public int Timeout
      {
        get { return _timeout; }
        set { _timeout = value; }
      }

      public bool IsInUse
      {
        get
        {
          return _isInUse;
        }
        set { _isInUse = value; }
      }

      public DateTime LastUseTime
      {
        get { return _lastUseTime; }
        set { _lastUseTime = value; }
      }
      
      public void Dispose()
      {
        GC.SuppressFinalize(this);
        Dispose(true);
      }

      public void Dispose(bool disposing)
      {
        if (disposing) Disconnect();

        _service = null;
        _serviceContent = null;
      }
    }
  }
}
