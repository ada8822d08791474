/*
 * Runs queued tasks once the resources they need are locked. Acquire collects the task's lock
 * descriptors, sets each one's limit by name, and asks the lock service for them as one shared
 * lock. If the lock is granted, it starts the task and records it with the shared lock ID in the
 * running-task set. Release later uses that ID to unlock. Acquire, Cancel and ResumeTestFailover
 * all hold one monitor while they run, and Release does not. Cancel uses the scheduler stored by
 * ResolveCircularDependencies, so that method must be called before Cancel is asked about a task
 * that is not running.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Logging;
using Zalvitec.Threading;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Facade.Enumerations.BackgroundScheduler;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.ResourceManager;
using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Domain.ResourceManager
{
	internal class ResourceManager : IResourceManager
	{
		/// <summary>
		/// Made once per manager and given to every "TASK" descriptor in SetLockProperties, so all
		/// tasks from this manager share one TASK lock and count against one limit.
		/// </summary>
		private readonly Guid _taskLockID;
		private readonly IRunningTasks _runningTasks;
		private readonly ILockService _lockService;
		/// <summary>
		/// This field is not readonly because it is set after construction, through
		/// ResolveCircularDependencies.
		/// </summary>
		private IBackgroundScheduler _scheduler;
		private readonly ILockFactory _lockFactory;
		/// <summary>
		/// Held by Acquire, Cancel and ResumeTestFailover, so checking locks and starting,
		/// cancelling or resuming a task never overlap.
		/// </summary>
		private readonly object _resourceManagerLock = new object();

		public ResourceManager(
			IRunningTasks runningTasks,
			ILockService lockService,
			ILockFactory lockFactory
			)
		{
			_runningTasks = runningTasks;
			_lockService = lockService;
			_taskLockID = Guid.NewGuid();
			_lockFactory = lockFactory;
		}

		public void ResolveCircularDependencies(IBackgroundScheduler backgroundScheduler)
		{
			_scheduler = backgroundScheduler;
		}

		/// <summary>
		/// Returns Failed if the descriptors can't be read or the lock service reports a real
		/// failure, and the task is failed in both cases. Returns Started once the task has run and
		/// been recorded. Otherwise it returns Skipped, which leaves the task to be queued again.
		/// </summary>
		public eTaskQueueStatus Acquire(IQueueTask task)
		{
			eTaskQueueStatus result;
			using (RetryingTimedLock.Lock(_resourceManagerLock, "ResourceManage.Acquire", "_resourceManageLock"))
			{
				Logger.Get().WriteDebug("ResourceManager.Acquire - _resourceManagerLock acquired");
				// Built by the factory and kept as is when the task ignores locks; its Id is then
				// the one stored with the running task.
				var lockShareResponse = _lockFactory.BuildLockShareResponse();

				if (!task.RunImmediateIgnoreLocks)
				{
					Logger.Get().WriteDebug("ResourceManager.Acquire - !task.RunImmediateIgnoreLocks");
					var locks = new List<ILockDescriptor>();

					try
					{
						locks.AddRange(task.GetRequiredLocks());
						Logger.Get().WriteDebug("ResourceManager.Acquire - locks added");
						Logger.Get().WriteObject("locks", locks, true);
						SetLockProperties(locks);
						Logger.Get().WriteDebug("ResourceManager.Acquire - SetLockProperties successful");
						// This call sits inside the try, so an exception here also fails the task,
						// the same as an unreadable descriptor.
						_runningTasks.AuditRunningTasks();
					}
					catch (Exception ex)
					{
						Logger.Get().WriteWarning(string.Concat("ResourceManager acquire - failing task ", task.ID, " could not get task lock descriptors: ", ex.Message));
						Logger.Get().WriteWarning(ex);
						// Adds the inner message only when it brings new text. For example,
						// "Timeout" wrapping "Host down" becomes "Timeout (Host down)".
						if (ex.InnerException == null || ex.Message == ex.InnerException.Message)
						{
							task.FailTask(ex.Message);
						}
						else
						{
							task.FailTask(string.Format("{0} ({1})", ex.Message, ex.InnerException.Message));
						}

						result = eTaskQueueStatus.Failed;
						return result;
					}

					Logger.Get().WriteDebug(string.Concat("[TaskLog] - Resource Manager - ACQUIRE: ", locks.Count, " locks."));
					Logger.Get().WriteDebug("ResourceManager.Acquire - try to acquire the shared lock");
					lockShareResponse = _lockService.LockShare(locks);
					Logger.Get().WriteDebug("ResourceManager.Acquire - try to acquire the shared lock done");

					// FailedLocked means the resource is busy, not an error, so the task is left
					// Skipped. Any response other than Ok or FailedLocked fails the task for good.
					switch (lockShareResponse.FailedDescriptorResponse.Response)
					{
						case LockResponse.Ok:
							Logger.Get().WriteDebug("[TaskLog] - Resource Manager - ACQUIRE FINISHED OK");
							break;
						case LockResponse.FailedLocked:
							Logger.Get().WriteDebug("[TaskLog] - Resource Manager - ACQUIRE FINISHED WITH LOCK FAILURE - returning task to Queue");
							break;
						default:
							Logger.Get().WriteError(string.Concat("[TaskLog] - Resource Manager - ACQUIRE FINISHED WITH FAILURE: ", lockShareResponse.FailedDescriptorResponse.Message));
							task.FailTask(lockShareResponse.FailedDescriptorResponse.Message);
							result = eTaskQueueStatus.Failed;
							return result;
					}
				}

				// Skipped is the default result. It stays when the shared lock isn't Ok, and when
				// the watched-disk check below holds the task back.
				result = eTaskQueueStatus.Skipped;

				if (lockShareResponse.Response == LockResponse.Ok || task.RunImmediateIgnoreLocks)
				{
					var startTheTask = true;

					// Only non-physical backup tasks are checked. If the disk is being watched,
					// the locks just granted are given back at once so other tasks can use them.
					if ((task is BackupJobTaskBE) && !(task is PhysicalBackupJobTaskBE))
					{
						var backupTask = task as BackupJobTaskBE;
						if (backupTask.IsDiskBeingWatched()) // HotAdd disk situation
						{
							Logger.Get().WriteDebug("ResourceManager.Acquire - return the task to the queue and release the resource locks; the HotAdd disk is being watched and cannot be accessed yet.");
							_lockService.Unlock(lockShareResponse.Id);
							Logger.Get().WriteDebug("ResourceManager.Acquire - release the resource locks done");
							startTheTask = false;
						}
					}

					if (startTheTask)
					{
						Logger.Get().WriteDebug("ResourceManager.Acquire - run the task");
						result = eTaskQueueStatus.Started;

						// execute the task
						task.Run(new TimeSpan(TaskLimits.ixleVanTaskTimeoutInHours, 0, 0));
						Logger.Get().WriteDebug("ResourceManager.Acquire - run the task done");


						// Stores the lock ID with the task so Release can find and unlock it. This
						// happens only after Run returns.
						_runningTasks.AddTask(new RunningTask(task, lockShareResponse.Id));
						Logger.Get().WriteDebug("ResourceManager.Acquire - task added to running task pool");
					}
				}
			}

			return result;
		}

		public void Release(IQueueTask task)
		{
			Logger.Get().WriteDebug("ResourceManager:Release() - Task: " + task.ID + " deallocating resources...");

			// The lock ID is read before RemoveTask, because it is stored with the task entry that
			// is about to be removed.
			var locklId = _runningTasks.GetSharedLockID(task.ID);
			_runningTasks.RemoveTask(task.ID);

			// Starts as Failed, so a missing ID or an exception from Unlock is also logged as a
			// failed release below.
			LockResponse lockResponse = LockResponse.Failed;
			if (locklId != null)
			{
				try
				{
					lockResponse = _lockService.Unlock(locklId);
					Logger.Get().WriteObject("ResourceManager.Release response", lockResponse, true);
				}
				catch (Exception ex)
				{
					Logger.Get().WriteDebug("ResourceManager.Release() - LockShare exception: " + ex);
				}
			}
			else
				Logger.Get().WriteDebug("Could not find shared lock ID for task ID=" + task.ID);
			if (lockResponse != LockResponse.Ok)
				Logger.Get().WriteDebug("Release of shared lock failed, ID=" + locklId);

			Logger.Get().WriteDebug("ResourceManager:Release() - Task: " + task.ID + " deallocation finished.");
		}

		/// <summary>
		/// Returns true only when the task is neither running nor queued. When a cancel was sent,
		/// or the task reference was null, it returns false.
		/// </summary>
		public bool Cancel(bool systemInitiated, Guid taskID)
		{
			Logger.Get().WriteDebug("ResourceManager:Cancel() - Cancelling Task ID: " + taskID);
			bool result = false;
			using (RetryingTimedLock.Lock(_resourceManagerLock, "ResourceManage.Cancel", "_resourceManageLock"))
			{
				Logger.Get().WriteDebug("ResourceManager.Cancel - _resourceManagerLock acquired");
				if (_runningTasks.IsTaskRunning(taskID))
				{
					Logger.Get().WriteMessage("Task ID: " + taskID + " is running. Sending cancel.");

					var task = _runningTasks.GetRunningTask(taskID);
					if (task != null)
					{
						Logger.Get().WriteDebug("ResourceManager.Cancel - cancel the task");
						string message = systemInitiated ? "Service shutdown " : "User canceled";
						task.Cancel(systemInitiated, message);
					}
					else
					{
						Logger.Get().WriteMessage("Task ID: " + taskID + " is running but task reference is null.");
					}

				}
				else if (_scheduler.IsTaskQueued(taskID))
				{
					Logger.Get().WriteMessage("Task ID: " + taskID + " is queued. Removing and sending cancel.");

					var task = _scheduler.DiscardTask(taskID);
					if (task != null)
					{
						Logger.Get().WriteDebug("ResourceManager.Cancel - cancel the task");
						Logger.Get().WriteDebug("ResourceManager.Cancel - Run the task to force event reporting.");
						string message = systemInitiated ? "Service shutdown " : "User canceled";
						task.Cancel(systemInitiated, message);
						// A queued task has never started. It is run after Cancel so that it
						// reports its events, but it holds no locks and is not added to the
						// running tasks.
						task.Run(new TimeSpan(TaskLimits.ixleVanTaskTimeoutInHours, 0, 0));
					}
					else
					{
						Logger.Get().WriteMessage("Task ID: " + taskID + " is queued but queued task is null.");
					}
				}
				else
				{
					result = true;
					Logger.Get().WriteMessage("Task ID: " + taskID + " not running or queued, skipping cancel.");
				}
			}
			Logger.Get().WriteDebug(string.Concat("ResourceManager:Cancel() - Task ID: " + taskID + " cancel finished, result=" + result));
			return result;
		}



		/// <summary>
		/// Only running tasks are checked. A queued task goes to the else branch and returns true
		/// without being resumed.
		/// </summary>
		public bool ResumeTestFailover(Guid taskID)
		{
			Logger.Get().WriteDebug("ResourceManager:ResumeTestFailover() - Resuming Task ID: " + taskID);
			bool result = false;
			using (RetryingTimedLock.Lock(_resourceManagerLock, "ResourceManage.ResumeTestFailover", "_resourceManageLock"))
			{
				Logger.Get().WriteDebug("ResourceManager.ResumeTestFailover - _resourceManagerLock acquired");
				if (_runningTasks.IsTaskRunning(taskID))
				{
					Logger.Get().WriteMessage("Task ID: " + taskID + " is running. Sending cancel.");

					// The as cast gives null when the running task is not an
					// IReplicationQueueTask, which ends in the "reference is null" message.
					IReplicationQueueTask task = _runningTasks.GetRunningTask(taskID) as IReplicationQueueTask;
					if (task != null)
					{
						Logger.Get().WriteDebug("ResourceManager.ResumeTestFailover - resuming the task");
						task.ResumeTestFailover("User is resuming from testing failover.");
					}
					else
					{
						Logger.Get().WriteMessage("Task ID: " + taskID + " is running but task reference is null.");
					}

				}
				else
				{
					result = true;
					Logger.Get().WriteMessage("Task ID: " + taskID + " not running or queued, skipping resume.");
				}
			}
			Logger.Get().WriteDebug(string.Concat("ResourceManager:ResumeTestFailover() - Task ID: " + taskID + " resume finished, result=" + result));
			return result;
		}


		/// <summary>
		/// Clears the whole running-task set, passing true. No lock IDs are unlocked directly here.
		/// </summary>
		public void ReleaseAll()
		{
			_runningTasks.RemoveAllTasks(true);
		}

		public IEnumerable<IRunningTask> GetAllTasks()
		{
			return _runningTasks.GetRunningTasks();
		}

		public IEnumerable<ILockDescriptor> GetAllLocks()
		{
			return _lockService.GetLocks();
		}

		/// <summary>
		/// Sets each descriptor's MaxCount by matching its Name exactly and case-sensitively. For
		/// example, "VM" gets VirtualMachineTaskMaximumLimit, while "vm" or any unknown name falls
		/// to the default count of 1.
		/// </summary>
		protected void SetLockProperties(List<ILockDescriptor> locks)
		{

			foreach (var l in locks)
			{
				switch (l.Name)
				{
					case "LUN":
						l.MaxCount = ResourceLimits.LunTaskMaximumLimit;
						break;
					case "HOST":
						l.MaxCount = ResourceLimits.HostTaskMaximumLimit;
						break;
					case "REPOSITORY":
						l.MaxCount = ResourceLimits.RepositoryTaskMaximumLimit;
						break;
					case "TASK":
						l.MaxCount = ResourceLimits.ixleVanTaskMaximumLimit;
						// Besides its limit, each TASK descriptor gets this manager's fixed ID, so
						// every task asks for the same TASK lock.
						l.Id = _taskLockID;
						break;
					case "VM":
						l.MaxCount = ResourceLimits.VirtualMachineTaskMaximumLimit;
						break;
					case "LOCALTASK":
						l.MaxCount = ResourceLimits.LocalTaskMaximumLimit;
						break;
					case "VA":
						l.MaxCount = ResourceLimits.VAMaximumLimit;
						break;
					case "PHYSICALMACHINE":
						l.MaxCount = ResourceLimits.PhysicalMachineTaskMaximumLimit;
						break;
					default:
						l.MaxCount = 1;
						break;
				}
			}
		}
	}
}
