using System.Collections.Generic;
using System.IO;
using Xunit;
using Zalvitec.ixleVan.Client.JobModule.Services;
using Zalvitec.ixleVan.Client.JobModule.UIItems;

namespace ixleVan.Tests.Jobs
{
    /// <summary>
    /// The client's job templates: the XML files of the JobTemplates folder and the backup jobs made from them.
    /// </summary>
    public class JobTemplateServiceTests
    {
        /// <summary>
        /// A template file another program holds open (locked) is skipped when the folder is read again.
        /// </summary>
        [Fact]
        public void Refresh_SkipsALockedTemplateFile()
        {
            JobTemplateService service = JobTemplateService.Get();
            string path = Path.Combine("JobTemplates", "locked.xml");
            try
            {
                using (new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    service.Refresh();
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Two backup jobs made from one template each have their own schedule: setting the first's leaves the second's as the template's.
        /// </summary>
        [Fact]
        public void CreateBackupJobTemplateDTO_EachJobHasItsOwnSchedule()
        {
            var template = new BackupJobTemplateXmlItem { JobName = "Daily", ExcludedVMs = new List<string>() };
            template.BackupRecurrenceJob.Interval = 1;

            var first = JobTemplateService.Get().CreateBackupJobTemplateDTO(null, template, "web", true);
            first.RecurrenceSchedule.Interval = 3;
            var second = JobTemplateService.Get().CreateBackupJobTemplateDTO(null, template, "db", true);

            Assert.Equal(3, first.RecurrenceSchedule.Interval);
            Assert.Equal(1, second.RecurrenceSchedule.Interval);
        }

        /// <summary>
        /// A saved template is in the JobTemplates folder, so reading the folder again lists it.
        /// </summary>
        [Fact]
        public void Save_TemplateIsListedAfterRefresh()
        {
            JobTemplateService service = JobTemplateService.Get();
            var template = new BackupJobTemplateXmlItem { TemplateName = "Nightly", JobName = "Nightly", ExcludedVMs = new List<string>() };
            JobTemplateService.Save(template);
            try
            {
                service.Refresh();
                Assert.Contains(service.BackupTemplates, t => t.TemplateName == "Nightly");
            }
            finally
            {
                File.Delete(Path.Combine("JobTemplates", "Nightly_" + template.ID + ".xml"));
            }
        }
    }
}
