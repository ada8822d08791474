namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views
{
    partial class Publication_View
    {
        private Microsoft.Practices.CompositeUI.WorkItem rootWorkItem;
        private Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters.Publication_Presenter _presenter;
        private Zalvitec.Windows.Forms.Wizard.Wizard _wizardContainer;
        private System.ComponentModel.IContainer components = null;

        internal Zalvitec.Windows.Forms.Wizard.Wizard WizardContainer
        {
            get
            {
                return _wizardContainer ?? (_wizardContainer = (rootWorkItem.Workspaces[Zalvitec.ixleVan.Client.ReportWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE]) as Zalvitec.Windows.Forms.Wizard.Wizard);
            }
        }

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
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Publication_View));
            this.groupBoxEmailSettings = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.lblEmailWarning = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.txtEmailAddresses = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.optionSendReportAs = new Zalvitec.Windows.Forms.Controls.OptionList(this.components);
            this.label1 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.txtBody = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.label8 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.txtSubject = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.label7 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.OpenEmailDialogButton = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.label6 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxEmailSettings)).BeginInit();
            this.groupBoxEmailSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailAddresses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionSendReportAs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBody)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxEmailSettings
            // 
            this.groupBoxEmailSettings.Controls.Add(this.lblEmailWarning);
            this.groupBoxEmailSettings.Controls.Add(this.txtEmailAddresses);
            this.groupBoxEmailSettings.Controls.Add(this.optionSendReportAs);
            this.groupBoxEmailSettings.Controls.Add(this.label1);
            this.groupBoxEmailSettings.Controls.Add(this.txtBody);
            this.groupBoxEmailSettings.Controls.Add(this.label8);
            this.groupBoxEmailSettings.Controls.Add(this.txtSubject);
            this.groupBoxEmailSettings.Controls.Add(this.label7);
            this.groupBoxEmailSettings.Controls.Add(this.OpenEmailDialogButton);
            this.groupBoxEmailSettings.Controls.Add(this.label6);
            this.groupBoxEmailSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxEmailSettings.Location = new System.Drawing.Point(0, 0);
            this.groupBoxEmailSettings.Name = "groupBoxEmailSettings";
            this.groupBoxEmailSettings.Size = new System.Drawing.Size(595, 384);
            this.groupBoxEmailSettings.TabIndex = 7;
            // 
            // lblEmailWarning
            //
            this.lblEmailWarning.Location = new System.Drawing.Point(6, 315);
            this.lblEmailWarning.Name = "lblEmailWarning";
            this.lblEmailWarning.Size = new System.Drawing.Size(592, 30);
            this.lblEmailWarning.TabIndex = 14;
            this.lblEmailWarning.Text = "Emails will not be sent until an SMTP server is set up. This is available at Tools > Options > Email Server";
            //
            // txtEmailAddresses
            // 
            this.txtEmailAddresses.Location = new System.Drawing.Point(118, 9);
            this.txtEmailAddresses.Multiline = true;
            this.txtEmailAddresses.Name = "txtEmailAddresses";
            this.txtEmailAddresses.NullText = "Enter a list of emails to send reports to when the report is run. Click the button" +
                " to the right to open the address book.";
            appearance1.ForeColor = System.Drawing.Color.Silver;
            this.txtEmailAddresses.NullTextAppearance = appearance1;
            this.txtEmailAddresses.ReadOnly = true;
            this.txtEmailAddresses.ShowInkButton = Infragistics.Win.ShowInkButton.OnFocus;
            this.txtEmailAddresses.Size = new System.Drawing.Size(341, 73);
            this.txtEmailAddresses.TabIndex = 1;
            this.txtEmailAddresses.TextChanged += new System.EventHandler(this.txtEmailAddresses_TextChanged);
            //
            // optionSendReportAs
            // 
            this.optionSendReportAs.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.optionSendReportAs.CheckedIndex = 0;
            valueListItem1.DataValue = "ValueListItem0";
            valueListItem1.DisplayText = "PDF";
            valueListItem2.DataValue = "ValueListItem1";
            valueListItem2.DisplayText = "Excel";
            this.optionSendReportAs.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.optionSendReportAs.Location = new System.Drawing.Point(118, 271);
            this.optionSendReportAs.Name = "optionSendReportAs";
            this.optionSendReportAs.Size = new System.Drawing.Size(96, 30);
            this.optionSendReportAs.TabIndex = 4;
            this.optionSendReportAs.Text = "PDF";
            //
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 271);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 14);
            this.label1.TabIndex = 13;
            this.label1.Text = "Send as";
            //
            // txtBody
            // 
            this.txtBody.Location = new System.Drawing.Point(118, 134);
            this.txtBody.Multiline = true;
            this.txtBody.Name = "txtBody";
            this.txtBody.NullText = "Enter the body text.";
            appearance2.ForeColor = System.Drawing.Color.Silver;
            this.txtBody.NullTextAppearance = appearance2;
            this.txtBody.ShowInkButton = Infragistics.Win.ShowInkButton.OnFocus;
            this.txtBody.Size = new System.Drawing.Size(508, 122);
            this.txtBody.TabIndex = 3;
            this.txtBody.TextChanged += new System.EventHandler(this.txtBody_TextChanged);
            //
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 134);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(30, 14);
            this.label8.TabIndex = 10;
            this.label8.Text = "Body";
            //
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(118, 99);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.NullText = "Enter the subject text.";
            appearance3.ForeColor = System.Drawing.Color.Silver;
            this.txtSubject.NullTextAppearance = appearance3;
            this.txtSubject.ShowInkButton = Infragistics.Win.ShowInkButton.OnFocus;
            this.txtSubject.Size = new System.Drawing.Size(341, 21);
            this.txtSubject.TabIndex = 2;
            this.txtSubject.TextChanged += new System.EventHandler(this.txtSubject_TextChanged);
            //
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 103);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(42, 14);
            this.label7.TabIndex = 8;
            this.label7.Text = "Subject";
            //
            // OpenEmailDialogButton
            // 
            this.OpenEmailDialogButton.Location = new System.Drawing.Point(465, 9);
            this.OpenEmailDialogButton.Name = "OpenEmailDialogButton";
            this.OpenEmailDialogButton.Size = new System.Drawing.Size(26, 21);
            this.OpenEmailDialogButton.TabIndex = 0;
            this.OpenEmailDialogButton.Text = "...";
            this.OpenEmailDialogButton.Click += new System.EventHandler(this.EmailDialog_Click);
            //
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 12);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(21, 14);
            this.label6.TabIndex = 3;
            this.label6.Text = "To:";
            //
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            // 
            // Publication_View
            // 
            this.AccessibleDescription = "This page covers settings for the email that is sent when a scheduled report is r" +
                "un.";
            this.AccessibleName = "Report Publication";
            this.Controls.Add(this.groupBoxEmailSettings);
            this.Name = "Publication_View";
            this.Size = new System.Drawing.Size(595, 384);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxEmailSettings)).EndInit();
            this.groupBoxEmailSettings.ResumeLayout(false);
            this.groupBoxEmailSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailAddresses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optionSendReportAs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBody)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxEmailSettings;
        private Zalvitec.Windows.Forms.Controls.Label label1;
        private Zalvitec.Windows.Forms.Controls.TextBox txtBody;
        private Zalvitec.Windows.Forms.Controls.Label label8;
        private Zalvitec.Windows.Forms.Controls.TextBox txtSubject;
        private Zalvitec.Windows.Forms.Controls.Label label7;
        private Zalvitec.Windows.Forms.Controls.Button OpenEmailDialogButton;
        private Zalvitec.Windows.Forms.Controls.Label label6;
        private Zalvitec.Windows.Forms.Controls.OptionList optionSendReportAs;
        private Zalvitec.Windows.Forms.Controls.TextBox txtEmailAddresses;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private Zalvitec.Windows.Forms.Controls.Label lblEmailWarning;

    }
}
