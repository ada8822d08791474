/*
 * Builds ReportColumn instances for a fixed set of CLR and SqlTypes data types. The static
 * constructor fills two lookup tables keyed by Type: one holds two-argument builders, and the
 * other holds builders that also take a column operation. The GetReportColumn overloads that take
 * a Type look the builder up there and return null for any type that is not registered. Overloads
 * without a Type create a column with no data type, and the per-type methods can also be called
 * directly. Every value passes through ReportColumn's setters, so a null name, display name or
 * operation leaves that field null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlTypes;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    public static class ReportColumnFactory
    {
        /// <summary>
        /// Holds one builder per data type for columns without an operation. It is filled once by
        /// the static constructor and read by GetReportColumn(name, displayName, dataType).
        /// </summary>
        private static Dictionary<Type, CreateReportColumnByName> _factoriesByName;
        /// <summary>
        /// Holds one builder per data type for columns that carry a ColumnOperation, covering the
        /// same eleven types as the table above.
        /// </summary>
        private static Dictionary<Type, CreateReportColumnByNameAndOperation> _factoriesByNameAndOperation;

        /// <summary>
        /// Runs once, before the class is first used. Dictionary.Add throws on a repeated key, so
        /// registering a type twice would make the type initializer fail and leave the whole class
        /// unusable.
        /// </summary>
        static ReportColumnFactory()
        {
            _factoriesByName = new Dictionary<Type, CreateReportColumnByName>();
            _factoriesByNameAndOperation = new Dictionary<Type, CreateReportColumnByNameAndOperation>();

            // Each method group converts to the delegate's signature. This line therefore binds
            // the two-argument GetStrReportColumn overload, while the matching line in the second
            // table binds the three-argument one.
            _factoriesByName.Add(typeof(string), new CreateReportColumnByName(GetStrReportColumn));
            _factoriesByName.Add(typeof(int), new CreateReportColumnByName(GetIntReportColumn));
            _factoriesByName.Add(typeof(bool), new CreateReportColumnByName(GetBoolReportColumn));
            _factoriesByName.Add(typeof(SqlString), new CreateReportColumnByName(GetSqlStrReportColumn));
            _factoriesByName.Add(typeof(SqlInt16), new CreateReportColumnByName(GetSqlInt16ReportColumn));
            _factoriesByName.Add(typeof(SqlInt32), new CreateReportColumnByName(GetSqlInt32ReportColumn));
            _factoriesByName.Add(typeof(SqlInt64), new CreateReportColumnByName(GetSqlInt64ReportColumn));
            _factoriesByName.Add(typeof(SqlDouble), new CreateReportColumnByName(GetSqlDoubleReportColumn));
            _factoriesByName.Add(typeof(SqlDecimal), new CreateReportColumnByName(GetSqlDecimalReportColumn));
            _factoriesByName.Add(typeof(SqlDateTime), new CreateReportColumnByName(GetSqlDateTimeReportColumn));
            _factoriesByName.Add(typeof(SqlBoolean), new CreateReportColumnByName(GetSqlBoolReportColumn));

            _factoriesByNameAndOperation.Add(typeof(string), new CreateReportColumnByNameAndOperation(GetStrReportColumn));
            _factoriesByNameAndOperation.Add(typeof(int), new CreateReportColumnByNameAndOperation(GetIntReportColumn));
            _factoriesByNameAndOperation.Add(typeof(bool), new CreateReportColumnByNameAndOperation(GetBoolReportColumn));
            _factoriesByNameAndOperation.Add(typeof(SqlString), new CreateReportColumnByNameAndOperation(GetSqlStrReportColumn));
            _factoriesByNameAndOperation.Add(typeof(SqlInt16), new CreateReportColumnByNameAndOperation(GetSqlInt16ReportColumn));
            _factoriesByNameAndOperation.Add(typeof(SqlInt32), new CreateReportColumnByNameAndOperation(GetSqlInt32ReportColumn));
            _factoriesByNameAndOperation.Add(typeof(SqlInt64), new CreateReportColumnByNameAndOperation(GetSqlInt64ReportColumn));
            _factoriesByNameAndOperation.Add(typeof(SqlDouble), new CreateReportColumnByNameAndOperation(GetSqlDoubleReportColumn));
            _factoriesByNameAndOperation.Add(typeof(SqlDecimal), new CreateReportColumnByNameAndOperation(GetSqlDecimalReportColumn));
            _factoriesByNameAndOperation.Add(typeof(SqlDateTime), new CreateReportColumnByNameAndOperation(GetSqlDateTimeReportColumn));
            _factoriesByNameAndOperation.Add(typeof(SqlBoolean), new CreateReportColumnByNameAndOperation(GetSqlBoolReportColumn));
        }

        #region IReportColumn IReportColumnFactory implementation
        /// <summary>
        /// Returns null when dataType has no registered builder, for example typeof(long), which is
        /// absent from the table. Otherwise the builder for that type sets the data type and stores
        /// the given operation on the column.
        /// </summary>
        public static IReportColumn GetReportColumn(string name, string displayName, Type dataType, ColumnOperation operation)
        {
            IReportColumn createdReportCol = null;

            CreateReportColumnByNameAndOperation func = null;
            // Checking the key before indexing makes an unknown type return null instead of
            // throwing KeyNotFoundException.
            if (_factoriesByNameAndOperation.Keys.Contains(dataType))
            {
                func = _factoriesByNameAndOperation[dataType];
            }

            if (func != null)
            {
                createdReportCol = func(name, displayName, operation);
            }

            return createdReportCol;
        }

        /// <summary>
        /// Example: ('Id', typeof(SqlInt32), op) gives a column named and displayed as 'Id', with
        /// DataType SqlInt32 and Operation op.
        /// </summary>
        public static IReportColumn GetReportColumn(string name, Type dataType, ColumnOperation operation)
        {
            // use the same name for the display name
            IReportColumn createdReportCol = GetReportColumn(name, name, dataType, operation);

            return createdReportCol;
        }

        /// <summary>
        /// Does the same lookup as the operation overload, but in the two-argument table, so the
        /// column's Operation stays null.
        /// </summary>
        public static IReportColumn GetReportColumn(string name, string displayName, Type dataType)
        {
            IReportColumn createdReportCol = null;

            CreateReportColumnByName func = null;
            if (_factoriesByName.Keys.Contains(dataType))
            {
                func = _factoriesByName[dataType];
            }

            if (func != null)
            {
                createdReportCol = func(name, displayName);
            }

            return createdReportCol;
        }

        /// <summary>
        /// Example: ('Total', typeof(decimal)) returns null, because only SqlDecimal is registered
        /// and decimal is not.
        /// </summary>
        public static IReportColumn GetReportColumn(string name, Type dataType)
        {
            // use the name as the display name
            IReportColumn createdReportCol = GetReportColumn(name, name, dataType);

            return createdReportCol;            
        }

        /// <summary>
        /// Skips the type tables entirely, so the column's DataType stays null.
        /// </summary>
        public static IReportColumn GetReportColumn(string name, string displayName)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;

            return ret;
        }

        /// <summary>
        /// Works like the overload above but also stores the operation. The setter ignores a null
        /// operation.
        /// </summary>
        public static IReportColumn GetReportColumn(string name, string displayName, ColumnOperation operation)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.Operation = operation;

            return ret;
        }

        public static IReportColumn GetStrReportColumn(string name, string displayName, ColumnOperation operation)
        {
            // Object initializer assignments run the property setters, so their null checks apply
            // here as well.
            return new ReportColumn { Name = name, DisplayName = displayName, DataType = typeof(string), Operation = operation };
        }

        public static IReportColumn GetStrReportColumn(string name, string displayName)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.DataType = typeof(string);

            return ret;
        }

        /// <summary>
        /// Registered in the operation table under typeof(int), so GetReportColumn(name,
        /// displayName, typeof(int), op) comes here.
        /// </summary>
        public static IReportColumn GetIntReportColumn(string name, string displayName, ColumnOperation operation)
        {
            return new ReportColumn { Name = name, DisplayName = displayName, DataType = typeof(int), Operation = operation };
        }

        /// <summary>
        /// Registered under typeof(int) in the two-argument table. A null displayName leaves
        /// DisplayName null; the name is not copied into it.
        /// </summary>
        public static IReportColumn GetIntReportColumn(string name, string displayName)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.DataType = typeof(int);

            return ret;
        }

        public static IReportColumn GetBoolReportColumn(string name, string displayName, ColumnOperation operation)
        {
            return new ReportColumn { Name = name, DisplayName = displayName, DataType = typeof(bool), Operation = operation };
        }

        /// <summary>
        /// Reached for typeof(bool) through the two-argument table.
        /// </summary>
        public static IReportColumn GetBoolReportColumn(string name, string displayName)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.DataType = typeof(bool);

            return ret;
        }

        public static IReportColumn GetSqlStrReportColumn(string name, string displayName, ColumnOperation operation)
        {
            return new ReportColumn { Name = name, DisplayName = displayName, DataType = typeof(string), Operation = operation };
        }

        /// <summary>
        /// Registered under typeof(SqlString), and sets SqlString as the column's DataType.
        /// </summary>
        public static IReportColumn GetSqlStrReportColumn(string name, string displayName)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.DataType = typeof(SqlString);

            return ret;
        }

        public static IReportColumn GetSqlInt16ReportColumn(string name, string displayName, ColumnOperation operation)
        {
            return new ReportColumn { Name = name, DisplayName = displayName, DataType = typeof(SqlInt16), Operation = operation };
        }

        /// <summary>
        /// Registered under typeof(SqlInt16). A request for typeof(short) gets null from
        /// GetReportColumn, because only the SqlTypes wrapper is registered.
        /// </summary>
        public static IReportColumn GetSqlInt16ReportColumn(string name, string displayName)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.DataType = typeof(SqlInt16);

            return ret;
        }

        /// <summary>
        /// Registered under typeof(SqlInt32) in the operation table, so the operation passed to
        /// GetReportColumn is stored here.
        /// </summary>
        public static IReportColumn GetSqlInt32ReportColumn(string name, string displayName, ColumnOperation operation)
        {
            return new ReportColumn { Name = name, DisplayName = displayName, DataType = typeof(SqlInt32), Operation = operation };
        }

        public static IReportColumn GetSqlInt32ReportColumn(string name, string displayName)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.DataType = typeof(SqlInt32);

            return ret;
        }

        public static IReportColumn GetSqlInt64ReportColumn(string name, string displayName, ColumnOperation operation)
        {
            return new ReportColumn { Name = name, DisplayName = displayName, DataType = typeof(SqlInt64), Operation = operation };
        }

        /// <summary>
        /// Reached from GetReportColumn when dataType is typeof(SqlInt64). The plain long type has
        /// no entry.
        /// </summary>
        public static IReportColumn GetSqlInt64ReportColumn(string name, string displayName)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.DataType = typeof(SqlInt64);

            return ret;
        }

        public static IReportColumn GetSqlDoubleReportColumn(string name, string displayName, ColumnOperation operation)
        {
            return new ReportColumn { Name = name, DisplayName = displayName, DataType = typeof(SqlDouble), Operation = operation };
        }

        /// <summary>
        /// Reached for typeof(SqlDouble). Plain double is not registered, so a lookup for it yields
        /// null.
        /// </summary>
        public static IReportColumn GetSqlDoubleReportColumn(string name, string displayName)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.DataType = typeof(SqlDouble);

            return ret;
        }

        public static IReportColumn GetSqlDecimalReportColumn(string name, string displayName, ColumnOperation operation)
        {
            return new ReportColumn { Name = name, DisplayName = displayName, DataType = typeof(SqlDecimal), Operation = operation };
        }

        /// <summary>
        /// Reached for typeof(SqlDecimal) through the two-argument table.
        /// </summary>
        public static IReportColumn GetSqlDecimalReportColumn(string name, string displayName)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.DataType = typeof(SqlDecimal);

            return ret;
        }

        public static IReportColumn GetSqlDateTimeReportColumn(string name, string displayName, ColumnOperation operation)
        {
            return new ReportColumn { Name = name, DisplayName = displayName, DataType = typeof(SqlDateTime), Operation = operation };
        }

        /// <summary>
        /// Reached for typeof(SqlDateTime). A request for DateTime is not registered and yields
        /// null.
        /// </summary>
        public static IReportColumn GetSqlDateTimeReportColumn(string name, string displayName)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.DataType = typeof(SqlDateTime);

            return ret;
        }

        /// <summary>
        /// Uses separate assignments instead of an initializer. The effect is the same, since each
        /// value still passes through the setters that ignore null.
        /// </summary>
        public static IReportColumn GetSqlBoolReportColumn(string name, string displayName, ColumnOperation operation)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.DataType = typeof(SqlBoolean);
            ret.Operation = operation;

            return ret;
        }

        /// <summary>
        /// Reached for typeof(SqlBoolean). A request for typeof(bool) goes to GetBoolReportColumn
        /// instead.
        /// </summary>
        public static IReportColumn GetSqlBoolReportColumn(string name, string displayName)
        {
            ReportColumn ret = new ReportColumn();
            ret.Name = name;
            ret.DisplayName = displayName;
            ret.DataType = typeof(SqlBoolean);

            return ret;
        }

        #endregion
    }
}
