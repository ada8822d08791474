using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Facade;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Logging;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.Common;
using Zalvitec.BET.Interfaces;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.Vmware;

namespace Zalvitec.ixleVan.Domain.Engine
{
    /// <summary>
    /// Provides the contract that all derived engines must implement.
    /// </summary>
    abstract class EngineBase : IEngine, IDisposable
    {
        /// <summary>
        /// Gets or sets the UserLogger for the engine.
        /// </summary>
        /// <value>The user logger.</value>
        protected IUserLogger UserLogger
        {
            get; set;
        }

        #region Member Variables
        /// <summary>
        /// Synhronizes access to the cancel flag.
        /// </summary>
        protected readonly object _cancelLock = new object();

        /// <summary>
        /// Holds a reference to the command currently executing (useful for cancelling).
        /// </summary>
        protected ShellCommand _currentExecutingCommand;

        /// <summary>
        /// Holds whether the operation should be canceled.
        /// </summary>
        private bool _cancel;

        /// <summary>
        /// Holds a reference to the command adapter used to execute commands.
        /// </summary>
        protected IAdapterFactory _adapterFactory;

        /// <summary>
        /// Holds a reference to the host configuration manager.
        /// </summary>
        protected readonly Zalvitec.BET.Interfaces.IDependencyManagers _dependencyManagers;

        /// <summary>
        /// Indicates the location where temporary files related to the virtualixation services are stored, 
        /// and location of the physical files.
        /// </summary>
        protected string _vixTmpDir = string.Empty;

        /// <summary>
        /// Provides SSH connection information about the VA that will perfrom the protection work.
        /// </summary>
        protected IHostSshCredentials _sourceVaConnection;

        /// <summary>
        /// Holds the UUID of virtual appliance that will protect the source virtual machine.
        /// </summary>
        protected string _sourceVaUuid;
        #endregion

        internal static readonly Regex SnapshotStubFileRegex = new Regex("-\\d{6}.vmdk$");
        internal static readonly Regex VmdkFileRegex = new Regex(".vmdk$");
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="EngineBase"/> class.
        /// </summary>
        /// <param name="adapterFactory">The command adapter factory to use to construct protection tasks.</param>
        /// <param name="dependencyManagers">The host dependency managers.</param>
        internal EngineBase(IAdapterFactory adapterFactory, Zalvitec.BET.Interfaces.IDependencyManagers dependencyManagers)
        {
            _adapterFactory = adapterFactory;
            _dependencyManagers = dependencyManagers;
        }
        #endregion

        #region IEngine Members
        /// <summary>
        /// Indicates that the engine has created a snapshot.
        /// </summary>
        public event EventHandler<SnapshotCreatedEventArgs> SnapshotCreated;

        /// <summary>
        /// Indicates that the engine is about to destroy the snapshot created for backup.
        /// </summary>
        public event EventHandler<EventArgs> BeforeSnapshotDestroyed;

        /// <summary>
        /// Indicates that Engine is getting ready for FileLevel restore
        /// </summary>
        public event EventHandler<EventArgs> BeforeFailOver;

        /// <summary>
        /// An event to communicate status back from engine.
        /// </summary>
        /// <remarks>This is only used by the V2P engine so far.</remarks>
        public event EventHandler<EventArgs> StatusReady;

        /// <summary>
        /// Indicates whether this engine has been canceled.
        /// </summary>
        public bool IsCanceled { get { lock (_cancelLock) { return _cancel; } } set { lock (_cancelLock) { _cancel = value; } } }

        /// <summary>
        /// Sets the cancel flag and cancels the currently executing command, if it can be canceled.
        /// </summary>
        public virtual void Cancel()
        {
            lock (_cancelLock)
            {
                Logger.Get().WriteDebug("Setting Cancel Flag.");
                this._cancel = true;
                if (this._currentExecutingCommand != null && _currentExecutingCommand is ICancelableCommand)
                {
                    Logger.Get().WriteDebug("Calling Cancel() on the command.");
                    var command = (ICancelableCommand)_currentExecutingCommand;
                    command.Cancel();
                }
            }
        }

        /// <summary>
        /// Starts the engine.
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// Checks whether the virtual appliance is running desired build of ixleVan code.
        /// </summary>
        public virtual void CheckVaValidity(Zalvitec.TaskFramework.IProgressable task)
        {
            // Even though the method is virual (so that derived classes can override it) by default, it should do nothing; dervied classes, which need
            // to do anything do override it.
        }
        #endregion

        /// <summary>
        /// Called by classes that derive this class when the Before Fail Over condition has been met.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void OnBeforeFailOver(object sender, EventArgs args)
        {
            if (BeforeFailOver != null)
            {
                BeforeFailOver.Invoke(sender, args);
            }
        }

        /// <summary>
        /// Called by classes that drive this class when a snapshot has been made for a backup job.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="Zalvitec.ixleVan.Facade.Arguments.SnapshotCreatedEventArgs"/> instance containing the event data.</param>
        public void OnSnapShotCreated(object sender, SnapshotCreatedEventArgs args)
        {
            if (SnapshotCreated != null)
            {
                SnapshotCreated(sender, args);
            }
        }

