using System.Data;
using System.Data.Common;
using Zalvitec.Common.Exceptions;

namespace Zalvitec.DataAccess
{
	/// <summary>
	/// The product's main database. BeginTransaction opens a transaction for the calling thread that every
	/// command run through this database on that thread joins (GetCurrentTransaction) until it is committed
	/// or rolled back; nested Begin/Commit pairs join the outer transaction.
	/// </summary>
	public class SqlDatabase : Database
	{
		private static readonly object SingletonLock = new object();
		private static SqlDatabase _singleton;

		public SqlDatabase(ConnectionString connectionString)
			: base(connectionString.ToString(true))
		{
			ConnectionString = connectionString;
		}

		public ConnectionString ConnectionString { get; private set; }

		/// <summary>
		/// The main database, over the connection the settings file names (ConnectionString.Load), unless
		/// GetSingleton(connectionString) has set it to another.
		/// </summary>
		public static SqlDatabase GetSingleton()
		{
			lock (SingletonLock)
			{
				if (_singleton == null)
				{
					ConnectionString connectionString = new ConnectionString();
					connectionString.Load();
					_singleton = new SqlDatabase(connectionString);
				}
				return _singleton;
			}
		}

		/// <summary>The main database over the given connection (the one the service found at start).</summary>
		public static SqlDatabase GetSingleton(ConnectionString connectionString)
		{
			lock (SingletonLock)
			{
				if (_singleton == null || _singleton.ConnectionString.ToString(true) != connectionString.ToString(true))
				{
					_singleton = new SqlDatabase(connectionString);
				}
				return _singleton;
			}
		}

		#region Transactions

		public void BeginTransaction()
		{
			OpenTransaction open = CurrentTransaction.Value;
			if (open != null)
			{
				open.Depth++;
				return;
			}

			DbConnection connection = CreateConnection();
			try
			{
				connection.Open();
				CurrentTransaction.Value = new OpenTransaction { Transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted), Depth = 1 };
			}
			catch
			{
				connection.Dispose();
				throw;
			}
		}

		public void CommitTransaction()
		{
			OpenTransaction open = CurrentTransaction.Value;
			if (open == null)
				return;
			if (--open.Depth > 0)
				return;

			CurrentTransaction.Value = null;
			DbConnection connection = open.Transaction.Connection;
			try
			{
				open.Transaction.Commit();
			}
			finally
			{
				open.Transaction.Dispose();
				connection.Dispose();
			}
		}

		/// <summary>
		/// Rolls the whole transaction back. Called inside a nested transaction, it then throws
		/// RollbackTransactionException, so that the outer levels know the work is already undone.
		/// </summary>
		public void RollbackTransaction()
		{
			OpenTransaction open = CurrentTransaction.Value;
			if (open == null)
				return;

			CurrentTransaction.Value = null;
			DbConnection connection = open.Transaction.Connection;
			try
			{
				open.Transaction.Rollback();
			}
			finally
			{
				open.Transaction.Dispose();
				connection.Dispose();
			}

			if (open.Depth > 1)
				throw new RollbackTransactionException();
		}

		#endregion
	}
}
