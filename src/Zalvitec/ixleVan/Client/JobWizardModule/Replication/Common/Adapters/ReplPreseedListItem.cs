/*
 * Grid row wrapping a VirtualMachineNodeDTO for a preseed VM list. The visible VM Name column and
 * the internal UUID both read directly from the wrapped DTO, so every getter needs the DTO passed
 * to the constructor to be non-null.
 */
using Zalvitec.ixleVan.Facade.DTO;
using Infragistics.Win;

using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters
{
    public class ReplPreseedListItem
    {
        public const string COLUMN_VM_NAME = "VirtualMachineName";
        private readonly VirtualMachineNodeDTO _virtualMachineDTO;

        [ColumnHeader("VM Name", 1, HAlign.Left)]
        public string VirtualMachineName
        {
            get
            {
                return _virtualMachineDTO.Name;
            }
        }

        internal string UUID
        {
            get { return _virtualMachineDTO.UUID; }
        }

        internal VirtualMachineNodeDTO VirtualMachineNodeDTO
        {
            get
            {
                return _virtualMachineDTO;
            }
        }

        public ReplPreseedListItem(VirtualMachineNodeDTO dto)
        {
            _virtualMachineDTO = dto;
        }
    }
}
