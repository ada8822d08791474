/*
 * Serializable pair of a Guid identifier and the ReportResponse tied to it.
 */
using System;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    [Serializable]
    public class IdReportResponse
    {
        public Guid Id { get; set; }

        public ReportResponse Response { get; set; }
    }
}
