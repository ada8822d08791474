namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views
{
    partial class ColumnPicker_View
    {
        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.ixleVan.Client.ReportWizardModule.Controls.ListPicker listPicker;
        private System.Windows.Forms.ErrorProvider errorProvider;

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
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.listPicker = new Zalvitec.ixleVan.Client.ReportWizardModule.Controls.ListPicker();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listPicker);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(657, 418);
            this.groupBox1.TabIndex = 0;
            // 
            // listPicker
            // 
            this.listPicker.DestinationListCaption = "";
            this.listPicker.Location = new System.Drawing.Point(3, 5);
            this.listPicker.Name = "listPicker";
            this.listPicker.Size = new System.Drawing.Size(648, 410);
            this.listPicker.SourceListCaption = "";
            this.listPicker.TabIndex = 0;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = Zalvitec.Windows.Forms.Properties.Resources.ExclamationIcon16x16;
            // 
            // ColumnPicker_View
            // 
            this.AccessibleDescription = "This page allows selection and reordering of the columns to be displayed in the report.";
            this.AccessibleName = "Column Selection";
            this.Controls.Add(this.groupBox1);
            this.Name = "ColumnPicker_View";
            this.Size = new System.Drawing.Size(657, 418);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
