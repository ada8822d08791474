#pragma warning disable 1591

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Views {
    partial class ModeSelectView {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.groupBox2 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.labelRestoreType = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.cmbAdvancedRestoreType = new System.Windows.Forms.ComboBox();
            this.labelJobTemplateName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.textBoxJobTemplateName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.labelJobTemplateDescription = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.textBoxJobTemplateDescription = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxJobTemplateName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxJobTemplateDescription)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.ContentPadding.Bottom = 5;
            this.groupBox2.ContentPadding.Left = 10;
            this.groupBox2.ContentPadding.Right = 10;
            this.groupBox2.Controls.Add(this.labelRestoreType);
            this.groupBox2.Controls.Add(this.cmbAdvancedRestoreType);
            this.groupBox2.Controls.Add(this.labelJobTemplateName);
            this.groupBox2.Controls.Add(this.textBoxJobTemplateName);
            this.groupBox2.Controls.Add(this.labelJobTemplateDescription);
            this.groupBox2.Controls.Add(this.textBoxJobTemplateDescription);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Enabled = false;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(634, 455);
            this.groupBox2.TabIndex = 0;
            // 
            // labelRestoreType
            // 
            this.labelRestoreType.Appearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.labelRestoreType.Appearance.TextVAlignAsString = "Middle";
            this.labelRestoreType.Location = new System.Drawing.Point(16, 3);
            this.labelRestoreType.Name = "labelRestoreType";
            this.labelRestoreType.Size = new System.Drawing.Size(131, 18);
            this.labelRestoreType.TabIndex = 8;
            this.labelRestoreType.Text = "&Restore Type";
            // 
            // cmbAdvancedRestoreType
            // 
            this.cmbAdvancedRestoreType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAdvancedRestoreType.FormattingEnabled = true;
            this.cmbAdvancedRestoreType.Location = new System.Drawing.Point(16, 23);
            this.cmbAdvancedRestoreType.Name = "cmbAdvancedRestoreType";
            this.cmbAdvancedRestoreType.Size = new System.Drawing.Size(603, 21);
            this.cmbAdvancedRestoreType.TabIndex = 1;
            // 
            // labelJobTemplateName
            // 
            this.labelJobTemplateName.Appearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.labelJobTemplateName.Appearance.TextVAlignAsString = "Middle";
            this.labelJobTemplateName.Location = new System.Drawing.Point(16, 47);
            this.labelJobTemplateName.Name = "labelJobTemplateName";
            this.labelJobTemplateName.Size = new System.Drawing.Size(131, 18);
            this.labelJobTemplateName.TabIndex = 6;
            this.labelJobTemplateName.Text = "&Job Name";
            // 
            // textBoxJobTemplateName
            // 
            this.textBoxJobTemplateName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.textBoxJobTemplateName.Appearance.TextVAlignAsString = "Top";
            this.textBoxJobTemplateName.Location = new System.Drawing.Point(16, 68);
            this.textBoxJobTemplateName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxJobTemplateName.MaxLength = 50;
            this.textBoxJobTemplateName.Name = "textBoxJobTemplateName";
            this.textBoxJobTemplateName.NullText = "Enter a name for the job...";
            this.textBoxJobTemplateName.NullTextAppearance.ForeColor = System.Drawing.Color.Silver;
            this.textBoxJobTemplateName.ShowInkButton = Infragistics.Win.ShowInkButton.Auto;
            this.textBoxJobTemplateName.Size = new System.Drawing.Size(602, 21);
            this.textBoxJobTemplateName.TabIndex = 7;
            this.textBoxJobTemplateName.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            // 
            // labelJobTemplateDescription
            // 
            this.labelJobTemplateDescription.Appearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.labelJobTemplateDescription.Appearance.TextVAlignAsString = "Middle";
            this.labelJobTemplateDescription.Location = new System.Drawing.Point(16, 97);
            this.labelJobTemplateDescription.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelJobTemplateDescription.Name = "labelJobTemplateDescription";
            this.labelJobTemplateDescription.Size = new System.Drawing.Size(154, 18);
            this.labelJobTemplateDescription.TabIndex = 4;
            this.labelJobTemplateDescription.Text = "Job &Description";
            // 
            // textBoxJobTemplateDescription
            // 
            this.textBoxJobTemplateDescription.AcceptsReturn = true;
            this.textBoxJobTemplateDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxJobTemplateDescription.Appearance.TextHAlignAsString = "Left";
            this.textBoxJobTemplateDescription.Appearance.TextVAlignAsString = "Top";
            this.textBoxJobTemplateDescription.AutoSize = false;
            this.textBoxJobTemplateDescription.Location = new System.Drawing.Point(16, 116);
            this.textBoxJobTemplateDescription.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.textBoxJobTemplateDescription.MaxLength = 100;
            this.textBoxJobTemplateDescription.Multiline = true;
            this.textBoxJobTemplateDescription.Name = "textBoxJobTemplateDescription";
            this.textBoxJobTemplateDescription.NullText = "Enter a description for the job...";
            this.textBoxJobTemplateDescription.NullTextAppearance.ForeColor = System.Drawing.Color.Silver;
            this.textBoxJobTemplateDescription.ShowInkButton = Infragistics.Win.ShowInkButton.Auto;
            this.textBoxJobTemplateDescription.Size = new System.Drawing.Size(602, 95);
            this.textBoxJobTemplateDescription.TabIndex = 5;
            this.textBoxJobTemplateDescription.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDIPlus;
            // 
            // ModeSelectView
            // 
            this.AccessibleDescription = "Select the mode that you would like to use to create your restore job.";
            this.AccessibleName = "Mode Selection";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox2);
            this.Name = "ModeSelectView";
            this.Size = new System.Drawing.Size(634, 455);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxJobTemplateName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxJobTemplateDescription)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox2;
        private Zalvitec.Windows.Forms.Controls.TextBox textBoxJobTemplateDescription;
        private Zalvitec.Windows.Forms.Controls.Label labelJobTemplateDescription;
        private Zalvitec.Windows.Forms.Controls.TextBox textBoxJobTemplateName;
        private Zalvitec.Windows.Forms.Controls.Label labelJobTemplateName;
        private System.Windows.Forms.ComboBox cmbAdvancedRestoreType;
        private Zalvitec.Windows.Forms.Controls.Label labelRestoreType;
    }
}
#pragma warning restore 1591
