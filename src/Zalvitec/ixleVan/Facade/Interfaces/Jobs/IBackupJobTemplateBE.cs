using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    /// <summary>
    /// Backup job template that combines the generic template over BackupJobTemplateDTO, repository
    /// capability and Enterprise Library's ICacheItemRefreshAction, so the caching block can call
    /// back on it when the cached item is removed. It holds the source inventory identity,
    /// retention and space-saving thresholds, disk and VM filters, transport settings and backup
    /// flags.
    /// </summary>
    public interface IBackupJobTemplateBE :  IRepositoryCapable, IJobTemplateBE<BackupJobTemplateDTO>, ICacheItemRefreshAction
    {
        #region Properties

        Guid InventorySourceId { get; set; }
        String InventorySourceName { get; set; }
        String InventoryNodeVirtualizationObjectId { get; set; }
        String InventoryNodeName { get; set; }
        int? RetentionPolicySavePoints { get; set; }
        int SpaceSavingCountThreshold { get; set; }
        int SpaceSavingPercentSizeThreshold { get; set; }
        /// <summary>
        /// Exposed without setters, so these list instances cannot be replaced through this
        /// contract.
        /// </summary>
        List<string> ExcludedVms { get; }
        List<int> IncludedDisks { get; }
        TransportConfigurationDTO TransportConfiguration { get; set; }
        BackupFlagTypes BackupFlagType { get; set; }
        SpaceSavingTechnologyTypes SpaceSavingTechnologyTypes { get; set; }
        DateTime CreatedDateTime { get; }
        Boolean ForceFullOnNextRun { get; set; }
        ABMStates ABMState { get; }
        Boolean UseCompression { get; }
        Boolean EnableQuiescing { get; }
        #endregion
        /// <summary>
        /// Compares this template with an earlier one. IBackupPolicy offers the same two-template
        /// form.
        /// </summary>
        ForceBackupCases ForceFullBackupCases(IBackupJobTemplateBE priorTemplate);

        /// <summary>
        /// Saves only the ForceFullOnNextRun flag rather than the whole template.
        /// </summary>
        void SaveOnlyForceFullOnNextRun();

        Boolean IsBackupGroup { get; }
    }
}
