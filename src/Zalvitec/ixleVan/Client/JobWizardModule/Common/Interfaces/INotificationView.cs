/*
 * Notification page contract that extends IWizardPageView with parameterless InvalidSettings and
 * ValidSettings calls.
 */
#region using
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces
{
    internal interface INotificationView : IWizardPageView
    {
        void InvalidSettings();

        void ValidSettings();
    }
}
