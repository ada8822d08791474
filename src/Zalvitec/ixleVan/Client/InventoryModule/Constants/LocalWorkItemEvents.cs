namespace Zalvitec.ixleVan.Client.InventoryModule.Constants
{
    /// <summary>
    /// Event topic names. Publishers and subscribers connect only when their topic strings match
    /// exactly. Renaming a constant is harmless, but changing its text silently disconnects every
    /// handler using that topic.
    /// </summary>
    internal class LocalWorkItemEvents
    {
        #region Constants
        internal const string SaveConnectionEvent = "local://SaveConnection";
        internal const string VSSToolsConfigEvent = "local://VSSToolsConfig";
        internal const string EditConnectionEvent = "local://EditConnection";
        internal const string EditWizardConnectionEvent = "local://EditWizConnection";
        internal const string AddWizardConnectionEvent = "local://AddWizConnection";
        internal const string RemoveConnectionEvent = "local://RemoveConnection";
        internal const string ConnectionRemovedEvent = "local://ConnectionRemoved";
        internal const string SaveBackupGroupEvent = "local://SaveBackupGroup";
        internal const string EditBackupGroupEvent = "local://EditBackupGroup";
        internal const string RemoveBackupGroupEvent = "local://RemoveBackupGroup";
        internal const string RemoveBackupGroupJobsEvent = "local://RemoveBackupgroupJobs";

        #endregion
    }
}
