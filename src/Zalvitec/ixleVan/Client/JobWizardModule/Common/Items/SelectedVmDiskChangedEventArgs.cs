/*
 * Event arguments that carry the list of virtual machine disks after the disk selection changes.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.VirtualMachine;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Items
{
    public class SelectedVmDiskChangedEventArgs : EventArgs
    {
        private readonly IList<VirtualMachineDisk> _virtualMachineDisk;

        public SelectedVmDiskChangedEventArgs(IList<VirtualMachineDisk> virtualMachineDisk)
        {
            _virtualMachineDisk = virtualMachineDisk;
        }

        public IList<VirtualMachineDisk> VirtualMachineDisk
        {
            get { return _virtualMachineDisk; }
        }
    }
}
