namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// The outcome of a job task's validation before it runs: whether it may run, and why not.
    /// </summary>
    public class TaskValidationResult
    {
        public TaskValidationResult(bool result, string message)
        {
            Result = result;
            Message = message;
        }

        public bool Result { get; private set; }

        public string Message { get; private set; }
    }
}
