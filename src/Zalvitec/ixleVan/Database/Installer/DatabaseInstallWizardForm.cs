using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Zalvitec.DataAccess;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Database.Installer.Engine;
using SqlConnection = MySqlConnector.MySqlConnection;
using Form = Zalvitec.Windows.Forms.Form;

namespace Zalvitec.ixleVan.Database.Installer
{
    public partial class DatabaseInstallWizardForm : Form
    {
        #region Constants

        /// <summary>
        /// Folder name under the application base directory where upgrade scripts are looked up;
        /// ScriptLocation falls back to it when no path was set.
        /// </summary>
        private const string PathOfUpgradeScripts = "ixleVanProDBUpgradeScripts";
        /// <summary>
        /// Timeout for the registered wait on _autoResetEvent: 180000 ms is three minutes. If the
        /// event is not signalled within that time, the timed-out branch of RefreshSqlServerList
        /// warns that no connection could be established.
        /// </summary>
        private const int TimeOutInMilliSeconds = 180000;
        /// <summary>
        /// Passed as the database name wherever an administrator connection is built: the Verify
        /// button, the express install and a manual fresh install.
        /// </summary>
        private const string MasterDatabase = null; // SQL Server's "master": MariaDB has none, so connect without a database

        #endregion Constants

        #region Declarations

        /// <summary>
        /// Application-user connection string. OnBeforeLoad loads the saved one and the credentials
        /// page rebuilds it. GetConnectionString also overwrites it on every call, even when the
        /// caller stores the result in _connectionString. SaveRangerDbCredentials persists it after
        /// a successful install.
        /// </summary>
        private ConnectionString _appCredentials;
        /// <summary>
        /// Administrator connection string, set by the Verify buttons and by the express install;
        /// CheckForExistingInstance and the install engine use it.
        /// </summary>
        private ConnectionString _connectionString;
        /// <summary>
        /// Running number that InnerSetProgress puts before each progress line; nothing here resets
        /// it.
        /// </summary>
        private int _installStep;
        /// <summary>
        /// True once the user agreed to upgrade an existing database found during what began as a
        /// fresh install. It steers Back from the install and switch pages, and showing the
        /// credentials page through Back clears it.
        /// </summary>
        private bool _isInstallToUpgrade;
        /// <summary>
        /// Written by the pool thread in RefreshSqlServerList and polled by the UI loop in
        /// RefreshSQLServerListUI; true means a server search is in progress.
        /// </summary>
        private bool _isRefreshingSqlList;
        /// <summary>
        /// Set from outside through ManualDbInstall; BeginPage_CloseFromNext reads it together with
        /// IsUpgrade to jump straight to the manual pages.
        /// </summary>
        private bool _manualDBInstall;
        /// <summary>
        /// Version parsed from the last upgrade script listed on the manual update page. It stays
        /// null when no upgrade script was listed, which sends Next straight to the manual finish
        /// page.
        /// </summary>
        private Version _manualLastVersion;
        /// <summary>
        /// Starts at enum value 0, the same value the mixed-mode button's Tag "0" yields. It is
        /// rewritten from the Tag of whichever authentication radio button raises CheckedChanged.
        /// </summary>
        private authentication _authentication;
        /// <summary>
        /// Holds the result of CheckIfIxleVanProServiceRegistered, which is true when the service
        /// exists and is either Running or Stopped, so a stopped service also counts.
        /// </summary>
        private bool _isixleVanProServiceRunning;
        /// <summary>
        /// Controller kept by CheckIfIxleVanProServiceRegistered for the restart worker; it is
        /// replaced on each check.
        /// </summary>
        private ServiceController _ixleVanProServiceController;

        /// <summary>
        /// Starts true. OnBeforeLoad clears it when an existing database needs no upgrade scripts,
        /// and BeforeSwitchToNewDB sets it again when the switch target database exists. The
        /// credentials page and SetDefaultRadioButton branch on it.
        /// </summary>
        private bool _databaseInstallUpgradeNeeded = true;

        /// <summary>
        /// Backing field for ScriptLocation; empty means the default folder is used.
        /// </summary>
        private string _scriptPath = string.Empty;

        /// <summary>
        /// Makes the 35-pixel downward shift in SetInstallUpgradeControls happen only once, however
        /// often that method runs.
        /// </summary>
        private bool _isSetInstallUpgradeControlsRun;
        /// <summary>
        /// Server names found by the discovery probe, without duplicates. A pool thread adds to the
        /// list and the UI sorts and binds it, both under _serverListLocker.
        /// </summary>
        private readonly List<string> _serverList = new List<string>();
        private readonly object _serverListLocker = new object();
        /// <summary>
        /// Defaults to the base directory itself. File.Exists returns false for a directory, so
        /// until a setup file path is assigned, SelectDBPage_ShowFromNext treats the express setup
        /// as unavailable.
        /// </summary>
        private string _sqlExpressPath = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Server name preselected in the server combo boxes. RefreshSqlServerList computes it, and
        /// an empty value leaves the combo text unchanged.
        /// </summary>
        private string _localSqlServer = string.Empty;

        /// <summary>
        /// Result of verifying the application credentials in BeforeSwitchToNewDB; when it is false
        /// in switch mode, the install button is disabled.
        /// </summary>
        private bool _canConnect = true;
        /// <summary>
        /// Outcome of the last install run. It starts true and is then set from the engine result.
        /// It picks the success or failure end page and gates saving of the credentials.
        /// </summary>
        private bool _isUpgradeSuccessful = true;
        /// <summary>
        /// Server of the saved credentials when OnBeforeLoad found the database present. When
        /// non-empty, it takes priority over discovered servers as the preselected server.
        /// </summary>
        private string _defaultUpgradeDBName = string.Empty;
        /// <summary>
        /// Runs only the server discovery probe and is started from a pool thread in
        /// RefreshSqlServerList; backgroundWorker1 handles the service restart.
        /// </summary>
        private readonly BackgroundWorker _backGroundWorker;
        /// <summary>
        /// Shared by two waits: the registered wait from the constructor, and RefreshSqlServerList,
        /// which blocks on it until the discovery worker completes. Being auto-reset, each Set
        /// releases one waiter.
        /// </summary>
        private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Carries the registered wait handle so it can be unregistered when discovery completes or
        /// times out.
        /// </summary>
        private readonly TaskInfo _taskInfo;

        /// <summary>
        /// Latest discovery result with ServerName and InstanceName columns. It starts empty, so a
        /// merge before any result adds nothing.
        /// </summary>
        private DataTable _dataTable = new DataTable();
        private UserLogger _userLogger;

        #endregion Declarations

        #region Properties

        /// <summary>
        /// Name of the Executable to get the version for.
        /// </summary>
        internal string ExeNameToVersionCheck { get; set; }

        /// <summary>
        /// Selects upgrade or install wording and routing. It is set by the caller, by
        /// OnBeforeLoad, by BeforeSwitchToNewDB, by accepting an upgrade on the credentials page,
        /// and from the install engine's result.
        /// </summary>
        public bool IsUpgrade { get; set; }

        /// <summary>
        /// Get and Set the database upgrade script location.
        /// Defaults to "<BaseDirectory>/ixleVanProDBUpgradeScripts"
        /// </summary>
        public string ScriptLocation
        {
            get
            {
                // A null or empty path, including one assigned through the setter, falls back to
                // the default. For example, a base directory of C:\App gives
                // C:\App\ixleVanProDBUpgradeScripts.
                if (string.IsNullOrEmpty(_scriptPath))
                {
                    _scriptPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PathOfUpgradeScripts);
                }
                return _scriptPath;
            }
            set { _scriptPath = value; }
        }

        /// <summary>
        /// The path of SQL Express setup.
        /// </summary>
        public string SqlExpressPath
        {
            get { return _sqlExpressPath; }
            set { _sqlExpressPath = value; }
        }

        public bool ManualDbInstall
        {
            get { return _manualDBInstall; }
            set { _manualDBInstall = value; }
        }

        #endregion Properties

        /// <summary>
        /// Builds the controls, sets the default install choice, and starts a first server search
        /// in the background so the list can be ready by the time a connection page opens.
        /// </summary>
        public DatabaseInstallWizardForm(UserLogger userLogger)
        {
            InitializeComponent();

            _userLogger = userLogger;

            rbSqlExpress.AccessibleDescription = ixleVanCommonStrings.InstallNewDbInstance;
            rbSqlServer.AccessibleDescription = ixleVanCommonStrings.InstallOldDbInstance;
            rbManual.AccessibleDescription = ixleVanCommonStrings.InstallManualDbInstance;
            // Express is the initial default; SetDefaultRadioButton may replace it when the
            // selection page is shown.
            rbSqlExpress.Checked = true;

            //This task prereq is in case the network is not found we wont hang for a long time.
            _taskInfo = new TaskInfo { OtherInfo = "Start task" };
            // Registers a repeating wait on _autoResetEvent with a three-minute timeout. When the
            // event is signalled, the callback runs a search on a pool thread; when the timeout
            // passes first, it warns the user instead. The completion handler removes the wait.
            _taskInfo.Handle = ThreadPool.RegisterWaitForSingleObject(_autoResetEvent,
                                                  RefreshSqlServerList,
                                                  _taskInfo,
                                                  TimeOutInMilliSeconds,
                                                  false);

            // Signals at once, so the registered callback starts the first search immediately
            // rather than after the timeout.
            _autoResetEvent.Set();

            _backGroundWorker = new BackgroundWorker();
            _backGroundWorker.DoWork += BackGroundWorkerDoWork;
            _backGroundWorker.WorkerSupportsCancellation = true;
            _backGroundWorker.RunWorkerCompleted += BackGroundWorkerRunWorkerCompleted;
        }