        /// <summary>
        /// Raises the event that the snapshot created for backup is about to be destroyed.
        /// </summary>
        public void OnBeforeSnapShotDestroyed(object sender, EventArgs args)
        {
            if (BeforeSnapshotDestroyed != null)
            {
                BeforeSnapshotDestroyed(sender, args);
            }
        }

        public void OnStatusReady(object sender, EventArgs args)
        {
            if (StatusReady != null)
            {
                StatusReady(sender, args);
            }
        }
        protected bool SetupVaConnection(VirtualApplianceDTO vaDTO)
        {
            if (vaDTO == null || string.IsNullOrEmpty(vaDTO.IPAddressOverride))
            {
                _sourceVaConnection = null;
                return false;
            }
            string user;
            string password = string.Empty;
            if (string.IsNullOrEmpty(vaDTO.ShellUser))
            {
                user = "root";
                password = vaDTO.RootPassword;
            }
            else
            {
                user = vaDTO.ShellUser;
            }
            _sourceVaConnection = new SshConnectionDTO(vaDTO.IPAddressOverride, user, password, vaDTO.RootPassword, 22);
            _sourceVaUuid = vaDTO.VirtualApplianceUUID;
            return true;
        }
        protected void InjectVaBinaries(Zalvitec.TaskFramework.IProgressable task)
        {
            var sw = new Stopwatch();
            sw.Start();

            IDependencyManager mgr = _dependencyManagers.GetDependencyManager(_sourceVaConnection);

            ShellCommandRestore command = new ShellCommandRestore { ExecutionContext = mgr.ExecutionContext };
            Package pkg = command.RequiredPackage();
            mgr.VerifyReadyToRunCommand(pkg);
            sw.Stop();

            Console.WriteLine("Target binaries injected in {0} seconds.", sw.Elapsed.TotalSeconds);
        }

        #region Reuseable Utility Methods

        /// <summary>
        /// Creates the temporary directory on the virtual appliance.
        /// </summary>
        protected void CreateVaTempDirectory()
        {
            if (_sourceVaConnection == null)
            {
                throw new VirtualApplianceException(ixleVanCommonStrings.VirtualApplianceConnetionInfoMissing);
            }

            if (_vixTmpDir.Equals(string.Empty))
            {
                _vixTmpDir = string.Format("/var/tmp/vix/{0}", Guid.NewGuid());
            }

            CreateDirectory(_vixTmpDir, _sourceVaConnection);
        }

        private void CreateDirectory(string directoryPath, IHostSshCredentials sshConnection)
        {
            EsxHostFileManager fileMgr = new EsxHostFileManager(_adapterFactory, sshConnection);
            fileMgr.MakeDirectory(directoryPath, true);
        }
        #endregion

        protected static void GetCredentials(IVirtualMachineNodeBE vm, out string user, out string password)
        {
            GetCredentials(vm, out user, out password, false);
        }
        private static void GetCredentials(IVirtualMachineNodeBE vm, out string user, out string password, bool useHostCredentials)
        {
            if (!useHostCredentials && vm.PreferredConnection is VcConnectionDTO)
            {
                user = vm.PreferredConnection.WebServiceCredentials.User;
                password = vm.PreferredConnection.WebServiceCredentials.Password;
            }
            else
            {
                user = "root";
                password = vm.HostConnection.SshCredentials.User == "root" ? vm.HostConnection.SshCredentials.Password : vm.HostConnection.SshCredentials.RootPassword;
            }
        }

        protected void LockVmforvMotion(bool vmlock, IVirtualMachineNodeBE vm)
        {
            if (vm.PreferredConnection is VcConnectionDTO && AppConfigHelper.GetValue("AllowvMotionLock", false))
            {
                string FailureMsgWhileTryingToEditVmLock = vmlock ? ixleVanCommonStrings.StoragevMotionLockFailed : ixleVanCommonStrings.StoragevMotionUnLockFailed;
                string SuccessMessage = vmlock ? ixleVanCommonStrings.StoragevMotionLockPass : ixleVanCommonStrings.StoragevMotionUnLockPass;
                try
                {
                    string user;
                    string password;
                    GetCredentials(vm, out user, out password);
                    bool v50Plus = new Version(vm.ParentHostSystemNodeBE.Version) >= new Version("5.0");
                    using (var adapter = _adapterFactory.CreateInstance())
                    {
                        VddkTargetDeviceBase vddkTargetDevice = new VddkTargetDeviceBase(vm.PreferredConnection.Host, user, password, vm.VirtualizationObjectRefID);
                        vm.LockVmforvMotion(vmlock, vddkTargetDevice, adapter);
                        UserLogger.WriteMessage(SuccessMessage,vm.Name);
                        Logger.Get().WriteDebug(SuccessMessage, vm.Name);
                    }
                }
                catch (Exception ex)
                {
                    UserLogger.WriteWarning(string.Format(FailureMsgWhileTryingToEditVmLock +"Reason {0}", ex.Message));
                    Logger.Get().WriteError(string.Format("Attempt to {0} virtual machine for vMotion failed." +
                                                     "Reason {1}", vmlock ? "lock" : "unlock", ex.Message));
                }
            }
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {

            _currentExecutingCommand = null;
        }

        ~EngineBase()
        {
            Dispose(false);
        }
        #endregion
    }
}
