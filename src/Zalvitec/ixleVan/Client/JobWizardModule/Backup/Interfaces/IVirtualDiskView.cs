/*
 * Internal contract for the virtual disk page: initialization, valid or invalid state, showing or
 * hiding columns by name, a refresh indicator, a physical-versus-virtual layout switch, a summary
 * and hiding disks.
 */
#region using

#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Interfaces
{
    internal interface IVirtualDiskView
    {
        void Initialize();

        void InvalidSettings();

        void ValidSettings();

        void HideColumn(string columnName);

        void ShowColumn(string columnName);

        void ShowRefreshUI();

        void HideRefreshUI();
        void setVmDiskView(bool isPhysical);
        void ShowSummary();
        void HideDisks();
    }
}
