namespace Zalvitec.ixleVan.Client.Shell
{
    partial class ResourceInfoDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResourceInfoDialog));
            this.panel1 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.lblDescription = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblTitle = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.panel2 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.btnRefresh = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.btnClose = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.grdResources = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.resourcesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.resourceManagerDTOBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdResources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourcesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourceManagerDTOBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::Zalvitec.ixleVan.Client.Shell.Properties.Resources.Banner2500x159;
            this.panel1.Controls.Add(this.lblDescription);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(862, 52);
            this.panel1.TabIndex = 0;
            // 
            // lblDescription
            // 
            appearance1.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.lblDescription.Appearance = appearance1;
            this.lblDescription.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblDescription.Location = new System.Drawing.Point(12, 23);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(366, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Provides a summary of resources currently being used by ixleVan.";
            // 
            // lblTitle
            // 
            appearance2.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.lblTitle.Appearance = appearance2;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(12, 7);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(371, 16);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Resources in use";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnRefresh);
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 360);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(862, 48);
            this.panel2.TabIndex = 0;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(692, 13);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 26);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(773, 13);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 26);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grdResources
            // 
            this.grdResources.DataSource = this.resourcesBindingSource;
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdResources.DisplayLayout.Appearance = appearance3;
            this.grdResources.DisplayLayout.MaxRowScrollRegions = 1;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdResources.DisplayLayout.Override.ActiveCellAppearance = appearance4;
            appearance5.BackColor = System.Drawing.SystemColors.Highlight;
            appearance5.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdResources.DisplayLayout.Override.ActiveRowAppearance = appearance5;
            this.grdResources.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.grdResources.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.grdResources.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.grdResources.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdResources.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BorderColor = System.Drawing.Color.Silver;
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdResources.DisplayLayout.Override.CellAppearance = appearance6;
            this.grdResources.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdResources.DisplayLayout.Override.CellPadding = 0;
            appearance7.TextHAlignAsString = "Left";
            this.grdResources.DisplayLayout.Override.HeaderAppearance = appearance7;
            this.grdResources.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdResources.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.grdResources.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.Never;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            this.grdResources.DisplayLayout.Override.RowAppearance = appearance8;
            this.grdResources.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance9.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdResources.DisplayLayout.Override.TemplateAddRowAppearance = appearance9;
            this.grdResources.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdResources.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdResources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdResources.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grdResources.Location = new System.Drawing.Point(0, 52);
            this.grdResources.Name = "grdResources";
            this.grdResources.Size = new System.Drawing.Size(862, 308);
            this.grdResources.TabIndex = 1;
            // 
            // resourcesBindingSource
            // 
            this.resourcesBindingSource.AllowNew = false;
            this.resourcesBindingSource.DataMember = "Resources";
            this.resourcesBindingSource.DataSource = this.resourceManagerDTOBindingSource;
            // 
            // resourceManagerDTOBindingSource
            // 
            this.resourceManagerDTOBindingSource.DataSource = typeof(Zalvitec.ixleVan.Facade.Jobs.ResourceManagerDTO);
            // 
            // ResourceInfoDialog
            // 
            this.AcceptButton = this.btnRefresh;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(862, 408);
            this.Controls.Add(this.grdResources);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResourceInfoDialog";
            this.Text = "Resource Information";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ResourceInfoDialog_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdResources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourcesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourceManagerDTOBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.Panel panel1;
        private Zalvitec.Windows.Forms.Controls.Panel panel2;
        private Zalvitec.Windows.Forms.Controls.Button btnRefresh;
        private Zalvitec.Windows.Forms.Controls.Button btnClose;
        private Zalvitec.Windows.Forms.Controls.Grid grdResources;
        private Zalvitec.Windows.Forms.Controls.Label lblDescription;
        private Zalvitec.Windows.Forms.Controls.Label lblTitle;
        private System.Windows.Forms.BindingSource resourcesBindingSource;
        private System.Windows.Forms.BindingSource resourceManagerDTOBindingSource;
    }
}
