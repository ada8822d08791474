/*
 * Hosts a dialog that collects a VM name, guest credentials, a checked list of disks and an
 * application log truncation choice, and hands the configure and remove actions to its Presenter.
 * The presenter fills the form through setters such as SetVMName, SetUserName and SetVMDisks, and
 * reads it back through the getters. Clicking OK runs btnConnect_Click, which calls
 * Presenter.ConfigureVM and then requests control invalidation. Progress goes through
 * UpdateMessage into a shared status box, and closing that box either re-enables input through
 * Resume or closes the dialog. SetError(string), Pause, Resume, Reset and UpdateMessage re-invoke
 * themselves on the UI thread when called from another thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.Common.UserControls;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Properties;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    [SmartPart]
    public class VSSToolsConfigDialogView : VSSToolsConfigDialogViewDesignerSupport, IVSSToolsConfigView, IBaseView
    {
        #region Private Fields

        private const int FORM_WIDTH = 386;
        /// <summary>
        /// Maps validation result keys to the text box that shows the error icon. The constructor
        /// registers only UserName and UserPassword, so SetError(ValidationResults) throws
        /// KeyNotFoundException for any other key.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, Control> _parameterToControlMapping;
        private readonly Size vcStatusBoxSize = new Size(240, 135);
        private readonly Size hostStatusBoxSize = new Size(240, 165);
        /// <summary>
        /// A single status box is reused for every connect attempt. Its Closed event is wired once
        /// in the constructor, and UpdateMessage and SetError(string) write into it.
        /// </summary>
        private readonly StatusBox _statusBox = new StatusBox(ixleVanCommonStrings.Connecting, 250, 175);

        #endregion

        #region Constructors

        public VSSToolsConfigDialogView()

        {
            // InitializeComponent must run first because it creates the controls that the
            // following lines relabel and register.
            InitializeComponent();
            _parameterToControlMapping = new System.Collections.Generic.Dictionary<string, Control>();

            Header.Description = ixleVanCommonStrings.VSSToolsConfigDescription;
            Header.Title = ixleVanCommonStrings.VSSToolsConfigTitle;
            buttonOK.Text = ixleVanCommonStrings.AmpNext;
            labelDnsOrIp.Text = ixleVanCommonStrings.VMName;
            labelUserName.Text = ixleVanCommonStrings.UserName;
            labelUserPassword.Text = ixleVanCommonStrings.UserPassword;

            Title = ixleVanCommonStrings.VSSToolsConfigTitle;
            buttonRemove.Text = ixleVanCommonStrings.AmpRemove;
            // The Remove button starts hidden; the presenter can show it through
            // HideRemoveButton(false).
            buttonRemove.Visible = false;


            textBoxVMName.Text = String.Empty;
            textBoxUserName.Text = String.Empty;
            textBoxUserPassword.Text = String.Empty;


            _parameterToControlMapping["UserName"] = textBoxUserName;
            _parameterToControlMapping["UserPassword"] = textBoxUserPassword;

            // OK is wired here rather than in the designer. The status box's Closed event decides
            // whether the dialog finishes or returns to editing.
            buttonOK.Click += btnConnect_Click;
            _statusBox.Closed += statusBox_Closed;

        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on explicit disposal; when disposing is
            // false, managed components are skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region IBaseView implementation

        /// <summary>
        /// Sets the form text.
        /// </summary>
        public string FormText
        {
            set { Text = value; }
        }
        #endregion

        public void SetToolTip(string host)
        {
            toolTipDnsOrIp.SetToolTip(textBoxVMName, host);
        }

        public void SetError(string message)
        {
            // When called from a worker thread, the method re-enters itself on the UI thread via
            // Invoke and returns. The rest therefore runs on the thread that owns the controls.
            if (InvokeRequired)
            {
                Invoke(new SingleArgumentDelegate<string>(SetError), new object[] { message });
                return;
            }

            // Null or empty messages are ignored, leaving the status box and error icons as they
            // were.
            if (!string.IsNullOrEmpty(message))
            {
                _statusBox.ShowErrorMessage(message);
                SetConnectionErrors(message);
            }
        }

        public void SetError(ValidationResults results)
        {
            // Error icons from an earlier validation are cleared first, so a valid result leaves
            // no icons.
            errorProviderConnectionDialog.Clear();

            if (results.IsValid)
                return;


            foreach (ValidationResult result in results)
            {
                string message;
                try
                {
                    // Each key selects a localized message named Connection plus the key; for
                    // example, key UserName looks up ConnectionUserName in the current resource
                    // culture. Only exceptions from the lookup reach the catch, which substitutes
                    // a fallback text naming the key.
                    message = ixleVanCommonStrings.ResourceManager.GetString(string.Format("Connection{0}", result.Key),
                                                                             ixleVanCommonStrings.Culture);
                }
                catch (Exception)
                {
                    message = "Missing error message for " + result.Key;
                }

                errorProviderConnectionDialog.SetError(_parameterToControlMapping[result.Key], message);
            }
        }

        private void SetConnectionErrors(string errorMessage)
        {
            errorProviderConnectionDialog.Clear();
            // A message containing the fixed bad-credentials text flags both credential boxes. Any
            // other message is shown against the VM name box.
            bool isCredentialsError = errorMessage.Contains("Login failed due to a bad username or password.");

            if (isCredentialsError)
            {
                errorProviderConnectionDialog.SetError(textBoxUserName, errorMessage);
                errorProviderConnectionDialog.SetError(textBoxUserPassword, errorMessage);
            }
            else if (!isCredentialsError)
            {
                errorProviderConnectionDialog.SetError(textBoxVMName, errorMessage);
            }
        }

        public void Pause()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(Pause));
                return;
            }

            // Shows the wait cursor and disables input while an attempt runs. Resume reverses this
            // except for the VM name box, which stays disabled as in its designer default.
            Cursor.Current = Cursors.WaitCursor;
            textBoxVMName.Enabled = false;
            textBoxUserPassword.Enabled = false;
            textBoxUserName.Enabled = false;
            buttonOK.Enabled = false;
            buttonCancel.Enabled = false;
            Refresh();
        }

        public void Resume()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(Resume));
                return;
            }

            textBoxUserPassword.Enabled = true;
            textBoxUserName.Enabled = true;
            buttonOK.Enabled = true;
            buttonCancel.Enabled = true;

            // Runs the same check the text boxes run on every edit, so error icons set by
            // SetConnectionErrors are cleared when input is re-enabled.
            txtUser_TextChanged(null, null);
            Refresh();
            Cursor.Current = Cursors.Default;
        }

        public void Reset()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(Reset));
                return;
            }
            // Makes the VM name editable again and restores the tab order of VM name, user name
            // and password before blanking all three fields and clearing error icons.
            textBoxVMName.ReadOnly = false;
            textBoxVMName.Focus();
            textBoxVMName.TabIndex = 1;
            textBoxUserName.TabIndex = 2;
            textBoxUserPassword.TabIndex = 3;
            textBoxVMName.Text = String.Empty;
            textBoxUserName.Text = String.Empty;
            textBoxUserPassword.Text = String.Empty;

            errorProviderConnectionDialog.Clear();
            Refresh();
        }

        public void UpdateMessage(Guid msgId, string msg, Image image)
        {
            if (InvokeRequired)
            {
                Invoke(new TripleArgumentDelegate<Guid, string, Image>(UpdateMessage), new object[] { msgId, msg, image });
            }
            else
            {
                // Worker threads report progress here. On the UI thread, the message id, image and
                // text go to the shared status box whose closing statusBox_Closed handles.
                _statusBox.UpdateStatusMessage(msgId, image, msg, null);
            }

        }

        public void DisplayUserNameValid()
        {
        }

        public void DisplayUserNameInvalid()
        {

        }

        public void SetUserName(string userName)
        {
            textBoxUserName.Text = userName;
        }
        public void SetUserPassword(string userPassword)
        {
            textBoxUserPassword.Text = userPassword;
        }

        #region Private Methods

        private void statusBox_Closed(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(statusBox_Closed), sender, e);
                return;
            }

            // Any result other than OK re-enables input so the user can edit and retry. OK closes
            // the whole dialog with that same result.
            if (((StatusBox)sender).DialogResult != DialogResult.OK)
            {
                Resume();
            }
            else
            {
                Close(((StatusBox)sender).DialogResult);
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(btnConnect_Click), sender, e);
            }
            else
            {
                // AreParametersValid clears error icons and returns true, so this guard never
                // stops the call to ConfigureVM.
                if (!AreParametersValid())
                {
                    return;
                }

                Presenter.ConfigureVM();
            }

            // Skipped only by the early return above; otherwise the presenter receives an
            // invalidate request with this view as sender.
            InvalidateControls();
        }

        private void InvalidateControls()
        {
            Presenter.InvokeInvalidateControls(this, new EventArgs());
        }

        private void txtUser_TextChanged(object sender, EventArgs e)
        {
            AreParametersValid();
        }

        private void txtHost_TextChanged(object sender, EventArgs e)
        {
            AreParametersValid();
        }

        private void textBoxUserPassword_TextChanged(object sender, EventArgs e)
        {
            AreParametersValid();
        }

        private void textBoxDnsOrIp_MouseHover(object sender, EventArgs e)
        {
            // The tooltip is replaced with the full VM name only while the box is read-only. An
            // editable box keeps whatever SetToolTip last set.
            if (!textBoxVMName.ReadOnly || textBoxVMName.Text == null)
            {
                return;
            }

            toolTipDnsOrIp.SetToolTip(textBoxVMName, textBoxVMName.Text);
            toolTipDnsOrIp.Active = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter submits through the OK button when any of the three fields has text, the
            // button is enabled and the view sits two levels inside a Form. Returning true stops
            // further handling of the key. Otherwise, for example when Enter is pressed with all
            // fields empty, the key falls through to the base handling.
            if (keyData == Keys.Return)
            {
                if (!string.IsNullOrEmpty(textBoxVMName.Text) || !string.IsNullOrEmpty(textBoxUserName.Text) ||
                     !string.IsNullOrEmpty(textBoxUserPassword.Text))
                {
                    if (Parent.Parent is Form && buttonOK.Enabled)
                    {
                        buttonOK.PerformClick();
                        return true;
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private bool AreParametersValid()
        {
            errorProviderConnectionDialog.Clear();
            return true;
        }

        public string GetUserName()
        {
            return textBoxUserName.Text;
        }

        public string GetUserPassword()
        {
            return textBoxUserPassword.Text;
        }

        public void SetVMName(string vmName)
        {
            textBoxVMName.Text = vmName;
        }

        public void SetConfigButtonText(string text)
        {
            buttonOK.Text = text;
        }

        public void SetCancelButtonText(string text)
        {
            buttonCancel.Text = text;
        }

        public void HideConfigButton(bool hideIt)
        {
            buttonOK.Visible = !hideIt;
        }

        public void SetRemoveButtonText(string text)
        {
            buttonRemove.Text = text;
        }

        public void HideRemoveButton(bool hideIt)
        {
            buttonRemove.Visible = !hideIt;
        }

        public bool GetApplicationTruncation()
        {
            return checkboxPerformAppLogTruncation.Checked;
        }

        public System.Collections.Generic.List<string> GetSelectedVMDisks()
        {
            var selectedDisks = new System.Collections.Generic.List<string>();
            // Collects the text of each checked disk row in list order. With no rows, or none
            // checked, the result is empty.
            foreach (UltraListViewItem item in this.lvDisksForVSS.Items)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    selectedDisks.Add(item.Text);
                }
            }
            return selectedDisks;
        }

        public void SetVMDisks(System.Collections.Generic.List<string> vmDisks)
        {

            // Sets up a details view with one shared icon, then appends one row per disk. Each row
            // is keyed and labelled by its name and starts checked, so GetSelectedVMDisks returns
            // every disk until the user unchecks some. Rows are appended, not replaced.
            lvDisksForVSS.View = UltraListViewStyle.Details;
            lvDisksForVSS.ViewSettingsDetails.SubItemColumnsVisibleByDefault = true;
            lvDisksForVSS.ViewSettingsTiles.SubItemsVisibleByDefault = true;
            lvDisksForVSS.ItemSettings.SubItemsVisibleInToolTipByDefault = false;
            lvDisksForVSS.ViewSettingsDetails.ImageList = new ImageList();
            lvDisksForVSS.ViewSettingsDetails.ImageList.Images.Add(Properties.Resources.Repository16x16);


            var mainColumn = this.lvDisksForVSS.MainColumn;
            mainColumn.Text = ixleVanCommonStrings.Disks;
            mainColumn.DataType = typeof(string);

            foreach (var disk in vmDisks)
            {
                var item = lvDisksForVSS.Items.Add(disk, disk);
                item.CheckState = CheckState.Checked;
                // Image index 0 refers to the Repository icon added to the new ImageList above.
                item.Appearance.Image = 0;
            }
        }

        #endregion

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // Removal goes straight to the presenter without the Pause or AreParametersValid steps
            // used by the OK path.
            this.Presenter.RemoveVSSTools();
        }


        #region Windows Designer generated fields

        private Zalvitec.Windows.Forms.Controls.Panel panelWizardView;
        public Zalvitec.Windows.Forms.Controls.Label labelDnsOrIp;
        private Zalvitec.Windows.Forms.Controls.Label labelDisksForVSS;
        private Zalvitec.Windows.Forms.Controls.ListView lvDisksForVSS;
        private Zalvitec.Windows.Forms.Controls.Checkbox checkboxPerformAppLogTruncation;
        private Zalvitec.Windows.Forms.Controls.Button buttonRemove;

        #endregion

        #region Windows Designer generated code

        /// <summary>
        /// The panel fills the group box, the VM name box starts disabled, the truncation checkbox
        /// starts checked and the disk list shows check boxes in details view. The constructor
        /// overwrites the text set here for the header, title, the three labels and both buttons
        /// with localized strings. The disks label and the checkbox keep their text from this
        /// method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VSSToolsConfigDialogView));
            this.errorProviderConnectionDialog = new Zalvitec.ixleVan.Client.Common.UserControls.ErrorProvider(this.components);
            this.toolTipDnsOrIp = new System.Windows.Forms.ToolTip(this.components);
            this.labelDnsOrIp = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.labelUserName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.labelUserPassword = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.textBoxVMName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.textBoxUserName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.textBoxUserPassword = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.panelWizardView = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.checkboxPerformAppLogTruncation = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.labelDisksForVSS = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lvDisksForVSS = new Zalvitec.Windows.Forms.Controls.ListView(this.components);
            this.buttonRemove = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.Buttons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderConnectionDialog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxVMName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUserPassword)).BeginInit();
            this.panelWizardView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkboxPerformAppLogTruncation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvDisksForVSS)).BeginInit();
            this.SuspendLayout(); 
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.panelWizardView);
            this.GroupBox.Location = new System.Drawing.Point(0, 64);
            this.GroupBox.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.GroupBox.Size = new System.Drawing.Size(387, 299);
            // 
            // Header
            // 
            this.Header.Description = "Please provide administrator credentials for the following VM guest OS.";
            this.Header.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Header.Padding = new System.Windows.Forms.Padding(8, 5, 4, 3);
            this.Header.Size = new System.Drawing.Size(387, 64);
            this.Header.Title = "Configure VSS Tools";
            // 
            // Buttons
            // 
            this.Buttons.Controls.Add(this.buttonRemove);
            this.Buttons.Location = new System.Drawing.Point(0, 363);
            this.Buttons.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Buttons.Size = new System.Drawing.Size(387, 48);
            this.Buttons.Controls.SetChildIndex(this.buttonRemove, 0);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(26, 10);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonOK.Text = "&Install";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(107, 10);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            // 
            // errorProviderConnectionDialog
            // 
            this.errorProviderConnectionDialog.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderConnectionDialog.ContainerControl = this;
            this.errorProviderConnectionDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProviderConnectionDialog.Icon")));
            // 
            // labelDnsOrIp
            // 
            this.labelDnsOrIp.AutoSize = true;
            this.labelDnsOrIp.Location = new System.Drawing.Point(19, 8);
            this.labelDnsOrIp.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelDnsOrIp.Name = "labelDnsOrIp";
            this.labelDnsOrIp.Size = new System.Drawing.Size(54, 14);
            this.labelDnsOrIp.TabIndex = 0;
            this.labelDnsOrIp.Text = "VM Name";
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(19, 32);
            this.labelUserName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(61, 14);
            this.labelUserName.TabIndex = 0;
            this.labelUserName.Text = "User Name";
            // 
            // labelUserPassword
            // 
            this.labelUserPassword.AutoSize = true;
            this.labelUserPassword.Location = new System.Drawing.Point(19, 56);
            this.labelUserPassword.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelUserPassword.Name = "labelUserPassword";
            this.labelUserPassword.Size = new System.Drawing.Size(81, 14);
            this.labelUserPassword.TabIndex = 3;
            this.labelUserPassword.Text = "User Password";
            // 
            // textBoxVMName
            // 
            this.textBoxVMName.AlwaysInEditMode = true;
            this.textBoxVMName.Enabled = false;
            this.textBoxVMName.Location = new System.Drawing.Point(135, 4);
            this.textBoxVMName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxVMName.Name = "textBoxVMName";
            appearance1.ForeColor = System.Drawing.Color.Silver;
            this.textBoxVMName.NullTextAppearance = appearance1;
            this.textBoxVMName.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.textBoxVMName.Size = new System.Drawing.Size(237, 21);
            this.textBoxVMName.TabIndex = 1;
            this.textBoxVMName.UseAppStyling = false;
            this.textBoxVMName.TextChanged += new System.EventHandler(this.txtHost_TextChanged);
            this.textBoxVMName.MouseHover += new System.EventHandler(this.textBoxDnsOrIp_MouseHover);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.AlwaysInEditMode = true;
            this.textBoxUserName.Location = new System.Drawing.Point(135, 28);
            this.textBoxUserName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxUserName.Name = "textBoxUserName";
            appearance2.ForeColor = System.Drawing.Color.Silver;
            this.textBoxUserName.NullTextAppearance = appearance2;
            this.textBoxUserName.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.textBoxUserName.Size = new System.Drawing.Size(237, 21);
            this.textBoxUserName.TabIndex = 2;
            this.textBoxUserName.UseAppStyling = false;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.txtUser_TextChanged);
            // 
            // textBoxUserPassword
            // 
            this.textBoxUserPassword.AlwaysInEditMode = true;
            this.textBoxUserPassword.Location = new System.Drawing.Point(135, 52);
            this.textBoxUserPassword.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxUserPassword.Name = "textBoxUserPassword";
            appearance3.ForeColor = System.Drawing.Color.Silver;
            this.textBoxUserPassword.NullTextAppearance = appearance3;
            this.textBoxUserPassword.PasswordChar = '*';
            this.textBoxUserPassword.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.textBoxUserPassword.Size = new System.Drawing.Size(237, 21);
            this.textBoxUserPassword.TabIndex = 3;
            this.textBoxUserPassword.UseAppStyling = false;
            this.textBoxUserPassword.TextChanged += new System.EventHandler(this.textBoxUserPassword_TextChanged);
            // 
            // panelWizardView
            // 
            this.panelWizardView.Controls.Add(this.checkboxPerformAppLogTruncation);
            this.panelWizardView.Controls.Add(this.labelDisksForVSS);
            this.panelWizardView.Controls.Add(this.lvDisksForVSS);
            this.panelWizardView.Controls.Add(this.textBoxUserPassword);
            this.panelWizardView.Controls.Add(this.textBoxUserName);
            this.panelWizardView.Controls.Add(this.textBoxVMName);
            this.panelWizardView.Controls.Add(this.labelUserPassword);
            this.panelWizardView.Controls.Add(this.labelUserName);
            this.panelWizardView.Controls.Add(this.labelDnsOrIp);
            this.panelWizardView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWizardView.Location = new System.Drawing.Point(1, 0);
            this.panelWizardView.Name = "panelWizardView";
            this.panelWizardView.Size = new System.Drawing.Size(385, 298);
            this.panelWizardView.TabIndex = 0;
            // 
            // checkboxPerformAppLogTruncation
            // 
            this.checkboxPerformAppLogTruncation.BackColor = System.Drawing.Color.Transparent;
            this.checkboxPerformAppLogTruncation.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkboxPerformAppLogTruncation.Checked = true;
            this.checkboxPerformAppLogTruncation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkboxPerformAppLogTruncation.Location = new System.Drawing.Point(19, 266);
            this.checkboxPerformAppLogTruncation.Name = "checkboxPerformAppLogTruncation";
            this.checkboxPerformAppLogTruncation.Size = new System.Drawing.Size(353, 28);
            this.checkboxPerformAppLogTruncation.TabIndex = 6;
            this.checkboxPerformAppLogTruncation.Text = "Perform application log truncation";
            // 
            // labelDisksForVSS
            // 
            this.labelDisksForVSS.Location = new System.Drawing.Point(19, 97);
            this.labelDisksForVSS.Name = "labelDisksForVSS";
            this.labelDisksForVSS.Size = new System.Drawing.Size(271, 13);
            this.labelDisksForVSS.TabIndex = 5;
            this.labelDisksForVSS.Text = "Disks for VSS snaphot";
            // 
            // lvDisksForVSS
            // 
            this.lvDisksForVSS.Location = new System.Drawing.Point(19, 116);
            this.lvDisksForVSS.Name = "lvDisksForVSS";
            this.lvDisksForVSS.Size = new System.Drawing.Size(353, 143);
            this.lvDisksForVSS.TabIndex = 4;
            this.lvDisksForVSS.Text = "listView1";
            this.lvDisksForVSS.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.lvDisksForVSS.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(110, 12);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 26);
            this.buttonRemove.TabIndex = 7;
            this.buttonRemove.Text = "&Remove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // VSSToolsConfigDialogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormIcon = ((System.Drawing.Icon)(resources.GetObject("$this.FormIcon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "VSSToolsConfigDialogView";
            this.Size = new System.Drawing.Size(387, 411);
            this.Title = "Add Connection";
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.Buttons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderConnectionDialog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxVMName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUserPassword)).EndInit();
            this.panelWizardView.ResumeLayout(false);
            this.panelWizardView.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkboxPerformAppLogTruncation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lvDisksForVSS)).EndInit();
            this.ResumeLayout(false);

        }

        protected Zalvitec.Windows.Forms.Controls.TextBox textBoxUserPassword;
        protected Zalvitec.Windows.Forms.Controls.TextBox textBoxUserName;
        protected Zalvitec.Windows.Forms.Controls.TextBox textBoxVMName;
        protected Zalvitec.Windows.Forms.Controls.Label labelUserPassword;
        protected Zalvitec.Windows.Forms.Controls.Label labelUserName;
        /// <summary>
        /// Shared by both SetError overloads and AreParametersValid, each of which clears it before
        /// setting new icons.
        /// </summary>
        protected Zalvitec.ixleVan.Client.Common.UserControls.ErrorProvider errorProviderConnectionDialog;
        protected System.Windows.Forms.ToolTip toolTipDnsOrIp;
        private System.ComponentModel.IContainer components;

        #endregion

    }
}
