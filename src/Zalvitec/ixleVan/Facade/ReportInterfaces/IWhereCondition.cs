/*
 * Declares a where-condition with condition, join and spacing settings, rendered by four ToString
 * overloads that add an optional StringBuilder and name.
 */
using System.Text;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IWhereCondition
    {
        string Condition { get; set; }
        string JoinBy { get; set; }
        bool AddSpacing { get; set; }

        string ToString(object value);
        string ToString(System.Text.StringBuilder clause, object value);
        string ToString(string name, object value);
        string ToString(System.Text.StringBuilder clause, string name, object value);
    }
}
