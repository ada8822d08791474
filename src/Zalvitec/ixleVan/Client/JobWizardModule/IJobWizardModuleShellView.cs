#region using
#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule
{
    /// <summary>
    ///   This view represents the UI (or lack thereof) for each of our modules.  This
    ///   encapsulation allows us to expand the concept of MVP (Model View Presenter)
    ///   into MVRP (Model View Router Presenter).
    /// </summary>
    internal interface IJobWizardModuleShellView
    {
        /// <summary>
        /// All members are write-only setters; text and visibility are pushed in and never read
        /// back.
        /// </summary>
        string WizardTitle { set; }
        string WizardMessage { set; }
        bool ShowWizardMessage { set; }
    }
}
