namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views
{
    partial class ConfirmationView
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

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
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.checkboxPower = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.confirmationGrid = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.dsVAConfirmation = new System.Data.DataSet();
            this.dtParentTable = new System.Data.DataTable();
            this.dcParentID = new System.Data.DataColumn();
            this.dcParentName = new System.Data.DataColumn();
            this.dcParentValue = new System.Data.DataColumn();
            this.dtChildTable = new System.Data.DataTable();
            this.ParentID = new System.Data.DataColumn();
            this.dcChildID = new System.Data.DataColumn();
            this.dcChildName = new System.Data.DataColumn();
            this.dcChildValue = new System.Data.DataColumn();
            this.dtGrandChildTable = new System.Data.DataTable();
            this.ChildID = new System.Data.DataColumn();
            this.dcGrandChildID = new System.Data.DataColumn();
            this.dcGrandChildValue = new System.Data.DataColumn();
            this.dcGrandChildName = new System.Data.DataColumn();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkboxPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmationGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsVAConfirmation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtParentTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtChildTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrandChildTable)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkboxPower);
            this.groupBox1.Controls.Add(this.confirmationGrid);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(323, 412);
            this.groupBox1.TabIndex = 0;
            // 
            // checkboxPower
            // 
            this.checkboxPower.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkboxPower.BackColor = System.Drawing.Color.Transparent;
            this.checkboxPower.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkboxPower.Location = new System.Drawing.Point(6, 378);
            this.checkboxPower.Name = "checkboxPower";
            this.checkboxPower.Size = new System.Drawing.Size(311, 28);
            this.checkboxPower.TabIndex = 1;
            this.checkboxPower.Text = "Power on the VA after Finish is clicked";
            // 
            // confirmationGrid
            // 
            this.confirmationGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.confirmationGrid.DisplayLayout.Appearance = appearance1;
            this.confirmationGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.confirmationGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.confirmationGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.confirmationGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.confirmationGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.confirmationGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.confirmationGrid.DisplayLayout.InterBandSpacing = 0;
            this.confirmationGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.confirmationGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.confirmationGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.confirmationGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.confirmationGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.confirmationGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.confirmationGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.confirmationGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.confirmationGrid.DisplayLayout.Override.CellAppearance = appearance8;
            this.confirmationGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.confirmationGrid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.confirmationGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.confirmationGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.confirmationGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.confirmationGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.confirmationGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this.confirmationGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.confirmationGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.confirmationGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.confirmationGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.confirmationGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.confirmationGrid.Location = new System.Drawing.Point(6, 12);
            this.confirmationGrid.Name = "confirmationGrid";
            this.confirmationGrid.Size = new System.Drawing.Size(311, 363);
            this.confirmationGrid.TabIndex = 0;
            // 
            // dsVAConfirmation
            // 
            this.dsVAConfirmation.DataSetName = "dsConfirmation";
            this.dsVAConfirmation.Relations.AddRange(new System.Data.DataRelation[] {
            new System.Data.DataRelation("Relation1", "ParentTable", "ChildTable", new string[] {
                        "colParentID"}, new string[] {
                        "colParentID"}, false),
            new System.Data.DataRelation("Relation2", "ChildTable", "GrandChildTable", new string[] {
                        "colChildID"}, new string[] {
                        "colChildID"}, false)});
            this.dsVAConfirmation.Tables.AddRange(new System.Data.DataTable[] {
            this.dtParentTable,
            this.dtChildTable,
            this.dtGrandChildTable});
            // 
            // dtParentTable
            // 
            this.dtParentTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcParentID,
            this.dcParentName,
            this.dcParentValue});
            this.dtParentTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "colParentID"}, false)});
            this.dtParentTable.TableName = "ParentTable";
            // 
            // dcParentID
            // 
            this.dcParentID.Caption = "Parent ID";
            this.dcParentID.ColumnMapping = System.Data.MappingType.Hidden;
            this.dcParentID.ColumnName = "colParentID";
            this.dcParentID.DataType = typeof(int);
            // 
            // dcParentName
            // 
            this.dcParentName.Caption = "Parent Name";
            this.dcParentName.ColumnName = "colParentName";
            // 
            // dcParentValue
            // 
            this.dcParentValue.Caption = "Parent Value";
            this.dcParentValue.ColumnName = "colParentValue";
            // 
            // dtChildTable
            // 
            this.dtChildTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.ParentID,
            this.dcChildID,
            this.dcChildName,
            this.dcChildValue});
            this.dtChildTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.ForeignKeyConstraint("Relation1", "ParentTable", new string[] {
                        "colParentID"}, new string[] {
                        "colParentID"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade),
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "colChildID"}, false)});
            this.dtChildTable.TableName = "ChildTable";
            // 
            // ParentID
            // 
            this.ParentID.Caption = "Parent ID";
            this.ParentID.ColumnName = "colParentID";
            this.ParentID.DataType = typeof(int);
            // 
            // dcChildID
            // 
            this.dcChildID.Caption = "Child ID";
            this.dcChildID.ColumnMapping = System.Data.MappingType.Hidden;
            this.dcChildID.ColumnName = "colChildID";
            this.dcChildID.DataType = typeof(int);
            // 
            // dcChildName
            // 
            this.dcChildName.Caption = "Child Name";
            this.dcChildName.ColumnName = "colChildName";
            // 
            // dcChildValue
            // 
            this.dcChildValue.Caption = "Child Value";
            this.dcChildValue.ColumnName = "colChildValue";
            // 
            // dtGrandChildTable
            // 
            this.dtGrandChildTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.ChildID,
            this.dcGrandChildID,
            this.dcGrandChildValue,
            this.dcGrandChildName});
            this.dtGrandChildTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.ForeignKeyConstraint("Relation2", "ChildTable", new string[] {
                        "colChildID"}, new string[] {
                        "colChildID"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
            this.dtGrandChildTable.TableName = "GrandChildTable";
            // 
            // ChildID
            // 
            this.ChildID.Caption = "Child ID";
            this.ChildID.ColumnName = "colChildID";
            this.ChildID.DataType = typeof(int);
            // 
            // dcGrandChildID
            // 
            this.dcGrandChildID.Caption = "Grand Child ID";
            this.dcGrandChildID.ColumnName = "colGrandChildID";
            this.dcGrandChildID.DataType = typeof(int);
            // 
            // dcGrandChildValue
            // 
            this.dcGrandChildValue.Caption = "Grand Child Value";
            this.dcGrandChildValue.ColumnName = "colGrandChildValue";
            // 
            // dcGrandChildName
            // 
            this.dcGrandChildName.Caption = "Grand Child Name";
            this.dcGrandChildName.ColumnName = "colGrandChildName";
            // 
            // ConfirmationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ConfirmationView";
            this.Size = new System.Drawing.Size(323, 412);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkboxPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmationGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsVAConfirmation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtParentTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtChildTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrandChildTable)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.Windows.Forms.Controls.Checkbox checkboxPower;
        private Zalvitec.Windows.Forms.Controls.Grid confirmationGrid;
        private System.Data.DataSet dsVAConfirmation;
        private System.Data.DataTable dtParentTable;
        private System.Data.DataColumn dcParentID;
        private System.Data.DataColumn dcParentName;
        private System.Data.DataColumn dcParentValue;
        private System.Data.DataTable dtChildTable;
        private System.Data.DataColumn dcChildID;
        private System.Data.DataColumn dcChildName;
        private System.Data.DataColumn dcChildValue;
        private System.Data.DataTable dtGrandChildTable;
        private System.Data.DataColumn dcGrandChildID;
        private System.Data.DataColumn dcGrandChildValue;
        private System.Data.DataColumn dcGrandChildName;
        private System.Data.DataColumn ParentID;
        private System.Data.DataColumn ChildID;
    }
}
