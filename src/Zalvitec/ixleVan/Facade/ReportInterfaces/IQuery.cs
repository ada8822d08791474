/*
 * Declares a named SQL query with a Guid id and a description.
 */
using System;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IQuery
    {
        Guid Id { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        string SqlQuery { get; set; }
    }
}
