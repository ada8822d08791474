/*
 * Pairs a set of catalog cabinet IDs with the partition index that CapturingCatalogManager uses to
 * match it to a captured partition.
 */
using System;

namespace Zalvitec.CatalogManager.Consumable
{
    public class CatalogDescriptor
    {
        public Guid[] CatalogCabinetIds { get; private set; }
        public int PartitionIndex { get; private set; }

        public CatalogDescriptor()
        {
        }

        public CatalogDescriptor(Guid[] catalogCabinetIds, int partitionIndex) 
            : this()
        {
            this.CatalogCabinetIds = catalogCabinetIds;
            this.PartitionIndex = partitionIndex;
        }
    }
}
