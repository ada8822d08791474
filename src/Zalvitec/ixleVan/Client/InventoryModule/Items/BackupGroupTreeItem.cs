/*
 * Tree node for the backup group view. A node built from a BackupGroupDTO is a root whose children
 * are built from the group's members, while a node built from a member DTO is a leaf. Children are
 * re-sorted by Name ascending after each add or rebuild. Update replaces a root's name, group and
 * children from a fresh DTO and leaves Id unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalvitec.ixleVan.Client.Common.Logic;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.InventoryModule.Items
{
    public class BackupGroupTreeItem
    {
        private Guid _id;
      
        public string Name {get;set;}

        public Guid Id {get {return _id;} set{_id =value;}}
        
        public BackupGroupDTO BackupGroup { get; set; }

        public BackupGroupMemberDTO BackupGroupMember { get; set; }

        public bool IsRootNode { get; set; }

        public SortableBindingList<BackupGroupTreeItem> Children { get; set; }

        public bool IsDisconnected { get; set; }
        
        #region constructors

        /// <summary>
        /// The DTO's runtime type decides the role, and a DTO of neither type yields a non-root
        /// node with both references null. myDTO must not be null, and a group's Members list must
        /// not be null.
        /// </summary>
        public BackupGroupTreeItem(string myName, DTOBase myDTO)
        {
            Name = myName;
            Id = myDTO.ID;
            BackupGroup = myDTO as BackupGroupDTO;
            BackupGroupMember = myDTO as BackupGroupMemberDTO;

            Children = new SortableBindingList<BackupGroupTreeItem>();

            IsRootNode = (null != BackupGroup);

            if (IsRootNode)
            {
                this.AddItemNode(BackupGroup.Members);

            }
        }
        #endregion

        /// <summary>
        /// Adds every member first and sorts only once at the end.
        /// </summary>
        public void AddItemNode(List<BackupGroupMemberDTO> dtos)
        {

            foreach(BackupGroupMemberDTO dto in dtos)
            {
                this.AddItemNodeNoSort(dto.NodeName, dto);
            }
            Children.ApplySort("Name", ListSortDirection.Ascending);
        }

        private void AddItemNodeNoSort(string nodename, BackupGroupMemberDTO dto)
        {
            Children.Add(new BackupGroupTreeItem(dto.NodeName,dto));
        }
        

        public void AddItemNode(string nodename, BackupGroupMemberDTO dto)
        {
            Children.Add(new BackupGroupTreeItem(dto.NodeName,dto));
            Children.ApplySort("Name", ListSortDirection.Ascending);
        }

        internal void Update(BackupGroupDTO bg)
        {
            //update name
            Name = bg.BackupGroupName;
            BackupGroup = bg;
            
            //update children
            Children.Clear();

            foreach (BackupGroupMemberDTO dto in bg.Members)
            {
                this.Children.Add(new BackupGroupTreeItem(dto.NodeName, dto));
            }
            Children.ApplySort("Name", ListSortDirection.Ascending);
        }
    }
}
