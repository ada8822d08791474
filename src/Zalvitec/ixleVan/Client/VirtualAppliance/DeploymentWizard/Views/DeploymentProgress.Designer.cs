using Zalvitec.Windows.Forms.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.Common;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters;
using Zalvitec.ixleVan.Facade.Arguments;
using System.Windows.Forms;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;


namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views
{
	partial class DeploymentProgress
	{

		#region Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.progressBar = new Zalvitec.Windows.Forms.Controls.ProgressBar(this.components);
            this.progressMessage = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.errorLabel = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lbHostVAName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.lbHostVAName);
            this.GroupBox.Controls.Add(this.errorLabel);
            this.GroupBox.Controls.Add(this.progressMessage);
            this.GroupBox.Controls.Add(this.progressBar);
            this.GroupBox.Location = new System.Drawing.Point(0, 64);
            this.GroupBox.Size = new System.Drawing.Size(561, 158);
            // 
            // Header
            // 
            this.Header.Image = global::Zalvitec.ixleVan.Client.VirtualAppliance.Properties.Resources.VA32x32;
            this.Header.Size = new System.Drawing.Size(561, 64);
            // 
            // Buttons
            // 
            this.Buttons.Location = new System.Drawing.Point(0, 222);
            this.Buttons.Size = new System.Drawing.Size(561, 48);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(20, 80);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(520, 23);
            this.progressBar.TabIndex = 0;
            this.progressBar.Text = "[Formatted]";
            // 
            // progressMessage
            // 
            this.progressMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.TextVAlignAsString = "Middle";
            this.progressMessage.Appearance = appearance1;
            this.progressMessage.Location = new System.Drawing.Point(20, 50);
            this.progressMessage.Name = "progressMessage";
            this.progressMessage.Size = new System.Drawing.Size(520, 23);
            this.progressMessage.TabIndex = 1;
            this.progressMessage.Text = "Task";
            // 
            // errorLabel
            // 
            this.errorLabel.Location = new System.Drawing.Point(20, 113);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(520, 38);
            this.errorLabel.TabIndex = 2;
            this.errorLabel.Text = "Error";
            // 
            // lbHostVAName
            // 
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWordWithLineLimit;
            this.lbHostVAName.Appearance = appearance2;
            this.lbHostVAName.Location = new System.Drawing.Point(20, 8);
            this.lbHostVAName.Name = "lbHostVAName";
            this.lbHostVAName.Size = new System.Drawing.Size(520, 34);
            this.lbHostVAName.TabIndex = 3;
            this.lbHostVAName.Text = "Host and VA Name\r\n" +
                "Line 2\r\n" +
                "Line 3";
            // 
            // DeploymentProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DeploymentProgress";
            this.Size = new System.Drawing.Size(561, 270);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion Generated Code

		#endregion Methods

        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.ProgressBar progressBar;
        private Zalvitec.Windows.Forms.Controls.Label progressMessage;
        private Zalvitec.Windows.Forms.Controls.Label errorLabel;
        private Zalvitec.Windows.Forms.Controls.Label lbHostVAName;
	}
}
