/*
 * Contract for the intro page: enable or disable Next, show or clear an error on the name, load a
 * report's name and description, and read the entered name and description back trimmed.
 */
using Zalvitec.ixleVan.Client.ReportWizardModule.Common;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Startup.Interfaces
{
    /// <summary>
    /// Report Template Wizard Intro View
    /// </summary>
    public interface IReportIntroView
    {
        void InvalidSettings();
        void ValidSettings();
        void SetTemplateNameError(string errMessage);
        void ClearErrors();
        void SetData(Zalvitec.ixleVan.Facade.DTO.ReportDTO report);
        string GetReportName();
        string GetReportDescription();
    }
}
