using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// Business logic for configured replication jobs: runs replications, failovers and test failovers of the
    /// source virtual machine to its replica.
    /// </summary>
    public class ReplicationJobTemplateBE : JobTemplateBE<ReplicationJobTemplateDTO>, IReplicationJobTemplateBE
    {
        private readonly IJobFactory _jobFactory;
        private readonly ITemplateDataManager _templateData;
        private readonly CacheManager _jobCacheManager = CacheFactory.GetCacheManager("//JobManagerCache");

        protected internal ReplicationJobTemplateBE(ReplicationJobTemplateDTO dto, IScheduleFactory scheduleFactory, IJobFactory jobFactory, ITemplateDataManager templateData)
            : base(dto, scheduleFactory)
        {
            _jobFactory = jobFactory;
            _templateData = templateData;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                RemoveSchedule();
        }

        #region Properties

        public string ReplicaTemplateName
        {
            get { return DTO.ReplicaTemplateName; }
            set
            {
                if (DTO.ReplicaTemplateName != value)
                    SetProperty("ReplicaTemplateName", value);
            }
        }

        public Guid SourceConnectionId
        {
            get { return DTO.SourceConnectionId; }
            set
            {
                if (DTO.SourceConnectionId != value)
                    SetProperty("SourceConnectionId", value);
            }
        }

        public string InventoryNodeVirtualizationObjectId
        {
            get { return DTO.InventoryNodeVirtualizationObjectId; }
            set
            {
                if (DTO.InventoryNodeVirtualizationObjectId != value)
                    SetProperty("InventoryNodeVirtualizationObjectId", value);
            }
        }

        public string InventoryNodeName
        {
            get { return DTO.InventoryNodeName; }
            set
            {
                if (DTO.InventoryNodeName != value)
                    SetProperty("InventoryNodeName", value);
            }
        }

        public string SourceVirtualMachineUuid
        {
            get { return DTO.SourceVirtualMachineUuid; }
            set
            {
                if (DTO.SourceVirtualMachineUuid != value)
                    SetProperty("SourceVirtualMachineUuid", value);
            }
        }

        public string SeededVirtualMachineUuid
        {
            get { return DTO.SeededVirtualMachineUuid; }
            set
            {
                if (DTO.SeededVirtualMachineUuid != value)
                    SetProperty("SeededVirtualMachineUuid", value);
            }
        }

        public string PrimaryTargetDatastoreUuid
        {
            get { return DTO.PrimaryTargetDatastoreUuid; }
            set
            {
                if (DTO.PrimaryTargetDatastoreUuid != value)
                    SetProperty("PrimaryTargetDatastoreUuid", value);
            }
        }

        public Guid TargetHostConnectionId
        {
            get { return DTO.TargetHostConnectionId; }
            set
            {
                if (DTO.TargetHostConnectionId != value)
                    SetProperty("TargetHostConnectionId", value);
            }
        }

        public Guid TargetVcConnectionId
        {
            get { return DTO.TargetVcConnectionId; }
            set
            {
                if (DTO.TargetVcConnectionId != value)
                    SetProperty("TargetVcConnectionId", value);
            }
        }

        public List<ReplicationNetworkMapping> NetworkMappings
        {
            get { return DTO.NetworkMappings; }
            set
            {
                if (DTO.NetworkMappings != value)
                    SetProperty("NetworkMappings", value);
            }
        }

        public List<ReplicationDiskMapping> DiskMappings
        {
            get { return DTO.DiskMappings; }
            set
            {
                if (DTO.DiskMappings != value)
                    SetProperty("DiskMappings", value);
            }
        }

        public ReplicationTechnologyTypes ReplicationTechnologyType
        {
            get { return DTO.ReplicationTechnologyType; }
            set
            {
                if (DTO.ReplicationTechnologyType != value)
                    SetProperty("ReplicationTechnologyType", value);
            }
        }

        public ReplicationFlagTypes ReplicationFlagType
        {
            get { return DTO.Flags; }
            set
            {
                if (DTO.Flags != value)
                    SetProperty("Flags", value);
            }
        }

        public bool IsFailedOver
        {
            get { return DTO.IsFailedOver; }
            set
            {
                if (DTO.IsFailedOver != value)
                    SetProperty("IsFailedOver", value);
            }
        }

        public string TargetHostMoRefId
        {
            get { return DTO.TargetHostMoRefId; }
            set
            {
                if (DTO.TargetHostMoRefId != value)
                    SetProperty("TargetHostMoRefId", value);
            }
        }

        public DateTime CreatedDateTime
        {
            get { return DTO.CreatedDate; }
        }

        #endregion

        public override void RunNow()
        {
            CreateAndRunJob();
        }

        public void RunFailoverNow(bool synchronizeBeforeFailover)
        {
            ReplicationJobBE job = CreateJob();
            job.RunFailover(synchronizeBeforeFailover);
        }

        public void RunTestFailoverNow(bool enableNetwork)
        {
            ReplicationJobBE job = CreateJob();
            job.RunTestFailover(enableNetwork);
        }

        public override void Save()
        {
            base.Save();
            _templateData.Save(DTO);
            DomainEvents.OnJobTemplateChanged(new JobTemplateEventArgs(GetNotificationType(), GetDTOCopy()));
        }

        public override ReplicationJobTemplateDTO GetDTOCopy()
        {
            ReplicationJobTemplateDTO copy = base.GetDTOCopy();
            if (copy == null)
                return null;
            if (RecurrenceSchedule == null && RecurrenceList != null)
            {
                foreach (IRecurrenceBE recurrence in RecurrenceList)
                {
                    if (recurrence != null)
                    {
                        copy.RecurrenceSchedule = recurrence.GetDTOCopy();
                        break;
                    }
                }
            }
            return copy;
        }

        protected override void CreateAndRunJob()
        {
            if (RecurrenceSchedule != null && RecurrenceSchedule.Frequency == ScheduleFrequencyTypes.Interval &&
                CheckIfAlreadyInQueue(_jobCacheManager.GetAllData()))
            {
                Logger.Get().WriteDebug("Replication job {0} already in queue and using an interval schedule.  Skipping this run attempt at: {1}", TemplateVersionId, DateTime.Now);
                return;
            }
            PollAsyncRunJobDelegate(CreateJob());
        }

        private ReplicationJobBE CreateJob()
        {
            var job = (ReplicationJobBE)_jobFactory.CreateReplicationJob(GetDTOCopy());
            Logger.Get().WriteDebug("Created ReplicationJobBE {0}, adding it to the cache manager.", job.ID);
            _jobCacheManager.Add(job.ID.ToString(), job, CacheItemPriority.NotRemovable, null, new NeverExpired());
            return job;
        }
    }
}
