/*
 * A plain serializable holder for a saved query's id, name, description and SQL text, with no
 * checks on any value.
 */
using System;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    [Serializable]
    public class Query : IQuery
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string SqlQuery { get; set; }
    }
}
