/*
 * Combines a mail-server settings view and an email-address manager view into one configuration
 * page. Each child view sits in its own panel, with its header hidden. The designer code docks the
 * server panel at the top with a fixed height, and the address panel fills the remaining space.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters;
using Zalvitec.ixleVan.Facade;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Properties;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Views
{
    public class EmailConfigurationView : BaseConfigView
    {
        private System.ComponentModel.IContainer components;
        private Panel serverPanel;
        private Panel addrPanel;

        public EmailConfigurationView()
        {
            InitializeComponent();

            // This runs after InitializeComponent so the localized strings replace the literal
            // title and description the designer sets.
            viewHeader.Title = ixleVanCommonStrings.StartupWizardEmailAddressAccessibleName;
            viewHeader.Description = string.Format(ixleVanCommonStrings.StartupWizardEmailAddressAccessibleDescription, ixleVanCommonStrings.ixleVanLongName);

            MailServerView mView = new MailServerView();
            // The child's header is hidden so that only this page's header is shown.
            mView.ViewHeader.Visible = false;
            mView.Dock = DockStyle.Fill;
            serverPanel.Controls.Add(mView);

            EmailAddressManagerView aView = new EmailAddressManagerView();
            aView.ViewHeader.Visible = false;
            aView.Dock = DockStyle.Fill;
            addrPanel.Controls.Add(aView);
        }

        /// <summary>
        /// Releases the designer's component container before the base class cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.serverPanel = new System.Windows.Forms.Panel();
            this.addrPanel = new System.Windows.Forms.Panel();
            this.basePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewHeader
            // 
            this.viewHeader.Description = "Edit the email address book and configure the mail server settings.";
            this.viewHeader.Image = global::Zalvitec.ixleVan.Client.ConfigOptionsModule.Properties.Resources.Mail32x32;
            this.viewHeader.Size = new System.Drawing.Size(525, 64);
            this.viewHeader.Title = "Email Configuration";
            // 
            // basePanel
            // 
            this.basePanel.Controls.Add(this.addrPanel);
            this.basePanel.Controls.Add(this.serverPanel);
            this.basePanel.Location = new System.Drawing.Point(0, 64);
            this.basePanel.Size = new System.Drawing.Size(525, 332);
            // 
            // serverPanel
            // 
            this.serverPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.serverPanel.Location = new System.Drawing.Point(0, 0);
            this.serverPanel.Name = "serverPanel";
            this.serverPanel.Size = new System.Drawing.Size(525, 144);
            this.serverPanel.TabIndex = 0;
            // 
            // addrPanel
            // 
            this.addrPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addrPanel.Location = new System.Drawing.Point(0, 144);
            this.addrPanel.Name = "addrPanel";
            this.addrPanel.Size = new System.Drawing.Size(525, 188);
            this.addrPanel.TabIndex = 1;
            // 
            // EmailConfigurationView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "EmailConfigurationView";
            this.Size = new System.Drawing.Size(525, 396);
            this.basePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
