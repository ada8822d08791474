/*
 * Describes one output report column by name, display name, data type and an optional column
 * operation. Its setters ignore null, and two columns count as equal when their name, display name
 * and data type all match.
 */
using System;

using Zalvitec.ixleVan.Facade.ReportInterfaces;


namespace Zalvitec.ixleVan.Reports.Implementations
{
    public class ReportColumn : IReportColumn
    {
        private string _name;
        private string _displayName;
        private Type _dataType;
        private ColumnOperation _operation;

        public override bool Equals(object obj)
        {
            // Any object that is not a ReportColumn becomes null through 'as', so it compares
            // unequal to this instance.
            return this == (obj as ReportColumn);
        }

        /// <summary>
        /// Folds in the same three fields that == compares, as hash times 31 plus the next field's
        /// hash, counting null as 0. Operation is left out, which matches the equality rule.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = (_name == null ? 0 : _name.GetHashCode());
                hash = hash * 31 + (_displayName == null ? 0 : _displayName.GetHashCode());
                hash = hash * 31 + (_dataType == null ? 0 : _dataType.GetHashCode());
                return hash;
            }
        }

        /// <summary>
        /// Returns a new, empty column on each read.
        /// </summary>
        public static ReportColumn Empty
        {
            get
            {
                return new ReportColumn();
            }
        }

        /// <summary>
        /// Casts to object so the null checks do not call this operator again, and two nulls are
        /// equal. Operation is not compared, so columns that differ only in their operation are
        /// equal.
        /// </summary>
        public static bool operator ==(ReportColumn col, ReportColumn cmpCol)
        {
            if ((object)col == null || (object)cmpCol == null)
            {
                return (object)col == (object)cmpCol;
            }

            bool equals = false;
            if (col.Name == cmpCol.Name && col.DisplayName == cmpCol.DisplayName && col.DataType == cmpCol.DataType)
            {
                equals = true;
            }

            return equals;
        }

        public static bool operator !=(ReportColumn col, ReportColumn cmpCol)
        {
            return !(col == cmpCol);
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (value != null)
                    _name = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                if (value != null)
                    _displayName = value;
            }
        }

        public Type DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                if (value != null)
                    _dataType = value;
            }
        }

        public ColumnOperation Operation
        {
            get
            {
                return _operation;
            }
            set
            {
                if (value != null)
                    _operation = value;
            }
        }

        public override string ToString()
        {
            string retStr = Name + " [DisplayName=" + DisplayName + " DataType=" + DataType + "]";

            return retStr;
        }
    }
}
