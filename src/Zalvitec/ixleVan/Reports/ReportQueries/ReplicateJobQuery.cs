/*
 * Holds the SQL for the replicate task report: one row per task that has a ReplicateTask row in a
 * job of type 1. Each row gives status, VM, source and target hosts and appliances, replication
 * technology, times, byte counts and error, and the constructor stores the text in Query.
 */
using System;
using System.Linq;
using Zalvitec.ixleVan.Reports.Implementations;
using System.Data.SqlClient;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Reports.ReportQueries
{
    [Serializable]
    public class ReplicateJobQuery : ReportQuery
    {
        public const string NAME = "Replicate Task Report";
        public const string DESCRIPTION = "";

        /// <summary>
        /// The source host uses the task's connection and falls back to the template's
        /// SourceConnectionId. For the target, nullif turns the literal id written here into NULL,
        /// so ifnull then uses TargetVcConnectionId. The technology type is reached through the
        /// template task row, so it is NULL when that row is missing.
        /// </summary>
        public const string QUERY = @"select j.JobStatusId, t.TaskStatusId, t.VmName, isc.Address  as SourceHost, isc2.Address as TargetHost, repTemp.ReplicationTechnologyTypeID as ReplicationTechnologyType,
                va.Name as SourceVA,va1.Name as TargetVA,
					t.StartTime, t.EndTime, TIMESTAMPDIFF( minute, t.StartTime, t.EndTime ) as DurationMinutes,
					t.BytesRead, t.BytesWritten, t.Error 
					from Task as t
					inner join Job as j on t.JobId = j.JobId
					inner join ReplicateTask as rt on rt.TaskId = t.TaskId
                   	left join ReplicateTemplateTask as rtt ON rtt.TemplateVersionId = j.TemplateVersionId
					left join InventorySourceConnection as isc on ifnull(rt.InventorySourceConnectionId,rtt.SourceConnectionId) = isc.InventorySourceConnectionId
					left join InventorySourceConnection as isc2 on ifnull(nullif(rtt.TargetHostConnectionId,'00000000-0000-0000-0000-000000000000'),rtt.TargetVcConnectionId) = isc2.InventorySourceConnectionId 
					left join ReplicateTemplate as repTemp on repTemp.TemplateVersionId = rtt.TemplateVersionId
                    left join VirtualAppliance as va on va.VirtualApplianceId = t.VirtualApplianceId
					left Join VirtualAppliance as va1 on va1.VirtualApplianceId=rt.TargetVirtualApplianceId
					where j.JobTypeId = 1";
        
        public ReplicateJobQuery()
            : base(NAME)
        {
            Query = QUERY;
        }
    }
}
