using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autofac;
using Xunit;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Reports;
using Zalvitec.ixleVan.Reports.Implementations;

namespace ixleVan.Tests.Reports
{
    [Collection("reports cache")]
    public class ReportQueryTests
    {
        /// <summary>
        /// A backup task report run as the service runs one (ReportService.SaveReport, then GetOutputData), with the
        /// filters the e-mail notification (job id) and the report wizard (status, duration, "over the last", repository) add,
        /// as a saved report reads them back (lists of strings), over a backup job inserted into the main database.
        /// </summary>
        [Fact]
        public void BackupTaskReport_WithFilters_GivesTheJobsLongTask()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            using (var container = builder.Build())
            {
                string job = Guid.NewGuid().ToString(), vm = "web-" + job.Substring(0, 8), t1 = Guid.NewGuid().ToString(), t2 = Guid.NewGuid().ToString(), repo = Guid.NewGuid().ToString();
                Execute(container, string.Format(@"insert into Job (JobId, JobStateId, JobStatusId, JobTypeId, StartTime, EndTime) values ('{0}', 2, 0, 0, now() - interval 2 hour, now());
                        insert into Repository (RepositoryId, RepositoryTypeId, DisplayName, IsDeleted) values ('{1}', 0, 'reports-repo', 1);
                        insert into Task (TaskId, JobId, TaskStatusId, VmName, StartTime, EndTime) values ('{2}', '{0}', 0, '{3}', now() - interval 50 minute, now() - interval 5 minute), ('{4}', '{0}', 0, 'short', now() - interval 5 minute, now());
                        insert into BackupTask (TaskId, RepositoryId) values ('{2}', '{1}'), ('{4}', '{1}');", job, repo, t1, vm, t2));

                var service = new ReportService(new ReportTemplateFactory(), null, container.Resolve<IReportTemplateXmlDataManager>());
                var report = new ReportTemplateFactory().GetReportTemplateByType("Backup Task Report");
                report.InputFilters.Add("JobStatusId", new InputFilter { Condition = "in", JoinBy = "and", Value = new List<string> { "0" } });
                report.InputFilters.Add("IFNULL(t.StartTime, 0)=0 or TIMESTAMPDIFF(minute, t.StartTime, t.EndTime)", new InputFilter { Condition = ">=", JoinBy = "and", Value = new List<string> { "30" } });
                report.InputFilters.Add("j.StartTime", new InputFilter { Condition = ">=", JoinBy = "and", Value = new List<string> { "TIMESTAMPADD(day, -7, NOW())" } });
                report.InputFilters.Add("r.RepositoryID", new InputFilter { Condition = "=", JoinBy = "and", Value = new List<string> { repo } });
                report.InputFilters.Add("j.JobId", new InputFilter { Condition = "=", Value = job });
                service.SaveReport(report);

                DataTable rows = service.GetOutputData(report.Id);
                service.RemoveReport(report.Id);
                // the client's job views read every job: leave none of these partial rows behind
                Execute(container, string.Format("delete from BackupTask where TaskId in ('{1}', '{2}'); delete from Task where JobId = '{0}'; delete from Job where JobId = '{0}'; delete from Repository where RepositoryId = '{3}';", job, t1, t2, repo));

                Assert.Equal(1, rows.Rows.Count);
                Assert.Equal(vm, rows.Rows[0]["VmName"]);
                Assert.Equal("reports-repo", rows.Rows[0]["DisplayName"]);
                Assert.Equal(45L, Convert.ToInt64(rows.Rows[0]["DurationMinutes"]));
            }
        }

        /// <summary>
        /// A backup task report filtered on the machines the wizard's VM picker chose (t.VmName in ...) gives those
        /// machines' tasks, whatever their names hold.
        /// </summary>
        [Fact]
        public void BackupTaskReport_FilteredOnChosenVms_GivesTheirTasks()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            using (var container = builder.Build())
            {
                string job = Guid.NewGuid().ToString(), t1 = Guid.NewGuid().ToString(), t2 = Guid.NewGuid().ToString(), t3 = Guid.NewGuid().ToString();
                var vms = new List<string> { "TIMESTAMPADD-" + job.Substring(0, 8), @"lab\web-" + job.Substring(0, 8) };
                Execute(container, string.Format(@"insert into Job (JobId, JobStateId, JobStatusId, JobTypeId, StartTime, EndTime) values ('{0}', 2, 0, 0, now() - interval 1 hour, now());
                        insert into Repository (RepositoryId, RepositoryTypeId, DisplayName, IsDeleted) values ('{0}', 0, 'vms-repo', 1);
                        insert into Task (TaskId, JobId, TaskStatusId, VmName, StartTime, EndTime) values ('{1}', '{0}', 0, '{3}', now() - interval 20 minute, now()), ('{2}', '{0}', 0, 'other', now() - interval 20 minute, now()), ('{4}', '{0}', 0, '{5}', now() - interval 20 minute, now());
                        insert into BackupTask (TaskId, RepositoryId) values ('{1}', '{0}'), ('{2}', '{0}'), ('{4}', '{0}');", job, t1, t2, vms[0], t3, vms[1].Replace(@"\", @"\\")));

                var service = new ReportService(new ReportTemplateFactory(), null, container.Resolve<IReportTemplateXmlDataManager>());
                var report = new ReportTemplateFactory().GetReportTemplateByType("Backup Task Report");
                report.InputFilters.Add("t.VmName", new InputFilter { Condition = "in", JoinBy = "and", Value = vms });
                report.InputFilters.Add("j.JobId", new InputFilter { Condition = "=", Value = job });
                service.SaveReport(report);

                DataTable rows = service.GetOutputData(report.Id);
                service.RemoveReport(report.Id);
                Execute(container, string.Format("delete from BackupTask where TaskId in ('{1}', '{2}', '{3}'); delete from Task where JobId = '{0}'; delete from Job where JobId = '{0}'; delete from Repository where RepositoryId = '{0}';", job, t1, t2, t3));

                Assert.Equal(vms, rows.Rows.Cast<DataRow>().Select(row => (string)row["VmName"]).OrderBy(name => name, StringComparer.Ordinal));
            }
        }

        /// <summary>
        /// A report whose query takes its filter values in place ({0}, between the query's quotes) and chooses no
        /// columns gives the rows of the value it is given, an apostrophe in it or not.
        /// </summary>
        [Fact]
        public void ReportWithAValueInItsQuery_GivesThatValuesRows()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            using (var container = builder.Build())
            {
                string job = Guid.NewGuid().ToString(), task = Guid.NewGuid().ToString(), vm = "O'Brien-" + job.Substring(0, 8);
                Execute(container, string.Format(@"insert into Job (JobId, JobStateId, JobStatusId, JobTypeId, StartTime, EndTime) values ('{0}', 2, 0, 0, now() - interval 1 hour, now());
                        insert into Repository (RepositoryId, RepositoryTypeId, DisplayName, IsDeleted) values ('{0}', 0, 'value-repo', 1);
                        insert into Task (TaskId, JobId, TaskStatusId, VmName, StartTime, EndTime) values ('{1}', '{0}', 0, '{2}', now() - interval 20 minute, now());
                        insert into BackupTask (TaskId, RepositoryId) values ('{1}', '{0}');", job, task, vm.Replace("'", "''")));

                var service = new ReportService(new ReportTemplateFactory(), null, container.Resolve<IReportTemplateXmlDataManager>());
                var report = new ReportTemplateFactory().GetReportTemplateByType("Backup Task Report");
                report.Query = report.Query + " and t.VmName = '{0}'";
                report.ReportQuery.QueryColumns.ForEach(column => column.IsUsed = false);
                report.InputFilters.Add("t.VmName", new InputFilter { Condition = "=", Value = vm });
                service.SaveReport(report);

                DataTable rows = service.GetOutputData(report.Id);
                service.RemoveReport(report.Id);
                Execute(container, string.Format("delete from BackupTask where TaskId = '{1}'; delete from Task where JobId = '{0}'; delete from Job where JobId = '{0}'; delete from Repository where RepositoryId = '{0}';", job, task));

                Assert.Equal(new[] { vm }, rows.Rows.Cast<DataRow>().Select(row => (string)row["VmName"]));
            }
        }

        /// <summary>A report saved with no filters (the wizard's filter pages left as they are) comes back from the database, with its theme, when the service starts again.</summary>
        [Fact]
        public void ReportWithoutFilters_AfterARestart_IsReadBack()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            using (var container = builder.Build())
            {
                var service = new ReportService(new ReportTemplateFactory(), null, container.Resolve<IReportTemplateXmlDataManager>());
                var report = new ReportTemplateFactory().GetReportTemplateByType("Backup Task Report");
                report.Theme.ItemsPerPage = 40;
                service.SaveReport(report);
                service.Reset();
                service = new ReportService(new ReportTemplateFactory(), null, container.Resolve<IReportTemplateXmlDataManager>());
                service.Initialize();
                var read = service.GetReport(report.Id);
                service.RemoveReport(report.Id);

                Assert.NotNull(read);
                Assert.Equal(report.Theme.TitleBarColor.ToArgb(), read.Theme.TitleBarColor.ToArgb());
                Assert.Equal(new object[] { 40, report.Theme.ColumnWidth, report.Theme.HeaderHeight, report.Theme.FooterHeight },
                             new object[] { read.Theme.ItemsPerPage, read.Theme.ColumnWidth, read.Theme.HeaderHeight, read.Theme.FooterHeight });
            }
        }

        internal static void Execute(IContainer container, string sql)
        {
            using (var connection = container.Resolve<Zalvitec.DataAccess.SqlDatabase>().CreateConnection())
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }
}
