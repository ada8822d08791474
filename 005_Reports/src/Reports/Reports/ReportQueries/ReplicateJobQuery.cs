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

        public const string QUERY = @"select j.JobStatusId, t.TaskStatusId, t.VmName, isc.Address  as SourceHost, isc2.Address as TargetHost, repTemp.ReplicationTechnologyTypeID as ReplicationTechnologyType,
                va.Name as SourceVA,va1.Name as TargetVA,
					t.StartTime, t.EndTime, DATEDIFF( minute, t.StartTime, t.EndTime ) as DurationMinutes,
					t.BytesRead, t.BytesWritten, t.Error 
					from Task as t with(nolock)
					inner join Job as j with(nolock) on t.JobId = j.JobId
					inner join ReplicateTask as rt with(nolock) on rt.TaskId = t.TaskId
                   	left join ReplicateTemplateTask as rtt with(nolock) ON rtt.TemplateVersionId = j.TemplateVersionId
					left join InventorySourceConnection as isc with(nolock) on isnull(rt.InventorySourceConnectionId,rtt.SourceConnectionId) = isc.InventorySourceConnectionId
					left join InventorySourceConnection as isc2 with(nolock) on isnull(nullif(rtt.TargetHostConnectionId,'00000000-0000-0000-0000-000000000000'),rtt.TargetVcConnectionId) = isc2.InventorySourceConnectionId 
					left join ReplicateTemplate as repTemp with(nolock) on repTemp.TemplateVersionId = rtt.TemplateVersionId
                    left join VirtualAppliance as va with (nolock) on va.VirtualApplianceId = t.VirtualApplianceId
					left Join VirtualAppliance as va1 with (nolock) on va1.VirtualApplianceId=rt.TargetVirtualApplianceId
					where j.JobTypeId = 1";
        
        public ReplicateJobQuery()
            : base(NAME)
        {
            Query = QUERY;
        }
    }
}
