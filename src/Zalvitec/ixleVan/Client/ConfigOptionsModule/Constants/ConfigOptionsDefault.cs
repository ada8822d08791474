/*
 * Default values for the task-count, timeout and host-space options; each one lies within the
 * bounds in ConfigOptionsMinimum and ConfigOptionsMaximum.
 */
namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants
{
	public enum ConfigOptionsDefault
    {
        NUMBER_TASKS_IXLEVAN = 100,
        NUMBER_TASKS_LUN = 3,
        NUBMER_TASKS_HOST = 2,
        NUMBER_TASKS_REPOSITORY = 10,
        NUMBER_TASKS_LOCAL = 3,
        NUMBER_TASKS_VA = 2,

        TASK_TIMEOUT = 8,
        SPACE_ON_HOST = 6,
    }
}
