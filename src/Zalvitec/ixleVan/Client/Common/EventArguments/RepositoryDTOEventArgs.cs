/*
 * Event data carrying a list of repositories, the tree node type they relate to and a wizard flag.
 * The list reference is fixed at construction, while NodeType and IsWizard can still be set. The
 * two-argument constructor leaves IsWizard false.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    public class RepositoryDTOEventArgs : EventArgs
    {
        public List<RepositoryDTO> Repositories { get; private set; }

        public RepositoryTreeNodeType NodeType { get; set; }

        public bool IsWizard { get; set; }

        public RepositoryDTOEventArgs(List<RepositoryDTO> repositories, RepositoryTreeNodeType nodetype)
        {
            Repositories = repositories;
            NodeType = nodetype;
        }

        public RepositoryDTOEventArgs(List<RepositoryDTO> repositories, RepositoryTreeNodeType nodetype, bool isWizard)
        {
            Repositories = repositories;
            NodeType = nodetype;
            IsWizard = isWizard;
        }
    }
}
