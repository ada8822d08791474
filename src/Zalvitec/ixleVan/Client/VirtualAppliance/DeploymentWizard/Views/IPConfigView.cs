/*
 * Runs a wizard page where the user picks DHCP or a static IP, and automatic or static DNS, then
 * enters addresses. Edits and radio-button changes go through CheckIPError, which records a
 * per-control message in errorProvider. ValidateForm then reads those messages back and switches
 * the wizard's Next button on or off. The CompositeUI builder injects the presenter and root work
 * item. Load calls the presenter's Initialize, and leaving by Next calls its GetViewParameters.
 * The public getters return the entered values as strings.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters;
using Zalvitec.ixleVan.Client.VirtualAppliance.Common;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.Windows.Forms.Controls.IP;
using Zalvitec.Windows.Forms.Controls;
using System.Net;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views
{
    [SmartPart]
    public partial class IPConfigView : WizardPage, IIPConfigView
    {
        #region Fields

        /// <summary>
        /// Set by the Presenter setter. Load and CloseFromNext dereference it without a null check,
        /// so injection must happen before the page loads.
        /// </summary>
        private IPConfigPresenter _presenter;
        /// <summary>
        /// Cache for WizardContainer. It stays null until the root work item is injected and its
        /// main shell workspace is a Wizard.
        /// </summary>
        private Wizard _wizardContainer;

        #endregion Fields

        #region Constructors

        public IPConfigView()
        {
            InitializeComponent();
            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            LocalizeStrings();

            // All five address controls share one handler, which checks whichever control raised
            // the event. A new address field needs its own subscription here to be validated as it
            // is edited.
            ipAddress.FieldChanged += new FieldChangedHandler(ipAddress_FieldChanged);
            ipGateway.FieldChanged += new FieldChangedHandler(ipAddress_FieldChanged);
            ipSubnet.FieldChanged += new FieldChangedHandler(ipAddress_FieldChanged);
            ipPrimaryDNS.FieldChanged += new FieldChangedHandler(ipAddress_FieldChanged);
            ipSecondaryDNS.FieldChanged += new FieldChangedHandler(ipAddress_FieldChanged);
        }

        private void LocalizeStrings()
        {
            this.AccessibleName = ixleVanCommonStrings.VADIPConfigTitle;
            this.AccessibleDescription = ixleVanCommonStrings.VADIPConfigDescription;

            rbtnUseDHCP.Text = ixleVanCommonStrings.VADUseDHCP;
            rbtnUseStaticIP.Text = ixleVanCommonStrings.VADUseStaticIP;
            lblIPAddress.Text = ixleVanCommonStrings.IPAddress;
            lblSubnetMask.Text = ixleVanCommonStrings.VADSubnetMask;
            lblGateway.Text = ixleVanCommonStrings.VADGateway;

            lblPrimary.Text = ixleVanCommonStrings.VADPrefferedDNS;
            lblSecondary.Text = ixleVanCommonStrings.VADSecondaryDNS;
            rbtnDNSAutomatic.Text = ixleVanCommonStrings.VADAutoDNS;
            rbtnDNSUseStatic.Text = ixleVanCommonStrings.VADStaticDNS;
            lblSearch.Text = ixleVanCommonStrings.VADDomainSearch;
            lblDomain.Text = ixleVanCommonStrings.Domain;

            groupBox2.Text = ixleVanCommonStrings.VADIPConfig;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The builder creates a fresh presenter for each view. The setter also links the presenter
        /// back to this view.
        /// </summary>
        [CreateNew]
        public IPConfigPresenter Presenter
        {
            set
            {
                _presenter = value; _presenter.View = this;
            }
        }

        private WorkItem rootWorkItem;

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set
            {
                rootWorkItem = value;
            }
        }

        /// <summary>
        /// Resolved lazily and cached only when the lookup yields a Wizard; a null result is looked
        /// up again on the next call.
        /// </summary>
        internal Wizard WizardContainer
        {
            get
            {
                if (_wizardContainer == null && rootWorkItem != null)
                {
                    _wizardContainer = rootWorkItem.Workspaces[
                        WorkSpaceNames.MAIN_SHELL_WORKSPACE] as Wizard;
                }
                return _wizardContainer;
            }
        }

        #endregion Properties

        #region Methods

        #region User Events

        private void IPConfigView_Load(object sender, EventArgs e)
        {
            _presenter.Initialize();
            // Checking DHCP when neither radio button was checked may not raise the static
            // button's CheckedChanged. The explicit SetStaticIPView and SetStaticDNSView calls
            // bring the group boxes' enabled state in line anyway.
            rbtnUseDHCP.Checked = true;
            SetStaticIPView();
            SetStaticDNSView();
            ipAddress.Clear();
            ipGateway.Clear();
            ipPrimaryDNS.Clear();
            ipSecondaryDNS.Clear();
            ipSubnet.Clear();
            rbtnDNSAutomatic.Checked = true;
        }

        private void IPConfigView_ShowFromBack(object sender, EventArgs e)
        {
        }

        private void IPConfigView_ShowFromNext(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// No checks are done here; this relies on the Next button state that ValidateForm set.
        /// </summary>
        private void IPConfigView_CloseFromNext(object sender, PageEventArgs e)
        {
            _presenter.GetViewParameters();
        }

        private void IPConfigView_CloseFromCancel(object sender, PageEventArgs e)
        {
        }

        private void ipAddress_FieldChanged(object sender, FieldChangedEventArgs e)
        {
            CheckIPError((IPAddressControl)sender);
            ValidateForm();
        }

        private void rbtnUseStaticIP_CheckedChanged(object sender, EventArgs e)
        {
            SetStaticIPView();

            if (rbtnUseStaticIP.Checked)
            {
                CheckIPError(ipAddress);
                CheckIPError(ipSubnet);
                CheckIPError(ipGateway);
            }
            else
            {
                // Clear removes every message, including the DNS ones. That is why the DNS fields
                // are checked again below while static DNS stays selected.
                errorProvider.Clear();
            }

            // A static IP forces static DNS and locks out the automatic option. Returning to DHCP
            // re-enables that option but leaves static DNS checked.
            rbtnDNSAutomatic.Enabled = !rbtnUseStaticIP.Checked;

            if (rbtnUseStaticIP.Checked)
            {
                rbtnDNSUseStatic.Checked = true;
            }

            if (rbtnDNSUseStatic.Checked)
            {
                CheckIPError(ipPrimaryDNS);
                CheckIPError(ipSecondaryDNS);
            }
            ValidateForm();
        }

        private void rbtnDNSUseStatic_CheckedChanged(object sender, EventArgs e)
        {
            SetStaticDNSView();

            if (rbtnDNSUseStatic.Checked)
            {
                CheckIPError(ipPrimaryDNS);
                CheckIPError(ipSecondaryDNS);
            }
            else
            {
                // With automatic DNS, both DNS messages are emptied, so ValidateForm can pass even
                // if the primary DNS still reads 0.0.0.0.
                errorProvider.SetError(ipPrimaryDNS, string.Empty);
                errorProvider.SetError(ipSecondaryDNS, string.Empty);
            }

            ValidateForm();
        }

        #endregion User Events

        #region User Interface

        private void CheckIPError(IPAddressControl control)
        {
            bool valid = true;
            byte[] b = control.IPAddress.GetAddressBytes();

            for (int x = 0; x < 4; x++)
            {
                if (b[x] != 0)
                {
                    errorProvider.SetError(control, string.Empty);
                    valid = false;
                    break;
                }
            }

            if (valid && control != ipSecondaryDNS)
            {
                errorProvider.SetError(control, ixleVanCommonStrings.VADInvalidIP);
            }

            ValidateForm();
        }

        /// <summary>
        /// Decides Next purely from the stored messages: the first non-empty one among address,
        /// subnet, gateway and primary DNS disables it. The secondary DNS is not consulted.
        /// </summary>
        private void ValidateForm()
        {
            if (!string.IsNullOrEmpty(errorProvider.GetError(ipAddress)))
            {
                InvalidSettings(); return;
            }
            if (!string.IsNullOrEmpty(errorProvider.GetError(ipSubnet)))
            {
                InvalidSettings(); return;
            }
            if (!string.IsNullOrEmpty(errorProvider.GetError(ipGateway)))
            {
                InvalidSettings(); return;
            }
            if (!string.IsNullOrEmpty(errorProvider.GetError(ipPrimaryDNS)))
            {
                InvalidSettings(); return;
            }
            ValidSettings();
        }

        /// <summary>
        /// Does nothing when no wizard container could be resolved.
        /// </summary>
        public void InvalidSettings()
        {
            if (WizardContainer != null)
                WizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            if (WizardContainer != null)
                WizardContainer.NextEnabled = true;
        }

        public bool GetUseDHCP()
        {
            return rbtnUseDHCP.Checked;
        }

        public bool GetUseStaticDNS()
        {
            return rbtnDNSUseStatic.Checked;
        }

        private void SetStaticIPView()
        {
            gbIP.Enabled = rbtnUseStaticIP.Checked;
        }

        private void SetStaticDNSView()
        {
            gbDNS.Enabled = rbtnDNSUseStatic.Checked;
        }

        public string GetIPAddress()
        {
            return ipAddress.IPAddress.ToString();
        }

        public string GetSubnetMask()
        {
            return ipSubnet.IPAddress.ToString();
        }

        public string GetGateway()
        {
            return ipGateway.IPAddress.ToString();
        }

        public string GetPrimaryDNS()
        {
            return ipPrimaryDNS.IPAddress.ToString();
        }

        public string GetSecondaryDNS()
        {
            return ipSecondaryDNS.IPAddress.ToString();
        }

        /// <summary>
        /// Returns the text exactly as typed, which can be an empty string.
        /// </summary>
        public string GetDomain()
        {
            return tbDomain.Text;
        }

        public string GetSearch()
        {
            return tbSearch.Text;
        }

        #endregion User Interface

        #endregion Methods
    }
}
