/*
 * Holds SQL text for job reports over the Job table: one query lists long-running jobs, and
 * another turns job state, status and type ids into readable labels. The string constructor passes
 * the query type to the base and sets the table name. The parameterless constructor leaves the
 * base defaults.
 */
using System;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Reports.ReportQueries
{
    [Serializable]
    internal class JobQuery : ReportQuery
    {
        #region Constructors

        public JobQuery()
        {
        }

        public JobQuery(string queryType)
            : base(queryType)
        {
            // Only this constructor sets Table.
            Table = JOB_TABLE;
        }

        #endregion

        #region Standard and enumerated queries

        public const string QUERY_TYPE = "JobQuery";

        private const string JOB_TABLE = "Job";
        
        /// <summary>
        /// Jobs of type 0 that ran longer than 60 minutes, shortest first. Rows missing either time
        /// give a null duration, and the comparison filters them out.
        /// </summary>
        public const string JOB_QUERY =
               @"select JobId, TemplateId, JobStateId, JobStatusId,
	                 JobTypeId, Step,
                     EndTime, StartTime,
	                 DateDiff(minute, StartTime, EndTime) as DurationMinutes
	                 from Job
	                 where JobTypeId = 0 and DateDiff(minute, StartTime, EndTime) > 60
	                 order by DateDiff(minute, StartTime, EndTime)";

        /// <summary>
        /// Ids without a WHEN branch come out as NULL, since the CASE expressions have no ELSE.
        /// Each Duration column measures the whole span in its own unit rather than splitting it
        /// into parts.
        /// </summary>
        public const string ENUM_JOB_QUERY =
               @"select JobId, TemplateId, 
                   CASE JobStateId
		            WHEN 0 THEN 'Queued'
		            WHEN 1 THEN 'Running'
		            WHEN 2 THEN 'Complete'
		            END as JobState,
                   CASE JobStatusId
		            WHEN 0 THEN 'Success'
		            WHEN 1 THEN 'Failed'
		            WHEN 2 THEN 'Aborted'
		            WHEN 3 THEN 'Cancelled'
		            END as  JobStatus,
                   CASE JobTypeId
		            WHEN 0 THEN 'Backup'
		            WHEN 1 THEN 'Replication'
		            WHEN 2 THEN 'Restore'
		            END as JobType,
		            StartTime, EndTime, Step,
		            DateDiff(hour, StartTime, EndTime) as Duration_Hours,
		            DateDiff(minute, StartTime, EndTime) as Duration_Minutes,
		            DateDiff(second, StartTime, EndTime) as Duration_Seconds,
		            Step 
	            from Job";
        #endregion
    }
}
