using System;
using System.Linq;
using Zalvitec.ixleVan.Reports.Implementations;
using System.Data.SqlClient;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Reports.ReportQueries
{
    [Serializable]
    public class ReplicateJobSummaryQuery : ReportQuery
    {
        public const string NAME = "Replicate Job Summary Report";
        public const string DESCRIPTION = "";

        public const string QUERY = @"select	tv.Name, isc.Address as SourceHost, isc2.Address as TargetHost, j.JobStatusId, 
		            j.StartTime, j.EndTime, DATEDIFF(minute, j.StartTime, j.EndTime) as DurationMinutes,
		            (select count(*) from task where task.JobId = j.JobId and task.TaskStatusId = 0) as NumberSuccess,
		            (select count(*) from task where task.JobId = j.JobId and task.TaskStatusId = 1) as NumberFailed,
		            (select count(*) from task where task.JobId = j.JobId and task.TaskStatusId = 3) as NumberCanceled,
		            (select count(*) from task where task.JobId = j.JobId and task.TaskStatusId = 2) as NumberAborted
		
                    from	TemplateVersion as tv with(nolock)
                    inner join Job as j with(nolock) on j.TemplateVersionId = tv.TemplateVersionId
                    left join Task as t with(nolock) on t.JobId = j.JobId
                    left join ReplicateTask as rt with(nolock) on rt.TaskId = t.TaskId
					left join ReplicateTemplateTask as rtt with(nolock) ON rtt.TemplateVersionId = j.TemplateVersionId
                    left join InventorySourceConnection as isc with(nolock) on isnull(rt.InventorySourceConnectionId,rtt.SourceConnectionId) = isc.InventorySourceConnectionId
					left join InventorySourceConnection as isc2 with(nolock) on isnull(nullif(rtt.TargetHostConnectionId,'00000000-0000-0000-0000-000000000000'),rtt.TargetVcConnectionId) = isc2.InventorySourceConnectionId 

                    where	j.JobTypeId = 1";

        public ReplicateJobSummaryQuery()
            : base(NAME)
        {
            Query = QUERY;
        }
    }
}
