/*
 * A Windows Forms control that collects database credentials, lets the user choose Windows or SQL
 * authentication, and tests them by opening a connection through the MySqlConnector types aliased
 * below as SqlConnection and SqlCommand. The constructor loads a saved catalog connection string,
 * and that one object is then edited in place by the radio buttons, the text boxes and the Server
 * and Database properties. Every edit clears the verified state. Only a successful test in
 * OnClickVerifyButton or SilentVerify sets it again. Hosts follow the result through
 * ConnectionStringIsValidated and the BecameValid and BecameInvalid events, which fire only when
 * that state flips.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using Zalvitec.DataAccessExt;
using Zalvitec.ixleVanExternals.Localization.Properties;
using Zalvitec.CatalogManager.DatabaseInstaller.Properties;
using Zalvitec.CatalogManager.DataAccess.ConnectionStrings;
using SqlConnection = MySqlConnector.MySqlConnection;
using SqlCommand = MySqlConnector.MySqlCommand;

namespace Zalvitec.CatalogManager.DatabaseInstaller
{
    public class UserNameAndPassword : UserControl
    {
        /// <summary>
        /// Tags tell the shared handlers which radio button or text box raised them. The switch
        /// statements compare against these exact values, so each tag and its case must stay
        /// identical.
        /// </summary>
        private const string WindowsAuthenticationTag = "Windows";
        private const string SQLAuthenticationTag = "SQL";
        private const string UsernameTextboxTag = "Username";
        private const string PasswordTextboxTag = "Password";
        private const string CredFailedErrorString = "Verification failed.  Please check your credentials and SQL DB instance name and try again.";
        private const string CredFailedDdlErrorString = "Verification failed. User does not have sufficient permissions.";
        private const string CredFailedCaptionString = "Credential verification failed";

        /// <summary>
        /// Starts false so that the constructor's assignment of true counts as a change and runs
        /// the property setter, which shows the verify button.
        /// </summary>
        private bool connectionStringShouldBeValidated = false;
        /// <summary>
        /// Holds the result of the last connection test. It is read through
        /// ConnectionStringIsValidated, which ignores it while validation is not required.
        /// </summary>
        private bool connectionStringHasBeenValidated = false;

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Label usernameLabel;
        private Label passwordLabel;
        private TextBox usernameTextbox;
        private TextBox passwordTextbox;
        private Button verifyButton;
        private TableLayoutPanel tableLayoutPanel2;
        private RadioButton windowsAuthButton;
        private RadioButton sqlAuthButton;
        private Label verifiedLabel;

        /// <summary>
        /// Raised from the ConnectionStringIsValidated setter only on a real change of state, so
        /// two failures in a row raise BecameInvalid once.
        /// </summary>
        public event EventHandler<EventArgs> BecameValid;
        public event EventHandler<EventArgs> BecameInvalid;
        /// <summary>
        /// When true, a manual verify also requires the login to hold the sysadmin or dbcreator
        /// server role. Choosing Windows authentication resets it to false.
        /// </summary>
        public bool VerifyDdlPermissions { get; set; }
        /// <summary>
        /// When true, choosing SQL authentication turns VerifyDdlPermissions on. When false, that
        /// choice leaves VerifyDdlPermissions as it was.
        /// </summary>
        public bool ExternalDdlPermissionControl { get; set; }

        public UserNameAndPassword() : this("en-us")
        {
        }

        public UserNameAndPassword(string lang)
        {
            // InitializeComponent must run first, because the ConnectionStringShouldBeValidated
            // setter below touches verifyButton and verifiedLabel.
            InitializeComponent();
            // Sets the UI culture of the whole calling thread, not just this control, so the
            // localized strings read below come from the resources for lang.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang, false);
            VerifyDdlPermissions = false;
            ExternalDdlPermissionControl = false;
            CatalogDatabaseConnectionString database = new CatalogDatabaseConnectionString();
            database.Load();
            ConnectionString = database;
            ConnectionStringShouldBeValidated = true;

            windowsAuthButton.Tag = WindowsAuthenticationTag;
            sqlAuthButton.Tag = SQLAuthenticationTag;

            usernameTextbox.Tag = UsernameTextboxTag;
            passwordTextbox.Tag = PasswordTextboxTag;

            // Replaces the fixed English texts set by InitializeComponent with localized ones.
            usernameLabel.Text = Zalvitec.ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.Username;
            passwordLabel.Text = Zalvitec.ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.Password;
            verifyButton.Text = Zalvitec.ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.Verify;

            windowsAuthButton.Text = Zalvitec.ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.UseWindowsAuthentication;
            sqlAuthButton.Text = Zalvitec.ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.UseSQLAuthentication;
        }

        /// <summary>
        /// The private setter means hosts can read and mutate this object but cannot replace it.
        /// </summary>
        public ConnectionString ConnectionString { get; private set; }

        public string Server
        {
            get
            {
                return ConnectionString.Server;
            }

            set
            {
                // Null, empty and unchanged values are ignored, so assigning "" keeps the old
                // server and leaves the verified state alone. Any other new value forces a new
                // verification.
                if (ConnectionString.Server != value && !string.IsNullOrEmpty(value))
                {
                    ConnectionString.Server = value;
                    ConnectionStringIsValidated = false;
                    ShowAsInvalid();
                }
            }
        }

        public string Database
        {
            get
            {
                return ConnectionString.Database;
            }

            set
            {
                // Follows the same rule as Server. The verify methods do not copy the database
                // name into their test connection, so a verified state does not cover this value.
                if (ConnectionString.Database != value && !string.IsNullOrEmpty(value))
                {
                    ConnectionString.Database = value;
                    ConnectionStringIsValidated = false;
                    ShowAsInvalid();
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Handlers are attached here rather than in the constructor. Credentials are read on
            // LostFocus, so typed text reaches ConnectionString only after focus leaves the box.
            usernameTextbox.LostFocus += OnCredentialValuesChanged;
            passwordTextbox.LostFocus += OnCredentialValuesChanged;
            windowsAuthButton.CheckedChanged += OnCredentialTypeChanged;
            sqlAuthButton.CheckedChanged += OnCredentialTypeChanged;

            // Checking the button raises CheckedChanged only if it was unchecked. The direct call
            // afterwards makes the Windows setup run either way, possibly twice, which only resets
            // the same state again.
            windowsAuthButton.Checked = true;
            OnCredentialTypeChanged(windowsAuthButton, new EventArgs());
        }

        public bool ConnectionStringIsValidated
        {
            get
            {
                // With validation switched off, the state is always reported as valid, whatever
                // the last test found.
                if (!ConnectionStringShouldBeValidated)
                {
                    return true;
                }

                return connectionStringHasBeenValidated;
            }

            private set
            {
                // Comparing with the stored flag keeps the events from firing when nothing
                // changed.
                if (value != connectionStringHasBeenValidated)
                {
                    connectionStringHasBeenValidated = value;

                    if (connectionStringHasBeenValidated)
                    {
                        if (BecameValid != null)
                        {
                            BecameValid(this, new EventArgs());
                        }
                    }
                    else if (!connectionStringHasBeenValidated)
                    {
                        if (BecameInvalid != null)
                        {
                            BecameInvalid(this, new EventArgs());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggling this shows or hides the verify button and clears the checkmark. It does not
        /// reset the stored test result, so turning validation back on brings back the earlier
        /// outcome.
        /// </summary>
        [Category]
        public bool ConnectionStringShouldBeValidated
        {
            get
            {
                return connectionStringShouldBeValidated;
            }

            set
            {
                if (connectionStringShouldBeValidated != value)
                {
                    connectionStringShouldBeValidated = value;
                    verifyButton.Visible = connectionStringShouldBeValidated;
                    verifyButton.Enabled = connectionStringShouldBeValidated;
                    ShowAsInvalid();
                }
            }
        }

        void OnCredentialTypeChanged(object sender, EventArgs e)
        {
            // Both radio buttons raise CheckedChanged on a switch. The one being unchecked returns
            // here, so only the newly checked one acts.
            RadioButton radioButton = sender as RadioButton;
            if (!radioButton.Checked)
            {
                return;
            }

            bool enable = false;
            // An unknown tag leaves Mode unchanged and enable false, which disables the credential
            // boxes.
            switch ((string)radioButton.Tag)
            {
                case WindowsAuthenticationTag:
                    ConnectionString.Mode = Authentication.Windows;
                    VerifyDdlPermissions = false;
                    enable = false;
                    break;

                case SQLAuthenticationTag:
                    ConnectionString.Mode = Authentication.SqlServer;
                    enable = true;
                    if (ExternalDdlPermissionControl)
                    {
                        VerifyDdlPermissions = true;
                    }
                    break;
            }

            usernameLabel.Enabled = enable;
            usernameTextbox.Enabled = enable;
            passwordLabel.Enabled = enable;
            passwordTextbox.Enabled = enable;

            // Any change of mode needs a new verification, even when credentials were already
            // filled in.
            ConnectionStringIsValidated = false;
            ShowAsInvalid();

            if (enable)
            {
                usernameTextbox.Focus();
            }
        }

        void OnCredentialValuesChanged(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                switch ((string)textBox.Tag)
                {
                    case UsernameTextboxTag:
                        if (ConnectionString.UserId != textBox.Text)
                        {
                            ConnectionString.UserId = textBox.Text;
                        }
                        break;

                    case PasswordTextboxTag:
                        if (ConnectionString.Password != textBox.Text)
                        {
                            ConnectionString.Password = textBox.Text;
                        }
                        break;
                }

                // Invalidates on every loss of focus, even when the text did not change, so
                // tabbing through the boxes clears an earlier checkmark.
                ConnectionStringIsValidated = false;
                ShowAsInvalid();
            }
        }

        /// <summary>
        /// Windows mode needs only a server name. The radio check keeps this from passing in SQL
        /// mode.
        /// </summary>
        bool SufficientForWindowsAuth()
        {
            return windowsAuthButton.Checked && !string.IsNullOrEmpty(ConnectionString.Server);
        }

        /// <summary>
        /// Does not look at the selected mode, so in Windows mode leftover SQL credentials also
        /// pass. In SQL mode with a server and user but an empty password, both tests fail and
        /// verification is refused.
        /// </summary>
        bool SufficientForSQLAuth()
        {
            return !string.IsNullOrEmpty(ConnectionString.Server) && !string.IsNullOrEmpty(ConnectionString.UserId) && !string.IsNullOrEmpty(ConnectionString.Password);
        }

        /// <summary>
        /// Does nothing when validation is off. Disabling the verify button means another manual
        /// check is possible only after an edit calls ShowAsInvalid.
        /// </summary>
        void ShowAsValid()
        {
            if (ConnectionStringShouldBeValidated)
            {
                verifiedLabel.Image = Properties.Resources.greencheckmark;
                verifiedLabel.Visible = true;
                verifyButton.Enabled = false;
            }
        }

        void ShowAsInvalid()
        {
            verifiedLabel.Image = null;
            verifiedLabel.Visible = false;
            verifyButton.Enabled = true;
        }

        /// <summary>
        /// Runs the same connection test as the verify button but without the role check, message
        /// boxes or wait cursor, and returns the outcome to callers that verify without user
        /// interaction.
        /// </summary>
        public bool SilentVerify()
        {
            if (SufficientForWindowsAuth() || SufficientForSQLAuth())
            {
                // With validation off, sufficient input alone counts as valid and no connection is
                // attempted.
                if (!ConnectionStringShouldBeValidated)
                {
                    ConnectionStringIsValidated = true;
                    return true;
                }

                // The fresh connection string holds only server and mode, plus user and password
                // in SQL mode, so the test opens a server-level connection.
                ConnectionString connection = new ConnectionString() { Server = ConnectionString.Server, Mode = ConnectionString.Mode };
                if (ConnectionString.Mode == Authentication.SqlServer)
                {
                    connection.UserId = ConnectionString.UserId;
                    connection.Password = ConnectionString.Password;
                }

                using (SqlConnection conn = new SqlConnection(connection.ToString()))
                {
                    try
                    {
                        // Opening and then closing the connection is the whole test. Any
                        // exception, whatever its cause, counts as a failed check.
                        conn.Open();
                        conn.Close();
                        ShowAsValid();
                        ConnectionStringIsValidated = true;
                        return true;
                    }
                    catch
                    {
                        ShowAsInvalid();
                        ConnectionStringIsValidated = false;
                        return false;
                    }
                }
            }

            // Insufficient input, such as an empty server name, fails without any connection
            // attempt.
            ShowAsInvalid();
            ConnectionStringIsValidated = false;
            return false;
        }

        void OnClickVerifyButton(object sender, EventArgs e)
        {
            if (SufficientForWindowsAuth() || SufficientForSQLAuth())
            {
                if (!ConnectionStringShouldBeValidated)
                {
                    ConnectionStringIsValidated = true;
                    return;
                }

                ConnectionString connection = new ConnectionString() { Server = ConnectionString.Server, Mode = ConnectionString.Mode };
                if (ConnectionString.Mode == Authentication.SqlServer)
                {
                    connection.UserId = ConnectionString.UserId;
                    connection.Password = ConnectionString.Password;
                }

                using (SqlConnection conn = new SqlConnection(connection.ToString()))
                {
                    try
                    {
                        // The finally block restores the default cursor on every path out of the
                        // try.
                        this.Cursor = Cursors.WaitCursor;
                        conn.Open();
                        //If windows auth, skip the DDL check
                        if (VerifyDdlPermissions)
                        {
                            // The role query runs on the connection already opened above, before
                            // the using block disposes it.
                            if (HasDdlCredentials(conn))
                            {
                                ShowAsValid();
                                ConnectionStringIsValidated = true;
                            }
                            else
                            {
                                ShowAsInvalid();
                                ConnectionStringIsValidated = false;
                                MessageBox.Show(ixleVanExternalsCommonStrings.VerificationfailedUserdoesnot,ixleVanExternalsCommonStrings.Credentialverificationfailed,MessageBoxButtons.OK);
                            }
                        }
                        else
                        {
                            ShowAsValid();
                            ConnectionStringIsValidated = true;
                        }
                    }
                    catch
                    {
                        // This catch covers failures of both Open and the role query, so the user
                        // sees either one as a credentials or instance-name problem.
                        ShowAsInvalid();
                        ConnectionStringIsValidated = false;
                        MessageBox.Show(ixleVanExternalsCommonStrings.VerificationfailedPleasecheckthe, ixleVanExternalsCommonStrings.Credentialverificationfailed, MessageBoxButtons.OK);
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
            }
            else
            {
                // Missing input only clears the state and shows no message.
                ShowAsInvalid();
                ConnectionStringIsValidated = false;
            }
        }

        /// <summary>
        /// Counts the server-role memberships that link the typed user name to sysadmin or
        /// dbcreator.
        /// </summary>
        bool HasDdlCredentials(SqlConnection conn)
        {
            string DdlCheckQuery = @"Select count(*)
                                    from sys.server_role_members srm
                                    join sys.server_principals sp on (sp.principal_id = srm.member_principal_id)
                                    join sys.server_principals sp2 on (sp2.principal_id = srm.role_principal_id)
                                    where sp2.name in ('sysadmin', 'dbcreator') and sp.name = @userName";
            SqlCommand cmd = new SqlCommand(DdlCheckQuery, conn);
            // The name comes from the trimmed text box content, not from ConnectionString.UserId.
            // It is passed as a parameter rather than spliced into the query text.
            cmd.Parameters.AddWithValue("@userName", usernameTextbox.Text.Trim());
            object queryResult = cmd.ExecuteScalar();
            // A count of zero means no qualifying role. Any other value, such as 2 when the user
            // holds both roles, counts as sufficient.
            int result = (int)queryResult;
            if (result == 0)
            {
                return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The radio buttons take the first two rows of an outer table. The
        /// username, password, checkmark and verify controls sit in an inner three-column table in
        /// the outer table's third row, behind a 20-pixel indent column. Equal minimum and maximum
        /// sizes fix the control at 371 by 139.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.usernameLabel = new Label();
            this.passwordLabel = new Label();
            this.usernameTextbox = new TextBox();
            this.passwordTextbox = new TextBox();
            this.verifyButton = new Button();
            this.verifiedLabel = new Label();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.windowsAuthButton = new RadioButton();
            this.sqlAuthButton = new RadioButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.tableLayoutPanel1.Controls.Add(this.usernameLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.passwordLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.usernameTextbox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.passwordTextbox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.verifyButton, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.verifiedLabel, 1, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(23, 43);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(345, 81);
            this.tableLayoutPanel1.TabIndex = 2;
            //
            // usernameLabel
            //
            this.usernameLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.usernameLabel.AutoSize = true;
            this.usernameLabel.Location = new System.Drawing.Point(2, 7);
            this.usernameLabel.Margin = new Padding(2, 2, 2, 5);
            this.usernameLabel.Name = "usernameLabel";
            this.usernameLabel.Size = new System.Drawing.Size(98, 13);
            this.usernameLabel.TabIndex = 0;
            this.usernameLabel.Text = "Username:";
            //
            // passwordLabel
            //
            this.passwordLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(4, 32);
            this.passwordLabel.Margin = new Padding(2, 2, 2, 5);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(96, 13);
            this.passwordLabel.TabIndex = 1;
            this.passwordLabel.Text = "Password:";
            //
            // usernameTextbox
            //
            this.tableLayoutPanel1.SetColumnSpan(this.usernameTextbox, 2);
            this.usernameTextbox.Dock = DockStyle.Fill;
            this.usernameTextbox.Location = new System.Drawing.Point(105, 3);
            this.usernameTextbox.Name = "usernameTextbox";
            this.usernameTextbox.Size = new System.Drawing.Size(237, 20);
            this.usernameTextbox.TabIndex = 2;
            this.usernameTextbox.Tag = UsernameTextboxTag;
            //
            // passwordTextbox
            //
            this.tableLayoutPanel1.SetColumnSpan(this.passwordTextbox, 2);
            this.passwordTextbox.Dock = DockStyle.Fill;
            this.passwordTextbox.Location = new System.Drawing.Point(105, 28);
            this.passwordTextbox.Name = "passwordTextbox";
            this.passwordTextbox.PasswordChar = '*';
            this.passwordTextbox.Size = new System.Drawing.Size(237, 20);
            this.passwordTextbox.TabIndex = 3;
            this.passwordTextbox.Tag = PasswordTextboxTag;
            //
            // verifyButton
            //
            this.verifyButton.Dock = DockStyle.Fill;
            this.verifyButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.verifyButton.FlatAppearance.BorderSize = 0;
            this.verifyButton.Location = new System.Drawing.Point(238, 53);
            this.verifyButton.Name = "verifyButton";
            this.verifyButton.Size = new System.Drawing.Size(104, 25);
            this.verifyButton.TabIndex = 4;
            this.verifyButton.Text = "Verify";
            this.verifyButton.UseVisualStyleBackColor = true;
            this.verifyButton.Click += new EventHandler(this.OnClickVerifyButton);
            //
            // verifiedLabel
            //
            this.verifiedLabel.AutoSize = true;
            this.verifiedLabel.Dock = DockStyle.Right;
            this.verifiedLabel.Location = new System.Drawing.Point(201, 50);
            this.verifiedLabel.MinimumSize = new System.Drawing.Size(31, 31);
            this.verifiedLabel.Name = "verifiedLabel";
            this.verifiedLabel.Size = new System.Drawing.Size(31, 31);
            this.verifiedLabel.TabIndex = 6;
            this.verifiedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // tableLayoutPanel2
            //
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.windowsAuthButton, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.sqlAuthButton, 0, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(371, 139);
            this.tableLayoutPanel2.TabIndex = 0;
            //
            // windowsAuthButton
            //
            this.windowsAuthButton.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.windowsAuthButton, 2);
            this.windowsAuthButton.Dock = DockStyle.Left;
            this.windowsAuthButton.Location = new System.Drawing.Point(3, 3);
            this.windowsAuthButton.Margin = new Padding(3, 3, 3, 0);
            this.windowsAuthButton.Name = "windowsAuthButton";
            this.windowsAuthButton.Size = new System.Drawing.Size(162, 17);
            this.windowsAuthButton.TabIndex = 0;
            this.windowsAuthButton.TabStop = true;
            this.windowsAuthButton.Text = "Use Windows Authentication";
            this.windowsAuthButton.UseVisualStyleBackColor = true;
            //
            // sqlAuthButton
            //
            this.sqlAuthButton.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.sqlAuthButton, 2);
            this.sqlAuthButton.Dock = DockStyle.Left;
            this.sqlAuthButton.Location = new System.Drawing.Point(3, 23);
            this.sqlAuthButton.Margin = new Padding(3, 3, 3, 0);
            this.sqlAuthButton.Name = "sqlAuthButton";
            this.sqlAuthButton.Size = new System.Drawing.Size(139, 17);
            this.sqlAuthButton.TabIndex = 1;
            this.sqlAuthButton.TabStop = true;
            this.sqlAuthButton.Text = "Use SQL Authentication";
            this.sqlAuthButton.UseVisualStyleBackColor = true;
            //
            // UserNameAndPassword
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel2);
            this.MaximumSize = new System.Drawing.Size(371, 139);
            this.MinimumSize = new System.Drawing.Size(371, 139);
            this.Name = "UserNameAndPassword";
            this.Size = new System.Drawing.Size(371, 139);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
