using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Zalvitec.DataAccess
{
	/// <summary>
	/// The database connection settings, kept in ixleVanDatabase.config beside the programs (in place of the
	/// Windows registry), one &lt;connection name="..." .../&gt; element per connection:
	/// &lt;connections&gt;&lt;connection name="ixleVanPro" server="127.0.0.1" database="ixleVanPro" mode="StandardSql"
	/// userId="ixleVanProUser" password="..." timeout="30" commandTimeout="300" /&gt;&lt;/connections&gt;
	/// </summary>
	internal static class ConnectionSettingsFile
	{
		public const string FileName = "ixleVanDatabase.config";

		public static string FilePath
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName); }
		}

		/// <summary>The settings of the named connection, or null when the file holds none.</summary>
		public static Dictionary<string, string> Read(string name)
		{
			if (!File.Exists(FilePath))
				return null;

			XElement connection = Find(XDocument.Load(FilePath), name);
			if (connection == null)
				return null;
			return connection.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
		}

		public static void Write(string name, Dictionary<string, string> settings)
		{
			XDocument document = File.Exists(FilePath) ? XDocument.Load(FilePath) : new XDocument(new XElement("connections"));
			XElement connection = Find(document, name);
			if (connection == null)
			{
				connection = new XElement("connection", new XAttribute("name", name));
				document.Root.Add(connection);
			}
			foreach (KeyValuePair<string, string> setting in settings)
			{
				connection.SetAttributeValue(setting.Key, setting.Value);
			}
			document.Save(FilePath);
		}

		private static XElement Find(XDocument document, string name)
		{
			return document.Root.Elements("connection").FirstOrDefault(e => (string)e.Attribute("name") == name);
		}

		public static string Get(Dictionary<string, string> settings, string key, string defaultValue)
		{
			string value;
			return settings.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// A MariaDB connection string for a SQL Server style server name: "." and "(local)" are this machine,
		/// "host\INSTANCE" is the host, "host,port" names the port.
		/// With no user (Windows authentication), it connects as the account the program runs as, over
		/// MariaDB's local socket when the server is this machine.
		/// </summary>
		public static string Build(string server, string database, string userId, string password, int timeout, int commandTimeout, bool includePassword)
		{
			if (string.IsNullOrEmpty(server))
				return string.Empty;

			string host = server.Split('\\')[0].Trim();
			uint port = 3306;
			int comma = host.IndexOf(',');
			if (comma >= 0)
			{
				port = uint.Parse(host.Substring(comma + 1).Trim());
				host = host.Substring(0, comma).Trim();
			}
			if (host == "." || host == "" || string.Equals(host, "(local)", StringComparison.OrdinalIgnoreCase))
				host = "127.0.0.1";

			// No enlisting in ambient System.Transactions transactions: the product uses none, and Mono's WCF client
			// leaves one on the calling thread after a call (its later commands would run in a transaction never committed).
			var builder = new MySqlConnector.MySqlConnectionStringBuilder { Server = host, Port = port, AutoEnlist = false };
			if (!string.IsNullOrEmpty(database))
				builder.Database = database;
			if (string.IsNullOrEmpty(userId))
			{
				builder.UserID = Environment.UserName;
				if ((host == "127.0.0.1" || host == "localhost") && File.Exists(LocalSocket))
				{
					builder.Server = LocalSocket;
					builder.ConnectionProtocol = MySqlConnector.MySqlConnectionProtocol.UnixSocket;
				}
			}
			else
			{
				builder.UserID = userId;
				if (includePassword)
					builder.Password = password ?? string.Empty;
			}
			if (timeout > 0)
				builder.ConnectionTimeout = (uint)timeout;
			if (commandTimeout > 0)
				builder.DefaultCommandTimeout = (uint)commandTimeout;
			return builder.ConnectionString;
		}

		private const string LocalSocket = "/run/mysqld/mysqld.sock";
	}
}
