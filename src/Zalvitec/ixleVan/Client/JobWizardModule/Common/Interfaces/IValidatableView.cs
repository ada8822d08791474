/*
 * Smallest view contract, with one parameterless ValidateView call.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces
{
    public interface IValidatableView
    {
        void ValidateView();
    }
}
