/*
 * Creates and upgrades a database from SQL scripts embedded in the executing assembly. Verify
 * checks for the database through a connection that names no database, and runs the shared create
 * script if it is missing. It then compares the embedded upgrade script names under ScriptClass
 * with the names recorded in the SchemaManager.Upgrades table. Missing upgrades run in name order,
 * and each is recorded only after its script finishes without throwing. Scripts are split on GO
 * lines and run batch by batch. Each query helper opens and closes its own connection, picking the
 * target database or the no-database settings by a flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
// MariaDB stands in for SQL Server (MySqlConnector).
using SqlCommand = MySqlConnector.MySqlCommand;
using SqlConnection = MySqlConnector.MySqlConnection;
using SqlDataReader = MySqlConnector.MySqlDataReader;
using SqlParameter = MySqlConnector.MySqlParameter;
using System.Text.RegularExpressions;
using System.Reflection;
using System.IO;
using Zalvitec.Logging;
using Zalvitec.DataAccessExt;

namespace Zalvitec.CatalogManager.DataAccess.SchemaManager
{
    public class SqlServerSchemaManager : ISchemaManager
    {
        /// <summary>
        /// ScriptClass selects the resource folder for upgrade and user-admin scripts; the create
        /// script name doesn't depend on it.
        /// </summary>
        public SqlServerSchemaManager(ConnectionString connectionString, string scriptClass)
        {
            ConnectionString = connectionString;
            ScriptClass = scriptClass;
        }

        #region Properties
        public ConnectionString ConnectionString
        {
            get; private set;
        }

        public ConnectionString MasterConnectionString
        {
            get
            {
                // Clearing Database lets server-level work such as checking, creating or dropping
                // the database connect while the database itself may not exist.
                return new ConnectionString(ConnectionString) { Database = null }; // MariaDB has no "master": connect without a database
            }
        }

      
        public string ScriptClass
        {
            get;
            private set;
        }
        #endregion

        public void Verify()
        {
            // The upgrade check reads the SchemaManager.Upgrades table inside the target database,
            // so the database has to exist before that check runs.
            if (!DatabaseExists())
            {
                Logger.Get().WriteDebug("Creating database '{0}'", ConnectionString.Database);
                CreateDatabase();
                Logger.Get().WriteDebug("Finished creating database '{0}'", ConnectionString.Database);
            }
            
            Logger.Get().WriteDebug("Database '{0}' exists", ConnectionString.Database);
            
            if (!IsUpToDate())
            {
                Logger.Get().WriteDebug("Updating database");
                RunAvailableUpgrades();
                Logger.Get().WriteDebug("Finished updating database");
            }
            
            Logger.Get().WriteDebug("Database is up to date");
        }

        public bool DatabaseExists()
        {
            // The outer SELECT wraps the subquery so exactly one row comes back: the schema name
            // if it exists, otherwise NULL.
            SqlCommand cmd = new SqlCommand("SELECT (SELECT SCHEMA_NAME FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @DbName)");
            // A null Database is sent as an empty name, which matches no schema.
            cmd.Parameters.Add(new SqlParameter("@DbName", (object)ConnectionString.Database ?? string.Empty));
            QueryResult result = ExecuteScalar(cmd, true);

            // NULL arrives as DBNull, whose ToString is empty, so a missing schema yields false.
            return !String.IsNullOrEmpty(result.Value.ToString());
        }

        public void CreateDatabase()
        {
            string script = GetScript("SchemaManager.Create");
            // Every occurrence of the text DbName is replaced, even inside longer words; for a
            // database named Catalog, a `DbName` in the script becomes `Catalog`.
            script = script.Replace("DbName", this.ConnectionString.Database);
            Logger.Get().WriteDebug("Running script to create database '{0}'", ConnectionString.Database);
            // Runs on the no-database connection because the target database doesn't exist yet.
            ExecuteScript(script, true);
            Logger.Get().WriteDebug("Finished running script to create database '{0}'", ConnectionString.Database);
        }

        public void DeleteDatabase()
        {
            string databaseName = ConnectionString.Database ?? string.Empty;
            string literalName = databaseName.Replace("'", "''");
            // Backticks inside the name are doubled so it stays a single quoted identifier; for
            // example, a`b is sent as `a``b`.
            string identifierName = databaseName.Replace("`", "``");

            // IF EXISTS makes dropping a missing database a no-op.
            SqlCommand cmd = new SqlCommand(String.Format("DROP DATABASE IF EXISTS `{0}`", identifierName));
            ExecuteNonQuery(cmd, true);
        }



        public bool IsUpToDate()
        {
            Logger.Get().WriteDebug("Checking if database '{0}' is up to date", ConnectionString.Database);
            // Count forces the lazy query, so the applied list and the resource names are both
            // read at this point.
            int unappliedCount = GetUnappliedUpgrades().Count();
            Logger.Get().WriteDebug("{0} unapplied updates found for database '{1}'", unappliedCount, ConnectionString.Database);
            return unappliedCount == 0;
        }

        public void RunAvailableUpgrades()
        {
            // The applied names are read into a list when this call is made, so recording upgrades
            // inside the loop doesn't change which scripts run.
            IEnumerable<string> upgrades = GetUnappliedUpgrades();

            foreach (string upgrade in upgrades)
            {
                Logger.Get().WriteDebug("Applying update script '{0}' to database '{1}'", upgrade, ConnectionString.Database);
                string script = GetScript(upgrade);
                // If a script throws, the loop stops before RecordUpgrade, so that upgrade stays
                // unrecorded and is tried again on the next Verify.
                ExecuteScript(script, false);

                Logger.Get().WriteDebug("Recording update script '{0}' to database '{1}'", upgrade, ConnectionString.Database);
                // The stored name is the relative form, e.g. Catalog.Upgrades.001.Init, which is
                // what GetUnappliedUpgrades compares later.
                RecordUpgrade(upgrade);
            }
        }

        private void RecordUpgrade(string upgradeToRun)
        {
            SqlCommand cmd = new SqlCommand("INSERT INTO `SchemaManager.Upgrades` (`UpgradeName`) VALUES (@UpgradeName)");
            cmd.Parameters.Add(new SqlParameter("@UpgradeName", upgradeToRun));

            ExecuteNonQuery(cmd, false);
        }

        private IEnumerable<string> GetUnappliedUpgrades()
        {
            IEnumerable<string> availableUpgrades = GetAvailableUpgrades();
            IEnumerable<string> appliedUpgrades = GetAppliedUpgrades();

            // A name counts as applied only on an exact, case-sensitive match with a recorded
            // name.
            return availableUpgrades.Where<string>(upgrade => !appliedUpgrades.Contains<string>(upgrade));
        }

        private IEnumerable<string> GetAvailableUpgrades()
        {
            // namespace.Scripts.dbType.Upgrades.Spartans.300.script_name.sql
            Assembly assem = Assembly.GetExecutingAssembly();
            string scriptsBase = string.Format("{0}.Scripts.", assem.GetName().Name);
            string dbScriptBase = string.Format("{0}{1}.Upgrades.", scriptsBase, ScriptClass);
            string[] scriptNames = assem.GetManifestResourceNames();

            // For an assembly named A and ScriptClass Catalog, resource
            // A.Scripts.Catalog.Upgrades.001.Init.sql passes this prefix filter, loses A.Scripts.
            // and .sql below, and becomes Catalog.Upgrades.001.Init, which GetScript turns back
            // into the full resource name.
            var matchingScripts = from scriptName in scriptNames
                    where scriptName.StartsWith(dbScriptBase)
                    select scriptName;

            var relativeNames = from scriptName in matchingScripts
                    select scriptName.Replace(scriptsBase, string.Empty);

            // Replace removes .sql wherever it appears in the name, not only at the end.
            var upgradeNames = from scriptName in relativeNames
                    select scriptName.Replace(".sql", string.Empty);

            // Names sort as text, not as numbers: 10 sorts before 9, while zero-padded 009 sorts
            // before 010.
            var result = from scriptName in upgradeNames
                         orderby scriptName
                         select scriptName;

            return result;
        }

        private IEnumerable<string> GetAppliedUpgrades()
        {
            List<string> appliedUpgrades = new List<string>();
            // Runs against the target database; if the SchemaManager.Upgrades table is absent, the
            // query throws.
            SqlCommand cmd = new SqlCommand("SELECT `UpgradeName` FROM `SchemaManager.Upgrades`");

            SqlConnection cnn = null;

            try
            {
                // Opens the connection
                cnn = new SqlConnection(ConnectionString.ToString());
                cnn.Open();
                cmd.Connection = cnn;
               
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    appliedUpgrades.Add(reader.GetString(0));
                }
            }
            finally
            {
                // Close the Connection whether the options succeeded or failed (close always executes prior to the finally return)
                if (cnn != null)
                {
                    cnn.Close();
                    cnn.Dispose();
                }
            }

            // Fully read before returning, so callers get a snapshot taken at call time.
            return appliedUpgrades;
        }

       public void GiveUserPermissions(string username, string password)
       {
           // The script is a composite format string: {0} gets the database name, {1} the escaped
           // user name and {2} the escaped password. Any other literal braces in it must be
           // doubled, or Format throws.
           string script = GetScript(string.Format("{0}.UserAdmin.CreateMixedModeUser", ScriptClass));
           script = String.Format(script, ConnectionString.Database, EscapeLiteral(username), EscapeLiteral(password));

           Logger.Get().WriteDebug("Creating mixed mode user '{0}'", username);
           // Runs on the no-database connection, so the script itself must name the database it
           // grants on.
           ExecuteScript(script, true);
           Logger.Get().WriteDebug("Finished Creating mixed mode user'{0}'", username);
       }

        private static string EscapeLiteral(string value)
        {
            // Null becomes an empty string, and backslashes and single quotes are doubled; for
            // example, it's\x becomes it''s\\x.
            return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''");
        }

        #region Query Execution
        /// <summary>
        /// Picks the target or no-database settings, runs the command once, and always closes the
        /// connection; exceptions pass through to the caller.
        /// </summary>
        protected virtual void ExecuteNonQuery(SqlCommand command, bool againstMaster)
        {
            SqlConnection cnn = null;
            ConnectionString connectionString = ConnectionString;

            if (againstMaster)
            {
                connectionString = MasterConnectionString;
            }

            try
            {
                // Opens the connection
                cnn = new SqlConnection(connectionString.ToString());
                cnn.Open();
                command.Connection = cnn;
               
                command.ExecuteNonQuery();
            }

            finally
            {
                // Close the Connection whether the options succeeded or failed
                if (cnn != null)
                {
                    cnn.Close();
                    cnn.Dispose();
                }
            }
        }

        /// <summary>
        /// Uses the same connection choice as ExecuteNonQuery and wraps the scalar in a
        /// QueryResult.
        /// </summary>
        protected virtual QueryResult ExecuteScalar(SqlCommand command, bool againstMaster)
        {
            QueryResult result;
            SqlConnection cnn = null;
            
            ConnectionString connectionString = ConnectionString;

            if (againstMaster)
            {
                connectionString = MasterConnectionString;
            }

            try
            {
                // Opens the connection
                cnn = new SqlConnection(connectionString.ToString());
                cnn.Open();
                command.Connection = cnn;

                // A NULL column arrives as DBNull, while a query that returns no row gives null.
                result = new QueryResult(true, command.ExecuteScalar());
            }
            catch (Exception)
            {
                result = new QueryResult(false);
                // The exception is rethrown, so this method never hands back a result with Success
                // false.
                throw;
            }
            finally
            {
                // Close the Connection whether the options succeeded or failed
                if (cnn != null)
                {
                    cnn.Close();
                    cnn.Dispose();
                }
            }

            return result;
        }

        protected virtual void ExecuteScript(string script, bool againstMaster)
        {
            ConnectionString connectionString = ConnectionString;

            if (againstMaster)
            {
                connectionString = MasterConnectionString;
            }

            // Splits on lines holding only GO, matched case-sensitively, trims each batch, and
            // drops empty batches and any batch that begins with DELIMITER, including the rest of
            // that batch. For example, text, GO, blank line, GO, text gives two commands.
            var scriptsCollection = 
                from txt in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline) 
                select txt.Trim() into txt 
                where !String.IsNullOrEmpty(txt) && !txt.StartsWith("DELIMITER")
                select txt;

            
            // All batches share one connection and run in order; a failing batch throws, and later
            // batches don't run.
            using (SqlConnection cnn = new SqlConnection(connectionString.ToString()))
            {
                cnn.Open();

                foreach (string txt in scriptsCollection)
                {
                    SqlCommand cmd = new SqlCommand(txt, cnn);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }

                cnn.Close();
            }
        }
        #endregion

        #region Script Retrieval
        private string GetScript(string scriptName)
        {
            Assembly assem = Assembly.GetExecutingAssembly();

            // For example, SchemaManager.Create in assembly A resolves to the resource
            // A.Scripts.SchemaManager.Create.sql.
            string fullScriptName = string.Format("{0}.Scripts.{1}.sql", assem.GetName().Name, scriptName);

            string result;
            // If no resource has that name, the stream is null and the StreamReader constructor
            // throws ArgumentNullException.
            using (Stream resourceStream = assem.GetManifestResourceStream(fullScriptName))
            {
                using (StreamReader sr = new StreamReader(resourceStream))
                {
                    result = sr.ReadToEnd();
                }
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Pairs a success flag with a scalar value; the one-argument constructor leaves Value
        /// null.
        /// </summary>
        protected class QueryResult
        {
            public QueryResult(bool success, object value): this(success)
            {
                Value = value;
            }

            public QueryResult(bool success)
            {
                Success = success;
            }

            public bool Success { get; private set; }
            public object Value { get; private set; }
        }
    }
}
