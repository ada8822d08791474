/*
 * Deletion result: the no-argument constructor means success, and the string constructor means
 * failure.
 */
namespace Zalvitec.CatalogManager.Consumable.Results
{
    public class DeleteResult : Result
    {
        public DeleteResult()
        {
        }

        public DeleteResult(string errorMessage) :
            base (errorMessage)
        {
        }
   }
}
