namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views
{
    partial class IPConfigView
    {
        private System.ComponentModel.IContainer components = null;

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
            Infragistics.Win.Appearance searchNullTextAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance domainNullTextAppearance = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IPConfigView));
            this.rbtnUseDHCP = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.rbtnUseStaticIP = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.gbIP = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.ipGateway = new Zalvitec.Windows.Forms.Controls.IP.IPAddressControl();
            this.ipSubnet = new Zalvitec.Windows.Forms.Controls.IP.IPAddressControl();
            this.ipAddress = new Zalvitec.Windows.Forms.Controls.IP.IPAddressControl();
            this.lblGateway = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblSubnetMask = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblIPAddress = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.groupBox2 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.gbDNSGroup = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.rbtnDNSUseStatic = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.rbtnDNSAutomatic = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.gbDNS = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.lblSearch = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.tbSearch = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.tbDomain = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.lblDomain = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.ipSecondaryDNS = new Zalvitec.Windows.Forms.Controls.IP.IPAddressControl();
            this.ipPrimaryDNS = new Zalvitec.Windows.Forms.Controls.IP.IPAddressControl();
            this.lblSecondary = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblPrimary = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.gbIPGroup = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.errorProvider = new Zalvitec.ixleVan.Client.Common.UserControls.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gbIP)).BeginInit();
            this.gbIP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbDNSGroup)).BeginInit();
            this.gbDNSGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbDNS)).BeginInit();
            this.gbDNS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDomain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbIPGroup)).BeginInit();
            this.gbIPGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // rbtnUseDHCP
            // 
            this.rbtnUseDHCP.AutoSize = true;
            this.rbtnUseDHCP.Location = new System.Drawing.Point(12, 4);
            this.rbtnUseDHCP.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnUseDHCP.Name = "rbtnUseDHCP";
            this.rbtnUseDHCP.Size = new System.Drawing.Size(161, 17);
            this.rbtnUseDHCP.TabIndex = 0;
            this.rbtnUseDHCP.TabStop = true;
            this.rbtnUseDHCP.Text = "Use DHCP for IP assignment";
            this.rbtnUseDHCP.UseVisualStyleBackColor = true;
            // 
            // rbtnUseStaticIP
            // 
            this.rbtnUseStaticIP.AutoSize = true;
            this.rbtnUseStaticIP.Location = new System.Drawing.Point(12, 30);
            this.rbtnUseStaticIP.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnUseStaticIP.Name = "rbtnUseStaticIP";
            this.rbtnUseStaticIP.Size = new System.Drawing.Size(87, 17);
            this.rbtnUseStaticIP.TabIndex = 1;
            this.rbtnUseStaticIP.TabStop = true;
            this.rbtnUseStaticIP.Text = "Use Static IP";
            this.rbtnUseStaticIP.UseVisualStyleBackColor = true;
            this.rbtnUseStaticIP.CheckedChanged += new System.EventHandler(this.rbtnUseStaticIP_CheckedChanged);
            // 
            // gbIP
            // 
            this.gbIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbIP.Controls.Add(this.ipGateway);
            this.gbIP.Controls.Add(this.ipSubnet);
            this.gbIP.Controls.Add(this.ipAddress);
            this.gbIP.Controls.Add(this.lblGateway);
            this.gbIP.Controls.Add(this.lblSubnetMask);
            this.gbIP.Controls.Add(this.lblIPAddress);
            this.gbIP.Location = new System.Drawing.Point(0, 39);
            this.gbIP.Margin = new System.Windows.Forms.Padding(4);
            this.gbIP.Name = "gbIP";
            this.gbIP.Size = new System.Drawing.Size(491, 159);
            this.gbIP.TabIndex = 2;
            // 
            // ipGateway
            // 
            this.ipGateway.Location = new System.Drawing.Point(195, 110);
            this.ipGateway.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ipGateway.Name = "ipGateway";
            this.ipGateway.Size = new System.Drawing.Size(172, 20);
            this.ipGateway.TabIndex = 2;
            this.ipGateway.Text = "0.0.0.0";
            // 
            // ipSubnet
            // 
            this.ipSubnet.Location = new System.Drawing.Point(195, 69);
            this.ipSubnet.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ipSubnet.Name = "ipSubnet";
            this.ipSubnet.Size = new System.Drawing.Size(172, 20);
            this.ipSubnet.TabIndex = 1;
            this.ipSubnet.Text = "0.0.0.0";
            // 
            // ipAddress
            // 
            this.ipAddress.Location = new System.Drawing.Point(195, 28);
            this.ipAddress.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ipAddress.Name = "ipAddress";
            this.ipAddress.Size = new System.Drawing.Size(172, 20);
            this.ipAddress.TabIndex = 0;
            this.ipAddress.Text = "0.0.0.0";
            // 
            // lblGateway
            // 
            this.lblGateway.Location = new System.Drawing.Point(5, 113);
            this.lblGateway.Margin = new System.Windows.Forms.Padding(4);
            this.lblGateway.Name = "lblGateway";
            this.lblGateway.Size = new System.Drawing.Size(184, 28);
            this.lblGateway.TabIndex = 6;
            this.lblGateway.Text = "Gateway";
            // 
            // lblSubnetMask
            // 
            this.lblSubnetMask.Location = new System.Drawing.Point(5, 71);
            this.lblSubnetMask.Margin = new System.Windows.Forms.Padding(4);
            this.lblSubnetMask.Name = "lblSubnetMask";
            this.lblSubnetMask.Size = new System.Drawing.Size(184, 28);
            this.lblSubnetMask.TabIndex = 5;
            this.lblSubnetMask.Text = "Subnet Mask";
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.Location = new System.Drawing.Point(5, 31);
            this.lblIPAddress.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(184, 23);
            this.lblIPAddress.TabIndex = 4;
            this.lblIPAddress.Text = "IP Address";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gbDNSGroup);
            this.groupBox2.Controls.Add(this.gbIPGroup);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(516, 491);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.Text = "VA IP Configuration";
            // 
            // gbDNSGroup
            // 
            this.gbDNSGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDNSGroup.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.gbDNSGroup.Controls.Add(this.rbtnDNSUseStatic);
            this.gbDNSGroup.Controls.Add(this.rbtnDNSAutomatic);
            this.gbDNSGroup.Controls.Add(this.gbDNS);
            this.gbDNSGroup.Location = new System.Drawing.Point(12, 229);
            this.gbDNSGroup.Margin = new System.Windows.Forms.Padding(4);
            this.gbDNSGroup.Name = "gbDNSGroup";
            this.gbDNSGroup.Size = new System.Drawing.Size(491, 203);
            this.gbDNSGroup.TabIndex = 7;
            // 
            // rbtnDNSUseStatic
            // 
            this.rbtnDNSUseStatic.AutoSize = true;
            this.rbtnDNSUseStatic.Location = new System.Drawing.Point(9, 31);
            this.rbtnDNSUseStatic.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnDNSUseStatic.Name = "rbtnDNSUseStatic";
            this.rbtnDNSUseStatic.Size = new System.Drawing.Size(156, 17);
            this.rbtnDNSUseStatic.TabIndex = 4;
            this.rbtnDNSUseStatic.TabStop = true;
            this.rbtnDNSUseStatic.Text = "Use Following DNS Servers";
            this.rbtnDNSUseStatic.UseVisualStyleBackColor = true;
            this.rbtnDNSUseStatic.CheckedChanged += new System.EventHandler(this.rbtnDNSUseStatic_CheckedChanged);
            // 
            // rbtnDNSAutomatic
            // 
            this.rbtnDNSAutomatic.AutoSize = true;
            this.rbtnDNSAutomatic.Location = new System.Drawing.Point(9, 4);
            this.rbtnDNSAutomatic.Margin = new System.Windows.Forms.Padding(4);
            this.rbtnDNSAutomatic.Name = "rbtnDNSAutomatic";
            this.rbtnDNSAutomatic.Size = new System.Drawing.Size(188, 17);
            this.rbtnDNSAutomatic.TabIndex = 3;
            this.rbtnDNSAutomatic.TabStop = true;
            this.rbtnDNSAutomatic.Text = "Obtain DNS Address Automatically";
            this.rbtnDNSAutomatic.UseVisualStyleBackColor = true;
            // 
            // gbDNS
            // 
            this.gbDNS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDNS.Controls.Add(this.lblSearch);
            this.gbDNS.Controls.Add(this.tbSearch);
            this.gbDNS.Controls.Add(this.tbDomain);
            this.gbDNS.Controls.Add(this.lblDomain);
            this.gbDNS.Controls.Add(this.ipSecondaryDNS);
            this.gbDNS.Controls.Add(this.ipPrimaryDNS);
            this.gbDNS.Controls.Add(this.lblSecondary);
            this.gbDNS.Controls.Add(this.lblPrimary);
            this.gbDNS.Location = new System.Drawing.Point(0, 39);
            this.gbDNS.Margin = new System.Windows.Forms.Padding(4);
            this.gbDNS.Name = "gbDNS";
            this.gbDNS.Size = new System.Drawing.Size(488, 148);
            this.gbDNS.TabIndex = 5;
            // 
            // lblSearch
            // 
            this.lblSearch.Location = new System.Drawing.Point(5, 111);
            this.lblSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(184, 23);
            this.lblSearch.TabIndex = 8;
            this.lblSearch.Text = "Search";
            // 
            // tbSearch
            // 
            this.tbSearch.Location = new System.Drawing.Point(195, 107);
            this.tbSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tbSearch.Name = "tbSearch";
            searchNullTextAppearance.ForeColor = System.Drawing.Color.Silver;
            this.tbSearch.NullTextAppearance = searchNullTextAppearance;
            this.tbSearch.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.tbSearch.Size = new System.Drawing.Size(173, 21);
            this.tbSearch.TabIndex = 7;
            // 
            // tbDomain
            // 
            this.tbDomain.Location = new System.Drawing.Point(195, 75);
            this.tbDomain.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tbDomain.Name = "tbDomain";
            domainNullTextAppearance.ForeColor = System.Drawing.Color.Silver;
            this.tbDomain.NullTextAppearance = domainNullTextAppearance;
            this.tbDomain.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.tbDomain.Size = new System.Drawing.Size(171, 21);
            this.tbDomain.TabIndex = 6;
            // 
            // lblDomain
            // 
            this.lblDomain.Location = new System.Drawing.Point(5, 79);
            this.lblDomain.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(184, 23);
            this.lblDomain.TabIndex = 5;
            this.lblDomain.Text = "Domain";
            // 
            // ipSecondaryDNS
            // 
            this.ipSecondaryDNS.Location = new System.Drawing.Point(195, 44);
            this.ipSecondaryDNS.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ipSecondaryDNS.Name = "ipSecondaryDNS";
            this.ipSecondaryDNS.Size = new System.Drawing.Size(172, 20);
            this.ipSecondaryDNS.TabIndex = 1;
            this.ipSecondaryDNS.Text = "0.0.0.0";
            // 
            // ipPrimaryDNS
            // 
            this.ipPrimaryDNS.Location = new System.Drawing.Point(195, 14);
            this.ipPrimaryDNS.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ipPrimaryDNS.Name = "ipPrimaryDNS";
            this.ipPrimaryDNS.Size = new System.Drawing.Size(172, 20);
            this.ipPrimaryDNS.TabIndex = 0;
            this.ipPrimaryDNS.Text = "0.0.0.0";
            // 
            // lblSecondary
            // 
            this.lblSecondary.Location = new System.Drawing.Point(5, 47);
            this.lblSecondary.Margin = new System.Windows.Forms.Padding(4);
            this.lblSecondary.Name = "lblSecondary";
            this.lblSecondary.Size = new System.Drawing.Size(184, 23);
            this.lblSecondary.TabIndex = 3;
            this.lblSecondary.Text = "Secondary";
            // 
            // lblPrimary
            // 
            this.lblPrimary.Location = new System.Drawing.Point(5, 16);
            this.lblPrimary.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lblPrimary.Name = "lblPrimary";
            this.lblPrimary.Size = new System.Drawing.Size(184, 23);
            this.lblPrimary.TabIndex = 4;
            this.lblPrimary.Text = "Primary";
            // 
            // gbIPGroup
            // 
            this.gbIPGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbIPGroup.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.gbIPGroup.Controls.Add(this.rbtnUseStaticIP);
            this.gbIPGroup.Controls.Add(this.rbtnUseDHCP);
            this.gbIPGroup.Controls.Add(this.gbIP);
            this.gbIPGroup.Location = new System.Drawing.Point(12, 23);
            this.gbIPGroup.Margin = new System.Windows.Forms.Padding(4);
            this.gbIPGroup.Name = "gbIPGroup";
            this.gbIPGroup.Size = new System.Drawing.Size(497, 203);
            this.gbIPGroup.TabIndex = 6;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            // 
            // IPConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "IPConfigView";
            this.Size = new System.Drawing.Size(516, 491);
            this.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.IPConfigView_CloseFromNext);
            this.ShowFromBack += new System.EventHandler(this.IPConfigView_ShowFromBack);
            this.ShowFromNext += new System.EventHandler(this.IPConfigView_ShowFromNext);
            this.CloseFromCancel += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.IPConfigView_CloseFromCancel);
            this.Load += new System.EventHandler(this.IPConfigView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gbIP)).EndInit();
            this.gbIP.ResumeLayout(false);
            this.gbIP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbDNSGroup)).EndInit();
            this.gbDNSGroup.ResumeLayout(false);
            this.gbDNSGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbDNS)).EndInit();
            this.gbDNS.ResumeLayout(false);
            this.gbDNS.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbDomain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbIPGroup)).EndInit();
            this.gbIPGroup.ResumeLayout(false);
            this.gbIPGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnUseDHCP;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnUseStaticIP;
        private Zalvitec.Windows.Forms.Controls.GroupBox gbIP;
        private Zalvitec.Windows.Forms.Controls.Label lblGateway;
        private Zalvitec.Windows.Forms.Controls.Label lblSubnetMask;
        private Zalvitec.Windows.Forms.Controls.Label lblIPAddress;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox2;
        private Zalvitec.Windows.Forms.Controls.IP.IPAddressControl ipGateway;
        private Zalvitec.Windows.Forms.Controls.IP.IPAddressControl ipSubnet;
        private Zalvitec.Windows.Forms.Controls.IP.IPAddressControl ipAddress;
        private Zalvitec.ixleVan.Client.Common.UserControls.ErrorProvider errorProvider;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnDNSAutomatic;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbtnDNSUseStatic;
        private Zalvitec.Windows.Forms.Controls.GroupBox gbDNS;
        private Zalvitec.Windows.Forms.Controls.IP.IPAddressControl ipSecondaryDNS;
        private Zalvitec.Windows.Forms.Controls.IP.IPAddressControl ipPrimaryDNS;
        private Zalvitec.Windows.Forms.Controls.Label lblSecondary;
        private Zalvitec.Windows.Forms.Controls.Label lblPrimary;
        private Zalvitec.Windows.Forms.Controls.GroupBox gbDNSGroup;
        private Zalvitec.Windows.Forms.Controls.GroupBox gbIPGroup;
        private Zalvitec.Windows.Forms.Controls.TextBox tbDomain;
        private Zalvitec.Windows.Forms.Controls.Label lblDomain;
        private Zalvitec.Windows.Forms.Controls.Label lblSearch;
        private Zalvitec.Windows.Forms.Controls.TextBox tbSearch;
    }
}
