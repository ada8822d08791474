namespace Zalvitec.ixleVan.Client.LicensingModule.Views
{
	partial class LicenseHost
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose (bool disposing)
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
		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseHost));
			this.btnApply = new Zalvitec.Windows.Forms.Controls.Button(this.components);
			this.panel2 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
			this.groupBoxLicensedHosts = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
			this.waitPanel1 = new Zalvitec.Windows.Forms.Dialogs.WaitPanel();
			this.panel3 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
			this.groupBoxLicenseInfo = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
			this.listViewLicenseSummary = new Zalvitec.Windows.Forms.Controls.ListView(this.components);
			((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxLicensedHosts)).BeginInit();
			this.groupBoxLicensedHosts.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxLicenseInfo)).BeginInit();
			this.groupBoxLicenseInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.listViewLicenseSummary)).BeginInit();
			this.SuspendLayout();
			// 
			// GroupBox
			// 
			this.GroupBox.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.GroupBox.Location = new System.Drawing.Point(0, 52);
			this.GroupBox.Size = new System.Drawing.Size(499, 321);
			// 
			// Header
			// 
			this.Header.Description = "Manage host licensing information used by ixleVan Backup & Replication.";
			this.Header.Image = global::Zalvitec.ixleVan.Client.LicensingModule.Properties.Resources.License32x32;
			this.Header.Size = new System.Drawing.Size(499, 52);
			this.Header.Title = "Host Licensing";
			// 
			// Buttons
			// 
			this.Buttons.Location = new System.Drawing.Point(0, 373);
			this.Buttons.Size = new System.Drawing.Size(499, 48);
			// 
			// buttonOK
			// 
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnApply.Location = new System.Drawing.Point(411, 4);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 5;
			this.btnApply.Text = "&Save";
			this.btnApply.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.groupBoxLicensedHosts);
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Controls.Add(this.groupBoxLicenseInfo);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 52);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(499, 321);
			this.panel2.TabIndex = 6;
			// 
			// groupBoxLicensedHosts
			// 
			this.groupBoxLicensedHosts.Controls.Add(this.waitPanel1);
			this.groupBoxLicensedHosts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxLicensedHosts.Location = new System.Drawing.Point(0, 100);
			this.groupBoxLicensedHosts.Name = "groupBoxLicensedHosts";
			this.groupBoxLicensedHosts.Size = new System.Drawing.Size(499, 190);
			this.groupBoxLicensedHosts.TabIndex = 8;
			this.groupBoxLicensedHosts.Text = "Licensed Hosts";
			// 
			// waitPanel1
			// 
			this.waitPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.waitPanel1.Location = new System.Drawing.Point(3, 16);
			this.waitPanel1.Name = "waitPanel1";
			this.waitPanel1.Size = new System.Drawing.Size(493, 175);
			this.waitPanel1.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.btnApply);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel3.Location = new System.Drawing.Point(0, 290);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(499, 31);
			this.panel3.TabIndex = 9;
			this.panel3.Visible = false;
			// 
			// groupBoxLicenseInfo
			// 
			this.groupBoxLicenseInfo.Controls.Add(this.listViewLicenseSummary);
			this.groupBoxLicenseInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBoxLicenseInfo.Location = new System.Drawing.Point(0, 0);
			this.groupBoxLicenseInfo.Name = "groupBoxLicenseInfo";
			this.groupBoxLicenseInfo.Size = new System.Drawing.Size(499, 100);
			this.groupBoxLicenseInfo.TabIndex = 7;
			this.groupBoxLicenseInfo.Text = "Current license information";
			// 
			// listViewLicenseSummary
			// 
			this.listViewLicenseSummary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewLicenseSummary.Location = new System.Drawing.Point(3, 16);
			appearance1.TextHAlignAsString = "Left";
			this.listViewLicenseSummary.MainColumn.ItemAppearance = appearance1;
			this.listViewLicenseSummary.Name = "listViewLicenseSummary";
			this.listViewLicenseSummary.Size = new System.Drawing.Size(493, 80);
			this.listViewLicenseSummary.TabIndex = 0;
			this.listViewLicenseSummary.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
			// 
			// LicenseHost
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.panel2);
			this.FormIcon = ((System.Drawing.Icon)(resources.GetObject("$this.FormIcon")));
			this.Name = "LicenseHost";
			this.ShowContentAsPanel = true;
			this.Size = new System.Drawing.Size(499, 421);
			this.Title = "Host Licensing";
			this.Load += new System.EventHandler(this.LicenseHost_Load);
			this.ParentChanged += new System.EventHandler(this.LicenseHost_ParentChanged);
			this.Controls.SetChildIndex(this.Buttons, 0);
			this.Controls.SetChildIndex(this.Header, 0);
			this.Controls.SetChildIndex(this.GroupBox, 0);
			this.Controls.SetChildIndex(this.panel2, 0);
			((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupBoxLicensedHosts)).EndInit();
			this.groupBoxLicensedHosts.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupBoxLicenseInfo)).EndInit();
			this.groupBoxLicenseInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.listViewLicenseSummary)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private Zalvitec.Windows.Forms.Controls.Panel panel2;
		private Zalvitec.Windows.Forms.Controls.Button btnApply;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxLicenseInfo;
		private Zalvitec.Windows.Forms.Controls.ListView listViewLicenseSummary;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxLicensedHosts;
		private Zalvitec.Windows.Forms.Dialogs.WaitPanel waitPanel1;
		private Zalvitec.Windows.Forms.Controls.Panel panel3;
	}
}
