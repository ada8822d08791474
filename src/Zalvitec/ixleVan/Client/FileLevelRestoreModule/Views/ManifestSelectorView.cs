/*
 * Collects the credentials, manifest path and encryption password for restoring files from a
 * backup manifest, and passes them to a ManifestSelectPresenter. The presenter arrives through the
 * Presenter setter and is linked back to this view. OnLoad asks it to initialise the view, and
 * each edit of the username, password or path asks it to revalidate. Browse opens a share browser
 * with the entered credentials and writes the chosen path back. Closing with OK is cancelled
 * unless the presenter accepts the raw field texts; any other result makes the presenter clean up
 * its IPC connections.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Common;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Presenters;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Properties;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;
using Infragistics.Win.UltraWinEditors;
using Zalvitec.Windows.Forms;
using Zalvitec.Windows.Forms.Controls;
using Button = Zalvitec.Windows.Forms.Controls.Button;
using Label = Zalvitec.Windows.Forms.Controls.Label;
using TextBox = Zalvitec.Windows.Forms.Controls.TextBox;

#endregion

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Views
{
    using Resources = Zalvitec.ixleVan.Client.FileLevelRestoreModule.Properties.Resources;
    /// <summary>
    /// File restore selection dialog
    /// </summary>
    [SmartPart]
    public class ManifestSelectorView : DialogBox, IManifestSelectView
    {
        /// <summary>
        /// Null until the Presenter setter runs; OnLoad, OnClosing, the Browse handler and the
        /// TextChanged handlers all call into it.
        /// </summary>
        private ManifestSelectPresenter _presenter;
        private IContainer components;
        private Button buttonSelectManifest;
        private ErrorProvider errorProviderManifestSelectorView;
        private Label lblPassword;
        private Label lblUsername;
        private Label lblEncryptionKey;
        private Label lblManifestPath;
        public TextBox txtEncryptionKey;
        public TextBox txtUsername;
        public TextBox txtUri;
        public TextBox txtPassword;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManifestSelectorView"/> class.
        /// </summary>
        public ManifestSelectorView()
        {
            // Builds the controls first, so the localized strings below can replace the English
            // texts that the designer code assigned.
            InitializeComponent();

            AccessibleName = ixleVanCommonStrings.FileLevelRestoreFromManifest;
            AccessibleDescription = ixleVanCommonStrings.FileLevelRestoreFromManifestDescription;
            Icon = Icon.FromHandle(Resources.FileLevelRestoreFromManifest16x16.GetHicon());

            // Error icons stay steady instead of blinking, and the dialog starts with no error
            // shown.
            errorProviderManifestSelectorView.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProviderManifestSelectorView.Clear();
            buttonSelectManifest.Text = ixleVanCommonStrings.BroAmpwse;

            txtUri.NullText = ixleVanCommonStrings.PathToAccessManifestFile;

            txtPassword.NullText = ixleVanCommonStrings.PasswordToAccessManifestFile;

            txtUsername.NullText = ixleVanCommonStrings.UserNameToAccessManifestFile;

            lblUsername.Text = ixleVanCommonStrings.AmpUserName;

            lblPassword.Text = ixleVanCommonStrings.AmpPassword;

            lblManifestPath.Text = ixleVanCommonStrings.AmpManifestPath;

            lblEncryptionKey.Text = ixleVanCommonStrings.EAmpncryptionPassword;

            txtEncryptionKey.NullText = ixleVanCommonStrings.PasswordToDecryptTheManifest;

            Header.Title = ixleVanCommonStrings.FileLevelRestoreFromManifest;
            Text = ixleVanCommonStrings.FileLevelRestoreFromManifest;
            Header.Description = ixleVanCommonStrings.Pleaseselectthemanifestfile;
        }

        /// <summary>
        /// [CreateNew] makes the ObjectBuilder container create a new presenter and inject it
        /// through this setter.
        /// </summary>
        [CreateNew]
        public ManifestSelectPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Gives the presenter a reference to this view, through which it can reach the
                // IManifestSelectView members.
                _presenter.View = this;
            }
        }

        #region IManifestSelectView Members

        public Uri Uri
        {
            get
            {
                // Parses the raw path text as an absolute URI. For example,
                // \\server\share\a.manifest.metadata becomes a file URI, while text that is not a
                // valid absolute URI makes the Uri constructor throw.
                string s = UriPath;
                return s == null ? null : new Uri(s);
            }
        }

        /// <summary>
        /// Returns the access information for the manifest location entered in the view.
        /// </summary>
        public FileAccessInfo AccessInfo
        {
            get
            {
                // Uses the untrimmed path text, while the Browse handler trims it.
                string location = txtUri.Text;
                FileAccessInfo result;

                try
                {
                    // The initializer reads the Domain, Username, Password and Key getters, so the
                    // credentials are split and trimmed here. Any exception from them or from the
                    // constructor is logged together with the location. It is then rethrown as an
                    // ApplicationException that carries only the localized message.
                    result = new FileAccessInfo(location)
                    {
                        Domain = Domain,
                        Username = Username,
                        Password = Password,
                        Key = Key,
                    };
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(ixleVanCommonStrings.UnableToCreatePathInformationForManifest + " " + location);
                    Logger.Get().WriteError(ex);
                    throw new ApplicationException(ixleVanCommonStrings.UnableToCreatePathInformationForManifest);
                }

                return result;
            }
        }

        public string Domain
        {
            get
            {
                string domain = txtUsername.Text;
                string testname = domain;
                // When the text has no backslash, the domain is empty, so "alice" gives "".
                if (testname != null && testname.Contains(@"\"))
                {
                    // Splits on the backslash character. Exactly two parts yield the first one, so
                    // "CORP\alice" gives "CORP". With more parts the whole text is kept, so
                    // "a\b\c" gives "a\b\c".
                    string[] testSplit = testname.Split(new[] { @"\"[0] });
                    domain = testSplit.Length == 2
                                 ? testSplit[0]
                                 : domain;
                }
                else
                {
                    domain = string.Empty;
                }

                return domain.Trim();
            }
        }

        public string Username
        {
            get
            {
                string username = txtUsername.Text;
                string testname = username;
                if (testname != null && testname.Contains(@"\"))
                {
                    // Mirrors Domain. "CORP\alice" gives "alice", and "a\b\c" keeps the whole
                    // text, which makes Domain and Username both "a\b\c".
                    string[] testSplit = testname.Split(new[] { @"\"[0] });
                    username = testSplit.Length == 2
                                   ? testSplit[1]
                                   : username;
                }
                else
                {
                    // Text without a backslash is the user name itself, with null mapped to empty.
                    username = username ?? string.Empty;
                }

                return username.Trim();
            }

            set { txtUsername.Text = value == null ? string.Empty : value.Trim(); }
        }

        public string Password
        {
            get
            {
                // Leading and trailing spaces are dropped before the password reaches AccessInfo
                // or the share browser. OnClosing, however, validates the raw text.
                string password = txtPassword.Text ?? string.Empty;
                return password.Trim();
            }
            set { txtPassword.Text = value == null ? string.Empty : value.Trim(); }
        }

        /// <summary>
        /// Returns the encryption key specified in the view, if any.
        /// </summary>
        public string Key
        {
            get { return txtEncryptionKey.Text.Trim(); }
            set { txtEncryptionKey.Text = value == null ? string.Empty : value.Trim(); }
        }

        public string UriPath
        {
            get
            {
                // Only null is mapped to empty; the getter does not trim, but the setter does.
                string uripath = txtUri.Text ?? string.Empty;
                return uripath;
            }

            set { txtUri.Text = value == null ? string.Empty : value.Trim(); }
        }

        public void SetLocation(string location)
        {
            // May be called from any thread. It re-invokes itself on the UI thread and returns, so
            // the assignment runs only on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new SingleArgumentDelegate<string>(SetLocation), new object[] { location });
                return;
            }
            UriPath = location;
        }

        /// <summary>
        /// Explicit interface implementation, so callers holding an IManifestSelectView get the
        /// modal result of the base dialog.
        /// </summary>
        DialogResult IManifestSelectView.ShowDialog()
        {
            return base.ShowDialog();
        }

        #endregion

        public void SetInputError(ManifestSelectorInputType control, string message)
        {
            // Maps each input to the control that carries the error icon. Location errors attach
            // to the Browse button rather than the path box. Values not listed are ignored.
            switch (control)
            {
                case ManifestSelectorInputType.Username:
                    SetError(txtUsername, message);
                    break;
                case ManifestSelectorInputType.Password:
                    SetError(txtPassword, message);
                    break;
                case ManifestSelectorInputType.ManifestLocation:
                    SetError(buttonSelectManifest, message);
                    break;
                case ManifestSelectorInputType.EncryptionKey:
                    SetError(txtEncryptionKey, message);
                    break;
            }
        }

        internal void ResetView()
        {
            // Marshals to the UI thread, then empties all four fields through their setters.
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(ResetView));
                return;
            }
            Username = string.Empty;
            Password = string.Empty;
            UriPath = string.Empty;
            Key = string.Empty;
        }

        /// <summary>
        /// Passing an empty message to the ErrorProvider removes that control's icon.
        /// </summary>
        private void SetError(Control theControl, string message)
        {
            errorProviderManifestSelectorView.SetError(theControl, message);
        }

        /// <summary>
        /// Clears all error indicators.
        /// </summary>
        public void ClearAllErrors()
        {
            errorProviderManifestSelectorView.Clear();
        }

        #region Event Handlers

        /// <summary>
        /// Initialises the presenter before base.OnLoad raises Load, so Load subscribers see a
        /// prepared view.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // tell presenter we'ready for action
            _presenter.InitializeView();
            
            // call the base implementation.
            base.OnLoad(e);
        }

        /// <summary>
        /// Handles the Click event of the buttonSelectManifest control.
        /// Displays the windows share browse dialog.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ButtonSelectManifestClickHandler(object sender, EventArgs e)
        {
            string username = Username;
            string domain = Domain;
            string uri = txtUri.Text.Trim();
            string password = Password;
            // Appends "$", so only names ending in .manifest.metadata are listed, in any letter
            // case.
            Regex filter = new Regex(string.Format(CultureInfo.CurrentCulture, "{0}$", @".*[.]manifest.metadata"), RegexOptions.IgnoreCase);

            // fix username for UNC path + domain
            if (domain != string.Empty)
            {
                username = domain + @"\" + username;
            }

            using (BrowseWindowsShareFilesDialog dialog = new BrowseWindowsShareFilesDialog(
                username
                , password
                , uri
                , filter
                , ".metadata"
                , false))
            {
                dialog.ShowDialog();

                if (dialog.DialogResult == DialogResult.OK)
                {
                    // Only the first selected file is used. An empty entry shows the
                    // credential-or-path error instead of filling the field.
                    if (dialog.SelectedFiles.Count > 0)
                    {
                        string location = dialog.SelectedFiles[0];
                        if (string.IsNullOrEmpty(location))
                        {
                            MessageBox.Show(ixleVanCommonStrings.PleaseCheckYourCredentials,
                                ixleVanCommonStrings.CredentialOrPathError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            UriPath = location.Trim();
                            _presenter.AsyncSavepointRetrieval(dialog.SelectedFiles[0], username, password);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Closing"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.ComponentModel.CancelEventArgs"></see> that contains the event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // On OK, a false result from ValidateForm cancels the close and keeps the dialog open.
            // It receives the raw, untrimmed texts of all four fields.
            if (DialogResult == DialogResult.OK)
            {
                e.Cancel =
                    !_presenter.ValidateForm(txtUsername.Text, txtPassword.Text, txtUri.Text, txtEncryptionKey.Text);
            }
            else
            {
                // Any result other than OK releases the presenter's IPC connections.
                _presenter.CleanupIpcConnections();
            }
        }

        /// <summary>
        /// Handles the Click event of the ButtonCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ButtonCancelClickHandler(object sender, EventArgs e)
        {
            // DialogResult must be set before Close, because OnClosing reads it to choose between
            // validation and cleanup.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handles the Click event of the buttonOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ButtonOkClickHandler(object sender, EventArgs e)
        {
            // Setting OK first routes the close through the presenter's form validation.
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion

        public void ShowInvalidCredentials()
        {
            if (InvokeRequired)
            {
                // Can be called from a background thread; the work is marshalled to the UI thread
                // first.
                Invoke(new EmptyDelegate(ShowInvalidCredentials));
                return;
            }

            // Flags both the username and password boxes with the same message, because either
            // could be wrong.
            SetInputError(ManifestSelectorInputType.Username, ixleVanCommonStrings.CheckCredentials);
            SetInputError(ManifestSelectorInputType.Password, ixleVanCommonStrings.CheckCredentials);
        }

        private void textboxUsername_TextChanged(object sender, EventArgs e)
        {
            // The username, password and path boxes revalidate on every change, but the encryption
            // key box has no TextChanged handler.
            _presenter.ValidateInformation();
        }

        private void textboxPassword_TextChanged(object sender, EventArgs e)
        {
            _presenter.ValidateInformation();
        }

        private void textboxUri_TextChanged(object sender, EventArgs e)
        {
            _presenter.ValidateInformation();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The controls were created with this container, so disposing it releases them.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout code. GroupBox, Header, Buttons, panel1, buttonOK and buttonCancel
        /// belong to the DialogBox base. The English texts set here are replaced in the
        /// constructor. BeginInit and SuspendLayout are matched by EndInit and ResumeLayout at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManifestSelectorView));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.buttonSelectManifest = new Button(this.components);
            this.txtUri = new TextBox(this.components);
            this.txtPassword = new TextBox(this.components);
            this.txtUsername = new TextBox(this.components);
            this.errorProviderManifestSelectorView = new ErrorProvider(this.components);
            this.lblUsername = new Label(this.components);
            this.lblPassword = new Label(this.components);
            this.lblManifestPath = new Label(this.components);
            this.lblEncryptionKey = new Label(this.components);
            this.txtEncryptionKey = new TextBox(this.components);
            ((ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.Buttons.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.txtUri)).BeginInit();
            ((ISupportInitialize)(this.txtPassword)).BeginInit();
            ((ISupportInitialize)(this.txtUsername)).BeginInit();
            ((ISupportInitialize)(this.errorProviderManifestSelectorView)).BeginInit();
            ((ISupportInitialize)(this.txtEncryptionKey)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.lblEncryptionKey);
            this.GroupBox.Controls.Add(this.txtEncryptionKey);
            this.GroupBox.Controls.Add(this.lblManifestPath);
            this.GroupBox.Controls.Add(this.lblPassword);
            this.GroupBox.Controls.Add(this.lblUsername);
            this.GroupBox.Controls.Add(this.txtPassword);
            this.GroupBox.Controls.Add(this.buttonSelectManifest);
            this.GroupBox.Controls.Add(this.txtUsername);
            this.GroupBox.Controls.Add(this.txtUri);
            this.GroupBox.Size = new Size(561, 160);
            this.GroupBox.TabIndex = 1;
            // 
            // Header
            // 
            this.Header.Description = "Please select the manifest file of the backup where you wish to restore files from.";
            this.Header.Image = Resources.FileLevelRestoreFromManifest32x32;
            this.Header.Size = new Size(561, 48);
            this.Header.TabIndex = 0;
            this.Header.Title = "File Level Restore from Manifest";
            // 
            // Buttons
            // 
            this.Buttons.Location = new Point(0, 208);
            this.Buttons.Size = new Size(561, 48);
            this.Buttons.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Height = 25;
            this.buttonOK.Click += new EventHandler(this.ButtonOkClickHandler);
            // 
            // buttonCancel
            // 
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Height = 25;
            this.buttonCancel.Click += new EventHandler(this.ButtonCancelClickHandler);
            // 
            // panel1
            // 
            this.panel1.Location = new Point(293, 2);
            this.panel1.TabIndex = 0;
            // 
            // buttonSelectManifest
            // 
            this.buttonSelectManifest.Location = new Point(475, 62);
            this.buttonSelectManifest.Name = "buttonSelectManifest";
            this.buttonSelectManifest.Size = new Size(70, 25);
            this.buttonSelectManifest.TabIndex = 6;
            this.buttonSelectManifest.Text = "Bro&wse";
            this.buttonSelectManifest.Click += new EventHandler(this.ButtonSelectManifestClickHandler);
            // 
            // txtUri
            // 
            this.txtUri.Location = new Point(98, 62);
            this.txtUri.Multiline = true;
            this.txtUri.Name = "txtUri";
            this.txtUri.NullText = "\\\\Server\\Directory\\filename path and manifest file name";
            appearance1.ForeColor = Color.Silver;
            this.txtUri.NullTextAppearance = appearance1;
            this.txtUri.ShowInkButton = (ShowInkButton)3;
            this.txtUri.Size = new Size(371, 56);
            this.txtUri.TabIndex = 5;
            this.txtUri.TextChanged += new EventHandler(this.textboxUri_TextChanged);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(98, 34);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.NullText = "Password to access manifest file";
            appearance2.ForeColor = Color.Silver;
            this.txtPassword.NullTextAppearance = appearance2;
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.ShowInkButton = (ShowInkButton)3;
            this.txtPassword.Size = new Size(371, 22);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.TextChanged += new EventHandler(this.textboxPassword_TextChanged);
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new Point(98, 6);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.NullText = "Domain\\Username to access manifest file";
            appearance3.ForeColor = Color.Silver;
            this.txtUsername.NullTextAppearance = appearance3;
            this.txtUsername.ShowInkButton = (ShowInkButton)3;
            this.txtUsername.Size = new Size(371, 22);
            this.txtUsername.TabIndex = 1;
            this.txtUsername.TextChanged += new EventHandler(this.textboxUsername_TextChanged);
            // 
            // errorProviderManifestSelectorView
            // 
            this.errorProviderManifestSelectorView.ContainerControl = this;
            this.errorProviderManifestSelectorView.Icon = ((Icon)(resources.GetObject("errorProviderManifestSelectorView.Icon")));
            // 
            // lblUsername
            // 
            this.lblUsername.Location = new Point(13, 10);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new Size(79, 22);
            this.lblUsername.TabIndex = 0;
            this.lblUsername.Text = "&Username";
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new Point(13, 38);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(79, 22);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "&Password";
            // 
            // lblManifestPath
            // 
            this.lblManifestPath.Location = new Point(13, 66);
            this.lblManifestPath.Name = "lblManifestPath";
            this.lblManifestPath.Size = new Size(79, 32);
            this.lblManifestPath.TabIndex = 4;
            this.lblManifestPath.Text = "&Manifest Path";
            // 
            // lblEncryptionKey
            // 
            this.lblEncryptionKey.Location = new Point(13, 122);
            this.lblEncryptionKey.Name = "lblEncryptionKey";
            this.lblEncryptionKey.Size = new Size(79, 32);
            this.lblEncryptionKey.TabIndex = 7;
            this.lblEncryptionKey.Text = "E&ncryption Password";
            // 
            // txtEncryptionKey
            // 
            this.txtEncryptionKey.Location = new Point(98, 124);
            this.txtEncryptionKey.Name = "txtEncryptionKey";
            this.txtEncryptionKey.NullText = "Password to decrypt the manifest";
            appearance4.ForeColor = Color.Silver;
            this.txtEncryptionKey.NullTextAppearance = appearance4;
            this.txtEncryptionKey.PasswordChar = '*';
            this.txtEncryptionKey.ShowInkButton = (ShowInkButton)3;
            this.txtEncryptionKey.Size = new Size(371, 22);
            this.txtEncryptionKey.TabIndex = 8;
            // 
            // ManifestSelectorView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 16F);
            this.ClientSize = new Size(561, 272);
            this.Name = "ManifestSelectorView";
            this.Text = "File Level Restore from Manifest";
            ((ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.GroupBox.PerformLayout();
            this.Buttons.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.txtUri)).EndInit();
            ((ISupportInitialize)(this.txtPassword)).EndInit();
            ((ISupportInitialize)(this.txtUsername)).EndInit();
            ((ISupportInitialize)(this.errorProviderManifestSelectorView)).EndInit();
            ((ISupportInitialize)(this.txtEncryptionKey)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
