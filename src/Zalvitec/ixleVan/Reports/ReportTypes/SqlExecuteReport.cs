/*
 * Runs a report in up to three stages that share the _inputData, _outputData and ReportQuery
 * state. Run first fills OutputData, either by filtering InputData with the ParameterQuery used as
 * a DataTable.Select expression or, with no input table, by executing the ParameterQuery on a
 * database connection. TranslateColumns then rewrites known ID, size and byte columns into display
 * strings or numbers. When InputData and report columns are present, RunTransform rebuilds
 * OutputData from InputData through the row filters and each column's operation. ReadXml and
 * WriteXml carry the same state as XML elements in one fixed order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Reports.Implementations;

namespace Zalvitec.ixleVan.Reports.ReportTypes
{
	/// <summary>
	/// Serializable report runner; its IReportColumns members expose the column list that drives
	/// RunTransform, and Dispose releases only the connection this object holds itself.
	/// </summary>
	[Serializable]
	public class SqlExecuteReport : IExecuteReport, IReportColumns, IXmlSerializable, IDisposable
	{
		#region Declarations

		public const string SQL_REPORT_TYPE = "SqlReportType";
		/// <summary>
		/// Set by the first Dispose(bool) call, from either Dispose or the finalizer, so later
		/// calls skip the close step.
		/// </summary>
		private bool _isDisposed = false;

		/// <summary>
		/// Used to hold a connection if one is not provided in ReportQuery
		/// </summary>
		private IDbConnection			_connection;
		/// <summary>
		/// Backing field of ReportQuery; the Connection getter and WriteXml read it directly, so
		/// neither of them creates a ReportQuery.
		/// </summary>
		private IReportQuery			_reportQuery;

		/// <summary>
		/// Columns used in transform
		/// </summary>
		private List<IReportColumn>		_reportColumns;

		/// <summary>
		/// Output parameters from providers
		/// </summary>
		private Dictionary<string, object>	_outputs;

		/// <summary>
		/// Data to tranform
		/// </summary>
		private DataTable				_inputData;

		/// <summary>
		/// Data to return 
		/// </summary>
		private DataTable				_outputData;

		/// <summary>
		/// Operate on output within DT Select
		/// </summary>
		private List<RowFilter>			_rowFilters;
		private IExecuteReport			_nextReport;
		#endregion

		#region Constructors, Dealocators
		public SqlExecuteReport()
		{
			// Changes the UI culture of the calling thread, not just of this object, to a culture
			// built from the current formatting culture's name with user overrides turned off.
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name, false);
		}

		/// <summary>
		/// Passes false, so only the disposed flag is set and the held connection is left alone.
		/// </summary>
		~SqlExecuteReport()
		{
			Dispose(false);
		}

		/// <summary>
		/// Closes the held connection and suppresses finalization, so the finalizer does not run
		/// Dispose(false) later.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!_isDisposed)
			{
				if (disposing)
				{
					// Only the connection stored in _connection is closed here; a connection
					// supplied by ReportQuery is not touched.
					if (_connection != null && _connection.State == ConnectionState.Open)
					{
						_connection.Close();
					}
					_connection = null;
				}
			}
			_isDisposed = true;
		}
		#endregion

		#region Report Parameters
		/// <summary>
		/// Builds a new list of the input table's column names in column order on each read; the
		/// list is empty when no InputData is set.
		/// </summary>
		public List<string> InputColumnNames
		{
			get
			{
				List<string> columns = new List<string>();
				if (_inputData != null)
				{
					foreach (DataColumn dc in _inputData.Columns)
					{
						columns.Add(dc.ColumnName);
					}
				}
				return columns;
			}
		}

		/// <summary>
		/// Prefers the connection carried by the report query and falls back to the one set on this
		/// object; null when neither exists, which makes RunQuery build its own.
		/// </summary>
		public IDbConnection Connection
		{
			get 
			{
				IDbConnection conn = null;
				if (_reportQuery != null)
				{
					conn = _reportQuery.Connection;
				}
				if (conn == null && _connection != null)
				{
					conn = _connection;
				}
				return conn; 
			}
			// A null value is ignored, so the held connection cannot be cleared through this
			// setter.
			set 
			{ 
				if (value != null)
				{
					_connection = value;
				}
			}
		}

        /// <summary>
        /// Lazily creates a ReportQuery on first read, so Query, ParameterQuery and InputFilters
        /// never see null; the setter ignores null.
        /// </summary>
        public IReportQuery ReportQuery
        {
	        get 
			{
				if (_reportQuery == null)
				{
					_reportQuery = new ReportQuery();
				}
				return _reportQuery;
			}
		    set 
			{
				if (value != null)
				{
					_reportQuery = value;
				}
			}
        }

        public string Query
		{
            get { return ReportQuery.Query; }
            // Null or empty text is ignored, so the query can be changed but not cleared here;
            // ReadXml goes through this setter too.
            set 
			{ 
				if (!(string.IsNullOrEmpty(value)))
				{
					ReportQuery.Query = value;
				}
			}
		}

        public string ParameterQuery
		{
            get { return ReportQuery.ParameterQuery; }
		}

        public Dictionary<string, IInputFilter> InputFilters
		{
            get { return ReportQuery.InputFilters; }
            // Null or empty dictionaries are ignored, and the current filters stay in place.
            set 
			{ 
				if (value != null && value.Count > 0)
				{
					ReportQuery.InputFilters = value; 
				}
			}
		}

        /// <summary>
        /// Lazily created, so readers and the setter always have a dictionary.
        /// </summary>
        public Dictionary<string, object> Outputs
		{
		    get 
			{
				if (_outputs == null)
				{
					_outputs = new Dictionary<string, object>();
				}
				return _outputs;
			}
		    // Null or empty input is ignored, so existing outputs cannot be cleared through this
		    // setter.
		    set
			{
				if (value != null && value.Count > 0)
				{
					// Reading through the property creates _outputs if needed, so the loop can add
					// to the field directly; the caller's dictionary itself is not kept.
					Outputs.Clear();
					foreach (string key in value.Keys)
					{
						_outputs.Add(key, value[key]);
					}
				}
			}
		}
		#endregion

		#region Data Members
		public DataTable InputData
		{
			get { return _inputData; }
			set 
			{ 
				if (value != null)
				{
					_inputData = value; 
				}
			}
		}

		public DataTable OutputData
		{
			get { return _outputData; }
			set 
			{ 
				if (value != null)
				{
					_outputData = value; 
				}
			}
		}

		/// <summary>
		/// Lazily created list of predicates; RunTransform keeps a row only when every filter
		/// returns true, and an empty list keeps all rows.
		/// </summary>
		public List<RowFilter> RowFilters
		{
			get 
			{ 
				if (_rowFilters == null)
				{
					_rowFilters = new List<RowFilter>();
				}
				return _rowFilters; 
			}
            set
            {
	            if (value != null)
	            {
					// Items are copied into the held list, so the list instance stays the same for
					// anyone holding a reference to it; null is ignored.
					RowFilters.Clear();
					RowFilters.AddRange(value);
	            }
            }
		}

		public IExecuteReport NextReport
		{
			get { return _nextReport; }
			set 
			{
				if (value != null)
				{
					_nextReport = value; 
				}
			}
		}

		private Dictionary<string, string>	_reportColumnNames;
		/// <summary>
		/// Returns null until the setter has run once; after that it holds its own copy of the last
		/// assigned entries.
		/// </summary>
		public Dictionary<string, string> ReportColumnNames
		{
			get
			{
				return _reportColumnNames;
			}
			set
			{
				if (_reportColumnNames == null)
				{
					_reportColumnNames = new Dictionary<string, string>();
				}
				// Existing entries are always cleared, so assigning null leaves an empty
				// dictionary instead of keeping the old names.
				_reportColumnNames.Clear();

				if (value != null)
				{
					foreach (string key in value.Keys)
					{
						// Add cannot meet a duplicate here, because the source keys are unique and
						// the target was just cleared.
						_reportColumnNames.Add(key, value[key]);
					}
				}

			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Returns Failed when the select, query or transform step fails, or when OutputData is
		/// still null at the end; the result of TranslateColumns is not checked.
		/// </summary>
		public ReportResponse Run()
		{
			ReportResponse response = ReportResponse.Ok;

			// With both an input table and a query, the query filters the input in memory and no
			// database is used. With only a query, it runs on the database. With neither,
			// OutputData keeps whatever it already held.
			if (InputData != null && !string.IsNullOrEmpty(Query))
			{
				response = RunInputSelect();
			}
			else if (!string.IsNullOrEmpty(Query))
			{
				response = RunQuery();
			}

			// Runs even after a failed step; it returns early when OutputData is null and
			// otherwise replaces OutputData with a translated copy.
			TranslateColumns();

			// Columns is never null because its getter creates the list, so this check comes down
			// to having at least one report column; the transform then replaces the output built
			// above.
			if (response == ReportResponse.Ok && InputData != null && Columns != null && Columns.Count() > 0)
			{
				response = RunTransform();
			}

			// For example, Run with no query and no earlier output ends here as Failed, even
			// though no step ran.
			if (OutputData == null)
			{
				response = ReportResponse.Failed;
			}

			return response;
		}
		#endregion

		#region Command methods
		/// <summary>
		/// Executes ParameterQuery on a database and copies the full result into a new OutputData
		/// whose schema comes from the reader.
		/// </summary>
		private ReportResponse RunQuery()
		{
			ReportResponse response = ReportResponse.Ok;

			if (string.IsNullOrEmpty(Query))
			{
				return ReportResponse.Failed;
			}

			// The connection is resolved in order: the query's connection, then the held one, then
			// a new MySqlConnection from a loaded ConnectionString; if loading fails, the method
			// returns Failed.
			IDbConnection conn = Connection;

			if (conn == null)
			{
				ConnectionString connStr = new ConnectionString();
				if (!connStr.Load())
				{
					return ReportResponse.Failed;
				}
				// This connection is local to the call and is not stored in _connection, so
				// Dispose does not see it.
				conn = new MySqlConnector.MySqlConnection(connStr.ToString());
				if (conn == null)
				{
					return ReportResponse.Failed;
				}
			}

			// ReportQuery is initialized once, before ParameterQuery is read below.
			if (ReportQuery != null && !ReportQuery.IsInitialized)
			{
				ReportQuery.Initialize();
			}

			// The parameter form of the query is what runs, not the raw Query text; an empty
			// result stops with Failed before any connection is opened.
			string query = ParameterQuery;
			if (string.IsNullOrEmpty(query))
			{
				return ReportResponse.Failed;
			}

			_outputData = new DataTable();

			if (_outputData == null)
			{
				return ReportResponse.Failed;
			}

			IDbCommand command = conn.CreateCommand();
			if (command == null)
			{
				return ReportResponse.Failed;
			}

			// Puts a use statement with the connection's database name in front and a terminator
			// at the end. For a database named reports and the query SELECT 1, the text is "use
			// reports; SELECT 1;".
			command.CommandText = "use " + conn.Database + "; " + query + ";";
			
			try
			{
				conn.Open();

				IDataReader reader = command.ExecuteReader();

				// One output column is created per schema row, in result order; the row copy below
				// depends on that order because it writes by position.
				DataTable schemaTable = reader.GetSchemaTable();
				foreach (DataRow dataRow in schemaTable.Rows)
				{
					Type dataType = (Type)dataRow["DataType"];
					string columnName = (string)dataRow["ColumnName"];

					DataColumn dc;

					// String columns take their MaxLength from the provider's reported ColumnSize;
					// other types get no length limit.
					if (dataType == typeof(string))
					{
						int maxCharLength = (int)dataRow["ColumnSize"];				
						dc = new DataColumn
						{
							DataType = dataType,
							ColumnName = columnName,
							MaxLength = maxCharLength
						};
					}
					else
					{
						dc = new DataColumn
						{
							DataType = dataType,
							ColumnName = columnName
						};
					}

					_outputData.Columns.Add(dc);
				}

				// Get the data in the results
				while (reader.Read())
				{
					DataRow dr = _outputData.NewRow();
					// Copies each field by position, so output column i matches reader field i as
					// set up from the schema.
					for (int i = 0; i < reader.FieldCount; i++)
					{
						dr[i] = reader.GetValue(i);
					}
					_outputData.Rows.Add(dr);
				}
				reader.Close();
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			finally
			{
				// Closes the connection on both the success and the failure path, including a
				// connection that came from ReportQuery.
				if (conn.State == ConnectionState.Open)
				{
					conn.Close();
				}
			}
			return response;
		}

		/// <summary>
		/// Rebuilds OutputData from InputData using the report columns. It fails without touching
		/// OutputData when the input has no columns or rows, or when no report columns exist.
		/// </summary>
		private ReportResponse RunTransform()
		{
			ReportResponse response = ReportResponse.Ok;

			if (_inputData == null)
			{
				return ReportResponse.Failed;
			}
			if (_inputData.Columns == null || _inputData.Columns.Count == 0)
			{
				return ReportResponse.Failed;
			}
			if (_inputData.Rows == null || _inputData.Rows.Count == 0)
			{
				return ReportResponse.Failed;
			}
			if (Columns == null || Columns.Count == 0)
			{
				return ReportResponse.Failed;
			}

			// names are in order
			List<string> columnNames = Names;

			_outputData = new DataTable();
			if (_outputData == null)
			{
				return ReportResponse.Failed;
			}

			// Output columns follow the report column order and take each column's declared
			// DataType, not the input column's type.
			foreach (IReportColumn rc in Columns)
			{
				DataColumn dc = new DataColumn
				{
					DataType = rc.DataType,
					ColumnName = rc.Name,
				};
				_outputData.Columns.Add(dc);
			}

			// Row filters run before any column work; the first filter that returns false drops
			// the row, and the remaining filters are skipped for it.
			foreach(DataRow dataRow in _inputData.Rows)
			{
				bool include = true;
				// apply row filters
				foreach (RowFilter rowFilter in RowFilters)
				{
					if (!rowFilter(dataRow))
					{
						include = false;
						break;
					}
				}

				if (include == true)
				{
					DataRow outRow = _outputData.NewRow();

					// Each report column name must also name an input column, since the input row
					// is read by that name; a missing name makes the DataRow indexer throw.
					foreach (string columnName in columnNames)
					{
						// Looks up the report column by name with a linear search over Columns,
						// once for every cell.
						IReportColumn rc = this[columnName];
						object col = dataRow[columnName];

						IReportCell cell = rc.Operation(col);
						
						// When the operation returns null Data, the cell is left unset and keeps
						// its default DBNull.
						if (cell.Data != null)
						{
							outRow[rc.Name] = cell.Data;
						}
					}
					_outputData.Rows.Add(outRow);
				}
			}
			return response;
		}

		/// <summary>
		/// Filters InputData in memory, using ParameterQuery as a DataTable.Select filter
		/// expression, and copies the matching rows into a new OutputData with the same columns.
		/// </summary>
		private ReportResponse RunInputSelect()
		{
			ReportResponse response = ReportResponse.Ok;

			if (_inputData == null)
			{
				return ReportResponse.Failed;
			}
			if (_inputData.Columns == null || _inputData.Columns.Count == 0)
			{
				return ReportResponse.Failed;
			}
			if (_inputData.Rows == null || _inputData.Rows.Count == 0)
			{
				return ReportResponse.Failed;
			}

			string query = ParameterQuery;
			if (string.IsNullOrEmpty(query))
			{
				return ReportResponse.Failed;
			}

			_outputData = new DataTable();
			if (_outputData == null)
			{
				return ReportResponse.Failed;
			}

			// Copies the name, type, ReadOnly and Unique settings of each input column. Because
			// Unique is copied, selected rows that share a value in such a column make Rows.Add
			// throw, and the catch turns that into Failed.
			foreach (DataColumn dc in _inputData.Columns)
			{
				DataColumn dcOutput = new DataColumn
				{
					DataType = dc.DataType,
					ColumnName = dc.ColumnName,
					ReadOnly = dc.ReadOnly,
					Unique = dc.Unique
				};
				_outputData.Columns.Add(dcOutput);
			}

			// An invalid filter expression or a failing row copy throws inside this block; the
			// message is written to the console and the method returns Failed.
			try
			{
				// filter with query
				DataRow[] selectedRows = _inputData.Select(query);
				if (selectedRows != null)
				{
					foreach (DataRow dataRow in selectedRows)
					{
						DataRow outRow = _outputData.NewRow();
						foreach (DataColumn dataCol in _outputData.Columns)
						{
							string heading = dataCol.ColumnName;
							// Values are copied by column name, which matches because the output
							// columns were cloned from the input columns.
							outRow[heading] = dataRow[heading];
						}
						_outputData.Rows.Add(outRow);
					}
				}
				else
				{
					// no rows found - return error
					return ReportResponse.Failed;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				response = ReportResponse.Failed;
			}

			return response;
		}

		/// <summary>
		/// Translates selected columns into other values, enumerations into display values etc
		/// </summary>
		private ReportResponse TranslateColumns()
		{
			// Without OutputData there is nothing to translate; Run does not check this Failed
			// result.
			if (_outputData == null)
			{
				return ReportResponse.Failed;
			}

			// The translated copy is built on the side and swapped in only at the end.
			DataTable dtTransalted = new DataTable();

			foreach(DataColumn dc in _outputData.Columns)
			{
				Type dataType;
				int maxLength;

				// GetTranslatedColumn supplies each column's type and length; a string column gets
				// a MaxLength, and other columns keep the default.
				GetTranslatedColumn(dc, out dataType, out maxLength);

				DataColumn dcNew;
				if (dataType == typeof(string))
				{
					dcNew = new DataColumn
					{
						DataType = dataType,
						ColumnName = dc.ColumnName,
						MaxLength = maxLength
					};
				}
				else
				{
					dcNew = new DataColumn
					{
						DataType = dataType,
						ColumnName = dc.ColumnName,
					};
				}
				dtTransalted.Columns.Add(dcNew);
			}

			foreach(DataRow row in _outputData.Rows)
			{
				DataRow dataRow = dtTransalted.NewRow();
				foreach (DataColumn dc in _outputData.Columns)
				{
					string heading = dc.ColumnName;

					object columnValue;
					GetTranslatedColumnValue(row[heading], heading, out columnValue);
					// MaxLength stays -1 on non-string columns, so only string columns are
					// checked, and a longer value is cut before assignment, where it would
					// otherwise throw. For example, a 25-character text in the 20-wide JobStatusId
					// column keeps its first 19 characters (MaxLength - 1).
					if (dtTransalted.Columns[heading].MaxLength != -1 && columnValue.ToString().Length > dtTransalted.Columns[heading].MaxLength)
					{
						columnValue = columnValue.ToString().Substring(0, dtTransalted.Columns[heading].MaxLength - 1);
					}
					dataRow[heading] = columnValue;
				}
				dtTransalted.Rows.Add(dataRow);
			}

			// Replaces OutputData with the translated table; the untranslated one is dropped.
			_outputData = dtTransalted;

			return ReportResponse.Ok;
		}

		/// <summary>
		/// Chooses the output type and string length for a column by its name. Unknown names keep
		/// the source type and, for strings, the source MaxLength. For the numeric cases maxLength
		/// stays 0, which goes unused because only string columns receive a length.
		/// </summary>
		private static void GetTranslatedColumn(DataColumn column, out Type dataType, out int maxLength)
		{
			maxLength = 0;
			switch (column.ColumnName)
			{
				case ("JobStatusId"):
				case ("TaskStatusId"):
					dataType = typeof(string);
					maxLength = 20;
					break;

				case ("SpaceSavingTypeId"):
					dataType = typeof(string);
					maxLength = 15;
					break;

				case ("SizeInMbOriginal"):
				case ("SizeInMbStored"):
					dataType = typeof(double);
					break;

				case ("BytesRead"):
				case ("BytesWritten"):
					dataType = typeof(decimal);
					break;

				case ("NumberSuccess"):
				case ("NumberFailed"):
				case ("NumberAborted"):
				case ("NumberCanceled"):
					dataType = typeof(int);
					break;

				case ("ReplicationTechnologyType"):
					dataType = typeof(string);
					maxLength = 15;
					break;

				case ("InventorySourceConnectionTypeId"):
					dataType = typeof(string);
					maxLength = 25;
					break;

				default:
					dataType = column.DataType;
					if (column.DataType == typeof(string))
					{
						maxLength = column.MaxLength;
					}
					break;
			}
		}

		/// <summary>
		/// Converts one value by its column name, in step with the types chosen by
		/// GetTranslatedColumn: status and type IDs become localized strings, sizes become doubles,
		/// byte counts become decimals, and every other column passes through unchanged.
		/// </summary>
		private static void GetTranslatedColumnValue(object origValue, string columnName, out object columnValue)
		{
			switch (columnName)
			{
				case "JobStatusId":
					{
						int tmp;
						// Parsing works on the text form, so a DBNull or non-numeric value fails
						// to parse, falls back to 4, and is then mapped like any parsed number.
						if (!int.TryParse(origValue.ToString(), out tmp))
						{
							tmp = 4;
						}
						switch ((TaskStatusTypes)tmp)
						{
							// JobStatusId maps Success to the Completed text, while TaskStatusId
							// below maps it to Successful.
							case (TaskStatusTypes.Success):
								columnValue = ixleVanCommonStrings.Completed;
								break;
							case (TaskStatusTypes.Failed):
								columnValue = ixleVanCommonStrings.Failed;
								break;
							case (TaskStatusTypes.Aborted):
								columnValue = ixleVanCommonStrings.Aborted;
								break;
							case (TaskStatusTypes.Canceled):
								columnValue = ixleVanCommonStrings.Canceled;
								break;
							default:
								columnValue = ixleVanCommonStrings.None;
								break;
						}
					}
					break;

				case "TaskStatusId":
					{
						int tmp;
						if (!int.TryParse(origValue.ToString(), out tmp))
						{
							tmp = 4;
						}
						switch ((TaskStatusTypes)tmp)
						{
							case (TaskStatusTypes.Success):
								columnValue = ixleVanCommonStrings.Successful;
								break;
							case (TaskStatusTypes.Failed):
								columnValue = ixleVanCommonStrings.Failed;
								break;
							case (TaskStatusTypes.Aborted):
								columnValue = ixleVanCommonStrings.Aborted;
								break;
							case (TaskStatusTypes.Canceled):
								columnValue = ixleVanCommonStrings.Canceled;
								break;
							default:
								columnValue = ixleVanCommonStrings.None;
								break;
						}
					}
					break;

				case "SpaceSavingTypeId":
					{
						// An unparsable value falls back to 0; only Incremental and Differential
						// get their own text, and all other values show None.
						int tmp;
						if (!int.TryParse(origValue.ToString(), out tmp))
						{
							tmp = 0;
						}
						switch ((Zalvitec.ixleVan.Facade.Jobs.SpaceSavingTechnologyTypes)tmp)
						{
							case (Zalvitec.ixleVan.Facade.Jobs.SpaceSavingTechnologyTypes.Incremental):
								columnValue = ixleVanCommonStrings.Incremental;
								break;
							case (Zalvitec.ixleVan.Facade.Jobs.SpaceSavingTechnologyTypes.Differential):
								columnValue = ixleVanCommonStrings.Differential;
								break;
							default:
								columnValue = ixleVanCommonStrings.None;
								break;
						}
					}
					break;

				case "SizeInMbOriginal":
				case "SizeInMbStored":
					{
						int tmp;
						if (!int.TryParse(origValue.ToString(), out tmp))
						{
							tmp = 0;
						}
						// Divides by 1000.0 so the double keeps its fraction: "2500" becomes 2.5.
						// Text that is not a whole number, such as "2500.5", fails int parsing and
						// gives 0.
						columnValue = tmp / 1000.0;
					}
					break;

				case "BytesRead":
				case "BytesWritten":
					{
						decimal tmp;
						// Parses with the current culture; for example, "1048576" stays 1048576m,
						// and unparsable text or DBNull gives 0.
						if (!decimal.TryParse(origValue.ToString(), out tmp))
						{
							tmp = 0;
						}
						columnValue = tmp;
					}
					break;

				case ("ReplicationTechnologyType"):
					{
						int tmp;
						if (!int.TryParse(origValue.ToString(), out tmp))
						{
							// Unparsable values fall back to 2. SnapshotRotation is shown with the
							// Hybrid text, Differential with its own text, and anything else as
							// None.
							tmp = 2;
						}
						switch ((Zalvitec.ixleVan.Facade.Jobs.ReplicationTechnologyTypes)tmp)
						{
							case (Zalvitec.ixleVan.Facade.Jobs.ReplicationTechnologyTypes.SnapshotRotation):
								columnValue = ixleVanCommonStrings.Hybrid;
								break;
							case (Zalvitec.ixleVan.Facade.Jobs.ReplicationTechnologyTypes.Differential):
								columnValue = ixleVanCommonStrings.Differential;
								break;
							default:
								columnValue = ixleVanCommonStrings.None;
								break;
						}
					}
					break;

				case ("InventorySourceConnectionTypeId"):
					{
						int tmp;
						if (!int.TryParse(origValue.ToString(), out tmp))
						{
							tmp = -1;
						}
						// -1 marks an unparsable value and shows None. PhysicalMachine has its own
						// text, and every other number, known or not, shows the VirtualMachine
						// text.
						switch ((ConnectionTypes)tmp)
						{
							case ((ConnectionTypes)(-1)):
								columnValue = ixleVanCommonStrings.None;
								break;

							case (ConnectionTypes.PhysicalMachine):
								columnValue = ixleVanCommonStrings.PhysicalMachineInCap;
								break;

							default:
								columnValue = ixleVanCommonStrings.VirtualMachine;
								break;
						}
					}
					break;

				// Columns not listed keep the original object, including DBNull.
				default:
					columnValue = origValue;
					break;
			}
		}
		#endregion

		#region IReportColumns
		/// <summary>
		/// Report column names in Columns order, as a new list on each read; RunTransform relies on
		/// this order.
		/// </summary>
		public List<string> Names
        {
			get
			{
				List<string> names = new List<string>();
				foreach (IReportColumn rc in Columns)
				{
					names.Add(rc.Name);
				}
				return names;
			}
		}

		/// <summary>
		/// Display names in the same order as Names, as a new list on each read.
		/// </summary>
		public List<string> DisplayNames
        {
			get  
			{
				List<string> names = new List<string>();
				foreach (IReportColumn rc in Columns)
				{
					names.Add(rc.DisplayName);
				}
				return names;
			}
		}

		/// <summary>
		/// Lazily created list. The setter copies a non-empty list into it and ignores null or
		/// empty input, so the columns cannot be cleared through it.
		/// </summary>
		public List<IReportColumn> Columns
        {
			get 
			{
				if (_reportColumns == null)
				{
					_reportColumns = new List<IReportColumn>();
				}
				return _reportColumns;
			}
		    set 
			{ 
				if (value != null && value.Count > 0)
				{
					Columns.Clear();
					Columns.AddRange(value);
				}
			}
		}
		
		/// <summary>
		/// Returns the first column whose Name matches exactly, case-sensitively, or null when none
		/// does.
		/// </summary>
		public IReportColumn this[string colName]
		{
			get
			{
				IReportColumn reportColumn = Columns.Find(delegate (IReportColumn tstReportColumn)
				{
					if (tstReportColumn.Name == colName)
					{
						return true;
					}
					return false;
				});

				return reportColumn;
			}
		}
		#endregion

		#region Debug helpers
		/// <summary>
		/// Writes each row on one console line as trimmed "name = value" pairs.
		/// </summary>
		public static void PrintTable(DataTable dt)
		{
			DataTableReader reader = dt.CreateDataReader();
			while (reader.Read())
			{
				for (int jj = 0; jj < reader.FieldCount; jj++)
					Console.Write("{0} = {1} ", reader.GetName(jj).Trim(), reader.GetValue(jj).ToString().Trim());
				Console.WriteLine();
			}
			reader.Close();
		}
		#endregion

		#region IXmlSerializableMembers
		/// <summary>
		/// No schema is supplied; IXmlSerializable allows null here.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads the elements that WriteXml produces, in the same order: Connection, ReportQuery,
		/// Query, Outputs, InputData, OutputData, RowFilters, SqlExecuteReport_ReportColumnNames,
		/// Columns. Any element out of place throws XmlSchemaException, and values read before it
		/// stay applied.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			// Moves off the wrapper start element onto the first child.
			reader.Read();

			if (reader.LocalName == "Connection") 
			{
				_connection = (IDbConnection) reader.ReadElementContentAsObject();
			} 
			else 
			{
				throw new XmlSchemaException("Missing 'Connection' element");
			}

			// ReportQuery's own ReadXml consumes this element; the property getter creates a
			// ReportQuery first if none is held.
			if (reader.LocalName == "ReportQuery") 
			{
				((IXmlSerializable)ReportQuery).ReadXml(reader);
			} 
			else 
			{
				throw new XmlSchemaException("Missing 'ReportQuery' element");
			}

			if (reader.LocalName == "Query") 
			{
				// Goes through the Query setter, so empty text leaves the current query unchanged.
				Query = reader.ReadElementContentAsString();
			} 
			else 
			{
				throw new XmlSchemaException("Missing 'Query' element");
			}

			if (reader.LocalName == "Outputs") 
			{
				// Values are read back as object, the same serializer type that WriteXml uses for
				// them.
				XmlSerializer deserializer = new XmlSerializer(typeof(object));
				// The first item is read before the loop, then ReadToNextSibling walks the rest.
				// Each item holds a key element followed by a value element, and entries are
				// added, so a key already in Outputs throws.
				bool moreItem = reader.ReadToFollowing("item");
				if (moreItem)
				{
					reader.ReadStartElement("key");
					string key = reader.ReadElementContentAsString();
					reader.ReadEndElement();
					reader.ReadStartElement("value");
					object val = deserializer.Deserialize(reader);
					reader.ReadEndElement();
					_outputs.Add(key, val);
					reader.ReadEndElement();
					while (reader.ReadToNextSibling("item")) 
					{
						reader.ReadStartElement("key");
						key = reader.ReadElementContentAsString();
						reader.ReadEndElement();
						reader.ReadStartElement("value");
						val = deserializer.Deserialize(reader);
						reader.ReadEndElement();
						_outputs.Add(key, val);
						reader.ReadEndElement();
					}
				}
			} 
			else 
			{
				throw new XmlSchemaException("Missing 'Outputs' element");
			}

			if (reader.LocalName == "InputData")
			{
				_inputData = (DataTable) reader.ReadElementContentAsObject();
			}
			else
			{
				throw new XmlSchemaException("Missing 'InputData' element");
			}

			if (reader.LocalName == "OutputData")
			{
				_outputData = (DataTable) reader.ReadElementContentAsObject();
			}
			else
			{
				throw new XmlSchemaException("Missing 'OutputData' element");
			}

			if (reader.LocalName == "RowFilters")
			{
				_rowFilters = reader.ReadElementContentAsObject() as List<RowFilter>;
			}
			else
			{
				throw new XmlSchemaException("Missing 'RowFilters' element");
			}

			if (reader.LocalName == "SqlExecuteReport_ReportColumnNames")
			{
				// Uses the same item layout as Outputs, but the values are read as plain strings.
				bool moreItem = reader.ReadToFollowing("item");
				if (moreItem)
				{
					reader.ReadStartElement("key");
					string key = reader.ReadElementContentAsString();
					reader.ReadEndElement();
					reader.ReadStartElement("value");
					string val = reader.ReadElementContentAsString();
					reader.ReadEndElement();
					_reportColumnNames.Add(key, val);
					reader.ReadEndElement();
					while (reader.ReadToNextSibling("item")) 
					{
						reader.ReadStartElement("key");
						key = reader.ReadElementContentAsString();
						reader.ReadEndElement();
						reader.ReadStartElement("value");
						val = reader.ReadElementContentAsString();
						reader.ReadEndElement();
						_reportColumnNames.Add(key, val);
						reader.ReadEndElement();
					}
				}
			}
			else
			{
				throw new XmlSchemaException("Missing 'ReportColumnNames' element");
			}

			if (reader.LocalName == "Columns")
			{
				// Goes through the Columns setter, so a null or empty result keeps the existing
				// columns.
				Columns = reader.ReadElementContentAsObject() as List<IReportColumn>;
				return;
			}

			throw new XmlSchemaException("Missing 'Columns' element");
		}

		/// <summary>
		/// Writes the state as child elements in the order ReadXml expects; Outputs and the column
		/// names become item elements that each hold a key and a value.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("Connection");
			writer.WriteValue(Connection);
			writer.WriteEndElement();

			// Uses the _reportQuery field directly, so a query must already be set; the
			// ReportQuery getter is not used to create one.
			writer.WriteStartElement("ReportQuery");
			((IXmlSerializable)_reportQuery).WriteXml(writer);
			writer.WriteEndElement();

			writer.WriteStartElement("Query");
			writer.WriteString(Query);
			writer.WriteEndElement();

			writer.WriteStartElement("Outputs");
			// Each output value is serialized as object inside its value element, matching the
			// deserializer in ReadXml.
			XmlSerializer serializer = new XmlSerializer(typeof(object));
			// Reads _outputs directly, so Outputs must have been read or assigned before writing.
			foreach (string key in _outputs.Keys) 
			{
				writer.WriteStartElement("item");
				writer.WriteStartElement("key");
				writer.WriteString(key);
				writer.WriteEndElement();
				writer.WriteStartElement("value");
				serializer.Serialize(writer, _outputs[key]);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			writer.WriteStartElement("InputData");
			writer.WriteValue(InputData);
			writer.WriteEndElement();

			writer.WriteStartElement("OutputData");
			writer.WriteValue(OutputData);
			writer.WriteEndElement();

			writer.WriteStartElement("RowFilters");
			writer.WriteValue(RowFilters);
			writer.WriteEndElement();

			// The element name differs from the property name, and ReadXml looks for this exact
			// name.
			writer.WriteStartElement("SqlExecuteReport_ReportColumnNames");
			// Iterates the field directly, so ReportColumnNames must have been assigned at least
			// once before writing.
			foreach (string key in _reportColumnNames.Keys) 
			{
				writer.WriteStartElement("item");
				writer.WriteStartElement("key");
				writer.WriteString(key);
				writer.WriteEndElement();
				writer.WriteStartElement("value");
				writer.WriteString(_reportColumnNames[key]);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			writer.WriteStartElement("Columns");
			writer.WriteValue(Columns);
			writer.WriteEndElement();
		}
		#endregion

	}
}
