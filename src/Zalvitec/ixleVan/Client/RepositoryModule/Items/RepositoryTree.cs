/*
 * Models the repository tree shown in the client. Each RepositoryTree node holds a name, a random
 * Id, an optional repository DTO and a BindingList of child nodes. RepositoryTreeRepositoryNode
 * builds six folder nodes, one per repository type, and exposes them as properties. AddItemNode
 * then files each repository DTO as a leaf ItemNode under the folder that matches its Type. The
 * root built this way keeps the parameterless-constructor defaults, so its own Children is null
 * and its Id is Guid.Empty.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Items
{
    public class RepositoryTree
    {
        private string _name;

        private Guid _id;

        private RepositoryDTO _repositoryDTO;

        /// <summary>
        /// Leaves Children null, Id Guid.Empty and NodeType at its default; adding children to such
        /// a node throws until Children is assigned.
        /// </summary>
        public RepositoryTree()
        {
        }

        /// <summary>
        /// Creates a folder-style node with no DTO, a fresh random Id and an empty child list.
        /// </summary>
        public RepositoryTree(string myName, RepositoryTreeNodeType nodetype)
        {
            Name = myName;
            Id = Guid.NewGuid();
            RepositoryDTO = null;
            Children = new BindingList<RepositoryTree>();
            NodeType = nodetype;
            ReadOnly = false;
        }

        /// <summary>
        /// Same as the folder constructor but attaches a repository DTO; CreateItemNode uses it for
        /// leaf nodes.
        /// </summary>
        public RepositoryTree(string myName, RepositoryDTO myDTO, RepositoryTreeNodeType nodetype)
        {
            Name = myName;
            Id = Guid.NewGuid();
            RepositoryDTO = myDTO;
            Children = new BindingList<RepositoryTree>();
            NodeType = nodetype;
            ReadOnly = false;
        }

        public string Name
        {
            get
            {
                // The getter appends a space and the localized read-only suffix when ReadOnly is
                // true. For example, a stored "Repo1" reads back as "Repo1" plus that suffix, so
                // writing the read value back into Name would store the suffix twice.
                string name = _name;
                if (ReadOnly)
                    name += " " + ixleVanCommonStrings.ReadOnlyParenth;
                return name;
            }
            set { _name = value; }
        }

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public RepositoryDTO RepositoryDTO
        {
            get { return _repositoryDTO; }
            set { _repositoryDTO = value; }
        }

        public bool ReadOnly { get; set; }

        public RepositoryTreeNodeType NodeType { get; set; }

        public BindingList<RepositoryTree> Children { get; set; }
    }

    /// <summary>
    /// Root of the repository tree: builds one folder node per repository type and files repository
    /// DTOs under the matching folder.
    /// </summary>
    public class RepositoryTreeRepositoryNode : RepositoryTree
    {
        /// <summary>
        /// The folders live only in these properties and are not added to this node's Children,
        /// which the base parameterless constructor leaves null.
        /// </summary>
        public RepositoryTreeRepositoryNode()
        {
            CIFSNode = CreateNode(ixleVanCommonStrings.WindowsShareCIFS, RepositoryTreeNodeType.FolderCIFSNode);
            SFTPNode = CreateNode(ixleVanCommonStrings.SFTP, RepositoryTreeNodeType.FolderSFTPNode);
            FTPNode = CreateNode(ixleVanCommonStrings.FTP, RepositoryTreeNodeType.FolderFTPNode);
            NFSNode = CreateNode(ixleVanCommonStrings.NFS, RepositoryTreeNodeType.FolderNFSNode);
            NVSDNode = CreateNode(ixleVanCommonStrings.NVSD, RepositoryTreeNodeType.FolderNVSDNode);
            DDBNode = CreateNode(ixleVanCommonStrings.DDB, RepositoryTreeNodeType.FolderDDBNode);
        }

        public RepositoryTree CIFSNode { get; set; }
        public RepositoryTree SFTPNode { get; set; }
        public RepositoryTree FTPNode { get; set; }
        public RepositoryTree NFSNode { get; set; }
        public RepositoryTree NVSDNode { get; set; }
        public RepositoryTree DDBNode { get; set; }

        private static RepositoryTree CreateNode(string nodename, RepositoryTreeNodeType type)
        {
            return new RepositoryTree(nodename, type);
        }

        private static RepositoryTree CreateItemNode(RepositoryDTO dto)
        {
            return new RepositoryTree(dto.Name, dto, RepositoryTreeNodeType.ItemNode);
        }

        public void AddItemNode(System.Collections.Generic.IList<RepositoryDTO> dtos)
        {
            // Sorts by lower-cased name, treating a null name as empty, then adds each DTO. For
            // example, names "beta", null and "Alpha" are added in the order null, "Alpha",
            // "beta".
            foreach (RepositoryDTO repositoryDTO in dtos.OrderBy(x=>(x.Name??"").ToLower()).ToList())
                AddItemNode(repositoryDTO);
        }

        public void AddItemNode(RepositoryDTO dto)
        {
            // Routes by dto.Type to the matching folder's Children. A type not listed here is
            // skipped without error, and adding the same DTO twice creates two nodes.
            switch (dto.Type)
            {
                case RepositoryTypes.CIFS:
                    CIFSNode.Children.Add(CreateItemNode(dto));
                    break;
                case RepositoryTypes.NFS:
                    NFSNode.Children.Add(CreateItemNode(dto));
                    break;
                case RepositoryTypes.FTP:
                    FTPNode.Children.Add(CreateItemNode(dto));
                    break;
                case RepositoryTypes.SFTP:
                    SFTPNode.Children.Add(CreateItemNode(dto));
                    break;
                case RepositoryTypes.NVSD:
                    NVSDNode.Children.Add(CreateItemNode(dto));
                    break;
                case RepositoryTypes.DDBoost:
                    DDBNode.Children.Add(CreateItemNode(dto));
                    break;
            }
        }
    }
}
