namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces
{
    /// <summary>
    /// The address book dialog of the publication page: picks the report's mail recipients.
    /// </summary>
    interface IEmailPicker
    {
    }
}
