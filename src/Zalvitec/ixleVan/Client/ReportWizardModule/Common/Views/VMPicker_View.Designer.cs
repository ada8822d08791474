namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views
{
    partial class VMPicker_View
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
            this.gridviewVirtualMachines = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.buttonUnSetAllMachines = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.buttonSetAllMachines = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridviewVirtualMachines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridviewVirtualMachines
            // 
            this.gridviewVirtualMachines.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.Color.Silver;
            this.gridviewVirtualMachines.DisplayLayout.Appearance = appearance1;
            this.gridviewVirtualMachines.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridviewVirtualMachines.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridviewVirtualMachines.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gridviewVirtualMachines.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridviewVirtualMachines.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridviewVirtualMachines.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridviewVirtualMachines.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridviewVirtualMachines.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridviewVirtualMachines.DisplayLayout.MaxColScrollRegions = 1;
            this.gridviewVirtualMachines.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridviewVirtualMachines.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridviewVirtualMachines.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.gridviewVirtualMachines.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.gridviewVirtualMachines.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinBand;
            this.gridviewVirtualMachines.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridviewVirtualMachines.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.gridviewVirtualMachines.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridviewVirtualMachines.DisplayLayout.Override.CellAppearance = appearance8;
            this.gridviewVirtualMachines.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridviewVirtualMachines.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.gridviewVirtualMachines.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.gridviewVirtualMachines.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.gridviewVirtualMachines.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridviewVirtualMachines.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.gridviewVirtualMachines.DisplayLayout.Override.RowAppearance = appearance11;
            this.gridviewVirtualMachines.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridviewVirtualMachines.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.gridviewVirtualMachines.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridviewVirtualMachines.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridviewVirtualMachines.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridviewVirtualMachines.Location = new System.Drawing.Point(6, 3);
            this.gridviewVirtualMachines.Name = "gridviewVirtualMachines";
            this.gridviewVirtualMachines.Size = new System.Drawing.Size(643, 407);
            this.gridviewVirtualMachines.SuppressHeaderContextMenu = true;
            this.gridviewVirtualMachines.TabIndex = 0;
            this.gridviewVirtualMachines.Text = "grid1";
            this.gridviewVirtualMachines.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gridviewVirtualMachines_CellChange);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gridviewVirtualMachines);
            this.groupBox1.Controls.Add(this.buttonUnSetAllMachines);
            this.groupBox1.Controls.Add(this.buttonSetAllMachines);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(655, 416);
            this.groupBox1.TabIndex = 26;
            // 
            // buttonUnSetAllMachines
            // 
            this.buttonUnSetAllMachines.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ToolbarButton;
            this.buttonUnSetAllMachines.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonUnSetAllMachines.Location = new System.Drawing.Point(105, 3);
            this.buttonUnSetAllMachines.Name = "buttonUnSetAllMachines";
            this.buttonUnSetAllMachines.Size = new System.Drawing.Size(88, 22);
            this.buttonUnSetAllMachines.TabIndex = 30;
            this.buttonUnSetAllMachines.Text = "Deselect All VMs";
            this.buttonUnSetAllMachines.Visible = false;
            this.buttonUnSetAllMachines.Click += new System.EventHandler(this.buttonUnSetAllMachines_Click);
            // 
            // buttonSetAllMachines
            // 
            this.buttonSetAllMachines.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ToolbarButton;
            this.buttonSetAllMachines.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSetAllMachines.Location = new System.Drawing.Point(6, 3);
            this.buttonSetAllMachines.Name = "buttonSetAllMachines";
            this.buttonSetAllMachines.Size = new System.Drawing.Size(93, 22);
            this.buttonSetAllMachines.TabIndex = 29;
            this.buttonSetAllMachines.Text = "Select All VMs";
            this.buttonSetAllMachines.Visible = false;
            this.buttonSetAllMachines.Click += new System.EventHandler(this.buttonSetAllMachines_Click);
            // 
            // VMPicker_View
            // 
            this.AccessibleDescription = "Select the virtual machines to report on.";
            this.AccessibleName = "Virtual Machine Selection";
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.groupBox1);
            this.Name = "VMPicker_View";
            this.Size = new System.Drawing.Size(655, 416);
            ((System.ComponentModel.ISupportInitialize)(this.gridviewVirtualMachines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.Grid gridviewVirtualMachines;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.Windows.Forms.Controls.Button buttonSetAllMachines;
        private Zalvitec.Windows.Forms.Controls.Button buttonUnSetAllMachines;

    }
}
