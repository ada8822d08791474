/*
 * Converts vSphere API objects from several SDK generations (Vim20, Vim25, Vim40, Vim50) into
 * facade DTOs. The TranslateSnapshotTree overloads walk a snapshot tree recursively and link each
 * new node into its parent's Children as they go, so the caller keeps only the returned root. The
 * TranslateDynamicData overloads read a dynamic property's value as an array and test each element
 * against a fixed list of managed types. TranslateFirewallRules copies a host firewall ruleset
 * into a DTO field by field.
 */
using Zalvitec.ixleVan.Facade.DTO;
using VirtualDisk = Zalvitec.Vmware.Vim20.VirtualDisk;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    public partial class ObjectContentTranslator
    {
        /// <summary>
        /// Builds the DTO for one Vim20 snapshot node, adds it under dto when one is given, then
        /// recurses into each child with the new node as parent. For a tree A with children B and
        /// C, and D under B, the call (A, null) creates A, then B in A.Children, then D in
        /// B.Children, then C in A.Children, and returns A.
        /// </summary>
        private static SnapshotDTO TranslateSnapshotTree(Zalvitec.Vmware.Vim20.VirtualMachineSnapshotTree snapshotTree, SnapshotDTO dto)
        {
            // State keeps the enum member's name as a string, and the snapshot and VM references
            // keep only their Value, the managed object id.
            SnapshotDTO snap = new SnapshotDTO
            {
                Name = snapshotTree.name,
                Description = snapshotTree.description,
                Quiesced = snapshotTree.quiesced,
                VirtualizationObjectRefID = snapshotTree.snapshot.Value,
                VirtualMachineVirtualizationObjectRefID = snapshotTree.vm.Value,
                State = snapshotTree.state.ToString(),
                CreateTime = snapshotTree.createTime,
            };
            // A null parent marks the top of the tree, so that node is returned but added nowhere.
            if (dto != null)
            {
                dto.Children.Add(snap);
            }

            if (snapshotTree.childSnapshotList != null)
            {
                foreach (Zalvitec.Vmware.Vim20.VirtualMachineSnapshotTree t in snapshotTree.childSnapshotList)
                {
                    // The returned child is ignored because the recursive call has already added
                    // it to snap.Children.
                    TranslateSnapshotTree(t, snap);
                }
            }
            return snap;
        }
        /// <summary>
        /// Same walk as the Vim20 overload for the Vim25 types; each overload builds its own DTO,
        /// so a field mapped in one is not picked up by the others.
        /// </summary>
        private static SnapshotDTO TranslateSnapshotTree(Zalvitec.Vmware.Vim25.VirtualMachineSnapshotTree snapshotTree, SnapshotDTO dto)
        {
            SnapshotDTO snap = new SnapshotDTO
            {
                Name = snapshotTree.name,
                Description = snapshotTree.description,
                Quiesced = snapshotTree.quiesced,
                VirtualizationObjectRefID = snapshotTree.snapshot.Value,
                VirtualMachineVirtualizationObjectRefID = snapshotTree.vm.Value,
                State = snapshotTree.state.ToString(),
                CreateTime = snapshotTree.createTime,
            };
            if (dto != null)
            {
                dto.Children.Add(snap);
            }

            if (snapshotTree.childSnapshotList != null)
            {
                foreach (Zalvitec.Vmware.Vim25.VirtualMachineSnapshotTree t in snapshotTree.childSnapshotList)
                {
                    TranslateSnapshotTree(t, snap);
                }
            }
            return snap;
        }
        /// <summary>
        /// Vim40 variant that builds Snapshot40DTO nodes; since they are added to SnapshotDTO
        /// parents and passed back in as one, Snapshot40DTO is assignable to SnapshotDTO, while the
        /// return type lets a root caller keep the specific type.
        /// </summary>
        private static Snapshot40DTO TranslateSnapshotTree(Zalvitec.Vmware.Vim40.VirtualMachineSnapshotTree snapshotTree, SnapshotDTO dto)
        {
            Snapshot40DTO snap = new Snapshot40DTO
            {
                Name = snapshotTree.name,
                Description = snapshotTree.description,
                Quiesced = snapshotTree.quiesced,
                VirtualizationObjectRefID = snapshotTree.snapshot.Value,
                VirtualMachineVirtualizationObjectRefID = snapshotTree.vm.Value,
                State = snapshotTree.state.ToString(),
                CreateTime = snapshotTree.createTime,
            };
            if (dto != null)
            {
                dto.Children.Add(snap);
            }

            if (snapshotTree.childSnapshotList != null)
            {
                foreach (Zalvitec.Vmware.Vim40.VirtualMachineSnapshotTree t in snapshotTree.childSnapshotList)
                {
                    TranslateSnapshotTree(t, snap);
                }
            }
            return snap;
        }
        /// <summary>
        /// Vim50 variant producing Snapshot50DTO nodes; recursion stays in this overload because
        /// the child list is typed to the Vim50 tree.
        /// </summary>
        private static Snapshot50DTO TranslateSnapshotTree(Zalvitec.Vmware.Vim50.VirtualMachineSnapshotTree snapshotTree, SnapshotDTO dto)
        {
            Snapshot50DTO snap = new Snapshot50DTO
            {
                Name = snapshotTree.name,
                Description = snapshotTree.description,
                Quiesced = snapshotTree.quiesced,
                VirtualizationObjectRefID = snapshotTree.snapshot.Value,
                VirtualMachineVirtualizationObjectRefID = snapshotTree.vm.Value,
                State = snapshotTree.state.ToString(),
                CreateTime = snapshotTree.createTime,
            };
            if (dto != null)
            {
                dto.Children.Add(snap);
            }

            if (snapshotTree.childSnapshotList != null)
            {
                foreach (Zalvitec.Vmware.Vim50.VirtualMachineSnapshotTree t in snapshotTree.childSnapshotList)
                {
                    TranslateSnapshotTree(t, snap);
                }
            }
            return snap;
        }
        /// <summary>
        /// VirtualDisk here is the Vim20 type named by the alias in the usings.
        /// </summary>
        private static void TranslateDynamicData(Zalvitec.Vmware.Vim20.DynamicProperty dynamicProperty)
        {
            // The as cast gives null for anything that is not a Vim20 DynamicData array, including
            // a null val, and the method then returns at once.
            Zalvitec.Vmware.Vim20.DynamicData[] dynamicDataArr = dynamicProperty.val as Zalvitec.Vmware.Vim20.DynamicData[];

            if (dynamicDataArr == null)
            {
                return;
            }
            // The type tests run in order, so each element matches only the first type it is an
            // instance of.
            foreach (Zalvitec.Vmware.Vim20.DynamicData dataObject in dynamicDataArr)
            {
                if (dataObject is VirtualDisk)
                {
                }
                else if (dataObject is Zalvitec.Vmware.Vim20.VirtualMachineFileLayoutDiskLayout)
                {
                }
                else if (dataObject is Zalvitec.Vmware.Vim20.VirtualMachineFileLayoutSnapshotLayout)
                {
                }
                else if (dataObject is Zalvitec.Vmware.Vim20.VirtualMachineSnapshotTree)
                {
                }
                else if (dataObject is Zalvitec.Vmware.Vim20.VirtualEthernetCard)
                {
                }
            }
        }
        /// <summary>
        /// Vim40 counterpart, spelling out the Vim40 types in full instead of using the alias.
        /// </summary>
        private static void TranslateDynamicData(Zalvitec.Vmware.Vim40.DynamicProperty dynamicProperty)
        {
            Zalvitec.Vmware.Vim40.DynamicData[] dynamicDataArr = dynamicProperty.val as Zalvitec.Vmware.Vim40.DynamicData[];

            if (dynamicDataArr == null)
            {
                return;
            }
            foreach (Zalvitec.Vmware.Vim40.DynamicData dataObject in dynamicDataArr)
            {
                if (dataObject is Zalvitec.Vmware.Vim40.VirtualDisk)
                {
                }
                else if (dataObject is Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutDiskLayout)
                {
                }
                else if (dataObject is Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutSnapshotLayout)
                {
                }
                else if (dataObject is Zalvitec.Vmware.Vim40.VirtualMachineSnapshotTree)
                {
                }
                else if (dataObject is Zalvitec.Vmware.Vim40.VirtualEthernetCard)
                {
                }
            }
        }
        private static void TranslateDynamicData(Zalvitec.Vmware.Vim50.DynamicProperty dynamicProperty)
        {
            Zalvitec.Vmware.Vim50.DynamicData[] dynamicDataArr = dynamicProperty.val as Zalvitec.Vmware.Vim50.DynamicData[];

            if (dynamicDataArr == null)
            {
                return;
            }
            foreach (Zalvitec.Vmware.Vim50.DynamicData dataObject in dynamicDataArr)
            {
                if (dataObject is Zalvitec.Vmware.Vim50.VirtualDisk)
                {
                }
                else if (dataObject is Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutDiskLayout)
                {
                }
                else if (dataObject is Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutSnapshotLayout)
                {
                }
                else if (dataObject is Zalvitec.Vmware.Vim50.VirtualMachineSnapshotTree)
                {
                }
                else if (dataObject is Zalvitec.Vmware.Vim50.VirtualEthernetCard)
                {
                }
            }
        }

        /// <summary>
        /// Copies the enabled flag, key, label, required flag and service of a Vim20 ruleset onto a
        /// new DTO without conversion.
        /// </summary>
        private static HostFirewallRulesetDTO TranslateFirewallRules(Zalvitec.Vmware.Vim20.HostFirewallRuleset r)
        {
            return new HostFirewallRulesetDTO
                       {
                           Enabled = r.enabled,
                           Key = r.key,
                           Label = r.label,
                           Required = r.required,
                           Service = r.service
                       };
        }
    }
}
