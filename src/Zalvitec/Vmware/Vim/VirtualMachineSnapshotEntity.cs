/*
 * Represents a VM snapshot as an entity that reads no properties of its own. Its QuerySpecs names
 * the VirtualMachineSnapshot type and returns empty lists for properties, selections, traversals
 * and dependents.
 */
using System;

namespace Zalvitec.Vmware.Vim
{
    public class VirtualMachineSnapshotEntity : VimEntity
    {
        protected override VimEntity CreateInstance()
        {
            return new VirtualMachineSnapshotEntity();
        }

        public new class QuerySpecs : VimEntityQuerySpecs
        {
            public override string Type
            {
                get { return "VirtualMachineSnapshot"; }
            }

            public override string[] GetPropertyNames()
            {
                // Because this is empty, a retrieval for this type fetches no properties, and the
                // VM's snapshot traversal ends here.
                return new string[] { };
            }

            public override Zalvitec.Vmware.Vim20.SelectionSpec[] GetTraversals()
            {
                return new Zalvitec.Vmware.Vim20.SelectionSpec[0];
            }

            public override Zalvitec.Vmware.Vim20.SelectionSpec[] GetSelections()
            {
                return new Zalvitec.Vmware.Vim20.SelectionSpec[0];
            }

            public override VimEntityQuerySpecs[] GetNextLevelDependents()
            {
                return new VimEntityQuerySpecs[0];
            }
        }
    }
}
