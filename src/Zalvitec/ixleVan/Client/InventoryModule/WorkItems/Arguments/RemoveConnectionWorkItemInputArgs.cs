namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments
{
    using System.Collections.Generic;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
    using Zalvitec.ixleVan.Localization;
    using Zalvitec.ixleVan.Facade.DTO;

    /// <summary>
    /// Data structure for Remove Connection Input Args.  Used to marshall model information between
    /// the mvc stack and the model.
    /// </summary>
    public class RemoveConnectionWorkItemInputArgs : GenericWorkitemInputArgs
    {
        /// <summary>
        /// Overloaded constructor that provides the input args of the connection and inventory node
        /// that the presenter can use to remove the connection.
        /// </summary>
        /// <param name="webServiceConnectionDTO">Data transfer object for the web service connection.</param>
        /// <param name="inventoryNodeDTO">Data transfer object for the inventory node.</param>
        public RemoveConnectionWorkItemInputArgs(WebServiceConnectionDTO webServiceConnectionDTO, IInventoryNode inventoryNodeDTO)
        {
            // Connection-removal form: DeploymentDTO stays null and both remove flags stay false.
            this.WebServiceConnectionDTO = webServiceConnectionDTO;
            this.InventoryNodeDTO = inventoryNodeDTO;
        }

        /// <summary>
        /// Deployment form: WebServiceConnectionDTO and InventoryNodeDTO stay null, so whoever
        /// reads these args tells the two forms apart by which members are set.
        /// </summary>
        public RemoveConnectionWorkItemInputArgs(VADeploymentDTO vaDto, bool removeVa, bool removeScratch)
        {
            this.DeploymentDTO = vaDto;
            this.RemoveVA = removeVa;
            this.RemoveScratch = removeScratch;
        }


        /// <summary>
        /// Gets the web service connection dto.
        /// </summary>
        /// <value>The web service connection DTO.</value>
        public WebServiceConnectionDTO WebServiceConnectionDTO { get; private set; }

        /// <summary>
        /// Gets the inventory node DTO.
        /// </summary>
        /// <value>The inventory node DTO.</value>
        public IInventoryNode InventoryNodeDTO { get; private set; }


        /// <summary>
        /// Gets the deployment DTO.
        /// </summary>
        /// <value>The deployment DTO.</value>
        public VADeploymentDTO DeploymentDTO { get; private set; }

        /// <summary>
        /// Set only by the deployment constructor. It is always false when the connection
        /// constructor is used.
        /// </summary>
        public bool RemoveVA { get; private set; }

        /// <summary>
        /// Set only by the deployment constructor. It is always false when the connection
        /// constructor is used.
        /// </summary>
        public bool RemoveScratch { get; private set; }

    }

    /// <summary>
    /// Data structure for Remove Backup Group Input Args.  Used to marshall model information between
    /// the mvc stack and the model.
    /// </summary>
    public class RemoveBackupGroupWorkItemInputArgs : GenericWorkitemInputArgs
    {
        /// <summary>
        /// Overloaded constructor that provides the input args of the backup group and its jobs
        /// that the presenter can use to remove the backup group.
        /// </summary>
        /// <param name="dto">Data transfer object for the backup group.</param>
        /// <param name="jobdto">Job templates linked to the backup group.</param>
        public RemoveBackupGroupWorkItemInputArgs(Facade.Jobs.BackupGroupDTO dto, List<Facade.Jobs.JobTemplateDTO> jobdto)
        {
            // Both references are stored as given, not copied, so later changes the caller makes
            // to the job list show through. Nothing here checks for null or an empty list.
            this.bgDTO = dto;
            this.jobDTO = jobdto;
        }
        /// <summary>
        /// Gets the bgDTO.
        /// </summary>
        /// <value>The bgDTO.</value>
        public Facade.Jobs.BackupGroupDTO bgDTO { get; private set; }

        /// <summary>
        /// Gets the jobDTO.
        /// </summary>
        /// <value>The jobDTO.</value>
        public List<Facade.Jobs.JobTemplateDTO> jobDTO { get; private set; }


    }

}
