/*
 * Holds a single file path used by the report wizard.
 */
namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.ViewModels
{
    public class OutputData
    {
        public string FilePath { get; set; }
    }
}
