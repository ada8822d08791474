/*
 * Builds the HTML body of a job-result email and stores it in Data. It first writes a job summary
 * from the JobDTO: machine name, job name, inventory host for backups, localized status, start and
 * end times, rounded-up duration, and backup or replication type. If the job has tasks, it then
 * writes per-task blocks grouped by status in the order Failed, Aborted, Canceled, Successful. The
 * backup or replication type is found through IJobService by comparing current template versions.
 * The IXmlSerializable members write and read nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Enumerations;
using System.Linq;

namespace Zalvitec.ixleVan.Reports.Exporters
{
    public class EmailBodyExporter : IExportReport, IXmlSerializable
    {

        /// <summary>
        /// Each of these three fields may be null. _jobDTO drives the summary, _host is shown as
        /// the inventory name for backups, and _jobService is used only for the template lookup.
        /// </summary>
        private readonly JobDTO _jobDTO;
        private readonly string _host;
        private readonly IJobService _jobService;
        public object Data { get; set; }

        public string SaveTo { get; set; }

        public ReportExportType ExportType { get; set; }

        public EmailBodyExporter(JobDTO jobDTO,string host,IJobService jobService)
        {
            _jobDTO = jobDTO;
            _host = host;
            _jobService = jobService;
        }

        /// <summary>
        /// Returns InvalidData only for a null table; the theme and columnNames are ignored. With a
        /// null _jobDTO the body is just the styled wrapper, because the summary comes back null
        /// and the task sections are skipped.
        /// </summary>
        public ReportResponse Export(IReportTheme viewSettings, DataTable inputData, Dictionary<string, string> columnNames)
        {
            if (inputData == null)
                return ReportResponse.InvalidData;

            var builder = new StringBuilder();

            builder.Append("<body style='font-family:arial,sans-serif;font-size:9.0pt'>");
            builder.Append(CreateJobEmailBody() ?? string.Empty);

            // The task sections depend on the JobDTO having at least one JobTasks entry; the
            // number of rows in the table is not checked here.
            if (_jobDTO != null && _jobDTO.JobTasks.Count > 0)
            {
                builder.AppendExportLineBreak().AppendExportLineBreak();
                builder.Append(GetDataByJobStatus(inputData, ixleVanCommonStrings.Failed));
                builder.Append(GetDataByJobStatus(inputData, ixleVanCommonStrings.Aborted));
                builder.Append(GetDataByJobStatus(inputData, ixleVanCommonStrings.Canceled));
                builder.Append(GetDataByJobStatus(inputData, ixleVanCommonStrings.Successful));
            }
            builder.Append("</body>");
            Data = builder.ToString();
            return ReportResponse.OK;
        }

        public ReportResponse Export(DataTable inputData)
        {
            return Export(null, inputData, null);
        }

        /// <summary>
        /// Compares the string form of TaskStatusId with the localized status text, so a row is
        /// listed only if the table already holds that exact text. Each matching row becomes one
        /// block of label/value lines ending in an extra line break.
        /// </summary>
        static string GetDataByJobStatus(DataTable inputData, string type)
        {
            var builder = new StringBuilder();
            string message;
            foreach (DataRow rowData in inputData.Rows)
            {
                if (rowData["TaskStatusId"].ToString() == type)
                {
                    builder.AppendExportItem(ixleVanCommonStrings.VMName, rowData["VmName"]);
                    builder.AppendExportItem(ixleVanCommonStrings.Result, rowData["TaskStatusId"]);
                    builder.AppendExportItem(ixleVanCommonStrings.StartTime, rowData["StartTime"]);
                    builder.AppendExportItem(ixleVanCommonStrings.EndTime, rowData["EndTime"]);
                    builder.AppendExportItem(ixleVanCommonStrings.DurationMinutes, rowData["DurationMinutes"]);
                    // If reading or formatting SizeInMbStored throws (for example when the table
                    // has no such column), the exception is swallowed and that row has no size
                    // line.
                    try
                    {
                        builder.AppendExportItem(ixleVanCommonStrings.ArchiveSize, rowData["SizeInMbStored"] + " GB");
                    }
                    catch
                    {
                    }
                    // Only failed rows get an error message, and the Error text goes through
                    // PasswordMasker before it is written.
                    if (type == ixleVanCommonStrings.Failed)
                    {
                        message = Zalvitec.Common.Utilities.PasswordMasker.MaskInCommandString(rowData["Error"].ToString());
                        builder.AppendExportItem(ixleVanCommonStrings.Message, message);
                    }
                    builder.AppendExportLineBreak();
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Scans every template and takes the first one whose current template version equals the
        /// job's current version. A backup template with SpaceSavingTechnologyTypes 0 gives Full;
        /// any other value gives its enum name, localized if a resource exists. A replication
        /// template gives its friendly name. A matching template of any other type is skipped and
        /// the scan goes on; null comes back if nothing matches or the listing is null.
        /// </summary>
        private string GetSpaceSavingTechnology(Guid jobVersionId)
        {
            var jobTemplates = _jobService.GetJobTemplateListings();

            if (jobTemplates != null)
            {
                foreach (var jobTemplate in jobTemplates)
                {
                    if (_jobService.GetCurrentTemplateVersionId(jobTemplate.TemplateVersionId) ==
                        _jobService.GetCurrentTemplateVersionId(jobVersionId))
                    {
                        if (jobTemplate is BackupJobTemplateDTO)
                        {
                            if (((BackupJobTemplateDTO)jobTemplate).SpaceSavingTechnologyTypes == 0)
                                return ixleVanCommonStrings.Full;
                            var enumValue = Enum.GetName(typeof(SpaceSavingTechnologyTypes),
                                ((BackupJobTemplateDTO)jobTemplate).SpaceSavingTechnologyTypes);
                            var localizedName = ixleVanCommonStrings.ResourceManager.GetString(enumValue);
                            return localizedName ?? enumValue;
                        }
                    
                        if (jobTemplate is ReplicationJobTemplateDTO)
                            return ReadableDescriptionAttribute.GetFriendlyName(((ReplicationJobTemplateDTO)jobTemplate).ReplicationTechnologyType);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Duration is FinishedOn minus StartedOn, rounded up to whole minutes. Example: a run of 1
        /// minute 30 seconds is 1.5 minutes, shown as "2" followed by the localized minutes label.
        /// </summary>
        private string CreateJobEmailBody()
        {
            if (_jobDTO == null)
                return null;

            var jobDuration = _jobDTO.FinishedOn.Subtract(_jobDTO.StartedOn);
            var builder = new StringBuilder();

            builder.AppendExportItem(ixleVanCommonStrings.HostName, Environment.MachineName);
            builder.AppendExportItem(ixleVanCommonStrings.JobName, _jobDTO.Name);

            if (_jobDTO.JobType == JobTypes.Backup)
                builder.AppendExportItem(ixleVanCommonStrings.InventoryName, _host);

            // The status is shown by looking up its enum name in the resource strings, falling
            // back to the raw enum name when there is no translation.
            var enumValue = Enum.GetName(typeof(JobStatusTypes), _jobDTO.Status);
            var localizedName = ixleVanCommonStrings.ResourceManager.GetString(enumValue);
            builder.AppendExportItem(ixleVanCommonStrings.Result, localizedName ?? enumValue);
            builder.AppendExportItem(ixleVanCommonStrings.StartTime,_jobDTO.StartedOn);
            builder.AppendExportItem(ixleVanCommonStrings.EndTime, _jobDTO.FinishedOn);
            builder.AppendExportItem(ixleVanCommonStrings.Duration, Math.Ceiling(jobDuration.TotalMinutes) + " " + ixleVanCommonStrings.MinutesPars);

            // A backup with no resolved type falls back to "Full"; a replication falls back to an
            // empty value. Other job types get no type line.
            if (_jobDTO.JobType == JobTypes.Backup)
                builder.AppendExportItem(ixleVanCommonStrings.BackupType, 
                    GetSpaceSavingTechnology(_jobDTO.TemplateVersionID) ?? "Full");
            else if (_jobDTO.JobType == JobTypes.Replication)
                builder.AppendExportItem(ixleVanCommonStrings.ReplicationType, 
                    GetSpaceSavingTechnology(_jobDTO.TemplateVersionID) ?? string.Empty);

            return builder.ToString();
        }
        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {

        }

        public void WriteXml(XmlWriter writer)
        {

        }

        #endregion
    }
}
