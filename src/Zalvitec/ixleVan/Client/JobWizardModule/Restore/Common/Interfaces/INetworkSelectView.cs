/*
 * Restore network page contract: ISelectView validity calls plus SetData, which takes a
 * BindingList of network edit rows.
 */
using System.ComponentModel;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Interfaces
{
    public interface INetworkSelectView : ISelectView
    {
        void SetData(BindingList<GridSavePointNetworkEdit> SavePoints);
    }
}
