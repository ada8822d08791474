namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Views
{
    partial class ReplAdvExpressView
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
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            this.groupBox2 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.textBoxJobTemplateDescription = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.labelJobTemplateDescription = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.textBoxJobTemplateName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.labelJobTemplateName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxJobTemplateDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxJobTemplateName)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBoxJobTemplateDescription);
            this.groupBox2.Controls.Add(this.labelJobTemplateDescription);
            this.groupBox2.Controls.Add(this.textBoxJobTemplateName);
            this.groupBox2.Controls.Add(this.labelJobTemplateName);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Enabled = false;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(617, 533);
            this.groupBox2.TabIndex = 2;
            // 
            // textBoxJobTemplateDescription
            // 
            this.textBoxJobTemplateDescription.AcceptsReturn = true;
            this.textBoxJobTemplateDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Top";
            this.textBoxJobTemplateDescription.Appearance = appearance5;
            this.textBoxJobTemplateDescription.Location = new System.Drawing.Point(12, 70);
            this.textBoxJobTemplateDescription.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxJobTemplateDescription.MaxLength = 100;
            this.textBoxJobTemplateDescription.Multiline = true;
            this.textBoxJobTemplateDescription.Name = "textBoxJobTemplateDescription";
            this.textBoxJobTemplateDescription.NullText = "Enter a description for the job...";
            appearance27.ForeColor = System.Drawing.Color.Silver;
            this.textBoxJobTemplateDescription.NullTextAppearance = appearance27;
            this.textBoxJobTemplateDescription.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.textBoxJobTemplateDescription.Size = new System.Drawing.Size(592, 95);
            this.textBoxJobTemplateDescription.TabIndex = 4;
            this.textBoxJobTemplateDescription.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDI;
            // 
            // labelJobTemplateDescription
            // 
            appearance4.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance4.TextVAlignAsString = "Middle";
            this.labelJobTemplateDescription.Appearance = appearance4;
            this.labelJobTemplateDescription.Location = new System.Drawing.Point(12, 50);
            this.labelJobTemplateDescription.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelJobTemplateDescription.Name = "labelJobTemplateDescription";
            this.labelJobTemplateDescription.Size = new System.Drawing.Size(154, 18);
            this.labelJobTemplateDescription.TabIndex = 3;
            this.labelJobTemplateDescription.Text = "Job &Description";
            // 
            // textBoxJobTemplateName
            // 
            this.textBoxJobTemplateName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance8.TextVAlignAsString = "Top";
            this.textBoxJobTemplateName.Appearance = appearance8;
            this.textBoxJobTemplateName.Location = new System.Drawing.Point(12, 24);
            this.textBoxJobTemplateName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxJobTemplateName.MaxLength = 50;
            this.textBoxJobTemplateName.Name = "textBoxJobTemplateName";
            this.textBoxJobTemplateName.NullText = "Enter a name for the job...";
            appearance7.ForeColor = System.Drawing.Color.Silver;
            this.textBoxJobTemplateName.NullTextAppearance = appearance7;
            this.textBoxJobTemplateName.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.textBoxJobTemplateName.Size = new System.Drawing.Size(592, 21);
            this.textBoxJobTemplateName.TabIndex = 2;
            this.textBoxJobTemplateName.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDI;
            // 
            // labelJobTemplateName
            // 
            appearance21.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance21.TextVAlignAsString = "Middle";
            this.labelJobTemplateName.Appearance = appearance21;
            this.labelJobTemplateName.Location = new System.Drawing.Point(12, 3);
            this.labelJobTemplateName.Name = "labelJobTemplateName";
            this.labelJobTemplateName.Size = new System.Drawing.Size(131, 18);
            this.labelJobTemplateName.TabIndex = 1;
            this.labelJobTemplateName.Text = "&Job Name";
            // 
            // ReplAdvExpressView
            // 
            this.AccessibleDescription = "Select the mode that you would like to use to create your replication job.";
            this.AccessibleName = "Replication Mode Selection";
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBox2);
            this.Name = "ReplAdvExpressView";
            this.Size = new System.Drawing.Size(617, 533);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxJobTemplateDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxJobTemplateName)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox2;
        private Zalvitec.Windows.Forms.Controls.TextBox textBoxJobTemplateDescription;
        private Zalvitec.Windows.Forms.Controls.Label labelJobTemplateDescription;
        private Zalvitec.Windows.Forms.Controls.TextBox textBoxJobTemplateName;
        private Zalvitec.Windows.Forms.Controls.Label labelJobTemplateName;
    }
}
