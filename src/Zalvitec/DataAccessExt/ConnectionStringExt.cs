using System;
using System.Collections.Generic;
using Zalvitec.DataAccess;

namespace Zalvitec.DataAccessExt
{
	public enum Authentication
	{
		SqlServer = 0,
		Windows = 1
	}

	/// <summary>
	/// A connection to one of the catalog manager's databases. Load reads it from the settings file beside
	/// the programs, under the entry named by RegistryKey and RegistryConnectionStringValue.
	/// </summary>
	[Serializable]
	public class ConnectionString
	{
		public ConnectionString()
		{
			Mode = Authentication.Windows;
			Timeout = 30;
		}

		public ConnectionString(string server, string database, string userId, string password, int timeout)
		{
			Server = server;
			Database = database;
			UserId = userId;
			Password = password;
			Timeout = timeout;
			Mode = Authentication.SqlServer;
		}

		public ConnectionString(ConnectionString other)
			: this(other.Server, other.Database, other.UserId, other.Password, other.Timeout)
		{
			Mode = other.Mode;
		}

		public string Server { get; set; }
		public string Database { get; set; }
		public string UserId { get; set; }
		public string Password { get; set; }
		public Authentication Mode { get; set; }
		/// <summary>Connection and command timeout, in seconds.</summary>
		public int Timeout { get; set; }

		protected virtual string RegistryKey
		{
			get { return @"SOFTWARE\Zalvitec, Inc."; }
		}

		protected virtual string RegistryConnectionStringValue
		{
			get { return "ConnectionString"; }
		}

		private string SettingsName
		{
			get { return RegistryKey + @"\" + RegistryConnectionStringValue; }
		}

		/// <summary>Reads the connection from the settings file; where it holds none, the connection stays as it is.</summary>
		public bool Load()
		{
			Dictionary<string, string> settings = ConnectionSettingsFile.Read(SettingsName);
			if (settings == null)
				return !string.IsNullOrEmpty(Server);

			Server = ConnectionSettingsFile.Get(settings, "server", Server);
			Database = ConnectionSettingsFile.Get(settings, "database", Database);
			Mode = (Authentication)Enum.Parse(typeof(Authentication), ConnectionSettingsFile.Get(settings, "mode", Mode.ToString()));
			UserId = ConnectionSettingsFile.Get(settings, "userId", UserId);
			Password = ConnectionSettingsFile.Get(settings, "password", Password);
			Timeout = int.Parse(ConnectionSettingsFile.Get(settings, "timeout", Timeout.ToString()));
			return true;
		}

		public override string ToString()
		{
			bool sql = Mode == Authentication.SqlServer;
			return ConnectionSettingsFile.Build(Server, Database, sql ? UserId : null, sql ? Password : null, Timeout, Timeout, true);
		}
	}
}
