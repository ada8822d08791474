using System;
using System.Data;
using System.Linq;
using System.Text;
using Autofac;
using Microsoft.Reporting.WinForms;
using Xunit;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.ixleVan.Reports.ReportGenerator;
using static ixleVan.Tests.Service.ServiceTests;

namespace ixleVan.Tests.Reports
{
    [Collection("ixleVan service on 8090")]
    public class ReportViewTests
    {
        /// <summary>
        /// A backup task report whose columns the wizard's column page chose (ColumnPicker_Presenter.SaveData) is
        /// saved in the service over Remoting and run there (GetOutputData), then laid out and exported to PDF as the report
        /// view (ReportViewerPage) does: the chosen columns only, under their display names, over the job's tasks.
        /// </summary>
        [Fact]
        public void ReportWithChosenColumns_RunAndExported_ShowsThoseColumnsOverTheJobsTasks()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            using (var data = builder.Build())
            {
                string job = Guid.NewGuid().ToString(), vm = "view-" + job.Substring(0, 8), task = Guid.NewGuid().ToString();
                WithService(service =>
                {
                    var reports = Provider<IReportProvider>();
                    // the report list (My Reports) asks for the report types first, which fills the service's type cache
                    WhenStarted(service, reports.GetReportTypeDescriptions);
                    var report = reports.GetReportType("Backup Task Report");
                    report.Name = "Chosen columns " + vm;
                    report.InputFilters.Add("j.JobId", new InputFilter { Condition = "=", Value = job });
                    string[] chosen = { "VmName", "DurationMinutes" };
                    foreach (var column in report.ReportQuery.QueryColumns)
                    {
                        column.IsUsed = chosen.Contains(column.DisplayName);
                        column.Order = Array.IndexOf(chosen, column.DisplayName);
                    }
                    reports.SaveReport(report);

                    ReportQueryTests.Execute(data, string.Format(@"insert into Job (JobId, JobStateId, JobStatusId, JobTypeId, StartTime, EndTime) values ('{0}', 2, 0, 0, now() - interval 1 hour, now());
                        insert into Repository (RepositoryId, RepositoryTypeId, DisplayName, IsDeleted) values ('{0}', 0, 'view-repo', 1);
                        insert into Task (TaskId, JobId, TaskStatusId, VmName, StartTime, EndTime) values ('{1}', '{0}', 0, '{2}', now() - interval 20 minute, now());
                        insert into BackupTask (TaskId, RepositoryId) values ('{1}', '{0}');", job, task, vm));
                    DataTable rows;
                    try
                    {
                        rows = reports.GetOutputData(report.Id);
                    }
                    finally
                    {
                        reports.RemoveReport(report.Id);
                        ReportQueryTests.Execute(data, string.Format("delete from BackupTask where TaskId = '{1}'; delete from Task where TaskId = '{1}'; delete from Job where JobId = '{0}'; delete from Repository where RepositoryId = '{0}';", job, task));
                    }

                    // ReportViewerPage.ShowReport / SaveReport(PDF)
                    var rdl = new RdlGenerator(report.Theme, rows, report.ReportColumnNames) { ExportFileType = ReportExportType.PDF };
                    var viewer = new LocalReport();
                    viewer.LoadReportDefinition(rdl.GenerateRdl());
                    viewer.DataSources.Add(new ReportDataSource("MyData", rows));
                    string mimeType, encoding, extension;
                    string[] streams;
                    Warning[] warnings;
                    string pdf = Encoding.ASCII.GetString(viewer.Render("PDF", null, out mimeType, out encoding, out extension, out streams, out warnings));

                    Assert.Equal(new[] { "VmName", "DurationMinutes" }, rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                    Assert.Contains("(Virtual Machine Name | Duration Minutes) Tj", pdf);
                    Assert.Contains("(" + vm + " | 20) Tj", pdf);
                });
            }
        }
    }
}
