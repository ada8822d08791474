namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces
{
    /// <summary>
    /// The interface used to represent a single view in a list of views
    /// on the Wizard View. Used by: Backup, Replication, Restore, Failover.
    /// </summary>
    public interface IListingItem
    {
        /// <summary>
        /// The name displayed to the customer on the Wizard View.
        /// </summary>
        string FriendlyName { get; }

        /// <summary>
        /// The descriptive puffer text used on the Wizard View to assist the
        /// customer in the selection of a job.
        /// </summary>
        string Description { get; }
    }
}
