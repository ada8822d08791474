/*
 * Failover task shell contract: write-only Title and Message, plus Save and Cancel.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces
{
    interface ITaskFailoverShellView
    {
        string Title { set; }
        string Message { set; }

        void Save();
        void Cancel();
    }
}
