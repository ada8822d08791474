/*
 * Result of saving one partition's catalog; both outcomes keep PartitionIndex, while a failure
 * leaves CatalogID as Guid.Empty.
 */
namespace Zalvitec.CatalogManager.Consumable.Results
{
    public class SaveResult : Result
    {
        public SaveResult(int partitionIndex, System.Guid catalogID)
        {
            this.CatalogID = catalogID;
            this.PartitionIndex = partitionIndex;
        }

        public SaveResult(int partitionIndex, string errorMessage) :
            base(errorMessage)
        {
            this.PartitionIndex = partitionIndex;
        }
		
        public System.Guid CatalogID { get; private set; }
		
        public int PartitionIndex { get; private set; }
}
}
