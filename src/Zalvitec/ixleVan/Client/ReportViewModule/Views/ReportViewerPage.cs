/*
 * Shows one report in an embedded ReportViewer and handles printing, page setup and saving for it.
 * The presenter generates a report definition stream, and the report's output data is bound to it
 * under the data source name MyData. The presenter's ReportDTO theme holds page size, margins and
 * orientation. PageSetup writes the user's choices into that theme and reloads the report, and
 * Export reads the same theme to build the EMF device info used for printing. Printing renders
 * every page into in-memory metafile streams, then PrintPage draws them one by one, using
 * _currentPageIndex as the cursor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Reporting.WinForms;
using Zalvitec.ixleVan.Client.ReportViewModule.Interfaces;
using Zalvitec.ixleVan.Client.ReportViewModule.Presenters;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Reports;

namespace Zalvitec.ixleVan.Client.ReportViewModule.Views
{
  public partial class ReportViewerPage : UserControl, IReportViewerPage
  {
    private const string MyData = "MyData";
    /// <summary>
    /// Set through the Presenter property, which also points the presenter back at this view.
    /// </summary>
    private ReportViewerPagePresenter _presenter;
    /// <summary>
    /// Tracks the print-layout toggle state. It starts false, so the first PrintLayout call
    /// switches to print layout.
    /// </summary>
    private bool _printLayout;
    /// <summary>
    /// Index of the next EMF stream for PrintPage to draw. PrintReport resets it to 0 before each
    /// print run.
    /// </summary>
    private int _currentPageIndex;
    /// <summary>
    /// One stream per rendered page, in render order. Export fills it, and PrintReport's finally
    /// block closes and clears it.
    /// </summary>
    private IList<Stream> _streams;

    public ReportViewerPage()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The ObjectBuilder container fills this property with a new presenter, and the setter wires
    /// the presenter's View back to this page.
    /// </summary>
    [CreateNew]
    public ReportViewerPagePresenter Presenter
    {
      get { return _presenter; }
      set
      {
        _presenter = value;
        _presenter.View = this;
      }
    }

    #region IReportViewerPageView Members
    public void ShowReport(ReportDTO report)
    {
      // Stored first so that printing, page setup and saving later read the same DTO, even if
      // generating the definition fails.
      Presenter.ReportDTO = report;
      try
      {
        // The definition is generated for the PDF export type and is also used for on-screen
        // display. A null stream leaves the viewer showing its previous content.
        MemoryStream rdlcStream = _presenter.GenerateRdlc(report, ReportExportType.PDF);
        if (rdlcStream != null)
        {
          // The viewer stays hidden while it is reset and reloaded, and is shown again only after
          // RefreshReport succeeds. Display mode and zoom go back to Normal at 100%, so a reload
          // also ends print layout in the viewer.
          reportViewer.Visible = false;
          reportViewer.Reset();
          reportViewer.SetDisplayMode(DisplayMode.Normal);
          reportViewer.ZoomMode = ZoomMode.Percent;
          reportViewer.ZoomPercent = 100;                                 
          reportViewer.LocalReport.DataSources.Clear();
          reportViewer.LocalReport.EnableExternalImages = true;
          reportViewer.LocalReport.LoadReportDefinition(rdlcStream);         
          reportViewer.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource(MyData, report.Report.OutputData));
          reportViewer.RefreshReport();

          reportViewer.Visible = true;
        }
      }
      catch (Exception exc)
      {
          // Exceptions are logged and swallowed, so callers get no signal that the report failed
          // to show.
          Zalvitec.Logging.Logger.Get().WriteError("RVP show exception: {0}", exc.Message);
          Zalvitec.Logging.Logger.Get().WriteError(exc);
      }

    }

    public void PrintReport()
    {
      try
      {
          var pr = new PrintDocument();
          // Only landscape is set explicitly. Otherwise the printer's default orientation applies.
          if (Presenter.ReportDTO.Theme.Orientation == PageOrientation.Landscape)
          {
              pr.DefaultPageSettings.Landscape = true;
          }
        pr.PrintPage += PrintPage;
        //allow user to choose printer from dialog
        PrintDialog pd = new PrintDialog();
        pd.Document = pr;

        // Pages are rendered only after the user confirms a printer. The index must be 0 before
        // Print, because PrintPage reads it on its first callback. Returning early when no pages
        // exist still runs the finally block.
        if (pd.ShowDialog() == DialogResult.OK)
        {
          Export(reportViewer.LocalReport);
          _currentPageIndex = 0;
          if (_streams == null || _streams.Count == 0)
          {
            return;
          }
          pr.Print();
        }
      }
      catch (Win32Exception e)
      {
        // Win32 errors during printing are logged only, while any other failure shows a message
        // box.
        string message = string.Format("{0}: {1}", ixleVanCommonStrings.XPSDocumentWriterException, e.Message);

        Zalvitec.Logging.Logger.Get().WriteMessage(message);
      }
      catch
      {
        MessageBox.Show(ixleVanCommonStrings.CannotPrintReport);
      }
      finally
      {
        if (_streams != null)
        {
          foreach (Stream stream in _streams)
          {
            stream.Close();
          }
          // Nulling the list means a later CreateStream call fails unless Export first creates a
          // new list.
          _streams = null;
        }
      }
    }

    public void PrintLayout()
    {
      // Each call flips the mode. Switching back to Normal restores 100% zoom, because FullPage
      // zoom only applies in print layout.
      _printLayout = !_printLayout;

      if (_printLayout)
      {
        reportViewer.SetDisplayMode(DisplayMode.PrintLayout);
        reportViewer.ZoomMode = ZoomMode.FullPage;
      }
      else
      {
        reportViewer.SetDisplayMode(DisplayMode.Normal);
        reportViewer.ZoomMode = ZoomMode.Percent;
        reportViewer.ZoomPercent = 100;
      }    
    }

    public void PageSetup()
    {
      pageSetupDialog.PrinterSettings = new PrinterSettings();
      PageSettings ps = new PageSettings(pageSetupDialog.PrinterSettings);
      pageSetupDialog.PageSettings = new PageSettings();
      pageSetupDialog.PageSettings = ps;
      // The dialog is seeded with the report's default margins and paper size rather than the
      // printer's defaults.
      pageSetupDialog.PageSettings.Margins = reportViewer.LocalReport.GetDefaultPageSettings().Margins;
      pageSetupDialog.PageSettings.PaperSize = reportViewer.LocalReport.GetDefaultPageSettings().PaperSize;
      try
      {
        if (pageSetupDialog.ShowDialog() == DialogResult.OK)
        {
          // PaperSize and Margins are in hundredths of an inch, so dividing by 100 gives inches.
          // For example, a width of 850 becomes 8.5, and a margin of 100 becomes 1.0.
          double width = pageSetupDialog.PageSettings.PaperSize.Width / 100.00;
          double height = pageSetupDialog.PageSettings.PaperSize.Height / 100.00;
          bool orientation = pageSetupDialog.PageSettings.Landscape;
          double leftMargin = pageSetupDialog.PageSettings.Margins.Left / 100.00;
          double rightMargin = pageSetupDialog.PageSettings.Margins.Right / 100.00;
          double topMargin = pageSetupDialog.PageSettings.Margins.Top / 100.00;
          double bottomMargin = pageSetupDialog.PageSettings.Margins.Bottom / 100.00;

          ReportDTO rDTO = Presenter.ReportDTO;
          rDTO.Theme.PageSize.Height = height;
          rDTO.Theme.PageSize.Width = width;
          rDTO.Theme.Orientation = (orientation == true) ?
                                      PageOrientation.Landscape : PageOrientation.Portrait;
          rDTO.Theme.Margins.Left = leftMargin;
          rDTO.Theme.Margins.Right = rightMargin;
          rDTO.Theme.Margins.Top = topMargin;
          rDTO.Theme.Margins.Bottom = bottomMargin;

          // Reloading regenerates the definition from the updated theme, so the new page size
          // shows on screen and is used by the next Export.
          ShowReport(rDTO);

        }
      }
      catch (System.Exception)
      {
        MessageBox.Show(ixleVanCommonStrings.CannotSetUpThePage);
      }
    }

    public void SaveReport(ReportExportType reportType)
    {
      // Any type other than PDF gets the Excel extension and filter.
      saveFileDialog.DefaultExt = (reportType == ReportExportType.PDF) ? "pdf" : "xls";
      saveFileDialog.Filter = (reportType == ReportExportType.PDF) ? "PDF file(*.pdf)|*.pdf" : "Excel file(*.xls)|*.xls";
      saveFileDialog.AddExtension = true;
      saveFileDialog.InitialDirectory = @"C:\"; 
      try
      {
        if (saveFileDialog.ShowDialog() == DialogResult.OK)
        {
          string fileName = saveFileDialog.FileName;
          try
          {
            // Excel output needs a definition generated for the Excel type, so the viewer is
            // reloaded with it before rendering. Afterwards, ShowReport restores the PDF-type
            // definition for display.
            if (reportType == ReportExportType.Excel)
            {
              MemoryStream rdlcStream = Presenter.GenerateRdlc(Presenter.ReportDTO, reportType);
              if(rdlcStream!=null)
              {
                reportViewer.Reset();
                reportViewer.LocalReport.LoadReportDefinition(rdlcStream);                  
                reportViewer.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource(MyData, Presenter.ReportDTO.Report.OutputData));
              }
            }
            string mimeType;
            string encoding;
            string extension;
            string[] streamids;
            Warning[] warnings;

            // The format name comes from localized strings. Passing null device info uses the
            // renderer's defaults.
            byte[] buffer = reportViewer.LocalReport.Render(
                                (reportType == ReportExportType.PDF) ? ixleVanCommonStrings.PDF : ixleVanCommonStrings.Excel, null,
                                 out mimeType, out encoding, out extension,
                                 out streamids, out warnings);

            // FileMode.Create overwrites an existing file with the same name.
            using (FileStream outputStream = new FileStream(fileName, FileMode.Create))
            {
              outputStream.Write(buffer, 0, buffer.Length);
              outputStream.Close();
            }
            if (reportType == ReportExportType.Excel)
            {
              ShowReport(Presenter.ReportDTO);
            }
          }
          catch (Exception ex)
          {
            Zalvitec.Logging.Logger.Get().WriteError("RVP save exception: {0}", ex.Message);
            Zalvitec.Logging.Logger.Get().WriteError(ex);
            // The exception is rethrown after logging so that the outer catch shows the failure
            // message to the user.
            throw;
          }
        }
      }
      catch (System.Exception)
      {
        MessageBox.Show(ixleVanCommonStrings.CannotSaveTheReport);
      }
    }
    #endregion

    /// <summary>
    /// Render calls this once per page. The name, extension, encoding, MIME type and seek flag are
    /// ignored. Each stream is appended to _streams, so its list index equals its page order.
    /// _streams must already exist, which Export ensures.
    /// </summary>
    private Stream CreateStream(string name, string fileNameExtension,
                    Encoding encoding, string mimeType, bool willSeek)
    {
      Stream stream = new MemoryStream();
      _streams.Add(stream);
      return stream;
    }

    private void Export(LocalReport report)
    {
      // Sizes come from the theme in inches. The invariant culture keeps a decimal point in the
      // XML, so the device info reads "8.5in" and never "8,5in".
      string deviceInfo = "<DeviceInfo>" +
                          "  <OutputFormat>EMF</OutputFormat>" +
                          "  <PageWidth>" + Presenter.ReportDTO.Theme.PageSize.Width.ToString(CultureInfo.InvariantCulture) + "in</PageWidth>" +
                          "  <PageHeight>" + Presenter.ReportDTO.Theme.PageSize.Height.ToString(CultureInfo.InvariantCulture) + "in</PageHeight>" +
                          "  <MarginTop>" + Presenter.ReportDTO.Theme.Margins.Top.ToString(CultureInfo.InvariantCulture) + "in</MarginTop>" +
                          "  <MarginLeft>" + Presenter.ReportDTO.Theme.Margins.Left.ToString(CultureInfo.InvariantCulture) + "in</MarginLeft>" +
                          "  <MarginRight>" + Presenter.ReportDTO.Theme.Margins.Right.ToString(CultureInfo.InvariantCulture) + "in</MarginRight>" +
                          "  <MarginBottom>" + Presenter.ReportDTO.Theme.Margins.Bottom.ToString(CultureInfo.InvariantCulture) + "in</MarginBottom>" +
                          "</DeviceInfo>";
      Warning[] warnings;
      _streams = new List<Stream>();
      report.Render(ixleVanCommonStrings.Image, deviceInfo, CreateStream, out warnings);
      foreach (Stream stream in _streams)
      {
        // Rendering leaves each stream positioned at its end, so each one is rewound before
        // Metafile reads it.
        stream.Position = 0;
      }
    }
    
    private void PrintPage(object sender, PrintPageEventArgs ev)
    {
      // Each callback draws one page, scaled to the full page bounds. With 3 streams, the
      // callbacks draw indexes 0, 1 and 2. After the third, the index is 3, and HasMorePages
      // becomes false because 3 < 3 fails.
      Metafile mfile = new Metafile(_streams[_currentPageIndex]);
      ev.Graphics.DrawImage(mfile, ev.PageBounds);
      _currentPageIndex++;
        
        ev.HasMorePages = _currentPageIndex < _streams.Count;
    }

  }
}
