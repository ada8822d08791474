/*
 * Collects a host name or address, credentials, port and agent options for a connection of one of
 * three types, and passes them to a presenter to validate and connect. Each field edit calls
 * AreParametersValid, which asks the presenter to validate and maps failing keys back to controls
 * through the error provider. Connect or Save runs btnConnect_Click, which starts
 * Presenter.ValidateConnection and, for a single connection, shows a modal status box. Progress
 * then arrives through UpdateMessage, errors through SetError and the outcome through Close, and
 * statusBox_Closed either closes the dialog or hands it back for another try. The same view can
 * sit in a form or on a wizard page; on a wizard page it shows its own Save button and publishes
 * global events that hold and release the wizard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.Windows.Forms.Interfaces;
using Zalvitec.Common;
using Zalvitec.ixleVan.Client.Common.UserControls;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    /// <summary>
    /// View for the add or edit connection dialog. Presenter-facing methods that may be called off
    /// the UI thread, such as Pause, Resume, Reset, UpdateMessage, SetError and Close, re-invoke
    /// themselves through Invoke before they touch any control.
    /// </summary>
    [SmartPart]
    public class AddConnectionDialogView : AddConnectionDialogViewDesignerSupport, IAddConnectionView, IBaseView
    {
        /// <summary>
        /// The default ports are strings because they are written straight into the port box's
        /// Text. SetConnectionType applies one of them only when that box is empty.
        /// </summary>
        private const string DEFAULT_SSH_PORT = "22";
        private const string DEFAULT_API_PORT = "443";
        private const string DEFAULT_AGENT_PORT = "51000";
        /// <summary>
        /// The client size used by SetConnectionType. The VirtualCenter layout is 46 pixels shorter
        /// than the host layout (255 against 301) because it hides the root password row and the
        /// add-user checkbox.
        /// </summary>
        private const int FORM_WIDTH = 386;
        private const int FORM_HEIGHT_VIRTUALCENTER = 255;
        private const int FORM_HEIGHT_HOST = 301;

        /// <summary>
        /// Maps a validation result key to the control that shows its error. The constructor fills
        /// it with four keys, and SetError(ValidationResults) looks up every failing key here, so
        /// any key the validator reports must be one of these four.
        /// </summary>
        private readonly Dictionary<string, Control> _parameterToControlMapping = new Dictionary<string, Control>();
        /// <summary>
        /// Status box sizes chosen in btnConnect_Click, the VirtualCenter one or the taller one for
        /// every other connection type.
        /// </summary>
        private readonly Size vcStatusBoxSize = new Size(240,135);
        private readonly Size hostStatusBoxSize = new Size(240,165);

        #region ExposedValues

        /// <summary>
        /// Modal progress window shown while connecting. Its Closed event drives statusBox_Closed,
        /// and Close uses its DialogResult to decide whether to end the wait or close the dialog.
        /// </summary>
        private readonly StatusBox _statusBox = new StatusBox(ixleVanCommonStrings.Connecting, 250, 175);

        #endregion

        private bool _multiEdit;
        private System.ComponentModel.IContainer components;

        #region Events Raised for Composition Wizard

        /// <summary>
        /// Raised by Pause and SaveVcFromWizardEnd by ResetInWizard, and only when the view's root
        /// parent is a WizardPage. This lets the wizard wait while a save is in progress.
        /// </summary>
        [EventPublication("SaveVcFromWizardBegin", PublicationScope.Global)]
        public event EventHandler SaveVcFromWizardBegin;
        [EventPublication("SaveVcFromWizardEnd", PublicationScope.Global)]
        public event EventHandler SaveVcFromWizardEnd;

        /// <summary>
        /// Locks every input and button and shows the wait cursor while the presenter works. Resume
        /// undoes it.
        /// </summary>
        public void Pause()
        {
            if (InvokeRequired)
                Invoke(new EmptyDelegate(Pause));
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                checkboxAddUser.Enabled = false;
                textBoxDnsOrIp.Enabled = false;
                textBoxPortNumber.Enabled = false;
                textBoxUserPassword.Enabled = false;
                textBoxUserName.Enabled = false;
                buttonOK.Enabled = false;
                buttonCancel.Enabled = false;
                btnAdd.Enabled = false;
                textBoxRootPassword.Enabled = false;

                // Check to see if we are the Add Connection Wizard
                if (FindRootParent(this) is WizardPage)
                    // Trigger the Wizard to stop and wait 
                    if (SaveVcFromWizardBegin != null)
                        SaveVcFromWizardBegin(this, null);

                // Get a refreshed screen
                Refresh();
            }
        }

        /// <summary>
        /// Re-enables every input. The call to txtUser_TextChanged then re-applies the root-login
        /// rule, so the password box and the add-user checkbox end up disabled again when the
        /// presenter reports a root login. It also re-runs validation.
        /// </summary>
        public void Resume()
        {
            if (InvokeRequired)
                Invoke(new EmptyDelegate(Resume));
            else
            {
                checkboxAddUser.Enabled = true;
                textBoxDnsOrIp.Enabled = true;
                textBoxPortNumber.Enabled = true;
                textBoxUserPassword.Enabled = true;
                textBoxUserName.Enabled = true;
                buttonOK.Enabled = true;
                buttonCancel.Enabled = true;
                btnAdd.Enabled = true;
                textBoxRootPassword.Enabled = true;

                txtUser_TextChanged(null, null);

                // Get a refreshed screen
                Refresh();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Clears the host, user name and password for a fresh entry, restores the tab order that
        /// starts at the host box, and in a wizard also lets the wizard move on through
        /// ResetInWizard. The port and root password fields are not cleared.
        /// </summary>
        public void Reset()
        {
            if (InvokeRequired)
                Invoke(new EmptyDelegate(Reset));
            else
            {
                // Allows you to update the host
                textBoxDnsOrIp.ReadOnly = false;
                textBoxDnsOrIp.Focus();
                textBoxDnsOrIp.TabIndex = 1;
                textBoxUserName.TabIndex = 2;
                textBoxUserPassword.TabIndex = 3;
                textBoxPortNumber.TabIndex = 4;
                btnAdd.TabIndex = 5;
                textBoxDnsOrIp.Text = string.Empty;
                textBoxUserName.Text = string.Empty;
                textBoxUserPassword.Text = string.Empty;
                errorProviderConnectionDialog.Clear();

                btnAdd.Text = ixleVanCommonStrings.Save;


                // Reset the Wizard if this was loaded in the composition wizard
                if (FindRootParent(this) is WizardPage)
                    ResetInWizard();

                Refresh();
            }
        }

        /// <summary>
        /// Raises SaveVcFromWizardEnd before ShowSelectedNext, so the wizard stops waiting before
        /// it is told to move on.
        /// </summary>
        public void ResetInWizard()
        {
            // Trigger the Wizard to continue on.
            if (SaveVcFromWizardEnd!=null)
                SaveVcFromWizardEnd(this, null);

            if (ShowSelectedNext != null)
                ShowSelectedNext(this, new EventArgs());
        }
        #endregion

        #region IAddConnectionView Implementation


        /// <summary>
        /// Fits the title, size, visible rows and default port to the presenter's connection type.
        /// It should run after the presenter knows the type. Any type not listed shares the host
        /// layout.
        /// </summary>
        public void SetConnectionType()
        {
            if (InvokeRequired)
                Invoke(new EmptyDelegate(SetConnectionType));
            else
            {
                switch (Presenter.ConnectionType)
                {
                    case ConnectionTypes.VirtualCenter:
                        Title = ixleVanCommonStrings.AddConnectionAddVCCredentials;
                        Header.Title = ixleVanCommonStrings.VirtualCenterCredentials;

                        SetClientSize(new Size(FORM_WIDTH, FORM_HEIGHT_VIRTUALCENTER));

                        // VC has no root login ability
                        labelRootPassword.Visible = false;
                        textBoxRootPassword.Visible = false;
                        checkboxAddUser.Visible = false;
                        ShowPhysicalControls(false);

                        // With the root password and add-user rows hidden, the port row moves up
                        // to 24 pixels below the password row. For example, a password text box at
                        // Y 52 puts the port box at Y 76.
                        labelPortNumber.Location = new Point(labelPortNumber.Location.X,(labelUserPassword.Location.Y + 24));
                        textBoxPortNumber.Location = new Point(textBoxPortNumber.Location.X,(textBoxUserPassword.Location.Y + 24));

                        // A port already set, for example by SetPortNumber, is kept, and only an
                        // empty box gets the default.
                        if (String.IsNullOrEmpty(textBoxPortNumber.Text))
                            textBoxPortNumber.Text = DEFAULT_API_PORT;

                        break;

                    case ConnectionTypes.Host:
                    default:
                        Title = ixleVanCommonStrings.AddConnectionAddHostCredentials;
                        Header.Title = ixleVanCommonStrings.HostCredentails;

                        SetClientSize(new Size(FORM_WIDTH, FORM_HEIGHT_HOST));

                        labelRootPassword.Visible = true;
                        textBoxRootPassword.Visible = true;
                        checkboxAddUser.Visible = true;
                        ShowPhysicalControls(false);

                        if (string.IsNullOrEmpty(textBoxPortNumber.Text))
                            textBoxPortNumber.Text = DEFAULT_SSH_PORT;

                        break;

                    case ConnectionTypes.Physical:
                        Title = ixleVanCommonStrings.AddConnectionAddPhysicalCredentials;
                        Header.Title = ixleVanCommonStrings.PhysicalMachineCredentials;

                        SetClientSize(new Size(FORM_WIDTH, FORM_HEIGHT_HOST));

                        labelRootPassword.Visible = false;
                        textBoxRootPassword.Visible = false;
                        checkboxAddUser.Visible = false;
                        ShowPhysicalControls(true);

                        labelPortNumber.Visible = true;
                        textBoxPortNumber.Visible = true;

                        if (string.IsNullOrEmpty(textBoxPortNumber.Text))
                            textBoxPortNumber.Text = DEFAULT_AGENT_PORT;

                        break;
                }
            }
        }

        /// <summary>
        /// The agent checkbox, label and text box are shown or hidden as a group. The agent
        /// location box sits at the same point as the root password box, so the caller must hide
        /// the root password row whenever these are shown.
        /// </summary>
        private void ShowPhysicalControls(bool bShow)
        {
            checkboxInstallAgent.Visible = bShow;
            labelAgentLocation.Visible = bShow;
            textBoxAgentLocation.Visible = bShow;
        }

        /// <summary>
        /// Forwards one status line, keyed by msgId, to the status box.
        /// </summary>
        public void UpdateMessage(Guid msgId, string msg, Image image)
        {
            if (InvokeRequired)
                Invoke(new TripleArgumentDelegate<Guid, string, Image>(UpdateMessage),
                       new object[] {msgId, msg, image});
            else
            {
                _statusBox.UpdateStatusMessage(msgId, image, msg, null);
            }
        }

        /// <summary>
        /// On a root login the user password is not used, so it is cleared and locked together with
        /// the add-user option.
        /// </summary>
        public void DisplayUserNameRoot()
        {
            checkboxAddUser.Enabled = textBoxUserPassword.Enabled = false;
            textBoxUserPassword.Text = string.Empty;
        }

        public void DisplayUserNameNotRoot()
        {
            checkboxAddUser.Enabled = textBoxUserPassword.Enabled = true;
        }

        public void SetUserName(string userName)
        {
            textBoxUserName.Text = userName;
        }

        public void SetUserPassword(string userPassword)
        {
            textBoxUserPassword.Text = userPassword;
        }

        public void SetRootPassword(string rootPassword)
        {
            textBoxRootPassword.Text = rootPassword;
        }

        public void SetPortNumber(int portNumber)
        {
            textBoxPortNumber.Text = portNumber.ToString();
        }

        public void SetAddUser(bool addUser)
        {
            checkboxAddUser.Checked = addUser;
        }

        /// <summary>
        /// A known agent directory means there is nothing to install. The install option is
        /// unchecked, and both it and the location box are locked. SetAgentInstall unlocks them
        /// again.
        /// </summary>
        public void SetAgentDir(string directory)
        {
            textBoxAgentLocation.Text = directory;
            checkboxInstallAgent.Checked = false;
            checkboxInstallAgent.Enabled = false;
            textBoxAgentLocation.Enabled = false;
        }

        public void SetAgentInstall(bool installAgent)
        {
            checkboxInstallAgent.Checked = installAgent;
            checkboxInstallAgent.Enabled = true;
            textBoxAgentLocation.Enabled = true;
        }

        /// <summary>
        /// Only a non-empty host switches the dialog to edit mode and makes the host read-only. An
        /// empty or null host leaves it in add mode, but multi-edit is still turned off.
        /// </summary>
        public void SetEditConnection(string host)
        {
            _multiEdit = false;
            if (!string.IsNullOrEmpty(host))
            {
                Title = ixleVanCommonStrings.EditConnection;
                FormText = ixleVanCommonStrings.EditConnection;
                textBoxDnsOrIp.Text = host;
                textBoxDnsOrIp.ReadOnly = true;
            }
        }

        /// <summary>
        /// The host box shows a placeholder text and becomes read-only. Any host error is cleared
        /// because validation then uses the placeholder address from AreParametersValid.
        /// </summary>
        public void SetMultiEditConnection()
        {
            _multiEdit = true;

            if (Presenter.ConnectionType == ConnectionTypes.VirtualCenter)
            {
                Title = ixleVanCommonStrings.EditMultipleVCConnections;
                Header.Title = ixleVanCommonStrings.MultipleVCConnections;
                Header.Description = ixleVanCommonStrings.PleaseProvideCredentailsForSelectedVC;
            }
            else
            {
                Title = ixleVanCommonStrings.EditMultipleHostConnections;
                Header.Title = ixleVanCommonStrings.MultipleHostConnections;
                Header.Description = ixleVanCommonStrings.PleaseProvideCredentialsForSelectedHosts;
            }

            textBoxDnsOrIp.Text = ixleVanCommonStrings.MultipleConnections;
            textBoxDnsOrIp.ReadOnly = true;
            errorProviderConnectionDialog.SetError(textBoxDnsOrIp, string.Empty);
        }

        /// <summary>
        /// With the host locked, the tab order starts at the user name box, which takes focus, and
        /// the Save button is relabelled Update.
        /// </summary>
        public void SetWizardEditConnection(string host)
        {
            _multiEdit = false;
            if (!string.IsNullOrEmpty(host))
            {
                textBoxDnsOrIp.Text = host;
                textBoxDnsOrIp.ReadOnly = true;
                textBoxDnsOrIp.TabIndex = 0;
                textBoxUserName.Focus();
                textBoxUserName.TabIndex = 1;
                textBoxUserPassword.TabIndex = 2;
                textBoxPortNumber.TabIndex = 3;
                btnAdd.TabIndex = 4;
                btnAdd.Text = ixleVanCommonStrings.Update;
            }
        }

        /// <summary>
        /// Shows the grandparent form modally. When the grandparent is not a Form, nothing happens.
        /// </summary>
        public void ShowViewForAdd()
        {
            if (Parent.Parent is Form)
                ((Form)Parent.Parent).ShowDialog();
        }

        #endregion

        /// <summary>
        /// Builds the controls, fills the key-to-control map used for validation errors, wires
        /// Connect and the status box, and then sets localized texts.
        /// </summary>
        public AddConnectionDialogView()
        {
            InitializeComponent();

            // Assign the Mapping, the key represnets a value in the result table and the value represents the control
            // used to make the corrections of the value
            _parameterToControlMapping.Add("DnsOrIP", textBoxDnsOrIp);
            _parameterToControlMapping.Add("UserName", textBoxUserName);
            _parameterToControlMapping.Add("UserPassword", textBoxUserPassword);
            _parameterToControlMapping.Add("RootPassword", textBoxRootPassword);


            // Handle the Form Events from this view
            buttonOK.Click += btnConnect_Click;
            // Connect closes the dialog only once connected (statusBox_Closed), not on its click
            buttonOK.DialogResult = DialogResult.None;
            // Subscribes once, so every closing of the shared status box, from any connection
            // attempt, goes through statusBox_Closed.
            _statusBox.Closed += new EventHandler(statusBox_Closed);

            // Localization of the UI controls
            Header.Description = ixleVanCommonStrings.AddConnectionDescription;
            Header.Title = ixleVanCommonStrings.AddConnection;
            buttonOK.Text = ixleVanCommonStrings.AmpConnect;
            labelDnsOrIp.Text = ixleVanCommonStrings.AddConnectionDNSName;
            labelUserName.Text = ixleVanCommonStrings.UserName;
            labelUserPassword.Text = ixleVanCommonStrings.UserPassword;
            labelPortNumber.Text = ixleVanCommonStrings.PortNumber;
            labelRootPassword.Text = ixleVanCommonStrings.AddConnectionRootPassword;
            checkboxAddUser.Text = ixleVanCommonStrings.AddUserIfUserDoesNotExist;
            btnAdd.Text = ixleVanCommonStrings.Save;
            Title = ixleVanCommonStrings.AddConnection;

            textBoxAgentLocation.NullText = ixleVanCommonStrings.DefaultAgentLocation;
            checkboxInstallAgent.Text = ixleVanCommonStrings.InstallPhysicalClientOnMachine;
            labelAgentLocation.Text = ixleVanCommonStrings.AgentLocation;

            // Ensure we start with empty text boxes
            textBoxDnsOrIp.Text = string.Empty;
            textBoxUserName.Text = string.Empty;
            textBoxUserPassword.Text = string.Empty;

        }

        /// <summary>
        /// Disposes the designer container and with it every component created with that container
        /// in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Private Local

        /// <summary>
        /// Set the form text
        /// </summary>
        public string FormText
        {
            set { Text = value; }
        }

        /// <summary>
        /// Error from a presenter call
        /// </summary>
        /// <param name="message"> </param>
        public void SetError(string message)
        {
            // An empty or null message is ignored. Otherwise it is shown in the status box first,
            // and then SetConnectionErrors marks the fields it concerns.
            if (InvokeRequired)
                Invoke( new SingleArgumentDelegate<string>(SetError), new object[] { message } );
            else
            {
                if (!String.IsNullOrEmpty(message))
                {
                    _statusBox.ShowErrorMessage(message);
                    SetConnectionErrors(message);
                }
            }
        }

        /// <summary>
        /// Set Error from a EnterpriseLibrary Call
        /// </summary>
        /// <param name="results"></param>
        public void SetError(ValidationResults results)
        {
            // Old marks are cleared first, so a valid result leaves no error icons.
            errorProviderConnectionDialog.Clear();

            if (results.IsValid)
                return;

            foreach (ValidationResult validationResult in results)
            {
                string errorMessage;
                try
                {
                    // The message resource name is "Connection" plus the key. For example, a
                    // failing "UserName" key looks up "ConnectionUserName" in the current culture.
                    errorMessage =
                        ixleVanCommonStrings.ResourceManager.GetString(
                            string.Format("Connection{0}", validationResult.Key), ixleVanCommonStrings.Culture);
                }
                catch (Exception)
                {
                    errorMessage = "Missing error message for " + validationResult.Key;
                }

                errorProviderConnectionDialog.SetError(_parameterToControlMapping[validationResult.Key],
                                                       errorMessage);
            }
        }

        /// <summary>
        /// Display errors from backend calls
        /// </summary>
        /// <param name="errorMessage"></param>
        private void SetConnectionErrors(string errorMessage)
        {
            // Decides which fields to mark by matching fixed English fragments in the backend
            // message text. Any change to that wording on the server side changes which branch
            // runs.
            errorProviderConnectionDialog.Clear();

            bool isBadUsernameOrPassword = errorMessage.Contains("Login failed due to a bad username or password.");

            // For a bad login, the second field marked depends on how the presenter sees the
            // login. A root login marks the root password, and any other login marks the user
            // password.
            if (isBadUsernameOrPassword && Presenter.IsLoggingInAsRoot)
            {
                errorProviderConnectionDialog.SetError(textBoxUserName, errorMessage);
                errorProviderConnectionDialog.SetError(textBoxRootPassword, errorMessage);
            }
            else if (isBadUsernameOrPassword && !Presenter.IsLoggingInAsRoot)
            {
                errorProviderConnectionDialog.SetError(textBoxUserName, errorMessage);
                errorProviderConnectionDialog.SetError(textBoxUserPassword, errorMessage);
            }
            else if (errorMessage.Contains("The firewall on this host does not allow"))
            {
                // A closed-firewall message asks the user. Yes clears the status lines and calls
                // ValidateConnection again with the current fields, the seventh argument set to
                // true, an empty agent location and no agent install.
                DialogResult result = MessageBox.Show(ixleVanCommonStrings.Therequiredfirewallportsare, ixleVanCommonStrings.ClosedFirewallPorts, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    _statusBox.ClearStatusMessages();
                    Presenter.ValidateConnection(textBoxDnsOrIp.Text.Trim(), textBoxUserName.Text.Trim(), textBoxUserPassword.Text.Trim(), (int)textBoxPortNumber.Value, textBoxRootPassword.Text.Trim(), checkboxAddUser.Checked, true, string.Empty, false);
                }
                else
                {
                    if (result == DialogResult.No)
                        errorProviderConnectionDialog.SetError(textBoxDnsOrIp, errorMessage);
                }
            }
            // Every message that is not a bad-credentials error is also marked on the host box,
            // including the firewall case after the question above.
            if (!isBadUsernameOrPassword)
                    errorProviderConnectionDialog.SetError(textBoxDnsOrIp, errorMessage);
        }
        #endregion

        #region Events Published
        /// <summary>
        /// ShowSelectedNext is raised by ResetInWizard. ShowUnselectedNext is raised by
        /// txtHost_TextChanged while the view is in a wizard.
        /// </summary>
        [EventPublication("Global::ixleVan/Client/SelectedNext", PublicationScope.Global)]
        public event EventHandler ShowSelectedNext;

        [EventPublication("Global::ixleVan/Client/UnselectedNext", PublicationScope.Global)]
        public event EventHandler ShowUnselectedNext;
        #endregion

        #region Custom Code Handling
        /// <summary>
        /// Runs each time the view is placed into a container. Nothing happens until there is a
        /// parent form. Focus goes to the first editable field, the user name box when the host is
        /// read-only.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            if (ParentForm == null)
                return;

            if (textBoxDnsOrIp.ReadOnly)
                textBoxUserName.Select();
            else
                textBoxDnsOrIp.Select();

            ParentForm.ShowInTaskbar = false;

            // Check to see if we are an embedded UI
            if (FindRootParent(this) is WizardPage)
            {
                // Inside a wizard, the view shows its own Save button and frame, restores the tab
                // order that starts at the host box, and starts with empty host and credential
                // fields.
                textBoxDnsOrIp.Select();
                btnAdd.Visible = true;
                btnAdd.Text = ixleVanCommonStrings.Save;
                GroupBox.Visible = true;
                GroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RaisedInner;
                panelWizardView.Location.Offset(10, 10);
                textBoxDnsOrIp.TabIndex = 1;
                textBoxUserName.TabIndex = 2;
                textBoxUserPassword.TabIndex = 3;
                textBoxPortNumber.TabIndex = 4;
                btnAdd.TabIndex = 5;
                textBoxDnsOrIp.Text = string.Empty;
                textBoxUserName.Text = string.Empty;
                textBoxUserPassword.Text = string.Empty;
                errorProviderConnectionDialog.Clear();
                ParentForm.Select();
            }
        }

        /// <summary>
        /// Enter acts only when host, user name and password all have text. It clicks Connect when
        /// the grandparent is a Form, or Save when it is a WizardPage, and only if that button is
        /// enabled. In every other case the key goes to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Handle Enter - Connect or Update to the host
            if (keyData == Keys.Return)
            {
                if (!(string.IsNullOrEmpty(textBoxDnsOrIp.Text) ||
                      string.IsNullOrEmpty(textBoxUserName.Text) ||
                      string.IsNullOrEmpty(textBoxUserPassword.Text)))
                {
                    if ((Parent.Parent is Form) && (buttonOK.Enabled))
                    {
                        buttonOK.PerformClick();
                        return true;
                    }
                    if ((Parent.Parent is WizardPage) && (btnAdd.Enabled))
                    {
                        btnAdd.PerformClick();
                        return true;
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Closes the status box shown while connecting (statusBox_Closed then closes the dialog with its result),
        /// else the dialog.
        /// </summary>
        public override void Close(DialogResult result)
        {
            // While the status box is open and has no result, the result is handed to the status
            // box. Its Closed event then calls this method again, and because the status box
            // result is no longer None, that second call reaches base.Close.
            if (InvokeRequired)
                Invoke(new SingleArgumentDelegate<DialogResult>(Close), new object[] { result });
            else if (_statusBox.Visible && _statusBox.DialogResult == DialogResult.None)
                _statusBox.DialogResult = result;
            else
                base.Close(result);
        }

        /// <summary>
        /// Any result other than OK keeps the dialog open. It stops listening for validation events
        /// and re-enables the fields so the user can correct them and try again.
        /// </summary>
        private void statusBox_Closed(object sender, EventArgs e)
        {
            if (InvokeRequired)
                Invoke(new EventHandler(statusBox_Closed), sender, e);
            else
            {
                if (((StatusBox)sender).DialogResult != DialogResult.OK)
                {
                    Presenter.UnsubscribeToValidateEvents();
                    Resume();
                    return;
                }

                Close(((StatusBox)sender).DialogResult);
            }
        }

        /// <summary>
        /// Handles both Connect and the wizard Save button. Nothing is sent when the fields fail
        /// validation.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (InvokeRequired)
                Invoke(new EventHandler(btnConnect_Click), sender, e);
            else
            {
                if (!AreParametersValid())
                    return;

                // The status box size is chosen before each showing, because a single status box
                // is reused for every attempt.
                _statusBox.Size = Presenter.ConnectionType == ConnectionTypes.VirtualCenter
                                      ? vcStatusBoxSize
                                      : hostStatusBoxSize;

                _statusBox.ClearStatusMessages();
                // a showing starts with no result (Mono's ShowDialog keeps the last one, a Close after a refused try)
                _statusBox.DialogResult = DialogResult.None;

                Presenter.ValidateConnection(textBoxDnsOrIp.Text.Trim(), textBoxUserName.Text.Trim(),
                                                  textBoxUserPassword.Text.Trim(), (int)textBoxPortNumber.Value,
                                                  textBoxRootPassword.Text.Trim(), checkboxAddUser.Checked, false,
                                                  textBoxAgentLocation.Text.Trim(), checkboxInstallAgent.Checked);

                // The modal status box is shown only for a single connection. That is no
                // multi-edit at all, or a multi-edit of exactly one VirtualCenter or one host. A
                // multi-edit of two or more returns at once.
                if ((Presenter.MultiVcEditArgs == null && Presenter.MultiHostEditArgs == null)
                    || (Presenter.MultiVcEditArgs != null && Presenter.MultiVcEditArgs.DTOs.Count == 1)
                    || (Presenter.MultiHostEditArgs != null && Presenter.MultiHostEditArgs.DTOs.Count == 1))
                    _statusBox.ShowDialog();
            }
            InvalidateControls();
        }

        /// <summary>
        /// Asks the presenter to refresh the controls, but only for a multi-edit of more than one
        /// host.
        /// </summary>
        private void InvalidateControls()
        {
            if (Presenter.MultiHostEditArgs != null
                && Presenter.MultiHostEditArgs.DTOs.Count > 1)
                Presenter.InvokeInvalidateControls(this, new EventArgs());
        }


        /// <summary>
        /// Re-validates and then enables or disables the password box and the add-user checkbox,
        /// depending on whether the presenter reports a root login.
        /// </summary>
        private void txtUser_TextChanged(object sender, EventArgs e)
        {
            AreParametersValid();
            checkboxAddUser.Enabled = textBoxUserPassword.Enabled = !Presenter.IsLoggingInAsRoot;
        }

        /// <summary>
        /// In a wizard, any host edit makes Save the default button with an outline, so Enter and
        /// the visual cue point at saving first.
        /// </summary>
        private void txtHost_TextChanged(object sender, EventArgs e)
        {
            AreParametersValid();

            //Check to see if we are an embedded UI
            if (FindRootParent(this) is WizardPage)
            {
                btnAdd.NotifyDefault(true);
                btnAdd.ShowOutline = true;
               
                // Raise the event to disable the back and next buttons
                if (ShowUnselectedNext != null)
                    ShowUnselectedNext(this, new EventArgs());
                
                
            }

        }

        private void textBoxUserPassword_TextChanged(object sender, EventArgs e)
        {
            AreParametersValid();
        }

        private void textBoxRootPassword_TextChanged(object sender, EventArgs e)
        {
            AreParametersValid();
        }

        /// <summary>
        /// Shows the full host text as a tooltip, but only while the box is read-only, as in edit
        /// or multi-edit mode.
        /// </summary>
        private void textBoxDnsOrIp_MouseHover(object sender, EventArgs e)
        {
            if (!textBoxDnsOrIp.ReadOnly || textBoxDnsOrIp.Text == null) return;

            toolTipDnsOrIp.SetToolTip(textBoxDnsOrIp, textBoxDnsOrIp.Text);
            toolTipDnsOrIp.Active = true;
        }


        #endregion

        /// <summary>
        /// Validates the current fields through the presenter and marks failures. It returns true
        /// when the first pass succeeds, or when a host with an unmappable character passes after
        /// HostResolver.ConvertToASCII.
        /// </summary>
        private bool AreParametersValid()
        {
            errorProviderConnectionDialog.Clear();
            // The port is read from the masked box's value. The box allows only whole numbers from
            // 0 to 65535.
            int portNumber = 22;
            int.TryParse(textBoxPortNumber.Value.ToString(), out portNumber);
            string host = textBoxDnsOrIp.Text.Trim();
            if (_multiEdit)
                host = "0.0.0.0";
            ValidationResults validationResults = Presenter.ValidateConnectionParameters(host,
                                                                                         textBoxUserName.Text.Trim(),
                                                                                         textBoxUserPassword.Text.Trim(),
                                                                                         textBoxRootPassword.Text.Trim(),
                                                                                         portNumber);

            if (!validationResults.IsValid)
            {
                // A failing host that contains an unmappable character gets a second chance in its
                // ASCII form. The marks are set only if that second pass also fails, or if there
                // was no second pass.
                if (HostResolver.HasUnmappableCharacter(host))
                {
                    validationResults = Presenter.ValidateConnectionParameters(HostResolver.ConvertToASCII(host),
                                                                                             textBoxUserName.Text.Trim(),
                                                                                             textBoxUserPassword.Text.Trim(),
                                                                                             textBoxRootPassword.Text.Trim(),
                                                                                             portNumber);
                } if (!validationResults.IsValid)
                {
                    SetError(validationResults);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Designer layout. The root password box and the agent location box share the point (165,
        /// 104), and the two checkboxes overlap near Y 75, so ShowPhysicalControls and
        /// SetConnectionType must keep only one of each pair visible. The Save button starts hidden
        /// and shares btnConnect_Click with Connect.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddConnectionDialogView));
            this.errorProviderConnectionDialog = new Zalvitec.ixleVan.Client.Common.UserControls.ErrorProvider(this.components);
            this.toolTipDnsOrIp = new System.Windows.Forms.ToolTip(this.components);
            this.labelDnsOrIp = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.labelUserName = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.labelUserPassword = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.textBoxDnsOrIp = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.textBoxUserName = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.textBoxUserPassword = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.labelPortNumber = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.textBoxPortNumber = new Zalvitec.Windows.Forms.Controls.MaskedEditInteger(this.components);
            this.labelRootPassword = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.textBoxRootPassword = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.checkboxAddUser = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.btnAdd = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.panelWizardView = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.textBoxAgentLocation = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.labelAgentLocation = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.checkboxInstallAgent = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderConnectionDialog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDnsOrIp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUserPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRootPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkboxAddUser)).BeginInit();
            this.panelWizardView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAgentLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkboxInstallAgent)).BeginInit();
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
            this.Header.Description = "Please provide credentials for the following connection.";
            this.Header.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Header.Padding = new System.Windows.Forms.Padding(8, 5, 4, 3);
            this.Header.Size = new System.Drawing.Size(387, 64);
            this.Header.Title = "Add Connection";
            // 
            // Buttons
            // 
            this.Buttons.Location = new System.Drawing.Point(0, 363);
            this.Buttons.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Buttons.Size = new System.Drawing.Size(387, 48);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(26, 10);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonOK.Text = "&Connect";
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
            this.labelDnsOrIp.Size = new System.Drawing.Size(118, 14);
            this.labelDnsOrIp.TabIndex = 0;
            this.labelDnsOrIp.Text = "DNS Name or IP";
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
            // textBoxDnsOrIp
            // 
            this.textBoxDnsOrIp.AlwaysInEditMode = true;
            this.textBoxDnsOrIp.Location = new System.Drawing.Point(165, 4);
            this.textBoxDnsOrIp.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxDnsOrIp.Name = "textBoxDnsOrIp";
            appearance1.ForeColor = System.Drawing.Color.Silver;
            this.textBoxDnsOrIp.NullTextAppearance = appearance1;
            this.textBoxDnsOrIp.ShowInkButton = Infragistics.Win.ShowInkButton.OnNullWhenFocused;
            this.textBoxDnsOrIp.Size = new System.Drawing.Size(155, 21);
            this.textBoxDnsOrIp.TabIndex = 1;
            this.textBoxDnsOrIp.UseAppStyling = false;
            this.textBoxDnsOrIp.TextChanged += new System.EventHandler(this.txtHost_TextChanged);
            this.textBoxDnsOrIp.MouseHover += new System.EventHandler(this.textBoxDnsOrIp_MouseHover);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.AlwaysInEditMode = true;
            this.textBoxUserName.Location = new System.Drawing.Point(165, 28);
            this.textBoxUserName.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxUserName.Name = "textBoxUserName";
            appearance2.ForeColor = System.Drawing.Color.Silver;
            this.textBoxUserName.NullTextAppearance = appearance2;
            this.textBoxUserName.ShowInkButton = Infragistics.Win.ShowInkButton.OnNullWhenFocused;
            this.textBoxUserName.Size = new System.Drawing.Size(155, 21);
            this.textBoxUserName.TabIndex = 2;
            this.textBoxUserName.UseAppStyling = false;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.txtUser_TextChanged);
            // 
            // textBoxUserPassword
            // 
            this.textBoxUserPassword.AlwaysInEditMode = true;
            this.textBoxUserPassword.Location = new System.Drawing.Point(165, 52);
            this.textBoxUserPassword.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxUserPassword.Name = "textBoxUserPassword";
            appearance3.ForeColor = System.Drawing.Color.Silver;
            this.textBoxUserPassword.NullTextAppearance = appearance3;
            this.textBoxUserPassword.PasswordChar = '*';
            this.textBoxUserPassword.ShowInkButton = Infragistics.Win.ShowInkButton.OnNullWhenFocused;
            this.textBoxUserPassword.Size = new System.Drawing.Size(155, 21);
            this.textBoxUserPassword.TabIndex = 3;
            this.textBoxUserPassword.UseAppStyling = false;
            this.textBoxUserPassword.TextChanged += new System.EventHandler(this.textBoxUserPassword_TextChanged);
            // 
            // labelPortNumber
            // 
            this.labelPortNumber.AutoSize = true;
            this.labelPortNumber.Location = new System.Drawing.Point(19, 132);
            this.labelPortNumber.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelPortNumber.Name = "labelPortNumber";
            this.labelPortNumber.Size = new System.Drawing.Size(68, 14);
            this.labelPortNumber.TabIndex = 0;
            this.labelPortNumber.Text = "Port Number";
            // 
            // textBoxPortNumber
            // 
            this.textBoxPortNumber.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.textBoxPortNumber.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.Integer;
            this.textBoxPortNumber.Location = new System.Drawing.Point(165, 128);
            this.textBoxPortNumber.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxPortNumber.MaxValue = 65535;
            this.textBoxPortNumber.MinValue = 0;
            this.textBoxPortNumber.Name = "textBoxPortNumber";
            this.textBoxPortNumber.Nullable = false;
            this.textBoxPortNumber.PromptChar = ' ';
            this.textBoxPortNumber.ShowInkButton = Infragistics.Win.ShowInkButton.OnNullWhenFocused;
            this.textBoxPortNumber.Size = new System.Drawing.Size(66, 20);
            this.textBoxPortNumber.TabIndex = 7;
            this.textBoxPortNumber.UseAppStyling = false;
            // 
            // labelRootPassword
            // 
            this.labelRootPassword.AutoSize = true;
            this.labelRootPassword.Location = new System.Drawing.Point(19, 108);
            this.labelRootPassword.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelRootPassword.Name = "labelRootPassword";
            this.labelRootPassword.Size = new System.Drawing.Size(81, 14);
            this.labelRootPassword.TabIndex = 0;
            this.labelRootPassword.Text = "Root Password";
            // 
            // textBoxRootPassword
            // 
            this.textBoxRootPassword.AlwaysInEditMode = true;
            this.textBoxRootPassword.Location = new System.Drawing.Point(165, 104);
            this.textBoxRootPassword.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxRootPassword.Name = "textBoxRootPassword";
            appearance4.ForeColor = System.Drawing.Color.Silver;
            this.textBoxRootPassword.NullTextAppearance = appearance4;
            this.textBoxRootPassword.PasswordChar = '*';
            this.textBoxRootPassword.ShowInkButton = Infragistics.Win.ShowInkButton.OnNullWhenFocused;
            this.textBoxRootPassword.Size = new System.Drawing.Size(155, 21);
            this.textBoxRootPassword.TabIndex = 4;
            this.textBoxRootPassword.UseAppStyling = false;
            this.textBoxRootPassword.TextChanged += new System.EventHandler(this.textBoxRootPassword_TextChanged);
            // 
            // checkboxAddUser
            // 
            this.checkboxAddUser.BackColor = System.Drawing.Color.Transparent;
            this.checkboxAddUser.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkboxAddUser.Checked = true;
            this.checkboxAddUser.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkboxAddUser.Location = new System.Drawing.Point(165, 76);
            this.checkboxAddUser.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkboxAddUser.Name = "checkboxAddUser";
            this.checkboxAddUser.Size = new System.Drawing.Size(239, 25);
            this.checkboxAddUser.TabIndex = 4;
            this.checkboxAddUser.Text = "Add user if user does not exist?";
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(299, 272);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = "&Save";
            this.btnAdd.Visible = false;
            this.btnAdd.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // panelWizardView
            // 
            this.panelWizardView.Controls.Add(this.textBoxAgentLocation);
            this.panelWizardView.Controls.Add(this.labelAgentLocation);
            this.panelWizardView.Controls.Add(this.checkboxInstallAgent);
            this.panelWizardView.Controls.Add(this.checkboxAddUser);
            this.panelWizardView.Controls.Add(this.textBoxRootPassword);
            this.panelWizardView.Controls.Add(this.labelRootPassword);
            this.panelWizardView.Controls.Add(this.textBoxPortNumber);
            this.panelWizardView.Controls.Add(this.labelPortNumber);
            this.panelWizardView.Controls.Add(this.textBoxUserPassword);
            this.panelWizardView.Controls.Add(this.textBoxUserName);
            this.panelWizardView.Controls.Add(this.textBoxDnsOrIp);
            this.panelWizardView.Controls.Add(this.labelUserPassword);
            this.panelWizardView.Controls.Add(this.labelUserName);
            this.panelWizardView.Controls.Add(this.labelDnsOrIp);
            this.panelWizardView.Controls.Add(this.btnAdd);
            this.panelWizardView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWizardView.Location = new System.Drawing.Point(1, 0);
            this.panelWizardView.Name = "panelWizardView";
            this.panelWizardView.Size = new System.Drawing.Size(385, 298);
            this.panelWizardView.TabIndex = 0;
            // 
            // textBoxAgentLocation
            // 
            this.textBoxAgentLocation.Location = new System.Drawing.Point(165, 104);
            this.textBoxAgentLocation.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.textBoxAgentLocation.Name = "textBoxAgentLocation";
            this.textBoxAgentLocation.NullText = "Default Location";
            appearance5.ForeColor = System.Drawing.Color.Silver;
            this.textBoxAgentLocation.NullTextAppearance = appearance5;
            this.textBoxAgentLocation.ShowInkButton = Infragistics.Win.ShowInkButton.OnNullWhenFocused;
            this.textBoxAgentLocation.Size = new System.Drawing.Size(155, 21);
            this.textBoxAgentLocation.TabIndex = 6;
            this.textBoxAgentLocation.UseAppStyling = false;
            this.textBoxAgentLocation.Visible = false;
            // 
            // labelAgentLocation
            // 
            this.labelAgentLocation.AutoSize = true;
            this.labelAgentLocation.Location = new System.Drawing.Point(20, 108);
            this.labelAgentLocation.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.labelAgentLocation.Name = "labelAgentLocation";
            this.labelAgentLocation.Size = new System.Drawing.Size(80, 14);
            this.labelAgentLocation.TabIndex = 20;
            this.labelAgentLocation.Text = "Agent Location";
            this.labelAgentLocation.Visible = false;
            // 
            // checkboxInstallAgent
            // 
            this.checkboxInstallAgent.BackColor = System.Drawing.Color.Transparent;
            this.checkboxInstallAgent.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkboxInstallAgent.Checked = true;
            this.checkboxInstallAgent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkboxInstallAgent.Location = new System.Drawing.Point(165, 75);
            this.checkboxInstallAgent.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkboxInstallAgent.Name = "checkboxInstallAgent";
            this.checkboxInstallAgent.Size = new System.Drawing.Size(220, 29);
            this.checkboxInstallAgent.TabIndex = 5;
            this.checkboxInstallAgent.Text = "Install Physical Client on machine?";
            this.checkboxInstallAgent.Visible = false;
            // 
            // AddConnectionDialogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormIcon = ((System.Drawing.Icon)(resources.GetObject("$this.FormIcon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "AddConnectionDialogView";
            this.Size = new System.Drawing.Size(387, 411);
            this.Title = "Add Connection";
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderConnectionDialog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDnsOrIp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUserPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRootPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkboxAddUser)).EndInit();
            this.panelWizardView.ResumeLayout(false);
            this.panelWizardView.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxAgentLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkboxInstallAgent)).EndInit();
            this.ResumeLayout(false);

        }

        #region Member Variables
        /// <summary>
        /// The port box's Value is cast to int when connecting, so it must always hold a number.
        /// Its Nullable setting is false in InitializeComponent.
        /// </summary>
        protected Zalvitec.Windows.Forms.Controls.MaskedEditInteger textBoxPortNumber;
        protected Zalvitec.Windows.Forms.Controls.Label labelPortNumber;
        protected Zalvitec.Windows.Forms.Controls.TextBox textBoxUserPassword;
        protected Zalvitec.Windows.Forms.Controls.TextBox textBoxUserName;
        protected Zalvitec.Windows.Forms.Controls.TextBox textBoxDnsOrIp;
        protected Zalvitec.Windows.Forms.Controls.Label labelUserPassword;
        protected Zalvitec.Windows.Forms.Controls.Label labelUserName;
        protected Zalvitec.ixleVan.Client.Common.UserControls.ErrorProvider errorProviderConnectionDialog;
        protected Zalvitec.Windows.Forms.Controls.TextBox textBoxRootPassword;
        protected Zalvitec.Windows.Forms.Controls.Label labelRootPassword;
        protected Zalvitec.Windows.Forms.Controls.Checkbox checkboxAddUser;
        protected ToolTip toolTipDnsOrIp;
        /// <summary>
        /// Shown only when the view is hosted in a wizard, where it replaces the dialog's Connect
        /// button.
        /// </summary>
        private Zalvitec.Windows.Forms.Controls.Button btnAdd;

        private Zalvitec.Windows.Forms.Controls.Panel panelWizardView;
        #endregion
        public Zalvitec.Windows.Forms.Controls.Label labelDnsOrIp;
        protected Zalvitec.Windows.Forms.Controls.TextBox textBoxAgentLocation;
        protected Zalvitec.Windows.Forms.Controls.Label labelAgentLocation;
        protected Zalvitec.Windows.Forms.Controls.Checkbox checkboxInstallAgent;
    }

}
