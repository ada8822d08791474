using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.ReportGenerator
{
    /// <summary>
    /// The report body's table (RDL) for RdlGenerator: a header row with the columns' display names (ColumnNames,
    /// else the field names) in the theme's header font, and one detail row per data row ("MyData") in the body
    /// font, rows alternating between the theme's even and odd colors.
    /// </summary>
    public class TableRdlGenerator
    {
        private const string DataSetName = "MyData";

        public TableRdlGenerator(IReportTheme theme)
        {
            Theme = theme;
        }

        public List<string> Fields { get; set; }
        /// <summary>Each field's column width, in inches.</summary>
        public double[] ColumnWidth { get; set; }
        /// <summary>Display names by field name.</summary>
        public Dictionary<string, string> ColumnNames { get; set; }
        private IReportTheme Theme { get; set; }

        public TableType CreateTable()
        {
            return new TableType
                       {
                           Name = "Table1",
                           Items = new object[]
                                       {
                                           DataSetName,
                                           "0in",
                                           "0in",
                                           RdlGenerator.NumberToInch(ColumnWidth.Sum()),
                                           CreateTableColumns(),
                                           new HeaderType { TableRows = CreateRow(Fields.Select(ColumnName), Theme.HeaderFont.ToFont(), "=\"" + ColorName(Theme.TitleBarColor) + "\""), RepeatOnNewPage = true },
                                           new DetailsType { TableRows = CreateRow(Fields.Select(f => "=Fields!" + f + ".Value"), Theme.BodyFont.ToFont(),
                                               "=IIf(RowNumber(Nothing) Mod 2 = 0, \"" + ColorName(Theme.EvenColor) + "\", \"" + ColorName(Theme.OddColor) + "\")") }
                                       },
                           ItemsElementName = new[]
                                                  {
                                                      ItemsChoiceType21.DataSetName,
                                                      ItemsChoiceType21.Top,
                                                      ItemsChoiceType21.Left,
                                                      ItemsChoiceType21.Width,
                                                      ItemsChoiceType21.TableColumns,
                                                      ItemsChoiceType21.Header,
                                                      ItemsChoiceType21.Details
                                                  }
                       };
        }

        private string ColumnName(string field)
        {
            string name;
            return ColumnNames != null && ColumnNames.TryGetValue(field, out name) && !string.IsNullOrEmpty(name) ? name : field;
        }

        private TableColumnsType CreateTableColumns()
        {
            return new TableColumnsType
                       {
                           TableColumn = Fields.Select((f, i) => new TableColumnType { Width = RdlGenerator.NumberToInch(i < ColumnWidth.Length ? ColumnWidth[i] : 1.0) }).ToArray()
                       };
        }

        private static TableRowsType CreateRow(IEnumerable<string> values, Font font, string backgroundColor)
        {
            TableCellType[] cells = values.Select((value, i) => new TableCellType
                                                                    {
                                                                        ReportItems = new ReportItemsType
                                                                                          {
                                                                                              Items = new object[] { CreateCellTextbox("Cell" + i + "_" + System.Guid.NewGuid().ToString("N"), value, font, backgroundColor) }
                                                                                          }
                                                                    }).ToArray();

            return new TableRowsType
                       {
                           TableRow = new[] { new TableRowType { TableCells = new TableCellsType { TableCell = cells }, Height = RdlGenerator.NumberToInch(0.25) } }
                       };
        }

        private static TextboxType CreateCellTextbox(string name, string value, Font font, string backgroundColor)
        {
            return new TextboxType
                       {
                           Name = name,
                           Items = new object[]
                                       {
                                           value,
                                           new StyleType
                                               {
                                                   Items = new object[]
                                                               {
                                                                   font.Name,
                                                                   RdlGenerator.NumberToPoint(font.SizeInPoints),
                                                                   font.Bold ? "Bold" : "Normal",
                                                                   backgroundColor,
                                                                   new BorderColorStyleWidthType { Default = "Solid" }
                                                               },
                                                   ItemsElementName = new[]
                                                                          {
                                                                              ItemsChoiceType5.FontFamily,
                                                                              ItemsChoiceType5.FontSize,
                                                                              ItemsChoiceType5.FontWeight,
                                                                              ItemsChoiceType5.BackgroundColor,
                                                                              ItemsChoiceType5.BorderStyle
                                                                          }
                                               },
                                           true
                                       },
                           ItemsElementName = new[] { ItemsChoiceType14.Value, ItemsChoiceType14.Style, ItemsChoiceType14.CanGrow }
                       };
        }

        private static string ColorName(Color color)
        {
            return color.IsEmpty ? "White" : color.IsNamedColor ? color.Name : ColorTranslator.ToHtml(color);
        }
    }
}
