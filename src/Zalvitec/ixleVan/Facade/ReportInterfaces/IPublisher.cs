/*
 * Declares a publisher with shared items and a list of report data sources, offering pre-publish,
 * publish-with-email-options and post-publish steps.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IPublisher : IXmlSerializable
    {
        Dictionary<string, object> Items { get; set; }
        List<IReportDataSource> DataSources { get; set; }

        ReportResponse PrePublish();
        ReportResponse PostPublish();
        ReportResponse Publish(ConfigOptionsEmailDTO emailDTO);
    }
}
