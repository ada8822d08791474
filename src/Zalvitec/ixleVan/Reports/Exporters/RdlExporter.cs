/*
 * Renders a DataTable to a PDF or Excel file. RdlGenerator builds a report definition from the
 * theme, data and column names; a LocalReport loads it, binds the table as data source "MyData",
 * renders it, and the bytes are written to SaveTo. Any failure along the way is returned as
 * InvalidData rather than thrown. The XML serialization writes and reads Data, SaveTo and
 * ExportType elements in that fixed order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.Reporting.WinForms;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Reports.ReportGenerator;

namespace Zalvitec.ixleVan.Reports.Exporters {

    [Serializable]
    internal class RdlExporter : IExportReport, IXmlSerializable {
        /// <summary>
        /// Set only through the SaveTo setter. A value that is empty, or whose directory does not
        /// exist, is ignored and the earlier path is kept.
        /// </summary>
        private string _location;

        #region IExportReport

        public Object Data { get; set; }

        public string SaveTo {
            get { return _location; }
            set {
                if (!string.IsNullOrEmpty(value) && Directory.Exists(Path.GetDirectoryName(value)))
                    _location = value;
            }
        }

        public ReportExportType ExportType { get; set; }

        /// <summary>
        /// A null theme, a null table, or a SaveTo whose directory is missing returns InvalidData
        /// before any rendering. If SaveTo was never set, Path.GetDirectoryName(null) is null and
        /// Directory.Exists(null) is false, so that case fails here too.
        /// </summary>
        public ReportResponse Export(IReportTheme theme, DataTable inputData, Dictionary<string, string> columnNames) {
            var reportResponse = ReportResponse.OK;

            if (theme == null)
                return ReportResponse.InvalidData;

            if (inputData == null)
                return ReportResponse.InvalidData;

            if (!Directory.Exists(Path.GetDirectoryName(SaveTo)))
                return ReportResponse.InvalidData;

            try {
                var rdlGen = new RdlGenerator(theme, inputData, columnNames) { ExportFileType = ExportType };
                MemoryStream memoryStream = rdlGen.GenerateRdl();

                var rViewer = new { LocalReport = new LocalReport() }; // the local report alone renders it: no viewer window (the service has no display)
                rViewer.LocalReport.EnableExternalImages = true;
                rViewer.LocalReport.LoadReportDefinition(memoryStream);
                // LocalReport matches data sources by name, so the report definition's dataset has
                // to use "MyData" for the table to bind.
                rViewer.LocalReport.DataSources.Add(new ReportDataSource("MyData", inputData));

                string mimeType, encoding, extension;
                string[] streamids;
                Warning[] warnings;
                byte[] buffer;

                // A failed render is retried once after a five-second pause; a second failure
                // reaches the outer catch and becomes InvalidData. Any ExportType other than PDF
                // renders as Excel.
                try {
                    buffer = rViewer.LocalReport.Render((ExportType == ReportExportType.PDF ? "PDF" : "Excel"), null, out mimeType, out encoding, out extension, out streamids, out warnings);
                } catch {
                    Thread.Sleep(5000);
                    buffer = rViewer.LocalReport.Render((ExportType == ReportExportType.PDF ? "PDF" : "Excel"), null, out mimeType, out encoding, out extension, out streamids, out warnings);
                }

                // FileMode.Create overwrites an existing file at SaveTo.
                using (var fs = new FileStream(SaveTo, FileMode.Create))
                {
                    fs.Write(buffer, 0, buffer.Length);
                    fs.Close();
                }
            }
            catch {
                reportResponse = ReportResponse.InvalidData;
            }

            return reportResponse;
        }

        #endregion IExportReport

        #region IXmlSerializable
        public XmlSchema GetSchema() {
            return null;
        }

        /// <summary>
        /// Requires the child elements in the exact order Data, SaveTo, ExportType and throws
        /// XmlSchemaException when the next one is not the expected name. SaveTo goes through its
        /// setter, so a path whose directory does not exist is dropped without an error. ExportType
        /// is parsed from its enum name.
        /// </summary>
        public void ReadXml(XmlReader reader) {
            reader.ReadStartElement();
            if (reader.LocalName == "Data")
                Data = reader.ReadElementContentAsObject();
            else
                throw new XmlSchemaException("Missing 'Data' element");

            if (reader.LocalName == "SaveTo")
                SaveTo = reader.ReadElementContentAsString();
            else
                throw new XmlSchemaException("Missing 'SaveTo' element");

            if (reader.LocalName == "ExportType")
                ExportType = (ReportExportType)Enum.Parse(typeof(ReportExportType), reader.ReadElementContentAsString());
            else
                throw new XmlSchemaException("Missing 'ExportType' element");
            reader.ReadEndElement();
        }

        /// <summary>
        /// The Data element is left empty when Data is null. ExportType is written as its enum
        /// name, matching the Enum.Parse in ReadXml.
        /// </summary>
        public void WriteXml(XmlWriter writer) {
            writer.WriteStartElement("Data");
            if (Data != null)
                writer.WriteValue(Data);
            writer.WriteEndElement();

            writer.WriteStartElement("SaveTo");
            writer.WriteString(SaveTo);
            writer.WriteEndElement();

            writer.WriteStartElement("ExportType");
            writer.WriteString(ExportType.ToString());
            writer.WriteEndElement();
        }

        #endregion IXmlSerializable
    }
}
