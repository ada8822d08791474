using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Autofac;
using Xunit;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Service.Services;
using ixleVan.Tests.Jobs;
using static ixleVan.Tests.Service.ServiceTests;

namespace ixleVan.Tests.Reports
{
    [Collection("ixleVan service on 8090")]
    public class JobMailTests
    {
        /// <summary>
        /// A backup job run now in the service ends (with errors: its inventory node is not found) and its notification
        /// e-mail, the job's report, goes out through the mail server set in the options to the addresses its notification list names.
        /// </summary>
        [Fact]
        public void BackupJob_WhenItEnds_MailsItsNotificationList()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            builder.RegisterModule(new ServicesModule());
            using (var data = builder.Build())
            {
                var options = data.Resolve<IConfigurationOptionsService>();
                options.GetConfigOptionsDTO(ConfigOptionsTypes.Email);
                options.SaveConfigOptions(new ConfigOptionsEmailDTO("127.0.0.1", 2525, "ixlevan@example.com", false));
                options.SaveConfigOptionsToDB();
            }
            string name = "mailed " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var template = JobTests.NewBackupTemplate(name, new List<string> { "ops@example.com" });
            WithService(service =>
            {
                var jobs = Provider<IJobProvider>();
                WhenStarted(service, jobs.GetJobTemplateListings);
                template.MarkChanged();
                jobs.SaveJobTemplate(template);
                jobs.RunJobTemplateNow(template.ID);

                // the debugging server prints each mail's lines as b'...'; the body (the job's report) is base64
                string mail = null;
                for (int i = 0; i < 60 && mail == null; i++, Thread.Sleep(500))
                    foreach (string message in (File.Exists("/tmp/ixlevan-smtp.log") ? File.ReadAllText("/tmp/ixlevan-smtp.log") : string.Empty).Split(new[] { "MESSAGE FOLLOWS" }, StringSplitOptions.None))
                    {
                        string[] lines = message.Split('\n').Select(l => l.Trim().TrimStart('b').Trim('\'')).ToArray();
                        int body = Array.IndexOf(lines, string.Empty, 1);
                        string text = body < 0 ? string.Empty : string.Concat(lines.Skip(body + 1).TakeWhile(l => !l.StartsWith("-")));
                        try { text = Encoding.UTF8.GetString(Convert.FromBase64String(text)); } catch (FormatException) { }
                        if (text.Contains(name))
                            mail = message + text;
                    }
                jobs.RemoveJobTemplate(template.ID);
                Assert.True(mail != null, "the job's notification mail did not arrive");
                Assert.Contains("To: ops@example.com", mail);
                Assert.Contains("Result</strong>: CompletedWithErrors", mail);
            });
        }
    }
}
