/*
 * Pairs a grid column key with the error message shown for that column.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items
{
    public class ValidationError
    {
        public ValidationError(string key, string message)
        {
            ColumnKey = key;
            ErrorMessage = message;
        }

        public string ColumnKey { get; set; }

        public string ErrorMessage { get; set; }
    }
}
