namespace Zalvitec.CatalogManager.WCF.Service
{
    using System.Configuration;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceProcess;
    using Autofac;
    using DataAccess;
    using Library;
    using Zalvitec.CatalogManager.Workflow;
    using Zalvitec.Logging;

    /// <summary>
    /// This class is used to run the Catalog WCF service as a Windows service.
    /// </summary>
    internal class CatalogWindowsService : ServiceBase
    {
        #region Private Members

        /// <summary>
        /// Defines the service host instance used to host the catalog manager.
        /// </summary>
        private ServiceHost _serviceHost;

        /// <summary>
        /// Defines the workflow manager.
        /// </summary>
        private IWorkflowManager _workflowManager;

        /// <summary>
        /// The IOC container.
        /// </summary>
        private IContainer _container;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the CatalogWindowsService class.
        /// </summary>
        public CatalogWindowsService()
        {
            this.ServiceName = "Fabrikam Catalog Service";
            if (!EventLog.SourceExists(this.ServiceName))
            {
                EventLog.CreateEventSource(this.ServiceName, "Application");
            }

            // Create the Container
            InitializeContainer();

            // Initialize the logging
            InitializeLogging();

            // Instantiate the service host
            this._serviceHost = new ServiceHost(this._container.Resolve<ICatalogManager>());

            // Create the workflow manager
            this._workflowManager = this._container.Resolve<IWorkflowManager>();
        }

        /// <summary>
        /// Run the service. 
        /// </summary>
        public static void Main()
        {
            ServiceBase.Run(new CatalogWindowsService());
        }

        #endregion

        #region Service Overrides

        /// <summary>
        /// Defines the service start method.  We start the Workflow manager, then the service itself.
        /// </summary>
        /// <param name="args">The start arguments.  Currently not used.</param>
        protected override void OnStart(string[] args)
        {
            EventLog log = new EventLog()
            {
                Source = this.ServiceName, Log = "Application"
            };
            log.WriteEntry("Starting service.");
            try
            {
                Logger.Get().WriteMessage("Starting workflow manager");
                this._workflowManager.Start();
                Logger.Get().WriteMessage("Workflow manager started");
                Logger.Get().WriteMessage("Starting service");
                this._serviceHost.Open();
                Logger.Get().WriteMessage("Service started");
                Logger.Get().WriteMessage("The service is ready.");
            }
            catch (System.Exception ex)
            {
                log.WriteEntry("Service failed to start. " + ex, EventLogEntryType.Error);
                throw;
            }
        }

        /// <summary>
        /// Defines the service stop method.
        /// </summary>
        protected override void OnStop()
        {
            // Stop the service
            if (this._serviceHost != null)
            {
                this._serviceHost.Close();
                this._serviceHost = null;
            }

            // Stop the workflow manager
            if (this._workflowManager != null)
            {
                this._workflowManager.Stop();
            }
        }

        #endregion

        #region Private Methods

        private void InitializeContainer()
        {
            ContainerBuilder builder = new ContainerBuilder();
            builder.RegisterModule(new ServiceRegistrationModule());
            builder.RegisterModule(new DataAccessModule());
            builder.RegisterModule(new WorkflowRegistrationModule());
            this._container = builder.Build();
        }

        private void InitializeLogging()
        {
            int maxParts;
            if (!int.TryParse(ConfigurationManager.AppSettings["SupportLogMaxParts"], out maxParts))
            {
                maxParts = 20;
            }

            int maxFileSize;
            if (!int.TryParse(ConfigurationManager.AppSettings["SupportLogMaxSize"], out maxFileSize))
            {
                maxFileSize = 10;
            }

            // Configure the loggers.
            LoggerSettings settings = new LoggerSettings
                                      {
                                          Name = "ServiceLog"
                                      };

            // If the support logs are turned on, set up debug logging
            if (SupportLoggingFlag.IsTurnedOn)
            {
                settings.AddTraceDestination(
                    new EncryptedFileTraceDestination(
                        LogLevel.Debug,
                        string.Format(@"{0}SupportOnly_Service_Debug.vzl", Logger.LoggerSupportServicePath),
                        maxFileSize,
                        maxParts));
            }

            // Always log errors 
            settings.AddTraceDestination(
                new EncryptedFileTraceDestination(
                    LogLevel.Error,
                    string.Format(@"{0}SupportOnly_Service_Error.vzl", Logger.LoggerSupportServicePath),
                    maxFileSize,
                    maxParts));

            Logger.Get().Settings = settings;
            Logger.Get().WriteDebug("The service log has been initialized.");
        }

        #endregion
    }
}
