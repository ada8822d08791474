namespace Zalvitec.ixleVan.Client.JobModule.Views
{
    partial class JobConfigurationView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobConfigurationView));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            lblMaxTasksPerRepository = new Zalvitec.Windows.Forms.Controls.Label(components);
            lblMaxTasksOnHost = new Zalvitec.Windows.Forms.Controls.Label(components);
            lblMaxTasksOnLUN = new Zalvitec.Windows.Forms.Controls.Label(components);
            lblMaxTasksOnixleVan = new Zalvitec.Windows.Forms.Controls.Label(components);
            errorProvider = new System.Windows.Forms.ErrorProvider(components);
            txtMaxTasksOnixleVan = new Zalvitec.Windows.Forms.Controls.MaskedEditInteger(components);
            txtMaxTasksPerRepository = new Zalvitec.Windows.Forms.Controls.MaskedEditInteger(components);
            txtMaxTasksOnHost = new Zalvitec.Windows.Forms.Controls.MaskedEditInteger(components);
            txtMaxTasksOnLUN = new Zalvitec.Windows.Forms.Controls.MaskedEditInteger(components);
            groupBoxResourceManagement = new Zalvitec.Windows.Forms.Controls.GroupBox(components);
            txtMaxTasksVA = new Zalvitec.Windows.Forms.Controls.MaskedEditInteger(components);
            lblMaxTasksVA = new Zalvitec.Windows.Forms.Controls.Label(components);
            txtMaxTasksLocal = new Zalvitec.Windows.Forms.Controls.MaskedEditInteger(components);
            lblMaxTasksLocal = new Zalvitec.Windows.Forms.Controls.Label(components);
            lblTimeOut = new Zalvitec.Windows.Forms.Controls.Label(components);
            txtTimeOut = new Zalvitec.Windows.Forms.Controls.MaskedEditInteger(components);
            groupBoxTimeout = new Zalvitec.Windows.Forms.Controls.GroupBox(components);
            groupBoxSpace = new Zalvitec.Windows.Forms.Controls.GroupBox(components);
            labelInfo = new Zalvitec.Windows.Forms.Controls.Label(components);
            lblMinSpaceOnHost = new Zalvitec.Windows.Forms.Controls.Label(components);
            txtMinSpaceOnHost = new Zalvitec.Windows.Forms.Controls.MaskedEditInteger(components);
            ((System.ComponentModel.ISupportInitialize)(errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(groupBoxResourceManagement)).BeginInit();
            groupBoxResourceManagement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(groupBoxTimeout)).BeginInit();
            groupBoxTimeout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(groupBoxSpace)).BeginInit();
            groupBoxSpace.SuspendLayout();
            SuspendLayout();
            // 
            // viewHeader
            // 
            viewHeader.Description = "Manage the job configuration settings used by ixleVan Backup & Replication.";
            viewHeader.Image = global::Zalvitec.ixleVan.Client.JobModule.Properties.Resources.Resources32x32;
            viewHeader.Size = new System.Drawing.Size(474, 52);
            viewHeader.Title = "Job Configuration";
            // 
            // basePanel
            // 
            basePanel.Location = new System.Drawing.Point(0, 0);
            basePanel.Size = new System.Drawing.Size(474, 363);
            // 
            // lblMaxTasksPerRepository
            // 
            lblMaxTasksPerRepository.AutoSize = true;
            lblMaxTasksPerRepository.Location = new System.Drawing.Point(18, 90);
            lblMaxTasksPerRepository.Name = "lblMaxTasksPerRepository";
            lblMaxTasksPerRepository.Size = new System.Drawing.Size(283, 14);
            lblMaxTasksPerRepository.TabIndex = 6;
            lblMaxTasksPerRepository.Text = "Maximum number of tasks running per repository (>=1):";
            // 
            // lblMaxTasksOnHost
            // 
            lblMaxTasksOnHost.AutoSize = true;
            lblMaxTasksOnHost.Location = new System.Drawing.Point(18, 67);
            lblMaxTasksOnHost.Name = "lblMaxTasksOnHost";
            lblMaxTasksOnHost.Size = new System.Drawing.Size(263, 14);
            lblMaxTasksOnHost.TabIndex = 4;
            lblMaxTasksOnHost.Text = "Maximum number of tasks running on a host (1 - 4):";
            // 
            // lblMaxTasksOnLUN
            // 
            lblMaxTasksOnLUN.AutoSize = true;
            lblMaxTasksOnLUN.Location = new System.Drawing.Point(18, 44);
            lblMaxTasksOnLUN.Name = "lblMaxTasksOnLUN";
            lblMaxTasksOnLUN.Size = new System.Drawing.Size(264, 14);
            lblMaxTasksOnLUN.TabIndex = 2;
            lblMaxTasksOnLUN.Text = "Maximum number of tasks running off a LUN (1 - 5):";
            // 
            // lblMaxTasksOnixleVan
            // 
            lblMaxTasksOnixleVan.AutoSize = true;
            lblMaxTasksOnixleVan.Location = new System.Drawing.Point(18, 21);
            lblMaxTasksOnixleVan.Name = "lblMaxTasksOnixleVan";
            lblMaxTasksOnixleVan.Size = new System.Drawing.Size(275, 14);
            lblMaxTasksOnixleVan.TabIndex = 0;
            lblMaxTasksOnixleVan.Text = "Maximum number of tasks running on ixleVan (>= 1):";
            // 
            // errorProvider
            // 
            errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            errorProvider.ContainerControl = this;
            errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            // 
            // txtMaxTasksOnixleVan
            // 
            appearance1.TextHAlignAsString = "Right";
            txtMaxTasksOnixleVan.Appearance = appearance1;
            txtMaxTasksOnixleVan.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            txtMaxTasksOnixleVan.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            txtMaxTasksOnixleVan.Location = new System.Drawing.Point(422, 18);
            txtMaxTasksOnixleVan.Name = "txtMaxTasksOnixleVan";
            txtMaxTasksOnixleVan.PromptChar = ' ';
            txtMaxTasksOnixleVan.SelectAllBehavior = Infragistics.Win.UltraWinMaskedEdit.MaskSelectAllBehavior.SelectEnteredCharacters;
            txtMaxTasksOnixleVan.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            txtMaxTasksOnixleVan.Size = new System.Drawing.Size(44, 20);
            txtMaxTasksOnixleVan.TabIndex = 1;
            txtMaxTasksOnixleVan.Text = "maskedEditInteger1";
            txtMaxTasksOnixleVan.Validating += new System.ComponentModel.CancelEventHandler(ValidateForm);
            txtMaxTasksOnixleVan.ValueChanged += new System.EventHandler(txtMaxTasksOnixleVan_ValueChanged);
            // 
            // txtMaxTasksPerRepository
            // 
            appearance2.TextHAlignAsString = "Right";
            txtMaxTasksPerRepository.Appearance = appearance2;
            txtMaxTasksPerRepository.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            txtMaxTasksPerRepository.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            txtMaxTasksPerRepository.Location = new System.Drawing.Point(422, 87);
            txtMaxTasksPerRepository.Name = "txtMaxTasksPerRepository";
            txtMaxTasksPerRepository.PromptChar = ' ';
            txtMaxTasksPerRepository.SelectAllBehavior = Infragistics.Win.UltraWinMaskedEdit.MaskSelectAllBehavior.SelectEnteredCharacters;
            txtMaxTasksPerRepository.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            txtMaxTasksPerRepository.Size = new System.Drawing.Size(44, 20);
            txtMaxTasksPerRepository.TabIndex = 7;
            txtMaxTasksPerRepository.Text = "maskedEditInteger2";
            txtMaxTasksPerRepository.Validating += new System.ComponentModel.CancelEventHandler(ValidateForm);
            txtMaxTasksPerRepository.ValueChanged += new System.EventHandler(txtMaxTasksPerRepository_ValueChanged);
            // 
            // txtMaxTasksOnHost
            // 
            appearance3.TextHAlignAsString = "Right";
            txtMaxTasksOnHost.Appearance = appearance3;
            txtMaxTasksOnHost.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            txtMaxTasksOnHost.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            txtMaxTasksOnHost.Location = new System.Drawing.Point(422, 64);
            txtMaxTasksOnHost.Name = "txtMaxTasksOnHost";
            txtMaxTasksOnHost.PromptChar = ' ';
            txtMaxTasksOnHost.SelectAllBehavior = Infragistics.Win.UltraWinMaskedEdit.MaskSelectAllBehavior.SelectEnteredCharacters;
            txtMaxTasksOnHost.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            txtMaxTasksOnHost.Size = new System.Drawing.Size(44, 20);
            txtMaxTasksOnHost.TabIndex = 5;
            txtMaxTasksOnHost.Text = "maskedEditInteger3";
            txtMaxTasksOnHost.Validating += new System.ComponentModel.CancelEventHandler(ValidateForm);
            txtMaxTasksOnHost.ValueChanged += new System.EventHandler(txtMaxTasksOnHost_ValueChanged);
            // 
            // txtMaxTasksOnLUN
            // 
            appearance4.TextHAlignAsString = "Right";
            txtMaxTasksOnLUN.Appearance = appearance4;
            txtMaxTasksOnLUN.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            txtMaxTasksOnLUN.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            txtMaxTasksOnLUN.Location = new System.Drawing.Point(422, 41);
            txtMaxTasksOnLUN.Name = "txtMaxTasksOnLUN";
            txtMaxTasksOnLUN.PromptChar = ' ';
            txtMaxTasksOnLUN.SelectAllBehavior = Infragistics.Win.UltraWinMaskedEdit.MaskSelectAllBehavior.SelectEnteredCharacters;
            txtMaxTasksOnLUN.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            txtMaxTasksOnLUN.Size = new System.Drawing.Size(44, 20);
            txtMaxTasksOnLUN.TabIndex = 3;
            txtMaxTasksOnLUN.Text = "maskedEditInteger4";
            txtMaxTasksOnLUN.Validating += new System.ComponentModel.CancelEventHandler(ValidateForm);
            txtMaxTasksOnLUN.ValueChanged += new System.EventHandler(txtMaxTasksOnLUN_ValueChanged);
            // 
            // groupBoxResourceManagement
            // 
            groupBoxResourceManagement.Controls.Add(txtMaxTasksVA);
            groupBoxResourceManagement.Controls.Add(lblMaxTasksVA);
            groupBoxResourceManagement.Controls.Add(txtMaxTasksLocal);
            groupBoxResourceManagement.Controls.Add(lblMaxTasksLocal);
            groupBoxResourceManagement.Controls.Add(txtMaxTasksOnHost);
            groupBoxResourceManagement.Controls.Add(txtMaxTasksOnLUN);
            groupBoxResourceManagement.Controls.Add(lblMaxTasksOnLUN);
            groupBoxResourceManagement.Controls.Add(lblMaxTasksOnixleVan);
            groupBoxResourceManagement.Controls.Add(txtMaxTasksPerRepository);
            groupBoxResourceManagement.Controls.Add(txtMaxTasksOnixleVan);
            groupBoxResourceManagement.Controls.Add(lblMaxTasksOnHost);
            groupBoxResourceManagement.Controls.Add(lblMaxTasksPerRepository);
            groupBoxResourceManagement.Dock = System.Windows.Forms.DockStyle.Top;
            groupBoxResourceManagement.Location = new System.Drawing.Point(0, 52);
            groupBoxResourceManagement.Name = "groupBoxResourceManagement";
            groupBoxResourceManagement.Size = new System.Drawing.Size(474, 163);
            groupBoxResourceManagement.TabIndex = 0;
            groupBoxResourceManagement.Text = "Resource Management";
            // 
            // txtMaxTasksVA
            // 
            appearance5.TextHAlignAsString = "Right";
            txtMaxTasksVA.Appearance = appearance5;
            txtMaxTasksVA.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            txtMaxTasksVA.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            txtMaxTasksVA.Location = new System.Drawing.Point(422, 133);
            txtMaxTasksVA.Name = "txtMaxTasksVA";
            txtMaxTasksVA.PromptChar = ' ';
            txtMaxTasksVA.SelectAllBehavior = Infragistics.Win.UltraWinMaskedEdit.MaskSelectAllBehavior.SelectEnteredCharacters;
            txtMaxTasksVA.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            txtMaxTasksVA.Size = new System.Drawing.Size(44, 20);
            txtMaxTasksVA.TabIndex = 11;
            txtMaxTasksVA.Text = "maskedEditInteger2";
            txtMaxTasksVA.ValueChanged += new System.EventHandler(txtMaxTasksVA_ValueChanged);
            // 
            // lblMaxTasksVA
            // 
            lblMaxTasksVA.AutoSize = true;
            lblMaxTasksVA.Location = new System.Drawing.Point(18, 136);
            lblMaxTasksVA.Name = "lblMaxTasksVA";
            lblMaxTasksVA.Size = new System.Drawing.Size(255, 14);
            lblMaxTasksVA.TabIndex = 10;
            lblMaxTasksVA.Text = "Maximum number of tasks running locally (1 - 20):";
            // 
            // txtMaxTasksLocal
            // 
            appearance6.TextHAlignAsString = "Right";
            txtMaxTasksLocal.Appearance = appearance6;
            txtMaxTasksLocal.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            txtMaxTasksLocal.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            txtMaxTasksLocal.Location = new System.Drawing.Point(422, 110);
            txtMaxTasksLocal.Name = "txtMaxTasksLocal";
            txtMaxTasksLocal.PromptChar = ' ';
            txtMaxTasksLocal.SelectAllBehavior = Infragistics.Win.UltraWinMaskedEdit.MaskSelectAllBehavior.SelectEnteredCharacters;
            txtMaxTasksLocal.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            txtMaxTasksLocal.Size = new System.Drawing.Size(44, 20);
            txtMaxTasksLocal.TabIndex = 9;
            txtMaxTasksLocal.Text = "maskedEditInteger2";
            txtMaxTasksLocal.ValueChanged += new System.EventHandler(txtMaxTasksLocal_ValueChanged);
            // 
            // lblMaxTasksLocal
            // 
            lblMaxTasksLocal.AutoSize = true;
            lblMaxTasksLocal.Location = new System.Drawing.Point(18, 113);
            lblMaxTasksLocal.Name = "lblMaxTasksLocal";
            lblMaxTasksLocal.Size = new System.Drawing.Size(255, 14);
            lblMaxTasksLocal.TabIndex = 8;
            lblMaxTasksLocal.Text = "Maximum number of tasks running locally (1 - 20):";
            // 
            // lblTimeOut
            // 
            lblTimeOut.AutoSize = true;
            lblTimeOut.Location = new System.Drawing.Point(16, 21);
            lblTimeOut.Name = "lblTimeOut";
            lblTimeOut.Size = new System.Drawing.Size(153, 14);
            lblTimeOut.TabIndex = 0;
            lblTimeOut.Text = "Task Timeout (1 - 999 hours):";
            // 
            // txtTimeOut
            // 
            appearance7.TextHAlignAsString = "Right";
            txtTimeOut.Appearance = appearance7;
            txtTimeOut.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            txtTimeOut.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            txtTimeOut.Location = new System.Drawing.Point(422, 19);
            txtTimeOut.Name = "txtTimeOut";
            txtTimeOut.PromptChar = ' ';
            txtTimeOut.SelectAllBehavior = Infragistics.Win.UltraWinMaskedEdit.MaskSelectAllBehavior.SelectEnteredCharacters;
            txtTimeOut.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            txtTimeOut.Size = new System.Drawing.Size(44, 20);
            txtTimeOut.TabIndex = 1;
            txtTimeOut.Text = "maskedEditInteger1";
            txtTimeOut.Validating += new System.ComponentModel.CancelEventHandler(ValidateForm);
            txtTimeOut.ValueChanged += new System.EventHandler(txtTimeOut_ValueChanged);
            // 
            // groupBoxTimeout
            // 
            groupBoxTimeout.Controls.Add(txtTimeOut);
            groupBoxTimeout.Controls.Add(lblTimeOut);
            groupBoxTimeout.Dock = System.Windows.Forms.DockStyle.Top;
            groupBoxTimeout.Location = new System.Drawing.Point(0, 215);
            groupBoxTimeout.Name = "groupBoxTimeout";
            groupBoxTimeout.Size = new System.Drawing.Size(474, 49);
            groupBoxTimeout.TabIndex = 1;
            groupBoxTimeout.Text = "Timeout";
            // 
            // groupBoxSpace
            // 
            groupBoxSpace.Controls.Add(labelInfo);
            groupBoxSpace.Controls.Add(lblMinSpaceOnHost);
            groupBoxSpace.Controls.Add(txtMinSpaceOnHost);
            groupBoxSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBoxSpace.Location = new System.Drawing.Point(0, 264);
            groupBoxSpace.Name = "groupBoxSpace";
            groupBoxSpace.Size = new System.Drawing.Size(474, 99);
            groupBoxSpace.TabIndex = 2;
            groupBoxSpace.Text = "Space Needed On Hosts";
            // 
            // labelInfo
            // 
            labelInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance8.ForeColor = System.Drawing.Color.DimGray;
            labelInfo.Appearance = appearance8;
            labelInfo.Location = new System.Drawing.Point(3, 49);
            labelInfo.Name = "labelInfo";
            labelInfo.Size = new System.Drawing.Size(468, 47);
            labelInfo.TabIndex = 2;
            labelInfo.Text = "labelInfo.Text";
            // 
            // lblMinSpaceOnHost
            // 
            lblMinSpaceOnHost.AutoSize = true;
            lblMinSpaceOnHost.Location = new System.Drawing.Point(18, 24);
            lblMinSpaceOnHost.Name = "lblMinSpaceOnHost";
            lblMinSpaceOnHost.Size = new System.Drawing.Size(200, 14);
            lblMinSpaceOnHost.TabIndex = 0;
            lblMinSpaceOnHost.Text = "Minimum space needed on host (GBs):";
            // 
            // txtMinSpaceOnHost
            // 
            appearance9.TextHAlignAsString = "Right";
            txtMinSpaceOnHost.Appearance = appearance9;
            txtMinSpaceOnHost.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            txtMinSpaceOnHost.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            txtMinSpaceOnHost.Location = new System.Drawing.Point(422, 21);
            txtMinSpaceOnHost.MinValue = 0;
            txtMinSpaceOnHost.Name = "txtMinSpaceOnHost";
            txtMinSpaceOnHost.PromptChar = ' ';
            txtMinSpaceOnHost.SelectAllBehavior = Infragistics.Win.UltraWinMaskedEdit.MaskSelectAllBehavior.SelectEnteredCharacters;
            txtMinSpaceOnHost.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            txtMinSpaceOnHost.Size = new System.Drawing.Size(44, 20);
            txtMinSpaceOnHost.TabIndex = 1;
            txtMinSpaceOnHost.Text = "maskedEditInteger1";
            txtMinSpaceOnHost.Validating += new System.ComponentModel.CancelEventHandler(ValidateForm);
            txtMinSpaceOnHost.ValueChanged += new System.EventHandler(txtMinSpaceOnHost_ValueChanged);
            // 
            // JobConfigurationView
            // 
            Controls.Add(groupBoxSpace);
            Controls.Add(groupBoxTimeout);
            Controls.Add(groupBoxResourceManagement);
            Name = "JobConfigurationView";
            Size = new System.Drawing.Size(474, 363);
            Load += new System.EventHandler(ResourceView_Load);
            Controls.SetChildIndex(basePanel, 0);
            Controls.SetChildIndex(viewHeader, 0);
            Controls.SetChildIndex(groupBoxResourceManagement, 0);
            Controls.SetChildIndex(groupBoxTimeout, 0);
            Controls.SetChildIndex(groupBoxSpace, 0);
            ((System.ComponentModel.ISupportInitialize)(errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(groupBoxResourceManagement)).EndInit();
            groupBoxResourceManagement.ResumeLayout(false);
            groupBoxResourceManagement.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(groupBoxTimeout)).EndInit();
            groupBoxTimeout.ResumeLayout(false);
            groupBoxTimeout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(groupBoxSpace)).EndInit();
            groupBoxSpace.ResumeLayout(false);
            groupBoxSpace.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.Label lblMaxTasksOnixleVan;
        private Zalvitec.Windows.Forms.Controls.Label lblMaxTasksOnLUN;
        private Zalvitec.Windows.Forms.Controls.Label lblMaxTasksOnHost;
        private Zalvitec.Windows.Forms.Controls.Label lblMaxTasksPerRepository;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private Zalvitec.Windows.Forms.Controls.MaskedEditInteger txtMaxTasksOnixleVan;
        private Zalvitec.Windows.Forms.Controls.MaskedEditInteger txtMaxTasksOnLUN;
        private Zalvitec.Windows.Forms.Controls.MaskedEditInteger txtMaxTasksOnHost;
        private Zalvitec.Windows.Forms.Controls.MaskedEditInteger txtMaxTasksPerRepository;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxResourceManagement;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxTimeout;
        private Zalvitec.Windows.Forms.Controls.Label lblTimeOut;
        private Zalvitec.Windows.Forms.Controls.MaskedEditInteger txtTimeOut;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxSpace;
        private Zalvitec.Windows.Forms.Controls.Label labelInfo;
        private Zalvitec.Windows.Forms.Controls.Label lblMinSpaceOnHost;
        private Zalvitec.Windows.Forms.Controls.MaskedEditInteger txtMinSpaceOnHost;
        private Zalvitec.Windows.Forms.Controls.MaskedEditInteger txtMaxTasksLocal;
        private Zalvitec.Windows.Forms.Controls.Label lblMaxTasksLocal;
        private Zalvitec.Windows.Forms.Controls.MaskedEditInteger txtMaxTasksVA;
        private Zalvitec.Windows.Forms.Controls.Label lblMaxTasksVA;
    }
}
