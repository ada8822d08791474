/*
 * Declares file operations keyed by full file name: writing a byte array named bitmap, removing a
 * file, and turning a short file name into a full one.
 */
namespace Zalvitec.ixleVan.Domain.Engine.FilterFile
{
    public interface IFilterFileManager
    {
        void WriteFile(string fullFileName, byte[] bitmap);
        void RemoveFile(string fullFileName);
        string GetFullFileName(string fileName);
    }
}
