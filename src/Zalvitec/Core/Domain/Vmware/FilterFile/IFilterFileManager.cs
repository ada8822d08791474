using Zalvitec.ixleVan.VirtualizationService;

namespace Zalvitec.Core.Domain.Vmware.FilterFile
{
    /// <summary>
    /// Takes full file names, which GetFullFileName can build from a bare file name on the host
    /// used for the backup.
    /// </summary>
    public interface IFilterFileManager
    {
        /// <summary>
        /// Writes a file to the ESX being backed up via ECB/CIDI.
        /// </summary>
        void WriteFile(string fullFileName, byte[] bitmap);

        /// <summary>
        /// Removes a file from the ESX were a backup was performed via ECB/CIDI.
        /// </summary>
        void RemoveFile(string fullFileName);

        /// <summary>
        /// Determines what the fully qualified name is of a file on the server where the backup was performed via ECB/CIDI.
        /// </summary>
        string GetFullFileName(string fileName);
    }
}
