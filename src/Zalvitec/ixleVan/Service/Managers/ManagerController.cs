/*
 * Brings the service up and down. Start sets up local tools and an in-memory cache configuration,
 * waits for the database server, and starts managers one at a time in dependency order, with a
 * database version check partway through. It then opens a remoting channel, an optional tracking
 * handler and a VIX registry path. Managers come from the injected aggregate and are collected in
 * _managers, so that Stop can stop them in reverse order. Start only acts from Stopped and Stop
 * only from Started, and every status change passes through SetStatus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Services;
using System.ServiceProcess;

using Autofac;

using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

using Zalvitec.Common;

using Zalvitec.DataAccess;

using Zalvitec.Logging;

using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.MarshalledObjects;
using Zalvitec.ixleVan.Service.Managers.Interfaces;
using Zalvitec.ixleVan.Service.Notifications;

using DatabaseAccess = Zalvitec.ixleVan.Database.DataAccess.IxlevanDatabase;
using Zalvitec.BET.DependencyManagement;
using Zalvitec.BET.Packages.Wrappers;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Service.Services;

namespace Zalvitec.ixleVan.Service.Managers
{
	public class ManagerController : IManagerAggregate
	{
		#region Constants

		/// <summary>
		/// App config key read by RegisterMarshalledObjectTracker; when the key is absent, tracking
		/// defaults to off.
		/// </summary>
		private const string AppConfigKeyTrackMarshalledObjects = "TrackMarshalledObjects";

		/// <summary>
		/// The database must report exactly this version. CompareTo != 0 rejects older and newer
		/// versions alike.
		/// </summary>
		private static readonly Version DatabaseVersionNumber = new Version("6.0.0.0");

		#endregion

		#region Private Members

		
		/// <summary>
		/// True from a successful registration in InitializeRemoting until
		/// UnregisterRemotingChannel runs; it stops the channel being registered twice.
		/// </summary>
		private bool _isChannelRegistered;

		/// <summary>
		/// Non-null only while a tracking handler is registered with TrackingServices.
		/// </summary>
		private ITrackingHandler _marshalledObjectTracker;
		/// <summary>
		/// Managers in the order Start added them; ShutDownManagers walks it backwards and Stop
		/// empties it.
		/// </summary>
		private readonly List<IManager> _managers = new List<IManager>();
		/// <summary>
		/// Current lifecycle state; changed only through SetStatus, so every change is also
		/// broadcast.
		/// </summary>
		private ManagerStatusTypes _status = ManagerStatusTypes.Stopped;

		/// <summary>
		/// Kept after creation so that Stop unregisters the same channel instance that was
		/// registered.
		/// </summary>
		private IChannel _channel;

		#endregion

		#region Events

		internal delegate void ServiceStatusChangedDelegate(ServiceStatusChangedEventArgs args);
		/// <summary>
		/// Raised by SetStatus after ClientManager has been told of the change.
		/// </summary>
		internal event ServiceStatusChangedDelegate ServiceStatusChanged;

		#endregion
	         

		private readonly Logger _logger;
		/// <summary>
		/// Optional sink for coloured progress lines; until SetDebugger is called, LogToDebugger
		/// drops every message.
		/// </summary>
		private Debugger _debugger;

		/// <summary>
		/// Source of every manager; each property below reads through to it on every access, so the
		/// controller holds no manager instances of its own.
		/// </summary>
		private readonly IManagerAggregate _managerAggregate;

		/// <summary>
		/// Only stores its arguments; nothing is started until Start.
		/// </summary>
		public ManagerController(Logger logger, IManagerAggregate managers)
		{
			_logger = logger;
			_managerAggregate = managers;
		}

		public IClientManager ClientManager
		{
			get { return _managerAggregate.ClientManager; }
		}

		public ILicensingManager LicensingManager
		{
			get { return _managerAggregate.LicensingManager; }
		}

		public IConfigurationOptionsManager ConfigurationOptionsManager
		{
			get { return _managerAggregate.ConfigurationOptionsManager; }
		}

		public IConnectionManager ConnectionManager
		{
			get { return _managerAggregate.ConnectionManager; }
		}

		public IRepositoryManager RepositoryManager
		{
			get { return _managerAggregate.RepositoryManager; }
		}

		public IReportManager ReportManager
		{
			get { return _managerAggregate.ReportManager; }
		}

		public IInventoryManager InventoryManager
		{
			get { return _managerAggregate.InventoryManager; }
		}

		public ILockManager LockManager
		{
			get { return _managerAggregate.LockManager; }
		}

		public IJobManager JobManager
		{
			get { return _managerAggregate.JobManager; }
		}

		public ILegacyJobImporterManager LegacyJobImporterManager
		{
			get { return _managerAggregate.LegacyJobImporterManager; }
		}

		public ILegacyRestoreManager LegacyRestoreManager
		{
			get { return _managerAggregate.LegacyRestoreManager; }
		}

		public ICatalogManager CatalogManager
		{
			get { return _managerAggregate.CatalogManager; }
		}

		public ILinuxFLRManager LinuxFLRManager
		{
			get { return _managerAggregate.LinuxFLRManager; }
		}

		public IVirtualApplianceManager VirtualApplianceManager
		{
			get { return _managerAggregate.VirtualApplianceManager; }
		}


		public IDiagnosticsManager DiagnosticsManager
		{
			get { return _managerAggregate.DiagnosticsManager; }
		}

		public IRestoreDiskManager RestoreDiskManager
		{
			get { return _managerAggregate.RestoreDiskManager; }
		}

		public IPhysicalDataManager PhysicalDataManager
		{
			get { return _managerAggregate.PhysicalDataManager; }
		}

		/// <summary>
		/// Runs only from Stopped. Every exception is caught, written to the log and event log, and
		/// turned into the Failed status rather than rethrown.
		/// </summary>
		public void Start()
		{
			_logger.EnterMethod("ManagerController::Start");

			try
			{
				if (_status == ManagerStatusTypes.Stopped)
				{
					SetStatus(ManagerStatusTypes.Loading);

					InitializeLocalTools();

					InitializeCache();

					DataAccess.ConnectionString connectionString = DatabaseAccess.MainConnectionString;

					if (connectionString.Database == null)
					{
						throw new Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup.Initializer.NullConnectionStringFactoryException();
					}
					// Reduces the server to its instance name, e.g. "myhost\sqlexpress" becomes
					// "MYHOST\SQLEXPRESS", the last backslash is at index 6, and "SQLEXPRESS"
					// remains, giving the service "MSSQL$SQLEXPRESS". Without a backslash,
					// LastIndexOf returns -1 and Substring(0) keeps the whole name.
					string sqlServiceName = connectionString.Server.Trim().ToUpper();
					int sqlServiceNameLastSlashLocation = sqlServiceName.LastIndexOf('\\');
					sqlServiceName = sqlServiceName.Substring(sqlServiceNameLastSlashLocation + 1);

					//Check to see if the database is up and started... before we go trippin'
					bool onWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
					// Off Windows the list is empty, so the service loop below is skipped and the
					// credential poll on the next lines does the waiting instead.
					ServiceController[] allServices = onWindows ? ServiceController.GetServices() : new ServiceController[0];
					// elsewhere MariaDB stands in for SQL Server: give it the same 75 seconds to answer
					for (int second = 0; !onWindows && second < 75 && !connectionString.VerifyCredential(false); second++)
						System.Threading.Thread.Sleep(1000);
					// Only a service whose name matches exactly is waited on. A timeout after 75
					// seconds is logged and startup goes on; other exceptions reach the general
					// catch.
					foreach (ServiceController sc in allServices)
					{
						try
						{
							if (sc.ServiceName == @"MSSQL$"+ sqlServiceName)
							{
								LogToDebugger("MSSQL$"+ sqlServiceName + @":" + sc.Status, Color.Yellow);
								//status can be a bit iffy here, give it 75 seconds to reach running
								sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 1, 15));
							}
						}
						catch (System.ServiceProcess.TimeoutException failedToDetermineStatus)
						{
							_logger.WriteError("Could not verify if SQL Server is started. Attempting to continue...");
							_logger.WriteError(failedToDetermineStatus);
						}
					}


					// start in order of dependency
					// start diagnostics manager first
					AddManager(DiagnosticsManager);

					// AddManager starts each manager at once, so a manager added later can rely on
					// earlier ones already running.
					AddManager(ClientManager);
					AddManager(ConnectionManager);

					AddManager(InventoryManager);
					AddManager(LicensingManager);
					AddManager(ConfigurationOptionsManager);

					// ConfigurationOptionsManager has to be started before the version can be
					// read, which fixes its place in the sequence.
					Version value = ConfigurationOptionsManager.GetDBVersionNumber();
					if (DatabaseVersionNumber.CompareTo(value) != 0)
					{
						// On a mismatch the message goes to the event log and the debugger, then
						// the thrown exception lands in the general catch, which logs it again and
						// sets Failed.
						var failToLaunch = string.Format("ixleVan has encountered a problem.  The exact error message was: {0}  If you cannot resolve this problem on your own contact the Fabrikam support team to advise you on the resolution.  Regards, The Fabrikam Team", "Failed to launch service because the database version did not match the version number stored in the database.");
						EventLogNotificationAgent.Notify(failToLaunch, EventLogEntryType.Error);

						LogToDebugger("Failed to launch service because the database version did not match the version number stored in the database.", Color.Red);
						throw new Exception("Failed to launch service because the database version did not match the version number stored in the database.");
					}

					LogToDebugger("Valid Database Version found.", Color.Green);
					// The managers from here on start only after the database version has been
					// confirmed.
					AddManager(CatalogManager);
					AddManager(LockManager);
					AddManager(ReportManager);


					AddManager(JobManager);

					AddManager(LinuxFLRManager);
					AddManager(VirtualApplianceManager);
					AddManager(RepositoryManager);
					AddManager(RestoreDiskManager);	
					AddManager(PhysicalDataManager);
					AddManager(LegacyRestoreManager);
			
					// Revisits every listed manager; StartManager skips any that are not Stopped,
					// so the ones started by AddManager are not started a second time.
					StartManagers();

					// The remoting channel opens only after all managers are running, so remote
					// calls cannot arrive earlier.
					InitializeRemoting();
					RegisterMarshalledObjectTracker();

					// SetupVixCom catches its own errors, so a registry problem does not keep the
					// status from reaching Started.
					SetupVixCom();

					SetStatus(ManagerStatusTypes.Started);
				}
			}
			catch (Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup.Initializer.NullConnectionStringFactoryException exception)
			{
				_logger.WriteError("MC NCSF exception: {0}", exception.Message);
				_logger.WriteError(exception);
				var msg = string.Format("ixleVan attempted to startup but encountered an issue with the database connection string. The exact error message was: {0}", exception.Message);
				EventLogNotificationAgent.Notify(msg, EventLogEntryType.Error);

				LogToDebugger(msg, Color.Red);

				SetStatus(ManagerStatusTypes.Failed);
			}
			catch (Exception exception)
			{
                _logger.WriteError("MC exception: {0}", exception.Message);
				_logger.WriteError(exception);
				var msg = string.Format("{0} encountered an error during startup. The exact error message was: {1}.", ixleVanCommonStrings.ixleVanLongName, exception.Message);
				EventLogNotificationAgent.Notify(msg, EventLogEntryType.Error);

                LogToDebugger(msg, Color.Red);

				SetStatus(ManagerStatusTypes.Failed);
			}
			finally
			{
				// Kept in finally so every EnterMethod is paired with a LeaveMethod even when
				// startup fails.
				_logger.LeaveMethod("ManagerController::Start");
			}
		}

		/// <summary>
		/// Undoes Start in roughly the opposite order: managers, caches, channel, tracker. It only
		/// proceeds from Started.
		/// </summary>
		public void Stop()
		{
			if (!ManagerCanBeStopped())
				return;

			LogToDebugger("Stopping service...", Color.LightBlue);
			SetStatus(ManagerStatusTypes.Stopping);

			LogToDebugger("Shutting down managers...", Color.LightBlue);
			ShutDownManagers();

			LogToDebugger("Clearing caches...", Color.LightBlue);
			ClearCaches();

			// Emptying the list lets the next Start rebuild it without duplicate entries.
			_managers.Clear();

			LogToDebugger("Unregistering remote channels...", Color.LightBlue);
			// The channel is unregistered after the managers have stopped.
			UnregisterRemotingChannel();

			LogToDebugger("Unregistering tracking handler...", Color.LightBlue);
			UnregisterMarshalledObjectTracker();

			SetStatus(ManagerStatusTypes.Stopped);
		}

		/// <summary>
		/// True only for Started; Loading and Failed are refused as well as Stopping and Stopped.
		/// </summary>
		private bool ManagerCanBeStopped()
		{
			if (_status == ManagerStatusTypes.Stopping)
			{
				LogToDebugger("Service is already stopping!", Color.Red);
				return false;
			}

			if (_status == ManagerStatusTypes.Stopped)
			{
				LogToDebugger("Service is already stopped!", Color.Red);
				return false;
			}

			if (_status != ManagerStatusTypes.Started)
			{
				LogToDebugger("Service is not started!", Color.Red);
				return false;
			}

			return true;
		}

		private void ShutDownManagers()
		{
			//Reverse the managers collection to make sure that any
			//managers that are dependant on another manager are stopped first

			foreach (IManager manager in _managers.ToArray().Reverse())
			{
				// Strips the namespace from the type name, e.g.
				// "Zalvitec.ixleVan.Service.Managers.ReportManager" is shown as "ReportManager".
				LogToDebugger(string.Format("Attempting to stop {0} manager, please wait...", manager.GetType().ToString().Replace("Zalvitec.ixleVan.Service.Managers.", string.Empty)), Color.LightBlue);
                var stopwatch = new Stopwatch();
                stopwatch.Start();

				manager.Stop();

                stopwatch.Stop();
                TimeSpan ts = stopwatch.Elapsed;
                // Formats the elapsed time as hours:minutes:seconds.hundredths, e.g. 1 s 234 ms
                // gives "00:00:01.23", since 234 / 10 = 23.
                string elapsedTime = string.Format("{0:00}:{1:00}:{2:00}.{3:00}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
				LogToDebugger(string.Format("{0} was stopped successfully, elapsed time: {1}", manager.GetType().ToString().Replace("Zalvitec.ixleVan.Service.Managers.", string.Empty),elapsedTime), Color.LightGreen);
			}
		}

		/// <summary>
		/// These names must match those registered in GetCachingConfiguration; CacheFactory
		/// resolves them through the factory installed by InitializeCache.
		/// </summary>
		private void ClearCaches()
		{
			List<string> cacheManagerNames = new List<string>
			                     	{
			                     		"//DefaultManagerCache",
			                     		"//JobTemplateCache",
			                     		"//JobManagerCache",
			                     		"//JobTemplateSchedulingManager",
			                     		"//ReportTemplateSchedulingManager",
			                     		"//ManifestTempDBStorage",
			                     		"//ReportCache",
			                     		"//ReportTypeCache",
			                     		"//ThemeCache"
			                     	};

			foreach (string cacheManagerName in cacheManagerNames)
			{
				CacheManager manager = CacheFactory.GetCacheManager(cacheManagerName);

				// Each cache is emptied before its manager is disposed.
				manager.Flush();
				manager.Dispose();
			}
		}

		/// <summary>
		/// Both checks make a repeated Stop, or a Stop before any channel existed, do nothing.
		/// _channel is not cleared, and the next InitializeRemoting replaces it.
		/// </summary>
		private void UnregisterRemotingChannel()
		{
			if (_channel != null)
			{
				if (_isChannelRegistered)
				{
					ChannelServices.UnregisterChannel(_channel);
					_isChannelRegistered = false;
				}
			}
		}

		/// <summary>
		/// Overload that starts the manager immediately. Passing false to the other overload only
		/// adds it and leaves starting to StartManagers.
		/// </summary>
		private void AddManager(IManager mgr)
		{
			AddManager(mgr, true);
		}
		private void AddManager(IManager mgr, bool start)
		{
			_managers.Add(mgr);
			if (start)
			{
				StartManager(mgr);
			}
		}

		private void StartManagers()
		{
			foreach (IManager mgr in _managers)
			{
				StartManager(mgr);
			}
		}

		private void StartManager(IManager mgr)
		{
			// Only Stopped managers are started, so calling this for a manager that is already
			// running has no effect.
			if (mgr.Status == ManagerStatusTypes.Stopped)
			{
				Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
	
                mgr.Start();

                stopwatch.Stop();
                TimeSpan ts = stopwatch.Elapsed;
                string elapsedTime = string.Format("{0:00}:{1:00}:{2:00}.{3:00}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds / 10);
				LogToDebugger(string.Format("{0} was started successfully, elapsed time: {1}", mgr.GetType().ToString().Replace("Zalvitec.ixleVan.Service.Managers.", ""), elapsedTime), Color.LightBlue);
			}
		}

		/// <summary>
		/// The field is set before notifying, so handlers that read Status see the new value.
		/// ClientManager is told first, then event subscribers.
		/// </summary>
		private void SetStatus(ManagerStatusTypes managerStatusType)
		{
			_status = managerStatusType;
			ServiceStatusChangedEventArgs args = new ServiceStatusChangedEventArgs(managerStatusType);
			OnServiceStatusChanged(args);
			if (ServiceStatusChanged != null)
			{
				ServiceStatusChanged(args);
			}
		}

		private void OnServiceStatusChanged(ServiceStatusChangedEventArgs args)
		{
			// Guards against the aggregate returning no ClientManager.
			if (ClientManager == null)
			{
				return;
			}

			ClientManager.OnServiceStatusChanged(args);
		}

		internal ManagerStatusTypes Status
		{
			get { return _status; }
		}

		internal string StatusText
		{
			// The enum member's name, e.g. "Started".
			get { return Enum.GetName(typeof (ManagerStatusTypes), _status); }
		}

		/// <summary>
		/// When the install key's isVIXRegistered value is "1", points the VIX InstallPath registry
		/// value at the install's Client\VSS folder. For example, "C:\App" becomes
		/// "C:\App\Client\VSS". A missing isVIXRegistered value makes ToString throw; the outer
		/// catch then logs the error and startup continues.
		/// </summary>
		private void SetupVixCom()
		{

			try
			{
				RegistryKey currentUserKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\ixleVan Backup & Replication");

				if(currentUserKey != null)
				{
					if(currentUserKey.GetValue("isVIXRegistered").ToString() == "1")
					{
						string vssDirPath = Path.Combine((string)currentUserKey.GetValue("InstallPath"), @"Client\VSS");
						
						string keyPath = @"Software\VMware, Inc.\VMware VIX";
						string registryKeyName = "InstallPath";
						try
						{
							// Opened with write rights; null means the key does not exist yet and
							// is created below.
							using (RegistryKey vixkey = Registry.LocalMachine.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl))
							{
								if (vixkey == null)
								{
									using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree))
									{
										rk.SetValue(registryKeyName, vssDirPath);
									}
								}
								else
								{
									//Do not overwrite key set by VIX installer
									if (vixkey.GetValue(registryKeyName) == null)
									{
										vixkey.SetValue(registryKeyName, vssDirPath);
									}
								}
							}
						}
						catch (Exception ex)
						{
							// Errors while writing the VIX key only reach the debugger, not the
							// log.
							LogToDebugger(ex.Message, Color.Red);                            
						}                                                     
					
					}
				}
			}
			catch (Exception ex)
			{
				_logger.WriteError("Exception adding VixCOM.dll path to registry, message: {0}", ex.Message);
			}
		}

		/// <summary>
		/// Also forwards the debugger to ClientManager, so the aggregate must already supply one
		/// when this is called.
		/// </summary>
		internal void SetDebugger(Debugger debugger)
		{
			_debugger = debugger;
			ClientManager.SetDebugger(debugger);
		}

		private void LogToDebugger(string message, Color textColor)
		{
			if (_debugger != null)
			{
				_debugger.WriteLine(message, textColor);
			}
		}

		/// <summary>
		/// Has the local dependency manager verify the package so it is ready to run commands. Any
		/// exception it raises reaches the catch in Start.
		/// </summary>
		private static void InitializeLocalTools()
		{
			IxlevanCygwinPackage cygwin = new IxlevanCygwinPackage();
			LocalDependencyManager manager = new LocalDependencyManager();
			manager.VerifyReadyToRunCommand(cygwin);
			Logger.Get().WriteDebug("BET deployed to '{0}'", cygwin.BetPath);
		}

		private void InitializeRemoting()
		{
			// Defaults apply when the app config has no entry: port "8090" and protocol "ipc".
			var tcpPort = AppConfigHelper.GetValue("TCP_Port", "8090");
			var protocol = AppConfigHelper.GetValue("Protocol", "ipc");

			// Skipped when a channel is already registered, so calling again leaves the existing
			// channel in place.
			if (!_isChannelRegistered)
			{
				// The Full filter level lets the binary formatter deserialize any serializable
				// type that clients send.
				var sinkProvider = new BinaryServerFormatterSinkProvider()
					                   {
							TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full
										};

				IDictionary properties = new Hashtable();

				// The group name is obtained by translating the world SID, so it is whatever the
				// local system calls that group.
				var securityIdentifier = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
				var identityString = securityIdentifier.Translate(typeof (NTAccount)).ToString();

				properties["authorizedGroup"] = identityString;
				properties["port"] = tcpPort;
				// Any protocol value starting with "ipc" gives a named IPC channel
				// "IxleVanService"; every other value gives a TCP channel on the configured port.
				if (protocol.StartsWith("ipc"))
				{
					properties["portName"] = "IxleVanService";
					_channel = new IpcChannel(properties, null, sinkProvider);
				}
				else
				{
					_channel = new TcpChannel(properties, null, sinkProvider);
				}
				// Registered with ensureSecurity false; the flag is set only after registration
				// succeeds.
				ChannelServices.RegisterChannel(_channel, false);
				_isChannelRegistered = true;
			}
		}

		private void RegisterMarshalledObjectTracker()
		{
			// Off unless the config key is set to true; the null check below registers the tracker
			// at most once.
			var allowTracking = AppConfigHelper.GetValue(AppConfigKeyTrackMarshalledObjects, false);
			if (allowTracking)
			{
				if (_marshalledObjectTracker == null)
				{
					_marshalledObjectTracker = new MarshalledByRefObjectTracker();
					TrackingServices.RegisterTrackingHandler(_marshalledObjectTracker);
				}
			}
		}

		private void UnregisterMarshalledObjectTracker()
		{
			if (_marshalledObjectTracker != null)
			{
				try
				{
					// A RemotingException from unregistering is ignored, and the field is cleared
					// either way so the next Start can register a fresh tracker.
					TrackingServices.UnregisterTrackingHandler(_marshalledObjectTracker);
				}
				catch (RemotingException)
				{
				}
				_marshalledObjectTracker = null;
			}
		}

		/// <summary>
		/// Must run before any CacheFactory.GetCacheManager call; Start calls it before any manager
		/// starts.
		/// </summary>
		private static void InitializeCache()
		{
			DictionaryConfigurationSource source = GetCachingConfiguration();
			CacheManagerFactory factory = new CacheManagerFactory(source);

			CacheFactory.SetFactory(factory);
		}

		/// <summary>
		/// Builds the caching section in memory instead of reading the app config. All nine cache
		/// managers share the NullStorage backing store, so cached items live only in memory.
		/// </summary>
		private static DictionaryConfigurationSource GetCachingConfiguration()
		{
			DictionaryConfigurationSource source = new DictionaryConfigurationSource();

			CacheManagerSettings settings = new CacheManagerSettings
			                                	{
			                                		DefaultCacheManager = "//DefaultManagerCache"
			                                	};
			// The name "NullStorage" must match the storage name that CreateCacheManager passes.
			CacheStorageData storageData = new CacheStorageData("NullStorage", typeof (Microsoft.Practices.EnterpriseLibrary.Caching.BackingStoreImplementations.NullBackingStore));

			settings.BackingStores.Add(storageData);
			/*
			* Cache Manager Configurations
			*/

			settings.CacheManagers.Add(CreateCacheManager("//DefaultManagerCache"));
			settings.CacheManagers.Add(CreateCacheManager("//JobTemplateCache"));
			settings.CacheManagers.Add(CreateCacheManager("//JobManagerCache"));
			settings.CacheManagers.Add(CreateCacheManager("//JobTemplateSchedulingManager"));
			settings.CacheManagers.Add(CreateCacheManager("//ReportTemplateSchedulingManager"));
			settings.CacheManagers.Add(CreateCacheManager("//ManifestTempDBStorage"));
			settings.CacheManagers.Add(CreateCacheManager("//ReportCache"));
			settings.CacheManagers.Add(CreateCacheManager("//ReportTypeCache"));
			settings.CacheManagers.Add(CreateCacheManager("//ThemeCache"));

			// "cachingConfiguration" is the section name the Enterprise Library cache factory
			// reads.
			source.Add("cachingConfiguration", settings);
			return source;
		}

		/// <summary>
		/// The constructor arguments are name, expiration poll every 60 seconds, scavenging once
		/// the count exceeds 1000 items, 10 items removed per scavenge, and the backing store name.
		/// </summary>
		private static Microsoft.Practices.EnterpriseLibrary.Caching.Configuration.CacheManagerData CreateCacheManager(string managerName)
		{
			Microsoft.Practices.EnterpriseLibrary.Caching.Configuration.CacheManagerData data =
				new Microsoft.Practices.EnterpriseLibrary.Caching.Configuration.CacheManagerData(
					managerName,
					60,
					1000,
					10,
					"NullStorage");
			return data;
		}
	}
}
