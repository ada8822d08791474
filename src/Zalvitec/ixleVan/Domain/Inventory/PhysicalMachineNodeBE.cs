/*
 * Models a physical machine as an inventory node that holds its name, UUID, connection id and disk
 * table, and fills in connection details and configuration when asked. RetrieveConnectionInfos
 * looks up the connection record by ConnectionId inside a credentials-collection task scope.
 * RetrieveFullProperties builds a configuration from Name, UUID and Disks inside an API-data task
 * scope. ConnectionId must therefore be set before the first call, and Name, UUID and Disks before
 * the second. The node passes its own progress events on to another progressable target through
 * the attach and detach methods.
 */
using System;
using System.Collections.Generic;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain.Inventory
{
    public class PhysicalMachineNodeBE : IPhysicalMachineNodeBE, IProgressable, IDisposable
    {
        #region Constructors
        public PhysicalMachineNodeBE()
        {
        }
        #endregion

        #region Inherited Properties
        public IPhysicalMachineConfig PMConfiguration { get; set; }
        
        /// <summary>
        /// Key for the connection lookup in RetrieveConnectionInfos; the result of that lookup is
        /// stored in ConnectionDTO.
        /// </summary>
        public Guid ConnectionId { get; set; }

        public PhysicalMachineConnectionDTO ConnectionDTO { get; set; }

        /// <summary>
        /// Handed with Name and UUID to the configuration built in RetrieveFullProperties.
        /// </summary>
        public Dictionary<int, DiskInformation> Disks { get; set; }

        public string Name { get; set; }

        public string UUID { get; set; }

        #endregion

        #region IInventoryNodeBE Members
        public List<string> ConfigFiles
        {
            get
            {
                throw new NotImplementedException("PHYS:ConfigFiles");
            }
            set
            {
                throw new NotImplementedException("PHYS:ConfigFiles");
            }
        }

        public string GuestFullName
        {
            get
            {
                throw new NotImplementedException("PHYS:GuestFullName");
            }
            set
            {
                throw new NotImplementedException("PHYS:GuestFullName");
            }
        }

        public string GuestID
        {
            get
            {
                throw new NotImplementedException("PHYS:GuestID");
            }
            set
            {
                throw new NotImplementedException("PHYS:GuestID");
            }
        }

        public string LogDirectory
        {
            get
            {
                throw new NotImplementedException("PHYS:LogDirectory");
            }
            set
            {
                throw new NotImplementedException("PHYS:LogDirectory");
            }
        }

       public bool VSSEnabled
        {
            get
            {
                 throw new NotImplementedException("PHYS:VSSEnabled");
            }
        }

        public bool Quiesce
        {
            get
            {
                throw new NotImplementedException("PHYS:Quiesce");
            }
            set
            {
                throw new NotImplementedException("PHYS:Quiesce");
            }
        }

        public void Reload()
        {
            throw new NotImplementedException("PHYS:Reload");
        }

        public void RetrieveSnapshotInfo()
        {
            throw new NotImplementedException("PHYS:RetrieveSnapshotInfo");
        }

        public bool SetDiskUuidFlagState(bool enable)
        {
            throw new NotImplementedException("PHYS:SetDiskUuidFlagState");
        }

        #endregion

        public virtual List<PhysicalMachineInventoryNodeDTO> FindAllPhysicalMachines()
        {
	  return null;
        }

        #region IInventoryNodeBE Members
        public void RetrieveConnectionInfos(IProgressable task)
        {
            // The task object is built from the caller's task and Name, and the using block
            // disposes it even if the lookup throws.
            using (new CollectCredentialsTask(task, Name))
            {
                // Each call replaces any earlier ConnectionDTO with the lookup result for the
                // current ConnectionId.
                ConnectionDTO = ConnectionCache.Get().FindPhysicalMachineByConnectionID(ConnectionId);
            }
        }
        #endregion

        #region IPhysicalMachineNodeBE Members

        public void RetrieveFullProperties(Task task)
        {
            // The configuration is built inside this scope, and the scope is disposed whether or
            // not construction succeeds.
            using (new CollectApiDataTask(task, Name))
            {
                // A new configuration is created on every call, so values changed after the call
                // are not reflected until the method runs again.
                PMConfiguration = new PhysConfig(Name, UUID, Disks);
            }
        }
        #endregion

        #region Bios
        public void RetrieveBiosConfig(IProgressable task)
        {
            
        }

        #endregion

        #region IProgressable Members

        public event EventHandler<TaskExecutingEventArgs> TaskExecuting;
        public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;
        public event EventHandler<TaskEventArgs> TaskCompleted;
        public event EventHandler<TaskEventArgs> TaskAborted;
        public event EventHandler<TaskFailedEventArgs> TaskFailed;

        /// <summary>
        /// Hands each of the five event delegates to a Progressable helper together with the
        /// target. Delegates are immutable, so the values passed are the subscriber lists at the
        /// moment of the call.
        /// </summary>
        void IProgressable.AttachHandlers(IProgressable target)
        {
            Progressable.AttachTaskAborted(TaskAborted, target);
            Progressable.AttachTaskCompleted(TaskCompleted, target);
            Progressable.AttachTaskExecuting(TaskExecuting, target);
            Progressable.AttachTaskFailed(TaskFailed, target);
            Progressable.AttachTaskProgressChanged(TaskProgressChanged, target);
        }

        /// <summary>
        /// Mirrors AttachHandlers for the same five events. It passes the current delegate values,
        /// so if subscriptions changed after attaching, what is passed here differs from what was
        /// attached.
        /// </summary>
        void IProgressable.DetachHandlers(IProgressable target)
        {
            Progressable.DetachTaskAborted(TaskAborted, target);
            Progressable.DetachTaskCompleted(TaskCompleted, target);
            Progressable.DetachTaskExecuting(TaskExecuting, target);
            Progressable.DetachTaskFailed(TaskFailed, target);
            Progressable.DetachTaskProgressChanged(TaskProgressChanged, target);
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IProgressable
        /// reference.
        /// </summary>
        bool IProgressable.Asynchronous { get; set; }


        #endregion

        public void Dispose()
        {
            
        }
    }
}
