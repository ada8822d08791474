/*
 * Lower bounds for the same options as ConfigOptionsDefault; every default, such as LUN tasks at
 * 3, is at or above its minimum.
 */
namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants
{
	public enum ConfigOptionsMinimum
    {
        NUMBER_TASKS_IXLEVAN = 1, 
        NUMBER_TASKS_LUN = 1,
        NUBMER_TASKS_HOST = 1,
        NUMBER_TASKS_REPOSITORY = 1,
        NUMBER_TASKS_LOCAL = 1,
        NUMBER_TASKS_VA = 1,

        TASK_TIMEOUT = 1,
        SPACE_ON_HOST = 2,
    }
}
