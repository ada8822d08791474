/*
 * Enumerates repository tree node kinds with explicit values 0 to 9: a root, folder kinds per
 * storage type, an item and a repository.
 */
using Infragistics.Win.UltraWinTree;

using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.Common.UIItems
{
    public enum RepositoryTreeNodeType
    {
        RootNode = 0,

        FolderSFTPNode = 1,

        FolderCIFSNode = 2,

        ItemNode = 3,

        /// <summary>
        /// Values are not grouped by kind, since ItemNode (3) sits between folder kinds, so no
        /// numeric range picks out only folders.
        /// </summary>
        FolderNFSNode = 4,

        FolderS3Node = 5,

        FolderFTPNode = 6,

        FolderNVSDNode = 7,

        FolderDDBNode = 8,

        Repository = 9

    }

}
