/*
 * Outcomes of a download attempt: success, failure, or already downloaded.
 */
namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum DownloadLinuxFLRBETsResults
    {
        Successful,
        Failed,
        AlreadyDownloaded
    }
}
