/*
 * Restores a saved physical machine's disks onto a target reached through the restore OS manager.
 * The constructor connects to the save point's IP address before any task runs. Execute wraps the
 * work in a RunRestoreTask whose job handlers are always unhooked. It verifies the connection and
 * adds 5% progress, runs the disk-check step and adds 5% more, and then injects packages. Next it
 * builds one restore shell command for each file-map/disk pairing and runs them over a single
 * adapter, sharing progress up to 95% between them. Each command runs inside its own
 * RestoreDiskTask, which receives that command's progress events.
 */
using System;
using System.Collections.Generic;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.Interfaces;
using Zalvitec.RestoreOS;
using Zalvitec.RestoreOS.Enums;
using Zalvitec.RestoreOS.Interfaces;
using Zalvitec.Loggers;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
namespace Zalvitec.ixleVan.Domain.Engine
{
	/// <summary>
	/// Handles the transaction for physical restores
	/// </summary>
	internal class PmRestoreEngineLinux : PmRestoreEngineBase
	{
		#region member data
		private readonly IRestoreOSManager _restoreManager;
		private readonly IRepositoryBE _repoBE;
		private readonly PhysicalRestoreSavePointDTO _savepoint;
		private readonly RestoreOSConnection _connection;
		private readonly IDependencyManager _dependencyManager;

		private Task _currentRestoreTask;
		#endregion

		#region properties
		protected IRestoreOSManager RestoreManager
		{
			get { return this._restoreManager; }
		}
		protected IRepositoryBE RepositoryBE
		{
			get { return this._repoBE; }
		}
		protected PhysicalRestoreSavePointDTO Savepoint
		{
			get { return this._savepoint; }
		}
		protected RestoreOSConnection Connection
		{
			get { return this._connection; }
		}
		protected IDependencyManager DependencyManager
		{
			get { return this._dependencyManager; }
		}
		protected Task CurrentRestoreTask
		{
			get { return _currentRestoreTask; }
		}
		#endregion

		#region constructor/destructor
		public PmRestoreEngineLinux(IPhysicalRestoreJobTaskBE task, IUserLogger logger, IAdapterFactory adapterFactory, IRestoreOSManager restoreManager, IDependencyManagers managers)
			:base(task, logger, adapterFactory, managers)
		{
			this._restoreManager = restoreManager;
			this._repoBE = base.RestoreJobTaskBE.Repository;
			this._savepoint = base.RestoreJobTaskBE.RestoreSavePoint;
			// The connection is opened during construction, so building the engine already
			// contacts the target address.
			this._connection = this.RestoreManager.Connect(this.Savepoint.Connection.IpAddress);
			this._dependencyManager = managers.GetDependencyManager(this.Connection.AdapterContext);
		}
		#endregion

		#region IEngine
		protected override void Execute(int currentProgress)
		{
			using (RunRestoreTask task = new RunRestoreTask(base.RestoreJobTaskBE))
			{
				this.CurrentTask = task;

				try
				{
					base.RestoreJobTaskBE.HookupTaskHandlers(task);

					// The task starts at the progress it is given, which is 0 when called from
					// Start.
					task.SetStatus(currentProgress);

					// The extra 100 added after Restore returns is clamped, so a finished restore
					// always ends at exactly 100%.
					ExecuteTask(Restore, task, 100);
				}
				finally
				{
					// This sits in finally, so the handlers are removed even when a cancel or a
					// failed check throws.
					base.RestoreJobTaskBE.UnHookTaskHandlers(task);
				}
			}
		}

		private void Restore(Task task)
		{
			// The order matters: checks run before packages are injected, and packages are
			// injected before any command runs. Each step is checked for cancellation first.
			ExecuteTask(VerifyRestoreTask, task);
			ExecuteTask(SetupRestoreEnvironment, task);

			ExecuteTask(RunRestore, task);
		}
		#endregion

		#region VerifyRestoreTask
		private void VerifyRestoreTask(Task task)
		{
			// Each check adds 5 after it succeeds, so a task starting at 0 reaches 10 before
			// setup.
			ExecuteTask(VerifyConnection, task, 5);
			ExecuteTask(VerifyDisks, task, 5);
		}
		private void VerifyConnection(Task task)
		{
			using (CheckHostConnectivityTask myTask = new CheckHostConnectivityTask(task, this.Connection.IpAddress))
			{
				RestoreOSConnectionStates state = this.RestoreManager.VerifyConnection(this.Connection);

				switch (state)
				{
					// An Unknown state stops the restore as a SanityError. A ProblematicConnection
					// raises a host exception. Every other state lets the restore go on.
					case RestoreOSConnectionStates.Unknown:
						throw new TaskInterruptionException(TaskInterruptionException.Causes.SanityError, (int)task.PercentCompleted);

					case RestoreOSConnectionStates.ProblematicConnection:
						throw new HostInvalidConnectionStateException(this.Connection.IpAddress);

					default:
						break;
				}
			}
		}
		private void VerifyDisks(Task task)
		{
			using (CheckMountedDisksTask myTask = new CheckMountedDisksTask(task)){}
		}
		private void SetupRestoreEnvironment(Task task)
		{
			this.RestoreManager.InjectPackages(this.Connection);
		}
		#endregion

		#region RunRestoreTask
		private void RunRestore(Task task)
		{
			List<ShellCommandRestore> commands = this.BuildCommands(task);

			this.RunCommands(task, commands);
		}

