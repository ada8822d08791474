namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments
{
    using System;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Facade.Jobs;
    using Zalvitec.ixleVan.Localization;

    /// <summary>
    /// Input args for AddBackupGroupWorkItemController
    /// </summary>
    public class AddBackupGroupWorkItemInputArgs : AddEditInputArgs<BackupGroupDTO>
    {
        /// <summary>
        /// Gets or sets the Name of the Backup Group
        /// </summary>
        public string BackupGroupName { get; set; }

        /// <summary>
        /// Gets whether this is a Physical backup group
        /// </summary>
        public bool IsPhysical { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddBackupGroupWorkItemInputArgs"/> class.
        /// </summary>
        /// <param name="isPhysical">if set to <c>true</c> [is physical].</param>
        public AddBackupGroupWorkItemInputArgs(bool isPhysical)
            : base(null, AddEditMode.Add)
        {
            // Add mode has no DTO and starts with an empty name, so BackupGroupName is never null
            // in this form.
            this.BackupGroupName = String.Empty;
            this.IsPhysical = isPhysical;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddBackupGroupWorkItemInputArgs"/> class.
        /// </summary>
        /// <param name="dto">The backup group.</param>
        public AddBackupGroupWorkItemInputArgs(BackupGroupDTO dto)
            : base(dto, AddEditMode.Edit)
        {
            // dto must not be null. BackupGroupName is not set in edit mode and stays null unless
            // a caller assigns it.
            IsPhysical = dto.IsPhysicalGroup;
        }
    }
}
