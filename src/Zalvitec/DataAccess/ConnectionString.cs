using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Zalvitec.DataAccess
{
	/// <summary>
	/// How the product logs on to its database: as the account it runs as, or with a database user and password.
	/// </summary>
	public enum authentication
	{
		MixedModeAuthentication = 0,
		WindowsAuthentication = 1,
		StandardSql = MixedModeAuthentication,
		StandardWindows = WindowsAuthentication
	}

	/// <summary>
	/// The connection to the product's main database (ixleVanPro). Load and Save keep it in the settings file
	/// beside the programs (ConnectionSettingsFile); with no file it points at this machine.
	/// </summary>
	[Serializable]
	public class ConnectionString
	{
		private const string SettingsName = "ixleVanPro";

		public const string DefaultServer = "127.0.0.1";
		public const string DefaultDatabase = "ixleVanPro";
		public const string DefaultUserID = "ixleVanProUser";
		public const string DefaultPassword = "ixleVanPro";

		public ConnectionString()
			: this(DefaultServer, DefaultDatabase, DefaultUserID, DefaultPassword)
		{
		}

		public ConnectionString(string server, string database)
		{
			Server = server;
			Database = database;
			Mode = authentication.WindowsAuthentication;
			Timeout = 30;
			CommandTimeout = 300;
		}

		public ConnectionString(string server, string database, string userID, string password)
			: this(server, database)
		{
			Mode = authentication.MixedModeAuthentication;
			UserID = userID;
			Password = password;
		}

		public string Server { get; set; }
		public string Database { get; set; }
		public string UserID { get; set; }
		public string Password { get; set; }
		public authentication Mode { get; set; }
		/// <summary>Connection timeout, in seconds.</summary>
		public int Timeout { get; set; }
		/// <summary>Command timeout, in seconds.</summary>
		public int CommandTimeout { get; set; }

		/// <summary>Whether the settings file holds the product's database connection.</summary>
		public static bool IsDatabaseCredentialsAvailable()
		{
			return ConnectionSettingsFile.Read(SettingsName) != null;
		}

		/// <summary>
		/// Reads the connection from the settings file; where the file holds none, the connection stays as it is
		/// (this machine, for a new ConnectionString()).
		/// </summary>
		public bool Load()
		{
			Dictionary<string, string> settings = ConnectionSettingsFile.Read(SettingsName);
			if (settings == null)
				return !string.IsNullOrEmpty(Server);

			Server = ConnectionSettingsFile.Get(settings, "server", Server);
			Database = ConnectionSettingsFile.Get(settings, "database", Database);
			Mode = (authentication)Enum.Parse(typeof(authentication), ConnectionSettingsFile.Get(settings, "mode", Mode.ToString()));
			UserID = ConnectionSettingsFile.Get(settings, "userId", UserID);
			Password = ConnectionSettingsFile.Get(settings, "password", Password);
			Timeout = int.Parse(ConnectionSettingsFile.Get(settings, "timeout", Timeout.ToString()));
			CommandTimeout = int.Parse(ConnectionSettingsFile.Get(settings, "commandTimeout", CommandTimeout.ToString()));
			return true;
		}

		public void Save()
		{
			bool sql = Mode == authentication.MixedModeAuthentication;
			ConnectionSettingsFile.Write(SettingsName, new Dictionary<string, string>
			{
				{ "server", Server },
				{ "database", Database },
				{ "mode", sql ? "StandardSql" : "StandardWindows" },
				{ "userId", sql ? UserID : string.Empty },
				{ "password", sql ? Password : string.Empty },
				{ "timeout", Timeout.ToString() },
				{ "commandTimeout", CommandTimeout.ToString() }
			});
		}

		/// <summary>
		/// Opens a connection with these credentials. On failure it throws when throwOnFailure, else gives false.
		/// </summary>
		public bool VerifyCredential(bool throwOnFailure)
		{
			try
			{
				using (DbConnection connection = new MySqlConnector.MySqlConnection(ToString(true)))
				{
					connection.Open();
				}
				return true;
			}
			catch (Exception)
			{
				if (throwOnFailure)
					throw;
				return false;
			}
		}

		/// <summary>The connection string, with or without the password; empty when no server is set.</summary>
		public string ToString(bool includePassword)
		{
			bool sql = Mode == authentication.MixedModeAuthentication;
			return ConnectionSettingsFile.Build(Server, Database, sql ? UserID : null, sql ? Password : null, Timeout, CommandTimeout, includePassword);
		}

		public override string ToString()
		{
			return ToString(true);
		}
	}
}
