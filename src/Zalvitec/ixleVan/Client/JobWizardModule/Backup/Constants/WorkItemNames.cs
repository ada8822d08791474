/*
 * Names under which the express, advanced and common backup work items are registered.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Constants
{
    internal class WorkItemNames
    {
        public static readonly string EXPRESS_WORK_ITEMS = "backupExpressWorkItem";
        public static readonly string ADVANCED_WORK_ITEMS = "backupAdvancedWorkItem";
        public static readonly string BACKUP_COMMON_WORK_ITEMS = "backupWorkItem";
    }
}
