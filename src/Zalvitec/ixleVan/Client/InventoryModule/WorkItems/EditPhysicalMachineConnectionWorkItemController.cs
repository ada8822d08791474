namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using System.Collections.Generic;
    using Zalvitec.Common.DTO;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.Common.DTO.Authorization.Vmware;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.DTO;

    /// <summary>
    /// Work item controller for editing physical machine connections.
    /// </summary>
    public class EditPhysicalMachineConnectionWorkItemController : AddConnectionWorkItemController
    {
        #region Public Methods

        /// <summary>
        /// Edits the physical machine.
        /// </summary>
        /// <param name="dto">The dto.</param>
        public void EditPhysicalMachine(PhysicalMachineConnectionDTO dto)
        {
            // This shows the dialog in edit mode for one physical machine, passed on as a
            // ConnectionDTO.
            base.EditConnection(dto);
        }

        /// <summary>
        /// Edits a list of physicalmachines.
        /// </summary>
        /// <param name="items">The list of items.</param>
        public void EditPhysicalMachines(List<PhysicalMachineConnectionDTO> items)
        {
            // The type is fixed to PHYSICALMACHINE, because the list element type alone does not
            // carry it through the multi-edit args.
            this.EditConnections(items, ConnectionTypes.PHYSICALMACHINE);
        }

        #endregion Public Methods
    }
}
