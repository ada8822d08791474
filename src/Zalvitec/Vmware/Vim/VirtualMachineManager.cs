/*
 * Runs virtual machine and snapshot operations against the VIM service, one service call per
 * method. Most methods check their entity argument and then open a new VimConnector from the
 * stored connection info inside a using block, so it is disposed before the method returns. Each
 * then makes a single VimServiceFacade call. Task-style operations pass the returned task
 * reference to a TaskProgressMonitor built from the same connection info, while UnregisterVm,
 * ReloadVm and RenameSnapshot return nothing. All methods except UnregisterVm also run inside a
 * Tracer and write a debug log line.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Vmware.Vim20;
using System.Web.Services.Protocols;
using System.Web.Services;
using Zalvitec.Vmware.Vim;

namespace Zalvitec.Vmware.Vim
{
    using System.Xml.Schema;
    using Logging;
    using System.Xml.Serialization;
    using Vmware;
    using System.ComponentModel;

    /// <summary>
    /// Provides methods to manage virtual machines.
    /// </summary>
    [Category("Zalvitec")]
    public class VirtualMachineManager
    {
        /// <summary>
        /// Kept so that each call can open its own VimConnector and each task monitor gets the same
        /// connection settings.
        /// </summary>
        WebServiceConnectionDTO _ConnectionInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualMachineManager"/> class.
        /// </summary>
        public VirtualMachineManager(WebServiceConnectionDTO connectionInfo)
        {
            // Stored as given; null is not checked here.
            ConnectionInfo = connectionInfo;
        }

        /// <summary>
        /// Gets the connection info.
        /// </summary>
        /// <value>The connection info.</value>
        protected WebServiceConnectionDTO ConnectionInfo
        {
            get { return _ConnectionInfo; }
            private set { _ConnectionInfo = value; }
        }

        /// <summary>
        /// Powers the VM on.
        /// </summary>
        /// <param name="virtualMachine">The virtual machine.</param>
        public virtual TaskProgressMonitor PowerVmOn(VirtualMachineEntity virtualMachine)
        {
            // The Tracer is disposed on any exit from this block, including an exception.
            using (new Tracer())
            {
                ComplainIfVirtualMachineArgNull(virtualMachine);
                Logger.Get().WriteDebug("powering on {0}", virtualMachine);

                using (VimConnector connection = new VimConnector(ConnectionInfo))
                {
                    // Host.Reference is read, so the VM's Host must be set, for example by Add
                    // when the runtime.host entity arrives. A null Host throws
                    // NullReferenceException before the service is called.
                    ManagedObjectReference taskRef =
                        VimServiceFacade.PowerOnVm_Task(connection,
                        virtualMachine.Reference, virtualMachine.Host.Reference);

                    // The monitor receives ConnectionInfo rather than the connection, which is
                    // disposed as soon as this using block ends.
                    return new TaskProgressMonitor(taskRef, "Powering VM On", ConnectionInfo);
                }
            }
        }

        /// <summary>
        /// Powers the VM off.
        /// </summary>
        /// <param name="virtualMachine">The virtual machine.</param>
        public virtual TaskProgressMonitor PowerVmOff(VirtualMachineEntity virtualMachine)
        {
            using (new Tracer())
            {
                ComplainIfVirtualMachineArgNull(virtualMachine);
                Logger.Get().WriteDebug("powering Off {0}", virtualMachine);

                using (VimConnector connection = new VimConnector(ConnectionInfo))
                {
                    // Unlike power-on, no host reference is passed.
                    ManagedObjectReference returnValue =
                        VimServiceFacade.PowerOffVm_Task(connection,
                        virtualMachine.Reference);

                    return new TaskProgressMonitor(returnValue, "Powering VM Off", ConnectionInfo);
                }
            }
        }

        /// <summary>
        /// Registers the VM.
        /// </summary>
        /// <param name="vmConfigPath">The vm config path.</param>
        public virtual TaskProgressMonitor RegisterVm(DatastorePath vmConfigPath)
        {
            using (new Tracer())
            {
                // vmConfigPath is not null-checked here; it goes straight to the facade.
                Logger.Get().WriteDebug("registering {0}", vmConfigPath);
                using (VimConnector connection = new VimConnector(ConnectionInfo))
                {
                    ManagedObjectReference taskRef =
                         VimServiceFacade.RegisterVm_Task(connection, vmConfigPath);

                    return new TaskProgressMonitor(taskRef, "Register VM", ConnectionInfo);
                }
            }
        }

        /// <summary>
        /// Unregisters the VM.
        /// </summary>
        /// <param name="virtualMachine">The virtual machine.</param>
        public virtual void UnregisterVm(VirtualMachineEntity virtualMachine)
        {
            // Does its own null check and runs without a Tracer or debug logging. It returns
            // nothing, so there is no task to monitor.
            if (virtualMachine == null)
            {
                throw new ArgumentNullException("virtualMachine");
            }

            using (VimConnector connection = new VimConnector(this.ConnectionInfo))
            {
                VimServiceFacade.UnregisterVm(connection, virtualMachine.Reference);
            }
        }

        /// <summary>
        /// Refreshes the virtual machine's configuration from the datastore.
        /// </summary>
        /// <param name="virtualMachine">The virtual machine.</param>
        public virtual void ReloadVm(VirtualMachineEntity virtualMachine)
        {
            using (new Tracer())
            {
                ComplainIfVirtualMachineArgNull(virtualMachine);
                Logger.Get().WriteDebug("Reloading configuration for {0}.", virtualMachine);

                using (VimConnector connection = new VimConnector(this.ConnectionInfo))
                {
                    // Returns nothing, so the caller gets no task monitor.
                    VimServiceFacade.Reload(connection, virtualMachine.Reference);
                }
            }
        }



        /// <summary>
        /// Sets the virtual machine's display name.
        /// </summary>
        /// <param name="virtualMachine">The virtual machine.</param>
        /// <param name="newDisplayName">The new display name.</param>
        public virtual TaskProgressMonitor RenameVm(VirtualMachineEntity virtualMachine, string newDisplayName)
        {
            using (new Tracer())
            {
                ComplainIfVirtualMachineArgNull(virtualMachine);
                Logger.Get().WriteDebug("updating display name for {0}", virtualMachine);

                using (VimConnector connection = new VimConnector(this.ConnectionInfo))
                {
                    // newDisplayName is passed through unchecked.
                    ManagedObjectReference taskRef =
                        VimServiceFacade.Rename_Task(connection, virtualMachine.Reference, newDisplayName);

                    return new TaskProgressMonitor(taskRef, "Renaming VM", ConnectionInfo);
                }
            }
        }

        /// <summary>
        /// Updates the virtual machine's configuration.
        /// </summary>
        /// <param name="virtualMachine">The virtual machine.</param>
        /// <param name="configSpec">The config spec.</param>
        public virtual TaskProgressMonitor ReconfigureVm(VirtualMachineEntity virtualMachine, VirtualMachineConfigSpec configSpec)
        {
            using (new Tracer())
            {
                ComplainIfVirtualMachineArgNull(virtualMachine);
                Logger.Get().WriteDebug("updating configuration for {0}", virtualMachine);

                using (VimConnector connection = new VimConnector(this.ConnectionInfo))
                {
                    // configSpec is passed through unchecked.
                    ManagedObjectReference taskRef =
                        VimServiceFacade.ReconfigVm_Task(connection, virtualMachine.Reference, configSpec);

                    return new TaskProgressMonitor(taskRef, "Reconfiguring VM", ConnectionInfo);
                }
            }
        }

        /// <summary>
        /// Creates a new snapshot.
        /// </summary>
        /// <param name="virtualMachine">The virtual machine.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="memory">if set to <c>true</c> [memory].</param>
        /// <param name="quiesce">if set to <c>true</c> [quiesce].</param>
        public virtual TaskProgressMonitor<ManagedObjectReference> CreateSnapshot(VirtualMachineEntity virtualMachine, string name, string description, bool memory, bool quiesce)
        {
            using (new Tracer())
            {
                ComplainIfVirtualMachineArgNull(virtualMachine);
                Logger.Get().WriteDebug("Creating a snapshot for {0}", virtualMachine);

                using (VimConnector connection = new VimConnector(this.ConnectionInfo))
                {
                    // memory and quiesce are passed through unchanged.
                    ManagedObjectReference taskRef =
                        VimServiceFacade.CreateSnapshot_Task(connection, virtualMachine.Reference,
                        name, description, memory, quiesce);

                    // The generic monitor is typed for a ManagedObjectReference result, unlike the
                    // non-generic monitors the other task methods return.
                    return new TaskProgressMonitor<ManagedObjectReference>(taskRef, "Create snapshot", ConnectionInfo);
                }
            }
        }

        /// <summary>
        /// Reverts to snapshot.
        /// </summary>
        /// <param name="snapshot">The snapshot.</param>
        public virtual TaskProgressMonitor RevertSnapshot(VirtualMachineSnapshotEntity snapshot)
        {
            using (new Tracer())
            {
                ComplainIfSnapshotArgNull(snapshot);
                Logger.Get().WriteDebug("reverting to {0}", snapshot);

                using (VimConnector connection = new VimConnector(this.ConnectionInfo))
                {
                    // Only the snapshot's reference is sent; no VM argument is needed.
                    ManagedObjectReference taskRef =
                        VimServiceFacade.RevertToSnapshot_Task(connection, snapshot.Reference);

                    return new TaskProgressMonitor(taskRef, "Revert to snapshot", ConnectionInfo);
                }
            }
        }

        /// <summary>
        /// Removes the snapshot.
        /// </summary>
        /// <param name="snapshot">The snapshot.</param>
        /// <param name="removeChildren">if set to <c>true</c> remove children.</param>
        public virtual TaskProgressMonitor RemoveSnapshot(VirtualMachineSnapshotEntity snapshot, bool removeChildren)
        {
            using (new Tracer())
            {
                ComplainIfSnapshotArgNull(snapshot);
                Logger.Get().WriteDebug("removing {0}, removeChildren = {1}", snapshot, removeChildren);

                using (VimConnector connection = new VimConnector(this.ConnectionInfo))
                {
                    // removeChildren is passed through unchanged.
                    ManagedObjectReference taskRef =
                        VimServiceFacade.RemoveSnapshot_Task(connection, snapshot.Reference, removeChildren);

                    return new TaskProgressMonitor(taskRef, "Remove snapshot", ConnectionInfo);
                }
            }
        }

        /// <summary>
        /// Removes the all snapshots.
        /// </summary>
        /// <param name="virtualMachine">The virtual machine.</param>
        public virtual TaskProgressMonitor RemoveAllSnapshots(VirtualMachineEntity virtualMachine)
        {
            using (new Tracer())
            {
                ComplainIfVirtualMachineArgNull(virtualMachine);
                Logger.Get().WriteDebug("Removing all snapshots from {0}", virtualMachine);

                using (VimConnector connection = new VimConnector(this.ConnectionInfo))
                {
                    ManagedObjectReference taskRef =
                        VimServiceFacade.RemoveAllSnapshots_Task(connection, virtualMachine.Reference);

                    return new TaskProgressMonitor(taskRef, "Remove all snapshots", ConnectionInfo);
                }
            }
        }

        /// <summary>
        /// Renames the snapshot.
        /// </summary>
        /// <param name="snapshot">The snapshot.</param>
        /// <param name="newName">The new name.</param>
        /// <param name="newDescription">The new description.</param>
        public virtual void RenameSnapshot(VirtualMachineSnapshotEntity snapshot, string newName, string newDescription)
        {
            using (new Tracer())
            {
                ComplainIfSnapshotArgNull(snapshot);

                // The new name must be non-empty. The description may be null and is then sent as
                // an empty string.
                if (string.IsNullOrEmpty(newName))
                {
                    throw new ArgumentException("Cannot be null or empty", "newName");
                }

                newDescription = (newDescription == null ? string.Empty : newDescription);

                Logger.Get().WriteDebug("renaming {0}", snapshot);
                Logger.Get().WriteDebug("newName = {0}", newName);
                Logger.Get().WriteDebug("newDescription = {0}", newDescription);

                using (VimConnector connection = new VimConnector(this.ConnectionInfo))
                {
                    // Runs without a task monitor and returns nothing.
                    VimServiceFacade.RenameSnapshot(connection, snapshot.Reference, newName, newDescription);
                }
            }
        }

        /// <summary>
        /// Used by every method that takes a VirtualMachineEntity except UnregisterVm, which
        /// repeats the check inline. It is protected so subclasses can reuse it.
        /// </summary>
        protected void ComplainIfVirtualMachineArgNull(VirtualMachineEntity virtualMachine)
        {
            if (virtualMachine == null)
            {
                throw new ArgumentNullException("virtualMachine");
            }
        }

        /// <summary>
        /// Used by RevertSnapshot, RemoveSnapshot and RenameSnapshot.
        /// </summary>
        protected void ComplainIfSnapshotArgNull(VirtualMachineSnapshotEntity snapshot)
        {
            if (snapshot == null)
            {
                throw new ArgumentNullException("snapshot");
            }
        }
    }
}
