namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Views {
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinGrid;
    using Zalvitec.Windows.Forms.Controls;
    
    
    public partial class VirtualMachineExcludeView {
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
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
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VirtualMachineExcludeView));
            this.virtualMachineGrid = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.errorAPIFailGroupBox = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.apiRefreshButton = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.errorAPIdescription = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.labelHostError = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.virtualMachineGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorAPIFailGroupBox)).BeginInit();
            this.errorAPIFailGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // virtualMachineGrid
            // 
            this.virtualMachineGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            appearance.BackColor = System.Drawing.SystemColors.Window;
            appearance.BorderColor = System.Drawing.Color.Silver;
            this.virtualMachineGrid.DisplayLayout.Appearance = appearance;
            this.virtualMachineGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.virtualMachineGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.virtualMachineGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.virtualMachineGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.virtualMachineGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.virtualMachineGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.virtualMachineGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.virtualMachineGrid.DisplayLayout.Override.CellAppearance = appearance8;
            this.virtualMachineGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.virtualMachineGrid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.virtualMachineGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.virtualMachineGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.virtualMachineGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.virtualMachineGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.virtualMachineGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this.virtualMachineGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.virtualMachineGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.virtualMachineGrid.Location = new System.Drawing.Point(4, 4);
            this.virtualMachineGrid.Name = "virtualMachineGrid";
            this.virtualMachineGrid.Size = new System.Drawing.Size(580, 356);
            this.virtualMachineGrid.TabIndex = 0;
            this.virtualMachineGrid.Text = "grid1";
            this.virtualMachineGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.virtualMachineGrid_KeyDown);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.errorAPIFailGroupBox);
            this.groupBox1.Controls.Add(this.virtualMachineGrid);
            this.groupBox1.Controls.Add(this.labelHostError);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(590, 366);
            this.groupBox1.TabIndex = 1;
            // 
            // errorAPIFailGroupBox
            // 
            this.errorAPIFailGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.errorAPIFailGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.UltraFlat;
            this.errorAPIFailGroupBox.Controls.Add(this.apiRefreshButton);
            this.errorAPIFailGroupBox.Controls.Add(this.errorAPIdescription);
            this.errorAPIFailGroupBox.ForeColor = System.Drawing.SystemColors.InfoText;
            appearance13.FontData.BoldAsString = "False";
            appearance13.ForeColor = System.Drawing.Color.DarkRed;
            this.errorAPIFailGroupBox.HeaderAppearance = appearance13;
            this.errorAPIFailGroupBox.Location = new System.Drawing.Point(6, 279);
            this.errorAPIFailGroupBox.Name = "errorAPIFailGroupBox";
            this.errorAPIFailGroupBox.Size = new System.Drawing.Size(578, 81);
            this.errorAPIFailGroupBox.TabIndex = 4;
            this.errorAPIFailGroupBox.Text = "Connection Error";
            // 
            // apiRefreshButton
            // 
            this.apiRefreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.apiRefreshButton.Location = new System.Drawing.Point(497, 53);
            this.apiRefreshButton.Name = "apiRefreshButton";
            this.apiRefreshButton.Size = new System.Drawing.Size(75, 23);
            this.apiRefreshButton.TabIndex = 1;
            this.apiRefreshButton.Text = "Refresh";
            this.apiRefreshButton.Click += new System.EventHandler(this.apiRefreshButton_Click);
            // 
            // errorAPIdescription
            // 
            this.errorAPIdescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.errorAPIdescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorAPIdescription.Location = new System.Drawing.Point(4, 17);
            this.errorAPIdescription.Name = "errorAPIdescription";
            this.errorAPIdescription.Size = new System.Drawing.Size(570, 46);
            this.errorAPIdescription.TabIndex = 0;
            // 
            // labelHostError
            // 
            this.labelHostError.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelHostError.Location = new System.Drawing.Point(3, 0);
            this.labelHostError.Name = "labelHostError";
            this.labelHostError.Size = new System.Drawing.Size(584, 363);
            this.labelHostError.TabIndex = 3;
            this.labelHostError.Visible = false;
            // 
            // VirtualMachineExcludeView
            // 
            this.AccessibleDescription = "Please select the virtual machines to exclude from this backup job.";
            this.AccessibleName = "Virtual Machine Exclusion";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "VirtualMachineExcludeView";
            this.Size = new System.Drawing.Size(590, 366);
            ((System.ComponentModel.ISupportInitialize)(this.virtualMachineGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorAPIFailGroupBox)).EndInit();
            this.errorAPIFailGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
        #endregion
    }
}
