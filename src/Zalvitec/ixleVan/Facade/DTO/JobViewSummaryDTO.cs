/*
 * Holds counts for a job view summary: current, recent, scheduled and manual activity counts, plus
 * current and recent job totals. MapCurrentActivity refreshes part of an existing summary from
 * another one. ToString renders all thirteen counts.
 */
using System;
using System.Text;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class JobViewSummaryDTO 
    {
        /// <summary>
        /// Every count is 0 until set.
        /// </summary>
        public int CurrentActivityCount { get; set; }

        public int CurrentRunningActivityCount { get; set; }

        public int CurrentQueuedActivityCount { get; set; }

        public int RecentActivityCount { get; set; }

        public int RecentSuccessActivityCount { get; set; }

        public int RecentFailedActivityCount { get; set; }

        public int RecentCanceledActivityCount { get; set; }

        public int RecentAbortedActivityCount { get; set; }

        public int ScheduledActivityCount { get; set; }

        public int ManualOnDemandActivityCount { get; set; }

        public int ManualDisabledActivityCount { get; set; }

        public int CurrentJobsCount { get; set; }

        public int RecentJobsCount { get; set; }

        /// <summary>
        /// Maps the current activity.
        /// </summary>
        /// <param name="jobViewSummaryDTO">The job view summary DTO.</param>
        public void MapCurrentActivity(JobViewSummaryDTO jobViewSummaryDTO)
        {
            // Copies only the three current activity counts and the two job totals; the recent,
            // scheduled and manual activity counts keep their old values. For example, mapping
            // from a summary with CurrentActivityCount 4 and RecentFailedActivityCount 2 sets
            // CurrentActivityCount to 4 and leaves RecentFailedActivityCount as it was. A null
            // argument throws NullReferenceException.
            CurrentActivityCount = jobViewSummaryDTO.CurrentActivityCount;
            CurrentRunningActivityCount = jobViewSummaryDTO.CurrentRunningActivityCount;
            CurrentQueuedActivityCount = jobViewSummaryDTO.CurrentQueuedActivityCount;
            RecentJobsCount = jobViewSummaryDTO.RecentJobsCount;
            CurrentJobsCount = jobViewSummaryDTO.CurrentJobsCount;
        }

        public override string ToString()
        {
            base.ToString();
            
            // The output starts with two line breaks, then gives each count its own line as a
            // label, a space and the value. It therefore reads as a separate block when appended
            // to other text.
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}{0}CurrentActivityCount {1}", Environment.NewLine, CurrentActivityCount);
            sb.AppendFormat("{0}CurrentRunningActivityCount {1}", Environment.NewLine, CurrentRunningActivityCount);
            sb.AppendFormat("{0}CurrentQueuedActivityCount {1}", Environment.NewLine, CurrentQueuedActivityCount);
            sb.AppendFormat("{0}RecentActivityCount {1}", Environment.NewLine, RecentActivityCount);
            sb.AppendFormat("{0}RecentSuccessActivityCount {1}", Environment.NewLine, RecentSuccessActivityCount);
            sb.AppendFormat("{0}RecentFailedActivityCount {1}", Environment.NewLine, RecentFailedActivityCount);
            sb.AppendFormat("{0}RecentCanceledActitityCount {1}", Environment.NewLine, RecentCanceledActivityCount);
            sb.AppendFormat("{0}RecentAbortedActivityCount {1}", Environment.NewLine, RecentAbortedActivityCount);
            sb.AppendFormat("{0}ScheduledActivityCount {1}", Environment.NewLine, ScheduledActivityCount);
            sb.AppendFormat("{0}ManualOnDemandActivityCount {1}", Environment.NewLine, ManualOnDemandActivityCount);
            sb.AppendFormat("{0}ManualDisabledActivityCount {1}", Environment.NewLine, ManualDisabledActivityCount);
            sb.AppendFormat("{0}CurrentJobsCount {1}", Environment.NewLine, CurrentJobsCount);
            sb.AppendFormat("{0}RecentJobsCount {1}", Environment.NewLine, RecentJobsCount);

            return sb.ToString();
        }
    }
}
