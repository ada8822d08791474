/*
 * States of a job view: unloaded, no job, or a job selected but not running.
 */
namespace Zalvitec.ixleVan.Client.Common
{
    public enum JobViewStates
    {
        Unloaded,
        EmptyNoJobExists,
        JobSelectedNotRunning
    }
}
