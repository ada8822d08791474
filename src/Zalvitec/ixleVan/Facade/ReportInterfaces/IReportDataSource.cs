/*
 * Declares an XML-serializable data source with an item dictionary and a SetData call that
 * receives an IPublisher.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IReportDataSource : IXmlSerializable
    {
        Dictionary<string, object> Items { get; set; }

        void SetData(IPublisher publisher);
    }
}
