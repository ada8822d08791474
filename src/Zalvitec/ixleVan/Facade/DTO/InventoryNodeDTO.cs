/*
 * Holds one node of an inventory tree and the operations that build, reshape, search and walk that
 * tree. Each node owns its child list and keeps both a reference to its parent and the parent's
 * object reference ID as a string; AddChildNode, MoveNode and ReplaceChild set both together.
 * Search and enumeration go depth-first from the node they start at, while Flatten goes
 * breadth-first. CheckDrawVisibility hides nodes by name, type and ID prefix rules. The name
 * helpers pass names through HostResolver and reverse three percent escapes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

using System.Linq; 

using System.Text.RegularExpressions;
using Zalvitec.Common;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public abstract class InventoryNodeDTO : VirtualizationDTO, IInventoryNode, IEnumerable<InventoryNodeDTO>
    {
        #region Private Fields

        /// <summary>
        /// Other nodes of this class change this list directly, for example a parent removing a
        /// child, so it is the only record of the tree's shape.
        /// </summary>
        private readonly List<InventoryNodeDTO> _children = new List<InventoryNodeDTO>();
        private InventoryNodeDTO _parent;
        /// <summary>
        /// Kept alongside _parent so the parent can be identified by ID; the visibility rules and
        /// StringFormat read only this string.
        /// </summary>
        private string _parentVirtualizationObjectRefID;
        private bool _isDrawnVisible = true;

        #endregion
       
        #region Constructors

        /// <summary>
        /// Stores the ID and name through inherited properties; nodes made with the parameterless
        /// constructor stay visible by default.
        /// </summary>
        protected InventoryNodeDTO(string virtualizationID, string name, bool isDrawnVisible)
        {
            VirtualizationObjectRefID = virtualizationID;
            Name = name;
            _isDrawnVisible = isDrawnVisible;
        }

        /// <summary>
        /// Protected default constructor to ensure one of our custom constructors is always called
        /// </summary>
        protected InventoryNodeDTO()
        {
        }

        #endregion

        #region Properties

            public string ParentVirtualizationObjectRefID
            {
                get { return _parentVirtualizationObjectRefID; }
                set
                {
                    if (_parentVirtualizationObjectRefID != value)
                    {
                        _parentVirtualizationObjectRefID = value;
                    }
                }
            }

            public bool IsDrawnVisible
            {
                get { return _isDrawnVisible; }
                set
                {
                    if (_isDrawnVisible != value)
                    {
                        _isDrawnVisible = value;
                    }
                }
            }

            /// <summary>
            /// Only a missing parent makes a node a root; RemoveChildNode and Remove leave the
            /// removed node's parent set, so it does not become a root.
            /// </summary>
            public bool IsRoot
            {
                get { return _parent == null; }
            }

            public InventoryNodeDTO Parent
            {
                get { return _parent; }
                set
                {
                    if (_parent != value)
                    {
                        _parent = value;
                    }
                }
            }

            private string _connectionName = string.Empty;
            /// <summary>
            /// Passes a new value down through each child's own setter, so the whole subtree is
            /// updated recursively. A child already holding the value returns early, and its
            /// subtree is not visited; nodes added later keep their own value.
            /// </summary>
            public string ConnectionName
            {
                get { return _connectionName; }
                set
                {
                    if (_connectionName == value) { return; }
                    _connectionName = value;
                    foreach (var child in _children)
                    {
                        child.ConnectionName = _connectionName;
                    }
                }
            }

        public ReadOnlyCollection<InventoryNodeDTO> Children
        {
            // The wrapper reflects later changes to the list, so adding or removing children while
            // enumerating it fails.
            get { return _children.AsReadOnly(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Root nodes throw before anything changes; other nodes are taken out of the parent's list
        /// but keep their parent link.
        /// </summary>
        public void Remove()
        {
            if (IsRoot)
            {
                throw new InvalidOperationException("Cannot remove root inventory node!");
            }
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
        }

        /// <summary>
        /// Requires a current parent, since the old parent's list is used before the new parent is
        /// set. The node is appended at the end of the new parent's children.
        /// </summary>
        public void MoveNode(InventoryNodeDTO newParentDTO)
        {
            _parent._children.Remove(this);
            _parent = newParentDTO;
            newParentDTO._children.Add(this);
            ParentVirtualizationObjectRefID = newParentDTO.VirtualizationObjectRefID;
        }

        /// <summary>
        /// Does not detach the node from an earlier parent, so a node that still has one ends up
        /// listed under two parents; MoveNode detaches first. A virtual machine added to a host is
        /// also recorded in the host's VirtualMachines list.
        /// </summary>
        public void AddChildNode(InventoryNodeDTO node)
        {
            node._parent = this;
            node._parentVirtualizationObjectRefID = VirtualizationObjectRefID;
            _children.Add(node);

            if (this is HostSystemNodeDTO && node is VirtualMachineNodeDTO)
            {
                ((HostSystemNodeDTO)this).VirtualMachines.Add(node as VirtualMachineNodeDTO);
            }
        }

        /// <summary>
        /// Only the list entry goes; the removed node's Parent and parent ID are left as they were.
        /// </summary>
        public void RemoveChildNode(InventoryNodeDTO removeThisDTO)
        {
            _children.Remove(removeThisDTO);
        }

        /// <summary>
        /// Searches this subtree, including this node, for the node with the same ID and puts the
        /// given node in its place under the same parent. The match must have a parent, so matching
        /// this node when it is a root fails. The replacement is appended at the end of the
        /// parent's list rather than at the old position, and it keeps its own children.
        /// </summary>
        public void ReplaceChild(InventoryNodeDTO node)
        {
            InventoryNodeDTO findMe = FindNodeByVirtualizationObjectRefID(this, node.VirtualizationObjectRefID);
            if (findMe == null)
            {
                throw new KeyNotFoundException("Could not find the MoRefId to replace.");
            }
            //remove from parent and then add this to parent's children list
            var parent = findMe.Parent;
            parent._children.Remove(findMe);
            parent._children.Add(node);
            node.Parent = parent;
            node.ParentVirtualizationObjectRefID = parent.VirtualizationObjectRefID;
        }

        /// <summary>
        /// Pre-order depth-first search that returns the first node whose ID equals the given one
        /// by ordinal string comparison, or null when none does.
        /// </summary>
        public static InventoryNodeDTO FindNodeByVirtualizationObjectRefID(InventoryNodeDTO node, string virtualizationObjectRefID)
        {
            if (node.VirtualizationObjectRefID == virtualizationObjectRefID)
            {
                return node;
            }
            foreach (InventoryNodeDTO child in node.Children)
            {
                InventoryNodeDTO result = FindNodeByVirtualizationObjectRefID(child, virtualizationObjectRefID);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false for nodes to hide and true otherwise. The rules are a folder named
        /// ha-folder-root with no parent ID; a datacenter named ha-datacenter under an
        /// ha-folder-root parent; a folder whose ID starts with one of the six listed prefixes and
        /// whose parent ID starts with datacenter- or ha-datacenter; a resource pool named
        /// Resources under a domain- or ha-compute-res parent; and every compute resource node. For
        /// example, a folder with ID group-v3 under datacenter-2 returns false.
        /// </summary>
        public static bool CheckDrawVisibility(InventoryNodeDTO node)
        {
            //filter out root folders
            if (node.Name == "ha-folder-root" && node is FolderNodeDTO && string.IsNullOrEmpty(node.ParentVirtualizationObjectRefID))
            {
                return false;
            }
            if (node.Name == "ha-datacenter" && node is DatacenterNodeDTO && node.ParentVirtualizationObjectRefID.StartsWith("ha-folder-root"))
            {
                return false;
            }
            if ((node.VirtualizationObjectRefID.StartsWith("group-v") || node.VirtualizationObjectRefID.StartsWith("group-h") ||
                 node.VirtualizationObjectRefID.StartsWith("group-n") || node.VirtualizationObjectRefID.StartsWith("ha-folder-host") ||
                 node.VirtualizationObjectRefID.StartsWith("ha-folder-vm") || node.VirtualizationObjectRefID.StartsWith("ha-folder-network")))
            {
                if (node is FolderNodeDTO)
                {
                    if (node.ParentVirtualizationObjectRefID.StartsWith("datacenter-") || 
                        node.ParentVirtualizationObjectRefID.StartsWith("ha-datacenter"))
                    {
                        return false;
                    }
                }
            }
            //filter out resource folders
            if (node.Name == "Resources" && node is ResourcePoolNodeDTO)
            {
                if (node.ParentVirtualizationObjectRefID.StartsWith("domain-") || node.ParentVirtualizationObjectRefID.StartsWith("ha-compute-res"))
                {
                    return false;
                }
            }
            //exclude compute resources
            return !(node is ComputeResourceNodeDTO);
        }

        public void DrawDebugGraph()
        {
            DrawDebugGraph(1);
        }

        #endregion

        /// <summary>
        /// Sort key read only by SortChildren; lower values come first.
        /// </summary>
        internal int _sortValue;
        /// <summary>
        /// Sorts only the direct children, by _sortValue and then by Name. For example, keys 2 and
        /// 5 give 2 - 5 = -3, so the node with key 2 comes first, and equal keys fall back to a
        /// culture-aware name comparison. List.Sort is not stable, so nodes with equal keys and
        /// names may change order.
        /// </summary>
        public void SortChildren()
        {
            _children.Sort((x,y) =>
                               {
                                   int result = x._sortValue - y._sortValue;
                                   if (result == 0)
                                   {
                                       return x.Name.CompareTo(y.Name);
                                   }
                                   return result;
                               });
        }

        /// <summary>
        /// Appends every node of type T in this subtree, in pre-order, to the caller's list without
        /// clearing it first, so repeated calls add to the same results.
        /// </summary>
        public static void FindNodesByInventoryType<T>(InventoryNodeDTO node, List<T> foundList) where T : InventoryNodeDTO
        {
            if (foundList == null) { throw new ArgumentNullException("foundList"); }
            if( node is T)            
            {
                foundList.Add(node as T);    
            }
            foreach (var child in node.Children)
            {
                FindNodesByInventoryType(child, foundList);
            }
        }

        /// <summary>
        /// Breadth-first walk that starts with this node, then lists its children, then their
        /// children, and so on. For example, root A with children B and C, where B has child D,
        /// gives A, B, C, D.
        /// </summary>
        public List<InventoryNodeDTO> Flatten()
        {
            var flattenedList = new List<InventoryNodeDTO> { this };

            var nodeQueue = new Queue<InventoryNodeDTO>();
            foreach (InventoryNodeDTO node in Children)
            {
                nodeQueue.Enqueue(node);
            }

            while (nodeQueue.Count > 0)
            {
                var node = nodeQueue.Dequeue();
                // Null entries taken from the queue are skipped instead of being added.
                if (node != null)
                {
                    flattenedList.Add(node);

                    if (node.Children != null &&
                        node.Children.Count > 0)
                    {
                        foreach (InventoryNodeDTO child in node.Children)
                            nodeQueue.Enqueue(child);
                    }
                }
            }

            return flattenedList;
        }

        #region Extra Methods
        
        /// <summary>
        /// This method is to unespace the node.Name, and Unicode-ify the hostnames. Useful for things like DirectPath
        /// </summary>
        /// <returns>unescaped name with Unicode-ified hostnames if any</returns>
        public string UnEscapedName()
        {
            // A null name is treated as empty. Names of nodes whose ID starts with vm- are
            // returned without unescaping, and no node's name goes through HostResolver here.
            string hostName = Name ?? "";
            if ((VirtualizationObjectRefID ?? "").StartsWith("vm-"))            
                return hostName;            
            else
                return UnEscapedName(hostName);
        }
       
        public string GetUnicodeHostName()
        {
            return GetUnicodeHostName(Name ?? "");
        }

        public string GetUnicodeHostName(string hostName)
        {
            return HostResolver.ConvertToUnicode(hostName);
        }

        /// <summary>
        /// This method is specific for formating host names, when we know node is a Host.
        /// </summary>
        /// <returns>unescaped name with Unicode-ified hostnames if any. ConnectionName is handling the other, need for ipv6 addresses.</returns>
        public string FormattedName()
        {                        
            string name = Name;            
            // A name that is empty or contains the character with code 65533 is replaced by the
            // connection name, which is converted through HostResolver but not unescaped.
            if (String.IsNullOrEmpty(name) || name.ToCharArray().Any(c => c == (char) 65533))
            {
                return GetUnicodeHostName(ConnectionName);
            }
            // The name is converted first and unescaped afterwards.
            return UnEscapedName(GetUnicodeHostName(name));

        }

        private string UnEscapedName(string hostName)               // private for now, no real use outside the class
        {
            string name = hostName;                                 // (ipv6) and Unicode "host" names.
            // The first two replacements ignore case, so %5C and %2F are handled as well.
            name = Regex.Replace(name, "%5c", @"\", RegexOptions.IgnoreCase);           
            name = Regex.Replace(name, "%2f", "/", RegexOptions.IgnoreCase);
            // For example, a%252f is left alone by the first two steps and becomes a%2f here,
            // which is kept as literal text and is not turned into a slash.
            name = Regex.Replace(name, "%25", "%");                 // unescape the escape character last so we don't get double unescaping
            return name;
        }

        #endregion

        private void DrawDebugGraph(int indentLevel)
        {
            indentLevel++;
            foreach (InventoryNodeDTO child in Children)
            {
                child.DrawDebugGraph(indentLevel);
            }
        }
      
        #region IEnumerable Members

        /// <summary>
        /// Yields this node and then each child's whole subtree in pre-order through nested
        /// iterators, so each item passes up through one iterator per level of depth. This order
        /// differs from the breadth-first order of Flatten.
        /// </summary>
        public IEnumerator<InventoryNodeDTO> GetEnumerator()
        {
            yield return this;
            foreach (InventoryNodeDTO child in Children)
            {
                foreach (InventoryNodeDTO subchild in child)
                {
                    yield return subchild;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

     

        public override string ToString()
        {
            // Goes through the virtual StringFormat so subclasses can change the text.
            return StringFormat();
        }

        public virtual string StringFormat()
        {
            return string.Format("Name: {0} ObjID: {1} ParentObjID: {2}", Name, VirtualizationObjectRefID, ParentVirtualizationObjectRefID);
        }
    }
}
