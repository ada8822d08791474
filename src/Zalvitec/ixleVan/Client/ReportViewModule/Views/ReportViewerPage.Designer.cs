namespace Zalvitec.ixleVan.Client.ReportViewModule.Views
{
  partial class ReportViewerPage
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.reportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
      this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
      this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
      this.SuspendLayout();
      // 
      // reportViewer
      // 
      this.reportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.reportViewer.Location = new System.Drawing.Point(0, 0);
      this.reportViewer.Name = "reportViewer";
      this.reportViewer.ShowBackButton = false;
      this.reportViewer.ShowDocumentMapButton = false;
      this.reportViewer.ShowExportButton = false;
      this.reportViewer.ShowPrintButton = false;
      this.reportViewer.ShowRefreshButton = false;
      this.reportViewer.Size = new System.Drawing.Size(462, 440);
      this.reportViewer.TabIndex = 0;
      // 
      // ReportViewerPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.reportViewer);
      this.Name = "ReportViewerPage";
      this.Size = new System.Drawing.Size(462, 440);
      this.ResumeLayout(false);
    }

    #endregion

    private Microsoft.Reporting.WinForms.ReportViewer reportViewer;
    private System.Windows.Forms.SaveFileDialog saveFileDialog;
    private System.Windows.Forms.PageSetupDialog pageSetupDialog;
  }
}
