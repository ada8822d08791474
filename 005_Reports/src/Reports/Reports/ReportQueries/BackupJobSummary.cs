using System;
using System.Linq;
using Zalvitec.ixleVan.Reports.Implementations;
using System.Data.SqlClient;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Reports.ReportQueries
{
    [Serializable]
    public class BackupJobSummaryQuery : ReportQuery
    {

        public const string NAME = "Backup Job Summary Report";
        public const string DESCRIPTION = "";

        public const string QUERY = @"select	tv.Name, isc.Address, r.DisplayName, j.JobStatusId, isc.InventorySourceConnectionTypeId,
		            j.StartTime, j.EndTime, DATEDIFF(minute, j.StartTime, j.EndTime) as DurationMinutes,
		            (select count(*) from task where task.JobId = j.JobId and task.TaskStatusId = 0) as NumberSuccess,
		            (select count(*) from task where task.JobId = j.JobId and task.TaskStatusId = 1) as NumberFailed,
		            (select count(*) from task where task.JobId = j.JobId and task.TaskStatusId = 3) as NumberCanceled,
		            (select count(*) from task where task.JobId = j.JobId and task.TaskStatusId = 2) as NumberAborted
		
                    from	TemplateVersion as tv with(nolock)
                    inner join Job as j with(nolock) on j.TemplateVersionId = tv.TemplateVersionId
                    left join Task as t with(nolock) on t.JobId = j.JobId
                    left join BackupTask as bt with(nolock) on bt.TaskId = t.TaskId
					left join BackupTemplateTask as btt with(nolock) ON btt.TemplateVersionId = j.TemplateVersionId
                    inner join Repository as r with(nolock) on isnull(bt.RepositoryId,btt.RepositoryId) = r.RepositoryId
                    left join InventorySourceConnection as isc with(nolock) on isnull(bt.InventorySourceConnectionId,btt.InventorySourceConnectionId) = isc.InventorySourceConnectionId

                    where	j.JobTypeId = 0";

        public BackupJobSummaryQuery()
            : base(NAME)
        {
            Query = QUERY;
        }
    }
}
