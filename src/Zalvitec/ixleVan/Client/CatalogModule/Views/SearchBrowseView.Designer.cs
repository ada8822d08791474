namespace Zalvitec.ixleVan.Client.CatalogModule.Views
{
    partial class SearchBrowseView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchBrowseView));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Catalog search supports wildcard search using ' * ' and  ' ? '", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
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
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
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
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            this.header1 = new Zalvitec.Windows.Forms.Wizard.Header();
            this.groupBoxCriteria = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.buttonSearch = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.txtSearch = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.labelEnterName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.panelButtons = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.pagingToolbar = new System.Windows.Forms.ToolStrip();
            this.btnFirstPage = new System.Windows.Forms.ToolStripButton();
            this.btnPreviousPage = new System.Windows.Forms.ToolStripButton();
            this.lblPageNumber = new System.Windows.Forms.ToolStripLabel();
            this.btnNextPage = new System.Windows.Forms.ToolStripButton();
            this.btnLastPage = new System.Windows.Forms.ToolStripButton();
            this.buttonRestore = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.buttonFLR = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.buttonClose = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.contextMenuStripSearch = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.FLRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipManagerSearchBrowse = new Zalvitec.Windows.Forms.Controls.ToolTipManager(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.expandableGroupBox1 = new Zalvitec.Windows.Forms.Controls.ExpandableGroupBox(this.components);
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.gridAdvancedVM = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.gridAdvancedRepo = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.label1 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.groupBoxResults = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.gridSearchResults = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.bindingSourceCatalogSearch = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxCriteria)).BeginInit();
            this.groupBoxCriteria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.pagingToolbar.SuspendLayout();
            this.contextMenuStripSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.expandableGroupBox1)).BeginInit();
            this.expandableGroupBox1.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAdvancedVM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAdvancedRepo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxResults)).BeginInit();
            this.groupBoxResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSearchResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceCatalogSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // header1
            // 
            this.header1.BackColor = System.Drawing.SystemColors.Window;
            this.header1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("header1.BackgroundImage")));
            this.header1.CausesValidation = false;
            this.header1.Description = "Use this form to search and browse for Savepoints that contain the files and folders that you're looking for. Restore operation can be launched from items in the results pane.";
            this.header1.Dock = System.Windows.Forms.DockStyle.Top;
            this.header1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.header1.Image = global::Zalvitec.ixleVan.Client.CatalogModule.Properties.Resources.Catalog32x32;
            this.header1.Location = new System.Drawing.Point(0, 0);
            this.header1.MaximumSize = new System.Drawing.Size(10000, 64);
            this.header1.MinimumSize = new System.Drawing.Size(0, 64);
            this.header1.Name = "header1";
            this.header1.Padding = new System.Windows.Forms.Padding(8, 6, 4, 4);
            this.header1.PageCount = "Page Count";
            this.header1.Size = new System.Drawing.Size(793, 64);
            this.header1.TabIndex = 6;
            this.header1.Title = "Catalog Search & Browse";
            // 
            // groupBoxCriteria
            // 
            this.groupBoxCriteria.Controls.Add(this.buttonSearch);
            this.groupBoxCriteria.Controls.Add(this.txtSearch);
            this.groupBoxCriteria.Controls.Add(this.labelEnterName);
            this.groupBoxCriteria.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxCriteria.Location = new System.Drawing.Point(0, 64);
            this.groupBoxCriteria.Name = "groupBoxCriteria";
            this.groupBoxCriteria.Size = new System.Drawing.Size(793, 63);
            this.groupBoxCriteria.TabIndex = 7;
            this.groupBoxCriteria.Text = "Catalog Search Criteria";
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSearch.Enabled = false;
            this.buttonSearch.Location = new System.Drawing.Point(704, 32);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(80, 25);
            this.buttonSearch.TabIndex = 2;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearch.Location = new System.Drawing.Point(12, 33);
            this.txtSearch.MaxLength = 1000;
            this.txtSearch.Name = "txtSearch";
            appearance1.ForeColor = System.Drawing.Color.Silver;
            this.txtSearch.NullTextAppearance = appearance1;
            this.txtSearch.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtSearch.Size = new System.Drawing.Size(686, 21);
            this.txtSearch.TabIndex = 1;
            ultraToolTipInfo1.ToolTipText = "Catalog search supports wildcard search using ' * ' and  ' ? '";
            this.toolTipManagerSearchBrowse.SetUltraToolTip(this.txtSearch, ultraToolTipInfo1);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            // 
            // labelEnterName
            // 
            this.labelEnterName.Location = new System.Drawing.Point(12, 16);
            this.labelEnterName.Name = "labelEnterName";
            this.labelEnterName.Size = new System.Drawing.Size(250, 15);
            this.labelEnterName.TabIndex = 0;
            this.labelEnterName.Text = "Enter a full or partial name:";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.pagingToolbar);
            this.panelButtons.Controls.Add(this.buttonRestore);
            this.panelButtons.Controls.Add(this.buttonFLR);
            this.panelButtons.Controls.Add(this.buttonClose);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 577);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(793, 38);
            this.panelButtons.TabIndex = 8;
            // 
            // pagingToolbar
            // 
            this.pagingToolbar.BackColor = System.Drawing.Color.Transparent;
            this.pagingToolbar.Dock = System.Windows.Forms.DockStyle.Left;
            this.pagingToolbar.Font = new System.Drawing.Font("Tahoma", 12F);
            this.pagingToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnFirstPage,
            this.btnPreviousPage,
            this.lblPageNumber,
            this.btnNextPage,
            this.btnLastPage});
            this.pagingToolbar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.pagingToolbar.Location = new System.Drawing.Point(0, 0);
            this.pagingToolbar.Name = "pagingToolbar";
            this.pagingToolbar.Size = new System.Drawing.Size(162, 44);
            this.pagingToolbar.Stretch = true;
            this.pagingToolbar.TabIndex = 3;
            this.pagingToolbar.Visible = false;
            // 
            // btnFirstPage
            // 
            this.btnFirstPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnFirstPage.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.btnFirstPage.Image = ((System.Drawing.Image)(resources.GetObject("btnFirstPage.Image")));
            this.btnFirstPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFirstPage.Name = "btnFirstPage";
            this.btnFirstPage.Size = new System.Drawing.Size(29, 18);
            this.btnFirstPage.Text = "<<";
            this.btnFirstPage.ToolTipText = "First Page";
            // 
            // btnPreviousPage
            // 
            this.btnPreviousPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnPreviousPage.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.btnPreviousPage.Image = ((System.Drawing.Image)(resources.GetObject("btnPreviousPage.Image")));
            this.btnPreviousPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPreviousPage.Name = "btnPreviousPage";
            this.btnPreviousPage.Size = new System.Drawing.Size(23, 18);
            this.btnPreviousPage.Text = "<";
            this.btnPreviousPage.ToolTipText = "Previous Page";
            // 
            // lblPageNumber
            // 
            this.lblPageNumber.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.lblPageNumber.Name = "lblPageNumber";
            this.lblPageNumber.Size = new System.Drawing.Size(26, 14);
            this.lblPageNumber.Text = "0/0";
            this.lblPageNumber.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // btnNextPage
            // 
            this.btnNextPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnNextPage.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.btnNextPage.Image = ((System.Drawing.Image)(resources.GetObject("btnNextPage.Image")));
            this.btnNextPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Size = new System.Drawing.Size(23, 18);
            this.btnNextPage.Text = ">";
            this.btnNextPage.ToolTipText = "Next Page";
            // 
            // btnLastPage
            // 
            this.btnLastPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnLastPage.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.btnLastPage.Image = ((System.Drawing.Image)(resources.GetObject("btnLastPage.Image")));
            this.btnLastPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLastPage.Name = "btnLastPage";
            this.btnLastPage.Size = new System.Drawing.Size(29, 18);
            this.btnLastPage.Text = ">>";
            this.btnLastPage.ToolTipText = "Last Page";
            // 
            // buttonRestore
            // 
            this.buttonRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRestore.Enabled = false;
            this.buttonRestore.Location = new System.Drawing.Point(618, 7);
            this.buttonRestore.Name = "buttonRestore";
            this.buttonRestore.Size = new System.Drawing.Size(80, 25);
            this.buttonRestore.TabIndex = 1;
            this.buttonRestore.Text = "Restore";
            this.buttonRestore.Click += new System.EventHandler(this.buttonRestore_Click);
            // 
            // buttonFLR
            // 
            this.buttonFLR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFLR.Enabled = false;
            this.buttonFLR.Location = new System.Drawing.Point(532, 7);
            this.buttonFLR.Name = "buttonFLR";
            this.buttonFLR.Size = new System.Drawing.Size(80, 25);
            this.buttonFLR.TabIndex = 0;
            this.buttonFLR.Text = "FLR";
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(704, 7);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(80, 25);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // contextMenuStripSearch
            // 
            this.contextMenuStripSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FLRToolStripMenuItem,
            this.restoreStripMenuItem});
            this.contextMenuStripSearch.Name = "contextMenuStripSearch";
            this.contextMenuStripSearch.Size = new System.Drawing.Size(159, 48);
            // 
            // FLRToolStripMenuItem
            // 
            this.FLRToolStripMenuItem.Image = global::Zalvitec.ixleVan.Client.CatalogModule.Properties.Resources.FileLevelRestore16x16;
            this.FLRToolStripMenuItem.Name = "FLRToolStripMenuItem";
            this.FLRToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.FLRToolStripMenuItem.Text = "FileLevelRestore";
            this.FLRToolStripMenuItem.Click += new System.EventHandler(this.buttonFLR_Click);
            // 
            // restoreStripMenuItem
            // 
            this.restoreStripMenuItem.Image = global::Zalvitec.ixleVan.Client.CatalogModule.Properties.Resources.RestoreVirtualMachine16x16;
            this.restoreStripMenuItem.Name = "restoreStripMenuItem";
            this.restoreStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.restoreStripMenuItem.Text = "RestoreWizard";
            this.restoreStripMenuItem.Click += new System.EventHandler(this.buttonRestore_Click);
            // 
            // toolTipManagerSearchBrowse
            // 
            this.toolTipManagerSearchBrowse.ContainingControl = this;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // expandableGroupBox1
            // 
            this.expandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.expandableGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.expandableGroupBox1.ExpandedSize = new System.Drawing.Size(793, 161);
            this.expandableGroupBox1.Location = new System.Drawing.Point(0, 127);
            this.expandableGroupBox1.Name = "expandableGroupBox1";
            this.expandableGroupBox1.Size = new System.Drawing.Size(793, 161);
            this.expandableGroupBox1.TabIndex = 9;
            this.expandableGroupBox1.Text = "Advanced";
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.gridAdvancedVM);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.gridAdvancedRepo);
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.label1);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(3, 19);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(787, 139);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // gridAdvancedVM
            // 
            this.gridAdvancedVM.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridAdvancedVM.DisplayLayout.Appearance = appearance2;
            this.gridAdvancedVM.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridAdvancedVM.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridAdvancedVM.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.gridAdvancedVM.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridAdvancedVM.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.gridAdvancedVM.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridAdvancedVM.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.gridAdvancedVM.DisplayLayout.InterBandSpacing = 0;
            this.gridAdvancedVM.DisplayLayout.MaxColScrollRegions = 1;
            this.gridAdvancedVM.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridAdvancedVM.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridAdvancedVM.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.gridAdvancedVM.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridAdvancedVM.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.gridAdvancedVM.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridAdvancedVM.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridAdvancedVM.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridAdvancedVM.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.gridAdvancedVM.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridAdvancedVM.DisplayLayout.Override.CellAppearance = appearance9;
            this.gridAdvancedVM.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridAdvancedVM.DisplayLayout.Override.CellPadding = 0;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.gridAdvancedVM.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.gridAdvancedVM.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.gridAdvancedVM.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridAdvancedVM.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridAdvancedVM.DisplayLayout.Override.RowAlternateAppearance = appearance12;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            this.gridAdvancedVM.DisplayLayout.Override.RowAppearance = appearance13;
            this.gridAdvancedVM.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridAdvancedVM.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridAdvancedVM.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridAdvancedVM.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            this.gridAdvancedVM.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridAdvancedVM.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridAdvancedVM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridAdvancedVM.Location = new System.Drawing.Point(365, 17);
            this.gridAdvancedVM.Name = "gridAdvancedVM";
            this.gridAdvancedVM.Size = new System.Drawing.Size(413, 119);
            this.gridAdvancedVM.TabIndex = 12;
            this.gridAdvancedVM.Text = "grid1";
            // 
            // gridAdvancedRepo
            // 
            this.gridAdvancedRepo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            appearance15.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridAdvancedRepo.DisplayLayout.Appearance = appearance15;
            this.gridAdvancedRepo.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridAdvancedRepo.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridAdvancedRepo.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance16.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance16.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance16.BorderColor = System.Drawing.SystemColors.Window;
            this.gridAdvancedRepo.DisplayLayout.GroupByBox.Appearance = appearance16;
            appearance17.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridAdvancedRepo.DisplayLayout.GroupByBox.BandLabelAppearance = appearance17;
            this.gridAdvancedRepo.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance18.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance18.BackColor2 = System.Drawing.SystemColors.Control;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance18.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridAdvancedRepo.DisplayLayout.GroupByBox.PromptAppearance = appearance18;
            this.gridAdvancedRepo.DisplayLayout.InterBandSpacing = 0;
            this.gridAdvancedRepo.DisplayLayout.MaxColScrollRegions = 1;
            this.gridAdvancedRepo.DisplayLayout.MaxRowScrollRegions = 1;
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            appearance19.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridAdvancedRepo.DisplayLayout.Override.ActiveCellAppearance = appearance19;
            appearance20.BackColor = System.Drawing.SystemColors.Highlight;
            appearance20.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridAdvancedRepo.DisplayLayout.Override.ActiveRowAppearance = appearance20;
            this.gridAdvancedRepo.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridAdvancedRepo.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.gridAdvancedRepo.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridAdvancedRepo.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridAdvancedRepo.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridAdvancedRepo.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance21.BackColor = System.Drawing.SystemColors.Window;
            this.gridAdvancedRepo.DisplayLayout.Override.CardAreaAppearance = appearance21;
            appearance22.BorderColor = System.Drawing.Color.Silver;
            appearance22.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridAdvancedRepo.DisplayLayout.Override.CellAppearance = appearance22;
            this.gridAdvancedRepo.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridAdvancedRepo.DisplayLayout.Override.CellPadding = 0;
            appearance23.BackColor = System.Drawing.SystemColors.Control;
            appearance23.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance23.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance23.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance23.BorderColor = System.Drawing.SystemColors.Window;
            this.gridAdvancedRepo.DisplayLayout.Override.GroupByRowAppearance = appearance23;
            appearance24.TextHAlignAsString = "Left";
            this.gridAdvancedRepo.DisplayLayout.Override.HeaderAppearance = appearance24;
            this.gridAdvancedRepo.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridAdvancedRepo.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance25.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridAdvancedRepo.DisplayLayout.Override.RowAlternateAppearance = appearance25;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.BorderColor = System.Drawing.Color.Silver;
            this.gridAdvancedRepo.DisplayLayout.Override.RowAppearance = appearance26;
            this.gridAdvancedRepo.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridAdvancedRepo.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridAdvancedRepo.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance27.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridAdvancedRepo.DisplayLayout.Override.TemplateAddRowAppearance = appearance27;
            this.gridAdvancedRepo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridAdvancedRepo.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridAdvancedRepo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridAdvancedRepo.Location = new System.Drawing.Point(9, 17);
            this.gridAdvancedRepo.Name = "gridAdvancedRepo";
            this.gridAdvancedRepo.Size = new System.Drawing.Size(350, 119);
            this.gridAdvancedRepo.TabIndex = 11;
            this.gridAdvancedRepo.Text = "grid1";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(404, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Limit your search results by selecting Repositories or VMs to search.";
            // 
            // groupBoxResults
            // 
            this.groupBoxResults.Controls.Add(this.gridSearchResults);
            this.groupBoxResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxResults.Location = new System.Drawing.Point(0, 288);
            this.groupBoxResults.Name = "groupBoxResults";
            this.groupBoxResults.Size = new System.Drawing.Size(793, 289);
            this.groupBoxResults.TabIndex = 11;
            this.groupBoxResults.Text = "Search Results";
            // 
            // gridSearchResults
            // 
            this.gridSearchResults.ContextMenuStrip = this.contextMenuStripSearch;
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            appearance28.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridSearchResults.DisplayLayout.Appearance = appearance28;
            this.gridSearchResults.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridSearchResults.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridSearchResults.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance29.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance29.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance29.BorderColor = System.Drawing.SystemColors.Window;
            this.gridSearchResults.DisplayLayout.GroupByBox.Appearance = appearance29;
            appearance30.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridSearchResults.DisplayLayout.GroupByBox.BandLabelAppearance = appearance30;
            this.gridSearchResults.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance31.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance31.BackColor2 = System.Drawing.SystemColors.Control;
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance31.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridSearchResults.DisplayLayout.GroupByBox.PromptAppearance = appearance31;
            this.gridSearchResults.DisplayLayout.InterBandSpacing = 0;
            this.gridSearchResults.DisplayLayout.MaxColScrollRegions = 1;
            this.gridSearchResults.DisplayLayout.MaxRowScrollRegions = 1;
            appearance32.BackColor = System.Drawing.SystemColors.Window;
            appearance32.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridSearchResults.DisplayLayout.Override.ActiveCellAppearance = appearance32;
            appearance33.BackColor = System.Drawing.SystemColors.Highlight;
            appearance33.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridSearchResults.DisplayLayout.Override.ActiveRowAppearance = appearance33;
            this.gridSearchResults.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridSearchResults.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.gridSearchResults.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridSearchResults.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridSearchResults.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridSearchResults.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance34.BackColor = System.Drawing.SystemColors.Window;
            this.gridSearchResults.DisplayLayout.Override.CardAreaAppearance = appearance34;
            appearance35.BorderColor = System.Drawing.Color.Silver;
            appearance35.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridSearchResults.DisplayLayout.Override.CellAppearance = appearance35;
            this.gridSearchResults.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridSearchResults.DisplayLayout.Override.CellPadding = 0;
            appearance36.BackColor = System.Drawing.SystemColors.Control;
            appearance36.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance36.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance36.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance36.BorderColor = System.Drawing.SystemColors.Window;
            this.gridSearchResults.DisplayLayout.Override.GroupByRowAppearance = appearance36;
            appearance37.TextHAlignAsString = "Left";
            this.gridSearchResults.DisplayLayout.Override.HeaderAppearance = appearance37;
            this.gridSearchResults.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridSearchResults.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance38.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridSearchResults.DisplayLayout.Override.RowAlternateAppearance = appearance38;
            appearance39.BackColor = System.Drawing.SystemColors.Window;
            appearance39.BorderColor = System.Drawing.Color.Silver;
            this.gridSearchResults.DisplayLayout.Override.RowAppearance = appearance39;
            this.gridSearchResults.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridSearchResults.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridSearchResults.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance40.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridSearchResults.DisplayLayout.Override.TemplateAddRowAppearance = appearance40;
            this.gridSearchResults.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridSearchResults.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridSearchResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSearchResults.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridSearchResults.Location = new System.Drawing.Point(3, 16);
            this.gridSearchResults.Name = "gridSearchResults";
            this.gridSearchResults.Size = new System.Drawing.Size(787, 270);
            this.gridSearchResults.TabIndex = 0;
            this.gridSearchResults.Text = "grid1";
            // 
            // bindingSourceCatalogSearch
            // 
            this.bindingSourceCatalogSearch.DataSource = typeof(Zalvitec.ixleVan.Client.CatalogModule.Items.CatalogListItem);
            // 
            // SearchBrowseView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(793, 615);
            this.Controls.Add(this.groupBoxResults);
            this.Controls.Add(this.expandableGroupBox1);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.groupBoxCriteria);
            this.Controls.Add(this.header1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.Name = "SearchBrowseView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Catalog Search & Browse";
            this.Shown += new System.EventHandler(this.SearchBrowseView_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxCriteria)).EndInit();
            this.groupBoxCriteria.ResumeLayout(false);
            this.groupBoxCriteria.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.pagingToolbar.ResumeLayout(false);
            this.pagingToolbar.PerformLayout();
            this.contextMenuStripSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.expandableGroupBox1)).EndInit();
            this.expandableGroupBox1.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAdvancedVM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAdvancedRepo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxResults)).EndInit();
            this.groupBoxResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSearchResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceCatalogSearch)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Zalvitec.Windows.Forms.Wizard.Header header1;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxCriteria;
        private Zalvitec.Windows.Forms.Controls.Label labelEnterName;
        private Zalvitec.Windows.Forms.Controls.TextBox txtSearch;
        private Zalvitec.Windows.Forms.Controls.Button buttonSearch;
        private Zalvitec.Windows.Forms.Controls.Panel panelButtons;
        private Zalvitec.Windows.Forms.Controls.Button buttonClose;
        private Zalvitec.Windows.Forms.Controls.Button buttonRestore;
        private Zalvitec.Windows.Forms.Controls.Button buttonFLR;
        private System.Windows.Forms.BindingSource bindingSourceCatalogSearch;
        private Zalvitec.Windows.Forms.Controls.ToolTipManager toolTipManagerSearchBrowse;
        private System.Windows.Forms.ToolStrip pagingToolbar;
        private System.Windows.Forms.ToolStripButton btnFirstPage;
        private System.Windows.Forms.ToolStripButton btnPreviousPage;
        private System.Windows.Forms.ToolStripLabel lblPageNumber;
        private System.Windows.Forms.ToolStripButton btnNextPage;
        private System.Windows.Forms.ToolStripButton btnLastPage;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSearch;
        private System.Windows.Forms.ToolStripMenuItem FLRToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreStripMenuItem;
        private Zalvitec.Windows.Forms.Controls.ExpandableGroupBox expandableGroupBox1;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxResults;
        private Zalvitec.Windows.Forms.Controls.Grid gridSearchResults;
        private Zalvitec.Windows.Forms.Controls.Label label1;
        private Zalvitec.Windows.Forms.Controls.Grid gridAdvancedRepo;
        private Zalvitec.Windows.Forms.Controls.Grid gridAdvancedVM;
    }
}
