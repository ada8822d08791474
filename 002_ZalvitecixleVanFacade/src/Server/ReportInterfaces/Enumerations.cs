namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public enum ReportResponse
    {
        Failed = -1,
        Ok = 0,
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
