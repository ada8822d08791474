using System;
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
				command.Connection = connection;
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
				command.Connection = connection;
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
				command.Connection = connection;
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
					command.Connection = connection;
					adapter.Fill(dataSet);
				}
			}
		}

		private static void Enlist(DbCommand command, DbTransaction transaction)
		{
			command.Connection = transaction.Connection;
			command.Transaction = transaction;
		}

		#endregion
	}
}
