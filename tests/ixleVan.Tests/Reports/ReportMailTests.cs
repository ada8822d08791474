using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Xunit;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Scheduling;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Reports;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.ixleVan.Reports.Publishers;
using Zalvitec.ixleVan.Service.Services;

namespace ixleVan.Tests.Reports
{
    [Collection("reports cache")] // the report caches are shared: the restart here flushes them
    public class ReportMailTests
    {
        /// <summary>The SMTP server on this machine (build/test.sh starts Python's smtpd debugging server, which prints what it receives here).</summary>
        private const int SmtpPort = 2525;
        private const string SmtpLog = "/tmp/ixlevan-smtp.log";

        /// <summary>
        /// A scheduled report, kept across a restart of the service, whose time has come (the schedule cache hands it to
        /// ReportService.Refresh) is run and mailed, through the mail server set as Tools > Options > Email configuration sets it, to the addresses its
        /// publication names.
        /// </summary>
        [Fact]
        public void ScheduledReport_AtItsTime_IsMailedToThePublicationsAddresses()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            builder.RegisterModule(new ServicesModule());
            using (var container = builder.Build())
            {
                var options = container.Resolve<IConfigurationOptionsService>();
                options.GetConfigOptionsDTO(ConfigOptionsTypes.Email);
                options.SaveConfigOptions(new ConfigOptionsEmailDTO("127.0.0.1", SmtpPort, "ixlevan@example.com", false));
                options.SaveConfigOptionsToDB();

                var service = new ReportService(new ReportTemplateFactory(), options, container.Resolve<IReportTemplateXmlDataManager>());
                ReportDTO report = new ReportTemplateFactory().GetReportTemplateByType("Backup Task Report");
                string subject = "Nightly backups " + Guid.NewGuid();
                report.Name = subject;
                report.ReportQuery.InputFilters.Add("j.StartTime", new InputFilter { Condition = ">=", JoinBy = "and", Value = "TIMESTAMPADD(day, -7, NOW())" });
                report.Publishers.Add(new EmailPublisher { Subject = subject, Body = "The backup tasks.", NotificationList = new EmailList { "ops@example.com", "lead@example.com" } });
                report.Recurrence = new RecurrenceDTO { Type = ScheduleTypes.Calculated, Frequency = ScheduleFrequencyTypes.Daily, Interval = 1, StartTime = DateTime.Now.AddHours(1), RangeStartDate = DateTime.Today, RangeLimit = ScheduleRangeLimitTypes.NoLimit };
                service.SaveReport(report);
                // the ixleVan service restarts: its reports come back from the database
                service.Reset();
                service = new ReportService(new ReportTemplateFactory(), options, container.Resolve<IReportTemplateXmlDataManager>());
                service.Initialize();

                var recurrence = new ScheduleFactory().CreateRecurrenceCollection((RecurrenceDTO)report.Recurrence).First();
                service.Refresh(report.Id.ToString(), recurrence, CacheItemRemovedReason.Expired);
                service.RemoveReport(report.Id);

                string mail = string.Empty;
                for (int i = 0; i < 50 && !mail.Contains(subject); i++, Thread.Sleep(100))
                    mail = File.Exists(SmtpLog) ? File.ReadAllText(SmtpLog) : string.Empty;
                int at = mail.IndexOf("Subject: " + subject, StringComparison.Ordinal);
                Assert.True(at > 0, "the report's mail did not arrive");
                mail = mail.Substring(mail.LastIndexOf("MESSAGE FOLLOWS", at, StringComparison.Ordinal), at - mail.LastIndexOf("MESSAGE FOLLOWS", at, StringComparison.Ordinal));
                Assert.Contains("To: ops@example.com", mail);
                Assert.Contains("Cc: lead@example.com", mail);
                Assert.Contains("From: ixlevan@example.com", mail);
            }
        }

        /// <summary>A publication given two files to attach mails them both.</summary>
        [Fact]
        public void Publish_WithTwoAttachments_MailsBoth()
        {
            string first = Path.GetTempFileName(), second = Path.GetTempFileName();
            var publisher = new EmailPublisher { Subject = "Two files " + Guid.NewGuid(), NotificationList = new EmailList { "ops@example.com" } };
            publisher.Attachments = new List<string> { first, second };
            Assert.Equal(ReportResponse.Success, publisher.Publish(new ConfigOptionsEmailDTO("127.0.0.1", SmtpPort, "ixlevan@example.com", false)));

            string mail = string.Empty;
            for (int i = 0; i < 50 && !mail.Contains(Path.GetFileName(second)); i++, Thread.Sleep(100))
                mail = File.ReadAllText(SmtpLog);
            Assert.Contains(Path.GetFileName(first), mail);
            Assert.Contains(Path.GetFileName(second), mail);
        }
    }
}
