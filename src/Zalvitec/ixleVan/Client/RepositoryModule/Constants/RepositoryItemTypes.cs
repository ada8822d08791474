/*
 * Enumerates three item kinds: root, file-system type and repository node.
 */
namespace Zalvitec.ixleVan.Client.RepositoryModule.Constants {
    public enum RepositoryItemTypes {
        RootNode,
        FileSystemTypeNode,
        RepositoryNode
    }
}
