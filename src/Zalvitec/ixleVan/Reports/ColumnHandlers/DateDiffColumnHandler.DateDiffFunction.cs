using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.ColumnHandlers
{
    /// <summary>
    /// Provides a column handler for date diff columns
    /// </summary>
    public class DateDiffColumnHandler : IColumnHandler
    {
        #region Constructors
        public DateDiffColumnHandler()
        {
        }
        #endregion

        #region column handler interface
        public string KeyWord
        {
            get
            {
                return "datediff";
            }
        }

        /// <summary>
        /// Provides the date diff column for a given column value.
        /// </summary>		
        public QueryColumnResponse GetColumn(IEnumerator<string> enumerator)
        {
            // Response
            QueryColumnResponse response = new QueryColumnResponse();
            // Stays Failed until both parameters have been read.
            response.Response = ColumnResponse.Failed;

            // validate param
            if (enumerator == null)
            {
                return response;
            }

            // Get current string
            var current = enumerator.Current;
            if (string.IsNullOrEmpty(current) == true)
            {
                return response;
            }

            // The token is lowercased only for the keyword match; the name below keeps its
            // original casing.
            if (string.Compare(current.ToLower(), KeyWord, StringComparison.CurrentCulture) != 0)
            {
                // This is not a valid datediff column
                return response;
            }

            // Create column
            var queryColumn = new Reports.Implementations.QueryColumn()
                as IQueryColumn;
            if (queryColumn == null)
            {
                return response;
            }
            response.Column = queryColumn;

            // Get first param
            if (!enumerator.MoveNext())
            {
                return response;
            }

            // Add Name
            queryColumn.Name = current + "(" + enumerator.Current + ", ";

            // Get second param
            if (!enumerator.MoveNext())
            {
                // If the second parameter is missing, the returned column keeps a half-built name
                // such as "DateDiff(a, ".
                return response;
            }
            queryColumn.Name += enumerator.Current + ")";

            response.Response = ColumnResponse.Ok;
            // This advance leaves the enumerator past the second parameter, ready for the next
            // handler.
            if (enumerator.MoveNext() == false)
            {
                // Nothing left to read
                response.MoveNext = false;
            }
            return response;
        }
        #endregion
    }
}
