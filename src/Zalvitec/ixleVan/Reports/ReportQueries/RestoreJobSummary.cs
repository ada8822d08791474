/*
 * Holds the SQL for the restore job summary report. For each job of type 2 it returns the template
 * version name, source connection, repository, status, times, duration and task counts by status;
 * NAME goes to the ReportQuery base and the constructor stores the text in Query.
 */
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

        /// <summary>
        /// Task, RestoreTask and the connection are inner joins, so jobs without a restore task or
        /// a matching connection are left out. The repository is reached through the task's save
        /// point, and a NULL RepositoryId matches no row in the inner join, so tasks without a save
        /// point drop out as well.
        /// </summary>
        public const string QUERY = @"select	tv.Name, isc.Address, r.DisplayName, j.JobStatusId, isc.InventorySourceConnectionTypeId,
		            j.StartTime, j.EndTime, TIMESTAMPDIFF(minute, j.StartTime, j.EndTime) as DurationMinutes,
		            (select count(*) from Task where Task.JobId = j.JobId and Task.TaskStatusId = 0) as NumberSuccess,
		            (select count(*) from Task where Task.JobId = j.JobId and Task.TaskStatusId = 1) as NumberFailed,
		            (select count(*) from Task where Task.JobId = j.JobId and Task.TaskStatusId = 3) as NumberCanceled,
		            (select count(*) from Task where Task.JobId = j.JobId and Task.TaskStatusId = 2) as NumberAborted
		
                    from	TemplateVersion as tv
                    inner join Job as j on j.TemplateVersionId = tv.TemplateVersionId
                    inner join Task as t on t.JobId = j.JobId
                    inner join RestoreTask as rt on rt.TaskId = t.TaskId
					left join RestoreTemplateTask as rtt ON rtt.TemplateVersionId = j.TemplateVersionId
                    inner join InventorySourceConnection as isc on ifnull(rt.InventorySourceConnectionId,rtt.InventorySourceConnectionId) = isc.InventorySourceConnectionId
                    left join  SavePoint as sp on sp.SavePointId = rt.SavePointId
                    inner join Repository as r on sp.RepositoryId = r.RepositoryId

                    where	j.JobTypeId = 2";

        public RestoreJobSummaryQuery()
            : base(NAME)
        {
            Query = QUERY;
        }
    }
}
