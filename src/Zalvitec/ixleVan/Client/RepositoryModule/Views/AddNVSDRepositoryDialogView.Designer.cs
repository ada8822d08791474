namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    partial class AddNVSDRepositoryDialogView
    {
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddNVSDRepositoryDialogView));
            this.errorProviderNVSDRepositoryDialog = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnAdd = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.grpBoxMainNVSD = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDedupRatio = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblFreeSpace = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.tbRepoName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.lblRepoName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.nudTimeOut = new Zalvitec.Windows.Forms.Controls.NumericUpDown(this.components);
            this.lblTimeOut = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.nudPort = new Zalvitec.Windows.Forms.Controls.NumericUpDown(this.components);
            this.lblPort = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblTargetDirectory = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblPassword = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.tbHostName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.lblHostName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.tbDescription = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.lblDescription = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblUserName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.tbFreeSpace = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.tbUserName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.tbPassword = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.cbTargetDirectory = new Zalvitec.Windows.Forms.Controls.ComboBox(this.components);
            this.tbDedupRatio = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.panel2 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.encryptionPasswordControl = new Zalvitec.ixleVan.Client.RepositoryModule.Controls.EncryptionPasswordControl();
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderNVSDRepositoryDialog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxMainNVSD)).BeginInit();
            this.grpBoxMainNVSD.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbRepoName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHostName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbFreeSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTargetDirectory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDedupRatio)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.panel2);
            this.GroupBox.Location = new System.Drawing.Point(0, 64);
            this.GroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.GroupBox.Size = new System.Drawing.Size(410, 405);
            this.GroupBox.TabIndex = 1;
            // 
            // Header
            // 
            this.Header.Description = "Provide NVSD details for the repository.";
            this.Header.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Header.Padding = new System.Windows.Forms.Padding(8, 5, 4, 3);
            this.Header.Size = new System.Drawing.Size(410, 64);
            this.Header.TabIndex = 0;
            this.Header.Title = "NVSD Repository Details";
            // 
            // Buttons
            // 
            this.Buttons.Location = new System.Drawing.Point(0, 469);
            this.Buttons.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Buttons.Size = new System.Drawing.Size(410, 48);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(26, 10);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonOK.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(107, 10);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonCancel.TabIndex = 1;

            // 
            // errorProviderNVSDRepositoryDialog
            // 
            this.errorProviderNVSDRepositoryDialog.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderNVSDRepositoryDialog.ContainerControl = this;
            this.errorProviderNVSDRepositoryDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProviderNVSDRepositoryDialog.Icon")));
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(320, 376);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 24);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "&Save";
            this.btnAdd.Visible = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // grpBoxMainNVSD
            // 
            this.grpBoxMainNVSD.ContentPadding.Bottom = 10;
            this.grpBoxMainNVSD.Controls.Add(this.tableLayoutPanel1);
            this.grpBoxMainNVSD.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpBoxMainNVSD.Location = new System.Drawing.Point(0, 0);
            this.grpBoxMainNVSD.Name = "grpBoxMainNVSD";
            this.grpBoxMainNVSD.Size = new System.Drawing.Size(408, 270);
            this.grpBoxMainNVSD.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblDedupRatio, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.lblFreeSpace, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.tbRepoName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblRepoName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.nudTimeOut, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblTimeOut, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.nudPort, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblPort, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblTargetDirectory, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblPassword, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tbHostName, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblHostName, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tbDescription, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblDescription, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblUserName, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tbFreeSpace, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.tbUserName, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.tbPassword, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.cbTargetDirectory, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.tbDedupRatio, 1, 9);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(374, 260);
            this.tableLayoutPanel1.TabIndex = 9;
            // 
            // lblDedupRatio
            // 
            this.lblDedupRatio.AutoSize = true;
            this.lblDedupRatio.Location = new System.Drawing.Point(3, 236);
            this.lblDedupRatio.Name = "lblDedupRatio";
            this.lblDedupRatio.Size = new System.Drawing.Size(0, 0);
            this.lblDedupRatio.TabIndex = 11;
            // 
            // lblFreeSpace
            // 
            this.lblFreeSpace.AutoSize = true;
            this.lblFreeSpace.Location = new System.Drawing.Point(3, 213);
            this.lblFreeSpace.Name = "lblFreeSpace";
            this.lblFreeSpace.Size = new System.Drawing.Size(0, 0);
            this.lblFreeSpace.TabIndex = 9;
            // 
            // tbRepoName
            // 
            this.tbRepoName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbRepoName.Location = new System.Drawing.Point(39, 3);
            this.tbRepoName.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.tbRepoName.Name = "tbRepoName";
            appearance1.ForeColor = System.Drawing.Color.Silver;
            this.tbRepoName.NullTextAppearance = appearance1;
            this.tbRepoName.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.tbRepoName.Size = new System.Drawing.Size(315, 21);
            this.tbRepoName.TabIndex = 0;
            // 
            // lblRepoName
            // 
            this.lblRepoName.AutoSize = true;
            this.lblRepoName.Location = new System.Drawing.Point(3, 3);
            this.lblRepoName.Name = "lblRepoName";
            this.lblRepoName.Size = new System.Drawing.Size(0, 0);
            this.lblRepoName.TabIndex = 0;
            // 
            // nudTimeOut
            // 
            this.nudTimeOut.Location = new System.Drawing.Point(39, 190);
            this.nudTimeOut.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudTimeOut.Name = "nudTimeOut";
            this.nudTimeOut.Size = new System.Drawing.Size(71, 20);
            this.nudTimeOut.TabIndex = 7;
            this.nudTimeOut.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // lblTimeOut
            // 
            this.lblTimeOut.AutoSize = true;
            this.lblTimeOut.Location = new System.Drawing.Point(3, 190);
            this.lblTimeOut.Name = "lblTimeOut";
            this.lblTimeOut.Size = new System.Drawing.Size(0, 0);
            this.lblTimeOut.TabIndex = 0;
            // 
            // nudPort
            // 
            this.nudPort.Location = new System.Drawing.Point(39, 167);
            this.nudPort.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
            this.nudPort.Name = "nudPort";
            this.nudPort.Size = new System.Drawing.Size(71, 20);
            this.nudPort.TabIndex = 6;
            this.nudPort.Value = new decimal(new int[] {
            37453,
            0,
            0,
            0});
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(3, 167);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(0, 0);
            this.lblPort.TabIndex = 0;
            // 
            // lblTargetDirectory
            // 
            this.lblTargetDirectory.AutoSize = true;
            this.lblTargetDirectory.Location = new System.Drawing.Point(3, 144);
            this.lblTargetDirectory.Name = "lblTargetDirectory";
            this.lblTargetDirectory.Size = new System.Drawing.Size(0, 0);
            this.lblTargetDirectory.TabIndex = 0;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(3, 121);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(0, 0);
            this.lblPassword.TabIndex = 0;
            // 
            // tbHostName
            // 
            this.tbHostName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHostName.Location = new System.Drawing.Point(39, 75);
            this.tbHostName.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.tbHostName.Name = "tbHostName";
            appearance2.ForeColor = System.Drawing.Color.Silver;
            this.tbHostName.NullTextAppearance = appearance2;
            this.tbHostName.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.tbHostName.Size = new System.Drawing.Size(315, 21);
            this.tbHostName.TabIndex = 2;
            // 
            // lblHostName
            // 
            this.lblHostName.AutoSize = true;
            this.lblHostName.Location = new System.Drawing.Point(3, 75);
            this.lblHostName.Name = "lblHostName";
            this.lblHostName.Size = new System.Drawing.Size(0, 0);
            this.lblHostName.TabIndex = 0;
            // 
            // tbDescription
            // 
            this.tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDescription.Location = new System.Drawing.Point(39, 26);
            this.tbDescription.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            appearance4.ForeColor = System.Drawing.Color.Silver;
            this.tbDescription.NullTextAppearance = appearance4;
            this.tbDescription.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.tbDescription.Size = new System.Drawing.Size(315, 43);
            this.tbDescription.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(3, 26);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(30, 14);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "Desc";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(3, 98);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(0, 0);
            this.lblUserName.TabIndex = 0;
            // 
            // tbFreeSpace
            // 
            this.tbFreeSpace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbFreeSpace.Location = new System.Drawing.Point(39, 213);
            this.tbFreeSpace.Margin = new System.Windows.Forms.Padding(3, 3, 20, 2);
            this.tbFreeSpace.Name = "tbFreeSpace";
            appearance5.ForeColor = System.Drawing.Color.Silver;
            this.tbFreeSpace.NullTextAppearance = appearance5;
            this.tbFreeSpace.ReadOnly = true;
            this.tbFreeSpace.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.tbFreeSpace.Size = new System.Drawing.Size(310, 21);
            this.tbFreeSpace.TabIndex = 8;
            // 
            // tbUserName
            // 
            this.tbUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbUserName.Location = new System.Drawing.Point(39, 98);
            this.tbUserName.Margin = new System.Windows.Forms.Padding(3, 3, 20, 2);
            this.tbUserName.Name = "tbUserName";
            appearance6.ForeColor = System.Drawing.Color.Silver;
            this.tbUserName.NullTextAppearance = appearance6;
            this.tbUserName.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.tbUserName.Size = new System.Drawing.Size(315, 21);
            this.tbUserName.TabIndex = 3;
            // 
            // tbPassword
            // 
            this.tbPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPassword.Location = new System.Drawing.Point(39, 121);
            this.tbPassword.Margin = new System.Windows.Forms.Padding(3, 3, 20, 2);
            this.tbPassword.Name = "tbPassword";
            appearance7.ForeColor = System.Drawing.Color.Silver;
            this.tbPassword.NullTextAppearance = appearance7;
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.tbPassword.Size = new System.Drawing.Size(315, 21);
            this.tbPassword.TabIndex = 4;
            // 
            // cbTargetDirectory
            // 
            this.cbTargetDirectory.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cbTargetDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTargetDirectory.CheckedListSettings.CheckStateMember = "";

            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cbTargetDirectory.DisplayLayout.Appearance = appearance8;
            this.cbTargetDirectory.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.ColHeadersVisible = false;
            this.cbTargetDirectory.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cbTargetDirectory.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance9.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.cbTargetDirectory.DisplayLayout.GroupByBox.Appearance = appearance9;
            appearance10.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cbTargetDirectory.DisplayLayout.GroupByBox.BandLabelAppearance = appearance10;
            this.cbTargetDirectory.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance11.BackColor2 = System.Drawing.SystemColors.Control;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance11.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cbTargetDirectory.DisplayLayout.GroupByBox.PromptAppearance = appearance11;
            this.cbTargetDirectory.DisplayLayout.MaxColScrollRegions = 1;
            this.cbTargetDirectory.DisplayLayout.MaxRowScrollRegions = 1;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbTargetDirectory.DisplayLayout.Override.ActiveCellAppearance = appearance12;
            appearance13.BackColor = System.Drawing.SystemColors.Highlight;
            appearance13.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cbTargetDirectory.DisplayLayout.Override.ActiveRowAppearance = appearance13;
            this.cbTargetDirectory.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cbTargetDirectory.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            this.cbTargetDirectory.DisplayLayout.Override.CardAreaAppearance = appearance14;
            appearance15.BorderColor = System.Drawing.Color.Silver;
            appearance15.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cbTargetDirectory.DisplayLayout.Override.CellAppearance = appearance15;
            this.cbTargetDirectory.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cbTargetDirectory.DisplayLayout.Override.CellPadding = 0;
            appearance16.BackColor = System.Drawing.SystemColors.Control;
            appearance16.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance16.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance16.BorderColor = System.Drawing.SystemColors.Window;
            this.cbTargetDirectory.DisplayLayout.Override.GroupByRowAppearance = appearance16;
            appearance17.TextHAlignAsString = "Left";
            this.cbTargetDirectory.DisplayLayout.Override.HeaderAppearance = appearance17;
            this.cbTargetDirectory.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cbTargetDirectory.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance18.BackColor = System.Drawing.SystemColors.Window;
            appearance18.BorderColor = System.Drawing.Color.Silver;
            this.cbTargetDirectory.DisplayLayout.Override.RowAppearance = appearance18;
            this.cbTargetDirectory.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cbTargetDirectory.DisplayLayout.Override.TemplateAddRowAppearance = appearance19;
            this.cbTargetDirectory.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cbTargetDirectory.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cbTargetDirectory.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cbTargetDirectory.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cbTargetDirectory.DropDownWidth = 0;
            this.cbTargetDirectory.HideKeyColumn = true;
            this.cbTargetDirectory.Location = new System.Drawing.Point(39, 144);
            this.cbTargetDirectory.Margin = new System.Windows.Forms.Padding(3, 3, 20, 2);
            this.cbTargetDirectory.Name = "cbTargetDirectory";
            this.cbTargetDirectory.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cbTargetDirectory.SelectFirstRowByDefault = false;
            this.cbTargetDirectory.ShowColumnHeaders = false;
            this.cbTargetDirectory.Size = new System.Drawing.Size(315, 22);
            this.cbTargetDirectory.TabIndex = 5;
            this.cbTargetDirectory.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.cbTargetDirectory_BeforeDropDown);
            // 
            // tbDedupRatio
            // 
            this.tbDedupRatio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbDedupRatio.Location = new System.Drawing.Point(39, 236);
            this.tbDedupRatio.Margin = new System.Windows.Forms.Padding(3, 3, 20, 2);
            this.tbDedupRatio.Name = "tbDedupRatio";
            appearance20.ForeColor = System.Drawing.Color.Silver;
            this.tbDedupRatio.NullTextAppearance = appearance20;
            this.tbDedupRatio.ReadOnly = true;
            this.tbDedupRatio.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.tbDedupRatio.Size = new System.Drawing.Size(310, 21);
            this.tbDedupRatio.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.encryptionPasswordControl);
            this.panel2.Controls.Add(this.btnAdd);
            this.panel2.Controls.Add(this.grpBoxMainNVSD);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(408, 404);
            this.panel2.TabIndex = 16;
            //
            // encryptionPasswordControl
            // 
            this.encryptionPasswordControl.ConfirmKey = "";
            this.encryptionPasswordControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.encryptionPasswordControl.Enabled = false;
            this.encryptionPasswordControl.EncryptionKey = "";
            this.encryptionPasswordControl.IsEncryptionEnabled = false;
            this.encryptionPasswordControl.IsEncryptionSupported = false;
            this.encryptionPasswordControl.Location = new System.Drawing.Point(0, 270);
            this.encryptionPasswordControl.Name = "encryptionPasswordControl";
            this.encryptionPasswordControl.Size = new System.Drawing.Size(408, 95);
            this.encryptionPasswordControl.TabIndex = 1;
            // 
            // AddNVSDRepositoryDialogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.DoubleBuffered = true;
            this.FormIcon = ((System.Drawing.Icon)(resources.GetObject("$this.FormIcon")));
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "AddNVSDRepositoryDialogView";
            this.Size = new System.Drawing.Size(410, 517);
            this.Title = "Add NVSD Repository";
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderNVSDRepositoryDialog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxMainNVSD)).EndInit();
            this.grpBoxMainNVSD.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbRepoName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbHostName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbFreeSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTargetDirectory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDedupRatio)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ErrorProvider errorProviderNVSDRepositoryDialog;
        private Zalvitec.Windows.Forms.Controls.Button btnAdd;
        private Zalvitec.Windows.Forms.Controls.GroupBox grpBoxMainNVSD;
        private Zalvitec.Windows.Forms.Controls.Panel panel2;
        private Zalvitec.ixleVan.Client.RepositoryModule.Controls.EncryptionPasswordControl encryptionPasswordControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Zalvitec.Windows.Forms.Controls.TextBox tbRepoName;
        private Zalvitec.Windows.Forms.Controls.Label lblRepoName;
        private Zalvitec.Windows.Forms.Controls.NumericUpDown nudTimeOut;
        private Zalvitec.Windows.Forms.Controls.Label lblTimeOut;
        private Zalvitec.Windows.Forms.Controls.NumericUpDown nudPort;
        private Zalvitec.Windows.Forms.Controls.Label lblPort;
        private Zalvitec.Windows.Forms.Controls.TextBox tbPassword;
        private Zalvitec.Windows.Forms.Controls.Label lblTargetDirectory;
        private Zalvitec.Windows.Forms.Controls.TextBox tbUserName;
        private Zalvitec.Windows.Forms.Controls.Label lblPassword;
        private Zalvitec.Windows.Forms.Controls.TextBox tbHostName;
        private Zalvitec.Windows.Forms.Controls.Label lblHostName;
        private Zalvitec.Windows.Forms.Controls.TextBox tbDescription;
        private Zalvitec.Windows.Forms.Controls.Label lblDescription;
        private Zalvitec.Windows.Forms.Controls.Label lblUserName;
        private Zalvitec.Windows.Forms.Controls.TextBox tbFreeSpace;
        private Zalvitec.Windows.Forms.Controls.Label lblFreeSpace;
        private Zalvitec.Windows.Forms.Controls.ComboBox cbTargetDirectory;
        private Zalvitec.Windows.Forms.Controls.Label lblDedupRatio;
        private Zalvitec.Windows.Forms.Controls.TextBox tbDedupRatio;
    }
}
