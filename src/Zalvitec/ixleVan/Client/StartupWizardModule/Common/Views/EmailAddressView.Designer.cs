namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Views
{
    partial class EmailAddressView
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

        private void InitializeComponent()
        {
            this.emailAddressWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.mailServerWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.SuspendLayout();
            // 
            // emailAddressWorkspace
            // 
            this.emailAddressWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emailAddressWorkspace.Location = new System.Drawing.Point(0, 150);
            this.emailAddressWorkspace.Name = "emailAddressWorkspace";
            this.emailAddressWorkspace.Size = new System.Drawing.Size(590, 282);
            this.emailAddressWorkspace.TabIndex = 0;
            this.emailAddressWorkspace.Text = "deckWorkspace1";
            // 
            // mailServerWorkspace
            // 
            this.mailServerWorkspace.Dock = System.Windows.Forms.DockStyle.Top;
            this.mailServerWorkspace.Location = new System.Drawing.Point(0, 0);
            this.mailServerWorkspace.Name = "mailServerWorkspace";
            this.mailServerWorkspace.Size = new System.Drawing.Size(590, 150);
            this.mailServerWorkspace.TabIndex = 1;
            this.mailServerWorkspace.Text = "deckWorkspace1";
            // 
            // EmailAddressView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.emailAddressWorkspace);
            this.Controls.Add(this.mailServerWorkspace);
            this.Name = "EmailAddressView";
            this.Size = new System.Drawing.Size(590, 432);
            this.Load += new System.EventHandler(this.EmailAddressView_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace emailAddressWorkspace;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace mailServerWorkspace;
    }
}
