namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.Views
{
    partial class QuestionnairePage2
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbarAddRemoveFiles = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbarAddRemoveFiles");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAdd = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRemove = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAdd_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRemove_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            this.grpBoxScreenshots = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.panelScreenshotVideo = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.gridScreenshotVideo = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.toolBarManagerFiles = new Zalvitec.Windows.Forms.Controls.ToolBarManager(this.components);
            this.QuestionnairePage2_Fill_Panel = new System.Windows.Forms.Panel();
            this._QuestionnairePage2_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._QuestionnairePage2_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._QuestionnairePage2_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._QuestionnairePage2_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxScreenshots)).BeginInit();
            this.grpBoxScreenshots.SuspendLayout();
            this.panelScreenshotVideo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridScreenshotVideo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManagerFiles)).BeginInit();
            this.QuestionnairePage2_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxScreenshots
            // 
            this.grpBoxScreenshots.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxScreenshots.Controls.Add(this.panelScreenshotVideo);
            this.grpBoxScreenshots.Location = new System.Drawing.Point(3, 3);
            this.grpBoxScreenshots.Name = "grpBoxScreenshots";
            this.grpBoxScreenshots.Size = new System.Drawing.Size(556, 429);
            this.grpBoxScreenshots.TabIndex = 8;
            // 
            // panelScreenshotVideo
            // 
            this.panelScreenshotVideo.Controls.Add(this.gridScreenshotVideo);
            this.panelScreenshotVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelScreenshotVideo.Location = new System.Drawing.Point(3, 0);
            this.panelScreenshotVideo.Name = "panelScreenshotVideo";
            this.panelScreenshotVideo.Size = new System.Drawing.Size(550, 426);
            this.panelScreenshotVideo.TabIndex = 1;
            // 
            // gridScreenshotVideo
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridScreenshotVideo.DisplayLayout.Appearance = appearance1;
            this.gridScreenshotVideo.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridScreenshotVideo.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridScreenshotVideo.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridScreenshotVideo.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridScreenshotVideo.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridScreenshotVideo.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridScreenshotVideo.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridScreenshotVideo.DisplayLayout.MaxColScrollRegions = 1;
            this.gridScreenshotVideo.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridScreenshotVideo.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridScreenshotVideo.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.gridScreenshotVideo.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.gridScreenshotVideo.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridScreenshotVideo.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridScreenshotVideo.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridScreenshotVideo.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.gridScreenshotVideo.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.gridScreenshotVideo.DisplayLayout.Override.CellAppearance = appearance8;
            this.gridScreenshotVideo.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridScreenshotVideo.DisplayLayout.Override.CellPadding = 0;
            this.gridScreenshotVideo.DisplayLayout.Override.FixedRowIndicator = Infragistics.Win.UltraWinGrid.FixedRowIndicator.None;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.gridScreenshotVideo.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.gridScreenshotVideo.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.gridScreenshotVideo.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.gridScreenshotVideo.DisplayLayout.Override.RowAppearance = appearance11;
            this.gridScreenshotVideo.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.gridScreenshotVideo.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridScreenshotVideo.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.gridScreenshotVideo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridScreenshotVideo.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridScreenshotVideo.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridScreenshotVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridScreenshotVideo.Location = new System.Drawing.Point(0, 0);
            this.gridScreenshotVideo.Name = "gridScreenshotVideo";
            this.gridScreenshotVideo.Size = new System.Drawing.Size(550, 426);
            this.gridScreenshotVideo.TabIndex = 5;
            this.gridScreenshotVideo.Text = "grid1";
            // 
            // toolBarManagerFiles
            // 
            this.toolBarManagerFiles.DesignerFlags = 0;
            this.toolBarManagerFiles.DockWithinContainer = this;
            this.toolBarManagerFiles.ShowFullMenusDelay = 500;
            ultraToolbarAddRemoveFiles.DockedColumn = 0;
            ultraToolbarAddRemoveFiles.DockedRow = 0;
            ultraToolbarAddRemoveFiles.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolAdd,
            buttonToolRemove});
            ultraToolbarAddRemoveFiles.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            ultraToolbarAddRemoveFiles.Text = "UltraToolbarAddRemoveFiles";
            this.toolBarManagerFiles.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbarAddRemoveFiles});
            this.toolBarManagerFiles.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            appearance13.Image = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.bug;
            buttonToolAdd_.SharedProps.AppearancesSmall.Appearance = appearance13;
            buttonToolAdd_.SharedProps.Caption = "Add";
            buttonToolAdd_.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance14.Image = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.bug;
            buttonToolRemove_.SharedProps.AppearancesSmall.Appearance = appearance14;
            buttonToolRemove_.SharedProps.Caption = "Remove";
            buttonToolRemove_.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            this.toolBarManagerFiles.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonToolAdd_,
            buttonToolRemove_});
            this.toolBarManagerFiles.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolBarManagerFiles_ToolClick);
            // 
            // QuestionnairePage2_Fill_Panel
            // 
            this.QuestionnairePage2_Fill_Panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.QuestionnairePage2_Fill_Panel.Controls.Add(this.grpBoxScreenshots);
            this.QuestionnairePage2_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.QuestionnairePage2_Fill_Panel.Location = new System.Drawing.Point(0, 23);
            this.QuestionnairePage2_Fill_Panel.Name = "QuestionnairePage2_Fill_Panel";
            this.QuestionnairePage2_Fill_Panel.Size = new System.Drawing.Size(562, 435);
            this.QuestionnairePage2_Fill_Panel.TabIndex = 0;
            // 
            // _QuestionnairePage2_Toolbars_Dock_Area_Left
            // 
            this._QuestionnairePage2_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._QuestionnairePage2_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._QuestionnairePage2_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._QuestionnairePage2_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._QuestionnairePage2_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 23);
            this._QuestionnairePage2_Toolbars_Dock_Area_Left.Name = "_QuestionnairePage2_Toolbars_Dock_Area_Left";
            this._QuestionnairePage2_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 435);
            this._QuestionnairePage2_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolBarManagerFiles;
            // 
            // _QuestionnairePage2_Toolbars_Dock_Area_Right
            // 
            this._QuestionnairePage2_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._QuestionnairePage2_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._QuestionnairePage2_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._QuestionnairePage2_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._QuestionnairePage2_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(562, 23);
            this._QuestionnairePage2_Toolbars_Dock_Area_Right.Name = "_QuestionnairePage2_Toolbars_Dock_Area_Right";
            this._QuestionnairePage2_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 435);
            this._QuestionnairePage2_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolBarManagerFiles;
            // 
            // _QuestionnairePage2_Toolbars_Dock_Area_Top
            // 
            this._QuestionnairePage2_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._QuestionnairePage2_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._QuestionnairePage2_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._QuestionnairePage2_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._QuestionnairePage2_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._QuestionnairePage2_Toolbars_Dock_Area_Top.Name = "_QuestionnairePage2_Toolbars_Dock_Area_Top";
            this._QuestionnairePage2_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(562, 23);
            this._QuestionnairePage2_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolBarManagerFiles;
            // 
            // _QuestionnairePage2_Toolbars_Dock_Area_Bottom
            // 
            this._QuestionnairePage2_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._QuestionnairePage2_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._QuestionnairePage2_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._QuestionnairePage2_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._QuestionnairePage2_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 458);
            this._QuestionnairePage2_Toolbars_Dock_Area_Bottom.Name = "_QuestionnairePage2_Toolbars_Dock_Area_Bottom";
            this._QuestionnairePage2_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(562, 0);
            this._QuestionnairePage2_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolBarManagerFiles;
            // 
            // QuestionnairePage2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.QuestionnairePage2_Fill_Panel);
            this.Controls.Add(this._QuestionnairePage2_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._QuestionnairePage2_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._QuestionnairePage2_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._QuestionnairePage2_Toolbars_Dock_Area_Bottom);
            this.Name = "QuestionnairePage2";
            this.Size = new System.Drawing.Size(562, 458);
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxScreenshots)).EndInit();
            this.grpBoxScreenshots.ResumeLayout(false);
            this.panelScreenshotVideo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridScreenshotVideo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManagerFiles)).EndInit();
            this.QuestionnairePage2_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.GroupBox grpBoxScreenshots;
        private Zalvitec.Windows.Forms.Controls.Panel panelScreenshotVideo;
        private Zalvitec.Windows.Forms.Controls.Grid gridScreenshotVideo;
        private Zalvitec.Windows.Forms.Controls.ToolBarManager toolBarManagerFiles;
        private System.Windows.Forms.Panel QuestionnairePage2_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _QuestionnairePage2_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _QuestionnairePage2_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _QuestionnairePage2_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _QuestionnairePage2_Toolbars_Dock_Area_Bottom;
    }
}
