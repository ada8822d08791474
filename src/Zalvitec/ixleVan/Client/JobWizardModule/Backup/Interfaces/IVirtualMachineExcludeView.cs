/*
 * Public contract for the virtual machine exclusion page: it toggles columns by name, shows or
 * hides the refresh UI, and checks the hosts list.
 */
#region using
#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Interfaces
{
    public interface IVirtualMachineExcludeView
    {
        void HideColumn(string columnName);

        void ShowColumn(string columnName);

        void ShowRefreshUI();

        void HideRefreshUI();
        void CheckHostsList();
    }
}
