/*
 * Extends SnapshotDTO with a config info of the Vim50 type, kept in its own field beside the
 * Vim20-typed VmConfigInfo of the base class.
 */
using System;
using Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class Snapshot50DTO : SnapshotDTO
    {
        private VirtualMachineConfigInfo _vmConfigInfo50;

        public VirtualMachineConfigInfo VmConfigInfo50
        {
            get { return _vmConfigInfo50; }
            set
            {
                if (_vmConfigInfo50 != value)
                {
                    _vmConfigInfo50 = value;
                }
            }
        }
    }
}
