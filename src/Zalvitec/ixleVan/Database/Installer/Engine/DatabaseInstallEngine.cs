using System;
using System.IO;
using System.Reflection;
using Zalvitec.DataAccess;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Database.Installer.Engine
{
    /// <summary>
    /// Installs the product's database (database, tables, type tables, the application user, stored procedures) or
    /// upgrades an existing one (the upgrade scripts newer than it, then the stored procedures), reporting each step.
    /// </summary>
    public class DatabaseInstallEngine
    {
        public class Result
        {
            public bool IsUpgrade { get; set; }
            public bool Success { get; set; }
        }

        private readonly ConnectionString _connectionString;
        private readonly authentication _authentication;
        private readonly ConnectionString _appCredentials;
        private readonly string _scriptLocation;
        private readonly string _exeNameToVersionCheck;
        private readonly Action<string> _setProgress;

        public DatabaseInstallEngine(ConnectionString connectionString, authentication authentication, ConnectionString appCredentials,
                                     string scriptLocation, string exeNameToVersionCheck, Action<string> setProgress)
        {
            _connectionString = connectionString;
            _authentication = authentication;
            _appCredentials = appCredentials;
            _scriptLocation = scriptLocation;
            _exeNameToVersionCheck = exeNameToVersionCheck;
            _setProgress = setProgress;
        }

        public Result InstallDatabase()
        {
            Result result = new Result();
            try
            {
                using (DatabaseInstallerHelper helper = new DatabaseInstallerHelper(_connectionString.ToString(true)))
                {
                    result.IsUpgrade = helper.DoesDatabaseExist(_appCredentials.Database);
                    if (!result.IsUpgrade)
                    {
                        _setProgress("Creating the database");
                        helper.RunScript(Properties.Resources.CreateDatabase);
                        _setProgress("Creating the tables");
                        helper.RunScript(Properties.Resources.CreateTables);
                        _setProgress("Loading the type tables");
                        helper.RunScript(Properties.Resources.LoadTypeTables);
                        if (_authentication == authentication.MixedModeAuthentication)
                        {
                            _setProgress("Creating the application user " + _appCredentials.UserID);
                            helper.RunScript(Properties.Resources.CreateMixedModeuser.Replace("<USERPWDGOESHERE>", _appCredentials.Password.Replace("\\", "\\\\").Replace("'", "''")));
                        }
                    }
                    else
                    {
                        Version codeVersion = AssemblyName.GetAssemblyName(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _exeNameToVersionCheck)).Version;
                        foreach (string file in DatabaseInstallerHelper.GetAllRequiredUpgradeFiles(_appCredentials, _scriptLocation, codeVersion))
                        {
                            _setProgress("Running the upgrade script " + Path.GetFileName(file));
                            helper.RunScriptFile(file);
                            helper.SetDatabaseVersion(_appCredentials.Database, DatabaseInstallerHelper.GetVersionFromScriptFileName(file));
                        }
                    }
                    _setProgress("Creating the stored procedures");
                    helper.RunScriptFile(Path.Combine(_scriptLocation, "CreateCustomStoredProcedures.sql"));
                    helper.RunScriptFile(Path.Combine(_scriptLocation, "CreateGeneratedStoredProcedures.sql"));
                }
                _setProgress("The database is ready");
                result.Success = true;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ex);
                _setProgress("The database install failed: " + ex.Message);
            }
            return result;
        }
    }
}
