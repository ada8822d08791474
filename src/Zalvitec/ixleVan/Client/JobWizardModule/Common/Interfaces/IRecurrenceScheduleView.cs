/*
 * Internal schedule page contract with validity calls, Cleanup, and SetOnDemand taking a boolean.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces
{
    internal interface IRecurrenceScheduleView
    {
        void InvalidSettings();

        void ValidSettings();

        void Cleanup();

        void SetOnDemand(bool value);
    }
}
