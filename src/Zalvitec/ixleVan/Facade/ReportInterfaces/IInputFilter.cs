/*
 * Declares an XML-serializable filter with condition, join and spacing settings and a value,
 * rendered through a StringBuilder-based ToString overload.
 */
using System.Text;
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IInputFilter : IXmlSerializable
    {
        string Condition { get; set; }
        string JoinBy { get; set; }
        bool AddSpacing { get; set; }
        object Value { get; set; }

        string ToString(System.Text.StringBuilder clause, string name, object value);
    }
}
