/*
 * Declares one report cell: its data, input and output types, a used flag and an image string.
 */
using System;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IReportCell
    {
        object Data { get; set; }
        Type InputType { get; set; }
        Type OutputType { get; set; }
        bool IsUsed { get; set; }
        string Image { get; set; }
    }
}
