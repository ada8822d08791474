/*
 * Holds one report's SQL definition: either raw query text or a table name, named input filters,
 * and the column list learned from the database. Initialize runs a no-row variant of the query
 * (SchemaQuery), reads the result's schema and merges it with the columns that ColumnHandlerUtils
 * parses from the query text. The column-list properties call Initialize(false) on first use.
 * GetQuery builds "select distinct" SQL from the used columns, the stored query's from clause, the
 * filter conditions and the order-by columns. GetParameterQuery chooses between that SQL and the
 * raw query formatted with filter values, and ReadXml/WriteXml store the definition as child
 * elements in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Reports.ColumnHandlers;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    /// <summary>
    /// _connection is marked NonSerialized, so binary serialization never carries an open
    /// connection; a deserialized query must be given one or falls back to DatabaseHelper in
    /// Initialize.
    /// </summary>
    [Serializable]
    public class ReportQuery : IReportQuery, IXmlSerializable, IDisposable
    {
        /// <summary>
        /// WriteXml writes this as the Version attribute. Only the parameterless constructor
        /// assigns it; the name and id constructors leave _version null.
        /// </summary>
        public const string CURRENT_VERSION = "1";

        #region Private Member Variables
        
        #region IDisposable Support
        /// <summary>
        /// Dispose(bool) sets this whether or not it ran with disposing true, so a second Dispose
        /// call does not touch the connection again.
        /// </summary>
        private bool _isDisposed;
        #endregion

        /// <summary>
        /// Initialize sets this to true even when it fails. The lazy column properties therefore do
        /// not retry on their own; a retry needs IsInitialized set back to false or an explicit
        /// Initialize call.
        /// </summary>
        private bool _isInitialized; 
        /// <summary>
        /// Reentrancy guard that is true only while Initialize runs. Initialize reads Query, and
        /// Query can call Initialize(false) again, which returns at once while this is set.
        /// </summary>
        private bool _inInitailized;

        /// <summary>
        /// Keys are matched against column Name in GetQuery. In GetParameterQuery, placeholders
        /// {0}, {1}... receive the values in this dictionary's enumeration order.
        /// </summary>
        private Dictionary<string, IInputFilter> _inputFilters = new Dictionary<string, IInputFilter>();

        /// <summary>
        /// Not readonly: Clone replaces it with a copy, and Initialize recreates it when it is
        /// null.
        /// </summary>
        private List<IQueryColumn> _queryColumns = new List<IQueryColumn>();
        /// <summary>
        /// Initialize appends display names here without duplicates. Nothing here clears it, so
        /// repeated runs only add names.
        /// </summary>
        private readonly List<string> _columnNames = new List<string>();
        
        /// <summary>
        /// Used when _query is empty, both as the schema query's table and as the from clause
        /// fallback in GetQuery.
        /// </summary>
        private string _table;

        [NonSerialized]
        private IDbConnection _connection;
        
        /// <summary>
        /// When empty, the Query getter returns SQL generated from the columns instead of this
        /// text.
        /// </summary>
        private string _query;
        private int _order;

        private string _version;
        #endregion

        
        #region Constructors

        /// <summary>
        /// This is the only constructor that stamps the current version. XmlSerializer also needs
        /// this parameterless form to build the object before ReadXml.
        /// </summary>
        public ReportQuery()
        {
            _version = CURRENT_VERSION;
        }

        /// <summary>
        /// Version stays null here unless it is set afterwards.
        /// </summary>
        public ReportQuery(string name)
        {
            Name = name;
        }

        public ReportQuery(Guid queryId)
        {
            QueryId = queryId;
        }

        #endregion

        #region Class Methods & Functions
        public string Version { get { return _version; } set { _version = value; } }
        #region IDisposable Support
        /// <summary>
        /// The finalizer passes false, so it only marks the object disposed and leaves the
        /// connection untouched.
        /// </summary>
        ~ReportQuery()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The connection is closed if it is open and the reference is dropped. This also happens
        /// when a caller supplied it through Connection, so disposing the query closes the caller's
        /// connection.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    // Free other state (managed objects).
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

        /// <summary>
        /// Copies query text, table, and fresh dictionary and list containers. The filter and
        /// column objects are shared, so changing IsUsed on a clone's column also changes it in the
        /// original. Id, Name, Description, QueryId, Connection and the column-name list are not
        /// copied.
        /// </summary>
        public virtual IReportQuery Clone()
        {
            ReportQuery clonedQuery = new ReportQuery {_isInitialized = false};

            if (clonedQuery != null)
            {
                if (!string.IsNullOrEmpty(_query))
                {
                    clonedQuery._query = _query;     
                }

                if (_table != null)
                {
                    clonedQuery._table = _table;
                }

                if (_inputFilters != null)
                {
                    clonedQuery._inputFilters = new Dictionary<string, IInputFilter>(_inputFilters);
                }

                if (_queryColumns != null)
                {
                    clonedQuery._queryColumns = new List<IQueryColumn>(_queryColumns);
                }

                // Marking the clone initialized makes its column properties use the copied list
                // instead of querying the database again.
                clonedQuery._isInitialized = true;
            }
            return clonedQuery;
        }

        #endregion

        #region Properties

        #region IReportQuery Members

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsInitialized { get { return _isInitialized; } set { _isInitialized = value; } }
        
        public Guid QueryId { get; set; }
        
        /// <summary>
        /// The setter ignores null, so the connection cannot be cleared this way; only Dispose
        /// resets it.
        /// </summary>
        public IDbConnection Connection { 
            get { return _connection; }
            set 
            { 
                if (value != null)
                {
                    _connection = value; 
                }
            }
        }

        /// <summary>
        /// When no text is stored, this initializes if needed and returns generated SQL. For
        /// example, with Table "Orders", no used columns and no filters, the result is "select
        /// distinct * from Orders".
        /// </summary>
        public string Query
        {
            get
            {
                if (string.IsNullOrEmpty(_query))
                {
                    if (!_isInitialized)
                    {
                        Initialize(false);
                    }
                    return GetQuery();
                }
                return _query;
            }
            // Null or empty values are ignored, so stored text cannot be cleared through this
            // setter.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _query = value;
                }
            }
        }

        public string ParameterQuery { get { return GetParameterQuery(); } }

        /// <summary>
        /// Entries are copied into the existing dictionary. A null or empty argument is ignored, so
        /// the setter cannot clear the filters.
        /// </summary>
        public Dictionary<string, IInputFilter> InputFilters
        {
            get { return _inputFilters; }
            set 
            {
                if (value != null && value.Count > 0)
                {
                    _inputFilters.Clear();                
                    foreach (string filterKey in value.Keys)
                    {
                        _inputFilters.Add(filterKey, value[filterKey]);
                    }
                }
            }
        }
        /// <summary>
        /// The setter keeps the same list instance and replaces its contents. The getter
        /// initializes lazily.
        /// </summary>
        public List<IQueryColumn> QueryColumns
        {
            get 
            {
                if (!IsInitialized || _queryColumns == null)
                {
                    Initialize(false);
                }
                return _queryColumns;
            }
            set 
            { 
                if (value != null)
                {
                    _queryColumns.Clear();
                    _queryColumns.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Each read returns a new list. Adding to or removing from it does not affect the query,
        /// but the column objects in it are the live ones.
        /// </summary>
        public List<IQueryColumn> AvailibleColumns { 
            get
            {
                if (!IsInitialized || _queryColumns == null)
                {
                    Initialize(false);
                }
                var availibleColumns = _queryColumns.Where( queryColumn => queryColumn.IsUsed == false);
                return availibleColumns.ToList();
            } 
        }

        public List<IQueryColumn> UsedColumns
        {
            get
            {
                if (!IsInitialized || _queryColumns == null)
                {
                    Initialize(false);
                }

                var usedColumns = _queryColumns.Where(queryColumn => queryColumn.IsUsed);
                return usedColumns.ToList();
            }
        }

        public List<IQueryColumn> ComputedColumns
        {
            get
            {
                if (!IsInitialized || _queryColumns == null)
                {
                    Initialize(false);
                }
                var computedColumns = _queryColumns.Where(queryColumn => queryColumn.IsComputed);
                return computedColumns.ToList();
            }
        }

        /// <summary>
        /// Names come from DisplayName, the same key used by the string indexer and by the
        /// deduplication in Initialize.
        /// </summary>
        public List<string> AvailibleColumnNames
        {
            get
            {
                if (!IsInitialized || _queryColumns == null)
                {
                    Initialize(false);
                }
         
                var availibleColumnNames = _queryColumns.Where(queryColumn => queryColumn.IsUsed == false).Select(queryColumn => queryColumn.DisplayName);
                return availibleColumnNames.ToList();
            }
        }

        public List<string> UsedColumnNames
        {
            get
            {
                if (!IsInitialized || _queryColumns == null)
                {
                    Initialize(false);
                }
                var usedColumnNames = _queryColumns.Where(queryColumn => queryColumn.IsUsed).Select(queryColumn => queryColumn.DisplayName);
                return usedColumnNames.ToList();
            }
        }

        public List<string> ComputedColumnNames
        {
            get
            {
                if (!IsInitialized || _queryColumns == null)
                {
                    Initialize(false);
                }
                var computedColumnNames = _queryColumns.Where(queryColumn => queryColumn.IsComputed).Select(queryColumn => queryColumn.DisplayName);
                return computedColumnNames.ToList();
            }
        }

        /// <summary>
        /// Returns the internal list itself and does not trigger Initialize, so it stays empty
        /// until Initialize has run.
        /// </summary>
        public List<string> ColumnNames
        {
            get
            {
                return _columnNames;
            }
        }

        
        /// <summary>
        /// Null or empty values are ignored, so a table name cannot be cleared once set.
        /// </summary>
        public string Table
        {
            get { return _table; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _table = value;
                }
            }
        }

        /// <summary>
        /// Use or Ignore a column
        /// </summary>
        /// <param name="columnName">Name of column</param>
        /// <param name="isUsed">true to use, false to ignore</param>
        /// <returns>true if the action succeeded, false otherwise</returns>
        public bool UseColumn(string columnName, bool isUsed)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return false;
            }

            // The indexer may run Initialize(false) and matches DisplayName exactly, case
            // included.
            IQueryColumn colFound = this[columnName];
            if (colFound != null)
            {
                return colFound.IsUsed = isUsed;
            }
            return false;
        }
        /// <summary>
        /// Check to see if a column will be used in the result
        /// </summary>
        /// <param name="columnName">Name of column</param>
        /// <returns>true if the column is used.</returns>
        public bool ColumnUsed(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                return false;
            }

            IQueryColumn columnFound = this[columnName];
            return columnFound != null && columnFound.IsUsed;
        }

        /// <summary>
        /// Example get for Index - not implemented.
        /// </summary>
        public IInputFilter this[int index]
        {
            get
            {
                return null;
            }
        }

        public IQueryColumn this[string colName]
        {
            get 
            {
                if (!IsInitialized || _queryColumns == null)
                {
                    Initialize(false);
                }
                // Returns the first column whose DisplayName equals colName, or null if there is
                // none.
                return _queryColumns.Find(tstQueryColumn => tstQueryColumn.DisplayName == colName);
            }
        }

        /// <summary>
        /// Get an ordered dictionary of the referenced table columns
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, IQueryColumn> GetColumns()
        {
			// The text passed is Query, so when _query is empty it is the SQL that GetQuery
			// generates from the current columns.
			return ColumnHandlerUtils.GetColumns(this.Query);
            
        }

		/// <summary>
		/// Determines if this report is ready to run.  Reports can be run if the query has columns
		/// included.
		/// </summary>
		/// <returns></returns>
		public bool CanRun()
		{
			// Only this check on the query text can make the method return true.
			if (ColumnHandlerUtils.HasColumns(this.Query))
			{
				return true;
			}

			if (UsedColumns.Count() > 0)
			{
				return false;
			}

			return false;
		}

        /// <summary>
        /// The public entry marks every column as used. The lazy property paths call
        /// Initialize(false) and leave IsUsed flags alone.
        /// </summary>
        public bool Initialize()
        {
            if (_inInitailized)
            {
                return true;
            }
            return Initialize(true);
        }

        /// <summary>
        /// Returns false when there is no schema query, no connection, no command, or the schema
        /// read throws. In every case _isInitialized ends up true.
        /// </summary>
        public bool Initialize(bool showAllColumnsUsed)
        {
            bool bInitialize = true;
            IDbConnection connection = null;
            IDbCommand command = null;

            if (_inInitailized)
            {
                return true;
            }
            // Set before GetColumns and SchemaQuery, because both read Query, which can call back
            // into Initialize; the nested call then returns true without doing work.
            _inInitailized = true;
            // not serialized: a query that came over from the service has no list yet
            _queryColumns = _queryColumns ?? new List<IQueryColumn>();

            Dictionary<string, IQueryColumn> columns = GetColumns();

            // SchemaQuery adds a 1=0 condition, so the server returns only the result's shape and
            // no rows.
            string selectQuery = SchemaQuery;

            if (string.IsNullOrEmpty(selectQuery))
            {
                bInitialize = false;
            }

            if (bInitialize)
            {
                // A connection assigned through Connection is preferred;
                // DatabaseHelper.GetConnection is the fallback.
                connection = Connection;
                if (connection == null)
                {
                    connection = DatabaseHelper.GetConnection();
                }
                if (connection == null)
                {
                    bInitialize = false;
                }
            }
            if (bInitialize)
            {
                command = connection.CreateCommand();

                if (command != null)
                {
                    // Prefixing "use <database>;" makes the select run in the connection's named
                    // database.
                    command.CommandText = "use " + connection.Database + "; " + selectQuery + ";";
                }
                else
                {
                    bInitialize = false;
                }
            }
            if (bInitialize)
            {
                try
                {
                    // The connection is opened here and closed in the finally block whatever
                    // happens, so it is left closed afterwards.
                    connection.Open();
                    IDataReader reader = command.ExecuteReader();
                    // The schema table has one row per result column, giving DataType and
                    // ColumnName.
                    DataTable schemaTable = reader.GetSchemaTable();

                    // The position in the result set becomes each column's Order, which GetQuery
                    // uses to sort the select list.
                    int order = 0;

                    foreach (DataRow row in schemaTable.Rows)
                    {
                        IQueryColumn queryColumn = null;

                        var type = (Type)row["DataType"];
                        string columnName = (string)row["ColumnName"];

                        // An exact Name match wins and stops the search. An alias match, or a
                        // computed column of equal type when the schema name is "dataType", is
                        // only remembered, and a later column in the loop can replace it.
                        if (columns != null && columnName != null && !string.IsNullOrEmpty(columnName))
                        {
                            foreach (IQueryColumn col in columns.Values)
                            {
                                if (col.Name == columnName)
                                {
                                    queryColumn = col;
                                    break;
                                }
                                if (col.HasAlias && col.Alias == columnName)
                                {
                                    queryColumn = col;
                                }
                                else if (col.IsComputed && columnName == "dataType")
                                {
                                    if (col.DataType == type)
                                    {
                                        queryColumn = col;
                                    }
                                }
                            }
                            // A parsed column that matched takes its type and position from the
                            // database.
                            if (queryColumn != null)
                            {
                                queryColumn.DataType = type;
                                queryColumn.Order = order;
                            }
                        }

                        // A schema column with no parsed counterpart becomes a plain, unused,
                        // non-computed column.
                        if (queryColumn == null)
                        {
                            queryColumn = new QueryColumn {DataType = type, Name = columnName, IsUsed = false,
                                OrderBy = false, IsComputed = false, IsEnumeration = false, Order = order};
                        }

                        // Deduplication by DisplayName means a rerun keeps existing column objects
                        // and their IsUsed flags, and adds only unseen names.
                        if (!_queryColumns.Exists(existing => existing.DisplayName == queryColumn.DisplayName))
                        {
                            _queryColumns.Add(queryColumn);
                        }
                        if (!_columnNames.Contains(queryColumn.DisplayName))
                        {
                            _columnNames.Add(queryColumn.DisplayName);
                        }
                        order++;
                    }
                    reader.Close();
                }
                catch (Exception exp)
                {
                    // The exception is swallowed after printing its message, and the method
                    // reports false.
                    Console.WriteLine(exp.Message);
                    bInitialize = false;
                }
                finally
                {
                    if (connection.State == ConnectionState.Open)
                    {
                        connection.Close();
                    }
                }

                // This still runs after a failed schema read, so columns already in the list, such
                // as ones from ReadXml, are marked used.
                if (showAllColumnsUsed)
                {
                    foreach (IQueryColumn col in _queryColumns)
                    {
                        if (col != null && !col.IsUsed)
                        {
                            col.IsUsed = true;
                        }
                    }
                }
            }
            // Clearing the guard lets later calls run again, but _isInitialized stays true, so
            // lazy getters will not retry.
            _inInitailized = false;
            _isInitialized = true;
            return bInitialize;
        }
        #endregion
        #endregion
        #region Private Class Functions

        public string SchemaQuery { get { return GetSchemaQuery(); } }

        /// <summary>
        /// Values outside 0..Count-1 are ignored; with 3 columns, setting 3 has no effect. Reading
        /// QueryColumns may itself run Initialize.
        /// </summary>
        public int Order
        {
            get { return _order; }
            set
            {
                if (value > -1 && value < QueryColumns.Count)
                {
                    _order = value;
                }
            }
        }

        /// <summary>
        /// The increment is allowed while _order is inside the range, so it can reach Count; with 3
        /// columns, 2 becomes 3 and then stops.
        /// </summary>
        void IncOrder()
        {
            if (_order > -1 && _order < QueryColumns.Count)
            {
                _order++;
            }
        }

        /// <summary>
        /// Compares by Order ascending, returning -1, 0 or 1.
        /// </summary>
        private Func<IQueryColumn, IQueryColumn, int> SortByOrder
        {
            get
            {
                return (qryColumn1, qryColumn2) =>
                       qryColumn1.Order < qryColumn2.Order ? -1
                       :qryColumn1.Order > qryColumn2.Order ? 1 : 0;
            }
        }

        /// <summary>
        /// If any column is used, this returns the generated SQL, with filters built in. Otherwise
        /// it formats Query with the filter values when the text contains "{", or returns Query as
        /// is. It returns null when Query is empty.
        /// </summary>
        private string GetParameterQuery()
        {
            string strParameterQuery = null;
            if ( UsedColumns.Count() > 0)
            {
                strParameterQuery = GetQuery();
            }
            else if (!string.IsNullOrEmpty(Query))
            {
                if (Query.Contains("{") && _inputFilters.Values.Count() > 0)
                {
                    var inputValues = new object[_inputFilters.Values.Count()];

                    if (inputValues != null)
                    {
                        int ndx = 0;
                        foreach (IInputFilter inputFilter in _inputFilters.Values)
                        {
                            // a string goes between the query's own quotes: escape it
                            inputValues[ndx] = inputFilter.Value is string ? InputFilter.EscapeApostrophe((string)inputFilter.Value) : inputFilter.Value;
                            ndx++;
                        }
                        // Formatting uses the current culture for numbers and dates. For example,
                        // "select * from T where id={0}" with one filter value 5 becomes "select *
                        // from T where id=5". A brace that is not a valid placeholder makes
                        // string.Format throw FormatException.
                        strParameterQuery = string.Format(CultureInfo.CurrentCulture, Query, inputValues);
                    }
                }
                else
                {
                    strParameterQuery = Query;
                }
            }
            return strParameterQuery;
        }
        
        /// <summary>
        /// Examples: "select a from T" becomes "select a from T where 1=0", and "select a from T
        /// where b=1" becomes "select a from T where b=1 and 1=0". The "where" test is a
        /// case-insensitive substring search anywhere in the text.
        /// </summary>
        private string GetSchemaQuery()
        {
            string sqlSchemaQuery = Query;

            if (string.IsNullOrEmpty(sqlSchemaQuery))
            {
                sqlSchemaQuery = string.Format("select * from {0} where 1=0", Table);
            }
            else
            {
                if (sqlSchemaQuery.IndexOf("where", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    sqlSchemaQuery = sqlSchemaQuery + " and 1=0";
                }
                else
                {
                    sqlSchemaQuery = sqlSchemaQuery + " where 1=0";
                }
            }
            return sqlSchemaQuery;
        }

        private string GetQuery()
        {
            int count = 0;
            var sqlSelectQuery = new StringBuilder();
             
            if (sqlSelectQuery == null)
            {
                return null;
            }
            sqlSelectQuery.Append("select distinct ");

            // This is a deferred query, so each Count() and foreach re-evaluates it against
            // QueryColumns, sorted by Order.
            var usedColumns = from queryColumn in QueryColumns
                              where queryColumn.IsUsed 
                              orderby queryColumn.Order
                              select queryColumn;

            if (usedColumns.Count() > 0)
            {
                count = 0;
                int numberCols = usedColumns.Count();
                foreach (IQueryColumn queryColumn in usedColumns)
                {
                    // Select-list entries use FullyQualifiedName, while the order-by list below
                    // uses DisplayName.
                    sqlSelectQuery.Append(queryColumn.FullyQualifiedName);
                    if (count < numberCols - 1)
                    {
                        sqlSelectQuery.Append(", ");
                    }
                    count++;
                }
            }
            else
            {
                sqlSelectQuery.Append("* ");
            }

            string strFromClause = null;

            if (!string.IsNullOrEmpty(_query))
            {
                // The from clause is the text from the last "from" to the end, including any where
                // clause. The search is case-sensitive, so an uppercase "FROM" is not found and
                // the Table fallback is used.
                int fromPos = _query.LastIndexOf("from", StringComparison.CurrentCulture);
                if (fromPos > -1)
                {
                    strFromClause = _query.Substring(fromPos);
                }
            }
            if (string.IsNullOrEmpty(strFromClause))
            {
                sqlSelectQuery.Append(" from " + Table);
            }
            else
            {
                sqlSelectQuery.Append(" " + strFromClause);
            }

            count = 0;
            // Only the first non-null filter gets a lead-in: " and " when _query contains
            // lowercase "where", otherwise " where ". The text written for each filter and any
            // joining between filters comes from InputFilter.ToString.
            foreach (string inputFilterName in _inputFilters.Keys)
            {
                IInputFilter inputFilter = _inputFilters[inputFilterName];
                if (inputFilter != null)
                {
                    // When a column's Name equals the filter key, the filter uses that column's
                    // QualifiedName; otherwise it uses the key itself.
                    IQueryColumn queryColumn = _queryColumns.Find(qColumn => qColumn.Name == inputFilterName);
                    if (count == 0)
                    {
                        if (!string.IsNullOrEmpty(_query) && _query.Contains("where"))
                        {
                            sqlSelectQuery.Append(" and ");
                        }
                        else
                        {
                            sqlSelectQuery.Append(" where ");
                        }
                    }

                    inputFilter.ToString(sqlSelectQuery, queryColumn != null ? queryColumn.QualifiedName : inputFilterName,
                                          inputFilter.Value);
                    count++;
                }
            }
            string queryString = sqlSelectQuery.ToString();
            // A trailing " and " is removed, five characters, so the statement never ends with a
            // dangling conjunction.
            if (queryString.EndsWith(" and ", StringComparison.CurrentCulture))
            {
                int andPos = queryString.LastIndexOf(" and ");
                if (andPos >= 0)
                {
                    sqlSelectQuery.Remove(andPos, 5);
                }
            }
         
            var orderByColumns = from queryColumn in usedColumns
                                 where queryColumn.OrderBy
                                 select queryColumn;
            count = 0;

            int numOrderColumns = orderByColumns.Count();
            // The loop variable's type casts each column to QueryColumn, so every used column that
            // is ordered by must be that concrete type.
            foreach (QueryColumn col in orderByColumns)
            {
                {
                    if (count == 0)
                    {
                        sqlSelectQuery.Append(" order by ");
                    }
                    sqlSelectQuery.Append(col.DisplayName);
                    if (count < numOrderColumns - 1)
                    {
                        sqlSelectQuery.Append(", ");
                    }
                    count++;
                }
            }
            // Newlines are stripped and any run of two or more whitespace characters becomes one
            // space; "select distinct *  from T" becomes "select distinct * from T".
            sqlSelectQuery.Replace(Environment.NewLine, string.Empty);
            var spaceRegex = new Regex(@"\s{2,}");
            return spaceRegex.Replace(sqlSelectQuery.ToString(), " ");
        }
        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Returning null is the usual answer for IXmlSerializable, which takes no schema from this
        /// method.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Child elements must appear in the order Id, Name, Description, Query,
        /// ReportQuery_InputFilters, QueryColumns; a missing or out-of-order one throws
        /// XmlSchemaException. Entries are added to the existing collections without clearing them
        /// first.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.LocalName == "ReportQuery" && reader.MoveToAttribute("Version"))
            {
                _version = (string) reader.ReadContentAsObject();
            }

            // Moves from the start tag, or from the Version attribute, to the first child element.
            reader.Read();
            if (reader.LocalName == "Id")
            {
                Id = new Guid(reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'Id' element");
            }
            if (reader.LocalName == "Name")
            {
                Name = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Name' element");
            }
            if (reader.LocalName == "Description")
            {
                Description = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Description' element");
            }

            if (reader.LocalName == "Query")
            {
                // Assigned directly, bypassing the setter, so an empty Query element stores an
                // empty string.
                _query = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Query' element");
            }

            if (reader.LocalName == "ReportQuery_InputFilters")
            {
                bool isEmptyFilters = reader.IsEmptyElement;
                bool bFirst = !isEmptyFilters && reader.ReadToDescendant("item");
                if (bFirst)
                {
                    reader.ReadToDescendant("key");                    
                    string key = reader.ReadElementContentAsString();
                    var filter = new InputFilter();
                    filter.ReadXml(reader);
                    // Dictionary.Add throws ArgumentException on a key that is already present,
                    // including keys from an earlier read.
                    _inputFilters.Add(key, filter);
                    reader.ReadEndElement();
                    
                    while (reader.ReadToNextSibling("item"))
                    {
                        reader.ReadToDescendant("key");
                        key = reader.ReadElementContentAsString();
                        filter = new InputFilter();
                        filter.ReadXml(reader);
                        _inputFilters.Add(key, filter);
                        reader.ReadEndElement();

                    }
                }
                // A self-closing filters element has no end tag to consume, so Read simply
                // advances past it.
                if (isEmptyFilters)
                {
                    reader.Read();
                }
                else
                {
                    reader.ReadEndElement();
                }

            }
            else
            {
                throw new XmlSchemaException("Missing 'InputFilters' element");
            }

            if (reader.LocalName == "QueryColumns")
            {
                bool bFirst = reader.ReadToDescendant("QueryColumn");
                if (bFirst)
                {
                    var queryColumn = new QueryColumn();
                    queryColumn.ReadXml(reader);
                    // ReadXml leaves _isInitialized false, so the first column access runs
                    // Initialize(false). Deduplication by DisplayName then keeps these
                    // deserialized objects.
                    _queryColumns.Add(queryColumn);

                    while (reader.ReadToNextSibling("QueryColumn"))
                    {
                        var queryColumn2 = new QueryColumn();
                        queryColumn2.ReadXml(reader);
                        _queryColumns.Add(queryColumn2);

                    }
                }
                reader.ReadEndElement();
            }
            else
            {
                throw new XmlSchemaException("Missing 'QueryColumns' element");
            }
        }

        /// <summary>
        /// Writes elements in the order ReadXml expects and puts Version on the enclosing element.
        /// It saves _query, not the generated SQL. Reading QueryColumns may run Initialize against
        /// the database before the columns are written.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Version", Version);
            writer.WriteStartElement("Id");
            writer.WriteString(Id.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Name");
            writer.WriteString(Name);
            writer.WriteEndElement();
            
            writer.WriteStartElement("Description");
            writer.WriteString(Description);
            writer.WriteEndElement();
           
            writer.WriteStartElement("Query");
            writer.WriteString(_query);
            writer.WriteEndElement();

            writer.WriteStartElement("ReportQuery_InputFilters");
            // Each filter goes into an item element holding a key element and a value element, and
            // the filter writes its own content inside the value element.
            foreach (string key in InputFilters.Keys)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                writer.WriteString(key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                ((IXmlSerializable)InputFilters[key]).WriteXml(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("QueryColumns");
            foreach (IQueryColumn queryColumn in QueryColumns)
            {
                writer.WriteStartElement("QueryColumn");
                ((IXmlSerializable)queryColumn).WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}
