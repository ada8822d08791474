using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using MySqlConnector;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.Installer.Engine
{
    /// <summary>
    /// An open connection to the database server for the installer: whether the product's database exists, its
    /// version, and running the scripts (batches separated by GO lines).
    /// </summary>
    public class DatabaseInstallerHelper : IDisposable
    {
        private readonly MySqlConnection _connection;

        public DatabaseInstallerHelper(string connectionString)
        {
            _connection = new MySqlConnection(connectionString);
            _connection.Open();
        }

        public bool DoesDatabaseExist(string databaseName)
        {
            using (MySqlCommand command = new MySqlCommand("SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @name", _connection))
            {
                command.Parameters.AddWithValue("@name", databaseName);
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        /// <summary>The version the database was installed or last upgraded to (ConfigurationOption LastUpgradedVersion).</summary>
        public Version GetDatabaseVersion(string databaseName)
        {
            using (MySqlCommand command = new MySqlCommand(string.Format("SELECT `Value` FROM `{0}`.`ConfigurationOption` WHERE `Name` = 'LastUpgradedVersion' LIMIT 1", databaseName), _connection))
            {
                return new Version(Convert.ToString(command.ExecuteScalar()));
            }
        }

        public void SetDatabaseVersion(string databaseName, Version version)
        {
            using (MySqlCommand command = new MySqlCommand(string.Format("UPDATE `{0}`.`ConfigurationOption` SET `Value` = @version WHERE `Name` = 'LastUpgradedVersion'", databaseName), _connection))
            {
                command.Parameters.AddWithValue("@version", version.ToString());
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Runs a script's batches in order; a DELIMITER batch (for the mysql command-line client) is skipped.</summary>
        public void RunScript(string scriptText)
        {
            ScriptParser parser = new ScriptParser();
            parser.LoadScriptString(scriptText);
            parser.Parse();
            foreach (string batch in parser.Scripts)
            {
                if (batch.TrimStart().StartsWith("DELIMITER", StringComparison.OrdinalIgnoreCase))
                    continue;
                using (MySqlCommand command = new MySqlCommand(batch, _connection))
                {
                    command.CommandTimeout = 0;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void RunScriptFile(string filePath)
        {
            RunScript(File.ReadAllText(filePath));
        }

        /// <summary>
        /// The upgrade scripts in the script folder (named for the version they upgrade to, "6.0.1.0 ....sql") that are
        /// newer than the database and not newer than the code, in version order.
        /// </summary>
        public static List<string> GetAllRequiredUpgradeFiles(ConnectionString appCredentials, string scriptLocation, Version codeVersion)
        {
            Version databaseVersion;
            using (DatabaseInstallerHelper helper = new DatabaseInstallerHelper(appCredentials.ToString(true)))
            {
                databaseVersion = helper.GetDatabaseVersion(appCredentials.Database);
            }

            List<string> files = new List<string>();
            foreach (string file in Directory.GetFiles(scriptLocation, "*.sql"))
            {
                Version version = GetVersionFromScriptFileName(file);
                if (version != null && version > databaseVersion && version <= codeVersion)
                    files.Add(file);
            }
            files.Sort((a, b) => GetVersionFromScriptFileName(a).CompareTo(GetVersionFromScriptFileName(b)));
            return files;
        }

        /// <summary>The version a script's file name starts with, or null.</summary>
        public static Version GetVersionFromScriptFileName(string filePath)
        {
            Match match = Regex.Match(Path.GetFileName(filePath), @"^\d+(\.\d+){1,3}");
            return match.Success ? new Version(match.Value) : null;
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
