/*
 * Defines two shared string constants that are visible only within this assembly, for use by
 * diagnostics code.
 */
namespace Zalvitec.ixleVan.Service.Services.Diagnostics
{
    internal static class Constants
    {
        public const string Undisclosed = "undisclosed";
        public const string NotAvailable = "N/A";
    }
}
