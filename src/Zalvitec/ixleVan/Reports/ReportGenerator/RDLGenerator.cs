/*
 * Builds a report definition (RDL) for a DataTable from the settings of an IReportTheme and
 * renders it to PDF or Excel. The constructor first fills in missing theme values. GenerateRdl
 * records the table's columns as fields and serializes the Report tree that CreateReport
 * assembles: a placeholder data source, a dataset of fields, a body holding a table and, for PDF,
 * a page header and footer. Page dimensions come from ApplyPageOrientation, and all sizes are
 * written as culture-invariant inch strings. CreateReportFile loads that definition into a local
 * report, binds the table under the dataset name, renders it, writes the bytes to the theme's save
 * path and opens the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Xml.Serialization;
using Microsoft.Reporting.WinForms;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Localization;
using System.Globalization;

namespace Zalvitec.ixleVan.Reports.ReportGenerator
{
    public class RdlGenerator
    {
        /// <summary>
        /// AllFields defines the dataset fields and SelectedFields the table columns. GenerateRdl
        /// sets both to every column of InputData before anything reads them.
        /// </summary>
        public List<string> AllFields { get; set; }
        public List<string> SelectedFields { get; set; }

        public ReportExportType ExportFileType { get; set; }
        public DataTable InputData { get; set; }
        public Dictionary<string, string> ColumnNames { get; set; }
        private IReportTheme Theme { get; set; }

        /// <summary>
        /// SetDefaultSettings changes the caller's theme object in place before it is stored, so
        /// the theme must not be null. Output defaults to PDF until ExportFileType is set.
        /// </summary>
        public RdlGenerator(IReportTheme theme, DataTable inputData, Dictionary<string, string> columnNames)
        {
            SetDefaultSettings(theme);
            Theme = theme;
            InputData = inputData;
            ColumnNames = columnNames;
            ExportFileType = ReportExportType.PDF;
        }

        public MemoryStream GenerateRdl()
        {
            MemoryStream memoryStream = new MemoryStream();

            // Both lists must be filled before WriteXml, because CreateFields and
            // CalculateColumnWidth read them during serialization.
            AllFields = GetAvailableFields();
            SelectedFields = GetAvailableFields();

            WriteXml(memoryStream);

            // Rewound so the report loader reads the definition from its start rather than from
            // the end where serialization stopped.
            memoryStream.Position = 0;

            return memoryStream;
        }

        public void CreateReportFile()
        {
            if (Theme != null)
            {
                // A fresh generator gets the same theme, data and column names, and the export
                // type is copied because the constructor would otherwise reset it to PDF.
                RdlGenerator rdl = new RdlGenerator(Theme, InputData, ColumnNames) { ExportFileType = this.ExportFileType };
                MemoryStream rdlMemoryStream = rdl.GenerateRdl();

                ReportViewer reportViewer = new ReportViewer();
                // Needed because header and footer images are referenced as external file sources.
                reportViewer.LocalReport.EnableExternalImages = true;
                reportViewer.LocalReport.LoadReportDefinition(rdlMemoryStream);
                // This name must equal the dataset name written by CreateDataSet; that is how the
                // rendered table gets its rows.
                reportViewer.LocalReport.DataSources.Add(new ReportDataSource("MyData", InputData));

                string mimeType, encoding, filenameExtension;
                string[] streamIds;
                Warning[] warnings;

                // Any export type other than PDF renders in the Excel format. The details returned
                // through the out parameters are not used.
                byte[] bytes = reportViewer.LocalReport.Render(
                   ExportFileType == ReportExportType.PDF ? "PDF" : "Excel", null,
                   out mimeType, out encoding, out filenameExtension,
                   out streamIds, out warnings);

                // FileMode.Create overwrites an existing file at the save path.
                using (FileStream fs = new FileStream(Theme.SaveTo, FileMode.Create))
                {
                    fs.Write(bytes, 0, bytes.Length);
                    fs.Close();
                }

                // Opens the written file through the shell with the program associated with its
                // extension.
                System.Diagnostics.Process.Start(Theme.SaveTo);
            }
        }

        /// <summary>
        /// Fills in unset theme values. Fonts default to the default report font at size 8.25
        /// Regular, and empty row colors become white. Negative margins become zero, and a
        /// non-positive page width or height becomes 8.5 or 11 inches. Values already set,
        /// including zero margins, are left untouched.
        /// </summary>
        public static void SetDefaultSettings(IReportTheme theme)
        {
            string defaultFont = ReportFont.DefaultFont;

            if (theme.BodyFont == null)
                theme.BodyFont = new FontInfo(defaultFont, 8.25f, "Regular");
            if (theme.HeaderFont == null)
                theme.HeaderFont = new FontInfo(defaultFont, 8.25f, "Regular");
            if (theme.FooterFont == null)
                theme.FooterFont = new FontInfo(defaultFont, 8.25f, "Regular");

            if (theme.EvenColor.IsEmpty)
                theme.EvenColor = Color.White;

            if (theme.OddColor.IsEmpty)
                theme.OddColor = Color.White;

            if (theme.Margins.Top < 0)
                theme.Margins.Top = 0;

            if (theme.Margins.Bottom < 0)
                theme.Margins.Bottom = 0;

            if (theme.Margins.Left < 0)
                theme.Margins.Left = 0;

            if (theme.Margins.Right < 0)
                theme.Margins.Right = 0;

            if (theme.PageSize.Width <= 0)
                theme.PageSize.Width = 8.5;

            if (theme.PageSize.Height <= 0)
                theme.PageSize.Height = 11;
        }

        /// <summary>
        /// Swaps width and height when the stored size contradicts the orientation. Example:
        /// Portrait with a stored size of 11 wide by 8.5 high yields width 8.5 and height 11.
        /// Landscape with 8.5 by 11 yields width 11 and height 8.5. A square page, or a size that
        /// already matches, passes through unchanged.
        /// </summary>
        public static void ApplyPageOrientation(IReportTheme theme, out double pageWidth, out double pageHight)
        {
            if ((theme.Orientation == PageOrientation.Portrait && theme.PageSize.Height < theme.PageSize.Width)
                || (theme.Orientation == PageOrientation.Landscape && theme.PageSize.Height > theme.PageSize.Width))
            {
                pageHight = theme.PageSize.Width;
                pageWidth = theme.PageSize.Height;
            }
            else
            {
                pageHight = theme.PageSize.Height;
                pageWidth = theme.PageSize.Width;
            }
        }

        /// <summary>
        /// Formats with the en-US culture so the decimal separator is always a dot, whatever the
        /// current culture; for example, 6.5 becomes "6.5in". Passing false ignores user overrides
        /// of that culture.
        /// </summary>
        public static string NumberToInch(double inputNumber)
        {
            return inputNumber.ToString(new CultureInfo("en-US", false)) + "in";
        }

        /// <summary>
        /// Same formatting with a point suffix; for example, 8.25 becomes "8.25pt".
        /// </summary>
        public static string NumberToPoint(double inputNumber)
        {
            return inputNumber.ToString(new CultureInfo("en-US", false)) + "pt";
        }

        /// <summary>
        /// Returns the column names in table order.
        /// </summary>
        private List<string> GetAvailableFields()
        {
            List<string> columnList = new List<string>();
            for (int i = 0; i < InputData.Columns.Count; i++)
            {
                columnList.Add(InputData.Columns[i].ColumnName);
            }
            return columnList;
        }

        private void WriteXml(Stream stream)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Report));
            // The Report object graph is built inside this call, so the fields and theme must be
            // ready before WriteXml runs.
            xmlSerializer.Serialize(stream, CreateReport());
        }

        private Report CreateReport()
        {
            double pageWidth;
            double pageHight;
            ApplyPageOrientation(Theme, out pageWidth, out pageHight);

            // Only PDF output gets a page header and footer; the Excel branch leaves both out and
            // keeps everything else the same.
            if (ExportFileType == ReportExportType.PDF)
            {
                // Items and ItemsElementName are parallel arrays: the serializer names each Items
                // entry by the enum at the same index, so both must change together and stay in
                // the same order. Width is the printable width; an 8.5 inch page with 1 inch side
                // margins gives "6.5in".
                Report report = new Report
                                    {
                                        Items = new object[]
                                                    {
                                                        CreateDataSources(),
                                                        CreatePageHeader(),
                                                        CreateBody(),
                                                        CreatePageFooter(),
                                                        CreateDataSets(),
                                                        NumberToInch(
                                                            pageWidth - Theme.Margins.Left - Theme.Margins.Right),
                                                        NumberToInch(pageWidth),
                                                        NumberToInch(pageHight),
                                                        NumberToInch(Theme.Margins.Top),
                                                        NumberToInch(Theme.Margins.Bottom),
                                                        NumberToInch(Theme.Margins.Left),
                                                        NumberToInch(Theme.Margins.Right)
                                                    },
                                        ItemsElementName = new[]
                                                               {
                                                                   ItemsChoiceType37.DataSources,
                                                                   ItemsChoiceType37.PageHeader,
                                                                   ItemsChoiceType37.Body,
                                                                   ItemsChoiceType37.PageFooter,
                                                                   ItemsChoiceType37.DataSets, ItemsChoiceType37.Width,
                                                                   ItemsChoiceType37.PageWidth,
                                                                   ItemsChoiceType37.PageHeight,
                                                                   ItemsChoiceType37.TopMargin,
                                                                   ItemsChoiceType37.BottomMargin,
                                                                   ItemsChoiceType37.LeftMargin,
                                                                   ItemsChoiceType37.RightMargin
                                                               }
                                    };

                return report;
            }

            else
            {
                Report report = new Report
                                    {
                                        Items = new object[]
                                                    {
                                                        CreateDataSources(),
                                                        CreateBody(),
                                                        CreateDataSets(),
                                                        NumberToInch(
                                                            pageWidth - Theme.Margins.Left - Theme.Margins.Right),
                                                        NumberToInch(pageWidth),
                                                        NumberToInch(pageHight),
                                                        NumberToInch(Theme.Margins.Top),
                                                        NumberToInch(Theme.Margins.Bottom),
                                                        NumberToInch(Theme.Margins.Left),
                                                        NumberToInch(Theme.Margins.Right)
                                                    },
                                        ItemsElementName = new[]
                                                               {
                                                                   ItemsChoiceType37.DataSources,
                                                                   ItemsChoiceType37.Body,
                                                                   ItemsChoiceType37.DataSets,
                                                                   ItemsChoiceType37.Width,
                                                                   ItemsChoiceType37.PageWidth,
                                                                   ItemsChoiceType37.PageHeight,
                                                                   ItemsChoiceType37.TopMargin,
                                                                   ItemsChoiceType37.BottomMargin,
                                                                   ItemsChoiceType37.LeftMargin,
                                                                   ItemsChoiceType37.RightMargin
                                                               }
                                    };
                return report;
            }
        }

        private static DataSourcesType CreateDataSources()
        {
            DataSourcesType dataSources = new DataSourcesType { DataSource = new[] { CreateDataSource() } };

            return dataSources;
        }

        private static DataSourceType CreateDataSource()
        {
            // The data source is a named placeholder with an empty connection string and the SQL
            // provider. Rows are supplied at render time by binding InputData to the MyData
            // dataset, not through a connection.
            DataSourceType dataSource = new DataSourceType
                                            {
                                                Name = "DummyDataSource",
                                                Items = new object[]
                                                            {
                                                                CreateConnectionProperties()
                                                            }
                                            };

            return dataSource;
        }

        private static ConnectionPropertiesType CreateConnectionProperties()
        {
            ConnectionPropertiesType connectionProperties = new ConnectionPropertiesType
                                                                {
                                                                    Items = new object[] { "", "SQL" },
                                                                    ItemsElementName = new[]
                                                                                           {
                                                                                               ItemsChoiceType.
                                                                                                   ConnectString,
                                                                                               ItemsChoiceType.
                                                                                                   DataProvider
                                                                                           }
                                                                };

            return connectionProperties;
        }

        private BodyType CreateBody()
        {
            // The body holds the generated table as its content, with a height given as 1in.
            BodyType body = new BodyType
                                {
                                    Items = new object[] { CreateReportItems(), "1in" },
                                    ItemsElementName = new[]
                                                           {
                                                               ItemsChoiceType30.ReportItems,
                                                               ItemsChoiceType30.Height,
                                                               ItemsChoiceType30.Style
                                                           }
                                };

            return body;
        }

        private ReportItemsType CreateReportItems()
        {
            ReportItemsType reportItems = new ReportItemsType();

            // Table columns follow SelectedFields, with widths in the column order of InputData.
            TableRdlGenerator tableRdlGenerator = new TableRdlGenerator(Theme)
                                                      {
                                                          Fields = SelectedFields,
                /*Column Width must add perspective Left and Right margins */
                                                          ColumnWidth = CalculateColumnWidth(),
                                                          ColumnNames = ColumnNames
                                                      };

            reportItems.Items = new object[] { tableRdlGenerator.CreateTable() };

            return reportItems;
        }

        private DataSetsType CreateDataSets()
        {
            DataSetsType dataSets = new DataSetsType { DataSet = new[] { CreateDataSet() } };

            return dataSets;
        }

        private DataSetType CreateDataSet()
        {
            // MyData is the name CreateReportFile binds InputData to.
            DataSetType dataSet = new DataSetType
                                      {
                                          Name = "MyData",
                                          Items = new object[]
                                                      {
                                                          CreateQuery(),
                                                          CreateFields()
                                                      }
                                      };

            return dataSet;
        }

        private static QueryType CreateQuery()
        {
            // DataSourceName must match the name given in CreateDataSource. The command text is
            // empty because no query is run.
            QueryType query = new QueryType
                                  {
                                      Items = new object[] { "DummyDataSource", "" },
                                      ItemsElementName = new[]
                                                             {
                                                                 ItemsChoiceType2.DataSourceName,
                                                                 ItemsChoiceType2.CommandText
                                                             }
                                  };
            return query;
        }

        private FieldsType CreateFields()
        {
            // One field per column, with the field name the same as the source column, so table
            // expressions can refer to columns by their names.
            FieldsType fields = new FieldsType { Field = new FieldType[AllFields.Count] };
            int i;

            for (i = 0; i < AllFields.Count; i++)
            {
                fields.Field[i] = CreateField(AllFields[i]);
            }

            return fields;
        }

        private static FieldType CreateField(string fieldName)
        {
            FieldType field = new FieldType { Name = fieldName, Items = new object[] { fieldName }, ItemsElementName = new[] { ItemsChoiceType1.DataField } };

            return field;
        }

        private PageHeaderFooterType CreatePageHeader()
        {
            // Header band one inch high, printed on the first and last pages too.
            PageHeaderFooterType pageHeader = new PageHeaderFooterType
                                                  {
                                                      Items = new object[]
                                                                  {
                                                                      CreateHeaderItems(),
                                                                      true,
                                                                      true,
                                                                      "1.0in"
                                                                  },
                                                      ItemsElementName = new[]
                                                                             {
                                                                                 ItemsChoiceType34.ReportItems,
                                                                                 ItemsChoiceType34.PrintOnFirstPage,
                                                                                 ItemsChoiceType34.PrintOnLastPage,
                                                                                 ItemsChoiceType34.Height
                                                                             }
                                                  };

            return pageHeader;
        }

        private ReportItemsType CreateHeaderItems()
        {
            double pageWidth;
            double pageHight;
            ApplyPageOrientation(Theme, out pageWidth, out pageHight);

            // Header texts use the theme header font in dark gray, left-aligned for the title and
            // right-aligned for the date.
            StyleType textOneStyle = CreateTextboxStyle(Theme.HeaderFont.ToFont(), "Left", "DarkGray", null);
            StyleType textTwoStyle = CreateTextboxStyle(Theme.HeaderFont.ToFont(), "Right", "DarkGray", null);


            string themeheaderfooterImage = Theme.HeaderImage;


            // Positions are fixed inches, independent of page width: image at the left edge (2 by
            // 1), title from 2.5 to 6.5, a blank spacer from 6.5 to 7.0, and the date box from 7.0
            // to 9.0. The image and title entries are null when there is no existing image file or
            // no header text. The date box evaluates the report's execution time at render; with
            // ShowDateTime off, an empty box sits lower and shorter instead.
            ReportItemsType reportItems = new ReportItemsType
                                              {
                                                  Items = new object[] { CreateImageType("HeaderImage", themeheaderfooterImage), string.IsNullOrEmpty(Theme.Header) ? null : CreateTextbox("HeaderText", Theme.Header, 2.5, 0.00, (4.0), 0.5, textOneStyle), 
                                               CreateTextbox("HeaderDateTimeSpacer", "", 6.50, 0.00, .50, 0.5,textOneStyle),
                                               Theme.ShowDateTime?CreateTextbox("DateTime",  "=CDate(Globals!ExecutionTime)", 7.00, 0.00, 2, 0.5, textTwoStyle):CreateTextbox("DateTime",  "", 7.00, 0.15, 2, 0.25, textTwoStyle)
                                             }
                                              };

            return reportItems;
        }

        private PageHeaderFooterType CreatePageFooter()
        {
            // Footer band half an inch high, also printed on the first and last pages.
            PageHeaderFooterType pageHeader = new PageHeaderFooterType
                                                  {
                                                      Items = new object[]
                                                                  {
                                                                      CreateFooterItems(),
                                                                      true,
                                                                      true,
                                                                      "0.5in"
                                                                  },
                                                      ItemsElementName = new[]
                                                                             {
                                                                                 ItemsChoiceType34.ReportItems,
                                                                                 ItemsChoiceType34.PrintOnFirstPage,
                                                                                 ItemsChoiceType34.PrintOnLastPage,
                                                                                 ItemsChoiceType34.Height
                                                                             }
                                                  };
            return pageHeader;
        }

        private ReportItemsType CreateFooterItems()
        {
            double pageWidth;
            double pageHight;
            ApplyPageOrientation(Theme, out pageWidth, out pageHight);

            /* Footer style*/
            double centeredLoc = ((pageWidth - Theme.Margins.Left - Theme.Margins.Right) - 5.0) / 2.0;
            // Centers a 5 inch footer text within the printable width and places page numbering
            // 1.5 inches inside the right margin. Example: an 8.5 inch page with 1 inch margins
            // has a printable width of 6.5, so the centered left is (6.5 - 5.0) / 2 = 0.75. The
            // Page label sits at 8.5 - 1 - 1.5 = 6.0, with the number at 6.4.
            double pageNumberLoc = (pageWidth - Theme.Margins.Right) - (1.5);

            // Footer text is centered while the page label and number are left-aligned; neither
            // style sets a color.
            StyleType footerStyle = CreateTextboxStyle(Theme.FooterFont.ToFont(), "Center");
            StyleType pageNumberStyle = CreateTextboxStyle(Theme.FooterFont.ToFont(), "Left");


            string themeheaderfooterImage = Theme.FooterImage;

            // With PageNumbering off, the Page label is null but an empty PageNumber textbox is
            // still emitted in the same place. A missing footer text or image file also yields a
            // null entry.
            ReportItemsType reportItems = new ReportItemsType
                                              {
                                                  Items = new object[] { CreateImageType("FooterImage", themeheaderfooterImage), string.IsNullOrEmpty(Theme.Footer) ? null : 
                                                      CreateTextbox("FooterText", Theme.Footer, centeredLoc, 0.15, 5.0, 0.5, footerStyle), 
                                                      Theme.PageNumbering ? CreateTextbox("Page",
                                                        "Page", pageNumberLoc, 0.15, 0.5, 0.25, pageNumberStyle) : null,
                                                      Theme.PageNumbering ? CreateTextbox("PageNumber",
                                                        "=Globals!PageNumber", pageNumberLoc + 0.4, 0.15, 0.25, 0.25, pageNumberStyle) : CreateTextbox("PageNumber",
                                                        "", pageNumberLoc + 0.4, 0.15, 0.25, 0.25, pageNumberStyle) }
                                              };
            return reportItems;
        }

        private static TextboxType CreateTextbox(string name, string text, double left, double top, double width, double height, StyleType style)
        {
            // CanGrow lets the box expand vertically to fit longer text. All positions and sizes
            // pass through NumberToInch.
            TextboxType textbox = new TextboxType
                                      {
                                          Name = name,
                                          Items = new object[]
                                                      {
                                                          text,
                                                          NumberToInch(left),
                                                          NumberToInch(top),
                                                          NumberToInch(width),
                                                          NumberToInch(height),
                                                          style,
                                                          true
                                                      },
                                          ItemsElementName = new[]
                                                                 {
                                                                     ItemsChoiceType14.Value,
                                                                     ItemsChoiceType14.Left,
                                                                     ItemsChoiceType14.Top,
                                                                     ItemsChoiceType14.Width,
                                                                     ItemsChoiceType14.Height,
                                                                     ItemsChoiceType14.Style,
                                                                     ItemsChoiceType14.CanGrow
                                                                 }
                                      };

            return textbox;
        }

        private static ImageType CreateImageType(string themeheaderfooterName, string themeheaderfooterImage)
        {
            // The image is included only if its path is set and the file exists when the
            // definition is built; otherwise the slot is null.
            if (!string.IsNullOrEmpty(themeheaderfooterImage) && System.IO.File.Exists(themeheaderfooterImage))
            {
                return CreateImage(themeheaderfooterName, themeheaderfooterImage, 0, 0, 2, 1);
            }
            return null;
        }
        private static ImageType CreateImage(string name, string file, double left, double top, double width, double height)
        {
            string source = GetImageFileName(file);

            // External source with clip sizing: the image is loaded from the file reference at
            // render time and cropped to its box rather than scaled.
            ImageType image = new ImageType
                                  {
                                      Name = name,
                                      Items = new object[]
                                                  {
                                                      ImageTypeSizing.Clip,
                                                      ImageTypeSource.External,
                                                      source,
                                                      NumberToInch(left),
                                                      NumberToInch(top),
                                                      NumberToInch(width),
                                                      NumberToInch(height)
                                                  },
                                      ItemsElementName = new[]
                                                             {
                                                                 ItemsChoiceType15.Sizing,
                                                                 ItemsChoiceType15.Source,
                                                                 ItemsChoiceType15.Value,
                                                                 ItemsChoiceType15.Left,
                                                                 ItemsChoiceType15.Top,
                                                                 ItemsChoiceType15.Width,
                                                                 ItemsChoiceType15.Height

                                                             }
                                  };

            return image;
        }

        private static StyleType CreateTextboxStyle(Font font, string textAlign)
        {
            return CreateTextboxStyle(font, textAlign, null, null);
        }

        private static StyleType CreateTextboxStyle(Font font, string textAlign, string color, string backgroundColor)
        {
            // FontWeight, FontStyle and TextDecoration come from the font flags. Underline takes
            // precedence over strikeout, and a font with neither gets None. Color and background
            // stay null when not given.
            StyleType style = new StyleType
                                  {
                                      Items = new object[]
                                                  {
                                                      font.Name,
                                                      NumberToPoint(font.SizeInPoints),
                                                      font.Bold? "Bold" : "Normal",
                                                      font.Italic? "Italic" : "Normal",
                                                      font.Underline ? "Underline" : font.Strikeout ? "LineThrough" : "None",
                                                      textAlign,
                                                      color,
                                                      backgroundColor
                                                  },
                                      ItemsElementName = new[]
                                                             {
                                                                 ItemsChoiceType5.FontFamily,
                                                                 ItemsChoiceType5.FontSize,
                                                                 ItemsChoiceType5.FontWeight,
                                                                 ItemsChoiceType5.FontStyle,
                                                                 ItemsChoiceType5.TextDecoration,
                                                                 ItemsChoiceType5.TextAlign,
                                                                 ItemsChoiceType5.Color,
                                                                 ItemsChoiceType5.BackgroundColor
                                                             }
                                  };
            return style;
        }

        private static string GetImageFileName(string fileName)
        {
            if (fileName == null)
            {
                return null;
            }

            StringBuilder newFileName = new StringBuilder();
            // Prefixes the path with file: to form the external image value; for example, logo.png
            // becomes "file:logo.png". A null path stays null.
            newFileName.AppendFormat("file:{0}", fileName);

            return newFileName.ToString();
        }

        /// <summary>
        /// Widths are computed per column of InputData, in order. When their total is below the
        /// printable width, the leftover is split evenly; for example, a printable 6.5 inches with
        /// three columns summing to 3.5 adds 1.0 to each. When the total already exceeds the
        /// printable width, the widths are kept and nothing is shrunk.
        /// </summary>
        private double[] CalculateColumnWidth()
        {
            int columnCount = InputData.Columns.Count;
            double[] columnWidth = new double[columnCount];
            int i = 0;
            double calWitdh = 0;

            foreach (DataColumn column in InputData.Columns)
            {
                columnWidth[i] = GetColumnMaxWidth(column);
                calWitdh += columnWidth[i];
                i++;
            }
            double pageWidth;
            double pageHight;
            ApplyPageOrientation(Theme, out pageWidth, out pageHight);
            double allColumnWidth = pageWidth - (Theme.Margins.Left + Theme.Margins.Right);
            if (calWitdh < allColumnWidth)
            {
                // Divides by SelectedFields.Count, which equals the column count because
                // GenerateRdl fills SelectedFields from the same columns.
                double remainPercent = (allColumnWidth - calWitdh) / SelectedFields.Count;
                for (i = 0; i < columnWidth.LongLength; i++)
                {
                    columnWidth[i] += remainPercent;
                }
            }
            return columnWidth;
        }

        private double GetColumnMaxWidth(DataColumn column)
        {
            // The column width is the larger of the column name length and the data length,
            // scaled by the body font size, plus an offset of 0.4 inch.
            // Strings longer than 20 are capped at 20 (50 for the Error column).
            int length = 0;
            // Two characters are added to the header name length as padding.
            int colNameWidth = column.ColumnName.Length + 2;
            if (column.DataType == typeof(string))
            {
                if (column.MaxLength > 20)
                {
                    length = column.ColumnName == "Error" ? 50 : 20;
                }
                else
                {
                    // A string column with no length limit has MaxLength -1, so the name width
                    // decides.
                    length = column.MaxLength;
                }
            }
            if (column.DataType == typeof(byte))
            {
                length = 1;
            }
            if (column.DataType == typeof(int))
            {
                // The digit count of int.MaxValue, which is 10.
                length = int.MaxValue.ToString(new CultureInfo("en-US", false)).Length;
            }
            if (column.DataType == typeof(Guid))
            {
                // The default Guid text form is 36 characters.
                length = Guid.NewGuid().ToString().Length;
            }
            if (column.DataType == typeof(DateTime))
            {
                // Follows the current culture's date and time format, so this width can vary
                // between machines.
                length = DateTime.Now.ToString().Length;
            }
            double temp;
            // Example with body font size 8.25: a string column "Name" with MaxLength 50 gives a
            // length of 20 against a name width of 6. That yields 20 × 8.25 / 100 = 1.65, plus 0.4
            // for 2.05 inches. Types not listed keep length 0, so the name width is used.
            temp = colNameWidth >= length ? colNameWidth * Theme.BodyFont.Size / 100f :length * Theme.BodyFont.Size / 100f;
            temp += 0.4;
            return temp;
        }
    }
}
