namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views
{
	partial class HostSelectionView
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
			this.inventoryListWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
			this.groupBoxVAAssociation = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
			this.helpIconCluster = new Zalvitec.Windows.Forms.Controls.PictureBox(this.components);
			this.rbtnVAHost = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
			this.rbtnVACluster = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
			this.groupBox = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
			this.grpBoxVAHostSelection = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
			this.groupBoxSelection = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
			this.lblLicenseInfo = new Zalvitec.Windows.Forms.Controls.Label(this.components);
			this.gbDesc = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
			this.lblChoiceHelp = new Zalvitec.Windows.Forms.Controls.Label(this.components);
			this.lblErrorInfo = new Zalvitec.Windows.Forms.Controls.Label(this.components);
			((System.ComponentModel.ISupportInitialize)(this.groupBoxVAAssociation)).BeginInit();
			this.groupBoxVAAssociation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.helpIconCluster)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
			this.groupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpBoxVAHostSelection)).BeginInit();
			this.grpBoxVAHostSelection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxSelection)).BeginInit();
			this.groupBoxSelection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbDesc)).BeginInit();
			this.gbDesc.SuspendLayout();
			this.SuspendLayout();
			// 
			// inventoryListWorkspace
			// 
			this.inventoryListWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.inventoryListWorkspace.Location = new System.Drawing.Point(3, 16);
			this.inventoryListWorkspace.Name = "inventoryListWorkspace";
			this.inventoryListWorkspace.Size = new System.Drawing.Size(224, 358);
			this.inventoryListWorkspace.TabIndex = 2;
			this.inventoryListWorkspace.TabStop = false;
			// 
			// groupBoxVAAssociation
			// 
			this.groupBoxVAAssociation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxVAAssociation.Controls.Add(this.helpIconCluster);
			this.groupBoxVAAssociation.Controls.Add(this.rbtnVAHost);
			this.groupBoxVAAssociation.Controls.Add(this.rbtnVACluster);
			this.groupBoxVAAssociation.Location = new System.Drawing.Point(8, 5);
			this.groupBoxVAAssociation.Name = "groupBoxVAAssociation";
			this.groupBoxVAAssociation.Size = new System.Drawing.Size(294, 87);
			this.groupBoxVAAssociation.TabIndex = 3;
			this.groupBoxVAAssociation.Text = "VA Association";
			// 
			// helpIconCluster
			// 
			this.helpIconCluster.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.helpIconCluster.Image = global::Zalvitec.ixleVan.Client.VirtualAppliance.Properties.Resources.Help16x16;
			this.helpIconCluster.Location = new System.Drawing.Point(178, 55);
			this.helpIconCluster.Name = "helpIconCluster";
			this.helpIconCluster.Size = new System.Drawing.Size(16, 16);
			this.helpIconCluster.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.helpIconCluster.TabIndex = 2;
			this.helpIconCluster.TabStop = false;
			this.helpIconCluster.Click += new System.EventHandler(this.helpIconCluster_Click);
			// 
			// rbtnVAHost
			// 
			this.rbtnVAHost.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.rbtnVAHost.AutoSize = true;
			this.rbtnVAHost.Location = new System.Drawing.Point(6, 23);
			this.rbtnVAHost.Name = "rbtnVAHost";
			this.rbtnVAHost.Size = new System.Drawing.Size(258, 30);
			this.rbtnVAHost.TabIndex = 1;
			this.rbtnVAHost.Text = "Host Specific";
			this.rbtnVAHost.UseVisualStyleBackColor = true;
			this.rbtnVAHost.CheckedChanged += new System.EventHandler(this.RbtnVaHostCheckedChanged);
			// 
			// rbtnVACluster
			// 
			this.rbtnVACluster.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.rbtnVACluster.AutoSize = true;
			this.rbtnVACluster.Location = new System.Drawing.Point(6, 55);
			this.rbtnVACluster.Name = "rbtnVACluster";
			this.rbtnVACluster.Size = new System.Drawing.Size(228, 30);
			this.rbtnVACluster.TabIndex = 0;
			this.rbtnVACluster.Text = "Single VA in cluster";
			this.rbtnVACluster.UseVisualStyleBackColor = true;
			// 
			// groupBox
			// 
			this.groupBox.Controls.Add(this.grpBoxVAHostSelection);
			this.groupBox.Controls.Add(this.groupBoxSelection);
			this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox.Location = new System.Drawing.Point(0, 0);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(549, 391);
			this.groupBox.TabIndex = 4;
			// 
			// grpBoxVAHostSelection
			// 
			this.grpBoxVAHostSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)));
			this.grpBoxVAHostSelection.Controls.Add(this.inventoryListWorkspace);
			this.grpBoxVAHostSelection.Location = new System.Drawing.Point(6, 3);
			this.grpBoxVAHostSelection.Name = "grpBoxVAHostSelection";
			this.grpBoxVAHostSelection.Size = new System.Drawing.Size(230, 377);
			this.grpBoxVAHostSelection.TabIndex = 4;
			this.grpBoxVAHostSelection.Text = "VA Host Selection";
			// 
			// groupBoxSelection
			// 
			this.groupBoxSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxSelection.Controls.Add(this.lblLicenseInfo);
			this.groupBoxSelection.Controls.Add(this.gbDesc);
			this.groupBoxSelection.Controls.Add(this.lblErrorInfo);
			this.groupBoxSelection.Controls.Add(this.groupBoxVAAssociation);
			this.groupBoxSelection.Location = new System.Drawing.Point(240, 12);
			this.groupBoxSelection.Name = "groupBoxSelection";
			this.groupBoxSelection.Size = new System.Drawing.Size(306, 368);
			this.groupBoxSelection.TabIndex = 5;
			// 
			// lblLicenseInfo
			// 
			this.lblLicenseInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblLicenseInfo.Location = new System.Drawing.Point(6, 150);
			this.lblLicenseInfo.Name = "lblLicenseInfo";
			this.lblLicenseInfo.Size = new System.Drawing.Size(291, 123);
			this.lblLicenseInfo.TabIndex = 7;
			this.lblLicenseInfo.Text = "LicenseInformation";
			// 
			// gbDesc
			// 
			this.gbDesc.Controls.Add(this.lblChoiceHelp);
			this.gbDesc.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.gbDesc.Location = new System.Drawing.Point(3, 277);
			this.gbDesc.Name = "gbDesc";
			this.gbDesc.Size = new System.Drawing.Size(280, 101);
			this.gbDesc.TabIndex = 6;
			this.gbDesc.Text = "groupBox1";
			// 
			// lblChoiceHelp
			// 
			this.lblChoiceHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblChoiceHelp.Location = new System.Drawing.Point(3, 16);
			this.lblChoiceHelp.Name = "lblChoiceHelp";
			this.lblChoiceHelp.Size = new System.Drawing.Size(295, 85);
			this.lblChoiceHelp.TabIndex = 5;
			this.lblChoiceHelp.Text = "Description Text";
			// 
			// lblErrorInfo
			// 
			this.lblErrorInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblErrorInfo.Location = new System.Drawing.Point(6, 96);
			this.lblErrorInfo.Name = "lblErrorInfo";
			this.lblErrorInfo.Size = new System.Drawing.Size(291, 50);
			this.lblErrorInfo.TabIndex = 4;
			this.lblErrorInfo.Text = "Alex";
			// 
			// HostSelectionView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox);
			this.Name = "HostSelectionView";
			this.Size = new System.Drawing.Size(549, 391);
			((System.ComponentModel.ISupportInitialize)(this.groupBoxVAAssociation)).EndInit();
			this.groupBoxVAAssociation.ResumeLayout(false);
			this.groupBoxVAAssociation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.helpIconCluster)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
			this.groupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpBoxVAHostSelection)).EndInit();
			this.grpBoxVAHostSelection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupBoxSelection)).EndInit();
			this.groupBoxSelection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gbDesc)).EndInit();
			this.gbDesc.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace inventoryListWorkspace;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxVAAssociation;
		private Zalvitec.Windows.Forms.Controls.RadioButton rbtnVAHost;
		private Zalvitec.Windows.Forms.Controls.RadioButton rbtnVACluster;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupBox;
		private Zalvitec.Windows.Forms.Controls.GroupBox grpBoxVAHostSelection;
		private Zalvitec.Windows.Forms.Controls.Label lblErrorInfo;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxSelection;
		private Zalvitec.Windows.Forms.Controls.Label lblChoiceHelp;
		private Zalvitec.Windows.Forms.Controls.GroupBox gbDesc;
		private Zalvitec.Windows.Forms.Controls.PictureBox helpIconCluster;
		private Zalvitec.Windows.Forms.Controls.Label lblLicenseInfo;
	}
}
