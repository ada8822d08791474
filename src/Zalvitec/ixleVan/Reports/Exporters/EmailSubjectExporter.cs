/*
 * Formats the email subject for a job run. It counts the table rows for each task status
 * (Successful, Failed, Aborted, Canceled) by matching TaskStatusId text against the localized
 * status strings. It then fills the localized EmailNotificationSubject template with the job name
 * and those four counts, storing the result in Data. The IXmlSerializable members write and read
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Reports.Exporters {
    [Serializable]
    public class EmailSubjectExporter : IExportReport, IXmlSerializable {
        private readonly JobDTO _jobDTO;

        public EmailSubjectExporter(JobDTO jobDTO) {
            _jobDTO = jobDTO;
        }

        public Object Data { get; set; }

        public string SaveTo { get; set; }

        public ReportExportType ExportType { get; set; }

        /// <summary>
        /// Only the table is checked for null, but _jobDTO.Name is read below, so a null JobDTO
        /// throws. The theme and columnNames are ignored.
        /// </summary>
        public ReportResponse Export(IReportTheme viewSettings, DataTable inputData,
            Dictionary<string, string> columnNames) {

            if (inputData == null)
                return ReportResponse.InvalidData;

            int successfulJobCount = GetJobTaskCount(inputData, ixleVanCommonStrings.Successful);
            int failedJobCount = GetJobTaskCount(inputData, ixleVanCommonStrings.Failed);
            int abordedJobCount = GetJobTaskCount(inputData, ixleVanCommonStrings.Aborted);
            int canceledJobCount = GetJobTaskCount(inputData, ixleVanCommonStrings.Canceled);
           
            // Arguments are passed in the order name, successful, failed, aborted, canceled.
            // Example: a job with three successful rows and one failed row passes (name, 3, 1, 0,
            // 0).
            Data = String.Format(ixleVanCommonStrings.EmailNotificationSubject,
                _jobDTO.Name, successfulJobCount, failedJobCount,abordedJobCount,canceledJobCount);


            return ReportResponse.OK;
        }

        public ReportResponse Export(DataTable inputData)
        {
            return Export(null, inputData, null);
        }

        /// <summary>
        /// Counts rows whose TaskStatusId text equals type. The table is scanned once per status,
        /// so four times for each subject.
        /// </summary>
        private int GetJobTaskCount(DataTable inputData, string type)
        {
            var numberTask = 0;
            foreach (DataRow rowData in inputData.Rows)
            {
                if (rowData["TaskStatusId"].ToString() == type)
                   numberTask ++;
                
            }
            return numberTask;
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
