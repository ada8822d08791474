/*
 * Runs filter file operations on an ESX host over SSH by delegating to one EsxHostFileManager
 * built from the adapter factory and credentials.
 */
using Zalvitec;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Shell;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Vmware;

namespace Zalvitec.ixleVan.Domain.Engine.FilterFile
{
    /// <summary>
    /// This class will handle all the file operations for a file manager implemented via the esx shell
    /// </summary>
    internal class EsxFileManager : IFilterFileManager
    {
        private const string _baseDir = "/tmp/";
        private readonly EsxHostFileManager _hostFileMan;

        public EsxFileManager(IAdapterFactory adapterFactory, IHostSshCredentials connection)
        {
            _hostFileMan = new EsxHostFileManager(adapterFactory, connection);
        }

        public string GetFullFileName(string fileName)
        {
            // Plain concatenation onto "/tmp/", e.g. "a-abfg" gives "/tmp/a-abfg". WriteFile and
            // RemoveFile do not add this prefix, so callers pass the full name.
            return string.Format("{0}{1}", _baseDir, fileName);
        }

        public void WriteFile(string fileName, byte[] bitmap)
        {
            _hostFileMan.WriteToFile(fileName, bitmap);
        }

        public void RemoveFile(string fileName)
        {
            _hostFileMan.RemoveFile(fileName);
        }
    }
}
