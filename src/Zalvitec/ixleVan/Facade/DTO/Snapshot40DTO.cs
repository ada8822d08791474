/*
 * Extends SnapshotDTO with a config info of the Vim40 type, kept in its own field beside the
 * Vim20-typed VmConfigInfo of the base class.
 */
using System;
using Zalvitec.Vmware.Vim40;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class Snapshot40DTO : SnapshotDTO
    {
        private VirtualMachineConfigInfo _vmConfigInfo40;

        public VirtualMachineConfigInfo VmConfigInfo40
        {
            get { return _vmConfigInfo40; }
            set
            {
                if (_vmConfigInfo40 != value)
                {
                    _vmConfigInfo40 = value;
                }
            }
        }
    }
}
