namespace Zalvitec.ixleVan.Reports.Implementations
{
    /// <summary>
    /// Creates a report column from its name and display name
    /// </summary>
    internal delegate Zalvitec.ixleVan.Facade.ReportInterfaces.IReportColumn CreateReportColumnByName(string name, string displayName);
}
