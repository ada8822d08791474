namespace Zalvitec.ixleVan.Reports.Implementations
{
    /// <summary>
    /// Creates a report column from its name and display name
    /// </summary>
    internal delegate Zalvitec.ixleVan.Facade.ReportInterfaces.IReportColumn CreateReportColumnByName(string name, string displayName);

    /// <summary>
    /// Creates a report column from its name, display name and operation
    /// </summary>
    internal delegate Zalvitec.ixleVan.Facade.ReportInterfaces.IReportColumn CreateReportColumnByNameAndOperation(string name, string displayName, Zalvitec.ixleVan.Facade.ReportInterfaces.ColumnOperation operation);
}
