using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Threading;
using MySqlConnector;

namespace Zalvitec.DataAccess
{
	/// <summary>
	/// The data block the DAOs call (Enterprise Library style): stored procedure commands with named parameters,
	/// run on their own pooled connection or on the transaction the calling thread has open (see SqlDatabase).
	/// MariaDB stands in for SQL Server: procedure parameters are named as the DAO's parameters without the '@'.
	/// </summary>
	public abstract class Database
	{
		private readonly string _connectionString;

		/// <summary>The transaction the calling thread has open on this database, and how deeply it is nested.</summary>
		protected class OpenTransaction
		{
			public DbTransaction Transaction;
			public int Depth;
		}

		protected readonly ThreadLocal<OpenTransaction> CurrentTransaction = new ThreadLocal<OpenTransaction>();

		protected Database(string connectionString)
		{
			_connectionString = connectionString;
		}

		public DbConnection CreateConnection()
		{
			return new MySqlConnection(_connectionString);
		}

		public DbTransaction GetCurrentTransaction()
		{
			OpenTransaction open = CurrentTransaction.Value;
			return open == null ? null : open.Transaction;
		}

		#region Commands and parameters

		public DbCommand GetStoredProcCommand(string storedProcedureName)
		{
			// SQL Server's schema prefix ("dbo.", "[dbo].[...]") has no counterpart: the procedures live in the database.
			string name = storedProcedureName.Replace("[", string.Empty).Replace("]", string.Empty);
			if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase))
				name = name.Substring(4);
			// MariaDB names are at most 64 characters: the schema has the longer procedures under their first 64.
			if (name.Length > 64)
				name = name.Substring(0, 64);
			return new MySqlCommand(name) { CommandType = CommandType.StoredProcedure };
		}

		public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
		{
			AddParameter(command, name, dbType, 0, ParameterDirection.Input, value);
		}

		public void AddInParameter(DbCommand command, string name, DbType dbType, int size, object value)
		{
			AddParameter(command, name, dbType, size, ParameterDirection.Input, value);
		}

		public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
		{
			AddParameter(command, name, dbType, size, ParameterDirection.Output, DBNull.Value);
		}

		public object GetParameterValue(DbCommand command, string name)
		{
			return command.Parameters[ParameterName(name)].Value;
		}

		private static void AddParameter(DbCommand command, string name, DbType dbType, int size, ParameterDirection direction, object value)
		{
			DbParameter parameter = command.CreateParameter();
			parameter.ParameterName = ParameterName(name);
			parameter.DbType = dbType;
			if (size > 0)
				parameter.Size = size;
			parameter.Direction = direction;
			parameter.Value = value ?? DBNull.Value;
			command.Parameters.Add(parameter);
		}

		private static string ParameterName(string name)
		{
			return name.TrimStart('@');
		}

		#endregion

		#region Execution

		public IDataReader ExecuteReader(DbCommand command)
		{
			DbTransaction transaction = GetCurrentTransaction();
			if (transaction != null)
			{
				Enlist(command, transaction);
				return command.ExecuteReader();
			}

			DbConnection connection = CreateConnection();
			try
			{
				connection.Open();
				Enlist(command, connection, null);
				return command.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				connection.Dispose();
				throw;
			}
		}

		public int ExecuteNonQuery(DbCommand command)
		{
			DbTransaction transaction = GetCurrentTransaction();
			if (transaction != null)
				return ExecuteNonQuery(command, transaction);

			using (DbConnection connection = CreateConnection())
			{
				connection.Open();
				Enlist(command, connection, null);
				return command.ExecuteNonQuery();
			}
		}

		public int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
		{
			Enlist(command, transaction);
			return command.ExecuteNonQuery();
		}

		public object ExecuteScalar(DbCommand command)
		{
			DbTransaction transaction = GetCurrentTransaction();
			if (transaction != null)
			{
				Enlist(command, transaction);
				return command.ExecuteScalar();
			}

			using (DbConnection connection = CreateConnection())
			{
				connection.Open();
				Enlist(command, connection, null);
				return command.ExecuteScalar();
			}
		}

		/// <summary>
		/// Fills the data set with the command's result sets, the first into tableNames[0], the next into tableNames[1] ...
		/// </summary>
		public void LoadDataSet(DbCommand command, DataSet dataSet, params string[] tableNames)
		{
			using (DbDataAdapter adapter = MySqlConnectorFactory.Instance.CreateDataAdapter())
			{
				for (int i = 0; i < tableNames.Length; i++)
				{
					adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
				}
				adapter.SelectCommand = command;

				DbTransaction transaction = GetCurrentTransaction();
				if (transaction != null)
				{
					Enlist(command, transaction);
					adapter.Fill(dataSet);
					return;
				}

				using (DbConnection connection = CreateConnection())
				{
					connection.Open();
					Enlist(command, connection, null);
					adapter.Fill(dataSet);
				}
			}
		}

		private static void Enlist(DbCommand command, DbTransaction transaction)
		{
			Enlist(command, transaction.Connection, transaction);
		}

		private static void Enlist(DbCommand command, DbConnection connection, DbTransaction transaction)
		{
			command.Connection = connection;
			command.Transaction = transaction;
			if (command.CommandType == CommandType.StoredProcedure)
				AddMissingParameters(command);
		}

		/// <summary>The IN parameters of each procedure (by database and name), read once from information_schema.</summary>
		private static readonly ConcurrentDictionary<string, string[]> ProcedureInParameters = new ConcurrentDictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// SQL Server gives a procedure's parameters that the command leaves out their defaults; MariaDB (MySqlConnector)
		/// requires them all: the IN parameters the command lacks go in as NULL.
		/// </summary>
		private static void AddMissingParameters(DbCommand command)
		{
			string[] names = ProcedureInParameters.GetOrAdd(command.Connection.Database + "." + command.CommandText, key =>
			{
				List<string> found = new List<string>();
				using (DbCommand query = command.Connection.CreateCommand())
				{
					query.Transaction = command.Transaction;
					query.CommandText = "SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @name AND PARAMETER_MODE = 'IN' ORDER BY ORDINAL_POSITION";
					DbParameter name = query.CreateParameter();
					name.ParameterName = "name";
					name.Value = command.CommandText;
					query.Parameters.Add(name);
					using (IDataReader reader = query.ExecuteReader())
					{
						while (reader.Read())
							found.Add(reader.GetString(0));
					}
				}
				return found.ToArray();
			});

			foreach (string name in names)
			{
				bool present = false;
				foreach (DbParameter parameter in command.Parameters)
					present |= string.Equals(ParameterName(parameter.ParameterName), name, StringComparison.OrdinalIgnoreCase);
				if (!present)
					AddParameter(command, name, DbType.String, 0, ParameterDirection.Input, DBNull.Value);
			}
		}

		#endregion
	}
}
