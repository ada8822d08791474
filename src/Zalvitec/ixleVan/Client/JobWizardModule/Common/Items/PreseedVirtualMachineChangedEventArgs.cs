/*
 * Event arguments that carry the virtual machine node chosen for a preseed change.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Items
{
    public class PreseedVirtualMachineChangedEventArgs : EventArgs
    {
        private readonly VirtualMachineNodeDTO _virtualMachineNodeDto;

        public PreseedVirtualMachineChangedEventArgs(VirtualMachineNodeDTO virtualMachineNodeDto)
        {
            _virtualMachineNodeDto = virtualMachineNodeDto;
        }

        public VirtualMachineNodeDTO VirtualMachineNodeDTO
        {
            get { return _virtualMachineNodeDto; }
        }
    }
}
