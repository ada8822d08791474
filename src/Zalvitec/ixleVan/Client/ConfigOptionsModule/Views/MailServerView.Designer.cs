namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Views
{
    partial class MailServerView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailServerView));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtFrom = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.lblFrom = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblPort = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.txtSMTPServer = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.lblSMTPServer = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.txtPort = new Zalvitec.Windows.Forms.Controls.MaskedEditInteger(this.components);
            this.panel1 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.checkboxLimitEmailNotifications = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSendTestEmail = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSMTPServer)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkboxLimitEmailNotifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewHeader
            // 
            this.viewHeader.Description = "Configure the SMTP server used to send email notifications.";
            this.viewHeader.Image = global::Zalvitec.ixleVan.Client.ConfigOptionsModule.Properties.Resources.Mail32x32;
            this.viewHeader.Size = new System.Drawing.Size(590, 64);
            this.viewHeader.TabIndex = 0;
            this.viewHeader.Title = "Email Server Configuration";
            // 
            // basePanel
            // 
            this.basePanel.Location = new System.Drawing.Point(0, 0);
            this.basePanel.Size = new System.Drawing.Size(590, 367);
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            // 
            // txtFrom
            // 
            this.txtFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFrom.Location = new System.Drawing.Point(84, 55);
            this.txtFrom.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.NullText = "support@company.com";
            appearance1.ForeColor = System.Drawing.Color.Silver;
            this.txtFrom.NullTextAppearance = appearance1;
            this.txtFrom.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtFrom.Size = new System.Drawing.Size(296, 21);
            this.txtFrom.TabIndex = 6;
            this.txtFrom.TextChanged += new System.EventHandler(this.txtFrom_TextChanged);
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(3, 57);
            this.lblFrom.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(75, 14);
            this.lblFrom.TabIndex = 5;
            this.lblFrom.Text = "&From Address";
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(3, 31);
            this.lblPort.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(25, 14);
            this.lblPort.TabIndex = 3;
            this.lblPort.Text = "&Port";
            // 
            // txtSMTPServer
            // 
            this.txtSMTPServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.txtSMTPServer, 2);
            this.txtSMTPServer.Location = new System.Drawing.Point(84, 3);
            this.txtSMTPServer.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.txtSMTPServer.Name = "txtSMTPServer";
            this.txtSMTPServer.NullText = "smtpserver.company.com";
            appearance2.ForeColor = System.Drawing.Color.Silver;
            this.txtSMTPServer.NullTextAppearance = appearance2;
            this.txtSMTPServer.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtSMTPServer.Size = new System.Drawing.Size(474, 21);
            this.txtSMTPServer.TabIndex = 2;
            this.txtSMTPServer.TextChanged += new System.EventHandler(this.txtSMTPServer_TextChanged);
            // 
            // lblSMTPServer
            // 
            this.lblSMTPServer.AutoSize = true;
            this.lblSMTPServer.Location = new System.Drawing.Point(3, 3);
            this.lblSMTPServer.Name = "lblSMTPServer";
            this.lblSMTPServer.Size = new System.Drawing.Size(72, 14);
            this.lblSMTPServer.TabIndex = 1;
            this.lblSMTPServer.Text = "S&MTP Server";
            // 
            // txtPort
            // 
            this.txtPort.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.txtPort.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.txtPort.Location = new System.Drawing.Point(84, 29);
            this.txtPort.Name = "txtPort";
            this.txtPort.PromptChar = ' ';
            this.txtPort.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtPort.Size = new System.Drawing.Size(51, 20);
            this.txtPort.TabIndex = 4;
            this.txtPort.Text = "maskedEditInteger1";
            this.txtPort.TextChanged += new System.EventHandler(this.txtPort_TextChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkboxLimitEmailNotifications);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 64);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(590, 303);
            this.panel1.TabIndex = 0;
            // 
            // checkboxLimitEmailNotifications
            // 
            this.checkboxLimitEmailNotifications.AutoSize = true;
            this.checkboxLimitEmailNotifications.BackColor = System.Drawing.Color.Transparent;
            this.checkboxLimitEmailNotifications.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkboxLimitEmailNotifications.Location = new System.Drawing.Point(9, 110);
            this.checkboxLimitEmailNotifications.Name = "checkboxLimitEmailNotifications";
            this.checkboxLimitEmailNotifications.Size = new System.Drawing.Size(271, 17);
            this.checkboxLimitEmailNotifications.TabIndex = 1;
            this.checkboxLimitEmailNotifications.Text = "Do not send email notifications for successful jobs";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(590, 104);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.Text = "SMTP Server Configuration";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.txtFrom, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnSendTestEmail, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblPort, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtPort, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblFrom, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtSMTPServer, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSMTPServer, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 19);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(578, 79);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // btnSendTestEmail
            // 
            this.btnSendTestEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendTestEmail.Location = new System.Drawing.Point(403, 55);
            this.btnSendTestEmail.Margin = new System.Windows.Forms.Padding(3, 3, 20, 3);
            this.btnSendTestEmail.Name = "btnSendTestEmail";
            this.btnSendTestEmail.Size = new System.Drawing.Size(155, 21);
            this.btnSendTestEmail.TabIndex = 7;
            this.btnSendTestEmail.Text = "&Send Test Email";
            this.btnSendTestEmail.Click += new System.EventHandler(this.btnSendTestEmail_Click);
            // 
            // MailServerView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panel1);
            this.Name = "MailServerView";
            this.Size = new System.Drawing.Size(590, 367);
            this.Load += new System.EventHandler(this.MailServerView_Load);
            this.Controls.SetChildIndex(this.basePanel, 0);
            this.Controls.SetChildIndex(this.viewHeader, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSMTPServer)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkboxLimitEmailNotifications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.Label lblSMTPServer;
        private Zalvitec.Windows.Forms.Controls.TextBox txtSMTPServer;
        private Zalvitec.Windows.Forms.Controls.Label lblPort;
        private Zalvitec.Windows.Forms.Controls.Label lblFrom;
        private Zalvitec.Windows.Forms.Controls.TextBox txtFrom;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private Zalvitec.Windows.Forms.Controls.MaskedEditInteger txtPort;
        private Zalvitec.Windows.Forms.Controls.Panel panel1;
        private Zalvitec.Windows.Forms.Controls.Button btnSendTestEmail;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Zalvitec.Windows.Forms.Controls.Checkbox checkboxLimitEmailNotifications;
    }
}
