/*
 * Filter choices for tasks by outcome: failed, successful or still running.
 */
namespace Zalvitec.ixleVan.Client.Common
{
    public enum TaskFilters
    {
        Failed,
        Successful,
        Running
    }
}
