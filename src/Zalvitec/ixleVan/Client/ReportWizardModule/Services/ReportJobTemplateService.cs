/*
 * Declares an empty report job template service class with no members.
 */
namespace Zalvitec.ixleVan.Client.ReportWizardModule.Services
{
    class ReportJobTemplateService
    {
    }
}
