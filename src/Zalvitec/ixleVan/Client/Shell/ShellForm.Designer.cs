using Infragistics.Win.UltraWinDock;
using Microsoft.Practices.CompositeUI.WinForms;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.Shell
{
    partial class ShellForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AutoHideControl _ShellFormAutoHideControl;
        private DeckWorkspace MainWorkspace;
        private Zalvitec.Windows.Forms.Controls.StatusBar statusBar;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Form_Toolbars_Dock_Area_Left;
        private Infragistics.Practices.CompositeUI.WinForms.UltraToolbarsManagerWorkspace mainUltraToolbarsManagerWorkspace;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Form_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Form_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Form_Toolbars_Dock_Area_Bottom;
        private DeckWorkspace LeftDeckWS;
        private Zalvitec.Windows.Forms.Controls.GroupBox OutlookContainer;
        private Zalvitec.Windows.Forms.Controls.GroupBox WSContainer;
        private System.Windows.Forms.SplitContainer splitContainer1;
        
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel5 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel6 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel8 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel9 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar MainMenu = new Infragistics.Win.UltraWinToolbars.UltraToolbar("tlbMain");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool Tools_Menu_File = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool Tools_Menu_Help = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool toolFile = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool toolSupportLog = new Infragistics.Win.UltraWinToolbars.ButtonTool("SupportLog");
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Exit = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool toolView = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool toolHelp = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Help_Contents = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpContents");
            Infragistics.Win.UltraWinToolbars.ButtonTool toolReportABug = new Infragistics.Win.UltraWinToolbars.ButtonTool("Report a Bug");
            Infragistics.Win.UltraWinToolbars.ButtonTool toolLicense = new Infragistics.Win.UltraWinToolbars.ButtonTool("Licensing");
            Infragistics.Win.UltraWinToolbars.ButtonTool toolAbout = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.ButtonTool toolHelpXPToolbarButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpButton");
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Help_About = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Help_License = new Infragistics.Win.UltraWinToolbars.ButtonTool("Licensing");
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Exit2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Help_Contents2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HelpContents");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Help_ReportABug = new Infragistics.Win.UltraWinToolbars.ButtonTool("Report a Bug");
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Help_SupportLog = new Infragistics.Win.UltraWinToolbars.ButtonTool("SupportLog");
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Help_WhatsNew = new Infragistics.Win.UltraWinToolbars.ButtonTool("WhatsNew");
            Infragistics.Win.UltraWinToolbars.ButtonTool toolWhatsNew = new Infragistics.Win.UltraWinToolbars.ButtonTool("WhatsNew");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShellForm));
            this.MainWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.statusBar = new Zalvitec.Windows.Forms.Controls.StatusBar(this.components);
            this.mainUltraToolbarsManagerWorkspace = new Infragistics.Practices.CompositeUI.WinForms.UltraToolbarsManagerWorkspace(this.components);
            this._Form_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Form_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Form_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Form_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ShellFormAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.LeftDeckWS = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.OutlookContainer = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.WSContainer = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.mainUltraToolbarsManagerWorkspace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutlookContainer)).BeginInit();
            this.OutlookContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WSContainer)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainWorkspace
            // 
            this.MainWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainWorkspace.Location = new System.Drawing.Point(0, 81);
            this.MainWorkspace.Name = "MainWorkspace";
            this.MainWorkspace.Size = new System.Drawing.Size(1020, 655);
            this.MainWorkspace.TabIndex = 7;
            this.MainWorkspace.Text = "MainWorkspace";
            // 
            // statusBar
            // 
            this.statusBar.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005Toolbox;
            this.statusBar.Location = new System.Drawing.Point(0, 704);
            this.statusBar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.statusBar.Name = "statusBar";
            ultraStatusPanel1.Key = "Message";
            ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            appearance7.Image = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.ServerChart16x16;
            appearance7.ImageHAlign = Infragistics.Win.HAlign.Center;
            ultraStatusPanel2.Appearance = appearance7;
            ultraStatusPanel2.Key = "ResourceUsageDialog";
            ultraStatusPanel2.Width = 30;
            appearance9.Image = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.ServiceLogging16x16;
            appearance9.ImageHAlign = Infragistics.Win.HAlign.Center;
            ultraStatusPanel5.Appearance = appearance9;
            ultraStatusPanel5.Enabled = false;
            ultraStatusPanel5.Key = "SeviceSupportLogging";
            ultraStatusPanel5.ToolTipText = "Serivce Support Logging";
            ultraStatusPanel5.Width = 30;
            appearance10.Image = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.ClientLogging16x16;
            appearance10.ImageHAlign = Infragistics.Win.HAlign.Center;
            ultraStatusPanel6.Appearance = appearance10;
            ultraStatusPanel6.Enabled = false;
            ultraStatusPanel6.Key = "ClientSupportLogging";
            ultraStatusPanel6.ToolTipText = "Client Support Logging";
            ultraStatusPanel6.Width = 30;
            appearance12.Image = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.Job16x16;
            appearance12.TextHAlignAsString = "Center";
            ultraStatusPanel8.Appearance = appearance12;
            ultraStatusPanel8.Key = "CurrentJobs";
            ultraStatusPanel8.Text = "0";
            ultraStatusPanel8.ToolTipText = "Active Jobs Count";
            ultraStatusPanel8.Width = 50;
            appearance13.Image = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.Task16x16;
            appearance13.TextHAlignAsString = "Center";
            ultraStatusPanel9.Appearance = appearance13;
            ultraStatusPanel9.Key = "CurrentTasks";
            ultraStatusPanel9.Text = "0";
            ultraStatusPanel9.ToolTipText = "Active Tasks Count";
            ultraStatusPanel9.Width = 50;
            appearance14.Image = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.Accept16x16;
            appearance14.ImageHAlign = Infragistics.Win.HAlign.Center;
            ultraStatusPanel3.Appearance = appearance14;
            ultraStatusPanel3.Key = "Status";
            ultraStatusPanel3.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Button;
            ultraStatusPanel3.ToolTipText = "Click to reset status.";
            ultraStatusPanel3.Width = 25;
            this.statusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2,
            ultraStatusPanel5,
            ultraStatusPanel6,
            ultraStatusPanel8,
            ultraStatusPanel9,
            ultraStatusPanel3});
            this.statusBar.Size = new System.Drawing.Size(1008, 28);
            this.statusBar.TabIndex = 12;
            this.statusBar.ButtonClick += new Infragistics.Win.UltraWinStatusBar.PanelEventHandler(this.statusBar_ButtonClick);
            this.statusBar.PanelClick += new Infragistics.Win.UltraWinStatusBar.PanelClickEventHandler(this.statusBar_PanelClick);
            // 
            // mainUltraToolbarsManagerWorkspace
            // 
            this.mainUltraToolbarsManagerWorkspace.DesignerFlags = 1;
            this.mainUltraToolbarsManagerWorkspace.DockWithinContainer = this;
            this.mainUltraToolbarsManagerWorkspace.DockWithinContainerBaseType = typeof(Zalvitec.Windows.Forms.Form);
            this.mainUltraToolbarsManagerWorkspace.LockToolbars = true;
            this.mainUltraToolbarsManagerWorkspace.ShowFullMenusDelay = 500;
            MainMenu.DockedColumn = 0;
            MainMenu.DockedRow = 0;
            MainMenu.FloatingSize = new System.Drawing.Size(100, 46);
            MainMenu.IsMainMenuBar = true;
            MainMenu.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            Tools_Menu_File,
            Tools_Menu_Help});
            MainMenu.Text = "Main Menu";
            this.mainUltraToolbarsManagerWorkspace.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            MainMenu});
            this.mainUltraToolbarsManagerWorkspace.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.mainUltraToolbarsManagerWorkspace.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
            this.mainUltraToolbarsManagerWorkspace.ToolbarSettings.PaddingBottom = 3;
            this.mainUltraToolbarsManagerWorkspace.ToolbarSettings.PaddingTop = 3;
            toolFile.SharedProps.Caption = "&File";
            toolFile.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            tool_Exit});
            toolView.SharedProps.Caption = "&View";
            Tools_Menu_Help.SharedProps.Caption = "&Help";
            toolHelp.SharedProps.Caption = "&Help";
            toolHelp.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            tool_Help_Contents,
            toolSupportLog,
            toolReportABug,
            toolLicense,
            toolWhatsNew,
            toolAbout});
            appearance50.Image = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.Help16x16;
            toolHelpXPToolbarButton.SharedProps.AppearancesSmall.Appearance = appearance50;
            toolHelpXPToolbarButton.SharedProps.Caption = "&Help";
            toolHelpXPToolbarButton.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            appearance5.Image = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.information;
            tool_Help_About.SharedProps.AppearancesSmall.Appearance = appearance5;
            tool_Help_About.SharedProps.Caption = "&About Backup & Replication";
            tool_Help_License.SharedProps.Caption = "&License Information";
            tool_Exit2.SharedProps.Caption = "E&xit";
            appearance37.Image = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.Help16x16;
            tool_Help_Contents2.SharedProps.AppearancesSmall.Appearance = appearance37;
            tool_Help_Contents2.SharedProps.Caption = "&Help Contents";
            tool_Help_Contents2.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F1;
            appearance38.Image = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.bug;
            tool_Help_ReportABug.SharedProps.AppearancesSmall.Appearance = appearance38;
            tool_Help_ReportABug.SharedProps.Caption = "Report a &Bug";
            tool_Help_ReportABug.SharedProps.Visible = false;
            tool_Help_SupportLog.SharedProps.Caption = "Display Support Log";
            tool_Help_SupportLog.SharedProps.Visible = false;
            tool_Help_WhatsNew.SharedProps.Caption = "&What's New";
            tool_Help_WhatsNew.SharedProps.Visible = true;
            this.mainUltraToolbarsManagerWorkspace.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            toolFile,
            toolView,
            toolHelp,
            toolHelpXPToolbarButton,
            tool_Help_About,
            tool_Help_License,
            tool_Exit2,
            tool_Help_Contents2,
            tool_Help_ReportABug,
            tool_Help_SupportLog,
            tool_Help_WhatsNew});
            this.mainUltraToolbarsManagerWorkspace.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.mainUltraToolbarsManagerWorkspace_BeforeToolbarListDropdown);
            this.mainUltraToolbarsManagerWorkspace.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.mainUltraToolbarsManagerWorkspace_ToolClick);
            // 
            // _Form_Toolbars_Dock_Area_Left
            // 
            this._Form_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Form_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._Form_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._Form_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Form_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 54);
            this._Form_Toolbars_Dock_Area_Left.Name = "_Form_Toolbars_Dock_Area_Left";
            this._Form_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 650);
            this._Form_Toolbars_Dock_Area_Left.ToolbarsManager = this.mainUltraToolbarsManagerWorkspace;
            // 
            // _Form_Toolbars_Dock_Area_Right
            // 
            this._Form_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Form_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._Form_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._Form_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Form_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1008, 54);
            this._Form_Toolbars_Dock_Area_Right.Name = "_Form_Toolbars_Dock_Area_Right";
            this._Form_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 650);
            this._Form_Toolbars_Dock_Area_Right.ToolbarsManager = this.mainUltraToolbarsManagerWorkspace;
            // 
            // _Form_Toolbars_Dock_Area_Top
            // 
            this._Form_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Form_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._Form_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._Form_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Form_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._Form_Toolbars_Dock_Area_Top.Name = "_Form_Toolbars_Dock_Area_Top";
            this._Form_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1008, 54);
            this._Form_Toolbars_Dock_Area_Top.ToolbarsManager = this.mainUltraToolbarsManagerWorkspace;
            // 
            // _Form_Toolbars_Dock_Area_Bottom
            // 
            this._Form_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Form_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._Form_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._Form_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Form_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 704);
            this._Form_Toolbars_Dock_Area_Bottom.Name = "_Form_Toolbars_Dock_Area_Bottom";
            this._Form_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1008, 0);
            this._Form_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mainUltraToolbarsManagerWorkspace;
            // 
            // _ShellFormAutoHideControl
            // 
            this._ShellFormAutoHideControl.Font = new System.Drawing.Font("Trebuchet MS", 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            this._ShellFormAutoHideControl.Location = new System.Drawing.Point(0, 56);
            this._ShellFormAutoHideControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ShellFormAutoHideControl.Name = "_ShellFormAutoHideControl";
            this._ShellFormAutoHideControl.Size = new System.Drawing.Size(0, 675);
            this._ShellFormAutoHideControl.TabIndex = 6;
            // 
            // LeftDeckWS
            // 
            this.LeftDeckWS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LeftDeckWS.Location = new System.Drawing.Point(1, 0);
            this.LeftDeckWS.Name = "LeftDeckWS";
            this.LeftDeckWS.Size = new System.Drawing.Size(348, 649);
            this.LeftDeckWS.TabIndex = 0;
            this.LeftDeckWS.Text = "deckWorkspace1";
            // 
            // OutlookContainer
            // 
            this.OutlookContainer.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.OutlookContainer.Controls.Add(this.LeftDeckWS);
            this.OutlookContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OutlookContainer.Location = new System.Drawing.Point(0, 0);
            this.OutlookContainer.Name = "OutlookContainer";
            this.OutlookContainer.Size = new System.Drawing.Size(350, 650);
            this.OutlookContainer.TabIndex = 18;
            // 
            // WSContainer
            // 
            this.WSContainer.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
            this.WSContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WSContainer.Location = new System.Drawing.Point(0, 0);
            this.WSContainer.Name = "WSContainer";
            this.WSContainer.Size = new System.Drawing.Size(654, 650);
            this.WSContainer.TabIndex = 23;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 54);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.OutlookContainer);
            this.splitContainer1.Panel1MinSize = 150;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.WSContainer);
            this.splitContainer1.Size = new System.Drawing.Size(1008, 650);
            this.splitContainer1.SplitterDistance = 350;
            this.splitContainer1.TabIndex = 28;
            // 
            // ShellForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 732);
            this.Controls.Add(this._ShellFormAutoHideControl);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._Form_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._Form_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._Form_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._Form_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.statusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ShellForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ixleVan Backup & Replication";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ShellForm_Load);
            this.Shown += new System.EventHandler(this.ShellForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.mainUltraToolbarsManagerWorkspace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutlookContainer)).EndInit();
            this.OutlookContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.WSContainer)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
