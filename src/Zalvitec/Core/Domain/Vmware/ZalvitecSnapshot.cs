/*
 * Creates and removes VM snapshots through the virtualization service's VM manager, tracking each
 * call as a task whose status follows the progress monitor. Each method maps ConnectionInfo to a
 * DTO and asks the manager for a progress monitor, throwing TaskNotCreatedException when none
 * comes back. It then wires progress and error handlers, starts the monitor and checks a flag set
 * by the error handler. Only snapshot creation retries, for up to three attempts; removals fail on
 * the first error.
 */
using System;
using AutoMapper;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Exceptions;
using Zalvitec.Logging;
using Zalvitec.Vmware.Exceptions;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Core.Domain.Vmware
{
    public class ZalvitecSnapshot : ApplicationSnapshot
    {
        public ZalvitecSnapshot(ApiConnection connectionInfo, Snapshot.SnapshotType type) : base(connectionInfo, type) { }

        /// <summary>
        /// Create the snapshot using the vm moRefID.
        /// </summary>
        public ManagedObjectReference CreateByVmRefId(string vmMoRefId, bool quiesce)
        {
            // One task spans every attempt, and each retry asks the manager for a fresh progress
            // monitor.
            using (var task = new CreateSnapshotTask(this, quiesce, ApplicationName))
            {
                Logger.Get().WriteDebug("Description for snapshot to be created: {0}", this.SnapshotDescription);

                var connectionDTO = DtoMapper.MapConnection(this.ConnectionInfo);

                const int MAXTRIES = 3;

                // Counts attempts left. A failure at 3 drops it to 2 and retries; a failure at 1
                // drops it to 0 and throws, so there are three attempts in all.
                int counter = MAXTRIES;

                while (true)
                {
                    using (IProgressMonitor progress = VirtualizationAccess.VirtualMachineManager(connectionDTO).CreateSnapshotByVmRefID(vmMoRefId, this.SnapshotName, this.SnapshotDescription, false, quiesce))
                    {
                        bool taskFailed = false;
                        TaskErrorEventArgs errorArgs = null;

                        // A missing monitor throws at once and does not use up a retry.
                        if (progress == null)
                        {
                            throw new TaskNotCreatedException(task.TaskName);
                        }

                        // The handlers are attached before Start so that events raised during the
                        // run reach the task and the flag.
                        progress.OnProgressChanged += (object sender, ProgressEventArgs e) => { task.SetStatus(e.Value); };

                        progress.OnError += (object sender, TaskErrorEventArgs e) =>
                        {
                            taskFailed = true;
                            errorArgs = e;
                        };                        

                        Logger.Get().WriteDebug("Starting the create snapshot task that was created.");

                        progress.Start();

                        // The flag is read once Start returns. continue leaves this using block,
                        // which disposes the failed monitor before the next attempt.
                        if (taskFailed)
                        {
                            counter--;
                            if (counter > 0)
                            {
                                continue;
                            }
                            throw new TaskFailedException(errorArgs.Message);
                        }

                        //Translate response to a local type because a local data type has the necessary
                        //XmlAttributes in it to make serialization work client side.
                        var moRef = progress.Result as Zalvitec.Vmware.Vim20.ManagedObjectReference;

                        // A result that isn't a Vim20 reference yields null. Otherwise Type and
                        // Value are copied into the local type, tagged Vim20.
                        if (moRef == null)
                            return null;
                        else
                            return new ManagedObjectReference()
                            {
                                Type = moRef.type,
                                Value = moRef.Value,
                                Version = MoRefVersionType.Vim20
                            };
                    }
                }
            }
        }

        /// <summary>
        /// Makes a single attempt; the first error the monitor reports becomes TaskFailedException.
        /// </summary>
        public void RemoveSnapshotByRefId(string snapshotMoRefId, bool removeChildren)
        {
            using (var task = new RemoveSnapshotTask(this, ApplicationName))
            {
                var connectionDTO = DtoMapper.MapConnection(this.ConnectionInfo);
                // Set by the OnError handler and read after Start returns.
                bool taskFailed = false;
                TaskErrorEventArgs errorArgs = null;
                using (IProgressMonitor progress = VirtualizationAccess.VirtualMachineManager(connectionDTO).RemoveSnapshotByRefID(snapshotMoRefId, removeChildren))
                {
                    if (progress == null)
                    {
                        throw new TaskNotCreatedException(task.TaskName);
                    }

                    progress.OnProgressChanged += (object sender, ProgressEventArgs e) => { task.SetStatus(e.Value); };
                    progress.OnError += (object sender, TaskErrorEventArgs e) =>
                    {
                        taskFailed = true;
                        errorArgs = e;
                    }; 
                    
                    progress.Start();

                    if (taskFailed)
                    {
                        throw new TaskFailedException(errorArgs.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Removes every snapshot of the VM identified by vmMoRefId, with no retry, the same as
        /// RemoveSnapshotByRefId.
        /// </summary>
        public void RemoveAllSnapshotsByVmRefId(string vmMoRefId)
        {
            using (var task = new RemoveAllSnapshotsTask(this, ApplicationName))
            {
                var connectionDTO = DtoMapper.MapConnection(this.ConnectionInfo);
                bool taskFailed = false;
                TaskErrorEventArgs errorArgs = null;
                using (IProgressMonitor progress = VirtualizationAccess.VirtualMachineManager(connectionDTO).RemoveAllSnapshotsByVmRefID(vmMoRefId))
                {
                    if (progress == null)
                    {
                        throw new TaskNotCreatedException(task.TaskName);
                    }

                    progress.OnProgressChanged += (object sender, ProgressEventArgs e) => { task.SetStatus(e.Value); };
                    progress.OnError += (object sender, TaskErrorEventArgs e) =>
                    {
                        taskFailed = true;
                        errorArgs = e;
                    }; 
                    progress.Start();

                    if (taskFailed)
                    {
                        throw new TaskFailedException(errorArgs.Message);
                    }
                }
            }
        }
    }
}
