/*
 * StringBuilder extensions that append "label: value" lines and bare line breaks. In HTML the
 * label is bold and each line ends in <br/>; in plain text there is no markup and lines end in
 * "\n". The overloads without an ExportType use HTML.
 */
using System.Text;

namespace Zalvitec.ixleVan.Reports.Exporters
{
    internal static class ExportExtension
    {
        private static ExportType defaultType = ExportType.HTML;

        internal static StringBuilder AppendExportLineBreak(this StringBuilder builder)
        {
            return AppendExportLineBreak(builder, defaultType);
        }

        internal static StringBuilder AppendExportLineBreak(this StringBuilder builder, ExportType exportType)
        {
            return builder.Append(FormatEOL(string.Empty, exportType));
        }

        internal static StringBuilder AppendExportItem(this StringBuilder builder, string item, object value)
        {
            return AppendExportItem(builder, item, value, defaultType);
        }

        internal static StringBuilder AppendExportItem(this StringBuilder builder, string item, object value, ExportType exportType)
        {
            // Example: item "Result" and value " OK " in HTML produce "<strong>Result</strong>:
            // OK<br/>". The value is trimmed and Unicode-normalized; a null value throws when
            // ToString is called on it.
            return builder.AppendFormat("{0}: {1}", FormatExportItem(item, exportType), FormatEOL((value.ToString().Trim()).Normalize(), exportType));
        }

        private static string FormatEOL(string line, ExportType export)
        {
            // Every type except PlainText ends lines with <br/>.
            return string.Format("{0}{1}", line, export == ExportType.PlainText ? "\n" : "<br/>");
        }

        private static string FormatExportItem(string item, ExportType exportType)
        {
            // Only HTML wraps the label in strong tags; any other type writes the label as plain
            // text.
            return string.Format("{0}{1}{2}", exportType == ExportType.HTML ? "<strong>" : string.Empty, item,
                exportType == ExportType.HTML ? "</strong>" : string.Empty);
        }
    }
}
