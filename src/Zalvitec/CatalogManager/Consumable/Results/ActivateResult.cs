/*
 * Activation result: the no-argument constructor means success, and the string constructor means
 * failure.
 */
namespace Zalvitec.CatalogManager.Consumable.Results
{
    public class ActivateResult : Result
    {
        public ActivateResult()
        {
        }

        public ActivateResult(string errorMessage) :
            base (errorMessage)
        {
        }
   }
}
