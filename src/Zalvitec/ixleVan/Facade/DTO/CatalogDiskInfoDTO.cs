/*
 * Holds the settings a catalog disk operation needs, all of them supplied through the constructor.
 */
using System;
namespace Zalvitec.ixleVan.Facade.DTO
{
    public class CatalogDiskInfoDTO
    {
        public CatalogDiskInfoDTO(string vixLibDir, string targetPath, string inventoryPath, string targetHost, string user, string password, String stubFileName)
        {
            VixLibDir = vixLibDir;
            TargetPath = targetPath;
            InventoryPath = inventoryPath;
            TargetHost = targetHost;
            User = user;
            Password = password;
            StubFileName = stubFileName;
        }

        /// <summary>
        /// This is the only property with a public setter, so the library directory can be changed
        /// after construction. The other six are fixed once the object is built.
        /// </summary>
        public string VixLibDir { get; set; }
        public string TargetPath { get; private set; }
        public string InventoryPath { get; private set; }
        public string TargetHost { get; private set; }
        public string StubFileName { get; private set; }
        public string User { get; private set; }
        /// <summary>
        /// The password is kept as a plain string and returned exactly as given.
        /// </summary>
        public string Password { get; private set; }
    }
}
