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
            Query = QUERY;
        }

        public const string NAME = "Backup Task Report", DESCRIPTION = "";

        public const string QUERY = @"select j.JobStatusId, t.TaskStatusId, t.VmName, isc.InventorySourceConnectionTypeId, isc.Address, r.DisplayName,
                     t.StartTime, t.EndTime, DATEDIFF( minute, t.StartTime, t.EndTime ) as DurationMinutes,
	                 sp.SpaceSavingTypeId, sp.SizeInMbOriginal, sp.SizeInMbStored, t.Error 
	            from Task as t with(nolock)
	            inner join Job as j with(nolock) on t.JobId = j.JobId
	            inner join BackupTask as bt with(nolock) on bt.TaskId = t.TaskId
	            inner join Repository as r with(nolock) on bt.RepositoryId = r.RepositoryId
		        left join BackupTemplateTask as btt with(nolock) ON btt.TemplateVersionId = j.TemplateVersionId
	            left join InventorySourceConnection as isc with(nolock) on isnull(bt.InventorySourceConnectionId,btt.InventorySourceConnectionId) = isc.InventorySourceConnectionId
	            left join SavePoint as sp with(nolock) on sp.SavePointId = bt.SavePointId
	            where j.JobTypeId = 0";


        #endregion
    }
    
}
