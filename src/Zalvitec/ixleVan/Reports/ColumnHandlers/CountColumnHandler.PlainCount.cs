/*
 * Handles the "count" keyword for the column parser. Starting on a "count" token, it takes the
 * next token as the counted expression and builds a column named "COUNT(expr)". It then advances
 * the enumerator past that expression.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.ColumnHandlers
{
    /// <summary>
    /// Provides a column handler for count columns
    /// </summary>
    public class CountColumnHandler : IColumnHandler
    {
        #region Constructors
        public CountColumnHandler()
        {
        }
        #endregion

        #region column handler interface
        public string KeyWord
        {
            get
            {
                return "count";
            }
        }

        /// <summary>
        /// Provides the count column for a given column value.
        /// </summary>		
        public QueryColumnResponse GetColumn(IEnumerator<string> enumerator)
        {
            // Response
            var response = new QueryColumnResponse();
            // Every early return below leaves Response as Failed, even after Column has been set.
            response.Response = ColumnResponse.Failed;

            if (enumerator == null)
            {
                return response;
            }

            // Get current string
            string current = enumerator.Current;
            if (string.IsNullOrEmpty(current) == true)
            {
                return response;
            }

            // Only the case of the current token is lowered, so "COUNT" or "Count" match as long
            // as the token has no surrounding whitespace.
            if (string.Compare(current.ToLower(), KeyWord, StringComparison.CurrentCulture) != 0)
            {
                // This is not a valid count column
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

            // Get next string
            if (!enumerator.MoveNext())
            {
                return response;
            }

            var nameItem = enumerator.Current;
            if (string.IsNullOrEmpty(nameItem) == true)
            {
                return response;
            }

            // Example: the tokens "count" and "*" from "count(*)" give Name "COUNT(*)"; the tokens
            // "count" and "id" give "COUNT(id)".
            queryColumn.Name = CountStr(nameItem);
            response.Response = ColumnResponse.Ok;
            // This call puts the enumerator on the first token of the next column. When none is
            // left, MoveNext on the response is cleared to tell the caller not to advance again.
            if (enumerator.MoveNext() == false)
            {
                // Nothing left to read
                response.MoveNext = false;
            }

            // Finish
            return response;
        }
        #endregion

        #region internal methods
        /// <summary>
        /// Null or empty input gives "COUNT(*)"; anything else is wrapped as given, with no
        /// trimming or quoting.
        /// </summary>
        internal string CountStr(string countCol)
        {
            string retVal = "COUNT(";
            if (string.IsNullOrEmpty(countCol))
            {
                retVal += "*)";
            }
            else
            {
                retVal += countCol + ")";
            }
            return retVal;
        }
        #endregion
    }
}
