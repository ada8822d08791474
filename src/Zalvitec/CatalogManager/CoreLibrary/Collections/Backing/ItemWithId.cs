namespace Zalvitec.CatalogManager.CoreLibrary.Collections.Backing
{
    public class ItemWithId<IdType, ItemType>
    {
        public ItemWithId(IdType id, ItemType item)
        {
            Id = id;
            Item = item;
        }

        public IdType Id { get; private set; }

        public ItemType Item { get; private set; }
    }
}
