/*
 * Creates, reverts and removes VM snapshots through the virtual machine manager, using one pattern
 * in all four methods. A named task object is opened and disposed around the call. The manager
 * returns a progress monitor, and a null monitor raises TaskNotCreatedException. Progress values
 * are forwarded to the task's status, errors are captured in locals, and the monitor is started.
 * Once Start returns, a captured error becomes a TaskFailedException. The default constructor uses
 * SnapshotType.External.
 */
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.VirtualizationService;

using Zalvitec.ixleVan.Domain.Monitoring;
using Zalvitec.Vmware.Exceptions;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Vmware;

namespace Zalvitec.ixleVan.Domain.VirtualMachines
{
    /// <summary>
    /// Class used to Control the SnapShot of a VM for Zalvitec
    /// </summary>
    public class ZalvitecSnapshot : ApplicationSnapshot
    {
        /// <summary>
        /// Constructor that creates the snapshot controller with the default snapshot type
        /// </summary>
        /// <param name="connectionInfo"></param>
        public ZalvitecSnapshot(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO connectionInfo)
            : this(connectionInfo, SnapshotType.External)
        {
        }

        /// <summary>
        /// Lets subclasses choose the snapshot type; ThirdPartySnapshot passes
        /// ThirdPartyApplication.
        /// </summary>
        public ZalvitecSnapshot(Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO connectionInfo, SnapshotType type)
            : base(connectionInfo, type)
        {
        }

        /// <summary>
        /// Creates a snapshot for the Virtual Machine reference ID
        /// </summary>
        /// <param name="virtualizationObjectRefID">the point to the managed object reference of the VM</param>
        /// <param name="quiesce">Indicates if the snapshot has to be quiesced </param>
        public ManagedObjectReference CreateByVmRefID(string virtualizationObjectRefID, bool quiesce)
        {
            ManagedObjectReference snapshotMoref;
            // The task is created before the manager call, so its TaskName is available for the
            // exception if no monitor comes back. The monitor is disposed before the task.
            using (CreateSnapshotTask task = new CreateSnapshotTask(this, quiesce, ApplicationName))
            {
                Logger.Get().WriteDebug("Description for snapshot to be created: {0}", SnapshotDescription);

                //Changes for quiesce
                using (IProgressMonitor monitor = VirtualizationAccess.VirtualMachineManager(ConnectionInfo).CreateSnapshotByVmRefID(virtualizationObjectRefID, SnapshotName, SnapshotDescription, false, quiesce))
                {
                    if (monitor == null)
                    {
                        throw new TaskNotCreatedException(task.TaskName);
                    }
                    // Both handlers are attached before Start, so progress and errors raised while
                    // Start runs are seen. The anonymous methods capture task and the two locals
                    // below.
                    monitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
                    {

                        task.SetStatus(e.Value);
                    };
                    
                    // The error handler stores its result here instead of throwing, so the failure
                    // is raised on this thread after Start, with the reported message.
                    bool taskFailed = false;
                    TaskErrorEventArgs errorArgs = null;
                    monitor.OnError += delegate(object sender, TaskErrorEventArgs e)
                    {
                        taskFailed = true;
                        errorArgs = e;
                    };

                    Logger.Get().WriteDebug("Starting the create snapshot task that was created.");
                    monitor.Start();
                    // The flag is read once Start returns, so this throws only for an error
                    // reported by then.
                    if (taskFailed)
                    {
                        throw new TaskFailedException(errorArgs.Message);
                    }
                    // Gives null if the monitor's result is not a ManagedObjectReference.
                    snapshotMoref = monitor.Result as ManagedObjectReference;
                    return snapshotMoref;
                }
            }
        }

        /// <summary>
        /// Same pattern as CreateByVmRefID, applied to reverting to the snapshot with the given
        /// reference id. It returns nothing and signals failure only by exception.
        /// </summary>
        public void RevertSnapshotByRefID(string snapshotVirtualizationObjectRefID)
        {
            using (RevertSnapshotTask task = new RevertSnapshotTask(this, ApplicationName))
            {
                using (IProgressMonitor monitor = VirtualizationAccess.VirtualMachineManager(ConnectionInfo).RevertToSnapshot(snapshotVirtualizationObjectRefID))
                {
                    if (monitor == null)
                    {
                        throw new TaskNotCreatedException(task.TaskName);
                    }
                    monitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
                    {
                        task.SetStatus(e.Value);
                    };

                    bool taskFailed = false;
                    TaskErrorEventArgs errorArgs = null;
                    monitor.OnError += delegate(object sender, TaskErrorEventArgs e)
                    {
                        taskFailed = true;
                        errorArgs = e;
                    };

                    monitor.Start();
                    if (taskFailed)
                    {
                        throw new TaskFailedException(errorArgs.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern. removeChildren is passed unchanged to the manager, which decides whether
        /// the snapshot's children are removed with it.
        /// </summary>
        public void RemoveSnapshotByRefID(string snapshotVirtualizationObjectRefID, bool removeChildren)
        {
            using (RemoveSnapshotTask task = new RemoveSnapshotTask(this, ApplicationName))
            {
                using (IProgressMonitor monitor = VirtualizationAccess.VirtualMachineManager(ConnectionInfo).RemoveSnapshotByRefID(snapshotVirtualizationObjectRefID, removeChildren))
                {
                    if (monitor == null)
                    {
                        throw new TaskNotCreatedException(task.TaskName);
                    }
                    monitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
                    {
                        task.SetStatus(e.Value);
                    };

                    bool taskFailed = false;
                    TaskErrorEventArgs errorArgs = null;
                    monitor.OnError += delegate(object sender, TaskErrorEventArgs e)
                    {
                        taskFailed = true;
                        errorArgs = e;
                    };

                    monitor.Start();
                    if (taskFailed)
                    {
                        throw new TaskFailedException(errorArgs.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern for removing every snapshot of the VM with the given reference id.
        /// </summary>
        public void RemoveAllSnapshotsByVmRefID(string virtualizationObjectRefID)
        {
            using (RemoveAllSnapshotsTask task = new RemoveAllSnapshotsTask(this, ApplicationName))
            {
                using (IProgressMonitor monitor = VirtualizationAccess.VirtualMachineManager(ConnectionInfo).RemoveAllSnapshotsByVmRefID(virtualizationObjectRefID))
                {
                    if (monitor == null)
                    {
                        throw new TaskNotCreatedException(task.TaskName);
                    }
                    monitor.OnProgressChanged += delegate(object sender, ProgressEventArgs e)
                    {
                        task.SetStatus(e.Value);
                    };

                    bool taskFailed = false;
                    TaskErrorEventArgs errorArgs = null;
                    monitor.OnError += delegate(object sender, TaskErrorEventArgs e)
                    {
                        taskFailed = true;
                        errorArgs = e;
                    };

                    monitor.Start();
                    if (taskFailed)
                    {
                        throw new TaskFailedException(errorArgs.Message);
                    }
                }
            }
        }

    }
}
