/*
 * Adds backup settings to the generic job contract: repository, space-saving technology, backup
 * flags, disk and VM filters, retention limits, and the identity of the inventory source being
 * backed up.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    /// <summary>
    /// IBackupJobBE
    /// </summary>
    public interface IBackupJobBE : IJobBE
    {
        #region Properties
        SpaceSavingTechnologyTypes SpaceSavingTechnologyType { get; set; }
        IRepositoryBE Repository { get; set; }
        BackupFlagTypes BackupFlagType { get; set; }
        List<int> IncludedDisks{get;set;}
        List<string> ExcludedVMs { get; set; }
        /// <summary>
        /// Nullable, unlike the two threshold values below, so the save-point count can be left
        /// unset.
        /// </summary>
        int? RetentionPolicySavePoints { get; set; }
        int RetentionPolicyThresholdCount { get; set; }
        int RetentionPolicyThresholdPercentage { get; set; }
        /// <summary>
        /// These four source properties are read-only through this contract.
        /// </summary>
        Guid InventorySourceId { get; }
        String InventorySourceName { get; }
        String InventoryNodeVirtualizationObjectId { get; }
        String InventoryNodeName { get; }
        #endregion


        /// <summary>
        /// Validates against a web service connection. The two flags decide whether the shell
        /// account is resolved and whether ports are opened as part of the check.
        /// </summary>
        Boolean Validate(WebServiceConnectionDTO e, Boolean resolveShellAccount, Boolean openPorts);
    }
}
