/*
 * Builds an API Snapshot from a SnapshotDTO, including its whole tree of child snapshots. Each
 * child DTO goes back through DescriptorMapper as a Snapshot with the same thin flag. Only the
 * DTO-to-descriptor direction exists.
 */
using System;
using ixleVan.API.Types.Inventory;
using Zalvitec.ixleVan.Facade.DTO;
using  Zalvitec.Common.DTO;

namespace ixleVan.API.Services.Mapping
{
    public class SnapshotDTOMapper : DescriptorDTOMapper
    {
        public override T FromDTO<T>(DTOBase dto, bool thin)
        {

            Snapshot snapshot = GetReturnObject<Snapshot>();
            SnapshotDTO snapShotDTO = dto as SnapshotDTO;

            if(snapshot == null || snapShotDTO == null)
            {
                    throw new ArgumentException("Can only return Snapshot from SnapshotDTO.");
            }

            // The children are cleared before refilling, so the result holds exactly one entry per
            // DTO child, in the DTO's order.
            snapshot.Children.Clear();

            foreach(var child in snapShotDTO.Children)
            {
                snapshot.Children.Add( DescriptorMapper.FromDTO<Snapshot>(child, thin));
            }

            snapshot.Description = snapShotDTO.Description;
            snapshot.Quiesced = snapShotDTO.Quiesced;
            snapshot.VirtualMachineVirtualizationObjectRefID = snapShotDTO.VirtualMachineVirtualizationObjectRefID;
            snapshot.Tag = snapShotDTO.Tag;
            snapshot.VirtualizationObjectRefID = snapShotDTO.VirtualizationObjectRefID;
            snapshot.ZalvitecID = snapShotDTO.ZalvitecID;
            snapshot.Name = snapShotDTO.Name;
            return snapshot as T;

        }
    }
}
