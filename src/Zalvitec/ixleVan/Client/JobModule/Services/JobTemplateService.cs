/*
 * Keeps an in-memory list of backup job templates, loaded from three templates embedded as
 * resources and from any XML files in a relative JobTemplates directory, and turns one template
 * into a new backup job DTO. The single instance is built on the first call to Get(); its
 * constructor makes sure the directory exists and then calls Refresh. Refresh clears the list and
 * loads the embedded templates before the file templates, and both sources go through the same
 * deserialization routine. Unreadable files are skipped and invalid XML is logged, so neither
 * stops the load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.JobModule.Properties;
using Zalvitec.ixleVan.Client.JobModule.UIItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace Zalvitec.ixleVan.Client.JobModule.Services
{
    using Resources = Zalvitec.ixleVan.Client.JobModule.Properties.Resources;
    public class JobTemplateService
    {
        #region implementation of singleton

        /// <summary>
        /// Runs once, when Singleton.Instance is first initialized, so the list is filled before
        /// Get() returns the instance.
        /// </summary>
        private JobTemplateService()
        {
            CreateJobTemplatesDirectory();
            Refresh();
        }

        public static JobTemplateService Get()
        {
            return Singleton.Instance;
        }

        private class Singleton
        {
            /// <summary>
            /// The explicit static constructor defers building Instance until the nested class is
            /// first touched, which is the first call to Get().
            /// </summary>
            static Singleton()
            {}

            // ReSharper disable MemberHidesStaticFromOuterClass
            public static readonly JobTemplateService Instance = new JobTemplateService();
            // ReSharper restore MemberHidesStaticFromOuterClass
        }
        #endregion implementation of singleton

        #region variable declarations

        /// <summary>
        /// A relative path, so it resolves against the process's current directory, not the
        /// executable's folder.
        /// </summary>
        private const string JOB_TEMPLATES_DIRECTORY = "JobTemplates";
        /// <summary>
        /// Placeholder in a template's JobName that CreateBackupJobTemplateDTO replaces with the
        /// node name.
        /// </summary>
        private const string ITEM_NAME_VARIABLE = "%ITEMNAME%";
        /// <summary>
        /// Offset used to set a new job's first start time to this many minutes after creation.
        /// </summary>
        private const double ADD_MINUTES = 10;

        #endregion variable declarations

        #region BackupTemplates property declarations

        /// <summary>
        /// Refresh clears and refills whatever list is assigned here, so a list set from outside
        /// gets overwritten on the next refresh.
        /// </summary>
        public List<BackupJobTemplateXmlItem> BackupTemplates
        {
            get { return backupTemplates; }
            set { backupTemplates = value; }
        }
        private List<BackupJobTemplateXmlItem> backupTemplates = new List<BackupJobTemplateXmlItem>();

        #endregion BackupTemplates property declarations

        #region methods

        /// <summary>
        /// This method attempts to create the Job Templates Directory at the 
        /// location stored in the JOB_TEMPLATES_DIRECTORY global variable.
        /// </summary>
        private void CreateJobTemplatesDirectory()
        {
            if (Directory.Exists(JOB_TEMPLATES_DIRECTORY))
            {
                return;
            }

            try
            {
                Directory.CreateDirectory(JOB_TEMPLATES_DIRECTORY);
            }
            catch (UnauthorizedAccessException uae)
            {
                // Only access errors are caught here; other IO exceptions reach the caller.
                Logger.Get().WriteError("JTS create tempalte dir exception: {0}", uae.Message);
                Logger.Get().WriteError(uae);
            }
        }

        private void LoadEmbeddedTemplates()
        {
            // The embedded templates are added in this order: SQL Server, file server, then
            // workstation.
            List<string> jobTemplates = new List<string>();
            jobTemplates.Add(Resources.SqlServerTemplate);
            jobTemplates.Add(Resources.FileServerTemplate);
            jobTemplates.Add(Resources.WorkStationTemplate);
            DeserializeJobTemplates(jobTemplates);
        }

        private void LoadFileTemplates()
        {
            // Let's try to open, read and deserialize any templates in our templates directory.
            string[] fileList = null;

            try
            {
                // Recreates the directory in case it was removed after construction.
                CreateJobTemplatesDirectory();
                fileList = Directory.GetFiles(JOB_TEMPLATES_DIRECTORY, "*.xml");
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("JTS load file templates exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }

            // A failed listing leaves fileList null, so only the embedded templates stay loaded.
            if (fileList == null)
            {
                return;
            }

            List<string> jobTemplates = new List<string>();

            // A file that cannot be opened or read is skipped without any log entry.
            foreach (string item in fileList)
            {
                try
                {
                    using (TextReader reader = new StreamReader(item))
                    {
                        jobTemplates.Add(reader.ReadToEnd());
                    }
                }
                catch (Exception)
                { }
            }
            DeserializeJobTemplates(jobTemplates);
        }

        private void DeserializeJobTemplates(IEnumerable<string> jobTemplates)
        {
            // One serializer instance is reused for every template string.
            XmlSerializer serializer = new XmlSerializer(typeof(BackupJobTemplateXmlItem));

            foreach (string item in jobTemplates)
            {
                BackupJobTemplateXmlItem backupTemplate = null;
                using (TextReader textReader = new StringReader(item))
                {
                    try
                    {
                        backupTemplate = serializer.Deserialize(textReader) as BackupJobTemplateXmlItem;
                    }
                    catch (Exception ex)
                    {
                        Logger.Get().WriteError("JTS deserialization exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                    }
                }
                // The result is null when deserialization threw or when the root is not a
                // BackupJobTemplateXmlItem. Duplicates are not checked, so a file matching an
                // embedded template appears twice.
                if (backupTemplate != null)
                {
                    this.backupTemplates.Add(backupTemplate);
                }
            }
        }

        /// <summary>
        /// This method should be called when the list of job templates needs to 
        /// be updated / reloaded into memory.
        /// </summary>
        public void Refresh()
        {
            // Clearing first keeps repeated refreshes from piling up copies.
            backupTemplates.Clear();
            LoadEmbeddedTemplates();
            LoadFileTemplates();
        }

        public static void Save(JobTemplateXmlItem xmlItem)
        {
            // For TemplateName "Daily", this writes "JobTemplates/Daily_<ID>.xml". The in-memory
            // list is not updated, so call Refresh to see the new template.
            xmlItem.ToXmlFile(Path.Combine(JOB_TEMPLATES_DIRECTORY, string.Format("{0}_{1}.xml", xmlItem.TemplateName, xmlItem.ID)));
        }

        public static JobTemplateXmlItem ConvertBackupJobTemplateDtoToXmlItem(JobTemplateDTO dto)
        {
            // Returns null for any other DTO type and for a null dto.
            return dto is BackupJobTemplateDTO ? BackupJobTemplateXmlItem.ConvertDtoToXml((BackupJobTemplateDTO)dto) : null;
        }

        public BackupJobTemplateDTO CreateBackupJobTemplateDTO(IRepositoryProvider repositoryService,
                                                               BackupJobTemplateXmlItem backupJobTemplateXmlItem,
                                                               InventoryNodeDTO node,
                                                               bool ignoreMissingRepositories)
        {
            // A null node gives an empty name, so the placeholder is simply removed from the job
            // name.
            return CreateBackupJobTemplateDTO(repositoryService, backupJobTemplateXmlItem, node == null ? string.Empty : node.Name, ignoreMissingRepositories);
        }

        public BackupJobTemplateDTO CreateBackupJobTemplateDTO(IRepositoryProvider repositoryService,
                                                               BackupJobTemplateXmlItem backupJobTemplateXmlItem,
                                                                string nodeName,
                                                                bool ignoreMissingRepositories)
        {
            // Every call gets a fresh Guid. For example, JobName "Backup %ITEMNAME%" with nodeName
            // "SRV01" gives "Backup SRV01". The match is case-sensitive.
            BackupJobTemplateDTO backupJobTemplateDTO = new BackupJobTemplateDTO(Guid.NewGuid())
            {
                Name = backupJobTemplateXmlItem.JobName.Replace(ITEM_NAME_VARIABLE, nodeName),
                Description = backupJobTemplateXmlItem.JobDescription
            };            

            backupJobTemplateDTO.IncludedDisks.AddRange(backupJobTemplateXmlItem.IncludedDisks);

            backupJobTemplateDTO.RecurrenceSchedule = new RecurrenceDTO(backupJobTemplateXmlItem.BackupRecurrenceJob);
            // Times use local clock time: the first run is ten minutes from now and the recurrence
            // range starts now.
            backupJobTemplateDTO.RecurrenceSchedule.StartTime = DateTime.Now.AddMinutes(ADD_MINUTES);
            backupJobTemplateDTO.RecurrenceSchedule.RangeStartDate = DateTime.Now;

            backupJobTemplateDTO.RetentionPolicySavePoints = backupJobTemplateXmlItem.RetentionPolicySavePoints;
            backupJobTemplateDTO.Flags = backupJobTemplateXmlItem.BackupFlagType;
            backupJobTemplateDTO.ExcludedVms = backupJobTemplateXmlItem.ExcludedVMs;            

            foreach (string repositoryGuidString in backupJobTemplateXmlItem.Repositories)
            {
                try
                {
                    // A malformed GUID string throws FormatException, which is not an
                    // ArgumentException and so escapes this catch.
                    RepositoryDTO result = repositoryService.GetByID(new Guid(repositoryGuidString));
                    backupJobTemplateDTO.IncludedRepositories.Add(result);
                }
                catch(ArgumentException ae)
                {
                    // When missing repositories are ignored, the entry is dropped without logging
                    // and the job keeps only the repositories it found.
                    if(ignoreMissingRepositories)
                    {
                        continue;
                    }

                    Logger.Get().WriteError("JTS create template exception: {0}", ae.Message);
                    Logger.Get().WriteError(ae);
                    // Otherwise the error is logged and wrapped, so one missing repository aborts
                    // the whole DTO creation.
                    throw new Zalvitec.ixleVan.Client.Common.Exceptions.Repository.RepositoryDoesNotExistException("The referenced repository is missing from this template.", ae);
                }                
            }

            return backupJobTemplateDTO;
        }

        #endregion methods
    }

}
