namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants
{
	/// <summary>
	/// SPACE_ON_HOST has no maximum here; int.MaxValue leaves a count effectively unbounded.
	/// </summary>
	public enum ConfigOptionsMaximum
    {
        NUMBER_TASKS_IXLEVAN = int.MaxValue, 
        NUMBER_TASKS_LUN = 5,
        NUBMER_TASKS_HOST = 4,
        NUMBER_TASKS_REPOSITORY = int.MaxValue,
        NUMBER_TASKS_LOCAL = 20, // Max the user can select in UI
        NUMBER_TASKS_VA = 8, // Max the user can select in UI

        TASK_TIMEOUT = 999,
    }

}
