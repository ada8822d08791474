using System;
using System.Reflection;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.Vmware.Vim20;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;
namespace Zalvitec.ixleVan.Domain.VirtualMachines
{
	/// <summary>
	/// An abstract class to represent a snapshot of the application
	/// </summary>
	public abstract class ApplicationSnapshot : IProgressable
	{
		#region Fields
		/// <summary>
		/// Set only in the constructor. Type exposes it read-only, so the kind of description
		/// cannot change after creation.
		/// </summary>
		private readonly SnapshotType _type;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates an application snapshot
		/// </summary>
		/// <param name="connectionInfo"></param>
		/// <param name="type"></param>
		protected ApplicationSnapshot(WebServiceConnectionDTO connectionInfo, SnapshotType type)
		{
			ConnectionInfo = connectionInfo;
			_type = type;
		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the connection info.
		/// </summary>
		/// <value>The connection info.</value>
		public WebServiceConnectionDTO ConnectionInfo { get; set; }

		/// <summary>
		/// Gets the app prefix for the snapshot description
		/// </summary>
		/// <value>The snapshot desostripotn app name.</value>
		public virtual string ApplicationName
		{
			get { return "ixleVan"; }
		}

		/// <summary>
		/// Gets the type of snapshot
		/// </summary>
		/// <value>The type.</value>
		public SnapshotType Type
		{
			get { return _type; }
		}

		/// <summary>
		/// Gets the name of the snapshot
		/// </summary>
		/// <value>The name of the snapshot.</value>
		protected virtual string SnapshotName
		{
			// ApplicationName is the only format argument, so overriding ApplicationName changes
			// both the snapshot name and the description prefix.
			get { return String.Format(ixleVanCommonStrings.SnapshotCreated_Name, ApplicationName); }
		}

		/// <summary>
		/// Gets the description of the snapshot
		/// </summary>
		/// <value>The description.</value>
		public virtual string SnapshotDescription
		{
			get  //get localized strings
			{
				string activity;
				string operation;
				// Every branch assigns both activity and operation, so both are set before the
				// Format call. A SnapshotType value with no case falls to default and reads
				// Unknown for both.
				switch (Type)
				{
					case SnapshotType.Loaded:
						activity = ixleVanCommonStrings.ThirdParty;
						operation = ixleVanCommonStrings.Unknown;
						break;
					case SnapshotType.FullBackup:
						activity = ixleVanCommonStrings.Backup;
						operation = ixleVanCommonStrings.Full;
						break;
					case SnapshotType.DifferentialBackup:
						activity = ixleVanCommonStrings.Backup;
						operation = ixleVanCommonStrings.Differential;
						break;
					case SnapshotType.IncrementalBackup:
						activity = ixleVanCommonStrings.Backup;
						operation = ixleVanCommonStrings.Incremental;
						break;
					case SnapshotType.FullReplication:
						activity = ixleVanCommonStrings.Replication;
						operation = ixleVanCommonStrings.Differential;
						break;
					case SnapshotType.HybridReplication:
						activity = ixleVanCommonStrings.Replication;
						operation = ixleVanCommonStrings.Hybrid;
						break;
					case SnapshotType.ThirdParty:
						activity = "Zalvitec";
						operation = ixleVanCommonStrings.Unknown;
						break;
					case SnapshotType.Restore:
						activity = ixleVanCommonStrings.Restore;
						operation = ixleVanCommonStrings.Normal;
						break;
					default:
						activity = ixleVanCommonStrings.Unknown;
						operation = ixleVanCommonStrings.Unknown;
						break;
				}

				// The argument order is fixed by the localized format: 0 application, 1 version, 2
				// activity, 3 operation, 4 local time, 5 machine, 6 user. Reordering here or in
				// the resource text swaps the fields. Time and user are read on every get, so two
				// reads can give different text.
				return String.Format(DescriptionStringFormat
									 , ApplicationName
									 , Version  //the version number (e.g. 3.0.1.342)
									 , activity //Backup, Restore, Replication
									 , operation //Full, Differential, Incremental
									 , DateTime.Now.ToString() //give the current date/time
									 , Environment.MachineName //the machine where this snapshot was created
									 , Environment.UserName //the user who created this snapshot
									 );
			}
		}

		/// <summary>
		/// A description string format for localization
		/// </summary>
		/// <value>The description string format.</value>
		public static string DescriptionStringFormat
		{
			get
			{
				// Static, so callers can read the same format string without an instance.
				return ixleVanCommonStrings.SnapshotCreated_Scription;
			}
		}

		/// <summary>
		/// Gets the version number.
		/// </summary>
		/// <value>The version.</value>
		public virtual string Version
		{
			get
			{
				// GetExecutingAssembly returns the assembly holding this code, not the caller's. A
				// subclass in another assembly still reports this assembly's version unless it
				// overrides Version.
				Assembly asm = Assembly.GetExecutingAssembly();
				if (asm == null)
				{
					return String.Format("Unknown.Unknown.Unknown (build Unknown)");
				}
				else
				{
					return string.Format("{0}.{1}.{2} (build {3})",
										 asm.GetName().Version.Major,
										 asm.GetName().Version.Minor,
										 asm.GetName().Version.Build,
										 asm.GetName().Version.Revision);
				}
			}
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Returns whether or not a CONSOLIDATE HELPER VM is found as part of the snapshot tree
		/// this is used during our backup process to know if we should clean up helper snapshots during post-phase
		/// </summary>
		/// <param name="snapshotTree">The tree that is the top to search</param>
		/// <returns>Whether or not we found a CONSOLIDATE HELPER snapshot</returns>
		/// <remarks>
		/// CONSOLIDATE HELPER is what VDDK names these temp snapshots
		/// </remarks>
		protected virtual bool FindConsolidateHelperSnapshots(VirtualMachineSnapshotTree snapshotTree)
		{
			// Depth-first search that stops at the first node named exactly "Consolidate Helper".
			// The comparison is ordinal and case-sensitive. A null tree, or a tree with no match,
			// returns false.
			using (Tracer tracer = new Tracer())
			{
				if (snapshotTree == null)
				{
					Logger.Get().WriteDebug("no 'Consolidate Helper' snapshots found");
					return false;
				}
				if (snapshotTree.name == "Consolidate Helper")
				{
					Logger.Get().WriteDebug("found a 'Consolidate Helper' snapshot!");
					return true;
				}
				Logger.Get().WriteDebug("this snapshot is named [{0}]", snapshotTree.name);
				// A null child list marks a leaf. The not-found debug line is written only for
				// nodes that have children.
				if (snapshotTree.childSnapshotList != null)
				{
					foreach (VirtualMachineSnapshotTree childTree in snapshotTree.childSnapshotList)
					{
						// Returns at the first match, so the remaining siblings are not visited.
						if (FindConsolidateHelperSnapshots(childTree))
						{
							return true;
						}
					}
					Logger.Get().WriteDebug("no 'Consolidate Helper' snapshots found");
				}
			}
			return false;
		}
		#endregion Methods

		#region Tasks
		/// <summary>
		/// Each task only builds its localized display text and passes the given parent unchanged
		/// to the base Task.
		/// </summary>
		[Serializable]
		public class AnalyzeSnapshotsTask : Task
		{
			public AnalyzeSnapshotsTask(IProgressable parent)
				:
					base(parent,
					     ixleVanCommonStrings.TaskAnalyzeSnapshots)
			{
			}
		}

		[Serializable]
		public class CreateSnapshotTask : Task
		{
			/// <summary>
			/// When quiesced, the quiesce word plus a trailing space fills the first slot.
			/// Otherwise the slot is empty, so no double space appears.
			/// </summary>
			public CreateSnapshotTask(IProgressable parent, bool quiesced, string virtualMachineName)
				:
					base(parent,
					     string.Format(ixleVanCommonStrings.TaskCreateSnapshot,
					                   (quiesced) ? ixleVanCommonStrings.Quiesce + " " : string.Empty,
					                   virtualMachineName))
			{
			}
		}

		[Serializable]
		public class RemoveSnapshotTask : Task
		{
			public RemoveSnapshotTask(IProgressable parent, string virtualMachineName)
				:
					base(parent, string.Format(ixleVanCommonStrings.TaskRemoveSnapshot, virtualMachineName))
			{
			}
		}

		[Serializable]
		public class RevertSnapshotTask : Task
		{
			public RevertSnapshotTask(IProgressable parent, string virtualMachineName)
				: base(parent, string.Format(ixleVanCommonStrings.TaskRevertSnapshot, virtualMachineName))
			{
			}
		}

		[Serializable]
		public class RemoveAllSnapshotsTask : Task
		{
			public RemoveAllSnapshotsTask(IProgressable parent, string virtualMachineName)
				: base(parent, string.Format(ixleVanCommonStrings.TaskRemoveAllSnapshots, virtualMachineName))
			{
			}
		}

		[Serializable]
		public class RevertAllSnapshotsTask : Task
		{
			public RevertAllSnapshotsTask(IProgressable parent, string virtualMachineName)
				: base(parent, string.Format(ixleVanCommonStrings.TaskRevertAllSnapshots, virtualMachineName))
			{
			}
		}
		#endregion Tasks

		#region IProgressable Implementation

		/// <summary>
		/// Called when a child <see cref="Task">task's</see> progress has changed.
		/// </summary>
		/// <remarks>
		/// <para>This event is fired when the value of <see cref="P:Zalvitec.TaskFramework.Task.Progress">Progress</see> on a child task has changed.</para>
		/// </remarks>
		public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;

		/// <summary>
		/// Called when a child <see cref="Task">task</see> has completed.
		/// </summary>
		/// <remarks>
		/// <para>This event is fired when the child task has completed processing.</para>
		/// </remarks>
		public event EventHandler<TaskEventArgs> TaskCompleted;

		/// <summary>
		/// Called when a child <see cref="Task">task</see> has aborted.
		/// </summary>
		/// <remarks>
		/// <para>This event is fired when the child task has succesfully aborted processing.</para>
		/// </remarks>
		public event EventHandler<TaskEventArgs> TaskAborted;

		/// <summary>
		/// Called when a child <see cref="Task">task</see> has failed.
		/// </summary>
		/// <remarks>
		/// <para>This event is fired when the child task has failed.</para>
		/// </remarks>
		public event EventHandler<TaskFailedEventArgs> TaskFailed;

		public event EventHandler<TaskExecutingEventArgs> TaskExecuting;

		/// <summary>
		/// Attach and Detach cover the same five events. A new event must be added to both.
		/// </summary>
		void IProgressable.AttachHandlers(IProgressable target)
		{
			Progressable.AttachTaskAborted(TaskAborted, target);
			Progressable.AttachTaskCompleted(TaskCompleted, target);
			Progressable.AttachTaskExecuting(TaskExecuting, target);
			Progressable.AttachTaskFailed(TaskFailed, target);
			Progressable.AttachTaskProgressChanged(TaskProgressChanged, target);
		}

		void IProgressable.DetachHandlers(IProgressable target)
		{
			Progressable.DetachTaskAborted(TaskAborted, target);
			Progressable.DetachTaskCompleted(TaskCompleted, target);
			Progressable.DetachTaskExecuting(TaskExecuting, target);
			Progressable.DetachTaskFailed(TaskFailed, target);
			Progressable.DetachTaskProgressChanged(TaskProgressChanged, target);
		}
		#endregion IProgressable Implementation

		#region IProgressable Properties

		/// <summary>
		/// Gets or sets a value indicating whether this task is asynchronous.
		/// </summary>
		bool IProgressable.Asynchronous { get; set; }
		#endregion IProgressable Properties
	}
}
