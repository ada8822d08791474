namespace Zalvitec.ixleVan.Localization
{
    /// <summary>
    /// The font that reports are drawn in unless their theme names another (the report styling view's default).
    /// </summary>
    public static class ReportFont
    {
        public const string DefaultFont = "Arial";
    }
}
