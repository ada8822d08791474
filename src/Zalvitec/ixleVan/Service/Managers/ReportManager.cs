/*
 * Gives the service layer report operations by passing each call unchanged to the report service
 * handed to the base Manager class, which exposes it as Service. Results and exceptions come
 * straight from that service.
 */
using System.Collections.Generic;
using System.Data;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Service.Managers.Interfaces;

namespace Zalvitec.ixleVan.Service.Managers
{
	class ReportManager : Manager<IReportService, IReportProvider>, IReportManager
	{
		/// <summary>
		/// The report service is held by the base class; this class keeps no state of its own.
		/// </summary>
		public ReportManager(IReportService reportService)
			: base(reportService)
		{

		}

		public ReportDTO GetReportType(string reportType)
		{
			return Service.GetReportType(reportType);
		}

		public List<IItemDescription> GetReportTypeDescriptions()
		{
			return Service.GetReportTypeDescriptions();
		}

		public ReportDTO GetReport(System.Guid id)
		{
			return Service.GetReport(id);
		}

		public List<ReportDTO> GetReports()
		{
			return Service.GetReports();
		}

		public ReportResponse RemoveReport(System.Guid id)
		{
			return Service.RemoveReport(id);
		}

		public IdReportResponse SaveReport(ReportDTO report)
		{
			return Service.SaveReport(report);
		}

		public List<string> GetExistingReportNames()
		{
			return Service.GetExistingReportNames();
		}

		/// <summary>
		/// The returned DataTable is whatever the service produces for that report id.
		/// </summary>
		public DataTable GetOutputData(System.Guid reportId)
		{
			return Service.GetOutputData(reportId);
		}

	}
}
