/*
 * Serializable job template data that can be written to an XML file. The base class holds the
 * template and job names, a description, and an ID created with each instance, and its getters
 * localize the name and description through the resource manager. ToXmlFile converts the instance
 * into an XML document and saves it. BackupJobTemplateXmlItem adds backup settings, and
 * ConvertDtoToXml fills one from a BackupJobTemplateDTO, turning repositories into their ID
 * strings.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.Utilities;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobModule.UIItems
{
    [Serializable]
    public abstract class JobTemplateXmlItem
    {
        private string templateName = string.Empty;
        private string jobName = string.Empty;
        private string jobDescription = string.Empty;
        /// <summary>
        /// A new Guid is generated per instance, and with no setter it cannot be changed
        /// afterwards.
        /// </summary>
        private readonly Guid id = Guid.NewGuid();

        public string TemplateName
        {
            get { return templateName; }
            set { templateName = value; }
        }

        public string JobName
        {
            get
            {
                // The name is split on single spaces. Only a name of exactly two words is
                // localized: the first word is used as a resource key and, if found, the
                // translated word is joined to the second word. So "Backup 3" may become
                // translated text plus " 3", while a name of three words is returned unchanged.
                var wordsOfJobName = jobName.Split(new[] { ' ' });
                if (wordsOfJobName.Length == 2)
                {
                    var jobNameLocalized = ixleVanCommonStrings.ResourceManager.GetString(wordsOfJobName[0]);
                    if (jobNameLocalized != null)
                        return jobNameLocalized + " " + wordsOfJobName[1];
                    else
                        return jobName;
                }    
                else
                    return jobName;
            }
            set { jobName = value; }
        }

        public string JobDescription
        {
            get
            {
                // The whole description is used as a resource key. GetString returns null when the
                // key is absent, and the raw text is then returned.
                var jobNameLocalized = ixleVanCommonStrings.ResourceManager.GetString(jobDescription);
                if (jobNameLocalized != null)
                    return jobNameLocalized;
                else
                    return jobDescription;
            }

            set {  jobDescription = value; }
        }

        public Guid ID
        {
            get { return id; }
        }

        public void ToXmlFile(string filename)
        {
            var xmlDocument = SerializationUtility.ToXmlDocument(this);
            // XmlDocument.Save writes to the given path and replaces any existing file there.
            xmlDocument.Save(filename);
        }
    }

    [Serializable]
    public class BackupJobTemplateXmlItem : JobTemplateXmlItem
    {
        /// <summary>
        /// Starts empty because ConvertDtoToXml appends repository IDs to it. excludedVMs stays
        /// null until it is assigned.
        /// </summary>
        private List<string> repositories = new List<string>();
        private List<string> excludedVMs;
        /// <summary>
        /// 64 is only the initial capacity. ConvertDtoToXml replaces this list with the DTO's list.
        /// </summary>
        private List<int> includedDisks = new List<int>(64);
        private int retentionPolicySavePoints;
        private BackupFlagTypes backupFlagType;
        private RecurrenceDTO backupRecurrenceJob = new RecurrenceDTO();

        public List<string> ExcludedVMs
        {
            get { return excludedVMs; }
            set { excludedVMs = value; }
        }

        public List<string> Repositories
        {
            get { return repositories; }
            set { repositories = value; }
        }

        public List<int> IncludedDisks
        {
            get { return includedDisks; }
            set { includedDisks = value; }
        }
 
        public int RetentionPolicySavePoints
        {
            get { return retentionPolicySavePoints; }
            set { retentionPolicySavePoints = value; }
        }

        public BackupFlagTypes BackupFlagType
        {
            get { return backupFlagType; }
            set { backupFlagType = value; }
        }

        public int SpaceSavingCountThreshold { get; set; }

        public int SpaceSavingPercentSizeThresold { get; set; }

        public SpaceSavingTechnologyTypes SpaceSavingTechnologyTypes { get; set; }

        public bool IsEnabled { get; set; }

        public string LocalizationID { get; set; }

        public RecurrenceDTO BackupRecurrenceJob
        {
            get { return backupRecurrenceJob; }
            set { backupRecurrenceJob = value; }
        }

        /// <summary>
        /// Copies the DTO field by field. TemplateName is not set, and the name and description are
        /// stored raw through the setters, with localization applied only when they are read.
        /// </summary>
        internal static BackupJobTemplateXmlItem ConvertDtoToXml(BackupJobTemplateDTO backupJobTemplateDTO)
        {
            var backupJobTemplateXmlItem = new BackupJobTemplateXmlItem
                                            {
                                                JobName = backupJobTemplateDTO.Name,
                                                JobDescription = backupJobTemplateDTO.Description,
                                                RetentionPolicySavePoints = backupJobTemplateDTO.RetentionPolicySavePoints,
                                                BackupFlagType = backupJobTemplateDTO.Flags,
                                                ExcludedVMs = backupJobTemplateDTO.ExcludedVms,
                                                IncludedDisks = backupJobTemplateDTO.IncludedDisks,
                                                IsEnabled = backupJobTemplateDTO.IsEnabled,
                                                SpaceSavingCountThreshold = backupJobTemplateDTO.SpaceSavingCountThreshold,
                                                SpaceSavingPercentSizeThresold =
                                                    backupJobTemplateDTO.SpaceSavingPercentSizeThreshold,
                                                SpaceSavingTechnologyTypes = backupJobTemplateDTO.SpaceSavingTechnologyTypes
                                            };
            // Each included repository is stored as its ID converted to a string and appended to
            // the new item's empty list.
            backupJobTemplateDTO.IncludedRepositories.ForEach(repo => backupJobTemplateXmlItem.Repositories.Add(repo.ID.ToString()));
            // Replaces the default RecurrenceDTO created by the field initializer with the DTO's
            // schedule.
            backupJobTemplateXmlItem.BackupRecurrenceJob = backupJobTemplateDTO.RecurrenceSchedule;
            return backupJobTemplateXmlItem;
        }
    }
}
