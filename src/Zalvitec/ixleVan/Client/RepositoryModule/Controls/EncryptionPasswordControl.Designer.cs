namespace Zalvitec.ixleVan.Client.RepositoryModule.Controls
{
    partial class EncryptionPasswordControl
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EncryptionPasswordControl));
            this.grpBoxEncryption = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.lblNotSupported = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.chkUseEncryption = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.txtEncryptionKey = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.label1 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.txtConfirmKey = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.lblEncryptionKey = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.errorProviderEncryptionControl = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxEncryption)).BeginInit();
            this.grpBoxEncryption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseEncryption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEncryptionKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConfirmKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderEncryptionControl)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBoxEncryption
            // 
            this.grpBoxEncryption.Controls.Add(this.lblNotSupported);
            this.grpBoxEncryption.Controls.Add(this.chkUseEncryption);
            this.grpBoxEncryption.Controls.Add(this.txtEncryptionKey);
            this.grpBoxEncryption.Controls.Add(this.label1);
            this.grpBoxEncryption.Controls.Add(this.txtConfirmKey);
            this.grpBoxEncryption.Controls.Add(this.lblEncryptionKey);
            this.grpBoxEncryption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBoxEncryption.Location = new System.Drawing.Point(0, 0);
            this.grpBoxEncryption.Name = "grpBoxEncryption";
            this.grpBoxEncryption.Size = new System.Drawing.Size(408, 98);
            this.grpBoxEncryption.TabIndex = 0;
            // 
            // lblNotSupported
            // 
            this.lblNotSupported.Location = new System.Drawing.Point(7, 75);
            this.lblNotSupported.Name = "lblNotSupported";
            this.lblNotSupported.Size = new System.Drawing.Size(395, 16);
            this.lblNotSupported.TabIndex = 5;
            this.lblNotSupported.Text = "Encryption is not supported on this repository type.";
            // 
            // chkUseEncryption
            // 
            this.chkUseEncryption.BackColor = System.Drawing.Color.Transparent;
            this.chkUseEncryption.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkUseEncryption.Location = new System.Drawing.Point(7, 5);
            this.chkUseEncryption.Name = "chkUseEncryption";
            this.chkUseEncryption.Size = new System.Drawing.Size(380, 15);
            this.chkUseEncryption.TabIndex = 0;
            this.chkUseEncryption.Text = "&Encrypt all backups to this repository";
            this.chkUseEncryption.UseMnemonics = true;
            this.chkUseEncryption.CheckedChanged += new System.EventHandler(this.chkUseEncryption_CheckedChanged);
            // 
            // txtEncryptionKey
            // 
            this.txtEncryptionKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEncryptionKey.AutoSize = false;
            this.txtEncryptionKey.Location = new System.Drawing.Point(180, 21);
            this.txtEncryptionKey.Name = "txtEncryptionKey";
            this.txtEncryptionKey.NullText = "Password for the repository";
            appearance1.ForeColor = System.Drawing.Color.Silver;
            this.txtEncryptionKey.NullTextAppearance = appearance1;
            this.txtEncryptionKey.PasswordChar = '*';
            this.txtEncryptionKey.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.txtEncryptionKey.Size = new System.Drawing.Size(170, 21);
            this.txtEncryptionKey.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 14);
            this.label1.TabIndex = 3;
            this.label1.Text = "&Confirm";
            // 
            // txtConfirmKey
            // 
            this.txtConfirmKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtConfirmKey.AutoSize = false;
            this.txtConfirmKey.Location = new System.Drawing.Point(180, 44);
            this.txtConfirmKey.Name = "txtConfirmKey";
            this.txtConfirmKey.NullText = "Confirm the password";
            appearance2.ForeColor = System.Drawing.Color.Silver;
            this.txtConfirmKey.NullTextAppearance = appearance2;
            this.txtConfirmKey.PasswordChar = '*';
            this.txtConfirmKey.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.txtConfirmKey.Size = new System.Drawing.Size(170, 21);
            this.txtConfirmKey.TabIndex = 4;
            // 
            // lblEncryptionKey
            // 
            this.lblEncryptionKey.AutoSize = true;
            this.lblEncryptionKey.Location = new System.Drawing.Point(23, 25);
            this.lblEncryptionKey.Name = "lblEncryptionKey";
            this.lblEncryptionKey.Size = new System.Drawing.Size(54, 14);
            this.lblEncryptionKey.TabIndex = 1;
            this.lblEncryptionKey.Text = "P&assword";
            // 
            // errorProviderEncryptionControl
            // 
            this.errorProviderEncryptionControl.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderEncryptionControl.ContainerControl = this;
            this.errorProviderEncryptionControl.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProviderEncryptionControl.Icon")));
            // 
            // EncryptionPasswordControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBoxEncryption);
            this.Name = "EncryptionPasswordControl";
            this.Size = new System.Drawing.Size(408, 98);
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxEncryption)).EndInit();
            this.grpBoxEncryption.ResumeLayout(false);
            this.grpBoxEncryption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseEncryption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEncryptionKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConfirmKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderEncryptionControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.GroupBox grpBoxEncryption;
        public Zalvitec.Windows.Forms.Controls.Checkbox chkUseEncryption;
        public Zalvitec.Windows.Forms.Controls.TextBox txtEncryptionKey;
        private Zalvitec.Windows.Forms.Controls.Label label1;
        public Zalvitec.Windows.Forms.Controls.TextBox txtConfirmKey;
        private Zalvitec.Windows.Forms.Controls.Label lblEncryptionKey;
        private System.Windows.Forms.ErrorProvider errorProviderEncryptionControl;
        private Zalvitec.Windows.Forms.Controls.Label lblNotSupported;
    }
}
