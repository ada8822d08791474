/*
 * Base for all operation results: Success is derived and is true exactly when ErrorMessage is null
 * or empty, so an empty message counts as success.
 */
namespace Zalvitec.CatalogManager.Consumable.Results
{
    public abstract class Result
    {
        public Result()
        {
        }
        protected Result(string errorMessage)
        {
            this.ErrorMessage = errorMessage;
        }

        public bool Success 
        {
            get
            {
                return string.IsNullOrEmpty(this.ErrorMessage);
            }
        }

        public string ErrorMessage { get; private set; }
    }
}
