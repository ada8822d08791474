/*
 * Declares a value-to-string formatter delegate and a DataRow predicate for filtering rows.
 */
using System.Data;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public delegate string Formatter(object valueIn);

    public delegate bool RowFilter(DataRow row);
}
