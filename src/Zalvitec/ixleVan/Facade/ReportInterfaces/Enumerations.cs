/*
 * Defines report result codes, where Success and OK equal Ok (0) and Error equals Failed (-1),
 * along with page orientation and export format.
 */
namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public enum ReportResponse
    {
        Failed = -1,
        Ok = 0,
        Success = Ok,
        OK = Ok,
        Error = Failed,
        InvalidData = -2
    }

    public enum PageOrientation
    {
        Portrait,
        Landscape
    }

    public enum ReportExportType
    {
        PDF,
        Excel
    }
}
