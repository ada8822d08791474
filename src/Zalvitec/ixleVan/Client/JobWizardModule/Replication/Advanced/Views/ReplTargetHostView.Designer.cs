using Zalvitec.Windows.Forms;
using Zalvitec.Windows.Forms.Controls;
using Infragistics.Win.UltraWinToolbars;
namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Views
{
    partial class ReplTargetHostView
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
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            this._panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txtPreseed = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.label1 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.btnPreseed = new System.Windows.Forms.Button();
            this._txtVmName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this._lbltargetNameCaption = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this._selectTargetHostGrid = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this._groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.panelHideGrid = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this._panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPreseed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtVmName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._selectTargetHostGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupBox1)).BeginInit();
            this._groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _panel1
            // 
            this._panel1.BackColor = System.Drawing.Color.LightSteelBlue;
            this._panel1.Controls.Add(this.tableLayoutPanel1);
            this._panel1.Controls.Add(this.btnPreseed);
            this._panel1.Controls.Add(this._txtVmName);
            this._panel1.Controls.Add(this._lbltargetNameCaption);
            this._panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this._panel1.Location = new System.Drawing.Point(0, 0);
            this._panel1.Name = "_panel1";
            this._panel1.Size = new System.Drawing.Size(593, 35);
            this._panel1.TabIndex = 18;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.txtPreseed, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(284, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(272, 21);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // txtPreseed
            // 
            this.txtPreseed.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtPreseed.Enabled = false;
            this.txtPreseed.Location = new System.Drawing.Point(106, 0);
            this.txtPreseed.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.txtPreseed.Name = "txtPreseed";
            appearance1.ForeColor = System.Drawing.Color.Silver;
            this.txtPreseed.NullTextAppearance = appearance1;
            this.txtPreseed.ShowInkButton = Infragistics.Win.ShowInkButton.OnDemand;
            this.txtPreseed.Size = new System.Drawing.Size(163, 21);
            this.txtPreseed.TabIndex = 8;
            // 
            // label1
            // 
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Bottom";
            this.label1.Appearance = appearance2;
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Right;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 14);
            this.label1.TabIndex = 7;
            this.label1.Text = "Preseed VM UUID";
            // 
            // btnPreseed
            // 
            this.btnPreseed.Location = new System.Drawing.Point(562, 5);
            this.btnPreseed.Name = "btnPreseed";
            this.btnPreseed.Size = new System.Drawing.Size(26, 22);
            this.btnPreseed.TabIndex = 6;
            this.btnPreseed.Text = "....";
            this.btnPreseed.UseVisualStyleBackColor = true;
            this.btnPreseed.Click += new System.EventHandler(this.bntPreseed_Click);
            // 
            // _txtVmName
            // 
            this._txtVmName.Location = new System.Drawing.Point(133, 5);
            this._txtVmName.Name = "_txtVmName";
            appearance3.ForeColor = System.Drawing.Color.Silver;
            this._txtVmName.NullTextAppearance = appearance3;
            this._txtVmName.ShowInkButton = Infragistics.Win.ShowInkButton.OnDemand;
            this._txtVmName.Size = new System.Drawing.Size(155, 21);
            this._txtVmName.TabIndex = 5;
            this._txtVmName.Text = "textBox1";
            // 
            // _lbltargetNameCaption
            // 
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Bottom";
            this._lbltargetNameCaption.Appearance = appearance4;
            this._lbltargetNameCaption.Location = new System.Drawing.Point(6, 3);
            this._lbltargetNameCaption.Name = "_lbltargetNameCaption";
            this._lbltargetNameCaption.Size = new System.Drawing.Size(129, 19);
            this._lbltargetNameCaption.TabIndex = 4;
            this._lbltargetNameCaption.Text = "Target VM Name";
            // 
            // _selectTargetHostGrid
            // 
            this._selectTargetHostGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.BorderColor = System.Drawing.Color.Silver;
            this._selectTargetHostGrid.DisplayLayout.Appearance = appearance5;
            this._selectTargetHostGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this._selectTargetHostGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._selectTargetHostGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this._selectTargetHostGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            appearance15.BackColor = System.Drawing.Color.White;
            appearance15.BackColor2 = System.Drawing.Color.Lavender;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance15.BorderColor = System.Drawing.Color.Blue;
            this._selectTargetHostGrid.DisplayLayout.GroupByBox.Appearance = appearance15;
            appearance31.BackColor = System.Drawing.Color.White;
            appearance31.BackColor2 = System.Drawing.Color.Lavender;
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance31.BorderColor = System.Drawing.Color.Blue;
            this._selectTargetHostGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance31;
            this._selectTargetHostGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._selectTargetHostGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance32.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this._selectTargetHostGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance32;
            this._selectTargetHostGrid.DisplayLayout.MaxColScrollRegions = 1;
            this._selectTargetHostGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this._selectTargetHostGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._selectTargetHostGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._selectTargetHostGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance33.BackColor = System.Drawing.SystemColors.Window;
            this._selectTargetHostGrid.DisplayLayout.Override.CardAreaAppearance = appearance33;
            appearance34.BorderColor = System.Drawing.Color.Silver;
            appearance34.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._selectTargetHostGrid.DisplayLayout.Override.CellAppearance = appearance34;
            this._selectTargetHostGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this._selectTargetHostGrid.DisplayLayout.Override.CellPadding = 0;
            appearance35.BackColor = System.Drawing.Color.White;
            appearance35.BackColor2 = System.Drawing.Color.Lavender;
            appearance35.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance35.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance35.BorderColor = System.Drawing.Color.Blue;
            this._selectTargetHostGrid.DisplayLayout.Override.GroupByRowAppearance = appearance35;
            appearance36.TextHAlignAsString = "Left";
            this._selectTargetHostGrid.DisplayLayout.Override.HeaderAppearance = appearance36;
            this._selectTargetHostGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._selectTargetHostGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance37.BackColor = System.Drawing.Color.WhiteSmoke;
            this._selectTargetHostGrid.DisplayLayout.Override.RowAlternateAppearance = appearance37;
            appearance38.BorderColor = System.Drawing.Color.Silver;
            this._selectTargetHostGrid.DisplayLayout.Override.RowAppearance = appearance38;
            this._selectTargetHostGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this._selectTargetHostGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance39.BackColor = System.Drawing.SystemColors.ControlLight;
            this._selectTargetHostGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance39;
            this._selectTargetHostGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this._selectTargetHostGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._selectTargetHostGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._selectTargetHostGrid.Location = new System.Drawing.Point(6, 19);
            this._selectTargetHostGrid.Name = "_selectTargetHostGrid";
            this._selectTargetHostGrid.Size = new System.Drawing.Size(581, 546);
            this._selectTargetHostGrid.TabIndex = 0;
            this._selectTargetHostGrid.Text = "grid1";
            // 
            // _groupBox1
            // 
            this._groupBox1.Controls.Add(this._selectTargetHostGrid);
            this._groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBox1.Location = new System.Drawing.Point(0, 35);
            this._groupBox1.Name = "_groupBox1";
            this._groupBox1.Size = new System.Drawing.Size(593, 571);
            this._groupBox1.TabIndex = 19;
            this._groupBox1.Text = "Select Target Host";
            // 
            // panelHideGrid
            // 
            this.panelHideGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHideGrid.Location = new System.Drawing.Point(0, 0);
            this.panelHideGrid.Name = "panelHideGrid";
            this.panelHideGrid.Size = new System.Drawing.Size(593, 606);
            this.panelHideGrid.TabIndex = 20;
            // 
            // ReplTargetHostView
            // 
            this.AccessibleDescription = "Please select a host for this replication job.";
            this.AccessibleName = "Select Target Host";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._groupBox1);
            this.Controls.Add(this._panel1);
            this.Controls.Add(this.panelHideGrid);
            this.Name = "ReplTargetHostView";
            this.Size = new System.Drawing.Size(593, 606);
            this._panel1.ResumeLayout(false);
            this._panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPreseed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtVmName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._selectTargetHostGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupBox1)).EndInit();
            this._groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel _panel1;
        private TextBox _txtVmName;
        private Label _lbltargetNameCaption;
        private Grid _selectTargetHostGrid;
        private GroupBox _groupBox1;
        private TextBox txtPreseed;
        private Label label1;
        private System.Windows.Forms.Button btnPreseed;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Panel panelHideGrid;
    }
}
