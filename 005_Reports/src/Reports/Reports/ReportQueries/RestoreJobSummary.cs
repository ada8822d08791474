using System;
using System.Linq;
using Zalvitec.ixleVan.Reports.Implementations;
using System.Data.SqlClient;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Reports.ReportQueries
{
    [Serializable]
    public class RestoreJobSummaryQuery : ReportQuery
    {
        public const string NAME = "Restore Job Summary Report";
        public const string DESCRIPTION = "";

        public const string QUERY = @"select	tv.Name, isc.Address, r.DisplayName, j.JobStatusId, isc.InventorySourceConnectionTypeId,
		            j.StartTime, j.EndTime, DATEDIFF(minute, j.StartTime, j.EndTime) as DurationMinutes,
		            (select count(*) from task where task.JobId = j.JobId and task.TaskStatusId = 0) as NumberSuccess,
		            (select count(*) from task where task.JobId = j.JobId and task.TaskStatusId = 1) as NumberFailed,
		            (select count(*) from task where task.JobId = j.JobId and task.TaskStatusId = 3) as NumberCanceled,
		            (select count(*) from task where task.JobId = j.JobId and task.TaskStatusId = 2) as NumberAborted
		
                    from	TemplateVersion as tv with(nolock)
                    inner join Job as j with(nolock) on j.TemplateVersionId = tv.TemplateVersionId
                    inner join Task as t with(nolock) on t.JobId = j.JobId
                    inner join RestoreTask as rt with(nolock) on rt.TaskId = t.TaskId
					left join RestoreTemplateTask as rtt with(nolock) ON rtt.TemplateVersionId = j.TemplateVersionId
                    inner join InventorySourceConnection as isc with(nolock) on isnull(rt.InventorySourceConnectionId,rtt.InventorySourceConnectionId) = isc.InventorySourceConnectionId
                    left join  SavePoint as sp with(nolock) on sp.SavePointId = rt.SavePointId
                    inner join Repository as r with(nolock) on sp.RepositoryId = r.RepositoryId

                    where	j.JobTypeId = 2";

        public RestoreJobSummaryQuery()
            : base(NAME)
        {
            Query = QUERY;
        }
    }
}
