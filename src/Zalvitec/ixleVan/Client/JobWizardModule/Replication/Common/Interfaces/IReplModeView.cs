/*
 * Replication mode page contract. It extends IValidatableView, so it also exposes ValidateView,
 * and it adds validity, name, description and error-message calls.
 */
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Interfaces
{
    public interface IReplModeView : IValidatableView
    {
        void InvalidSettings();
        void ValidSettings();
        void UpdateNameField(string name);
        void UpdateDescriptionField(string description);
        void DisplayErrorMessage(string errorText);
    }
}
