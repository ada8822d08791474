namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces
{
    /// <summary>
    /// The report's recurrence schedule page.
    /// </summary>
    interface IRecurrenceSchedule : IWizardPageView
    {
    }
}
