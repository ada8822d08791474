/*
 * Contract for a view that holds open reports as tabs, with printing, page setup, export, closing,
 * and access to the active tab and its report id.
 */
using System;
using Infragistics.Win.UltraWinTabControl;
using Zalvitec.ixleVan.Client.ReportViewModule.Constants;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using ReportExportType = Zalvitec.ixleVan.Facade.ReportInterfaces.ReportExportType;

namespace Zalvitec.ixleVan.Client.ReportViewModule.Interfaces
{
    public interface IReportViewerView
    {
        void ShowReport(ReportDTO report);
        void SelectReport(ReportDTO report);
        void RemoveReport(ReportDTO report);
        void PrintReport();
        void PrintLayout();
        void PageSetup();
        void SaveReport(ReportExportType reportType);
        void CloseReport();
        Guid GetActiveReportId();
        UltraTab GetActiveReport();
    }
    
}
