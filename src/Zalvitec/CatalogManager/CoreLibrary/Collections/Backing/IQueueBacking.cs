/*
 * Storage contract behind a queue: enumerable id-paired items, added whole and removed by id.
 */
using System.Collections.Generic;

namespace Zalvitec.CatalogManager.CoreLibrary.Collections.Backing
{
    public interface IQueueBacking<IdType, ItemType>
        : IEnumerable<ItemWithId<IdType, ItemType>>
    {
        void AddItem(ItemWithId<IdType, ItemType> item);

        void RemoveItem(IdType id);
    }
}