        /// <summary>
        /// RunWorkerAsync is called from a pool thread, so this handler also runs on a pool thread
        /// rather than on the thread blocked in WaitOne. That is what lets it signal the event that
        /// RefreshSqlServerList waits on.
        /// </summary>
        private void BackGroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
             if (_taskInfo.Handle != null)
            {
                // Unregistering before signalling keeps the registered wait from reacting to the
                // signal meant for RefreshSqlServerList.
                _taskInfo.Handle.Unregister(null);
            }
            // Stores the probe result for the merge in RefreshSqlServerList.
            _dataTable = e.Result as DataTable;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Static probe run on the worker thread. It touches no form state and only builds a table
        /// in the ServerName/InstanceName shape that the merge expects.
        /// </summary>
        private static void BackGroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
           // MariaDB stands in for SQL Server and has no server browser: this machine is listed when its server answers.
           DataTable servers = new DataTable();
           servers.Columns.Add("ServerName");
           servers.Columns.Add("InstanceName");
           try
           {
               // Opens a TCP connection to port 3306 on the loopback address. On success, one row
               // with this machine's name and an empty instance is added and the client is
               // disposed. A refused or failed connect raises SocketException and leaves the table
               // empty.
               using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient("127.0.0.1", 3306))
                   servers.Rows.Add(Environment.MachineName, string.Empty);
           }
           catch (System.Net.Sockets.SocketException)
           {
           }
           // An empty table is a valid result: the merge adds no servers and keeps the names found
           // earlier.
           e.Result = servers;
        }

        private void EndPage_ShowFromNext(object sender, EventArgs e)
        {
            // When raised off the UI thread, the handler re-runs itself through Invoke with the
            // same arguments; most handlers below repeat this pattern.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(EndPage_ShowFromNext), new object[] { sender, e });
            }
            else
            {
                // On the success end page Back and Cancel are switched off, so the finished run
                // can only be closed.
                DBInstallWizard.BackEnabled = false;
                DBInstallWizard.CancelEnabled = false;
            }
        }

        /// <summary>
        /// Same lock-down as EndPage: no Back and no Cancel on the failure page.
        /// </summary>
        private void EndPageFailed_ShowFromNext(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(EndPageFailed_ShowFromNext), new object[] { sender, e });
            }
            else
            {
                DBInstallWizard.BackEnabled = false;
                DBInstallWizard.CancelEnabled = false;
            }
        }

        private void EndPageFailed_CloseFromNext(object sender, PageEventArgs e)
        {
            // Leaving the failure page ends the whole process with exit code 460 rather than
            // returning a dialog result to the caller.
            Environment.Exit(460);
        }

        #region handle page to show from Next
        /// <summary>
        /// Chooses the page after the welcome page, but only while the manual option is enabled. An
        /// automatic upgrade goes to the selection page, a manual install to the script steps, and
        /// a manual upgrade straight to the upgrade script list. An automatic fresh install leaves
        /// e.Page unchanged.
        /// </summary>
        private void BeginPage_CloseFromNext(object sender, PageEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new PageEventHandler(BeginPage_CloseFromNext), new object[] { sender, e });
            }
            else
            {
                if (rbManual.Enabled)
                {
                    if (!_manualDBInstall && IsUpgrade)// if the user selected Modify and the GUI invokes this method through command line
                    {
                        e.Page = SelectInstallPage;
                    }
                    else if (_manualDBInstall && !IsUpgrade) // to install manually
                    {
                        e.Page = ManualInstallPage;
                    }
                    else if (_manualDBInstall && IsUpgrade) // upgrade manually
                    {
                        e.Page = ManualUpdatePage;
                        e.Page.IsUpgradePage = true;
                    }
                }
            }
        }

        /// <summary>
        /// The manual finish page gets the same lock-down of Back and Cancel as the other end
        /// pages.
        /// </summary>
        private void ManualScriptEnd_ShowFromNext(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ManualScriptEnd_ShowFromNext), new object[] { sender, e });
            }
            else
            {
                DBInstallWizard.BackEnabled = false;
                DBInstallWizard.CancelEnabled = false;
            }
        }
        #endregion

        /// <summary>
        /// Next stays disabled until Verify succeeds. With Windows authentication the password is
        /// hidden and the user name is read-only, because ConnectUsingWindowsAuthentication passes
        /// no user name or password.
        /// </summary>
        private void ConnectionInfoPage_ShowFromNext(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ConnectionInfoPage_ShowFromNext), new object[] { sender, e });
            }
            else
            {
                cboServers.Focus();
                DBInstallWizard.NextEnabled = false;
                lblPassword.Visible = _authentication.Equals(authentication.MixedModeAuthentication);
                txtPassword.Visible = _authentication.Equals(authentication.MixedModeAuthentication);
                lblUserName.Text = (_authentication.Equals(authentication.MixedModeAuthentication)
                                    ? ixleVanCommonStrings.UserName
                                    : ixleVanCommonStrings.DomainUserName);
                txtUserName.BackColor = (_authentication.Equals(authentication.MixedModeAuthentication)
                                             ? SystemColors.Window
                                             : SystemColors.ButtonFace);
                txtUserName.ReadOnly = !(_authentication.Equals(authentication.MixedModeAuthentication));
                // If a search is still running, this blocks with the search panel shown; it then
                // binds the list to cboServers.
                RefreshSQLServerListUI(false);
            }
        }

        /// <summary>
        /// Leaves e.Page unchanged, so Back uses the wizard's own choice.
        /// </summary>
        private void ConnectionInfoPage_CloseFromBack(object sender, PageEventArgs e)
        {

        }

        #region Next & Back

        /// <summary>
        /// Back from the install page returns to the page that led there. A Windows-authentication
        /// install or switch on an existing server returns to the connection page, and the
        /// mixed-mode existing-server case returns to the credentials page.
        /// </summary>
        private void DatabaseInstallPage_CloseFromBack(object sender, PageEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new PageEventHandler(DatabaseInstallPage_CloseFromBack), new object[] { sender, e });
            }
            else
            {
                // An upgrade detected before the wizard ran, rather than one accepted on the
                // credentials page, goes back to the start.
                if(IsUpgrade && !_isInstallToUpgrade)
                {
                    e.Page = BeginPage;
                }
                else if (_authentication.Equals(authentication.WindowsAuthentication) && rdbSwitchDB.Checked)
                {
                    e.Page = ConnectionInfoPage;
                }
                else if (_authentication.Equals(authentication.WindowsAuthentication) && rbSqlServer.Checked)
                {
                    e.Page = ConnectionInfoPage;
                }
                else if (rbSqlServer.Checked)
                {
                    e.Page = ApplicationCredentialsPage;
                }

                // Back is disabled on the express path; every other choice keeps it enabled.
                DBInstallWizard.BackEnabled = !rbSqlExpress.Checked;
            }
        }

        /// <summary>
        /// Chooses the page after an install run. A successful switch with the service registered
        /// goes to the restart page, and without the service to the switch end page. A successful
        /// install goes to EndPage. A failed switch with the service registered goes to
        /// DBSwitchFailed; every other failure goes to EndPageFailed.
        /// </summary>
        private void DatabaseInstallPage_CloseFromNext(object sender, PageEventArgs e)
        {
            if (rdbSwitchDB.Checked && _isixleVanProServiceRunning && _isUpgradeSuccessful)
            {
                e.Page = SwitchToNewDB;
            }
            else if (rdbSwitchDB.Checked && _isixleVanProServiceRunning && _isUpgradeSuccessful)
            {
                e.Page = EndPageSwitchDB;
            }
            else if (rdbSwitchDB.Checked && _isixleVanProServiceRunning && !_isUpgradeSuccessful)
            {
                e.Page = DBSwitchFailed;
            }
            else
            {
                if (_isUpgradeSuccessful)
                {
                    e.Page = !rdbSwitchDB.Checked ? EndPage : EndPageSwitchDB;
                }

                else
                {
                    e.Page = EndPageFailed;
                }
            }
        }

        private void DatabaseInstallPage_ShowFromNext(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(DatabaseInstallPage_ShowFromNext), new object[] { sender, e });
            }
            else
            {
                // Shows the setup-choice panel above the log. Next stays off until
                // EndDatabaseInstall re-enables it after a run.
                panelInstallType.BringToFront();
                DBInstallWizard.NextEnabled = false;

                // A switch whose credentials failed in BeforeSwitchToNewDB cannot start an
                // install.
                if(rdbSwitchDB.Checked && !_canConnect)
                {
                    btnInstall.Enabled = false;
                }
                else
                {
                    btnInstall.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Picks the default installation radio button and description each time the selection page
        /// opens.
        /// </summary>
        private void SelectDBPage_ShowFromNext(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(SelectDBPage_ShowFromNext), new object[] { sender, e });
            }
            else
            {
                // Its result both triggers the warning below and, when true, rules out a new
                // express instance.
                bool isClustered = SqlExpressEmbeddedInstall.CheckOSandMachineName();

                // When the existing-server option is disabled, nothing else happens and the
                // current selection stays.
                if (!rbSqlServer.Enabled)
                {
                    return;
                }

                if (isClustered)
                {
                    MessageBox.Show(ixleVanCommonStrings.YourComputernameisinlowermixedcaseandSQL + @"http://support.microsoft.com/?kbid=929105",
                                ixleVanCommonStrings.SQLServerExpress2005Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (rbSqlServer.Enabled)
                {
                    Logger.Get().WriteMessage("File.Exists(GetSQLExpressExePath()) = " + File.Exists(SqlExpressPath));
                    Logger.Get().WriteMessage("SqlExpressPath=" + SqlExpressPath);

                    // The express path is ruled out when the setup file is missing, the named
                    // instance already exists, or the check above returned true.
                    // SetDefaultRadioButton(true) then makes the existing server the default.
                    if (!File.Exists(SqlExpressPath) || SqlExpressEmbeddedInstall.IsExpressInstalled("IXLEVANPRO") || isClustered)
                    {
                        SelectDescriptionLabel.Text = ixleVanCommonStrings.InstallOldDbInstance;
                        SetDefaultRadioButton(true);

                    }
                    else
                    {
                        SetDefaultRadioButton(false);
                        SelectDescriptionLabel.Text = ixleVanCommonStrings.InstallNewDbInstance;
                    }
                }
            }
        }

        /// <summary>
        /// Any express install runs synchronously on the UI thread under a wait cursor; the page
        /// does not change until it returns.
        /// </summary>
        private void SelectDBPage_CloseFromNext(object sender, PageEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new PageEventHandler(SelectDBPage_CloseFromNext), new object[] { sender, e });
            }
            else
            {
                Cursor oldCursor = Cursor.Current;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    if (rbSqlExpress.Checked)
                    {
                        Logger.Get().WriteDebug("PerformSQLServer2008ExpressInstall...");
                        bool success = PerformSQLServer2008ExpressInstall();
                        if(success)
                        {
                            Logger.Get().WriteDebug("PerformSQLServer2008ExpressInstall completed.");
                        }
                        else
                        {
                            Logger.Get().WriteDebug("PerformSQLServer2008ExpressInstall failed.");
                        }
                            // A failed or cancelled express install keeps the user on the
                            // selection page; success moves on to the credentials page.
                            e.Page = !success ? SelectInstallPage : ApplicationCredentialsPage; 
                    }
                    else if (rbManual.Checked)
                    {
                        Logger.Get().WriteDebug("Perform manual install");

                        if (IsUpgrade)
                        {
                            e.Page = ManualInstallPage;
                            e.Page.IsUpgradePage = true;
                        }
                        else
                        {
                            e.Page = ManualInstallPage;

                            // For a fresh manual install, the user-creation step (link and text)
                            // is shown only when mixed-mode authentication is selected.
                            llblCreateUser.Visible = _authentication.Equals(authentication.MixedModeAuthentication);
                            lblCreateUser.Visible = _authentication.Equals(authentication.MixedModeAuthentication);
                        }
                    }
                }
                finally
                {
                    // Restored in finally, so an exception from the install does not leave the
                    // wait cursor behind.
                    Cursor.Current = oldCursor;
                }
            }
        }
        #endregion

        #region manual Install

        private void ManualInstallSelectPage_CloseFromBack(object sender, PageEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new PageEventHandler(ManualInstallSelectPage_CloseFromBack), new object[] { sender, e });
            }
            else
            {
                // Back from the manual script steps returns to the selection page in every case.
                e.Page = SelectInstallPage;
            }
        }

        private void ManualUpdatePage_ShowFromNext(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ManualUpdatePage_ShowFromNext), new object[] { sender, e });
            }
            else
            {
                // Rebuilds the list of scripts the user must run by hand, in order.
                lbxUpgradeScriptList.Items.Clear();

                // Reads the assembly version of the executable named by ExeNameToVersionCheck in
                // this assembly's folder. The property must be set, or Path.Combine throws on
                // null.
                Version codeVersion = AssemblyName.GetAssemblyName(Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName,
                                 ExeNameToVersionCheck)).Version;

                // Gets the upgrade scripts needed to bring the database reached through
                // _appCredentials up to that version.
                List<string> filesList = DatabaseInstallerHelper.GetAllRequiredUpgradeFiles(_appCredentials, ScriptLocation, codeVersion);
                if (filesList.Count > 0)
                {
                    lbxUpgradeScriptList.Items.AddRange(filesList.ToArray());
                    // Remembers the version of the last listed script, which tells
                    // ManualUpdatePage_CloseFromNext that scripts were listed.
                    _manualLastVersion = DatabaseInstallerHelper.GetVersionFromScriptFileName(filesList[filesList.Count - 1]);
                }

                // Both stored-procedure scripts are appended after the upgrade scripts. Each file
                // must exist in ScriptLocation; with no match, GetFiles returns an empty array and
                // [0] throws.
                lbxUpgradeScriptList.Items.Add(Directory.GetFiles(ScriptLocation, "CreateCustomStoredProcedures.sql")[0]);
                lbxUpgradeScriptList.Items.Add(Directory.GetFiles(ScriptLocation, "CreateGeneratedStoredProcedures.sql")[0]);

            }
        }

        private void ManualUpdatePage_CloseFromNext(object sender, PageEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new PageEventHandler(ManualUpdatePage_CloseFromNext), new object[] { sender, e });
            }
            else
            {
                // With no upgrade script version recorded, Next jumps to the manual finish page;
                // otherwise the wizard's own next page applies.
                if (_manualLastVersion == null)
                {
                    e.Page = ManualScriptEnd;
                }
            }
        }
        #endregion



        #region Login

        #region Connection Verification Tools

        private static string GetDomainUserName()
        {
            return !Environment.UserDomainName.Equals(string.Empty)
                       ? string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName)
                       : Environment.UserName;
        }

        /// <summary>
        /// Next stays off until Verify succeeds, and the server list is bound to the manual combo.
        /// The fields are prefilled with the fixed user and password text used by the step 4
        /// script, or with the current Windows account.
        /// </summary>
        private void ManualConnInfoPage_ShowFromNext(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ManualConnInfoPage_ShowFromNext), new object[] { sender, e });
            }
            else
            {
                DBInstallWizard.NextEnabled = false;
                RefreshSQLServerListUI(true);

                lblManualPassword.Visible = _authentication.Equals(authentication.MixedModeAuthentication);
                txtManualPassword1.Visible = _authentication.Equals(authentication.MixedModeAuthentication);
                lblManualUserName.Text = (_authentication.Equals(authentication.MixedModeAuthentication)
                                              ? ixleVanCommonStrings.UserName
                                              : ixleVanCommonStrings.DomainUserName);

                txtManualUserName.BackColor = (_authentication.Equals(authentication.MixedModeAuthentication)
                                                   ? SystemColors.Window
                                                   : SystemColors.ButtonFace);
                txtManualUserName.ReadOnly = !(_authentication.Equals(authentication.MixedModeAuthentication));
                txtManualUserName.Text = (_authentication.Equals(authentication.MixedModeAuthentication)
                                              ? "ixleVanProUser"
                                              : GetDomainUserName());
                txtManualPassword1.Text = (_authentication.Equals(authentication.MixedModeAuthentication)
                                               ? "<DEFAULT_USER_PASSWORD>"
                                               : string.Empty);
            }
        }
        #endregion

        #region handle page to show from Next,Back
        /// <summary>
        /// Shows the server of the administrator connection and the fixed application user.
        /// _connectionString must already be set by a Verify button or the express install, because
        /// its Server is read here.
        /// </summary>
        private void AppCredentialPage_ShowFromNext(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(AppCredentialPage_ShowFromNext), new object[] { sender, e });
            }
            else
            {
                txtAppServer.Text = _connectionString.Server;
                txtAppPassword.Visible = (_authentication.Equals(authentication.MixedModeAuthentication) ? true : false);
                lblAppPassword.Visible = (_authentication.Equals(authentication.MixedModeAuthentication) ? true : false);
                // An authentication value matching neither case leaves the user and password
                // fields as they were.
                switch (_authentication)
                {
                    case authentication.WindowsAuthentication:
                        txtAppUser.Text = GetDomainUserName();
                        break;
                    case authentication.MixedModeAuthentication:
                        txtAppUser.Text = "ixleVanProUser";
                        txtAppPassword.Text = "<DEFAULT_USER_PASSWORD>";
                        break;
                }
            }
        }

        private void ApplicationCredentialsPage_ShowFromBack(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(ApplicationCredentialsPage_ShowFromBack), new object[] { sender, e });
            }
            else
            {
                txtAppPassword.Visible = (_authentication.Equals(authentication.MixedModeAuthentication) ? true : false);
                lblAppPassword.Visible = (_authentication.Equals(authentication.MixedModeAuthentication) ? true : false);

                // Coming back here from a later page clears _isInstallToUpgrade, so an upgrade
                // must be confirmed again when Next is pressed.
                if (_isInstallToUpgrade)
                {
                    _isInstallToUpgrade = false;
                }
            }
        }

        /// <summary>
        /// Validates the application credentials and decides where the wizard goes next; every
        /// error keeps the user on this page.
        /// </summary>
        private void AppCredentialPage_CloseFromNext(object sender, PageEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new PageEventHandler(AppCredentialPage_CloseFromNext), new object[] { sender, e });
            }
            else
            {
                // Points the application connection at the ixleVanPro database on the server
                // shown, which comes from the administrator connection.
                _appCredentials = GetConnectionString(txtAppServer.Text, "ixleVanPro", txtAppUser.Text, txtAppPassword.Text);
                try
                {
                    // True only when the database exists and the application credentials can reach
                    // it. Throws ApplicationCredentialsInvalidException when the database exists
                    // but those credentials cannot reach it.
                    bool clusterExists = CheckForExistingInstance();
                    // Recorded for later routing on the install, switch and restart pages.
                    _isixleVanProServiceRunning = CheckIfIxleVanProServiceRegistered();

                    //Check if we are validating the database...
                    if(rdbSwitchDB.Checked)
                    {
                        // A switch requires the target database to exist; the exception lands in
                        // the general catch below.
                        if (!(clusterExists))
                        {
                            //Must have a valid ixleVanPro database...
                            throw new Exception(
                                string.Format(ixleVanCommonStrings.ixleVanProdatabsedoesnotexiston,
                                              ixleVanCommonStrings.ixleVanShortName, txtAppServer.Text));
                        }

                        // Sets _canConnect, IsUpgrade and _databaseInstallUpgradeNeeded for the
                        // switch target.
                        BeforeSwitchToNewDB();
                    }

                    // Case 1.Yes SwitchDB & Yes RangerProService Run & Installation Upgrade Not Needed
                    if (rdbSwitchDB.Checked && _isixleVanProServiceRunning && !_databaseInstallUpgradeNeeded)
                    {
                        e.Page = SwitchToNewDB;
                    }
                    // Case 2.Yes SwitchDB & No RangerProService Run & Installation Upgrade Not Needed
                    if (rdbSwitchDB.Checked && !_isixleVanProServiceRunning && !_databaseInstallUpgradeNeeded)
                    {
                        e.Page = EndPageSwitchDB;
                    }

                    // Case 3.No SwitchDB
                    // Case 4.Yes SwitchDB & Installation Upgrade Needed
                    if (!rdbSwitchDB.Checked || rdbSwitchDB.Checked && _databaseInstallUpgradeNeeded)
                    {
                        // The condition above reads as "not switching, or switching while an
                        // upgrade is needed", because && binds tighter than ||. The install
                        // controls are laid out here, before IsUpgrade may change below.
                        SetInstallUpgradeControls();
                        e.Page = DatabaseInstallPage;

                        // Finding an existing database asks the user whether to upgrade it;
                        // answering No keeps the user on this page.
                        if (clusterExists)
                        {
                            String messageBoxPrompt;
                            if (!rdbSwitchDB.Checked)
                            {
                                messageBoxPrompt = string.Format(ixleVanCommonStrings.AnexistingdatabasewasfoundRestart,
                                                                      "ixleVanPro",
                                                                      _appCredentials.Server,
                                                                      ixleVanCommonStrings.ixleVanShortName);
                            }
                            else
                            {
                                messageBoxPrompt = string.Format(ixleVanCommonStrings.AnexistingdatabasewasfoundUpgrade,
                                                                      "ixleVanPro", _appCredentials.Server);
                            }

                            string messageBoxTitle =
                               string.Format(ixleVanCommonStrings.Anexistingdatabasewasfound,
                                             "ixleVanPro");
                            DialogResult result = MessageBox.Show(messageBoxPrompt, messageBoxTitle,
                                                                   MessageBoxButtons.YesNo,
                                                                   MessageBoxIcon.Warning);
                            if (result == DialogResult.No)
                            {
                                e.Page = ApplicationCredentialsPage;
                                return;
                            }
                            // Accepting turns this run into an upgrade and marks that it came from
                            // an install, which changes Back routing. SetTextPrompts then switches
                            // the wording to upgrade.
                            IsUpgrade = true;
                            _isInstallToUpgrade = true;
                            SetTextPrompts();
                        }
                    }
                }
                catch (ApplicationCredentialsInvalidException ex)
                {
                    // Handled before the general case: the database exists, but the application
                    // credentials cannot reach it.
                    MessageBox.Show(ex.Message,
                                      ixleVanCommonStrings.CredentialsInvalid,
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);
                    e.Page = ApplicationCredentialsPage;
                }
                catch (Exception ex)
                {
                    // Any other failure, including a missing switch target or a failed
                    // administrator connection, is reported as an invalid database. A failed
                    // administrator connection has already shown its own message in
                    // CheckForExistingInstance.
                    MessageBox.Show(ex.Message,
                                      ixleVanCommonStrings.InvalidDatabase,
                                      MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);
                    e.Page = ApplicationCredentialsPage;
                }
            }
        }
        #endregion

        #region Button Events

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(btnRefresh_Click), new object[] { sender, e });
            }
            else
            {
                // Starts a new search on a pool thread. The flag is also set here on the UI
                // thread, so the following call shows the search panel and waits without depending
                // on when the pool thread starts.
                ThreadPool.QueueUserWorkItem(RefreshSqlServerList);
                _isRefreshingSqlList = true;
                RefreshSQLServerListUI(false);
            }
        }

        private void btnManualRefresh_Click(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(btnManualRefresh_Click), new object[] { sender, e });
            }
            else
            {
                // Same as btnRefresh_Click, but the result is bound to the manual page's combo.
                ThreadPool.QueueUserWorkItem(RefreshSqlServerList);
                _isRefreshingSqlList = true;
                RefreshSQLServerListUI(true);
            }
        }

        /// <summary>
        /// Verify the connection to the selected server
        /// </summary>
        private void btnVerifyConnection_Click(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(btnVerifyConnection_Click), new object[] { sender, e });
            }
            else
            {
                // Tries a connection with the selected authentication. Success enables Next, and
                // the connection is closed in finally, because only the test matters.
                SqlConnection conn = null;
                Cursor oldCursor = Cursor.Current;
                try
                {
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // With an authentication value matching neither case, conn stays null and
                        // the failure message is shown.
                        switch (_authentication)
                        {
                            case authentication.WindowsAuthentication:
                                conn = ConnectUsingWindowsAuthentication();
                                break;
                            case authentication.MixedModeAuthentication:
                                conn = ConnectUsingMixedModeAuthentication();
                                break;
                        }

                        if (conn != null)
                        {
                            MessageBox.Show(ixleVanCommonStrings.ConnectionSuccessful, ixleVanCommonStrings.ConnectionVerification, MessageBoxButtons.OK,
                                       MessageBoxIcon.Information);
                            DBInstallWizard.NextEnabled = true;
                        }
                        else
                        {
                            MessageBox.Show(ixleVanCommonStrings.ConnectionFailed, ixleVanCommonStrings.ConnectionVerification, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        }
                    }
                    catch (NullReferenceException)
                    {
                        // The connect helpers rethrow only NullReferenceException, which is shown
                        // as instance not found. Other errors come back as null, or land in the
                        // catch below.
                        MessageBox.Show(ixleVanCommonStrings.ConnectionFailedInstanceNotFound, ixleVanCommonStrings.ConnectionVerification, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }
                    catch
                    {
                        MessageBox.Show(ixleVanCommonStrings.ConnectionFailed, ixleVanCommonStrings.ConnectionVerification, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }
                }
                finally
                {
                    if (conn != null)
                    {
                        conn.Close();
                    }
                    Cursor.Current = oldCursor;
                }
            }
        }

        /// <summary>
        /// Opens an administrator connection without user name or password. It stores
        /// _connectionString before Open, so the field changes even when the connection fails. Any
        /// error except NullReferenceException yields null.
        /// </summary>
        private SqlConnection ConnectUsingWindowsAuthentication()
        {
            try
            {
                _connectionString = new ConnectionString(cboServers.Text, MasterDatabase);
                SqlConnection conn = new SqlConnection(_connectionString.ToString(true));
                conn.Open();
                return conn;
            }
            catch (Exception ex)
            {
                if (ex is NullReferenceException)
                {
                    throw;
                }
                return null;
            }
        }

        /// <summary>
        /// Same as the Windows variant, but with the entered user name and password.
        /// </summary>
        private SqlConnection ConnectUsingMixedModeAuthentication()
        {
            try
            {
                _connectionString = new ConnectionString(cboServers.Text, MasterDatabase, txtUserName.Text, txtPassword.Text);
                SqlConnection conn = new SqlConnection(_connectionString.ToString(true));
                conn.Open();
                return conn;
            }
            catch (Exception ex)
            {
                if (ex is NullReferenceException)
                {
                    throw;
                }
                return null;
            }
        }

        private void btnManualVerify_Click(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(btnManualVerify_Click), new object[] { sender, e });
            }
            else
            {
                Cursor oldCursor = Cursor.Current;
                // An upgrade verifies against the existing ixleVanPro database; a fresh install
                // connects without a database.
                string db = IsUpgrade ? "ixleVanPro" : MasterDatabase;

                try
                {
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // GetConnectionString also replaces _appCredentials, so both fields hold
                        // the same object after this line.
                        _connectionString = GetConnectionString(cboManualDBServer.Text, db, txtManualUserName.Text, txtManualPassword1.Text);
                    }
                    catch (NullReferenceException ex)
                    {
                        // The logged message masks the password with asterisks.
                        Logger.Get().WriteError(string.Format(
                                                    ixleVanCommonStrings.ConnectionFailedCouldnotfindtheselectedinstance,
                                                    cboManualDBServer.Text, db, txtManualUserName.Text, "********"));
                        Logger.Get().WriteError(ex);
                        MessageBox.Show(ixleVanCommonStrings.ConnectionFailedInstanceNotFound,
                                        ixleVanCommonStrings.ConnectionVerification, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        return;
                    }
                }
                finally
                {
                    Cursor.Current = oldCursor;
                }
                // Runs after the cursor is restored. A false result leaves Next disabled, with no
                // message from this method.
                bool success = _connectionString.VerifyCredential(false);
                if (success)
                {
                    DBInstallWizard.NextEnabled = true;
                    _connectionString.Save();
                }
            }
        }

        private void btnInstall_Click(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(btnInstall_Click), new object[] { sender, e });
            }
            else
            {
                // Disabled before queuing so a second click cannot start a parallel run;
                // EndDatabaseInstall enables it again.
                btnInstall.Enabled = false;
                // RunInstall runs on a pool thread, so the UI keeps painting while progress lines
                // arrive.
                ThreadPool.QueueUserWorkItem(RunInstall);
            }
        }

        private void lbxUpgradeScriptList_DoubleClick(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(lbxUpgradeScriptList_DoubleClick), new object[] { sender, e });
            }
            else
            {
                // A double-click that selected nothing does nothing.
                if (lbxUpgradeScriptList.SelectedItem == null)
                {
                    return;
                }

                using (ScriptViewerForm script = new ScriptViewerForm())
                {
                    string fileName = lbxUpgradeScriptList.SelectedItem.ToString();

                    script.ScriptPath = fileName;

                    // Parses the file into batches with RemoveGO switched off and appends each
                    // batch to the modal viewer in order; the using block disposes the viewer
                    // after it closes.
                    var parser = new ScriptParser();
                    parser.RemoveGO = false;
                    parser.LoadScriptFile(fileName);
                    parser.Parse();

                    foreach (var sc in parser.Scripts)
                    {
                        script.AppendScriptText(sc);
                    }

                    script.ShowDialog();
                }
            }
        }
        #endregion

        #region Manually Link Event

        private void linkViewScriptStep2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new LinkLabelLinkClickedEventHandler(linkViewScriptStep2_LinkClicked), new object[] { sender, e });
            }
            else
            {
                using (ScriptViewerForm script = new ScriptViewerForm())
                {
                    // Step 2 link: shows the embedded table-creation script, parsed into batches
                    // like the upgrade scripts.
                    string fileString = Properties.Resources.CreateTables;

                    var parser = new ScriptParser();
                    parser.RemoveGO = false;
                    parser.LoadScriptString(fileString);
                    parser.Parse();

                    foreach (var sc in parser.Scripts)
                    {
                        script.AppendScriptText(sc);
                    }

                    script.ShowDialog();
                }
            }
        }

        private void linkViewScriptStep3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new LinkLabelLinkClickedEventHandler(linkViewScriptStep3_LinkClicked), new object[] { sender, e });
            }
            else
            {
                using (ScriptViewerForm script = new ScriptViewerForm())
                {
                    // Handles the step 4 link (llblCreateUser). The embedded user script is shown
                    // unparsed, with its password marker replaced by the same default password
                    // text the credential pages prefill.
                    string fileString = Properties.Resources.CreateMixedModeuser;
                    fileString = fileString.Replace("<USERPWDGOESHERE>", "<DEFAULT_USER_PASSWORD>");
                    script.AppendScriptText(fileString);
                    script.ShowDialog();
                }
            }
        }

        #endregion

        #endregion

        #region private methods

        /// <summary>
        /// Waits for any running search, then binds _serverList to the connection or manual combo
        /// and preselects _localSqlServer.
        /// </summary>
        private void RefreshSQLServerListUI(bool manualInstall)
        {
            // if we are running the refresh from another thread wait for it to finish
            if (_isRefreshingSqlList)
            {
                pnlConnectionInfo.Hide();
                pnlManualConnectionInfo.Hide();
                pnlManualSqlSearch.Visible = true;
                pnlSqlSearch.Visible = true;
                // Busy loop on the UI thread. Application.DoEvents keeps the window painting and
                // responsive while the pool thread finishes and clears the flag.
                while (_isRefreshingSqlList)
                {
                    Application.DoEvents();
                }
                pnlManualConnectionInfo.Show();
                pnlManualSqlSearch.Visible = false;
                pnlSqlSearch.Visible = false;
                pnlConnectionInfo.Show();
            }

            // Sorting and binding happen under the lock, so they do not overlap a merge on another
            // thread.
            lock (_serverListLocker)
            {
                _serverList.Sort();
                if (!manualInstall)
                {
                    cboServers.DataSource = _serverList;

                    if (_localSqlServer != string.Empty)
                    {
                        cboServers.Text = _localSqlServer;
                    }
                    cboServers.Focus();
                }
                else
                {
                    cboManualDBServer.DataSource = _serverList;
                    if (_localSqlServer != string.Empty)
                    {
                        cboManualDBServer.Text = _localSqlServer;
                    }
                    cboManualDBServer.Focus();
                }
            }
        }

        /// <summary>
        /// Builds a connection string for the current authentication mode, with user and password
        /// only for mixed mode, and assigns it to _appCredentials before returning it. Callers that
        /// store the result in _connectionString therefore change _appCredentials too. An unknown
        /// mode gives null.
        /// </summary>
        private ConnectionString GetConnectionString(string server, string database, string userName, string password)
        {
            switch (_authentication)
            {
                case authentication.MixedModeAuthentication:
                    _appCredentials = new ConnectionString(server, database, userName, password);
                    break;
                case authentication.WindowsAuthentication:
                    _appCredentials = new ConnectionString(server, database);
                    break;
                default:
                    _appCredentials = null;
                    break;
            }
            return _appCredentials;
        }

        /// <summary>
        /// Installs the embedded express instance named IXLEVANPRO and prepares the administrator
        /// connection to it; returns false on cancel or failure.
        /// </summary>
        private bool PerformSQLServer2008ExpressInstall()
        {
            // This is here in case a reinstall is run over ixleVan Pro SQLEXP
            // If we performed this install do a quick check to see if it is there
            if (SqlExpressEmbeddedInstall.IsExpressInstalled("IXLEVANPRO"))
            {
                // An existing instance counts as success, and _connectionString is left as it was.
                return true;
            }

            if (_authentication.Equals(authentication.MixedModeAuthentication))
            {
                // Mixed mode needs a sysadmin password, which is taken from the dialog; cancelling
                // the dialog aborts the install.
                using (SqlExpressPasswordDialog dlg = new SqlExpressPasswordDialog())
                {
                    DialogResult result = dlg.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        txtPassword.Text = dlg.Password;
                        txtUserName.Text = "sa";
                        // Example: on machine HOST1 the server becomes HOST1\IXLEVANPRO.
                        cboServers.Text = string.Format("{0}\\{1}", Environment.MachineName, "IXLEVANPRO");
                        _connectionString = GetConnectionString(cboServers.Text, MasterDatabase, txtUserName.Text, txtPassword.Text);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                cboServers.Text = string.Format("{0}\\{1}", Environment.MachineName, "IXLEVANPRO");
                // With Windows authentication, the user name and password fields are passed but
                // GetConnectionString ignores them.
                _connectionString = GetConnectionString(cboServers.Text, MasterDatabase, txtUserName.Text, txtPassword.Text);
            }

            SqlExpressEmbeddedInstall sqlExpInstall = new SqlExpressEmbeddedInstall();

            try
            {
                sqlExpInstall.AutostartSqlBrowserService = true;
                sqlExpInstall.AutostartSqlService = true;
                // Case-sensitive, accent-sensitive collation for the new instance.
                sqlExpInstall.Collation = "SQL_Latin1_General_Cp1_CS_AS";
                sqlExpInstall.DisableNetworkProtocols = false;
                sqlExpInstall.InstanceName = "IXLEVANPRO";
                sqlExpInstall.ReportErrors = true;
                sqlExpInstall.SetupFileLocation = SqlExpressPath;
                sqlExpInstall.SqlBrowserAccountName = "";
                sqlExpInstall.SqlBrowserPassword = "";
                sqlExpInstall.SqlDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Microsoft SQL Server");
                sqlExpInstall.SqlInstallDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Microsoft SQL Server");
                sqlExpInstall.SqlInstallSharedDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), @"Microsoft SQL Server");
                sqlExpInstall.SqlServiceAccountName = "";
                sqlExpInstall.SqlServicePassword = "";
                // SQL security mode and the sysadmin password are set only for mixed mode; Windows
                // mode gets an empty password.
                sqlExpInstall.UseSqlSecurityMode = (_authentication.Equals(authentication.MixedModeAuthentication));
                sqlExpInstall.SysadminPassword = (_authentication.Equals(authentication.MixedModeAuthentication) ? txtPassword.Text : string.Empty);

                // Any exception from configuring or running setup becomes false.
                return sqlExpInstall.InstallExpress();
            }
            catch
            {
                return false;
            }
        }

    /// <summary>
    /// Callback of the registered wait. On a signal it runs a search on this pool thread. On
    /// timeout it removes the wait, warns the user, and signals the event to release a thread
    /// blocked in RefreshSqlServerList.
    /// </summary>
    private void RefreshSqlServerList(object state, bool timedOut)
        {
            TaskInfo info = (TaskInfo)state;

            if (!timedOut)
            {
                RefreshSqlServerList(null);
            }
            if (timedOut)
            {
                if (info.Handle != null)
                {
                    info.Handle.Unregister(null);
                }
                MessageBox.Show(ixleVanCommonStrings.DBInstallerCannotEstablish, ixleVanCommonStrings.DBInstaller, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _autoResetEvent.Set();
            }
        }

        /// <summary>
        /// Runs one discovery pass and merges its rows into _serverList. The worker is started only
        /// if idle, and this thread then blocks until BackGroundWorkerRunWorkerCompleted signals.
        /// </summary>
        private void RefreshSqlServerList(object state)
        {
            try
            {
                _isRefreshingSqlList = true;

                // If the worker is already busy, no wait happens and the merge reuses the current
                // _dataTable.
                if (!_backGroundWorker.IsBusy)
                {
                    _backGroundWorker.RunWorkerAsync();
                    _autoResetEvent.WaitOne();
                }

                lock (_serverListLocker)
                {
                    string localInstance = String.Empty;
                    string ixleVanProInstance = string.Empty;
                    foreach (DataRow row in _dataTable.Rows)
                    {
                        string server = row["ServerName"].ToString();
                        string instance = row["InstanceName"].ToString();

                        // Example: server HOST1 with instance SQL1 gives HOST1\SQL1; an empty
                        // instance gives just HOST1.
                        string fullName = instance != string.Empty ? string.Format(@"{0}\{1}", server, instance) : server;
                        if (!_serverList.Contains(fullName))
                        {
                            _serverList.Add(fullName);
                        }

                        // A server whose name is contained in this machine's name, ignoring case,
                        // counts as local. The last such row wins, and an instance named ZALVITEC
                        // is preferred over other local ones.
                        if (Environment.MachineName.ToUpper().Contains(server.ToUpper()))
                        {
                            localInstance = fullName;
                            if (instance.ToUpper() == "ZALVITEC")
                            {
                                ixleVanProInstance = fullName;
                            }
                        }
                    }

                    // Set the local instance
                    if (_defaultUpgradeDBName != string.Empty)
                    {
                        // The server from saved credentials takes priority over discovered local
                        // servers.
                        _localSqlServer = _defaultUpgradeDBName;
                    }
                    else
                    {
                        _localSqlServer = ixleVanProInstance != string.Empty ? ixleVanProInstance : localInstance;
                    }
                }
            }
            catch
            {
                // ignore errors here - this is just a nice to have feature
                // possible errors include not having the correct .net framework version
                // or not 64 pioneer SQL clients.
            }
            finally
            {
                // Cleared in finally, including after a swallowed error, so the UI wait loop in
                // RefreshSQLServerListUI can end.
                _isRefreshingSqlList = false;
            }
        }

        #region install method used in thread

        private void BeginDatabaseInstall()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyArgumentHandler(BeginDatabaseInstall));
            }

            else
            {
                // Puts the log above the choice panel and empties it before a run.
                txtInstallLog.BringToFront();
                txtInstallLog.Clear();
            }
        }

        private void EndDatabaseInstall()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyArgumentHandler(EndDatabaseInstall));
            }
            else
            {
                // After a run, Next is enabled and Back is disabled, so the only way on is the
                // page chosen by DatabaseInstallPage_CloseFromNext.
                DBInstallWizard.NextEnabled = true;
                DBInstallWizard.BackEnabled = false;
                btnInstall.Enabled = true;
            }
        }

        private void RunInstall(object state)
        {
            // Pool-thread entry for an install. The three steps run in this order, and each one
            // marshals its own UI work.
            BeginDatabaseInstall();
            RunDatabaseInstall();
            EndDatabaseInstall();
        }
        #endregion

        private void RunDatabaseInstall()
        {
            Logger.Get().EnterMethod("RunDatabaseInstall");
            // Hands both connection strings, the authentication mode, the script folder and the
            // executable name to the engine, with SafeSetProgress as its progress callback.
            DatabaseInstallEngine engine = new DatabaseInstallEngine(
                _connectionString,
                _authentication,
                _appCredentials,
                ScriptLocation,
                ExeNameToVersionCheck,
                SafeSetProgress
            );

            DatabaseInstallEngine.Result result = engine.InstallDatabase();
            // Records whether the run turned out to be an upgrade and whether it succeeded; later
            // routing reads both.
            IsUpgrade = result.IsUpgrade;
            _isUpgradeSuccessful = result.Success;

            // Runs on the pool thread, so any message box from it is shown from that thread.
            SaveRangerDbCredentials();
        }

        /// <summary>
        /// Persists the application credentials only after a successful run, and only if they
        /// verify. An exception is shown in a message box rather than propagating out of the pool
        /// thread.
        /// </summary>
        private void SaveRangerDbCredentials()
        {
            if (_isUpgradeSuccessful && _appCredentials != null)
            {
                try
                {
                    if (_appCredentials.VerifyCredential(true))
                    {
                        _appCredentials.Save();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, ixleVanCommonStrings.ConnectionFailed, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                }
            }
        }

        private void SafeSetProgress(string text)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the engine's thread waits until each line has been
                // written.
                Invoke(new SetProgressDelegate(InnerSetProgress), text);
            }
            else
            {
                InnerSetProgress(text);
            }
        }

        private void InnerSetProgress(string text)
        {
            // This runs on the UI thread, so the 1.5-second pause freezes the window and delays
            // the engine for every progress line.
            Thread.Sleep(1500);
            // Example: the third call with the text "Creating tables" appends "3. Creating tables"
            // followed by a line break.
            string log = string.Format("{0}. {1}\r\n", ++_installStep, text);
            txtInstallLog.AppendText(log);
            _userLogger.WriteMessage(log, null);
        }

        #region Set Prompts

        /// <summary>
        /// Replaces every caption with its localized string, then overwrites the install- or
        /// upgrade-specific captions according to IsUpgrade. Order matters, because the later
        /// assignments win. The method also clears the install log.
        /// </summary>
        private void SetTextPrompts()
        {
            // This title is assigned again further down, and that later value is the one shown.
            BeginInfoPage.PageTitle = string.Format(ixleVanCommonStrings.WelcomeToDatabaseSetup, ixleVanCommonStrings.ixleVanLongName);

            lblLoadTypeTables.Text = ixleVanCommonStrings.Step3ViewScript;
            label4.Text = ixleVanCommonStrings.Step3LoadLookupData;
            label6.Text = ixleVanCommonStrings.Step1CreateNewDatabase;
            llblCreateUser.Text = ixleVanCommonStrings.Step4ViewScript;
            llblCreateTables.Text = ixleVanCommonStrings.Step2ViewScript;
            label8.Text = string.Format(ixleVanCommonStrings.Step2Installthecoretablesforthe, ixleVanCommonStrings.ixleVanLongName);
            lblCreateUser.Text = string.Format(ixleVanCommonStrings.Step4CreatetheixleVanProUser, ixleVanCommonStrings.ixleVanLongName);
            llblCreateDatabase.Text = ixleVanCommonStrings.Step1ViewScript;
            label10.Text = ixleVanCommonStrings.Runthefollowingscriptsintheordershown;

            label18.Text = ixleVanCommonStrings.PleaseWait;
            label19.Text = ixleVanCommonStrings.SearchingforSQLServers;

            label14.Text = ixleVanCommonStrings.Theinformationbelowpertains;
            btnManualVerify.Text = ixleVanCommonStrings.Verify;
            btnManualRefresh.Text = ixleVanCommonStrings.Refresh;
            label15.Text = ixleVanCommonStrings.DatabaseServer;
            lblManualUserName.Text = ixleVanCommonStrings.UserNameColon;
            lblManualPassword.Text = ixleVanCommonStrings.PasswordColon;
            chkRestartvRangePro.Text = string.Format(ixleVanCommonStrings.RestartixleVan, ixleVanCommonStrings.ixleVanShortName);

            lblManualInstall.Text = string.Format(ixleVanCommonStrings.PerformamanualInstall, ixleVanCommonStrings.ixleVanLongName);
            btnManualInstall.Text = ixleVanCommonStrings.ManualSetup;
            lblAutomaticInstall1.Text = string.Format(ixleVanCommonStrings.PerformanautomaticInstall, ixleVanCommonStrings.ixleVanLongName);
            btnInstall.Text = ixleVanCommonStrings.AutomaticSetup;
            txtInstallLog.Text = "";

            label7.Text = string.Format(ixleVanCommonStrings.Theinformationbelowpertainstothecredentialsused, ixleVanCommonStrings.ixleVanShortName);
            label11.Text = ixleVanCommonStrings.DatabaseServerColon;
            lblAppUser.Text = ixleVanCommonStrings.UserNameColon;
            lblAppPassword.Text = ixleVanCommonStrings.PasswordColon;

            lblCredentialText.Text = ixleVanCommonStrings.Thecredentialsyouenterheremusthaveadministrator;
            btnVerifyConnection.Text = ixleVanCommonStrings.Verify;
            btnRefresh.Text = ixleVanCommonStrings.Refresh;
            label2.Text = ixleVanCommonStrings.DatabaseServerColon;
            lblUserName.Text = ixleVanCommonStrings.UserNameColon;
            lblPassword.Text = ixleVanCommonStrings.PasswordColon;

            label5.Text = ixleVanCommonStrings.PleaseWait;
            label1.Text = ixleVanCommonStrings.SearchingforSQLServers;

            groupBox1.Text = ixleVanCommonStrings.Installation;
            rdbSwitchDB.Text = string.Format(ixleVanCommonStrings.SwitchtoadifferentixleVanDatabase, ixleVanCommonStrings.ixleVanShortName);
            gbAutentication.Text = ixleVanCommonStrings.ServerAuthentication;
            rbWindowsAuthentication.Text = ixleVanCommonStrings.Windows;
            rbMixedModeAuthentication.Text = ixleVanCommonStrings.SQLServer;
            groupBox3.Text = ixleVanCommonStrings.Description;
            SelectDescriptionLabel.Text = ixleVanCommonStrings.Thisinstallationtypewillinstallandconfigurea;
            rbManual.Text = ixleVanCommonStrings.InstallUpgrademanually;
            rbSqlServer.Text = ixleVanCommonStrings.InstallUpgradeonanexisting;
            rbSqlExpress.Text = ixleVanCommonStrings.InstallonnewinstanceofSQLExpress2005;

            header2.Description = ixleVanCommonStrings.ManualInstallWarn;
            header2.Title = ixleVanCommonStrings.ManualDatabaseInstall;
            ManualUpdateHeader.Description = ixleVanCommonStrings.ManualInstallWarn;
            ManualUpdateHeader.Title = ixleVanCommonStrings.ManualDatabaseInstall;
            header1.Description = ixleVanCommonStrings.ManualInstallWarn;
            header1.Title = ixleVanCommonStrings.ManualDatabaseInstall;
            header3.Description = string.Format(ixleVanCommonStrings.PleaseshutdownandrestartvRangeProService, ixleVanCommonStrings.ixleVanLongName);
            header3.Title = ixleVanCommonStrings.SwitchToNewDatabase;

            DatabaseInstallHeader.Description = string.Format(ixleVanCommonStrings.ClickbelowtobeginsetupofyourixleVan, ixleVanCommonStrings.ixleVanShortName);
            DatabaseInstallHeader.Title = ixleVanCommonStrings.InstallUpgradeDatabase;
            AppCredentialHeader.Description = string.Format(ixleVanCommonStrings.PleaseprovidethecredentialsfortheixleVanBackup, ixleVanCommonStrings.ixleVanShortName);
            AppCredentialHeader.Title = ixleVanCommonStrings.DatabaseUserCredentials;
            ConnectionInfoHeader.Description = ixleVanCommonStrings.Enteryourdatabaseconnectioninformation;
            ConnectionInfoHeader.Title = ixleVanCommonStrings.InstallationDatabaseCredentials;
            SelectInstallHeader.Description = ixleVanCommonStrings.Selectthetypeofinstallationtoproceedwith;
            SelectInstallHeader.Title = ixleVanCommonStrings.InstallUpgradeDatabase;

            // Update InfoPage Prompts
            BeginInfoPage.PageText = ixleVanCommonStrings.Thissetupwizardwillguideyouthroughthe;
            BeginInfoPage.PageTitle = string.Format(ixleVanCommonStrings.WelcometotheDatabaseSetup, ixleVanCommonStrings.ixleVanShortName);
            infoPage2.PageText = ixleVanCommonStrings.Anunexpectederroroccurredwhileupgradingthedatabase;
            infoPage2.PageTitle = ixleVanCommonStrings.DatabaseSwitchFailed;
            infoPage1.PageText = string.Format(ixleVanCommonStrings.YourixleVanBackupReplicationdatabasehasbeen, ixleVanCommonStrings.ixleVanLongName);
            infoPage1.PageTitle = ixleVanCommonStrings.DatabaseSuccessfullySwitched;
            InfoPageFinish2.PageText = string.Format(ixleVanCommonStrings.YourixleVanBackupReplicationdatabaseInstalled, ixleVanCommonStrings.ixleVanShortName);
            InfoPageFinish2.PageTitle = ixleVanCommonStrings.DatabaseSuccessfullySetup;
            infoPageFinishFailed.PageText = ixleVanCommonStrings.Anunexpectederroroccurred;
            infoPageFinishFailed.PageTitle = ixleVanCommonStrings.Databaseinstallupgradefailed;
            infoPageFinish.PageText = string.Format(ixleVanCommonStrings.YourixleVanBackupReplicationdatabaseInstalled, ixleVanCommonStrings.ixleVanShortName);
            infoPageFinish.PageTitle = ixleVanCommonStrings.Databaseinstalledsuccessfully;
            header2.Description = ixleVanCommonStrings.ManualInstallWarn;
            Text = string.Format(ixleVanCommonStrings.ixleVanDatabaseSetup, ixleVanCommonStrings.ixleVanShortName);

            // Case 1.Yes Upgrade
            if (IsUpgrade)
            {
                // Upgrade wording; the return skips the install wording below.
                BeginInfoPage.PageText = ixleVanCommonStrings.BeginInfoPageUpgrade;
                InfoPageFinish2.PageText = ixleVanCommonStrings.InfoPageFinishUpgrade;
                ManualUpdateHeader.Description = ixleVanCommonStrings.ManualUpgradeHeaderDescription;
                ManualUpdateHeader.Title = ixleVanCommonStrings.ManualUpgradeHeaderTitle;
                header1.Description = ixleVanCommonStrings.ManualUpgradeHeaderDescription;
                header1.Title = ixleVanCommonStrings.ManualUpgradeHeaderTitle;
                header2.Description = ixleVanCommonStrings.ManualUpgradeHeaderDescription;
                header2.Title = ixleVanCommonStrings.ManualUpgradeHeaderTitle;
                infoPageFinish.PageText = ixleVanCommonStrings.InfoPageFinishUpgrade;
                lblManualInstall.Text = ixleVanCommonStrings.ManualUpgrade;
                lblAutomaticInstall1.Text = ixleVanCommonStrings.AutomaticUpgrade;
                DatabaseInstallHeader.Title = ixleVanCommonStrings.DatabaseUpgradeHeaderTitle; 
                SelectInstallHeader.Title = ixleVanCommonStrings.DatabaseUpgradeHeaderTitle;
                return;
            }

            // Install wording, reached only when IsUpgrade is false.
            BeginInfoPage.PageText = ixleVanCommonStrings.BeginInfoPageInstall;
            InfoPageFinish2.PageText = ixleVanCommonStrings.InfoPageFinishInstall;
            ManualUpdateHeader.Description = ixleVanCommonStrings.ManualInstallHeaderDescription;
            ManualUpdateHeader.Title = ixleVanCommonStrings.ManualInstallHeaderTitle;
            header1.Description = ixleVanCommonStrings.ManualInstallHeaderDescription;
            header1.Title = ixleVanCommonStrings.ManualInstallHeaderTitle;
            header2.Description = ixleVanCommonStrings.ManualInstallHeaderDescription;
            header2.Title = ixleVanCommonStrings.ManualInstallHeaderTitle;
            infoPageFinish.PageText = ixleVanCommonStrings.InfoPageFinishInstall;
            lblManualInstall.Text = ixleVanCommonStrings.ManualInstall;
            lblAutomaticInstall1.Text = ixleVanCommonStrings.AutomaticInstall;
            DatabaseInstallHeader.Title = ixleVanCommonStrings.DatabaseInstallHeaderTitle;
            SelectInstallHeader.Title = ixleVanCommonStrings.DatabaseInstallHeaderTitle;
        }

        #endregion Set Prompts

        /// <summary>
        /// Check if there is an existing instance with the same name as the product
        /// </summary>
        private bool CheckForExistingInstance()
        {
            // Verifies the administrator connection first; a failure is shown here and rethrown to
            // the caller.
            bool isSqlAvailable;
            try
            {
                isSqlAvailable = _connectionString.VerifyCredential(true);
            }
            catch
            {
                MessageBox.Show(string.Format(ixleVanCommonStrings.Unabletoconnecttoserver, _connectionString.Server));
                throw;
            }

            // Only check if we successfully logged into the database.
            if (isSqlAvailable)
            {
                // Checks through the administrator connection whether the database exists.
                bool doesDbExist;
                using (DatabaseInstallerHelper dbHelper = new DatabaseInstallerHelper(_connectionString.ToString(true)))
                {
                    doesDbExist = dbHelper.DoesDatabaseExist("ixleVanPro");
                }

                if (doesDbExist)
                {
                    // We already checked out that we could make a connection above.
                    isSqlAvailable = _appCredentials.VerifyCredential(true);

                    // Returns the existence check as seen through the application credentials. If
                    // they fail to verify, the exception below reports that the database exists
                    // but cannot be used with them.
                    if (isSqlAvailable)
                    {
                        using (
                            DatabaseInstallerHelper dbHelper =
                                new DatabaseInstallerHelper(_appCredentials.ToString(true)))
                        {
                            return dbHelper.DoesDatabaseExist("ixleVanPro");
                        }
                    }

                    throw new ApplicationCredentialsInvalidException(string.Format(ixleVanCommonStrings.Anexistinginstanceofthedatabasealready,
                                                      "ixleVanPro"));
                }
            }
            // No database, or an administrator connection that did not verify, counts as no
            // existing instance.
            return false;
        }

        /// <summary>
        /// Refreshes the captions, then shows the manual button only for a manual upgrade.
        /// Otherwise it hides the button and moves the automatic button and label down 35 pixels,
        /// once: btnInstall.Top goes from 14 to 49 and the label's from 32 to 67.
        /// </summary>
        private void SetInstallUpgradeControls()
        {
            SetTextPrompts();
            if (IsUpgrade && rbManual.Checked)
            {
                btnManualInstall.Visible = true;
                lblManualInstall.Visible = true;
            }
            else
            {
                btnManualInstall.Visible = false;
                lblManualInstall.Visible = false;
                if (!_isSetInstallUpgradeControlsRun)
                {
                    btnInstall.Top = btnInstall.Top + 35;
                    lblAutomaticInstall1.Top = lblAutomaticInstall1.Top + 35;
                    _isSetInstallUpgradeControlsRun = true;
                }
            }
        }
        #endregion

        #region Internal methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad, so the Load event handlers finish first.
            OnAfterLoad();
        }

        /// <summary>
        /// Called from ShowDialog before the form loads. With saved credentials that verify, it
        /// checks whether the database exists, switches to upgrade mode if it does, and remembers
        /// the server for preselection.
        /// </summary>
        protected virtual void OnBeforeLoad()
        {
            _defaultUpgradeDBName = string.Empty;

            if (ConnectionString.IsDatabaseCredentialsAvailable())
            {
                _appCredentials = new ConnectionString();
                _appCredentials.Load();

                // An empty saved string skips detection, and IsUpgrade stays as the caller set it.
                if (!_appCredentials.ToString().Equals(string.Empty))
                {
                    bool loadSuccessful = false;

                    try
                    {
                        // A verification that throws is treated like one that failed.
                        loadSuccessful = _appCredentials.VerifyCredential(true);
                    }
                    catch
                    {
                        // do nothing - we already have a criteria to fail gracefully
                    }

                    if (loadSuccessful)
                    {
                        using (DatabaseInstallerHelper dbHelper = new DatabaseInstallerHelper(_appCredentials.ToString(true)))
                        {
                            // IsUpgrade is overwritten by the database check whenever the
                            // credentials verify.
                            IsUpgrade = dbHelper.DoesDatabaseExist("ixleVanPro");
                            if (IsUpgrade)
                            {
                                _defaultUpgradeDBName = _appCredentials.Server;
                                Version codeVersion = AssemblyName.GetAssemblyName(Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName,
                                  ExeNameToVersionCheck)).Version;

                                List<string> filesList = DatabaseInstallerHelper.GetAllRequiredUpgradeFiles(_appCredentials, ScriptLocation, codeVersion);
                                // An empty script list clears _databaseInstallUpgradeNeeded, which
                                // SetDefaultRadioButton and the credentials page branch on.
                                if (filesList.Count == 0)
                                {
                                    _databaseInstallUpgradeNeeded = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        protected virtual void OnAfterLoad()
        {
            // The designer sets TopMost; turning it off once loaded lets the window open in front
            // without staying above other windows.
            TopMost = false;
            SetInstallUpgradeControls();
        }

        /// <summary>
        /// Hides the base ShowDialog so that OnBeforeLoad runs first. Because this uses new rather
        /// than override, a call through a base-type reference skips OnBeforeLoad.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            OnBeforeLoad();
            return base.ShowDialog();
        }


        /// <summary>
        /// Sets default radio button for installation
        /// </summary>
        /// <param name="isSQLExpressInstalled">Indicates whether sql express is installed or not</param>
        private void SetDefaultRadioButton(bool isSQLExpressInstalled)
        {
            // By default, SQL Express radio button will be checked
            // Case 1.Yes SQL Express
            if (isSQLExpressInstalled) // SqlEpxress installed
            {
                // Every true branch checks the existing-server option and disables the express
                // one; the branches differ in what else they set.
                Logger.Get().WriteMessage("sqlexpress is installed");
                if (!IsUpgrade) // Not upgrade
                {
                    _userLogger.WriteMessage("not is upgrade");
                    // Setting Checked from code does not raise Click, so the rb*_Click description
                    // handlers do not run; callers set SelectDescriptionLabel themselves.
                    rbSqlServer.Checked = true;

                    rbSqlServer.Enabled = true;
                    rbSqlExpress.Checked = false;
                    rbSqlExpress.Enabled = false;
                    rbManual.Checked = false;
                    rbManual.Enabled = true;
                    rdbSwitchDB.Checked = false;
                    rdbSwitchDB.Enabled = true;

                    return;
                }
                if (_databaseInstallUpgradeNeeded) // this will skip upgrade dlg
                {
                    // An existing database that still needs upgrading: the authentication buttons
                    // follow the saved credentials' mode, which requires _appCredentials to be
                    // loaded.
                    Logger.Get().WriteMessage("database install upgrade needed");
                    rbSqlServer.Checked = true;

                    rbSqlServer.Enabled = true;
                    rbSqlExpress.Checked = false;
                    rbSqlExpress.Enabled = false;
                    rbManual.Checked = false;
                    rbManual.Enabled = true;
                    rdbSwitchDB.Checked = false;
                    rdbSwitchDB.Enabled = true;
                    if (_appCredentials.Mode == authentication.MixedModeAuthentication)
                    {
                        rbMixedModeAuthentication.Checked = true;
                        rbWindowsAuthentication.Checked = false;

                    }
                    else
                    {
                        rbMixedModeAuthentication.Checked = false;
                        rbWindowsAuthentication.Checked = true;
                    }
                }
                else
                {
                    // Database present with no upgrade needed: the same defaults, with the switch
                    // description shown even though the switch option is not checked.
                    rbSqlServer.Checked = true;

                    rbSqlServer.Enabled = true;
                    rbSqlExpress.Checked = false;
                    rbSqlExpress.Enabled = false;
                    rbManual.Checked = false;
                    rbManual.Enabled = true;
                    rdbSwitchDB.Checked = false;
                    rdbSwitchDB.Enabled = true;
                    SelectDescriptionLabel.Text = string.Format(ixleVanCommonStrings.SwitchDB, ixleVanCommonStrings.ixleVanLongName);
                }
            }
            // Case 2.No SQL Express
            else // SQLEXpress not installed
            {
                // Express is available, so it becomes the checked default and every option stays
                // enabled.
                rbSqlServer.Checked = false;
                rbSqlServer.Enabled = true;
                rbSqlExpress.Checked = true;
                rbSqlExpress.Enabled = true;

                rbManual.Checked = false;
                rbManual.Enabled = true;

                rdbSwitchDB.Checked = false;
                rdbSwitchDB.Enabled = true;
            }

        }

        private void rbMixedModeAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when the button becomes checked and when it becomes
            // unchecked. In either case this handler writes this button's Tag value, 0, and clears
            // the user name.
            if (sender is RadioButton)
            {
                _authentication = (authentication)Convert.ToInt16((sender as RadioButton).Tag);
                txtUserName.Text = string.Empty;
            }
        }

        private void rbWindowsAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is RadioButton)
            {
                _authentication = (authentication)Convert.ToInt16((sender as RadioButton).Tag);
                txtUserName.Text = string.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName);
            }
        }

        private void ConnectionInfoPage_CloseFromNext(object sender, PageEventArgs e)
        {

        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked), new object[] { sender, e });
            }
            else
            {
                // Step 1 link (llblCreateDatabase): shows the embedded database-creation script,
                // parsed into batches.
                using (ScriptViewerForm script = new ScriptViewerForm())
                {
                    string fileString = Properties.Resources.CreateDatabase;

                    var parser = new ScriptParser();
                    parser.RemoveGO = false;
                    parser.LoadScriptString(fileString);
                    parser.Parse();

                    foreach (var sc in parser.Scripts)
                    {   
                        script.AppendScriptText(sc);
                    }
                    
                    script.ShowDialog();
                }
            }
        }

        private void ConnectionInfoPage_ShowFromBack(object sender, EventArgs e)
        {
            // Back navigation only refocuses the server combo; the list is not refreshed.
            cboServers.Focus();
        }

        private void ApplicationCredentialsPage_CloseFromBack(object sender, PageEventArgs e)
        {
            // On the express path, Back skips the connection page and returns to the selection
            // page. The express option is enabled again only if the instance is not yet installed.
            if (rbSqlExpress.Checked)
            {
                rbSqlExpress.Enabled = !SqlExpressEmbeddedInstall.IsExpressInstalled("IXLEVANPRO");
                e.Page = SelectInstallPage;
            }
        }

        private void cboServers_Enter(object sender, EventArgs e)
        {
            // Selecting all text on entry makes typing replace the server name.
            cboServers.SelectAll();
        }

        private void lblLoadTypeTables_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new LinkLabelLinkClickedEventHandler(lblLoadTypeTables_LinkClicked), new object[] { sender, e });
            }
            else
            {
                // Step 3 link: shows the embedded lookup-data script, parsed into batches.
                using (ScriptViewerForm script = new ScriptViewerForm())
                {
                    string fileString = Properties.Resources.LoadTypeTables;

                    var parser = new ScriptParser();
                    parser.RemoveGO = false;
                    parser.LoadScriptString(fileString);
                    parser.Parse();

                    foreach (var sc in parser.Scripts)
                    {
                        script.AppendScriptText(sc);
                    }

                    script.ShowDialog();
                }
            }
        }

        private void cboManualDBServer_Enter(object sender, EventArgs e)
        {
            cboManualDBServer.SelectAll();
        }

        private void ManualInstallPage_CloseFromNext(object sender, PageEventArgs e)
        {
            // Only moves focus; e.Page is left to the wizard.
            cboManualDBServer.Focus();
        }

        private void ManualUpdatePage_CloseFromBack(object sender, PageEventArgs e)
        {
            cboManualDBServer.Focus();
            // Back from the script list: an upgrade goes to the selection page, a fresh install to
            // the manual steps.
            e.Page = IsUpgrade ? SelectInstallPage : ManualInstallPage;
        }

        private void ManualConnInfoPage_ShowFromBack(object sender, EventArgs e)
        {
            cboManualDBServer.Focus();
        }

        private void ManualConnInfoPage_CloseFromNext(object sender, PageEventArgs e)
        {
            // The manual connection page is followed by the script list in every case, marked as
            // an upgrade page.
            e.Page = ManualUpdatePage;
            e.Page.IsUpgradePage = true;
        }

        private void rbSqlExpress_Click(object sender, EventArgs e)
        {
            // Click, not CheckedChanged, updates the description, so only user clicks change it.
            SelectDescriptionLabel.Text = ixleVanCommonStrings.InstallNewDbInstance;
        }

        private void rbSqlServer_Click(object sender, EventArgs e)
        {
            SelectDescriptionLabel.Text = ixleVanCommonStrings.InstallOldDbInstance;
        }

        private void rbManual_Click(object sender, EventArgs e)
        {
            SelectDescriptionLabel.Text = ixleVanCommonStrings.InstallManualDbInstance;
        }

        private void SwitchToNewDB_CloseFromNext(object sender, PageEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new PageEventHandler(SwitchToNewDB_CloseFromNext), new object[] { sender, e });
            }
            else
            {
                // The restart page leads to the switch end page, where the restart is carried out.
                e.Page = EndPageSwitchDB;
            }
        }

        private void EndPageSwitchDB_ShowFromNext(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(EndPageSwitchDB_ShowFromNext), new object[] { sender, e });
            }
            else
            {
                try
                {
                    // When the service is registered and restart is checked, Next stays off while
                    // backgroundWorker1 restarts it; that worker's completion handler enables Next
                    // again.
                    DBInstallWizard.BackEnabled = false;
                    DBInstallWizard.CancelEnabled = false;

                    if (_isixleVanProServiceRunning && chkRestartvRangePro.Checked)
                    {
                        DBInstallWizard.NextEnabled = false;
                        Cursor = Cursors.WaitCursor;
                        backgroundWorker1.RunWorkerAsync();
                    }
                    else
                    {
                        DBInstallWizard.NextEnabled = true;
                        Cursor = Cursors.Default;
                    }
                }
                catch (Exception ex)
                {
                    // RunWorkerAsync throws if the worker is still busy; Next and the cursor are
                    // then restored so the user can leave the page.
                    MessageBox.Show(ixleVanCommonStrings.Failedtoswitchdatabase, ixleVanCommonStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Logger.Get().WriteError("Failed to switch database. " + ex.Message);
                    Logger.Get().WriteError(ex);

                    DBInstallWizard.NextEnabled = true;
                    Cursor = Cursors.Default;
                }
            }
        }

        private void DBSwitchFailed_ShowFromNext(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(DBSwitchFailed_ShowFromNext), new object[] { sender, e });
            }
            else
            {
                try
                {
                    // The switch-failure page gets the same lock-down of Back and Cancel as the
                    // other end pages.
                    DBInstallWizard.BackEnabled = false;
                    DBInstallWizard.CancelEnabled = false;
                }
                catch
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        private void DBSwitchFailed_CloseFromNext(object sender, PageEventArgs e)
        {
            // Like EndPageFailed_CloseFromNext, leaving this page ends the process with exit code
            // 460, after logging.
            Logger.Get().WriteError("Database switch failed. Exit 460.");
            Environment.Exit(460);
        }

        private bool CheckIfIxleVanProServiceRegistered()
        {
            try
            {
                // Looks up the service by a name built from localized strings. Reading Status
                // throws when no such service exists, and the catch turns that into false. Only
                // Running or Stopped return true, so a paused or pending service also gives false.
                _ixleVanProServiceController = new ServiceController(ixleVanCommonStrings.ixleVanLongName + " " + ixleVanCommonStrings.Service);

                if (_ixleVanProServiceController.Status.ToString() == ServiceControllerStatus.Running.ToString() ||
                     _ixleVanProServiceController.Status.ToString() == ServiceControllerStatus.Stopped.ToString())
                {
                    Logger.Get().WriteDebug(string.Format(ixleVanCommonStrings.ServiceIsAlreadyRegistered, ixleVanCommonStrings.ixleVanLongName));
                    return true;
                }
            }
            catch
            {
                Logger.Get().WriteDebug(string.Format(ixleVanCommonStrings.ServiceIsNotRegistered, ixleVanCommonStrings.ixleVanLongName));
                return false;
            }
            return false;
        }

        private void SwitchToNewDB_CloseFromBack(object sender, PageEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new PageEventHandler(SwitchToNewDB_CloseFromBack), new object[] { sender, e });
            }
            else
            {
                // Back from the restart page goes to the install page after an accepted upgrade,
                // otherwise to the connection page.
                e.Page = _isInstallToUpgrade ? DatabaseInstallPage : ConnectionInfoPage;
                DBInstallWizard.BackEnabled = true;
            }
        }

        private void BeforeSwitchToNewDB()
        {
            // Verifies the application credentials for a switch. If they connect and the database
            // exists, the run becomes an upgrade and an install/upgrade pass is marked as needed.
            _canConnect = _appCredentials.VerifyCredential(true);

            if (_canConnect)
            {
                using (DatabaseInstallerHelper dbHelper = new DatabaseInstallerHelper(_appCredentials.ToString(true)))
                {
                    IsUpgrade = dbHelper.DoesDatabaseExist("ixleVanPro");
                    if (IsUpgrade)
                    {
                        _databaseInstallUpgradeNeeded = true;
                    }
                }
            }
        }

        private void chkRestartvRangePro_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the restart option while switching with the service registered shows a
            // warning that the new connection will not take effect without a restart.
            if (!chkRestartvRangePro.Checked && !chkRestartvRangePro.Checked && rdbSwitchDB.Checked && _isixleVanProServiceRunning)
            {
                MessageBox.Show(string.Format(ixleVanCommonStrings.ThenewDatabaseconnectionWontTakeEffect, ixleVanCommonStrings.ixleVanShortName),
                                ixleVanCommonStrings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Logger.Get().WriteDebug(ixleVanCommonStrings.UserchoosenottorestartixleVanProService);
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread. It re-checks the service, stops it if running and waits with
            // no timeout until it reports Stopped, then starts it. Any exception ends up in
            // e.Error.
            if (CheckIfIxleVanProServiceRegistered())
            {
                if (_ixleVanProServiceController.Status.ToString() == ServiceControllerStatus.Running.ToString())
                {
                    _ixleVanProServiceController.Stop();
                    _ixleVanProServiceController.WaitForStatus(ServiceControllerStatus.Stopped);
                }
                _ixleVanProServiceController.Start();
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised on the UI thread, because RunWorkerAsync was called there. Next and the
            // cursor are restored whatever the outcome.
            DBInstallWizard.NextEnabled = true;
            Cursor = Cursors.Default;

            if (e.Error != null)
            {
                Logger.Get().WriteDebug(string.Format(ixleVanCommonStrings.FailedToStopService, ixleVanCommonStrings.ixleVanShortName));
                MessageBox.Show(string.Format(ixleVanCommonStrings.FailedToStopService, ixleVanCommonStrings.ixleVanShortName), ixleVanCommonStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                Logger.Get().WriteDebug(ixleVanCommonStrings.RestartedService, ixleVanCommonStrings.ixleVanLongName);
            }
        }

        private void rdbSwitchDB_Click(object sender, EventArgs e)
        {
            SelectDescriptionLabel.Text = string.Format(ixleVanCommonStrings.SwitchDB, ixleVanCommonStrings.ixleVanLongName);
        }

        #endregion

        /// <summary>
        /// Used to marshal BeginDatabaseInstall and EndDatabaseInstall onto the UI thread.
        /// </summary>
        private delegate void EmptyArgumentHandler();

        /// <summary>
        /// Used by SafeSetProgress to call InnerSetProgress on the UI thread.
        /// </summary>
        private delegate void SetProgressDelegate(string text);
    }
}
