using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.JobModule.Interfaces
{
    /// <summary>
    /// The transport failover settings page, as its presenter (FailoverSettingsPresenter) uses it.
    /// </summary>
    public interface IFailoverSettingsView
    {
        bool IsFromWizard { get; }
        Grid DataGrid { get; }
    }
}
