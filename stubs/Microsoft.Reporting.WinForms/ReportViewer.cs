// Stand-in for Microsoft.Reporting.WinForms (the Report Viewer control, Microsoft Report Viewer 2008/2010), not served by any registry:
// a plain renderer that shows the report's data sources as plain tables (as its definition's table lays them out) and exports them to a file.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode
    {
        Normal,
        PrintLayout
    }

    public enum ZoomMode
    {
        FullPage,
        PageWidth,
        Percent
    }

    /// <summary>A named data source of the report: a DataTable (or any list a grid can bind).</summary>
    public class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    /// <summary>A problem met while rendering.</summary>
    public class Warning
    {
        public Warning(string code, string message)
        {
            Code = code;
            Message = message;
        }

        public string Code { get; private set; }
        public string Message { get; private set; }
    }

    /// <summary>The viewer: one plain grid per data source of its LocalReport, shown on RefreshReport.</summary>
    public class ReportViewer : UserControl
    {
        private readonly FlowLayoutPanel _tables = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };

        public ReportViewer()
        {
            LocalReport = new LocalReport();
            ZoomMode = ZoomMode.Percent;
            ZoomPercent = 100;
            Controls.Add(_tables);
        }

        public LocalReport LocalReport { get; private set; }
        public DisplayMode DisplayMode { get; private set; }
        public ZoomMode ZoomMode { get; set; }
        public int ZoomPercent { get; set; }
        public bool ShowBackButton { get; set; }
        public bool ShowDocumentMapButton { get; set; }
        public bool ShowExportButton { get; set; }
        public bool ShowPrintButton { get; set; }
        public bool ShowRefreshButton { get; set; }

        public void SetDisplayMode(DisplayMode mode)
        {
            DisplayMode = mode;
        }

        /// <summary>Back to an empty report.</summary>
        public void Reset()
        {
            LocalReport = new LocalReport();
            _tables.Controls.Clear();
        }

        public void RefreshReport()
        {
            _tables.Controls.Clear();
            foreach (ReportDataSource source in LocalReport.DataSources)
            {
                _tables.Controls.Add(new Label { Text = source.Name, AutoSize = true });
                var grid = new DataGridView
                {
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                    Width = Math.Max(ClientSize.Width - 25, 100),
                    Height = Math.Max(ClientSize.Height - 40, 100),
                    DataSource = (object)LocalReport.Rendered(source) ?? source.Value
                };
                _tables.Controls.Add(grid);
            }
        }
    }
}
