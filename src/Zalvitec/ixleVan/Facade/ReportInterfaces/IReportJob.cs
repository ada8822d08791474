/*
 * Declares a report job with no access modifier, so it is internal, with an occurrence interval,
 * start and end dates, and a Run call.
 */
using System;
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    interface IReportJob
    {
        TimeSpan Occurence { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }

        ReportResponse Run(object obj);
    }
}
