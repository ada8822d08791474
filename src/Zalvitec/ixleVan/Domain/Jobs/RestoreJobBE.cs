/*
 * Runs a restore job by turning each save point into a task, queuing the tasks on the background
 * scheduler and finishing the job once every task has completed. Run opens a per-job user log,
 * asks the job factory for one task per save point and subscribes to each task's finish event. For
 * plain RestoreSavePointDTO entries it first resolves the target host against the inventory cache.
 * After creating the tasks, Run saves the job and its tasks. OnTaskFinished finishes the job as
 * Canceled or Success, depending on the flag set by Cancel. The _tasks list is shared by Run, the
 * finish handler, Cancel, the snapshot methods and disposal, and most of them lock it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Common;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Locks;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Localization.Properties;
using System.Reflection;
using Zalvitec.Common.Domain;
using UserLogger = Zalvitec.Loggers.UserLogger;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    public class RestoreJobBE : JobBE, IRestoreJobBE
    {
        /// <summary>
        /// Filled only by Run. Readers and writers lock on this list itself.
        /// </summary>
        private readonly List<IJobTaskBE<RestoreJobTaskBaseDTO>> _tasks = new List<IJobTaskBE<RestoreJobTaskBaseDTO>>();
        private readonly IJobFactory _jobFactory;
        private readonly IBackgroundScheduler _scheduler;
        private readonly IJobDataManager _jobData;
        /// <summary>
        /// The same DTO object handed to the base class, kept under its concrete type so Run can
        /// pass it to the factory.
        /// </summary>
        private readonly RestoreJobBaseDTO _restoreJobDTO;

        internal RestoreJobBE(RestoreJobBaseDTO job, IJobFactory jobFactory, IBackgroundScheduler scheduler,
                              IJobDataManager jobData)
            : base(job)
        {
            _jobFactory = jobFactory;
            _scheduler = scheduler;
            _jobData = jobData;
            _restoreJobDTO = job;
        }

        #region Public Properties
        public IRepositoryBE Repository { get; set; }
        #endregion
        
        public RestoreRecurrenceTypes RestoreRecurrenceType
        {
            // Casts the base DTO, so the job must have been built from a RestoreJobBaseDTO.
            get { return ((RestoreJobBaseDTO)DTO).RestoreRecurrenceType; }
            set
            {
                // SetProperty is called only on a real change, so assigning the current value
                // again does nothing.
                if (((RestoreJobBaseDTO)DTO).RestoreRecurrenceType != value)
                {
                    SetProperty("RestoreRecurrenceType", value);
                }
            }
        }

        public override JobDTO GetDTOCopy()
        {
            JobDTO dto = base.GetDTOCopy();

            // Replaces any task list from the base copy with fresh copies of this job's tasks,
            // taken under the lock.
            dto.JobTasks = new List<JobTaskDTO>();

            lock (_tasks)
            {
                foreach (IJobTaskBE<RestoreJobTaskBaseDTO> task in _tasks)
                {
                    dto.JobTasks.Add(task.GetDTOCopy());
                }
            }

            return dto;
        }

        public override void Save()
        {
            base.Save();
            _jobData.Save(this.DTO);
            _userLogger.WriteMessage(ixleVanCommonStrings.Thejobhasbeensaved); 
        }

        /// <summary>
        /// Iterates without taking the lock. Run calls it only after leaving its locked block.
        /// </summary>
        private void SaveJobTasks()
        {
            foreach (IJobTaskBE<RestoreJobTaskBaseDTO> task in _tasks)
            {
                task.Save();
            }
        }

        /// <summary>
        /// Creates and queues a restore task for each save point of the job.
        /// </summary>
        public override void Run()
        {

            // Opened first so that every later message, including the Save message, goes to this
            // job's log.
            OpenUserLogForJob();


            // Counts save points whose task creation threw. It is compared with the save point
            // count below to detect total failure.
            int countFailures = 0;

            SetStarted();

            
            _userLogger.WriteMessage(ixleVanCommonStrings.Thejobhasstarted);

            RestoreSavePointSetDTO savePointSet = ((RestoreJobBaseDTO)DTO).SavePoints;
            if (savePointSet != null)
            {
                lock (_tasks)
                {
                    foreach (RestoreSavePointBaseDTO restoreSavePoint in savePointSet)
                    {
                        try
                        {
                            // Only the concrete RestoreSavePointDTO type gets its target host
                            // resolved. Other save point types reach the factory unchanged.
                            if (restoreSavePoint is RestoreSavePointDTO)
                            {
                                SetTargetHost((RestoreSavePointDTO)restoreSavePoint);
                            }

                            IJobTaskBE<RestoreJobTaskBaseDTO> task = _jobFactory.CreateRestoreJobTask(Name,
                                                                                                      restoreSavePoint,
                                                                                                      _restoreJobDTO);
                            task.Status.State = TaskStateTypes.Waiting;
                            task.Priority = DTO.Priority;
                            task.RunImmediateIgnoreLocks = DTO.RunImmediateIgnoreLocks;
                            // The handler is attached before the task is queued, so a task that
                            // finishes at once still reports back.
                            task.OnTaskFinished += OnTaskFinished;

                            _userLogger.WriteMessage(ixleVanCommonStrings.RestoreTaskCreated, task.ID, restoreSavePoint.MachineName);

                            // Tasks are added while Run holds the lock. OnTaskFinished needs the
                            // same lock, so it cannot see a half-built list and complete the job
                            // after the first task.
                            _tasks.Add(task);
                            _scheduler.QueueTask(task);
                        }
                        catch (Exception exc)
                        {
                            // A failing save point is logged and counted, and the loop moves on to
                            // the next one.
                            Logger.Get().WriteError(exc);
                            _userLogger.WriteMessage(ixleVanCommonStrings.Anerroroccuredcreatinga, exc.Message);
                            countFailures++;
                        }
                    }
                }

                _userLogger.WriteMessage(ixleVanCommonStrings.Completedcreatingtasksforthe);
                Save();
                SaveJobTasks();
            }

            // Example: with 3 save points and 3 failures, the job fails as all-tasks-failed, while
            // 2 failures leave it running. An empty set also fails this way, because 0 equals 0.
            if (savePointSet == null || countFailures == savePointSet.SavePoints.Count)
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Anerroroccurredretrievingsavepoints);

                if (savePointSet == null)
                {
                    SetCompleted(JobStatusTypes.Failed, ixleVanCommonStrings.RestoreJobSavepointsNull);
                }
                else
                {
                    SetCompleted(JobStatusTypes.Failed, ixleVanCommonStrings.RestoreJobAllTasksFailed);
                }
            }

            // Raised in every case, including right after a failure completion.
            DomainEvents.OnJobChanged(new JobChangedEventArgs(NotificationTypes.Created, GetDTOCopy()));
        }

        public override List<Guid> GetTaskIDs()
        {
            List<Guid> ids = new List<Guid>();
            // Returns a snapshot, so callers can iterate it without holding the lock.
            lock (_tasks)
            {
                foreach (IJobTaskBE<RestoreJobTaskBaseDTO> task in _tasks)
                {
                    ids.Add(task.ID);
                }
            }
            return ids;
        }

        #region Cancel Logic

        /// <summary>
        /// Only sets the flag and logs each task ID. It always returns true, and OnTaskFinished
        /// later reads the flag to choose Canceled over Success.
        /// </summary>
        public override bool Cancel()
        {
            //Enter a lock to queue the job for cancel.
            _userLogger.WriteMessage(ixleVanCommonStrings.Cancelingjob);
            lock (_cancelLock)
            {
                _cancel = true;
                lock (_tasks)
                {
                    foreach (IJobTaskBE<RestoreJobTaskBaseDTO> task in _tasks)
                    {
                        _userLogger.WriteMessage(String.Format(ixleVanCommonStrings.CancelingTask, task.ID));
                    }
                }
                return _cancel;
            }
        }
        #endregion

        /// <summary>
        /// Match order: host name, case-insensitive; then the resolved IP against each host's
        /// addresses; then the connection name. If nothing matches, the save point keeps its
        /// original target.
        /// </summary>
        private static void SetTargetHost(RestoreSavePointDTO restoreSavePoint)
        {
            string targetHost = restoreSavePoint.RestoreTargetHost.Name;

            List<HostSystemNodeDTO> hosts = InventoryCache.Get().FindAllInventoryNodesByType<HostSystemNodeDTO>();
            HostSystemNodeDTO newTarget = hosts.Where(host => host.Name.ToUpper() == targetHost.ToUpper()).FirstOrDefault();

            if (newTarget == null)
            {
                IPAddress ip;

                // An empty name or an IP literal is compared as it is. Any other name is replaced
                // by the first address it resolves to.
                if ( !targetHost.Equals("")  && !IPAddress.TryParse(targetHost, out ip) )
                {
                    //its DNS name try convert to IP address
                    targetHost = HostResolver.RetrieveFirstIpAddressFound(targetHost);
                }

                foreach (HostSystemNodeDTO host in hosts)
                {
                    // Hosts with service console NICs are matched on those addresses. Other hosts
                    // have their name resolved through DNS.
                    if (host.ServiceConsoleNicIPs.Count > 0)
                    {
                        foreach (IPAddress ipAddress in host.ServiceConsoleNicIPs)
                        {
                            if (ipAddress.ToString() == targetHost)
                            {
                                newTarget = host;
                                break;
                            }
                        }
                    }
                    else
                    {
                        IPAddress[] ipAddresses = null;

                        try
                        {
                            ipAddresses = HostResolver.RetrieveIpAddresses(host.Name);
                        }
                        catch (Exception)
                        {
                            //make sure, if exception occurs,
                            //don't try anymore
                            break;
                        }
                        if (ipAddresses != null)
                        {
                            foreach (IPAddress ipAddress in ipAddresses)
                            {
                                if (ipAddress.ToString() == targetHost)
                                {
                                    newTarget = host;
                                    break;
                                }
                            }
                        }
                    }
                    // The inner breaks only leave the address loop. This break stops the scan over
                    // hosts once a match is found.
                    if (newTarget != null)
                    {
                        break;
                    }
                }
            }

            if (newTarget == null)
            {
                // Last resort: compares each host's connection name with the save point's
                // connection host, ignoring case.
                newTarget = hosts.Where(host => host.ConnectionName.ToUpper() == restoreSavePoint.Connection.Host.ToUpper()).FirstOrDefault();
            }

            if (newTarget != null)
            {
                restoreSavePoint.RestoreTargetHost = newTarget;
            }
        }

		private void OnTaskFinished(object sender, EventArgs e)
		{
			//Remove the reference the the task we are done with
			RestoreJobTaskBE task = sender as RestoreJobTaskBE;
			// Unsubscribes only when the sender is a RestoreJobTaskBE. Other senders keep their
			// subscription.
			if (task != null)
			{
                task.OnTaskFinished -= OnTaskFinished;
			}

			lock (_tasks)
			{
			    // Each finished task checks the whole list, and only the call that finds every
			    // task Completed goes on to finish the job.
			    if (_tasks.Any(jobTask => !(jobTask.Status.State == TaskStateTypes.Completed)))
			    {
			        return;
			    }
			}

		    // A job already in the Error state is not marked complete, saved or announced here.
		    if (State.Equals(JobStateTypes.Error))
		    {
                return;
		    }

		    // Read under the same lock Cancel writes under, so a cancel arriving now is either
		    // seen fully or not at all.
		    lock (_cancelLock)
			{
				if (_cancel)
				{
					SetCompleted(JobStatusTypes.Canceled);
				}
				else
				{
				    SetCompleted(JobStatusTypes.Success);
				}
			}

		    _userLogger.WriteMessage(ixleVanCommonStrings.Alltaskshavecompletedfor);
			Save();

		    var args = new JobChangedEventArgs(NotificationTypes.Finished, GetDTOCopy());
		    DomainEvents.OnJobChanged(args);

		    // Waits at most 60 seconds for email processing of the Finished notification, then
		    // continues with OnJobCompleted even if it timed out.
		    args.EmailProcessingDone.WaitOne(TimeSpan.FromSeconds(60));
            OnJobCompleted();
		}

		private void OpenUserLogForJob()
		{
			// Replaces the inherited logger with one scoped to this restore job's name and ID. The
			// header then shows the product name, the executing assembly's version and the job
			// name.
			_userLogger = new UserLogger("Jobs", "Restore", ValidatedName, ID);
			Assembly assem = Assembly.GetExecutingAssembly();
			Version ver = assem.GetName().Version;

			_userLogger.WriteSeparator();
			_userLogger.WriteMessage(String.Format(ixleVanCommonStrings.UserLogLine1, ixleVanCommonStrings.ixleVanLongName, ver, Name));
			_userLogger.WriteSeparator();
		}

		#region AJobTaskBE Members

		protected override void DisposeTasks()
		{
			lock (_tasks)
			{
				Logger.Get().WriteDebug("Waiting for all tasks to be disposable for the job '{0}'", Name);
                // The list lock is held during this wait, so any OnTaskFinished call arriving
                // meanwhile blocks until the tasks are disposed.
                _doneEvent.WaitOne(TimeSpan.FromSeconds(120)); // Give tasks two minutes to cleanup if bad things have already happened.
				Logger.Get().WriteDebug("Disposing all tasks for the job '{0}'", Name);
				_tasks.ForEach(task => task.Dispose());
			}
		}

		#endregion
	}
}
