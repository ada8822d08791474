namespace Zalvitec.ixleVan.Database.Installer
{
    partial class DatabaseInstallWizardForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseInstallWizardForm));
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.DBInstallWizard = new Zalvitec.Windows.Forms.Wizard.Wizard();
            this.BeginPage = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.BeginInfoPage = new Zalvitec.Windows.Forms.Wizard.InfoPage();
            this.wizardPage3 = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.ManualInstallPage = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblLoadTypeTables = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.llblCreateUser = new System.Windows.Forms.LinkLabel();
            this.llblCreateTables = new System.Windows.Forms.LinkLabel();
            this.label8 = new System.Windows.Forms.Label();
            this.lblCreateUser = new System.Windows.Forms.Label();
            this.llblCreateDatabase = new System.Windows.Forms.LinkLabel();
            this.header2 = new Zalvitec.Windows.Forms.Wizard.Header();
            this.DBSwitchFailed = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.infoPage2 = new Zalvitec.Windows.Forms.Wizard.InfoPage();
            this.EndPageSwitchDB = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.infoPage1 = new Zalvitec.Windows.Forms.Wizard.InfoPage();
            this.ManualScriptEnd = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.InfoPageFinish2 = new Zalvitec.Windows.Forms.Wizard.InfoPage();
            this.ManualUpdatePage = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.pnlUpdateScriptList = new System.Windows.Forms.Panel();
            this.lbxUpgradeScriptList = new System.Windows.Forms.ListBox();
            this.label10 = new System.Windows.Forms.Label();
            this.ManualUpdateHeader = new Zalvitec.Windows.Forms.Wizard.Header();
            this.ManualConnInfoPage = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.pnlManualSqlSearch = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.header1 = new Zalvitec.Windows.Forms.Wizard.Header();
            this.pnlManualConnectionInfo = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.btnManualVerify = new System.Windows.Forms.Button();
            this.btnManualRefresh = new System.Windows.Forms.Button();
            this.cboManualDBServer = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtManualPassword1 = new System.Windows.Forms.TextBox();
            this.lblManualUserName = new System.Windows.Forms.Label();
            this.txtManualUserName = new System.Windows.Forms.TextBox();
            this.lblManualPassword = new System.Windows.Forms.Label();
            this.EndPageFailed = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.infoPageFinishFailed = new Zalvitec.Windows.Forms.Wizard.InfoPage();
            this.EndPage = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.infoPageFinish = new Zalvitec.Windows.Forms.Wizard.InfoPage();
            this.SwitchToNewDB = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.chkRestartvRangePro = new System.Windows.Forms.CheckBox();
            this.header3 = new Zalvitec.Windows.Forms.Wizard.Header();
            this.DatabaseInstallPage = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.pnlDatabaseInstall = new System.Windows.Forms.Panel();
            this.panelInstallType = new System.Windows.Forms.Panel();
            this.lblManualInstall = new System.Windows.Forms.Label();
            this.btnManualInstall = new System.Windows.Forms.Button();
            this.lblAutomaticInstall1 = new System.Windows.Forms.Label();
            this.btnInstall = new System.Windows.Forms.Button();
            this.txtInstallLog = new System.Windows.Forms.RichTextBox();
            this.DatabaseInstallHeader = new Zalvitec.Windows.Forms.Wizard.Header();
            this.ApplicationCredentialsPage = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.AppCredentialHeader = new Zalvitec.Windows.Forms.Wizard.Header();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtAppPassword = new System.Windows.Forms.TextBox();
            this.txtAppServer = new System.Windows.Forms.TextBox();
            this.txtAppUser = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lblAppUser = new System.Windows.Forms.Label();
            this.lblAppPassword = new System.Windows.Forms.Label();
            this.ConnectionInfoPage = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.ConnectionInfoHeader = new Zalvitec.Windows.Forms.Wizard.Header();
            this.pnlConnectionInfo = new System.Windows.Forms.Panel();
            this.cboServers = new System.Windows.Forms.ComboBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblCredentialText = new System.Windows.Forms.Label();
            this.btnVerifyConnection = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.pnlSqlSearch = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pbNetworkActive = new System.Windows.Forms.PictureBox();
            this.SelectInstallPage = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdbSwitchDB = new System.Windows.Forms.RadioButton();
            this.gbAutentication = new System.Windows.Forms.GroupBox();
            this.rbWindowsAuthentication = new System.Windows.Forms.RadioButton();
            this.rbMixedModeAuthentication = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.SelectDescriptionLabel = new System.Windows.Forms.Label();
            this.rbManual = new System.Windows.Forms.RadioButton();
            this.rbSqlServer = new System.Windows.Forms.RadioButton();
            this.rbSqlExpress = new System.Windows.Forms.RadioButton();
            this.SelectInstallHeader = new Zalvitec.Windows.Forms.Wizard.Header();
            this.wizardPage1 = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            this.wizardPage2 = new Zalvitec.Windows.Forms.Wizard.WizardPage();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.DBInstallWizard.SuspendLayout();
            this.BeginPage.SuspendLayout();
            this.ManualInstallPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.DBSwitchFailed.SuspendLayout();
            this.EndPageSwitchDB.SuspendLayout();
            this.ManualScriptEnd.SuspendLayout();
            this.ManualUpdatePage.SuspendLayout();
            this.pnlUpdateScriptList.SuspendLayout();
            this.ManualConnInfoPage.SuspendLayout();
            this.pnlManualSqlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlManualConnectionInfo.SuspendLayout();
            this.EndPageFailed.SuspendLayout();
            this.EndPage.SuspendLayout();
            this.SwitchToNewDB.SuspendLayout();
            this.DatabaseInstallPage.SuspendLayout();
            this.pnlDatabaseInstall.SuspendLayout();
            this.panelInstallType.SuspendLayout();
            this.ApplicationCredentialsPage.SuspendLayout();
            this.panel1.SuspendLayout();
            this.ConnectionInfoPage.SuspendLayout();
            this.pnlConnectionInfo.SuspendLayout();
            this.pnlSqlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNetworkActive)).BeginInit();
            this.SelectInstallPage.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbAutentication.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // DBInstallWizard
            // 
            this.DBInstallWizard.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.DBInstallWizard.Controls.Add(this.BeginPage);
            this.DBInstallWizard.Controls.Add(this.wizardPage3);
            this.DBInstallWizard.Controls.Add(this.ManualInstallPage);
            this.DBInstallWizard.Controls.Add(this.DBSwitchFailed);
            this.DBInstallWizard.Controls.Add(this.EndPageSwitchDB);
            this.DBInstallWizard.Controls.Add(this.ManualScriptEnd);
            this.DBInstallWizard.Controls.Add(this.ManualUpdatePage);
            this.DBInstallWizard.Controls.Add(this.ManualConnInfoPage);
            this.DBInstallWizard.Controls.Add(this.EndPageFailed);
            this.DBInstallWizard.Controls.Add(this.EndPage);
            this.DBInstallWizard.Controls.Add(this.SwitchToNewDB);
            this.DBInstallWizard.Controls.Add(this.DatabaseInstallPage);
            this.DBInstallWizard.Controls.Add(this.ApplicationCredentialsPage);
            this.DBInstallWizard.Controls.Add(this.ConnectionInfoPage);
            this.DBInstallWizard.Controls.Add(this.SelectInstallPage);
            this.DBInstallWizard.Controls.Add(this.wizardPage1);
            this.DBInstallWizard.Controls.Add(this.wizardPage2);
            this.DBInstallWizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DBInstallWizard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DBInstallWizard.Location = new System.Drawing.Point(0, 0);
            this.DBInstallWizard.Name = "DBInstallWizard";
            this.DBInstallWizard.Pages.AddRange(new Zalvitec.Windows.Forms.Wizard.WizardPage[] {
            this.BeginPage,
            this.SelectInstallPage,
            this.ConnectionInfoPage,
            this.ApplicationCredentialsPage,
            this.DatabaseInstallPage,
            this.SwitchToNewDB,
            this.EndPage,
            this.EndPageFailed,
            this.ManualInstallPage,
            this.ManualConnInfoPage,
            this.ManualUpdatePage,
            this.ManualScriptEnd,
            this.EndPageSwitchDB,
            this.wizardPage1,
            this.DBSwitchFailed,
            this.wizardPage3});
            this.DBInstallWizard.Size = new System.Drawing.Size(534, 336);
            this.DBInstallWizard.TabIndex = 1;
            // 
            // BeginPage
            // 
            this.BeginPage.Controls.Add(this.BeginInfoPage);
            this.BeginPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BeginPage.IsFinishPage = false;
            this.BeginPage.IsUpgradePage = true;
            this.BeginPage.Location = new System.Drawing.Point(0, 0);
            this.BeginPage.Name = "BeginPage";
            this.BeginPage.Size = new System.Drawing.Size(534, 288);
            this.BeginPage.TabIndex = 1;
            this.BeginPage.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.BeginPage_CloseFromNext);
            // 
            // BeginInfoPage
            // 
            this.BeginInfoPage.BackColor = System.Drawing.Color.Transparent;
            this.BeginInfoPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BeginInfoPage.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.LeftBranding;
            this.BeginInfoPage.Location = new System.Drawing.Point(0, 0);
            this.BeginInfoPage.Name = "BeginInfoPage";
            this.BeginInfoPage.PageText = "This setup wizard will guide you through the database <Install/Upgrade> process.";
            this.BeginInfoPage.PageTitle = "Welcome to the ixleVan Backup & Replication Database Setup Wizard";
            this.BeginInfoPage.Size = new System.Drawing.Size(534, 288);
            this.BeginInfoPage.TabIndex = 0;
            // 
            // wizardPage3
            // 
            this.wizardPage3.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.wizardPage3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage3.IsFinishPage = false;
            this.wizardPage3.IsUpgradePage = false;
            this.wizardPage3.Location = new System.Drawing.Point(0, 0);
            this.wizardPage3.Name = "wizardPage3";
            this.wizardPage3.Size = new System.Drawing.Size(534, 288);
            this.wizardPage3.TabIndex = 16;
            // 
            // ManualInstallPage
            // 
            this.ManualInstallPage.Controls.Add(this.tableLayoutPanel1);
            this.ManualInstallPage.Controls.Add(this.header2);
            this.ManualInstallPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManualInstallPage.IsFinishPage = false;
            this.ManualInstallPage.IsUpgradePage = true;
            this.ManualInstallPage.Location = new System.Drawing.Point(0, 0);
            this.ManualInstallPage.Name = "ManualInstallPage";
            this.ManualInstallPage.Size = new System.Drawing.Size(534, 288);
            this.ManualInstallPage.TabIndex = 6;
            this.ManualInstallPage.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.ManualInstallPage_CloseFromNext);
            this.ManualInstallPage.CloseFromBack += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.ManualInstallSelectPage_CloseFromBack);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.4359F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 77.5641F));
            this.tableLayoutPanel1.Controls.Add(this.lblLoadTypeTables, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label6, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.llblCreateUser, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.llblCreateTables, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label8, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblCreateUser, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.llblCreateDatabase, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 64);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(534, 224);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // lblLoadTypeTables
            // 
            this.lblLoadTypeTables.AutoSize = true;
            this.lblLoadTypeTables.Location = new System.Drawing.Point(3, 116);
            this.lblLoadTypeTables.Name = "lblLoadTypeTables";
            this.lblLoadTypeTables.Size = new System.Drawing.Size(76, 13);
            this.lblLoadTypeTables.TabIndex = 14;
            this.lblLoadTypeTables.TabStop = true;
            this.lblLoadTypeTables.Text = "#3 View Script";
            this.lblLoadTypeTables.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLoadTypeTables_LinkClicked);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(122, 116);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(409, 53);
            this.label4.TabIndex = 13;
            this.label4.Text = "Step #3:  Load lookup data.\r\n";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(122, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(409, 53);
            this.label6.TabIndex = 11;
            this.label6.Text = "Step #1:  Create a new database named ixleVanPro.";
            // 
            // llblCreateUser
            // 
            this.llblCreateUser.AutoSize = true;
            this.llblCreateUser.Location = new System.Drawing.Point(3, 169);
            this.llblCreateUser.Name = "llblCreateUser";
            this.llblCreateUser.Size = new System.Drawing.Size(76, 13);
            this.llblCreateUser.TabIndex = 9;
            this.llblCreateUser.TabStop = true;
            this.llblCreateUser.Text = "#4 View Script";
            this.llblCreateUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewScriptStep3_LinkClicked);
            // 
            // llblCreateTables
            // 
            this.llblCreateTables.AutoSize = true;
            this.llblCreateTables.Location = new System.Drawing.Point(3, 63);
            this.llblCreateTables.Name = "llblCreateTables";
            this.llblCreateTables.Size = new System.Drawing.Size(76, 13);
            this.llblCreateTables.TabIndex = 7;
            this.llblCreateTables.TabStop = true;
            this.llblCreateTables.Text = "#2 View Script";
            this.llblCreateTables.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkViewScriptStep2_LinkClicked);
            // 
            // label8
            // 
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(122, 63);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(409, 53);
            this.label8.TabIndex = 6;
            this.label8.Text = "Step #2: Install the core tables for the ixleVan Backup & Replication database by running the associated script.";
            this.label8.UseMnemonic = false;
            // 
            // lblCreateUser
            // 
            this.lblCreateUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCreateUser.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCreateUser.Location = new System.Drawing.Point(122, 169);
            this.lblCreateUser.Name = "lblCreateUser";
            this.lblCreateUser.Size = new System.Drawing.Size(409, 55);
            this.lblCreateUser.TabIndex = 8;
            this.lblCreateUser.Text = "Step #4: Create the 'ixleVanProUser' for the newly created ixleVan Backup & Replication database.  You may replace the password in the script if you wish to change it now.";
            this.lblCreateUser.UseMnemonic = false;
            // 
            // llblCreateDatabase
            // 
            this.llblCreateDatabase.AutoSize = true;
            this.llblCreateDatabase.Location = new System.Drawing.Point(3, 10);
            this.llblCreateDatabase.Name = "llblCreateDatabase";
            this.llblCreateDatabase.Size = new System.Drawing.Size(76, 13);
            this.llblCreateDatabase.TabIndex = 12;
            this.llblCreateDatabase.TabStop = true;
            this.llblCreateDatabase.Text = "#1 View Script";
            this.llblCreateDatabase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // header2
            // 
            this.header2.BackColor = System.Drawing.SystemColors.Control;
            this.header2.CausesValidation = false;
            this.header2.Description = "The manual database <Install/Upgrade> process should only be done by an experienced database administrator.";
            this.header2.Dock = System.Windows.Forms.DockStyle.Top;
            this.header2.Image = ((System.Drawing.Image)(resources.GetObject("header2.Image")));
            this.header2.Location = new System.Drawing.Point(0, 0);
            this.header2.Name = "header2";
            this.header2.Size = new System.Drawing.Size(534, 64);
            this.header2.TabIndex = 4;
            this.header2.Title = "Manual Database <Install/Upgrade>";
            // 
            // DBSwitchFailed
            // 
            this.DBSwitchFailed.Controls.Add(this.infoPage2);
            this.DBSwitchFailed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DBSwitchFailed.IsFinishPage = true;
            this.DBSwitchFailed.IsUpgradePage = true;
            this.DBSwitchFailed.Location = new System.Drawing.Point(0, 0);
            this.DBSwitchFailed.Name = "DBSwitchFailed";
            this.DBSwitchFailed.Size = new System.Drawing.Size(534, 288);
            this.DBSwitchFailed.TabIndex = 17;
            this.DBSwitchFailed.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.DBSwitchFailed_CloseFromNext);
            this.DBSwitchFailed.ShowFromNext += new System.EventHandler(this.DBSwitchFailed_ShowFromNext);
            // 
            // infoPage2
            // 
            this.infoPage2.BackColor = System.Drawing.Color.White;
            this.infoPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoPage2.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.LeftBranding;
            this.infoPage2.Location = new System.Drawing.Point(0, 0);
            this.infoPage2.Name = "infoPage2";
            this.infoPage2.PageText = "An unexpected error occurred while upgrading the database. Database switch failed. ";
            this.infoPage2.PageTitle = "Database Switch Failed!";
            this.infoPage2.Size = new System.Drawing.Size(534, 288);
            this.infoPage2.TabIndex = 20;
            // 
            // EndPageSwitchDB
            // 
            this.EndPageSwitchDB.Controls.Add(this.infoPage1);
            this.EndPageSwitchDB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EndPageSwitchDB.IsFinishPage = true;
            this.EndPageSwitchDB.IsUpgradePage = true;
            this.EndPageSwitchDB.Location = new System.Drawing.Point(0, 0);
            this.EndPageSwitchDB.Name = "EndPageSwitchDB";
            this.EndPageSwitchDB.Size = new System.Drawing.Size(534, 288);
            this.EndPageSwitchDB.TabIndex = 13;
            this.EndPageSwitchDB.ShowFromNext += new System.EventHandler(this.EndPageSwitchDB_ShowFromNext);
            // 
            // infoPage1
            // 
            this.infoPage1.BackColor = System.Drawing.Color.White;
            this.infoPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoPage1.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.LeftBranding;
            this.infoPage1.Location = new System.Drawing.Point(0, 0);
            this.infoPage1.Name = "infoPage1";
            this.infoPage1.PageText = "Your ixleVan Backup & Replication database has been successfully switched.";
            this.infoPage1.PageTitle = "Database Successfully Switched!";
            this.infoPage1.Size = new System.Drawing.Size(534, 288);
            this.infoPage1.TabIndex = 1;
            // 
            // ManualScriptEnd
            // 
            this.ManualScriptEnd.Controls.Add(this.InfoPageFinish2);
            this.ManualScriptEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManualScriptEnd.IsFinishPage = true;
            this.ManualScriptEnd.IsUpgradePage = true;
            this.ManualScriptEnd.Location = new System.Drawing.Point(0, 0);
            this.ManualScriptEnd.Name = "ManualScriptEnd";
            this.ManualScriptEnd.Size = new System.Drawing.Size(534, 288);
            this.ManualScriptEnd.TabIndex = 7;
            this.ManualScriptEnd.ShowFromNext += new System.EventHandler(this.ManualScriptEnd_ShowFromNext);
            // 
            // InfoPageFinish2
            // 
            this.InfoPageFinish2.BackColor = System.Drawing.Color.White;
            this.InfoPageFinish2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InfoPageFinish2.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.LeftBranding;
            this.InfoPageFinish2.Location = new System.Drawing.Point(0, 0);
            this.InfoPageFinish2.Name = "InfoPageFinish2";
            this.InfoPageFinish2.PageText = "Your ixleVan Backup & Replication database has been successfully <Install/Upgrade>ed.";
            this.InfoPageFinish2.PageTitle = "Database Successfully Setup!";
            this.InfoPageFinish2.Size = new System.Drawing.Size(534, 288);
            this.InfoPageFinish2.TabIndex = 1;
            // 
            // ManualUpdatePage
            // 
            this.ManualUpdatePage.Controls.Add(this.pnlUpdateScriptList);
            this.ManualUpdatePage.Controls.Add(this.label10);
            this.ManualUpdatePage.Controls.Add(this.ManualUpdateHeader);
            this.ManualUpdatePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManualUpdatePage.IsFinishPage = false;
            this.ManualUpdatePage.IsUpgradePage = false;
            this.ManualUpdatePage.Location = new System.Drawing.Point(0, 0);
            this.ManualUpdatePage.Name = "ManualUpdatePage";
            this.ManualUpdatePage.Size = new System.Drawing.Size(484, 290);
            this.ManualUpdatePage.TabIndex = 8;
            this.ManualUpdatePage.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.ManualUpdatePage_CloseFromNext);
            this.ManualUpdatePage.CloseFromBack += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.ManualUpdatePage_CloseFromBack);
            this.ManualUpdatePage.ShowFromNext += new System.EventHandler(this.ManualUpdatePage_ShowFromNext);
            // 
            // pnlUpdateScriptList
            // 
            this.pnlUpdateScriptList.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pnlUpdateScriptList.Controls.Add(this.lbxUpgradeScriptList);
            this.pnlUpdateScriptList.Location = new System.Drawing.Point(12, 84);
            this.pnlUpdateScriptList.Name = "pnlUpdateScriptList";
            this.pnlUpdateScriptList.Size = new System.Drawing.Size(452, 196);
            this.pnlUpdateScriptList.TabIndex = 7;
            // 
            // lbxUpgradeScriptList
            // 
            this.lbxUpgradeScriptList.FormattingEnabled = true;
            this.lbxUpgradeScriptList.HorizontalScrollbar = true;
            this.lbxUpgradeScriptList.Location = new System.Drawing.Point(3, 3);
            this.lbxUpgradeScriptList.Name = "lbxUpgradeScriptList";
            this.lbxUpgradeScriptList.Size = new System.Drawing.Size(446, 186);
            this.lbxUpgradeScriptList.TabIndex = 0;
            this.lbxUpgradeScriptList.DoubleClick += new System.EventHandler(this.lbxUpgradeScriptList_DoubleClick);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(53, 67);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(377, 14);
            this.label10.TabIndex = 6;
            this.label10.Text = "Run the following scripts in the order shown (Double click to view).";
            // 
            // ManualUpdateHeader
            // 
            this.ManualUpdateHeader.BackColor = System.Drawing.SystemColors.Control;
            this.ManualUpdateHeader.CausesValidation = false;
            this.ManualUpdateHeader.Description = "The manual database <Install/Upgrade> process should only be done by an experienced database administrator.";
            this.ManualUpdateHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.ManualUpdateHeader.Image = ((System.Drawing.Image)(resources.GetObject("ManualUpdateHeader.Image")));
            this.ManualUpdateHeader.Location = new System.Drawing.Point(0, 0);
            this.ManualUpdateHeader.Name = "ManualUpdateHeader";
            this.ManualUpdateHeader.Size = new System.Drawing.Size(484, 64);
            this.ManualUpdateHeader.TabIndex = 5;
            this.ManualUpdateHeader.Title = "Manual Database <Install/Upgrade>";
            // 
            // ManualConnInfoPage
            // 
            this.ManualConnInfoPage.Controls.Add(this.pnlManualSqlSearch);
            this.ManualConnInfoPage.Controls.Add(this.header1);
            this.ManualConnInfoPage.Controls.Add(this.pnlManualConnectionInfo);
            this.ManualConnInfoPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ManualConnInfoPage.IsFinishPage = false;
            this.ManualConnInfoPage.IsUpgradePage = true;
            this.ManualConnInfoPage.Location = new System.Drawing.Point(0, 0);
            this.ManualConnInfoPage.Name = "ManualConnInfoPage";
            this.ManualConnInfoPage.Size = new System.Drawing.Size(534, 288);
            this.ManualConnInfoPage.TabIndex = 10;
            this.ManualConnInfoPage.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.ManualConnInfoPage_CloseFromNext);
            this.ManualConnInfoPage.ShowFromBack += new System.EventHandler(this.ManualConnInfoPage_ShowFromBack);
            this.ManualConnInfoPage.ShowFromNext += new System.EventHandler(this.ManualConnInfoPage_ShowFromNext);
            // 
            // pnlManualSqlSearch
            // 
            this.pnlManualSqlSearch.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pnlManualSqlSearch.Controls.Add(this.label18);
            this.pnlManualSqlSearch.Controls.Add(this.label19);
            this.pnlManualSqlSearch.Controls.Add(this.pictureBox1);
            this.pnlManualSqlSearch.Location = new System.Drawing.Point(193, 78);
            this.pnlManualSqlSearch.Name = "pnlManualSqlSearch";
            this.pnlManualSqlSearch.Size = new System.Drawing.Size(151, 126);
            this.pnlManualSqlSearch.TabIndex = 21;
            this.pnlManualSqlSearch.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(37, 101);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(75, 13);
            this.label18.TabIndex = 22;
            this.label18.Text = "Please Wait...";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(9, 78);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(133, 13);
            this.label19.TabIndex = 21;
            this.label19.Text = "Searching for SQL Servers";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.NetworkProgress;
            this.pictureBox1.Location = new System.Drawing.Point(38, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(74, 75);
            this.pictureBox1.TabIndex = 19;
            this.pictureBox1.TabStop = false;
            // 
            // header1
            // 
            this.header1.BackColor = System.Drawing.SystemColors.Control;
            this.header1.CausesValidation = false;
            this.header1.Description = "The manual database <Install/Upgrade> process should only be done by an experienced database administrator.";
            this.header1.Dock = System.Windows.Forms.DockStyle.Top;
            this.header1.Image = ((System.Drawing.Image)(resources.GetObject("header1.Image")));
            this.header1.Location = new System.Drawing.Point(0, 0);
            this.header1.Name = "header1";
            this.header1.Size = new System.Drawing.Size(534, 64);
            this.header1.TabIndex = 6;
            this.header1.Title = "Manual Database <Install/Upgrade>";
            // 
            // pnlManualConnectionInfo
            // 
            this.pnlManualConnectionInfo.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pnlManualConnectionInfo.Controls.Add(this.label14);
            this.pnlManualConnectionInfo.Controls.Add(this.btnManualVerify);
            this.pnlManualConnectionInfo.Controls.Add(this.btnManualRefresh);
            this.pnlManualConnectionInfo.Controls.Add(this.cboManualDBServer);
            this.pnlManualConnectionInfo.Controls.Add(this.label15);
            this.pnlManualConnectionInfo.Controls.Add(this.txtManualPassword1);
            this.pnlManualConnectionInfo.Controls.Add(this.lblManualUserName);
            this.pnlManualConnectionInfo.Controls.Add(this.txtManualUserName);
            this.pnlManualConnectionInfo.Controls.Add(this.lblManualPassword);
            this.pnlManualConnectionInfo.Location = new System.Drawing.Point(12, 70);
            this.pnlManualConnectionInfo.Name = "pnlManualConnectionInfo";
            this.pnlManualConnectionInfo.Size = new System.Drawing.Size(510, 196);
            this.pnlManualConnectionInfo.TabIndex = 19;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(3, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(504, 55);
            this.label14.TabIndex = 20;
            this.label14.Text = "The information below pertains to the 'ixleVanProUser' that was manually created.  Please enter any information that was altered and verify that the connection is valid.\r\n";
            // 
            // btnManualVerify
            // 
            this.btnManualVerify.Location = new System.Drawing.Point(329, 118);
            this.btnManualVerify.Name = "btnManualVerify";
            this.btnManualVerify.Size = new System.Drawing.Size(75, 23);
            this.btnManualVerify.TabIndex = 15;
            this.btnManualVerify.Text = "Verify";
            this.btnManualVerify.UseVisualStyleBackColor = true;
            this.btnManualVerify.Click += new System.EventHandler(this.btnManualVerify_Click);
            // 
            // btnManualRefresh
            // 
            this.btnManualRefresh.Location = new System.Drawing.Point(329, 70);
            this.btnManualRefresh.Name = "btnManualRefresh";
            this.btnManualRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnManualRefresh.TabIndex = 16;
            this.btnManualRefresh.Text = "Refresh";
            this.btnManualRefresh.UseVisualStyleBackColor = true;
            this.btnManualRefresh.Click += new System.EventHandler(this.btnManualRefresh_Click);
            // 
            // cboManualDBServer
            // 
            this.cboManualDBServer.FormattingEnabled = true;
            this.cboManualDBServer.Location = new System.Drawing.Point(109, 72);
            this.cboManualDBServer.Name = "cboManualDBServer";
            this.cboManualDBServer.Size = new System.Drawing.Size(214, 21);
            this.cboManualDBServer.TabIndex = 12;
            this.cboManualDBServer.Enter += new System.EventHandler(this.cboManualDBServer_Enter);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(106, 56);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(92, 13);
            this.label15.TabIndex = 12;
            this.label15.Text = "Database Server:";
            // 
            // txtManualPassword1
            // 
            this.txtManualPassword1.Location = new System.Drawing.Point(109, 165);
            this.txtManualPassword1.Name = "txtManualPassword1";
            this.txtManualPassword1.PasswordChar = '*';
            this.txtManualPassword1.Size = new System.Drawing.Size(214, 21);
            this.txtManualPassword1.TabIndex = 14;
            this.txtManualPassword1.UseSystemPasswordChar = true;
            // 
            // lblManualUserName
            // 
            this.lblManualUserName.AutoSize = true;
            this.lblManualUserName.Location = new System.Drawing.Point(106, 102);
            this.lblManualUserName.Name = "lblManualUserName";
            this.lblManualUserName.Size = new System.Drawing.Size(63, 13);
            this.lblManualUserName.TabIndex = 13;
            this.lblManualUserName.Text = "User Name:";
            // 
            // txtManualUserName
            // 
            this.txtManualUserName.Location = new System.Drawing.Point(109, 118);
            this.txtManualUserName.Name = "txtManualUserName";
            this.txtManualUserName.Size = new System.Drawing.Size(214, 21);
            this.txtManualUserName.TabIndex = 13;
            // 
            // lblManualPassword
            // 
            this.lblManualPassword.AutoSize = true;
            this.lblManualPassword.Location = new System.Drawing.Point(106, 149);
            this.lblManualPassword.Name = "lblManualPassword";
            this.lblManualPassword.Size = new System.Drawing.Size(57, 13);
            this.lblManualPassword.TabIndex = 14;
            this.lblManualPassword.Text = "Password:";
            // 
            // EndPageFailed
            // 
            this.EndPageFailed.Controls.Add(this.infoPageFinishFailed);
            this.EndPageFailed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EndPageFailed.IsFinishPage = true;
            this.EndPageFailed.IsUpgradePage = true;
            this.EndPageFailed.Location = new System.Drawing.Point(0, 0);
            this.EndPageFailed.Name = "EndPageFailed";
            this.EndPageFailed.Size = new System.Drawing.Size(534, 288);
            this.EndPageFailed.TabIndex = 18;
            this.EndPageFailed.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.EndPageFailed_CloseFromNext);
            this.EndPageFailed.ShowFromNext += new System.EventHandler(this.EndPageFailed_ShowFromNext);
            // 
            // infoPageFinishFailed
            // 
            this.infoPageFinishFailed.BackColor = System.Drawing.Color.White;
            this.infoPageFinishFailed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoPageFinishFailed.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.LeftBranding;
            this.infoPageFinishFailed.Location = new System.Drawing.Point(0, 0);
            this.infoPageFinishFailed.Name = "infoPageFinishFailed";
            this.infoPageFinishFailed.PageText = "An unexpected error occurred while <Install/Upgrade> ixleVanPro database.";
            this.infoPageFinishFailed.PageTitle = "Database install/upgrade failed!";
            this.infoPageFinishFailed.Size = new System.Drawing.Size(534, 288);
            this.infoPageFinishFailed.TabIndex = 18;
            // 
            // EndPage
            // 
            this.EndPage.Controls.Add(this.infoPageFinish);
            this.EndPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EndPage.IsFinishPage = true;
            this.EndPage.IsUpgradePage = true;
            this.EndPage.Location = new System.Drawing.Point(0, 0);
            this.EndPage.Name = "EndPage";
            this.EndPage.Size = new System.Drawing.Size(534, 288);
            this.EndPage.TabIndex = 5;
            this.EndPage.ShowFromNext += new System.EventHandler(this.EndPage_ShowFromNext);
            // 
            // infoPageFinish
            // 
            this.infoPageFinish.BackColor = System.Drawing.Color.White;
            this.infoPageFinish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoPageFinish.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.LeftBranding;
            this.infoPageFinish.Location = new System.Drawing.Point(0, 0);
            this.infoPageFinish.Name = "infoPageFinish";
            this.infoPageFinish.PageText = "Your ixleVan Backup & Replication database has been successfully <Install/Upgrade>ed.";
            this.infoPageFinish.PageTitle = "Database installed successfully!";
            this.infoPageFinish.Size = new System.Drawing.Size(534, 288);
            this.infoPageFinish.TabIndex = 0;
            // 
            // SwitchToNewDB
            // 
            this.SwitchToNewDB.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.SwitchToNewDB.Controls.Add(this.chkRestartvRangePro);
            this.SwitchToNewDB.Controls.Add(this.header3);
            this.SwitchToNewDB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SwitchToNewDB.IsFinishPage = false;
            this.SwitchToNewDB.IsUpgradePage = true;
            this.SwitchToNewDB.Location = new System.Drawing.Point(0, 0);
            this.SwitchToNewDB.Name = "SwitchToNewDB";
            this.SwitchToNewDB.Size = new System.Drawing.Size(534, 288);
            this.SwitchToNewDB.TabIndex = 12;
            this.SwitchToNewDB.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.SwitchToNewDB_CloseFromNext);
            this.SwitchToNewDB.CloseFromBack += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.SwitchToNewDB_CloseFromBack);
            // 
            // chkRestartvRangePro
            // 
            this.chkRestartvRangePro.AutoSize = true;
            this.chkRestartvRangePro.Checked = true;
            this.chkRestartvRangePro.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRestartvRangePro.Location = new System.Drawing.Point(22, 99);
            this.chkRestartvRangePro.Name = "chkRestartvRangePro";
            this.chkRestartvRangePro.Size = new System.Drawing.Size(246, 17);
            this.chkRestartvRangePro.TabIndex = 9;
            this.chkRestartvRangePro.Text = "Restart ixleVan Backup & Replication Service";
            this.chkRestartvRangePro.UseMnemonic = false;
            this.chkRestartvRangePro.UseVisualStyleBackColor = true;
            this.chkRestartvRangePro.CheckedChanged += new System.EventHandler(this.chkRestartvRangePro_CheckedChanged);
            // 
            // header3
            // 
            this.header3.BackColor = System.Drawing.SystemColors.Control;
            this.header3.CausesValidation = false;
            this.header3.Description = "Please shut down and restart vRange Pro Service to connect to the new Database.";
            this.header3.Dock = System.Windows.Forms.DockStyle.Top;
            this.header3.Image = ((System.Drawing.Image)(resources.GetObject("header3.Image")));
            this.header3.Location = new System.Drawing.Point(0, 0);
            this.header3.Name = "header3";
            this.header3.Size = new System.Drawing.Size(534, 64);
            this.header3.TabIndex = 7;
            this.header3.Title = "Switch To New Database";
            // 
            // DatabaseInstallPage
            // 
            this.DatabaseInstallPage.Controls.Add(this.pnlDatabaseInstall);
            this.DatabaseInstallPage.Controls.Add(this.DatabaseInstallHeader);
            this.DatabaseInstallPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DatabaseInstallPage.IsFinishPage = false;
            this.DatabaseInstallPage.IsUpgradePage = true;
            this.DatabaseInstallPage.Location = new System.Drawing.Point(0, 0);
            this.DatabaseInstallPage.Name = "DatabaseInstallPage";
            this.DatabaseInstallPage.Size = new System.Drawing.Size(534, 288);
            this.DatabaseInstallPage.TabIndex = 4;
            this.DatabaseInstallPage.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.DatabaseInstallPage_CloseFromNext);
            this.DatabaseInstallPage.CloseFromBack += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.DatabaseInstallPage_CloseFromBack);
            this.DatabaseInstallPage.ShowFromNext += new System.EventHandler(this.DatabaseInstallPage_ShowFromNext);
            // 
            // pnlDatabaseInstall
            // 
            this.pnlDatabaseInstall.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pnlDatabaseInstall.Controls.Add(this.panelInstallType);
            this.pnlDatabaseInstall.Controls.Add(this.txtInstallLog);
            this.pnlDatabaseInstall.Location = new System.Drawing.Point(10, 72);
            this.pnlDatabaseInstall.Name = "pnlDatabaseInstall";
            this.pnlDatabaseInstall.Size = new System.Drawing.Size(512, 208);
            this.pnlDatabaseInstall.TabIndex = 8;
            // 
            // panelInstallType
            // 
            this.panelInstallType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelInstallType.BackColor = System.Drawing.Color.White;
            this.panelInstallType.Controls.Add(this.lblManualInstall);
            this.panelInstallType.Controls.Add(this.btnManualInstall);
            this.panelInstallType.Controls.Add(this.lblAutomaticInstall1);
            this.panelInstallType.Controls.Add(this.btnInstall);
            this.panelInstallType.Location = new System.Drawing.Point(1, 1);
            this.panelInstallType.Name = "panelInstallType";
            this.panelInstallType.Size = new System.Drawing.Size(510, 206);
            this.panelInstallType.TabIndex = 12;
            // 
            // lblManualInstall
            // 
            this.lblManualInstall.Location = new System.Drawing.Point(228, 123);
            this.lblManualInstall.Name = "lblManualInstall";
            this.lblManualInstall.Size = new System.Drawing.Size(192, 50);
            this.lblManualInstall.TabIndex = 8;
            this.lblManualInstall.Text = "Perform a manual <Install/Upgrade> of the ixleVan Backup & Replication database for your product. (Not recommended)";
            // 
            // btnManualInstall
            // 
            this.btnManualInstall.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.BlueDatabaseStart;
            this.btnManualInstall.Location = new System.Drawing.Point(133, 107);
            this.btnManualInstall.Name = "btnManualInstall";
            this.btnManualInstall.Size = new System.Drawing.Size(89, 87);
            this.btnManualInstall.TabIndex = 11;
            this.btnManualInstall.Text = "Manual Setup";
            this.btnManualInstall.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnManualInstall.UseVisualStyleBackColor = true;
            // 
            // lblAutomaticInstall1
            // 
            this.lblAutomaticInstall1.Location = new System.Drawing.Point(228, 32);
            this.lblAutomaticInstall1.Name = "lblAutomaticInstall1";
            this.lblAutomaticInstall1.Size = new System.Drawing.Size(192, 50);
            this.lblAutomaticInstall1.TabIndex = 7;
            this.lblAutomaticInstall1.Text = "Perform an automatic <Install/Upgrade> of the ixleVan Backup & Replication database for your product. ";
            // 
            // btnInstall
            // 
            this.btnInstall.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.GreenDatabaseStart;
            this.btnInstall.Location = new System.Drawing.Point(133, 14);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(89, 87);
            this.btnInstall.TabIndex = 10;
            this.btnInstall.Text = "Automatic Setup";
            this.btnInstall.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnInstall.UseVisualStyleBackColor = true;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // txtInstallLog
            // 
            this.txtInstallLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInstallLog.BackColor = System.Drawing.Color.White;
            this.txtInstallLog.Location = new System.Drawing.Point(1, 1);
            this.txtInstallLog.Name = "txtInstallLog";
            this.txtInstallLog.ReadOnly = true;
            this.txtInstallLog.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.txtInstallLog.Size = new System.Drawing.Size(510, 206);
            this.txtInstallLog.TabIndex = 5;
            this.txtInstallLog.Text = "";
            // 
            // DatabaseInstallHeader
            // 
            this.DatabaseInstallHeader.BackColor = System.Drawing.SystemColors.Control;
            this.DatabaseInstallHeader.CausesValidation = false;
            this.DatabaseInstallHeader.Description = "Click below to begin setup of your ixleVan Backup & Replication product database.";
            this.DatabaseInstallHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.DatabaseInstallHeader.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.GreenDatabaseSql;
            this.DatabaseInstallHeader.Location = new System.Drawing.Point(0, 0);
            this.DatabaseInstallHeader.Name = "DatabaseInstallHeader";
            this.DatabaseInstallHeader.Size = new System.Drawing.Size(534, 64);
            this.DatabaseInstallHeader.TabIndex = 3;
            this.DatabaseInstallHeader.Title = "<Install/Upgrade> Database";
            // 
            // ApplicationCredentialsPage
            // 
            this.ApplicationCredentialsPage.Controls.Add(this.AppCredentialHeader);
            this.ApplicationCredentialsPage.Controls.Add(this.panel1);
            this.ApplicationCredentialsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ApplicationCredentialsPage.IsFinishPage = false;
            this.ApplicationCredentialsPage.IsUpgradePage = true;
            this.ApplicationCredentialsPage.Location = new System.Drawing.Point(0, 0);
            this.ApplicationCredentialsPage.Name = "ApplicationCredentialsPage";
            this.ApplicationCredentialsPage.Size = new System.Drawing.Size(534, 288);
            this.ApplicationCredentialsPage.TabIndex = 9;
            this.ApplicationCredentialsPage.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.AppCredentialPage_CloseFromNext);
            this.ApplicationCredentialsPage.CloseFromBack += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.ApplicationCredentialsPage_CloseFromBack);
            this.ApplicationCredentialsPage.ShowFromBack += new System.EventHandler(this.ApplicationCredentialsPage_ShowFromBack);
            this.ApplicationCredentialsPage.ShowFromNext += new System.EventHandler(this.AppCredentialPage_ShowFromNext);
            // 
            // AppCredentialHeader
            // 
            this.AppCredentialHeader.BackColor = System.Drawing.SystemColors.Control;
            this.AppCredentialHeader.CausesValidation = false;
            this.AppCredentialHeader.Description = "Please provide the credentials for the ixleVan Backup & Replication database.";
            this.AppCredentialHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.AppCredentialHeader.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.LoginView;
            this.AppCredentialHeader.Location = new System.Drawing.Point(0, 0);
            this.AppCredentialHeader.Name = "AppCredentialHeader";
            this.AppCredentialHeader.Size = new System.Drawing.Size(534, 64);
            this.AppCredentialHeader.TabIndex = 20;
            this.AppCredentialHeader.Title = "Database User Credentials";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtAppPassword);
            this.panel1.Controls.Add(this.txtAppServer);
            this.panel1.Controls.Add(this.txtAppUser);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.lblAppUser);
            this.panel1.Controls.Add(this.lblAppPassword);
            this.panel1.Location = new System.Drawing.Point(3, 70);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(519, 210);
            this.panel1.TabIndex = 19;
            // 
            // txtAppPassword
            // 
            this.txtAppPassword.Location = new System.Drawing.Point(146, 172);
            this.txtAppPassword.Name = "txtAppPassword";
            this.txtAppPassword.PasswordChar = '*';
            this.txtAppPassword.Size = new System.Drawing.Size(214, 21);
            this.txtAppPassword.TabIndex = 9;
            this.txtAppPassword.UseSystemPasswordChar = true;
            // 
            // txtAppServer
            // 
            this.txtAppServer.Location = new System.Drawing.Point(146, 78);
            this.txtAppServer.Name = "txtAppServer";
            this.txtAppServer.ReadOnly = true;
            this.txtAppServer.Size = new System.Drawing.Size(214, 21);
            this.txtAppServer.TabIndex = 21;
            this.txtAppServer.TabStop = false;
            // 
            // txtAppUser
            // 
            this.txtAppUser.Location = new System.Drawing.Point(146, 125);
            this.txtAppUser.Name = "txtAppUser";
            this.txtAppUser.ReadOnly = true;
            this.txtAppUser.Size = new System.Drawing.Size(214, 21);
            this.txtAppUser.TabIndex = 15;
            this.txtAppUser.TabStop = false;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(513, 45);
            this.label7.TabIndex = 20;
            this.label7.Text = "The information below pertains to the credentials used to connect to the ixleVan Pro database. ";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(143, 63);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(92, 13);
            this.label11.TabIndex = 12;
            this.label11.Text = "Database Server:";
            // 
            // lblAppUser
            // 
            this.lblAppUser.AutoSize = true;
            this.lblAppUser.Location = new System.Drawing.Point(143, 109);
            this.lblAppUser.Name = "lblAppUser";
            this.lblAppUser.Size = new System.Drawing.Size(63, 13);
            this.lblAppUser.TabIndex = 13;
            this.lblAppUser.Text = "User Name:";
            // 
            // lblAppPassword
            // 
            this.lblAppPassword.AutoSize = true;
            this.lblAppPassword.Location = new System.Drawing.Point(143, 156);
            this.lblAppPassword.Name = "lblAppPassword";
            this.lblAppPassword.Size = new System.Drawing.Size(57, 13);
            this.lblAppPassword.TabIndex = 14;
            this.lblAppPassword.Text = "Password:";
            // 
            // ConnectionInfoPage
            // 
            this.ConnectionInfoPage.Controls.Add(this.ConnectionInfoHeader);
            this.ConnectionInfoPage.Controls.Add(this.pnlConnectionInfo);
            this.ConnectionInfoPage.Controls.Add(this.pnlSqlSearch);
            this.ConnectionInfoPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConnectionInfoPage.IsFinishPage = false;
            this.ConnectionInfoPage.IsUpgradePage = true;
            this.ConnectionInfoPage.Location = new System.Drawing.Point(0, 0);
            this.ConnectionInfoPage.Name = "ConnectionInfoPage";
            this.ConnectionInfoPage.Size = new System.Drawing.Size(534, 288);
            this.ConnectionInfoPage.TabIndex = 3;
            this.ConnectionInfoPage.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.ConnectionInfoPage_CloseFromNext);
            this.ConnectionInfoPage.CloseFromBack += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.ConnectionInfoPage_CloseFromBack);
            this.ConnectionInfoPage.ShowFromBack += new System.EventHandler(this.ConnectionInfoPage_ShowFromBack);
            this.ConnectionInfoPage.ShowFromNext += new System.EventHandler(this.ConnectionInfoPage_ShowFromNext);
            // 
            // ConnectionInfoHeader
            // 
            this.ConnectionInfoHeader.BackColor = System.Drawing.SystemColors.Control;
            this.ConnectionInfoHeader.CausesValidation = false;
            this.ConnectionInfoHeader.Description = "Enter your database connection information.  Verify your connection before continuing.";
            this.ConnectionInfoHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.ConnectionInfoHeader.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.LoginView;
            this.ConnectionInfoHeader.Location = new System.Drawing.Point(0, 0);
            this.ConnectionInfoHeader.Name = "ConnectionInfoHeader";
            this.ConnectionInfoHeader.Size = new System.Drawing.Size(534, 64);
            this.ConnectionInfoHeader.TabIndex = 2;
            this.ConnectionInfoHeader.Title = "Installation Database Credentials";
            // 
            // pnlConnectionInfo
            // 
            this.pnlConnectionInfo.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pnlConnectionInfo.Controls.Add(this.cboServers);
            this.pnlConnectionInfo.Controls.Add(this.txtPassword);
            this.pnlConnectionInfo.Controls.Add(this.txtUserName);
            this.pnlConnectionInfo.Controls.Add(this.lblCredentialText);
            this.pnlConnectionInfo.Controls.Add(this.btnVerifyConnection);
            this.pnlConnectionInfo.Controls.Add(this.btnRefresh);
            this.pnlConnectionInfo.Controls.Add(this.label2);
            this.pnlConnectionInfo.Controls.Add(this.lblUserName);
            this.pnlConnectionInfo.Controls.Add(this.lblPassword);
            this.pnlConnectionInfo.Location = new System.Drawing.Point(3, 61);
            this.pnlConnectionInfo.Name = "pnlConnectionInfo";
            this.pnlConnectionInfo.Size = new System.Drawing.Size(519, 228);
            this.pnlConnectionInfo.TabIndex = 18;
            // 
            // cboServers
            // 
            this.cboServers.DropDownHeight = 50;
            this.cboServers.FormattingEnabled = true;
            this.cboServers.IntegralHeight = false;
            this.cboServers.Location = new System.Drawing.Point(115, 77);
            this.cboServers.Name = "cboServers";
            this.cboServers.Size = new System.Drawing.Size(214, 21);
            this.cboServers.TabIndex = 4;
            this.cboServers.Enter += new System.EventHandler(this.cboServers_Enter);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(115, 170);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(214, 21);
            this.txtPassword.TabIndex = 6;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(115, 123);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(214, 21);
            this.txtUserName.TabIndex = 5;
            // 
            // lblCredentialText
            // 
            this.lblCredentialText.Location = new System.Drawing.Point(9, 10);
            this.lblCredentialText.Name = "lblCredentialText";
            this.lblCredentialText.Size = new System.Drawing.Size(507, 41);
            this.lblCredentialText.TabIndex = 20;
            this.lblCredentialText.Text = "The credentials you enter here must have administrator access.  This information is only used for the initial installation.";
            // 
            // btnVerifyConnection
            // 
            this.btnVerifyConnection.Location = new System.Drawing.Point(334, 121);
            this.btnVerifyConnection.Name = "btnVerifyConnection";
            this.btnVerifyConnection.Size = new System.Drawing.Size(75, 23);
            this.btnVerifyConnection.TabIndex = 7;
            this.btnVerifyConnection.Text = "Verify";
            this.btnVerifyConnection.UseVisualStyleBackColor = true;
            this.btnVerifyConnection.Click += new System.EventHandler(this.btnVerifyConnection_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(335, 75);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 8;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(112, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Database Server:";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(112, 107);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(63, 13);
            this.lblUserName.TabIndex = 13;
            this.lblUserName.Text = "User Name:";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(112, 154);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(57, 13);
            this.lblPassword.TabIndex = 14;
            this.lblPassword.Text = "Password:";
            // 
            // pnlSqlSearch
            // 
            this.pnlSqlSearch.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pnlSqlSearch.Controls.Add(this.label5);
            this.pnlSqlSearch.Controls.Add(this.label1);
            this.pnlSqlSearch.Controls.Add(this.pbNetworkActive);
            this.pnlSqlSearch.Location = new System.Drawing.Point(167, 98);
            this.pnlSqlSearch.Name = "pnlSqlSearch";
            this.pnlSqlSearch.Size = new System.Drawing.Size(151, 126);
            this.pnlSqlSearch.TabIndex = 20;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(40, 101);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(75, 13);
            this.label5.TabIndex = 22;
            this.label5.Text = "Please Wait...";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "Searching for SQL Servers";
            // 
            // pbNetworkActive
            // 
            this.pbNetworkActive.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.NetworkProgress;
            this.pbNetworkActive.Location = new System.Drawing.Point(41, 0);
            this.pbNetworkActive.Name = "pbNetworkActive";
            this.pbNetworkActive.Size = new System.Drawing.Size(74, 75);
            this.pbNetworkActive.TabIndex = 19;
            this.pbNetworkActive.TabStop = false;
            // 
            // SelectInstallPage
            // 
            this.SelectInstallPage.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.SelectInstallPage.Controls.Add(this.groupBox1);
            this.SelectInstallPage.Controls.Add(this.SelectInstallHeader);
            this.SelectInstallPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectInstallPage.IsFinishPage = false;
            this.SelectInstallPage.IsUpgradePage = true;
            this.SelectInstallPage.Location = new System.Drawing.Point(0, 0);
            this.SelectInstallPage.Name = "SelectInstallPage";
            this.SelectInstallPage.Size = new System.Drawing.Size(534, 288);
            this.SelectInstallPage.TabIndex = 11;
            this.SelectInstallPage.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.SelectDBPage_CloseFromNext);
            this.SelectInstallPage.ShowFromNext += new System.EventHandler(this.SelectDBPage_ShowFromNext);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdbSwitchDB);
            this.groupBox1.Controls.Add(this.gbAutentication);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.rbManual);
            this.groupBox1.Controls.Add(this.rbSqlServer);
            this.groupBox1.Controls.Add(this.rbSqlExpress);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 64);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(534, 224);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Installation";
            // 
            // rdbSwitchDB
            // 
            this.rdbSwitchDB.AutoSize = true;
            this.rdbSwitchDB.Location = new System.Drawing.Point(4, 103);
            this.rdbSwitchDB.Name = "rdbSwitchDB";
            this.rdbSwitchDB.Size = new System.Drawing.Size(216, 17);
            this.rdbSwitchDB.TabIndex = 19;
            this.rdbSwitchDB.TabStop = true;
            this.rdbSwitchDB.Text = "Switch to a different ixleVan Database";
            this.rdbSwitchDB.UseMnemonic = false;
            this.rdbSwitchDB.UseVisualStyleBackColor = true;
            this.rdbSwitchDB.Click += new System.EventHandler(this.rdbSwitchDB_Click);
            // 
            // gbAutentication
            // 
            this.gbAutentication.Controls.Add(this.rbWindowsAuthentication);
            this.gbAutentication.Controls.Add(this.rbMixedModeAuthentication);
            this.gbAutentication.Location = new System.Drawing.Point(8, 137);
            this.gbAutentication.Name = "gbAutentication";
            this.gbAutentication.Size = new System.Drawing.Size(264, 84);
            this.gbAutentication.TabIndex = 18;
            this.gbAutentication.TabStop = false;
            this.gbAutentication.Text = "Server Authentication";
            // 
            // rbWindowsAuthentication
            // 
            this.rbWindowsAuthentication.AutoSize = true;
            this.rbWindowsAuthentication.Location = new System.Drawing.Point(139, 35);
            this.rbWindowsAuthentication.Name = "rbWindowsAuthentication";
            this.rbWindowsAuthentication.Size = new System.Drawing.Size(68, 17);
            this.rbWindowsAuthentication.TabIndex = 1;
            this.rbWindowsAuthentication.Tag = "1";
            this.rbWindowsAuthentication.Text = "Windows";
            this.rbWindowsAuthentication.UseVisualStyleBackColor = true;
            this.rbWindowsAuthentication.CheckedChanged += new System.EventHandler(this.rbWindowsAuthentication_CheckedChanged);
            // 
            // rbMixedModeAuthentication
            // 
            this.rbMixedModeAuthentication.AutoSize = true;
            this.rbMixedModeAuthentication.Checked = true;
            this.rbMixedModeAuthentication.Location = new System.Drawing.Point(19, 35);
            this.rbMixedModeAuthentication.Name = "rbMixedModeAuthentication";
            this.rbMixedModeAuthentication.Size = new System.Drawing.Size(79, 17);
            this.rbMixedModeAuthentication.TabIndex = 0;
            this.rbMixedModeAuthentication.TabStop = true;
            this.rbMixedModeAuthentication.Tag = "0";
            this.rbMixedModeAuthentication.Text = "SQL Server";
            this.rbMixedModeAuthentication.UseVisualStyleBackColor = true;
            this.rbMixedModeAuthentication.CheckedChanged += new System.EventHandler(this.rbMixedModeAuthentication_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.SelectDescriptionLabel);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox3.Location = new System.Drawing.Point(341, 17);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(190, 204);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Description";
            // 
            // SelectDescriptionLabel
            // 
            this.SelectDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.SelectDescriptionLabel.Location = new System.Drawing.Point(3, 15);
            this.SelectDescriptionLabel.Name = "SelectDescriptionLabel";
            this.SelectDescriptionLabel.Size = new System.Drawing.Size(184, 186);
            this.SelectDescriptionLabel.TabIndex = 1;
            this.SelectDescriptionLabel.Text = "This installation type will install and configure a new instance of Microsoft SQL Express 2005 as well as configure the product database. ";
            this.SelectDescriptionLabel.UseMnemonic = false;
            // 
            // rbManual
            // 
            this.rbManual.AutoSize = true;
            this.rbManual.Location = new System.Drawing.Point(4, 77);
            this.rbManual.Name = "rbManual";
            this.rbManual.Size = new System.Drawing.Size(241, 17);
            this.rbManual.TabIndex = 16;
            this.rbManual.Text = "Install/Upgrade manually (not recommended)";
            this.rbManual.UseVisualStyleBackColor = true;
            this.rbManual.Click += new System.EventHandler(this.rbManual_Click);
            // 
            // rbSqlServer
            // 
            this.rbSqlServer.AutoSize = true;
            this.rbSqlServer.Location = new System.Drawing.Point(4, 51);
            this.rbSqlServer.Name = "rbSqlServer";
            this.rbSqlServer.Size = new System.Drawing.Size(281, 17);
            this.rbSqlServer.TabIndex = 15;
            this.rbSqlServer.Text = "Install/Upgrade on an existing SQL Server 2005/2008";
            this.rbSqlServer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbSqlServer.UseVisualStyleBackColor = true;
            this.rbSqlServer.Click += new System.EventHandler(this.rbSqlServer_Click);
            // 
            // rbSqlExpress
            // 
            this.rbSqlExpress.AutoSize = true;
            this.rbSqlExpress.Location = new System.Drawing.Point(4, 25);
            this.rbSqlExpress.Name = "rbSqlExpress";
            this.rbSqlExpress.Size = new System.Drawing.Size(238, 17);
            this.rbSqlExpress.TabIndex = 14;
            this.rbSqlExpress.TabStop = true;
            this.rbSqlExpress.Text = "Install on new instance of SQL Express 2005";
            this.rbSqlExpress.UseVisualStyleBackColor = true;
            this.rbSqlExpress.Click += new System.EventHandler(this.rbSqlExpress_Click);
            // 
            // SelectInstallHeader
            // 
            this.SelectInstallHeader.BackColor = System.Drawing.Color.White;
            this.SelectInstallHeader.CausesValidation = false;
            this.SelectInstallHeader.Description = "Select the type of installation to proceed with.";
            this.SelectInstallHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectInstallHeader.Image = global::Zalvitec.ixleVan.Database.Installer.Properties.Resources.GreenDatabaseSql;
            this.SelectInstallHeader.Location = new System.Drawing.Point(0, 0);
            this.SelectInstallHeader.Name = "SelectInstallHeader";
            this.SelectInstallHeader.Size = new System.Drawing.Size(534, 64);
            this.SelectInstallHeader.TabIndex = 4;
            this.SelectInstallHeader.Title = "<Install/Upgrade> Database";
            // 
            // wizardPage1
            // 
            this.wizardPage1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.wizardPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage1.IsFinishPage = false;
            this.wizardPage1.IsUpgradePage = false;
            this.wizardPage1.Location = new System.Drawing.Point(0, 0);
            this.wizardPage1.Name = "wizardPage1";
            this.wizardPage1.Size = new System.Drawing.Size(484, 290);
            this.wizardPage1.TabIndex = 14;
            // 
            // wizardPage2
            // 
            this.wizardPage2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.wizardPage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPage2.IsFinishPage = false;
            this.wizardPage2.IsUpgradePage = false;
            this.wizardPage2.Location = new System.Drawing.Point(0, 0);
            this.wizardPage2.Name = "wizardPage2";
            this.wizardPage2.Size = new System.Drawing.Size(534, 336);
            this.wizardPage2.TabIndex = 18;
            // 
            // DatabaseInstallWizardForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(534, 336);
            this.Controls.Add(this.DBInstallWizard);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(550, 374);
            this.Name = "DatabaseInstallWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ixleVan Database Setup";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.DBInstallWizard.ResumeLayout(false);
            this.BeginPage.ResumeLayout(false);
            this.ManualInstallPage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.DBSwitchFailed.ResumeLayout(false);
            this.EndPageSwitchDB.ResumeLayout(false);
            this.ManualScriptEnd.ResumeLayout(false);
            this.ManualUpdatePage.ResumeLayout(false);
            this.ManualUpdatePage.PerformLayout();
            this.pnlUpdateScriptList.ResumeLayout(false);
            this.ManualConnInfoPage.ResumeLayout(false);
            this.pnlManualSqlSearch.ResumeLayout(false);
            this.pnlManualSqlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlManualConnectionInfo.ResumeLayout(false);
            this.pnlManualConnectionInfo.PerformLayout();
            this.EndPageFailed.ResumeLayout(false);
            this.EndPage.ResumeLayout(false);
            this.SwitchToNewDB.ResumeLayout(false);
            this.SwitchToNewDB.PerformLayout();
            this.DatabaseInstallPage.ResumeLayout(false);
            this.pnlDatabaseInstall.ResumeLayout(false);
            this.panelInstallType.ResumeLayout(false);
            this.ApplicationCredentialsPage.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ConnectionInfoPage.ResumeLayout(false);
            this.pnlConnectionInfo.ResumeLayout(false);
            this.pnlConnectionInfo.PerformLayout();
            this.pnlSqlSearch.ResumeLayout(false);
            this.pnlSqlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNetworkActive)).EndInit();
            this.SelectInstallPage.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbAutentication.ResumeLayout(false);
            this.gbAutentication.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Zalvitec.Windows.Forms.Wizard.Wizard DBInstallWizard;
        private Zalvitec.Windows.Forms.Wizard.WizardPage BeginPage;
        private Zalvitec.Windows.Forms.Wizard.WizardPage ConnectionInfoPage;
        private Zalvitec.Windows.Forms.Wizard.Header ConnectionInfoHeader;
        private System.Windows.Forms.ComboBox cboServers;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label label2;
        private Zalvitec.Windows.Forms.Wizard.WizardPage DatabaseInstallPage;
        private Zalvitec.Windows.Forms.Wizard.InfoPage BeginInfoPage;
        private System.Windows.Forms.Panel pnlConnectionInfo;
        private System.Windows.Forms.PictureBox pbNetworkActive;
        private System.Windows.Forms.Panel pnlSqlSearch;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnVerifyConnection;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnInstall;
        private Zalvitec.Windows.Forms.Wizard.Header DatabaseInstallHeader;
        private System.Windows.Forms.RichTextBox txtInstallLog;
        private Zalvitec.Windows.Forms.Wizard.InfoPage infoPageFinish;
        private Zalvitec.Windows.Forms.Wizard.InfoPage infoPageFinishFailed;
        private Zalvitec.Windows.Forms.Wizard.WizardPage ManualScriptEnd;
        private Zalvitec.Windows.Forms.Wizard.WizardPage ManualInstallPage;
        private Zalvitec.Windows.Forms.Wizard.Header header2;
        private System.Windows.Forms.Label lblCredentialText;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.LinkLabel llblCreateTables;
        private System.Windows.Forms.Label lblCreateUser;
        private System.Windows.Forms.LinkLabel llblCreateUser;
        private Zalvitec.Windows.Forms.Wizard.InfoPage InfoPageFinish2;
        private Zalvitec.Windows.Forms.Wizard.WizardPage ManualUpdatePage;
        private System.Windows.Forms.Label label10;
        private Zalvitec.Windows.Forms.Wizard.Header ManualUpdateHeader;
        private System.Windows.Forms.Panel pnlUpdateScriptList;
        private System.Windows.Forms.ListBox lbxUpgradeScriptList;
        private Zalvitec.Windows.Forms.Wizard.WizardPage ApplicationCredentialsPage;
        private Zalvitec.Windows.Forms.Wizard.Header AppCredentialHeader;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtAppUser;
        private System.Windows.Forms.TextBox txtAppServer;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtAppPassword;
        private System.Windows.Forms.Label lblAppUser;
        private System.Windows.Forms.Label lblAppPassword;
        private System.Windows.Forms.Button btnManualInstall;
        private System.Windows.Forms.Label lblAutomaticInstall1;
        private System.Windows.Forms.Panel pnlDatabaseInstall;
        private System.Windows.Forms.Label lblManualInstall;
        private Zalvitec.Windows.Forms.Wizard.WizardPage ManualConnInfoPage;
        private Zalvitec.Windows.Forms.Wizard.Header header1;
        private System.Windows.Forms.Panel pnlManualConnectionInfo;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btnManualVerify;
        private System.Windows.Forms.Button btnManualRefresh;
        private System.Windows.Forms.ComboBox cboManualDBServer;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtManualPassword1;
        private System.Windows.Forms.Label lblManualUserName;
        private System.Windows.Forms.TextBox txtManualUserName;
        private System.Windows.Forms.Label lblManualPassword;
        private System.Windows.Forms.Panel pnlManualSqlSearch;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Zalvitec.Windows.Forms.Wizard.WizardPage SelectInstallPage;
        private Zalvitec.Windows.Forms.Wizard.Header SelectInstallHeader;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Panel panelInstallType;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbAutentication;
        private System.Windows.Forms.RadioButton rbWindowsAuthentication;
        private System.Windows.Forms.RadioButton rbMixedModeAuthentication;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label SelectDescriptionLabel;
        private System.Windows.Forms.RadioButton rbManual;
        private System.Windows.Forms.RadioButton rbSqlServer;
        private System.Windows.Forms.RadioButton rbSqlExpress;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.LinkLabel llblCreateDatabase;
        private System.Windows.Forms.LinkLabel lblLoadTypeTables;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rdbSwitchDB;
        private Zalvitec.Windows.Forms.Wizard.WizardPage SwitchToNewDB;
        private Zalvitec.Windows.Forms.Wizard.Header header3;
        public Zalvitec.Windows.Forms.Wizard.WizardPage EndPage;
        public Zalvitec.Windows.Forms.Wizard.WizardPage EndPageFailed;
        private Zalvitec.Windows.Forms.Wizard.WizardPage EndPageSwitchDB;
        private Zalvitec.Windows.Forms.Wizard.InfoPage infoPage1;
        private System.Windows.Forms.CheckBox chkRestartvRangePro;
        public System.ComponentModel.BackgroundWorker backgroundWorker1;
        private Zalvitec.Windows.Forms.Wizard.WizardPage wizardPage1;
        private Zalvitec.Windows.Forms.Wizard.WizardPage wizardPage3;
        private Zalvitec.Windows.Forms.Wizard.WizardPage DBSwitchFailed;
        private Zalvitec.Windows.Forms.Wizard.InfoPage infoPage2;
        private Zalvitec.Windows.Forms.Wizard.WizardPage wizardPage2;
    }
}
