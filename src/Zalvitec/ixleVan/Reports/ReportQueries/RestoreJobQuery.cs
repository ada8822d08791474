using System;
using Zalvitec.ixleVan.Reports.Implementations;

namespace Zalvitec.ixleVan.Reports.ReportQueries
{
    /// <summary>
    /// The restore task report: one row per restore task, as the backup and replicate task reports.
    /// </summary>
    [Serializable]
    public class RestoreJobQuery : ReportQuery
    {
        public const string NAME = "Restore Task Report";
        public const string DESCRIPTION = "";

        public const string QUERY = @"select j.JobStatusId, t.TaskStatusId, t.VmName, isc.InventorySourceConnectionTypeId, isc.Address, r.DisplayName,
					t.StartTime, t.EndTime, TIMESTAMPDIFF( minute, t.StartTime, t.EndTime ) as DurationMinutes,
					t.Error 
					from Task as t
					inner join Job as j on t.JobId = j.JobId
					inner join RestoreTask as rt on rt.TaskId = t.TaskId
					left join RestoreTemplateTask as rtt ON rtt.TemplateVersionId = j.TemplateVersionId
					left join InventorySourceConnection as isc on ifnull(rt.InventorySourceConnectionId,rtt.InventorySourceConnectionId) = isc.InventorySourceConnectionId
					left join SavePoint as sp on sp.SavePointId = rt.SavePointId
					left join Repository as r on sp.RepositoryId = r.RepositoryId
					where j.JobTypeId = 2";

        public RestoreJobQuery()
            : base(NAME)
        {
            Query = QUERY;
        }
    }
}
