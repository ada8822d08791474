namespace Zalvitec.ixleVan.Client.ReportWizardModule.Controls
{
    partial class FontPicker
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.labelFont = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.buttonBrowse = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.SuspendLayout();
            // 
            // labelFont
            // 
            appearance1.TextHAlignAsString = "Center";
            appearance1.TextVAlignAsString = "Middle";
            this.labelFont.Appearance = appearance1;
            this.labelFont.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.labelFont.Location = new System.Drawing.Point(0, 0);
            this.labelFont.Name = "labelFont";
            this.labelFont.Size = new System.Drawing.Size(286, 23);
            this.labelFont.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(292, 0);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(29, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // FontPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.labelFont);
            this.Name = "FontPicker";
            this.Size = new System.Drawing.Size(323, 22);
            this.ResumeLayout(false);
        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.Label labelFont;
        private Zalvitec.Windows.Forms.Controls.Button buttonBrowse;
    }
}
