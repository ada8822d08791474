namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using System.Collections.Generic;
    using Zalvitec.Common.DTO.Authorization.Vmware;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
    using Zalvitec.ixleVan.Facade.Jobs;

    /// <summary>
    /// Work item controller for removing BGs.
    /// </summary>
    public class RemoveBackupGroupWorkItemController : RemoveConnectionWorkItemController
    {
        #region Public Methods

        /// <summary>
        /// Removes the backup group.
        /// </summary>
        /// <param name="dto">The backup group.</param>
        /// <param name="jobdto">The jobs of the backup group.</param>
        public void RemoveBGJobs(BackupGroupDTO dto, List<JobTemplateDTO> jobdto)
        {
            // This shows the remove confirmation dialog with the group and its job templates,
            // passed on as given.
            RemoveBackupGroupConnectionInteractively(dto, jobdto);
        }
        #endregion Public Methods
    }
}
