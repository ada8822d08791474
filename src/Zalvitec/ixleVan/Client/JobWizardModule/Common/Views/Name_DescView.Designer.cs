namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    partial class Name_DescView<T>
    {
        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.Label labelJobTemplateDescription;
        private Zalvitec.Windows.Forms.Controls.Label labelJobTemplateName;
        public Zalvitec.Windows.Forms.Controls.TextBox textBoxJobTemplateDescription;
        public Zalvitec.Windows.Forms.Controls.TextBox textBoxJobTemplateName;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox2;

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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance descriptionAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance descriptionNullTextAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance descriptionLabelAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance nameAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance nameNullTextAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance nameLabelAppearance = new Infragistics.Win.Appearance();
            this.textBoxJobTemplateDescription = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.labelJobTemplateDescription = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.textBoxJobTemplateName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.labelJobTemplateName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.groupBox2 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxJobTemplateDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxJobTemplateName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxJobTemplateDescription
            // 
            this.textBoxJobTemplateDescription.AcceptsReturn = true;
            this.textBoxJobTemplateDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            descriptionAppearance.TextHAlignAsString = "Left";
            descriptionAppearance.TextVAlignAsString = "Top";
            this.textBoxJobTemplateDescription.Appearance = descriptionAppearance;
            this.textBoxJobTemplateDescription.AutoSize = false;
            this.textBoxJobTemplateDescription.Location = new System.Drawing.Point(12, 69);
            this.textBoxJobTemplateDescription.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxJobTemplateDescription.MaxLength = 100;
            this.textBoxJobTemplateDescription.Multiline = true;
            this.textBoxJobTemplateDescription.Name = "textBoxJobTemplateDescription";
            this.textBoxJobTemplateDescription.NullText = "Enter a description for the job...";
            descriptionNullTextAppearance.ForeColor = System.Drawing.Color.Silver;
            this.textBoxJobTemplateDescription.NullTextAppearance = descriptionNullTextAppearance;
            this.textBoxJobTemplateDescription.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.textBoxJobTemplateDescription.Size = new System.Drawing.Size(592, 95);
            this.textBoxJobTemplateDescription.TabIndex = 15;
            this.textBoxJobTemplateDescription.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDI;
            // 
            // labelJobTemplateDescription
            // 
            descriptionLabelAppearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            descriptionLabelAppearance.TextVAlignAsString = "Middle";
            this.labelJobTemplateDescription.Appearance = descriptionLabelAppearance;
            this.labelJobTemplateDescription.Location = new System.Drawing.Point(12, 49);
            this.labelJobTemplateDescription.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelJobTemplateDescription.Name = "labelJobTemplateDescription";
            this.labelJobTemplateDescription.Size = new System.Drawing.Size(154, 18);
            this.labelJobTemplateDescription.TabIndex = 14;
            this.labelJobTemplateDescription.Text = "Job Description";
            // 
            // textBoxJobTemplateName
            // 
            this.textBoxJobTemplateName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            nameAppearance.TextVAlignAsString = "Top";
            this.textBoxJobTemplateName.Appearance = nameAppearance;
            this.textBoxJobTemplateName.Location = new System.Drawing.Point(12, 25);
            this.textBoxJobTemplateName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxJobTemplateName.MaxLength = 50;
            this.textBoxJobTemplateName.Name = "textBoxJobTemplateName";
            this.textBoxJobTemplateName.NullText = "Enter a name for the job...";
            nameNullTextAppearance.ForeColor = System.Drawing.Color.Silver;
            this.textBoxJobTemplateName.NullTextAppearance = nameNullTextAppearance;
            this.textBoxJobTemplateName.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.textBoxJobTemplateName.Size = new System.Drawing.Size(592, 21);
            this.textBoxJobTemplateName.TabIndex = 13;
            this.textBoxJobTemplateName.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDI;
            this.textBoxJobTemplateName.TextChanged += new System.EventHandler(this.textBoxJobTemplateName_TextChanged);
            // 
            // labelJobTemplateName
            // 
            nameLabelAppearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            nameLabelAppearance.TextVAlignAsString = "Middle";
            this.labelJobTemplateName.Appearance = nameLabelAppearance;
            this.labelJobTemplateName.Location = new System.Drawing.Point(12, 5);
            this.labelJobTemplateName.Name = "labelJobTemplateName";
            this.labelJobTemplateName.Size = new System.Drawing.Size(131, 18);
            this.labelJobTemplateName.TabIndex = 12;
            this.labelJobTemplateName.Text = "Job Name";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBoxJobTemplateDescription);
            this.groupBox2.Controls.Add(this.labelJobTemplateDescription);
            this.groupBox2.Controls.Add(this.labelJobTemplateName);
            this.groupBox2.Controls.Add(this.textBoxJobTemplateName);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(617, 533);
            this.groupBox2.TabIndex = 16;
            // 
            // Name_DescView
            // 
            this.AccessibleDescription = "Please give this Job a meaningful name so that you can easily identify it later.";
            this.AccessibleName = "Job name and description";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Name = "Name_DescView";
            this.Size = new System.Drawing.Size(617, 533);
            ((System.ComponentModel.ISupportInitialize)(this.textBoxJobTemplateDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxJobTemplateName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
