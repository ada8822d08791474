#pragma warning disable 1591

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Views
{
    partial class ReplPreseedView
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
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            this._groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this._selectTargetHostGrid = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.virtualMachineGrid = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.buttonClear = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.Buttons.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._groupBox1)).BeginInit();
            this._groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._selectTargetHostGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.virtualMachineGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.groupBox1);
            this.GroupBox.Size = new System.Drawing.Size(323, 399);
            // 
            // Header
            // 
            this.Header.Image = global::Zalvitec.ixleVan.Client.JobWizardModule.Properties.Resources.Wizard48x48;
            this.Header.Size = new System.Drawing.Size(323, 48);
            // 
            // Buttons
            // 
            this.Buttons.Location = new System.Drawing.Point(0, 447);
            this.Buttons.Size = new System.Drawing.Size(323, 48);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(145, 12);
            this.buttonOK.Size = new System.Drawing.Size(75, 26);
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(222, 12);
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonClear);
            this.panel1.Location = new System.Drawing.Point(18, 2);
            this.panel1.Size = new System.Drawing.Size(300, 46);
            this.panel1.Controls.SetChildIndex(this.buttonClear, 0);
            this.panel1.Controls.SetChildIndex(this.buttonCancel, 0);
            this.panel1.Controls.SetChildIndex(this.buttonOK, 0);
            // 
            // _groupBox1
            // 
            this._groupBox1.Controls.Add(this._selectTargetHostGrid);
            this._groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBox1.Location = new System.Drawing.Point(0, 0);
            this._groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._groupBox1.Name = "_groupBox1";
            this._groupBox1.Size = new System.Drawing.Size(323, 495);
            this._groupBox1.TabIndex = 21;
            this._groupBox1.Text = "Select Preseed Virtual Machine";
            // 
            // _selectTargetHostGrid
            // 
            this._selectTargetHostGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.Color.Silver;
            this._selectTargetHostGrid.DisplayLayout.Appearance = appearance1;
            this._selectTargetHostGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this._selectTargetHostGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._selectTargetHostGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this._selectTargetHostGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackColor2 = System.Drawing.Color.Lavender;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance2.BorderColor = System.Drawing.Color.Blue;
            this._selectTargetHostGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BackColor2 = System.Drawing.Color.Lavender;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance3.BorderColor = System.Drawing.Color.Blue;
            this._selectTargetHostGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this._selectTargetHostGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._selectTargetHostGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColorAlpha = Infragistics.Win.Alpha.Opaque;
            this._selectTargetHostGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this._selectTargetHostGrid.DisplayLayout.MaxColScrollRegions = 1;
            this._selectTargetHostGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this._selectTargetHostGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._selectTargetHostGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._selectTargetHostGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            this._selectTargetHostGrid.DisplayLayout.Override.CardAreaAppearance = appearance5;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            appearance13.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._selectTargetHostGrid.DisplayLayout.Override.CellAppearance = appearance13;
            this._selectTargetHostGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this._selectTargetHostGrid.DisplayLayout.Override.CellPadding = 0;
            appearance16.BackColor = System.Drawing.Color.White;
            appearance16.BackColor2 = System.Drawing.Color.Lavender;
            appearance16.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance16.BorderColor = System.Drawing.Color.Blue;
            this._selectTargetHostGrid.DisplayLayout.Override.GroupByRowAppearance = appearance16;
            appearance17.TextHAlignAsString = "Left";
            this._selectTargetHostGrid.DisplayLayout.Override.HeaderAppearance = appearance17;
            this._selectTargetHostGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this._selectTargetHostGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance18.BackColor = System.Drawing.Color.WhiteSmoke;
            this._selectTargetHostGrid.DisplayLayout.Override.RowAlternateAppearance = appearance18;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            this._selectTargetHostGrid.DisplayLayout.Override.RowAppearance = appearance23;
            this._selectTargetHostGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this._selectTargetHostGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance25.BackColor = System.Drawing.SystemColors.ControlLight;
            this._selectTargetHostGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance25;
            this._selectTargetHostGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._selectTargetHostGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._selectTargetHostGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._selectTargetHostGrid.Location = new System.Drawing.Point(6, 23);
            this._selectTargetHostGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._selectTargetHostGrid.Name = "_selectTargetHostGrid";
            this._selectTargetHostGrid.Size = new System.Drawing.Size(306, 464);
            this._selectTargetHostGrid.TabIndex = 0;
            this._selectTargetHostGrid.Text = "grid1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.virtualMachineGrid);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(1, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(316, 398);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.Text = "Select Preseed Virtual Machine";
            // 
            // virtualMachineGrid
            // 
            this.virtualMachineGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance27.BackColor = System.Drawing.SystemColors.Window;
            appearance27.BorderColor = System.Drawing.Color.Silver;
            this.virtualMachineGrid.DisplayLayout.Appearance = appearance27;
            this.virtualMachineGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.virtualMachineGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.virtualMachineGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.virtualMachineGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            appearance28.BackColor = System.Drawing.Color.White;
            appearance28.BackColor2 = System.Drawing.Color.Lavender;
            appearance28.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance28.BorderColor = System.Drawing.Color.Blue;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.Appearance = appearance28;
            appearance29.BackColor = System.Drawing.Color.White;
            appearance29.BackColor2 = System.Drawing.Color.Lavender;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance29.BorderColor = System.Drawing.Color.Blue;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance29;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance30.BackColorAlpha = Infragistics.Win.Alpha.Opaque;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance30;
            this.virtualMachineGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.virtualMachineGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.virtualMachineGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.virtualMachineGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.virtualMachineGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance31.BackColor = System.Drawing.SystemColors.Window;
            this.virtualMachineGrid.DisplayLayout.Override.CardAreaAppearance = appearance31;
            appearance32.BorderColor = System.Drawing.Color.Silver;
            appearance32.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.virtualMachineGrid.DisplayLayout.Override.CellAppearance = appearance32;
            this.virtualMachineGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.virtualMachineGrid.DisplayLayout.Override.CellPadding = 0;
            appearance33.BackColor = System.Drawing.Color.White;
            appearance33.BackColor2 = System.Drawing.Color.Lavender;
            appearance33.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance33.BorderColor = System.Drawing.Color.Blue;
            this.virtualMachineGrid.DisplayLayout.Override.GroupByRowAppearance = appearance33;
            appearance34.TextHAlignAsString = "Left";
            this.virtualMachineGrid.DisplayLayout.Override.HeaderAppearance = appearance34;
            this.virtualMachineGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.virtualMachineGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance35.BackColor = System.Drawing.Color.WhiteSmoke;
            this.virtualMachineGrid.DisplayLayout.Override.RowAlternateAppearance = appearance35;
            appearance36.BackColor = System.Drawing.Color.White;
            appearance36.BorderColor = System.Drawing.Color.Silver;
            this.virtualMachineGrid.DisplayLayout.Override.RowAppearance = appearance36;
            this.virtualMachineGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.virtualMachineGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance37.BackColor = System.Drawing.SystemColors.ControlLight;
            this.virtualMachineGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance37;
            this.virtualMachineGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.virtualMachineGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.virtualMachineGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.virtualMachineGrid.Location = new System.Drawing.Point(6, 20);
            this.virtualMachineGrid.Name = "virtualMachineGrid";
            this.virtualMachineGrid.Size = new System.Drawing.Size(304, 372);
            this.virtualMachineGrid.TabIndex = 0;
            this.virtualMachineGrid.Text = "grid1";
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(5, 12);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(138, 26);
            this.buttonClear.TabIndex = 3;
            this.buttonClear.Text = "No Preseed";
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // ReplPreseedView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(323, 495);
            this.Controls.Add(this._groupBox1);
            this.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.Name = "ReplPreseedView";
            this.Text = "";
            this.Controls.SetChildIndex(this._groupBox1, 0);
            this.Controls.SetChildIndex(this.Header, 0);
            this.Controls.SetChildIndex(this.Buttons, 0);
            this.Controls.SetChildIndex(this.GroupBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.Buttons.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._groupBox1)).EndInit();
            this._groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._selectTargetHostGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.virtualMachineGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.GroupBox _groupBox1;
        private Zalvitec.Windows.Forms.Controls.Grid _selectTargetHostGrid;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.Windows.Forms.Controls.Grid virtualMachineGrid;
        private Zalvitec.Windows.Forms.Controls.Button buttonClear;
    }
}
