namespace Zalvitec.ixleVan.Client.ReportViewModule.Views
{
  partial class ReportViewerView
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
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ReportTabContext");
      Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PopupMenuTool1");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
      this.tabControl = new Zalvitec.Windows.Forms.Controls.TabControl(this.components);
      this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
      this.toolBarManager1 = new Zalvitec.Windows.Forms.Controls.ToolBarManager(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
      this.tabControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.toolBarManager1)).BeginInit();
      this.SuspendLayout();
      // 
      // tabControl
      // 
      this.tabControl.Controls.Add(this.ultraTabSharedControlsPage1);
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.Name = "tabControl";
      this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
      this.tabControl.TabIndex = 2;
      this.tabControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabControl_MouseDown);
      this.tabControl.ActiveTabChanged += new Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventHandler(this.tabControl_ActiveTabChanged);
      this.tabControl.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.tabControl_SelectedTabChanged);
      // 
      // ultraTabSharedControlsPage1
      // 
      this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(1, 20);
      this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
      this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(543, 532);
      // 
      // toolBarManager1
      // 
      this.toolBarManager1.DesignerFlags = 1;
      this.toolBarManager1.DockWithinContainer = this;
      this.toolBarManager1.ShowFullMenusDelay = 500;
      ultraToolbar1.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Floating;
      ultraToolbar1.FloatingLocation = new System.Drawing.Point(695, 257);
      ultraToolbar1.FloatingSize = new System.Drawing.Size(100, 20);
      ultraToolbar1.Text = "ReportTabContext";
      ultraToolbar1.Visible = false;
      this.toolBarManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
      popupMenuTool1.SharedProps.Caption = "PopupMenuTool1";
      popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1});
      buttonTool2.SharedProps.Caption = "Close";
      this.toolBarManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            buttonTool2});
      this.toolBarManager1.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.toolBarManager1_BeforeToolbarListDropdown);
      // 
      // ReportViewerView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.tabControl);
      this.Name = "ReportViewerView";
      this.Size = new System.Drawing.Size(547, 555);
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
      this.tabControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.toolBarManager1)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private Zalvitec.Windows.Forms.Controls.TabControl tabControl;
    private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
    private Zalvitec.Windows.Forms.Controls.ToolBarManager toolBarManager1;
  }
}
