/*
 * Retention policy page contract that extends IWizardPageView and adds parameterless
 * InvalidSettings and ValidSettings calls.
 */
#region using

using Zalvitec.ixleVan.Client.JobWizardModule.Common;

#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Interfaces
{
    public interface IRetentionPolicyView : IWizardPageView
    {
        void InvalidSettings();

        void ValidSettings();
    }
}
