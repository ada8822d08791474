/*
 * Lets the server query and manage agents on remote physical machines, each call working from a
 * connection DTO. Most calls go through one of two channels. The first is a disposable appliance
 * command adapter built per call from the DTO and the injected dependency managers. The second is
 * a PhysicalClientService client used for deployment, logon and OS queries. A third route runs an
 * executable on the target through the injection service, and the class also scans a job cache for
 * locked jobs aimed at a host and starts or stops a local Windows service.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceProcess;
using System.ServiceModel.Description;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Caching;

using Zalvitec.BET.PhysicalAppliance;
using Zalvitec.BET.Interfaces;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.Shell;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using System.Net.NetworkInformation;

namespace Zalvitec.ixleVan.Service.Services
{
    /// <summary>
    /// Each public method takes its connection details as an argument and opens its own channel, so
    /// one instance serves any number of machines without per-machine state.
    /// </summary>
    public class PhysicalDataService : IPhysicalDataService, IPhysicalDataProvider, IService
    {
        #region Constants

        private bool _isDisposed;
        /// <summary>
        /// Handed to every PhysicalApplianceCommandAdapter this class creates, together with the
        /// caller's DTO.
        /// </summary>
        private readonly IDependencyManagers _dependencyManagers;
        /// <summary>
        /// Used only by UpdateProxyPort and DoesFileExistOnPhysicalMachine to run an executable on
        /// the target machine.
        /// </summary>
        private readonly IInjectionService _injectionService;

        /// <summary>
        /// The physical data service start timeout. 
        /// </summary>
        private int TimeoutMilliseconds = 1000; 


        /// <summary>
        /// Executable name passed to the injection service for the port update and for the
        /// installation and fully qualified existence checks; it receives a single command string
        /// such as "port 8080".
        /// </summary>
        private string PAUtilityExecutibleFile = "PAU.exe"; 

        #endregion

        #region IService Members

        /// <summary>
        /// Initialize and Reset perform no work; all dependencies arrive through the constructor.
        /// </summary>
        public void Initialize()
        {

        }

        public void Reset()
        {

        }

        #endregion

        #region Constructors and Dispson

        /// <summary>
        /// Only stores the injected dependencies; no connection is opened until a method is called
        /// with a DTO.
        /// </summary>
        public PhysicalDataService(IInjectionService injectionService, IDependencyManagers dependencyManagers)
        {
            _injectionService = injectionService;
            _dependencyManagers = dependencyManagers;
            _isDisposed = false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
            }
            _isDisposed = true;
        }
        
        #endregion

        #region Interface Methods
        
       
        #region General Physical

        /// <summary>
        /// Method that tests the connection 
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool TestConnection(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            // A connection counts as working only when the version call reports no error and
            // returns a non-empty string; an empty version with no error still yields false.
            var result = this.GetVersionObj (dto);
            return !result.HadError && !String.IsNullOrEmpty(result.Result);
        }

        public string GetVersion(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            var result = this.GetVersionObj (dto);
            // Applies the same success test as TestConnection but maps any failure to null, so
            // callers check for null rather than an error flag.
            return (!result.HadError && !String.IsNullOrEmpty(result.Result)) ? result.Result : null;
        }

        #endregion

        #region Extended General Physical Functionality
        public string GetPhysicalMachineId(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            // The raw identifier from the appliance is packed into a Guid by
            // CreateGuidFromIdentifierString and returned in string form; an error or an empty
            // identifier gives null.
            var result = this.GetPhysicalMachineIdObj (dto);
         
            return (!result.HadError && !string.IsNullOrEmpty (result.Result)) ?
                    CreateGuidFromIdentifierString (result.Result).ToString () : null;
        }
        
        Guid CreateGuidFromDiskId(string diskIdentifier)
        {
            // Identifiers of 32 to 36 characters are parsed as textual Guids, which covers the
            // 32-digit and 36-character hyphenated forms; the parser throws FormatException on
            // text it cannot read. Any other length falls back to byte packing.
            if (diskIdentifier.Length >= 32 && diskIdentifier.Length <= 36)
            {
                return new Guid(diskIdentifier);
            }
            else
            {
                return CreateGuidFromIdentifierString(diskIdentifier); 
            }
        }

        Guid CreateGuidFromIdentifierString(string identifier)
        {
            var utf8 = new UTF8Encoding();
            // The Guid is built from UTF-8 bytes, so a non-ASCII character takes two to four bytes
            // and uses up the 16-byte budget faster than its character count suggests.
            byte[] encodedBytes = utf8.GetBytes(identifier);

            // Zero or positive when the encoded identifier fits in 16 bytes; the value is both the
            // number of leading zero bytes and the offset at which the identifier is copied.
            int output = 16 - encodedBytes.Length;

            if (output >= 0)
            {
                byte[] forPadding = new byte[16];
                // Right-aligns the bytes behind leading zeros. For "ABC" (3 bytes) the offset is
                // 13, so indices 0 to 12 stay zero and indices 13 to 15 hold the letters.
                encodedBytes.CopyTo(forPadding, output);

                return new Guid(forPadding);
            }
            else
            {
                // Longer identifiers keep only their first 16 bytes, so two identifiers that share
                // a 16-byte prefix yield the same Guid.
                return new Guid(encodedBytes.Take(16).ToArray());
            }
        }

        #endregion
        
        #region DTO Conversion Methods
        private Zalvitec.Common.DTO.StringResultDTO GetPhysicalMachineIdObj(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            // The adapter lives only for this call and is disposed once the result DTO is
            // returned; every adapter-based method here follows the same pattern.
            using (var commander = new PhysicalApplianceCommandAdapter(dto, _dependencyManagers))
                return commander.GetPhysicalMachineId();
        }

        private Zalvitec.Common.DTO.StringResultDTO GetVersionObj(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            using (var commander = new PhysicalApplianceCommandAdapter(dto, _dependencyManagers))
                return commander.GetPhysicalApplianceVersion();
        }
        #endregion

        public string GetInstallPath(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            Zalvitec.Common.DTO.StringResultDTO response;
            using (var commandAdapter = new PhysicalApplianceCommandAdapter(dto, _dependencyManagers))
            {
                // The response is captured inside the using block so it is still available after
                // the adapter is disposed.
                response = commandAdapter.GetPhysicalApplianceInstallPath();

                // An error is logged with the connection status message but not thrown; the method
                // still returns whatever Result the failed response carries.
                if (response.HadError)
                {
                    Logger.Get().WriteError("There was a connection issue while attempting to retrieve the install path ({0})", response.ConnectionStatus.DisplayErrorMessage);
                }
            }

            return response.Result;
        }
        
        public bool PingPhysicalMachine(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            using(var commandAdapter = new PhysicalApplianceCommandAdapter(dto, _dependencyManagers))
            return commandAdapter.PingTargetClient();
        }

        public bool CanLogonPhysicalMachine(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO dto)
        {
            try
            {
                // An ICMP ping gates the WMI check, so an unreachable host fails without building
                // a client; the client is created only after a successful ping.
                if (new Ping().Send(dto.Host).Status == IPStatus.Success)
                {
                    var client = new PhysicalClientService(dto);
                    // The command result is unboxed to bool, which throws if it is null or of
                    // another type; the catch below turns that into false.
                    return (bool)client.ExecuteCommand(PhysicalCommandType.CanGetWMIConnection);
                }
                else
                {
                    return false;
                }

            }
            catch
            {
                // Every exception, including a ping error for a host name that cannot be resolved,
                // is reported as false. Callers therefore cannot tell an unreachable machine from
                // one that refused the WMI connection.
                return false;
            }
        }

        /// <summary>
        /// internally checks while job is active instead of being inline.
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public bool IsBackingUpPhysicalMachine(string host)
        {
            var isBackingUp = false;

            // Reads the shared job cache rather than the database, so the answer reflects only the
            // jobs the cache currently holds.
            CacheManager db_cache = CacheFactory.GetCacheManager("//JobManagerCache");

            var jobs = db_cache.GetAllData();
            if (jobs != null)
            {
                // Only jobs in the Locked state count as active. Every cached entry is cast to
                // JobBE, so the cache must hold nothing else or this throws InvalidCastException.
                var lockFilteredList = jobs.Where(entity => ((JobBE)entity).State == Facade.Enumerations.JobStateTypes.Locked).ToList();
                var castedList = lockFilteredList.Cast<JobBE>().ToList();
                for (int jobNum = 0; jobNum < castedList.Count; jobNum++)
                {
                    // Tasks are read from a DTO copy of the job rather than from the cached object
                    // itself.
                    var job = castedList[jobNum].GetDTOCopy();
                    for (int taskNum = 0; taskNum < job.JobTasks.Count; taskNum++)
                    {
                        var task = job.JobTasks[taskNum];
                        // String equality here is ordinal and case-sensitive: a task for "SERVER1"
                        // does not match a host of "server1".
                        if (task.MachineName == host)
                        {
                            isBackingUp = true;
                            break;
                        }
                    }

                    // The inner break only leaves the task loop; this second check stops the job
                    // scan at the first match.
                    if (isBackingUp)
                        break;
                }
            }

            return isBackingUp;
        }

        /// <summary>
        /// little helper to make call easier
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool IsBackingUpPhysicalMachine(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO dto)
        {
            // Matches on the DTO's Host value, so it must use the same name form that job tasks
            // record as MachineName.
            return this.IsBackingUpPhysicalMachine(dto.Host);
        }

        public void SetPhysicalPort(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            var client = new PhysicalClientService(dto);
            client.ExecuteCommand(PhysicalCommandType.SetPhysicalPort);
        }

        /// <summary>
        /// Starts the physical service.
        /// </summary>
        /// <param name="dto">The dto.</param>
        public bool StartPhysicalService(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            var client = new PhysicalClientService(dto);
            return (bool)client.ExecuteCommand(PhysicalCommandType.StartPhysicalService);
        }

        #region Physical
        #region Physical Methods
        public ICommandAdapter CreateCommandAdapter(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            return new PhysicalApplianceCommandAdapter(dto, _dependencyManagers);
        }
        #endregion

        #region Physical Variables
        /// <summary>
        /// Gets the disks.
        /// </summary>
        /// <param name="dto">The dto.</param>
        /// <returns></returns>
        public Dictionary<int, Zalvitec.Common.DiskInformation> GetDisks(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            Dictionary<int, Zalvitec.Common.DiskInformation> disks;

            using (var commander = new PhysicalApplianceCommandAdapter(dto, _dependencyManagers))
                disks = commander.GetFullDiskInfo();

            // A null disk map from the adapter becomes an empty dictionary, so callers can always
            // enumerate the result.
            return disks ?? new Dictionary<int, Zalvitec.Common.DiskInformation>();
        }

        /// <summary>
        /// Gets a value indicating whether this instance is idle.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is idle; otherwise, <c>false</c>.
        /// </value>
        public bool IsIdle(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            using (var commander = new PhysicalApplianceCommandAdapter(dto, _dependencyManagers))
                return commander.GetPhysicalApplianceIsIdle().Result;
        }

        /// <summary>
        /// Updates the proxy port.
        /// </summary>
        /// <param name="dto">The dto.</param>
        public void UpdateProxyPort(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO dto)
        {
            // Builds the argument from the credentials' port, so a port of 8080 sends "port 8080"
            // to the utility on the target.
            _injectionService.ExecuteOnTargetMachine(dto, false, false, false, true, PAUtilityExecutibleFile, new[]
                                                             { string.Format("port {0}", dto.WebServiceCredentials.Port)});
        }

        #endregion

        #region Deployment Related
        /// <summary>
        /// Determines whether [is agent installed] [the specified target machine].
        /// </summary>
        /// <param name="targetConnection">The target connection.</param>
        /// <returns></returns>
        public bool DoesFileExistOnPhysicalMachine(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO targetConnection, PathType pathType, bool copyToTarget, string fileName)
        {
            var command = String.Empty;
            // The installation and fully qualified cases only choose a command for the utility.
            // The temporary case runs the named file itself and returns from inside the switch.
            switch (pathType)
            {
                case PathType.Installation:
                    command = string.Format("installexists {0}", fileName);
                    break;
                case PathType.FullyQualified:
                    command = string.Format("exists {0}", fileName);
                    break;
                case PathType.Temporary:
                    try
                    {
                        // Runs fileName directly, with a different flag pattern from the utility
                        // call below; a normal return means the file was found.
                        _injectionService.ExecuteOnTargetMachine(targetConnection, false, copyToTarget, true, false, fileName, new string[0]);
                        return true;
                    }
                    catch (Exception exception)
                    {
                        // Absence is detected only from an exception message containing "not
                        // exists"; any other failure is rethrown to the caller.
                        if (exception.Message.Contains("not exists"))
                            return false;
                        throw;
                    }
            }

            try
            {
                // For example, PathType.Installation with fileName "setup.msi" sends
                // "installexists setup.msi" to the utility; a normal return means the file exists,
                // and the same message test below decides absence.
                _injectionService.ExecuteOnTargetMachine(targetConnection, false, copyToTarget, false, true, PAUtilityExecutibleFile, new[]{command});
                return true;
            }
            catch (Exception exception)
            {
                if (exception.Message.Contains("not exists"))
                    return false;
                throw;
            }
        }

        /// <summary>
        /// Selects how DoesFileExistOnPhysicalMachine treats fileName: checked under the install
        /// location, run directly as a temporary file, or checked as a full path.
        /// </summary>
        public enum PathType
        {
            Installation,
            Temporary,
            FullyQualified,
        }

        /// <summary>
        /// Installs the agent.
        /// </summary>
        /// <param name="targetConnection">The target connection.</param>
        /// <param name="installPath">The install path.</param>
        public void InjectInstallerAndRun(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO targetConnection, string installPath)
        {
            // Only this call passes an install path and the third constructor argument; every
            // other client is built from the connection alone.
            var client = new PhysicalClientService(targetConnection, installPath, true);
            client.ExecuteCommand (PhysicalCommandType.InstallService);
        }

        public bool IsPhysicalAgentInstalled(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO targetConnection)
        {
            var client = new PhysicalClientService(targetConnection);
            // Like the other boolean commands, the result is unboxed to bool and throws if the
            // command returns null or a non-bool value; nothing here catches it.
            return (bool)client.ExecuteCommand(PhysicalCommandType.IsServiceInstalled);
        }

        /// <summary>
        /// Determines whether [is agent started] [the specified target connection].
        /// </summary>
        /// <param name="targetConnection">The target connection.</param>
        /// <returns></returns>
        public bool IsPhysicalAgentStarted(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO targetConnection)
        {
            var client = new PhysicalClientService(targetConnection);
            return (bool)client.ExecuteCommand(PhysicalCommandType.IsServiceStarted);
        }

        /// <summary>
        /// Gets the physical service path.
        /// </summary>
        /// <param name="targetConnection">The target connection.</param>
        /// <returns></returns>
        public string GetPhysicalAgentPath(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO targetConnection)
        {
            var client = new PhysicalClientService(targetConnection);
            // ToString is called on the raw result, so a null result throws NullReferenceException
            // instead of returning null.
            return client.ExecuteCommand(PhysicalCommandType.GetServicePath).ToString();
        }

        /// <summary>
        /// Adds the physical connection.
        /// </summary>
        /// <param name="targetConnection">The target connection.</param>
        public void AddPhysicalConnection(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO targetConnection)
        {
            var client = new PhysicalClientService(targetConnection);
            client.ExecuteCommand(PhysicalCommandType.AddConnection);
        }

        /// <summary>
        /// Uninstalls the agent.
        /// </summary>
        /// <param name="targetConnection">The target connection.</param>
        public void UninstallAgent(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO targetConnection)
        {
            var client = new PhysicalClientService(targetConnection);
            client.ExecuteCommand(PhysicalCommandType.UninstallService);
        }

        public bool CanUninstallAgent(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO targetConnection)
        {
            var client = new PhysicalClientService(targetConnection);
            return (bool)client.ExecuteCommand(PhysicalCommandType.CanUninstall);
        }

        public bool CanUninstallAgent(Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO targetConnection)
        {
            using (var commander = new PhysicalApplianceCommandAdapter(targetConnection, _dependencyManagers))
            {
                return commander.CanPhysicalApplianceUninstall();
            }
        }

        public string GetOsVersion(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO targetConnection)
        {
            var client = new PhysicalClientService(targetConnection);
            // The string cast lets a null result pass through as null, unlike the bool unboxing
            // used by the boolean commands.
            return (string)client.ExecuteCommand(PhysicalCommandType.OSVersion);
        }

        public string GetOsDescription(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO targetConnection)
        {
            var client = new PhysicalClientService(targetConnection);
            return (string)client.ExecuteCommand(PhysicalCommandType.OSDescription);
        }

        /// <summary>
        /// Determines whether [is OS supported] [the specified target connection].
        /// </summary>
        /// <param name="targetConnection">The target connection.</param>
        /// <returns></returns>
        public bool IsOsSupported(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO targetConnection)
        {
            var client = new PhysicalClientService(targetConnection);
            return (bool)client.ExecuteCommand(PhysicalCommandType.IsOSSupported);
        }

        #endregion
        #endregion

        #region Local Service Management

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void StartLocalPhysicalDataService()
        {
            try
            {
                // Controls a Windows service on the local machine by name; nothing is contacted on
                // any target machine.
                var service = new ServiceController("Quest Physical Client Service");
                
                // Any status other than Running leads to Start, so a service that is already
                // starting makes Start throw InvalidOperationException, which the catch logs.
                if (service.Status != ServiceControllerStatus.Running)
                {
                    TimeSpan timeout = TimeSpan.FromMilliseconds(TimeoutMilliseconds);

                    service.Start();

                    // Waits at most TimeoutMilliseconds (1000, one second). If the service is not
                    // running by then, WaitForStatus throws a timeout exception that is logged,
                    // not propagated.
                    service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged twice, first the message and then the full exception, and
                // swallowed; callers get no signal that the service did not start.
                Logger.Get().WriteError("Error starting local physical data service: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void StopLocallPhysicalDataService()
        {
            try
            {
                var service = new ServiceController("Quest Physical Client Service");

                // Mirrors the start logic: any status other than Stopped leads to Stop and a wait
                // of TimeoutMilliseconds, and every failure is logged and swallowed.
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    TimeSpan timeout = TimeSpan.FromMilliseconds(TimeoutMilliseconds);

                    service.Stop();

                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Error stopping local physical data service: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        #endregion
        #endregion
    }
}
