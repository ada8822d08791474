namespace Zalvitec.ixleVan.Client.ReportWizardModule.Startup.Views
{
    partial class ReportIntroView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox2;
        private Zalvitec.Windows.Forms.Controls.TextBox textBoxReportTemplateDescription;
        private Zalvitec.Windows.Forms.Controls.Label labelReportTemplateDescription;
        private Zalvitec.Windows.Forms.Controls.TextBox textBoxReportTemplateName;
        private Zalvitec.Windows.Forms.Controls.Label labelReportTemplateName;
        private System.Windows.Forms.ErrorProvider errorProvider;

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
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            this.groupBox2 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.textBoxReportTemplateDescription = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.labelReportTemplateDescription = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.textBoxReportTemplateName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.labelReportTemplateName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxReportTemplateDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxReportTemplateName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBoxReportTemplateDescription);
            this.groupBox2.Controls.Add(this.labelReportTemplateDescription);
            this.groupBox2.Controls.Add(this.textBoxReportTemplateName);
            this.groupBox2.Controls.Add(this.labelReportTemplateName);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(506, 337);
            this.groupBox2.TabIndex = 38;
            // 
            // textBoxReportTemplateDescription
            // 
            this.textBoxReportTemplateDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.TextHAlignAsString = "Left";
            this.textBoxReportTemplateDescription.Appearance = appearance1;
            this.textBoxReportTemplateDescription.Location = new System.Drawing.Point(23, 92);
            this.textBoxReportTemplateDescription.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxReportTemplateDescription.MaxLength = 9999;
            this.textBoxReportTemplateDescription.Multiline = true;
            this.textBoxReportTemplateDescription.Name = "textBoxReportTemplateDescription";
            this.textBoxReportTemplateDescription.NullText = "Enter Report Description ...";
            appearance6.ForeColor = System.Drawing.Color.Silver;
            this.textBoxReportTemplateDescription.NullTextAppearance = appearance6;
            this.textBoxReportTemplateDescription.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.textBoxReportTemplateDescription.Size = new System.Drawing.Size(460, 203);
            this.textBoxReportTemplateDescription.TabIndex = 2;
            this.textBoxReportTemplateDescription.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            // 
            // labelReportTemplateDescription
            // 
            appearance7.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance7.TextVAlignAsString = "Middle";
            this.labelReportTemplateDescription.Appearance = appearance7;
            this.labelReportTemplateDescription.Location = new System.Drawing.Point(23, 74);
            this.labelReportTemplateDescription.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelReportTemplateDescription.Name = "labelReportTemplateDescription";
            this.labelReportTemplateDescription.Size = new System.Drawing.Size(154, 18);
            this.labelReportTemplateDescription.TabIndex = 4;
            this.labelReportTemplateDescription.Text = "Report Description";
            // 
            // textBoxReportTemplateName
            // 
            this.textBoxReportTemplateName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxReportTemplateName.Location = new System.Drawing.Point(23, 35);
            this.textBoxReportTemplateName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxReportTemplateName.MaxLength = 256;
            this.textBoxReportTemplateName.Name = "textBoxReportTemplateName";
            this.textBoxReportTemplateName.NullText = "Enter Report Name ...";
            appearance5.ForeColor = System.Drawing.Color.Silver;
            this.textBoxReportTemplateName.NullTextAppearance = appearance5;
            this.textBoxReportTemplateName.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.textBoxReportTemplateName.Size = new System.Drawing.Size(460, 21);
            this.textBoxReportTemplateName.TabIndex = 1;
            this.textBoxReportTemplateName.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            this.textBoxReportTemplateName.ValueChanged += new System.EventHandler(this.textBoxReportTemplateName_ValueChanged);
            // 
            // labelReportTemplateName
            // 
            appearance13.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance13.TextVAlignAsString = "Middle";
            this.labelReportTemplateName.Appearance = appearance13;
            this.labelReportTemplateName.Location = new System.Drawing.Point(23, 18);
            this.labelReportTemplateName.Name = "labelReportTemplateName";
            this.labelReportTemplateName.Size = new System.Drawing.Size(131, 18);
            this.labelReportTemplateName.TabIndex = 2;
            this.labelReportTemplateName.Text = "Report Name";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = global::Zalvitec.Windows.Forms.Properties.Resources.ExclamationIcon16x16;
            // 
            // ReportIntroView
            // 
            this.AccessibleDescription = "This wizard will guide you through the process of building a report.";
            this.AccessibleName = "Welcome to the Report Wizard";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox2);
            this.Name = "ReportIntroView";
            this.Size = new System.Drawing.Size(506, 337);
            this.Load += new System.EventHandler(this.ReportIntroView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxReportTemplateDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxReportTemplateName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
