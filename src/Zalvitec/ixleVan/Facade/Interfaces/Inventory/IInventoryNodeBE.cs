using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalvitec.Common.Domain;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Interfaces.Inventory
{
    /// <summary>
    /// A node is both a business entity over InventoryNodeDTO and an enumerable of nodes, so a
    /// foreach over a node yields IInventoryNodeBE items. Implementers must also provide Dispose.
    /// </summary>
    public interface IInventoryNodeBE : IBusinessEntity<InventoryNodeDTO>, IDisposable, IEnumerable<IInventoryNodeBE>
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is root visible to client.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is root visible to client; otherwise, <c>false</c>.
        /// </value>
        bool IsRootVisibleToClient { get;  set; }
        /// <summary>
        /// Gets a value indicating whether this instance is root.
        /// </summary>
        /// <value><c>true</c> if this instance is root; otherwise, <c>false</c>.</value>
        bool IsRoot { get; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is drawn visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is drawn visible; otherwise, <c>false</c>.
        /// </value>
        bool IsDrawnVisible { get; set; }

        /// <summary>
        /// Gets or sets the VM name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>The parent.</value>
        IInventoryNodeBE Parent { get; set; }

        /// <summary>
        /// This is read-only. The parent is changed only through the Parent setter.
        /// </summary>
        string ParentVirtualizationObjectRefID{ get; }
        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        IInventoryNodeBECollection Children { get; }

        /// <summary>
        /// Gets the preferred connection.
        /// </summary>
        /// <value>The preferred connection.</value>
        WebServiceConnectionDTO PreferredConnection { get; }

        string VirtualizationObjectRefID { get; }

        /// <summary>
        /// Gets or sets the host connection.
        /// </summary>
        /// <value>The host connection.</value>
        HostConnectionDTO HostConnection { get; set; }

        /// <summary>
        /// Gets or sets the VC connection.
        /// </summary>
        /// <value>The VC connection.</value>
        VcConnectionDTO VcConnection { get; set; }

        /// <summary>
        /// Gets the managed object reference.
        /// </summary>
        /// <value>The managed object reference.</value>
        Zalvitec.Vmware.Vim20.ManagedObjectReference ManagedObjectReference { get; }

        #region IBusinessEntity Overhead
        /// <summary>
        /// Gets the DTO type.
        /// </summary>
        /// <value>The type of the DTO.</value>
        new Type DTOType { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        bool IsEmpty { 
            get; 
        }

        /// <summary>
        /// Gets the sync root.
        /// </summary>
        /// <value>The sync root.</value>
        object SyncRoot { get; }

        #endregion

        /// <summary>
        /// Retrieve Full VirtualMachine properties from VirtualCenter.
        /// </summary>
        /// <param name="task">The task that allows progress to be monitored.</param>
        void RetrieveFullProperties(Zalvitec.TaskFramework.IProgressable task);

        /// <summary>
        /// Retrieve VirtualMachine and Host views from VirtualCenter.
        /// </summary>
        /// <param name="task">The task that allows progress to be monitored.</param>
        void RetrieveConnectionInfos(Zalvitec.TaskFramework.IProgressable task);
        /// <summary>
        /// Snapshot counterpart of RetrieveFullProperties and RetrieveConnectionInfos, and it takes
        /// the same progress argument.
        /// </summary>
        void RetrieveSnapshotInfos(Zalvitec.TaskFramework.IProgressable task);


        #region Overrides

        /// <summary>
        /// Every class already inherits ToString from object, so redeclaring it here adds no
        /// obligation for implementers.
        /// </summary>
        string ToString();
        #endregion


        /// <summary>
        /// Returns DTOs rather than business entities.
        /// </summary>
        List<VirtualMachineNodeDTO> FindAllVirtualMachines();

        InventoryNodeDTO GetDTOCopy();

        void Save();

        void MarkToBeDeleted();
    }
    /// <summary>
    /// Combines the typed entity collection with IBindingList for data binding, so each typed
    /// member below sits beside an object-typed IBindingList member of the same name.
    /// </summary>
    public interface IInventoryNodeBECollection : IBusinessEntityCollection<IInventoryNodeBE>, IBindingList
    {
        void ResetBindings();
        /// <summary>
        /// Declared with new, so it hides any inherited AddingNew. Handlers attached through a
        /// base-interface reference go to that other event, not this one.
        /// </summary>
        new event AddingNewEventHandler AddingNew;
        void ResetItem(int position);
        /// <summary>
        /// CancelNew and EndNew take the index of the item being added, as ICancelAddNew does.
        /// </summary>
        void CancelNew(int itemIndex);
        void EndNew(int itemIndex);

        /// <summary>
        /// Typed overloads of the IList members. A call with an IInventoryNodeBE argument binds to
        /// these rather than to the object-typed IList versions.
        /// </summary>
        void Add(IInventoryNodeBE item);

        void CopyTo(IInventoryNodeBE[] array, int index);

        bool Contains(IInventoryNodeBE item);

        int IndexOf(IInventoryNodeBE item);

        void Insert(int index, IInventoryNodeBE item);

        /// <summary>
        /// Returns bool, whereas IList.Remove returns void.
        /// </summary>
        bool Remove(IInventoryNodeBE item);


        #region IBindingList Implementation


        /// <summary>
        /// Same role as BindingList&lt;T&gt;.RaiseListChangedEvents. ResetBindings is there to
        /// refresh bound views once events are turned back on.
        /// </summary>
        bool RaiseListChangedEvents { get; set; }
        #endregion
    }
}
