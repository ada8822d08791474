/*
 * Defines the Backup Task Report query. It returns one row per task of a job with type 0, carrying
 * job and task status, VM name, connection type and address, and repository name. Each row also
 * has the start, end and duration in minutes, space-saving figures with original and stored sizes
 * in MB, and the task error.
 */
using System;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Reports;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Reports.ReportQueries
{
    [Serializable]
    public class BackupJobQuery : ReportQuery
    {
        #region Constructors
        public BackupJobQuery()
            : base(NAME)
        {
            // Registers under NAME through the base constructor and stores the SQL text as Query.
            Query = QUERY;
        }

        public const string NAME = "Backup Task Report", DESCRIPTION = "";

        /// <summary>
        /// Inner joins drop tasks that lack a job, backup task or repository row, while the left
        /// joins keep tasks with nulls in those columns. The connection comes from the task's own
        /// id, falling back through ifnull to the template task's id.
        /// </summary>
        public const string QUERY = @"select j.JobStatusId, t.TaskStatusId, t.VmName, isc.InventorySourceConnectionTypeId, isc.Address, r.DisplayName,
                     t.StartTime, t.EndTime, TIMESTAMPDIFF( minute, t.StartTime, t.EndTime ) as DurationMinutes,
	                 sp.SpaceSavingTypeId, sp.SizeInMbOriginal, sp.SizeInMbStored, t.Error 
	            from Task as t
	            inner join Job as j on t.JobId = j.JobId
	            inner join BackupTask as bt on bt.TaskId = t.TaskId
	            inner join Repository as r on bt.RepositoryId = r.RepositoryId
		        left join BackupTemplateTask as btt ON btt.TemplateVersionId = j.TemplateVersionId
	            left join InventorySourceConnection as isc on ifnull(bt.InventorySourceConnectionId,btt.InventorySourceConnectionId) = isc.InventorySourceConnectionId
	            left join SavePoint as sp on sp.SavePointId = bt.SavePointId
	            where j.JobTypeId = 0";


        #endregion
    }
    
}
