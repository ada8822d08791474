/*
 * Event arguments that carry the list of virtual machine adapters after the VM selection changes.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.VirtualMachine;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Items
{
    public class SelectedVmChangedEventArgs : EventArgs
    {
        private readonly List<VirtualMachineAdapter> _virtualMachineAdapter;

        public SelectedVmChangedEventArgs(List<VirtualMachineAdapter> virtualMachineAdapter)
        {
            _virtualMachineAdapter = virtualMachineAdapter;
        }

        public List<VirtualMachineAdapter> VirtualMachineAdapter
        {
            get { return _virtualMachineAdapter; }
        }
    }
}