		private List<ShellCommandRestore> BuildCommands(Task task)
		{
			this.CancelCheck(task);

			List<ShellCommandRestore> commands = new List<ShellCommandRestore>();
			List<RestoreDiskMapPairing> pairings = this.GetRestorePairs(task);

			foreach (RestoreDiskMapPairing pairing in pairings)
			{
				ShellCommandRestore command = BuildCommand(task, pairing);

				if (command != null)
				{
					commands.Add(command);
				}
			}

			return commands;
		}
		private ShellCommandRestore BuildCommand(Task task, RestoreDiskMapPairing pairing)
		{
			this.CancelCheck(task);

			FileMapEntry fileMap = pairing.FileMap;
			PhysicalDiskDTO disk = pairing.Disk;
			// Every command gets the same repository target path. Only the device and the archive
			// UUID depend on the pairing.
			string targetFile = this.BuildTargetPath();
			string targetDevice = this.BuildTargetDevice(disk);
			Guid archiveUuid = this.BuildArchiveUuid(fileMap);

			// Status comes back through PipeOut monitoring. The repository's black-box flag and
			// the manifest's relative path are passed on to the command.
			ShellCommandRestore command = new ShellCommandRestore(ShellCommandRestore.StatusMonitorTypes.PipeOut, this.RepositoryBE.IsBlackBoxed)
			{
				TargetPath = targetFile,
				TranslatorType = Zalvitec.BET.ESXHost.Types.TranslatorTypes.Passthru,
				TargetDevice = targetDevice,
				FriendlyRepoFilePath = this.Savepoint.SavePoint.ManifestFileDTO.RelativePath,
				Truncate = true,
				ExecutionContext = ExecutionContext.AdapterContext,
				TargetZalvitecArchiveUuid = archiveUuid
			};

			// The command's environment is extended with the variables from a new repository
			// target path.
			command.EnvironmentVariables.AddRange(this.RepositoryBE.BuildTargetPath().GetEnvironmentVariables());

			return command;
		}

		private void RunCommands(Task task, List<ShellCommandRestore> commands)
		{
			this.CancelCheck(task);

			// An empty list counts as 1 so the division cannot fail. For example, at 10% with 3
			// commands, (95 - 10) / 3 = 28.33, cut to 28, so the commands bring the task to 94%.
			int count = commands.Count < 1 ? 1 : commands.Count;
			int weight = (int)((95 - task.PercentCompleted) / count);

			using (ICommandAdapter adapter = GetAdapter(task))
			{
				foreach (ShellCommandRestore cmd in commands)
				{
					this.RunCommand(task, adapter, cmd, weight);
				}
			}
		}
		private void RunCommand(Task task, ICommandAdapter adapter, ShellCommandRestore command, int weight)
		{
			// The chained assignment makes the new per-disk task both _currentJobTask and
			// _currentRestoreTask. The using block disposes it when this command finishes.
			using (Task local = this._currentJobTask = this._currentRestoreTask = new RestoreDiskTask(task, command.TargetDevice, this.Savepoint.MachineName))
			{
				this._currentExecutingCommand = command;
				// The handler is attached before Execute, so progress reported while the command
				// runs reaches the per-disk task.
				command.StatusChanged += new EventHandler<CommandStatusChangedEventArgs>(restoreCommand_StatusChanged);

				this.CancelCheck(task);
				adapter.Execute(command);

				// The parent task only moves forward by a whole weight after a command returns.
				// Progress inside a command shows only on the per-disk task.
				this.IncrimentTask(task, weight);

				command.StatusChanged -= new EventHandler<CommandStatusChangedEventArgs>(restoreCommand_StatusChanged);
			}
		}
		private void restoreCommand_StatusChanged(object sender, CommandStatusChangedEventArgs e)
		{
			// Events that arrive before any per-disk task exists are ignored.
			if (this.CurrentRestoreTask == null)
			{
				return;
			}


			if (e == null ||
				e.StatusType != CommandStatusType.Progress ||
				e.Data == null)
			{
				return;
			}

			if (e.StatusType == CommandStatusType.Progress)
			{
				this.CurrentRestoreTask.SetStatus(
					e.Data.Progress,
					e.Data.BytesRead,
					e.Data.BytesWritten,
					e.Data.Duration,
					e.Data.BytesReadPerSecond,
					e.Data.BytesWrittenPerSecond,
					e.Data.SampleRate);
			}
		}
		private ICommandAdapter GetAdapter(Task task)
		{
			return this.RestoreManager.BuildAdapter(this.Connection);
		}
		#endregion

		#region RestoreDiskMap Pairing
		protected struct RestoreDiskMapPairing
		{
			public FileMapEntry FileMap;
			public PhysicalDiskDTO Disk;
		}
		/// <summary>
		/// Builds one pairing per restore-map entry, with the entry's key as the file map and its
		/// value as the target disk.
		/// </summary>
		private List<RestoreDiskMapPairing> GetRestorePairs(Task task)
		{
			List<RestoreDiskMapPairing> pairings = new List<RestoreDiskMapPairing>();

			foreach (System.Collections.Generic.KeyValuePair<FileMapEntry, PhysicalDiskDTO> kvp in this.Savepoint.RestoreDiskMap)
			{
				RestoreDiskMapPairing pairing = new RestoreDiskMapPairing(){
					FileMap = kvp.Key,
					Disk = kvp.Value
				};

				pairings.Add(pairing);
			}

			return pairings;
		}
		#endregion

		#region helper methods
		private string BuildTargetPath()
		{
			return this.RepositoryBE.BuildTargetPath().BuildCommandParameter(true);
		}
		private string BuildTargetDevice(PhysicalDiskDTO disk)
		{
			// A DeviceFile of /dev/sdb gives the device string disk:/dev/sdb.
			return string.Format("disk:{0}", disk.DeviceFile);
		}
		private Guid BuildArchiveUuid(FileMapEntry filemap)
		{
			// The map entry's destination file UUID becomes the archive UUID that the command
			// targets.
			return new Guid(filemap.DestinationFileUUID);
		}
		#endregion
	}
}
