/*
 * Holds the SQL for the replicate job summary report. For each job of type 1 it returns the
 * template version name, source and target hosts, status, times, duration and task counts by
 * status id; NAME goes to the ReportQuery base and the constructor stores the text in Query.
 */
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

        /// <summary>
        /// Every join after Job is a left join, so a job with no tasks or connections still
        /// appears, with NULL hosts, and a job with several tasks appears once per task. Each count
        /// subquery reads Task by JobId, so for example tasks with status 1 feed NumberFailed.
        /// DurationMinutes is NULL while EndTime is NULL.
        /// </summary>
        public const string QUERY = @"select	tv.Name, isc.Address as SourceHost, isc2.Address as TargetHost, j.JobStatusId, 
		            j.StartTime, j.EndTime, TIMESTAMPDIFF(minute, j.StartTime, j.EndTime) as DurationMinutes,
		            (select count(*) from Task where Task.JobId = j.JobId and Task.TaskStatusId = 0) as NumberSuccess,
		            (select count(*) from Task where Task.JobId = j.JobId and Task.TaskStatusId = 1) as NumberFailed,
		            (select count(*) from Task where Task.JobId = j.JobId and Task.TaskStatusId = 3) as NumberCanceled,
		            (select count(*) from Task where Task.JobId = j.JobId and Task.TaskStatusId = 2) as NumberAborted
		
                    from	TemplateVersion as tv
                    inner join Job as j on j.TemplateVersionId = tv.TemplateVersionId
                    left join Task as t on t.JobId = j.JobId
                    left join ReplicateTask as rt on rt.TaskId = t.TaskId
					left join ReplicateTemplateTask as rtt ON rtt.TemplateVersionId = j.TemplateVersionId
                    left join InventorySourceConnection as isc on ifnull(rt.InventorySourceConnectionId,rtt.SourceConnectionId) = isc.InventorySourceConnectionId
					left join InventorySourceConnection as isc2 on ifnull(nullif(rtt.TargetHostConnectionId,'00000000-0000-0000-0000-000000000000'),rtt.TargetVcConnectionId) = isc2.InventorySourceConnectionId 

                    where	j.JobTypeId = 1";

        public ReplicateJobSummaryQuery()
            : base(NAME)
        {
            Query = QUERY;
        }
    }
}
