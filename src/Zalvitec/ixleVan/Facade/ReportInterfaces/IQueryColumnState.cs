/*
 * Declares the XML-serializable IsUsed, OrderBy and Order settings of one query column.
 */
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IQueryColumnState : IXmlSerializable
    {
        bool IsUsed { get; set; }        
        bool OrderBy { get; set; }       
        int Order { get; set; }        
    }
}
