/*
 * Implements a job wizard page where the user picks automatic or custom transport selection and,
 * in custom mode, where the job runs (this machine or a VA) and which transports it tries (LAN,
 * the advanced one labelled SAN, optional SSL over LAN). The injected presenter exposes a
 * TransportConfiguration object; each control handler writes its control's state straight into it
 * and then asks the presenter for the resulting transport list to show. When the wizard shows the
 * page, ShowView copies the configuration into the controls, stores the wizard in _wizardContainer
 * and refreshes the VA panel and license message. _wizardContainer is set only in ShowView, so
 * InvalidSettings, ValidSettings and DisplayErrorMessage rely on the page having been shown first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms.Commands;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Client.JobWizardModule.Properties;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    /// <summary>
    /// View for Transport Configuration for a job
    /// </summary>
    [SmartPart]
    public class TransportConfigurationView : Zalvitec.Windows.Forms.Wizard.WizardPage, ITransportConfigurationView, IWizardPageView
    {
        #region Private Fields

        /// <summary>
        /// Set through the Presenter property; every handler reads or writes the job's settings
        /// through its TransportConfiguration.
        /// </summary>
        TransportConfigurationPresenter _presenter;
        /// <summary>
        /// Taken from the sender of ShowFromNext/ShowFromBack; null until the page is first shown,
        /// yet the Next-button toggles and DisplayErrorMessage dereference it.
        /// </summary>
        Zalvitec.Windows.Forms.Wizard.Wizard _wizardContainer;
        /// <summary>
        /// Used only to look up and fire the global event that opens the configuration options
        /// view.
        /// </summary>
        WorkItem rootWorkItem;
        /// <summary>
        /// Bound to lblNeedVa; its text comes from UpdateHostsWithoutVaList, and the mouse
        /// enter/leave handlers show and hide it.
        /// </summary>
        Infragistics.Win.ToolTip VaHostsToolTip;
        /// <summary>
        /// Mirrors rbRunOnVa.Checked and starts true to match the designer default; with
        /// gbManual.Enabled it decides whether the VA panel and license warning apply.
        /// </summary>
        bool _shouldUseVa = true;

        #endregion

        #region Constructor

        public TransportConfigurationView()
        {
            // Must come before the text assignments below, which target controls created here.
            InitializeComponent();

            // Both ShowFromNext and ShowFromBack go to ShowView, so the controls are reloaded from
            // the configuration whichever way the user arrives.
            this.Load += new EventHandler(ViewLoad);
            this.ShowFromNext += new EventHandler(ShowView);
            this.ShowFromBack += new EventHandler(ShowView);
            // Both close handlers clear the shared wizard message so a warning from this page does
            // not stay visible after leaving or cancelling.
            this.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(CloseViewFromNext);
            this.CloseFromCancel += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(CloseViewFromCancel);

            // Set strings
            this.AccessibleDescription = ixleVanCommonStrings.JobWizardTransportSelDescription;
            this.AccessibleName = ixleVanCommonStrings.JobWizardTransportSelName;
            lblSelectionMessage.Text = ixleVanCommonStrings.TransportWizSelectionMessage;
            rbAuto.Text = ixleVanCommonStrings.TransportWizAutoName;
            lblAutoDescription.Text = ixleVanCommonStrings.TransportWizAutoDesc;
            rbManual.Text = ixleVanCommonStrings.TransportWizCustomName;
            this.gbManual.Text = ixleVanCommonStrings.TransportWizCustomDesc;
            lblTransportToUse.Text = ixleVanCommonStrings.TransportWizTransportUseName;
            lblWhereToRun.Text = ixleVanCommonStrings.TransportWizLocationName;
            rbRunOnVa.Text = ixleVanCommonStrings.TransportWizLocationVA;
            rbRunLocal.Text = ixleVanCommonStrings.TransportWizLocationLocal;
            chkSSL.Text = ixleVanCommonStrings.TransportWizTransportSslLan;
            lblNeedVa.Text = ixleVanCommonStrings.TransportWizHostNeedVa;
            btnConfigVa.Text = ixleVanCommonStrings.TransportWizConfigVaButton;


            chkAdvanced.Text = ixleVanCommonStrings.TransportSelectionTransportTypeAdv;
            // The title is fixed here; the body lists hosts and is filled in later by
            // UpdateHostsWithoutVaList.
            VaHostsToolTip = new Infragistics.Win.ToolTip(lblNeedVa);
            VaHostsToolTip.ToolTipTitle = ixleVanCommonStrings.TransportWizTT_HostsNeedVa;
        }
        #endregion

        #region Public Methods

        #region Presenter and RootWorkitem
        /// <summary>
        /// The Presenter for the View
        /// </summary>
        [CreateNew]
        public TransportConfigurationPresenter Presenter
        {
            set
            {
                _presenter = value;
                // The back-reference lets the presenter drive this view, for example through
                // ValidSettings, InvalidSettings or UpdateHostsWithoutVaList.
                _presenter.View = this;
            }
        }

        /// <summary>
        /// The Root WorkItem for the Client.  This is set by the DI container and has a ServiceDependency attribute.
        /// </summary>
        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set
            {
                this.rootWorkItem = value;
            }
        }
        #endregion

        public bool UseAuto
        {
            // rbManual_CheckedChanged keeps gbManual.Enabled equal to rbManual.Checked, so this is
            // true while automatic selection is chosen.
            get { return !this.gbManual.Enabled; }
        }

        public void InvalidSettings()
        {
            // Throws if called before ShowView has stored the wizard.
            _wizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            _wizardContainer.NextEnabled = true;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Called when the view is shown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ShowView(object sender, EventArgs e)
        {
            // ShowConfigureVaButton later queries the presenter with false and uses the returned
            // flag to decide whether the VA panel is needed.
            _presenter.IsVaConfigured(true);
            // Cast the sender as the Wizard in order to get the Parent for message display purposes
            _wizardContainer = sender as Zalvitec.Windows.Forms.Wizard.Wizard;

            // If these assignments change a button's state and the control raises CheckedChanged,
            // rbManual_CheckedChanged writes AutoSelectTransport back and updates
            // gbManual.Enabled; setting the complement explicitly keeps the pair consistent.
            this.rbAuto.Checked = _presenter.TransportConfiguration.AutoSelectTransport;
            this.rbManual.Checked = !this.rbAuto.Checked;

            // Likewise, a state change here runs rbRunOnVa_CheckedChanged, which writes RunLocal
            // and _shouldUseVa back.
            this.rbRunLocal.Checked = _presenter.TransportConfiguration.RunLocal;
            this.rbRunOnVa.Checked = !this.rbRunLocal.Checked;

            // Order matters for the at-least-one-transport guard: if the configuration has both
            // flags false while chkLAN is still checked, chkAdvanced is cleared first, then
            // chkLAN_CheckedChanged re-checks chkLAN and writes UseLANTransport = true.
            this.chkAdvanced.Checked = _presenter.TransportConfiguration.UseAdvancedTransport;
            this.chkLAN.Checked = _presenter.TransportConfiguration.UseLANTransport;
            this.chkSSL.Checked = _presenter.TransportConfiguration.UseSSLforLAN;

            // Set directly because rbRunOnVa_CheckedChanged runs only when the checked state
            // actually changes.
            _shouldUseVa = rbRunOnVa.Checked;

            // Runs after the controls are settled, since both the VA panel and the license check
            // read _shouldUseVa and gbManual.Enabled.
            ShowConfigureVaButton();
            UpdateSelectionList();
        }
        /// <summary>
        /// Called when the view is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ViewLoad(object sender, EventArgs e)
        {
            _presenter.Initialize();
        }

        /// <summary>
		/// Clears the wizard message when moving to the next page
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CloseViewFromNext(object sender, Zalvitec.Windows.Forms.Wizard.PageEventArgs e)
		{
            // An empty string hides the wizard message, as handled in DisplayErrorMessage.
            DisplayErrorMessage(string.Empty);
		}

		/// <summary>
		/// Clears the wizard message when the wizard is cancelled
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CloseViewFromCancel(object sender, Zalvitec.Windows.Forms.Wizard.PageEventArgs e)
		{
			DisplayErrorMessage(string.Empty);
		}

        /// <summary>
        /// Fires when the checked state of the Manual radio button changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbManual_CheckedChanged(object sender, EventArgs e)
        {
            // rbAuto has no handler of its own, so this one event covers both directions;
            // gbManual.Enabled must be updated before ShowConfigureVaButton, which reads it.
            this.gbManual.Enabled = rbManual.Checked;
            _presenter.TransportConfiguration.AutoSelectTransport = rbAuto.Checked;

            ShowConfigureVaButton();
            UpdateSelectionList();
        }

        private void rbRunOnVa_CheckedChanged(object sender, EventArgs e)
        {
            _shouldUseVa = rbRunOnVa.Checked;
            // RunLocal is stored as the complement of the VA choice.
            _presenter.TransportConfiguration.RunLocal = rbRunLocal.Checked;

            ShowConfigureVaButton();
            UpdateSelectionList();
        }

        private void chkLAN_CheckedChanged(object sender, EventArgs e)
        {
            // At least one transport must always be selected.
            if (!chkAdvanced.Checked)
                chkLAN.Checked = true;
            // SSL applies only to LAN, so its box is disabled whenever LAN is unchecked, including
            // when the guard above has just re-checked it.
            this.chkSSL.Enabled = chkLAN.Checked;
            _presenter.TransportConfiguration.UseLANTransport = chkLAN.Checked;
            UpdateSelectionList();
        }

        private void chkAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            // At least one transport must always be selected.
            if (!chkLAN.Checked)
                chkAdvanced.Checked = true;

            // Written after the guard, so the configuration never records both transports as off
            // through this handler.
            _presenter.TransportConfiguration.UseAdvancedTransport = chkAdvanced.Checked;
            UpdateSelectionList();
        }

        private void chkSSL_CheckedChanged(object sender, EventArgs e)
        {
            // The transport list is not refreshed here; only the SSL flag changes.
            _presenter.TransportConfiguration.UseSSLforLAN = chkSSL.Checked;
        }

        /// <summary>
        /// Fires an event to the Shell to open the Config Options View to the Configuration section
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfigVa_Click(object sender, EventArgs e)
        {
            // Fires the global topic with the CONFIGURATION node name so the shell can open the
            // options view at that section; afterwards VA state is queried again and the panel and
            // list are refreshed.
            rootWorkItem.EventTopics["Global::ixleVan//GotoConfigOptionsView"].Fire(this, new DataEventArgs<string>(NodeNames.CONFIGURATION), null, PublicationScope.Global);
            _presenter.IsVaConfigured(true);
            ShowConfigureVaButton();
            UpdateSelectionList();
        }

        /// <summary>
        /// Updates the label that shows the transports and their order.
        /// </summary>
        private void UpdateSelectionList()
        {
            // The label text comes entirely from the presenter, built from the configuration the
            // handlers have just written.
            this.lblSelectionResults.Text = _presenter.GetTransportList();
        }

        /// <summary>
        /// Shows and hides the VA Configuration Panel.
        /// </summary>
        private void ShowConfigureVaButton()
        {
            // Show the VA if we're doing transports that need it or we're doing auto selection
            if (_shouldUseVa || !gbManual.Enabled)
                ShowAddVaPanel(!_presenter.IsVaConfigured(false));
            else
                ShowAddVaPanel(false);

            // Evaluated after the panel using the same condition: VA execution chosen or automatic
            // selection on.
            ShowLicenseMessage();
        }

        private void ShowAddVaPanel(bool shouldShow)
        {
            // The designer starts this panel hidden.
            pnlCreateVa.Visible = shouldShow;
        }

        private void ShowLicenseMessage()
        {
            // Show the license warning if we're doing transports that need the VA or we're doing auto selection
            if (_shouldUseVa || !gbManual.Enabled)
            {
                // When the presenter reports no warning, the existing wizard message is left as it
                // is rather than cleared.
                if (_presenter.ShouldShowLicenseWarning())
                    DisplayErrorMessage(ixleVanCommonStrings.VaNotLicensed);
            }
            else
            {
                // Neither the VA nor automatic selection is in use, so any license warning is
                // removed.
                DisplayErrorMessage(string.Empty);
            }

        }

        private void pbHelpAuto_Click(object sender, EventArgs e)
        {
            // Opens the compiled help at the custom-transport topic of the backup wizard.
            Help.ShowHelp(this, HelpFile.HelpFileName, HelpNavigator.TopicId, HelpFile.IDH_BACKUPWIZARD_CUSTOMTRANSPORT);
        }

        private void lblNeedVa_MouseEnter(object sender, EventArgs e)
        { 
            VaHostsToolTip.Show();
        }

        private void lblNeedVa_MouseLeave(object sender, EventArgs e)
        {
            VaHostsToolTip.Hide();
        }

        public void UpdateHostsWithoutVaList(List<string> hostsWithoutVas)
        {
            StringBuilder tipText = new StringBuilder();

            foreach (string host in hostsWithoutVas)
            {
                // One host per line; an empty list leaves the tooltip text empty.
                tipText.AppendLine(host);
            }

            VaHostsToolTip.ToolTipText = tipText.ToString();
        }

        public void DisplayErrorMessage(string errorText)
        {
            // The direct cast throws if the wizard's parent form does not implement
            // IJobWizardModuleShellView; only a null parent is handled by returning.
            IJobWizardModuleShellView parentForm = (IJobWizardModuleShellView)_wizardContainer.ParentForm;
            if (parentForm == null)
            {
                return;
            }

            // The message is visible only for non-empty text, so passing string.Empty both clears
            // and hides it.
            parentForm.ShowWizardMessage = (errorText != string.Empty);
            parentForm.WizardMessage = errorText;
        }

        #endregion

        #region Disposing and UI Construction

        /// <summary>
        /// Every designer control is created with this container, so disposing it in Dispose
        /// disposes them too.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.RadioButton radioButton1;
        private Zalvitec.Windows.Forms.Controls.RadioButton radioButton5;
        private Zalvitec.Windows.Forms.Controls.Label label2;
        private Zalvitec.Windows.Forms.Controls.GroupBox gbMain;
        private Zalvitec.Windows.Forms.Controls.Panel pnlSelectionResult;
        private Zalvitec.Windows.Forms.Controls.Label lblSelectionResults;
        private Zalvitec.Windows.Forms.Controls.Label lblSelectionMessage;
        private Zalvitec.Windows.Forms.Controls.Panel pnlTop;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbAuto;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbManual;
        private Zalvitec.Windows.Forms.Controls.GroupBox gbManual;
        private Zalvitec.Windows.Forms.Controls.Label lblTransportToUse;
        private Zalvitec.Windows.Forms.Controls.Label lblWhereToRun;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbRunOnVa;
        private Zalvitec.Windows.Forms.Controls.RadioButton rbRunLocal;
        private Zalvitec.Windows.Forms.Controls.Checkbox chkSSL;
        private Zalvitec.Windows.Forms.Controls.Checkbox chkLAN;
        private Zalvitec.Windows.Forms.Controls.Checkbox chkAdvanced;
        private Zalvitec.Windows.Forms.Controls.Label lblAutoDescription;
        private Zalvitec.Windows.Forms.Controls.Panel pnlCreateVa;
        private Zalvitec.Windows.Forms.Controls.Label lblNeedVa;
        private Zalvitec.Windows.Forms.Controls.Button btnConfigVa;
        private Zalvitec.Windows.Forms.Controls.PictureBox pbHelpAuto;
        private Zalvitec.Windows.Forms.Controls.PictureBox pbVAImage;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;

		protected override void Dispose(bool disposing)
		{
			// components is null only if InitializeComponent never ran.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Builds the layout: gbMain fills the page with pnlTop and pnlSelectionResult docked at
        /// the top and pnlCreateVa at the bottom. Initial state has rbAuto, rbRunOnVa, chkLAN and
        /// chkAdvanced checked, gbManual disabled and pnlCreateVa hidden. The CheckedChanged, Click
        /// and mouse handlers are wired here rather than in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.radioButton1 = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.radioButton5 = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.label2 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.gbMain = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.pnlSelectionResult = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.lblSelectionResults = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblSelectionMessage = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.pnlTop = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.pbHelpAuto = new Zalvitec.Windows.Forms.Controls.PictureBox(this.components);
            this.rbAuto = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.lblAutoDescription = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.rbManual = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.gbManual = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.lblTransportToUse = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblWhereToRun = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.rbRunOnVa = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.rbRunLocal = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
            this.chkSSL = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.chkLAN = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.chkAdvanced = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.pnlCreateVa = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.pbVAImage = new Zalvitec.Windows.Forms.Controls.PictureBox(this.components);
            this.lblNeedVa = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.btnConfigVa = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gbMain)).BeginInit();
            this.gbMain.SuspendLayout();
            this.pnlSelectionResult.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelpAuto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbManual)).BeginInit();
            this.gbManual.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSSL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLAN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAdvanced)).BeginInit();
            this.pnlCreateVa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbVAImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(52, 50);
            this.radioButton1.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.radioButton1.Size = new System.Drawing.Size(95, 17);
            this.radioButton1.TabIndex = 18;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "radioButton4";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(52, 33);
            this.radioButton5.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.radioButton5.Size = new System.Drawing.Size(95, 17);
            this.radioButton5.TabIndex = 17;
            this.radioButton5.TabStop = true;
            this.radioButton5.Text = "radioButton3";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(559, 81);
            this.label2.TabIndex = 0;
            this.label2.Text = "label1";
            // 
            // gbMain
            // 
            this.gbMain.Controls.Add(this.pnlSelectionResult);
            this.gbMain.Controls.Add(this.pnlTop);
            this.gbMain.Controls.Add(this.pnlCreateVa);
            this.gbMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMain.Location = new System.Drawing.Point(0, 0);
            this.gbMain.Name = "gbMain";
            this.gbMain.Size = new System.Drawing.Size(620, 365);
            this.gbMain.TabIndex = 1;
            // 
            // pnlSelectionResult
            // 
            this.pnlSelectionResult.BackColor = System.Drawing.Color.Transparent;
            this.pnlSelectionResult.Controls.Add(this.lblSelectionResults);
            this.pnlSelectionResult.Controls.Add(this.lblSelectionMessage);
            this.pnlSelectionResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSelectionResult.Location = new System.Drawing.Point(3, 249);
            this.pnlSelectionResult.Name = "pnlSelectionResult";
            this.pnlSelectionResult.Size = new System.Drawing.Size(614, 61);
            this.pnlSelectionResult.TabIndex = 9;
            // 
            // lblSelectionResults
            // 
            this.lblSelectionResults.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectionResults.Location = new System.Drawing.Point(40, 36);
            this.lblSelectionResults.Name = "lblSelectionResults";
            this.lblSelectionResults.Size = new System.Drawing.Size(567, 23);
            this.lblSelectionResults.TabIndex = 7;
            this.lblSelectionResults.Text = "VA-based HotAdd -> VA-based LAN";
            // 
            // lblSelectionMessage
            // 
            this.lblSelectionMessage.Location = new System.Drawing.Point(10, 1);
            this.lblSelectionMessage.Name = "lblSelectionMessage";
            this.lblSelectionMessage.Size = new System.Drawing.Size(597, 33);
            this.lblSelectionMessage.TabIndex = 6;
            this.lblSelectionMessage.Text = "Based on the selections above and the current state of your system, this job will" +
                " attempt to use the following transports in the order specified:";
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.Transparent;
            this.pnlTop.Controls.Add(this.pbHelpAuto);
            this.pnlTop.Controls.Add(this.rbAuto);
            this.pnlTop.Controls.Add(this.lblAutoDescription);
            this.pnlTop.Controls.Add(this.rbManual);
            this.pnlTop.Controls.Add(this.gbManual);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(3, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(614, 249);
            this.pnlTop.TabIndex = 8;
            // 
            // pbHelpAuto
            // 
            this.pbHelpAuto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbHelpAuto.Image = global::Zalvitec.ixleVan.Client.JobWizardModule.Properties.Resources.Help16x16;
            this.pbHelpAuto.Location = new System.Drawing.Point(577, 11);
            this.pbHelpAuto.Name = "pbHelpAuto";
            this.pbHelpAuto.Size = new System.Drawing.Size(16, 16);
            this.pbHelpAuto.TabIndex = 5;
            this.pbHelpAuto.TabStop = false;
            this.pbHelpAuto.Click += new System.EventHandler(this.pbHelpAuto_Click);
            // 
            // rbAuto
            // 
            this.rbAuto.Checked = true;
            this.rbAuto.Location = new System.Drawing.Point(10, 10);
            this.rbAuto.Name = "rbAuto";
            this.rbAuto.Size = new System.Drawing.Size(598, 17);
            this.rbAuto.TabIndex = 1;
            this.rbAuto.TabStop = true;
            this.rbAuto.Text = "Automatic transport selection";
            this.rbAuto.UseVisualStyleBackColor = true;
            // 
            // lblAutoDescription
            // 
            this.lblAutoDescription.Location = new System.Drawing.Point(29, 28);
            this.lblAutoDescription.Name = "lblAutoDescription";
            this.lblAutoDescription.Size = new System.Drawing.Size(579, 26);
            this.lblAutoDescription.TabIndex = 4;
            this.lblAutoDescription.Text = "ixleVan will select the file transport types based on the current configuration " +
                "and system state.";
            // 
            // rbManual
            // 
            this.rbManual.Location = new System.Drawing.Point(10, 52);
            this.rbManual.Name = "rbManual";
            this.rbManual.Size = new System.Drawing.Size(598, 17);
            this.rbManual.TabIndex = 2;
            this.rbManual.Text = "Custom transport selection";
            this.rbManual.UseVisualStyleBackColor = true;
            this.rbManual.CheckedChanged += new System.EventHandler(this.rbManual_CheckedChanged);
            // 
            // gbManual
            // 
            this.gbManual.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbManual.Controls.Add(this.lblTransportToUse);
            this.gbManual.Controls.Add(this.lblWhereToRun);
            this.gbManual.Controls.Add(this.rbRunOnVa);
            this.gbManual.Controls.Add(this.rbRunLocal);
            this.gbManual.Controls.Add(this.chkSSL);
            this.gbManual.Controls.Add(this.chkLAN);
            this.gbManual.Controls.Add(this.chkAdvanced);
            this.gbManual.Enabled = false;
            this.gbManual.Location = new System.Drawing.Point(21, 70);
            this.gbManual.Name = "gbManual";
            this.gbManual.Size = new System.Drawing.Size(572, 172);
            this.gbManual.TabIndex = 0;
            this.gbManual.Text = "ixleVan will use these settings to determine which transport to use";
            // 
            // lblTransportToUse
            // 
            this.lblTransportToUse.Location = new System.Drawing.Point(23, 84);
            this.lblTransportToUse.Name = "lblTransportToUse";
            this.lblTransportToUse.Size = new System.Drawing.Size(543, 17);
            this.lblTransportToUse.TabIndex = 6;
            this.lblTransportToUse.Text = "Which transports should this job attempt?";
            // 
            // lblWhereToRun
            // 
            this.lblWhereToRun.Location = new System.Drawing.Point(23, 20);
            this.lblWhereToRun.Name = "lblWhereToRun";
            this.lblWhereToRun.Size = new System.Drawing.Size(543, 13);
            this.lblWhereToRun.TabIndex = 5;
            this.lblWhereToRun.Text = "Where do you want this job to be run?";
            // 
            // rbRunOnVa
            // 
            this.rbRunOnVa.Checked = true;
            this.rbRunOnVa.Location = new System.Drawing.Point(42, 57);
            this.rbRunOnVa.Name = "rbRunOnVa";
            this.rbRunOnVa.Size = new System.Drawing.Size(524, 17);
            this.rbRunOnVa.TabIndex = 4;
            this.rbRunOnVa.TabStop = true;
            this.rbRunOnVa.Text = "On a ixleVan Virtual Appliance";
            this.rbRunOnVa.UseVisualStyleBackColor = true;
            this.rbRunOnVa.CheckedChanged += new System.EventHandler(this.rbRunOnVa_CheckedChanged);
            // 
            // rbRunLocal
            // 
            this.rbRunLocal.Location = new System.Drawing.Point(42, 38);
            this.rbRunLocal.Name = "rbRunLocal";
            this.rbRunLocal.Size = new System.Drawing.Size(524, 17);
            this.rbRunLocal.TabIndex = 3;
            this.rbRunLocal.Text = "On this ixleVan Machine";
            this.rbRunLocal.UseVisualStyleBackColor = true;
            // 
            // chkSSL
            // 
            this.chkSSL.BackColor = System.Drawing.Color.Transparent;
            this.chkSSL.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkSSL.Location = new System.Drawing.Point(60, 142);
            this.chkSSL.Name = "chkSSL";
            this.chkSSL.Size = new System.Drawing.Size(506, 18);
            this.chkSSL.TabIndex = 2;
            this.chkSSL.Text = "Use SSL encryption when transferring files over the LAN connection";
            this.chkSSL.CheckedChanged += new System.EventHandler(this.chkSSL_CheckedChanged);
            // 
            // chkLAN
            // 
            this.chkLAN.BackColor = System.Drawing.Color.Transparent;
            this.chkLAN.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkLAN.Checked = true;
            this.chkLAN.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLAN.Location = new System.Drawing.Point(42, 123);
            this.chkLAN.Name = "chkLAN";
            this.chkLAN.Size = new System.Drawing.Size(524, 17);
            this.chkLAN.TabIndex = 1;
            this.chkLAN.Text = "LAN";
            this.chkLAN.CheckedChanged += new System.EventHandler(this.chkLAN_CheckedChanged);
            // 
            // chkAdvanced
            // 
            this.chkAdvanced.BackColor = System.Drawing.Color.Transparent;
            this.chkAdvanced.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkAdvanced.Checked = true;
            this.chkAdvanced.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAdvanced.Location = new System.Drawing.Point(42, 102);
            this.chkAdvanced.Name = "chkAdvanced";
            this.chkAdvanced.Size = new System.Drawing.Size(524, 17);
            this.chkAdvanced.TabIndex = 0;
            this.chkAdvanced.Text = "SAN";
            this.chkAdvanced.CheckedChanged += new System.EventHandler(this.chkAdvanced_CheckedChanged);
            // 
            // pnlCreateVa
            // 
            this.pnlCreateVa.Controls.Add(this.pbVAImage);
            this.pnlCreateVa.Controls.Add(this.lblNeedVa);
            this.pnlCreateVa.Controls.Add(this.btnConfigVa);
            this.pnlCreateVa.Controls.Add(this.groupBox1);
            this.pnlCreateVa.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCreateVa.Location = new System.Drawing.Point(3, 311);
            this.pnlCreateVa.Name = "pnlCreateVa";
            this.pnlCreateVa.Size = new System.Drawing.Size(614, 51);
            this.pnlCreateVa.TabIndex = 7;
            this.pnlCreateVa.Visible = false;
            // 
            // pbVAImage
            // 
            this.pbVAImage.Image = global::Zalvitec.ixleVan.Client.JobWizardModule.Properties.Resources.VA32x32;
            this.pbVAImage.Location = new System.Drawing.Point(6, 8);
            this.pbVAImage.Name = "pbVAImage";
            this.pbVAImage.Size = new System.Drawing.Size(32, 32);
            this.pbVAImage.TabIndex = 7;
            this.pbVAImage.TabStop = false;
            // 
            // lblNeedVa
            // 
            this.lblNeedVa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance10.BackColor = System.Drawing.Color.Transparent;
            this.lblNeedVa.Appearance = appearance10;
            this.lblNeedVa.Location = new System.Drawing.Point(40, 11);
            this.lblNeedVa.Name = "lblNeedVa";
            this.lblNeedVa.Size = new System.Drawing.Size(370, 30);
            this.lblNeedVa.TabIndex = 6;
            this.lblNeedVa.Text = "There aren\'t any ixleVan Virtual Appliances currently available for use with this" +
                " job.  Configure one now?";
            this.lblNeedVa.MouseEnter += new System.EventHandler(this.lblNeedVa_MouseEnter);
            this.lblNeedVa.MouseLeave += new System.EventHandler(this.lblNeedVa_MouseLeave);
            // 
            // btnConfigVa
            // 
            this.btnConfigVa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfigVa.Location = new System.Drawing.Point(420, 11);
            this.btnConfigVa.Name = "btnConfigVa";
            this.btnConfigVa.Size = new System.Drawing.Size(182, 30);
            this.btnConfigVa.TabIndex = 3;
            this.btnConfigVa.Text = "Configure Virtual Appliance";
            this.btnConfigVa.Click += new System.EventHandler(this.btnConfigVa_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(614, 51);
            this.groupBox1.TabIndex = 8;
            // 
            // TransportConfigurationView
            // 
            this.AccessibleDescription = "";
            this.AccessibleName = "";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbMain);
            this.Name = "TransportConfigurationView";
            this.Size = new System.Drawing.Size(620, 365);
            ((System.ComponentModel.ISupportInitialize)(this.gbMain)).EndInit();
            this.gbMain.ResumeLayout(false);
            this.pnlSelectionResult.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbHelpAuto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbManual)).EndInit();
            this.gbManual.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSSL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLAN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAdvanced)).EndInit();
            this.pnlCreateVa.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbVAImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.ResumeLayout(false);

        } 


        #endregion
    }
}
