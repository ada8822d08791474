// Stand-in for Microsoft.Reporting.WinForms.LocalReport (Microsoft Report Viewer), not served by any registry:
// it keeps the report definition and renders the data sources as plain tables, as the definition's table lays them out
// (its header row's texts over its detail row's fields): "PDF" (text pages), "Excel" (an XML spreadsheet, one worksheet
// per data source), "Image" (PNG pages, one stream per page).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);

    public class ReportPageSettings
    {
        internal ReportPageSettings(PaperSize paperSize, Margins margins)
        {
            PaperSize = paperSize;
            Margins = margins;
        }

        public PaperSize PaperSize { get; private set; }
        public Margins Margins { get; private set; }
        public bool IsLandscape { get { return PaperSize.Width > PaperSize.Height; } }
    }

    public class LocalReport
    {
        private const int LinesPerPage = 60;

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
        }

        public ReportDataSourceCollection DataSources { get; private set; }
        public bool EnableExternalImages { get; set; }
        /// <summary>The RDL(C) the report was loaded from.</summary>
        public string ReportDefinition { get; private set; }

        public void LoadReportDefinition(Stream report)
        {
            ReportDefinition = new StreamReader(report).ReadToEnd();
        }

        /// <summary>Letter, with one-inch margins (hundredths of an inch).</summary>
        public ReportPageSettings GetDefaultPageSettings()
        {
            return new ReportPageSettings(new PaperSize("Letter", 850, 1100), new Margins(100, 100, 100, 100));
        }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            encoding = null;
            streams = new string[0];
            warnings = new Warning[0];
            switch ((format ?? string.Empty).ToUpperInvariant())
            {
                case "PDF":
                    mimeType = "application/pdf";
                    fileNameExtension = "pdf";
                    return Pdf(Pages());
                case "EXCEL":
                    mimeType = "application/vnd.ms-excel";
                    fileNameExtension = "xls";
                    return Encoding.UTF8.GetBytes(Spreadsheet());
                default:
                    throw new NotSupportedException("Rendering format not supported: " + format);
            }
        }

        /// <summary>"Image": one PNG stream per page, from the callback.</summary>
        public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
        {
            warnings = new Warning[0];
            if (!string.Equals(format, "Image", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Rendering format not supported: " + format);

            List<List<string>> pages = Pages();
            for (int i = 0; i < pages.Count; i++)
            {
                Stream stream = createStream("Page" + (i + 1), "png", null, "image/png", true);
                using (var bitmap = new Bitmap(850, 1100))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (var font = new Font(FontFamily.GenericMonospace, 8))
                {
                    graphics.Clear(Color.White);
                    for (int line = 0; line < pages[i].Count; line++)
                        graphics.DrawString(pages[i][line], font, Brushes.Black, 50, 50 + line * 16);
                    bitmap.Save(stream, ImageFormat.Png);
                }
            }
        }

        /// <summary>
        /// A data source as the definition's table for it (DataSetName) shows it: the header row's texts as the columns, each
        /// detail cell's "=Fields!Name.Value" from the row; the data source as it is where the definition has no such table.
        /// </summary>
        internal DataTable Rendered(ReportDataSource source)
        {
            DataTable data = source.Value as DataTable;
            XElement table = data == null || string.IsNullOrEmpty(ReportDefinition) ? null : XDocument.Parse(ReportDefinition).Descendants()
                .FirstOrDefault(e => e.Name.LocalName == "Table" && e.Elements().Any(d => d.Name.LocalName == "DataSetName" && d.Value == source.Name));
            if (table == null)
                return data;

            List<string> headers = CellValues(table, "Header");
            List<string> fields = CellValues(table, "Details").Select(v => Regex.Match(v, @"^=Fields!(\w+)\.Value$").Groups[1].Value).ToList();
            var rendered = new DataTable(source.Name);
            for (int i = 0; i < headers.Count && i < fields.Count; i++)
                rendered.Columns.Add(headers[i], data.Columns.Contains(fields[i]) ? data.Columns[fields[i]].DataType : typeof(string));
            foreach (DataRow row in data.Rows)
                rendered.Rows.Add(fields.Take(rendered.Columns.Count).Select(f => data.Columns.Contains(f) ? row[f] : DBNull.Value).ToArray());
            return rendered;
        }

        private static List<string> CellValues(XElement table, string rows)
        {
            return table.Elements().Where(e => e.Name.LocalName == rows).Descendants().Where(e => e.Name.LocalName == "Textbox")
                .Select(t => (string)t.Elements().FirstOrDefault(v => v.Name.LocalName == "Value") ?? string.Empty).ToList();
        }

        /// <summary>Each data source as a plain text table: its name, the column names, one line per row.</summary>
        private List<string> Lines()
        {
            var lines = new List<string>();
            foreach (ReportDataSource source in DataSources)
            {
                DataTable table = Rendered(source);
                lines.Add(source.Name);
                if (table == null)
                    continue;
                lines.Add(string.Join(" | ", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow row in table.Rows)
                    lines.Add(string.Join(" | ", row.ItemArray.Select(v => Convert.ToString(v))));
                lines.Add(string.Empty);
            }
            return lines;
        }

        private List<List<string>> Pages()
        {
            List<string> lines = Lines();
            var pages = new List<List<string>>();
            for (int i = 0; i < lines.Count || pages.Count == 0; i += LinesPerPage)
                pages.Add(lines.Skip(i).Take(LinesPerPage).ToList());
            return pages;
        }

        private string Spreadsheet()
        {
            var xml = new StringBuilder("<?xml version=\"1.0\"?>\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n");
            foreach (ReportDataSource source in DataSources)
            {
                DataTable table = Rendered(source);
                xml.AppendFormat("<Worksheet ss:Name=\"{0}\"><Table>\n", SecurityElement.Escape(source.Name));
                if (table != null)
                {
                    xml.Append(Row(table.Columns.Cast<DataColumn>().Select(c => (object)c.ColumnName)));
                    foreach (DataRow row in table.Rows)
                        xml.Append(Row(row.ItemArray));
                }
                xml.Append("</Table></Worksheet>\n");
            }
            return xml.Append("</Workbook>\n").ToString();
        }

        private static string Row(IEnumerable<object> values)
        {
            return "<Row>" + string.Concat(values.Select(v => string.Format("<Cell><Data ss:Type=\"{0}\">{1}</Data></Cell>",
                v is int || v is long || v is double || v is decimal || v is float ? "Number" : "String",
                SecurityElement.Escape(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))))) + "</Row>\n";
        }

        /// <summary>A PDF of text pages (Courier, Letter).</summary>
        private static byte[] Pdf(List<List<string>> pages)
        {
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>" };
            var kids = new List<string>();
            foreach (List<string> page in pages)
            {
                var content = new StringBuilder("BT /F1 8 Tf 10 TL 36 756 Td\n");
                foreach (string line in page)
                    content.Append("(" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*\n");
                content.Append("ET");
                objects.Add(string.Format("<< /Length {0} >>\nstream\n{1}\nendstream", Encoding.ASCII.GetByteCount(content.ToString()), content));
                objects.Add(string.Format("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R >> >> /Contents {0} 0 R >>", objects.Count));
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>", string.Join(" ", kids), kids.Count);

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(pdf.ToString()));
                pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
            }
            int xref = Encoding.ASCII.GetByteCount(pdf.ToString());
            pdf.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Count + 1);
            foreach (int offset in offsets)
                pdf.AppendFormat("{0:D10} 00000 n \n", offset);
            pdf.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Count + 1, xref);
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
