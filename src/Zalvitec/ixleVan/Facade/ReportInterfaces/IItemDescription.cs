/*
 * Declares a Guid id, a name and a description for a described item.
 */
using System;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IItemDescription
    {
        Guid Id { get; set; }
        string Name { get; set; }
        string Description { get; set; }
    }
}
