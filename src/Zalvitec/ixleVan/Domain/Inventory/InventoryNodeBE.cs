/*
 * Base entity for one node of a virtualization inventory tree, wrapping an InventoryNodeDTO and
 * holding a parent link, a child collection, and the host and Vc connections it was loaded
 * through. Construction can mirror the DTO's child tree by asking InventoryFactory for one node
 * per child DTO, so a single call builds a whole subtree. Enumerating a node walks its subtree
 * depth first, and FindNodeByVirtualizationObjectRefID relies on that walk. FindAllVirtualMachines
 * reloads the inventory from the root over PreferredConnection and collects the virtual machine
 * DTOs under the matching node. Subclasses supply the managed object reference and the property,
 * connection and snapshot retrieval steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Domain;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.VirtualizationService;

namespace Zalvitec.ixleVan.Domain.Inventory
{
    public abstract class InventoryNodeBE : BusinessEntity<InventoryNodeDTO>, IInventoryNodeBE
    {
        private bool _isDisposed;
        private readonly InventoryNodeBECollection _children = new InventoryNodeBECollection();
        private bool _isRootVisibleToClient = true;
        private IInventoryNodeBE _parent;
        private HostConnectionDTO _hostConnection;
        private VcConnectionDTO _vcConnection;

        public abstract Vmware.Vim20.ManagedObjectReference ManagedObjectReference { get; }

        #region Constructor
        /// <summary>
        /// Every other constructor chains down to this one, so each new node starts with its DTO
        /// marked changed.
        /// </summary>
        protected internal InventoryNodeBE(InventoryNodeDTO dto) : base(dto)
        {
            DTO.MarkChanged();
        }

        protected internal InventoryNodeBE(InventoryNodeDTO dto, WebServiceConnectionDTO connection) : this(dto, connection, true)
        {
            
        }

        protected internal InventoryNodeBE(InventoryNodeDTO dto, WebServiceConnectionDTO connection, bool recursivelyCreate) : this(dto)
        {
            // A null connection, or one of any other type, fails both checks and throws
            // ArgumentException.
            if (connection is VcConnectionDTO)
                _vcConnection = connection as VcConnectionDTO;
            else if (connection is HostConnectionDTO)
                _hostConnection = connection as HostConnectionDTO;
            else throw new ArgumentException("connection");

            if (recursivelyCreate == false)
                return;

            // Each child DTO is passed to InventoryFactory together with this node and the same
            // connection, so the recursion stops at DTOs without children.
            foreach (var d in dto.Children)
                _children.Add(InventoryFactory.CreateNewInventory(this, d, connection));
        }

        /// <summary>
        /// Both connections can be set here, unlike the single-connection constructors, but the
        /// children are handed only PreferredConnection, not both.
        /// </summary>
        protected internal InventoryNodeBE(InventoryNodeDTO dto, VcConnectionDTO vcConnectionDTO, HostConnectionDTO hostConnectionDTO, bool recursivelyCreate) : this(dto)
        {
            _vcConnection = vcConnectionDTO;
            _hostConnection = hostConnectionDTO;

            if (recursivelyCreate == false)
                return;

            foreach (var d in dto.Children)
                _children.Add(InventoryFactory.CreateNewInventory(this, d, PreferredConnection));
        }

        /// <summary>
        /// The chained constructor builds the whole subtree first, so _parent is assigned only
        /// after the children exist.
        /// </summary>
        protected internal InventoryNodeBE(InventoryNodeBE parent, InventoryNodeDTO dto, WebServiceConnectionDTO connection) : this(dto, connection)
        {
            _parent = parent;
        }
        #endregion

        #region IDisposable Members

        public virtual void Dispose()
        {
            Dispose(true);

            //semsantly, the object is disposed and it's memory 
            //  can be reclaimed iff, we're disposed

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
            }
            _isDisposed = true;
        }

        #endregion

        #region IInventoryListFolderVirtualizationObject Members

        public bool IsRootVisibleToClient
        {
            // A node that is not a root always reports false, whatever was last assigned; because
            // the flag starts true, a root counts as visible until it is set otherwise.
            get { return _isRootVisibleToClient && IsRoot; }
            set
            {
                if (_isRootVisibleToClient != value)
                {
                    _isRootVisibleToClient = value;
                    RaiseEventPropertyChanged("IsRootVisibleToClient");
                }
            }
        }

        public bool IsRoot
        {
            get { return DTO.IsRoot; }
        }

        public bool IsDrawnVisible
        {
            get { return DTO.IsDrawnVisible; }
            set
            {
                // SetProperty is reached only when the value differs, and Name follows the same
                // rule.
                if (DTO.IsDrawnVisible != value)
                    SetProperty("IsDrawnVisible", value);
            }
        }

        #endregion

        #region IInventoryNodeBE Members

        public string Name
        {
            get { return DTO.Name; }
            set
            {
                if (DTO.Name != value)
                    SetProperty("Name", value);
            }
        }

        public IInventoryNodeBE Parent
        {
            get { return _parent; }
            set
            {
                // Unlike the flag setters, Parent, HostConnection and VcConnection raise their
                // change event on every assignment, even when the value is the same.
                _parent = value;
                RaiseEventPropertyChanged("Parent");
            }
        }

        public string ParentVirtualizationObjectRefID
        {
            get { return DTO.ParentVirtualizationObjectRefID; }
        }

        public IInventoryNodeBECollection Children
        {
            get { return _children; }
        }

        public WebServiceConnectionDTO PreferredConnection
        {
            get
            {
                // The Vc connection wins unless it is missing or the parent ref ID is "ha-host";
                // for example, with Vc set and parent "ha-host" the host connection is returned,
                // and with both unset the result is null.
                if(VcConnection != null && ParentVirtualizationObjectRefID!="ha-host")
                    return VcConnection; 
                return HostConnection;
            }
        }

        public string VirtualizationObjectRefID
        {
            get { return DTO.VirtualizationObjectRefID; }
        }

        public HostConnectionDTO HostConnection
        {
            get{return _hostConnection;}
            set
            {
                _hostConnection = value;
                RaiseEventPropertyChanged("HostConnection");
            }
        }

        public VcConnectionDTO VcConnection
        {
            get{ return _vcConnection; }
            set
            {
                _vcConnection = value;
                RaiseEventPropertyChanged("VcConnection");
            }
        }
        #endregion

        #region Public Static Methods
        public static string Mapping(InventoryNodeDTO dto)
        {
            // The loop body runs at most once because both branches return, so this is really a
            // recursion up to the root, whose name always comes first. For example, with root R,
            // visible child A and hidden grandchild B, Mapping(B) = Mapping(A) = "R" + "-> A" =
            // "R-> A".
            while (dto.Parent != null)
            {
                if (dto.IsDrawnVisible)
                    return Mapping(dto.Parent) + String.Format("-> {0}", dto.Name);

                return Mapping(dto.Parent);
            }
            return dto.Name;
        }


        public static InventoryNodeDTO GetParentDTO(WebServiceConnectionDTO connection, InventoryNodeDTO dtoChild)
        {
            // Returns null without any service call when there is no child or the child has no
            // parent ref ID; otherwise it fetches only the parent node, not its subtree.
            if(dtoChild==null || dtoChild.ParentVirtualizationObjectRefID == null)
                return null;

            var dtoParent = VirtualizationAccess
                .InventoryVao(connection).GetInventoryNodeNonRecursive(dtoChild.ParentVirtualizationObjectRefID);
            return dtoParent;
        }
        #endregion
        #region Internal Methods
        internal List<T> FindChildNodesByType<T>(InventoryNodeDTO dto) where T : InventoryNodeDTO
        {
            var children = new List<T>();
            // Compares exact runtime types, so DTOs whose type derives from T are not collected.
            children.AddRange((from node  in dto where node.GetType() == typeof (T) 
                               select (T) node).Select(dummy => dummy));
            return children;
        }

        #endregion

        #region Public Methods

        public static  IInventoryNodeBE FindNodeByVirtualizationObjectRefID(InventoryNodeBE node, string virtualizationObjectRefID)
        {
            // Searches the node and its whole subtree in enumeration order and returns the first
            // match, or null when nothing matches.
            return node.Where(x => x.VirtualizationObjectRefID == virtualizationObjectRefID).FirstOrDefault();
        }

        public IEnumerator<IInventoryNodeBE> GetEnumerator()
        {
            // Pre-order walk: the node itself comes first, then each child's full subtree in
            // collection order; for example, root R with children A (which has child A1) and B
            // yields R, A, A1, B.
            yield return this;
            foreach (var child in Children)
                foreach (var subchild in child)
                    yield return subchild;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return DTO.ToString();
        }

        public virtual List<VirtualMachineNodeDTO> FindAllVirtualMachines()
        {
            var dto = DTO.Clone() as InventoryNodeDTO;
            // A clone result that is not an InventoryNodeDTO throws; otherwise the clone's Parent
            // chain is followed to the topmost DTO, which is where the reload starts.
            if (dto == null)
                throw new InventoryException(String.Format("Could not clone inventory node: {0} [{1}]", Name,VirtualizationObjectRefID));
            while (dto.Parent != null)
                dto = dto.Parent;
            var inventory = PullAllLatestInventoryFromRoot(dto); 

            if(inventory == null)
                throw new InventoryException("Could not locate inventory node. The query returned no results. If problem persists, please contact Fabrikam Technical Support.");

            // The freshly pulled inventory is searched by this node's ref ID, so virtual machines
            // are gathered from the reloaded node rather than from this node's stored DTO.
            var node =
                inventory.Where(
                    x => x.VirtualizationObjectRefID.Equals(VirtualizationObjectRefID)).FirstOrDefault();

            if(node==null)
                throw new InventoryException(
                    String.Format("Could not locate inventory node: {0} [{1}]", Name, VirtualizationObjectRefID));

            return FindChildNodesByType<VirtualMachineNodeDTO>(node);
        }

        #endregion

        /// <summary>
        /// Virtual so that a subclass can supply the inventory another way; the default asks the
        /// backup process manager on PreferredConnection for the inventory list starting at the
        /// given DTO.
        /// </summary>
        protected virtual InventoryNodeDTO PullAllLatestInventoryFromRoot(InventoryNodeDTO dto)
        {
            return VirtualizationAccess.BackupProcessManager(PreferredConnection).GetInventoryToBackupList(dto);
        }

        #region Explicit IInventoryNodeBE
        /// <summary>
        /// The explicit interface members return the base entity's values unchanged.
        /// </summary>
        Type IInventoryNodeBE.DTOType
        {
            get { return base.DTOType; }
        }

        bool IInventoryNodeBE.IsEmpty
        {
            get { return base.IsEmpty; }
        }

        object IInventoryNodeBE.SyncRoot
        {
            get { return base.SyncRoot; }
        }
        #endregion

        #region Abstract Methods
        /// <summary>
        /// Each derived node type loads its own details here, reporting progress through the given
        /// task.
        /// </summary>
        public abstract void RetrieveFullProperties(IProgressable task);
        public abstract void RetrieveConnectionInfos(IProgressable task);
        public abstract void RetrieveSnapshotInfos(IProgressable task);
        #endregion

    }
}
