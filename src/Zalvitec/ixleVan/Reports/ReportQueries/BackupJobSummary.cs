/*
 * Holds the SQL for the backup job summary report. For each job of type 0 it returns the template
 * version name, source connection, repository, status, times, duration and task counts by status;
 * the constructor passes NAME to the ReportQuery base and stores the text in Query.
 */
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

        /// <summary>
        /// The repository comes from the backup task when one is joined, otherwise from the
        /// template's task row, and the inner join drops jobs where neither matches. A job with
        /// several tasks gives one row per task, each with the same counts. A job running from
        /// 10:00 to 10:45 has a DurationMinutes of 45.
        /// </summary>
        public const string QUERY = @"select	tv.Name, isc.Address, r.DisplayName, j.JobStatusId, isc.InventorySourceConnectionTypeId,
		            j.StartTime, j.EndTime, TIMESTAMPDIFF(minute, j.StartTime, j.EndTime) as DurationMinutes,
		            (select count(*) from Task where Task.JobId = j.JobId and Task.TaskStatusId = 0) as NumberSuccess,
		            (select count(*) from Task where Task.JobId = j.JobId and Task.TaskStatusId = 1) as NumberFailed,
		            (select count(*) from Task where Task.JobId = j.JobId and Task.TaskStatusId = 3) as NumberCanceled,
		            (select count(*) from Task where Task.JobId = j.JobId and Task.TaskStatusId = 2) as NumberAborted
		
                    from	TemplateVersion as tv
                    inner join Job as j on j.TemplateVersionId = tv.TemplateVersionId
                    left join Task as t on t.JobId = j.JobId
                    left join BackupTask as bt on bt.TaskId = t.TaskId
					left join BackupTemplateTask as btt ON btt.TemplateVersionId = j.TemplateVersionId
                    inner join Repository as r on ifnull(bt.RepositoryId,btt.RepositoryId) = r.RepositoryId
                    left join InventorySourceConnection as isc on ifnull(bt.InventorySourceConnectionId,btt.InventorySourceConnectionId) = isc.InventorySourceConnectionId

                    where	j.JobTypeId = 0";

        public BackupJobSummaryQuery()
            : base(NAME)
        {
            Query = QUERY;
        }
    }
}
