/*
 * Key strings for settings data objects, one for each general, job management and backup/restore
 * area. Code that stores an object and code that reads it back match only on the same text.
 */
#region Using


#endregion

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants
{
    public class StateNames
    {
        public const string GENERAL_DATABASE_DTO = "GeneralDatabaseDTO";
        public const string GENERAL_EMAIL_DTO = "GeneralEmailDTO";
        public const string JOBMANAGEMENT_RESOURCES_DTO = "JobManagementResourcesDTO";
        public const string JOBMANAGEMENT_TIMEOUT_DTO = "JobManagementTimeoutDTO";
        public const string BACKUPRESTORE_GENERAL_DTO = "BackupRestoreGeneralDTO";
        public const string BACKUPRESTORE_LICENSE_DTO = "BackupRestoreLicenseDTO";
    }
}
