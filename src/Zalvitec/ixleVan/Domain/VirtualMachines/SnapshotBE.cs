/*
 * Wraps a SnapshotDTO tree as a tree of snapshot business entities that read their values straight
 * from the DTO. The constructor builds the whole subtree recursively from dto.Children and links
 * each child back through Parent. Enumeration walks the tree depth-first, yielding each node
 * before its descendants. The five task events can be attached to or detached from another
 * IProgressable, and the explicit ISnapshotBE members expose the base entity's DTO type and lock
 * object.
 */
using System;
using System.Collections.Generic;

using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.Common.Domain;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Exceptions.Domain;

namespace Zalvitec.ixleVan.Domain.VirtualMachines
{
    /// <summary>
    /// Snapshot BE is the object that represents a Business Entity in ixleVan
    /// </summary>
    public class SnapshotBE : BusinessEntity<SnapshotDTO>, ISnapshotBE, IProgressable, IEnumerable<ISnapshotBE>
    {
        #region Private attributes

        /// <summary>
        /// Filled only by the constructor from the DTO's children; Children returns this same list,
        /// so callers that add or remove items change the tree directly.
        /// </summary>
        private readonly List<ISnapshotBE> _children = new List<ISnapshotBE>();

        #endregion

        #region Public properties

        public string VirtualMachineVirtualizationObjectRefID
        {
            get { return DTO.VirtualMachineVirtualizationObjectRefID; }
        }

        public string VirtualizationObjectRefID
        {
            get { return DTO.VirtualizationObjectRefID; }
        }

        public string Name
        {
            get { return DTO.Name; }
        }

        public DateTime CreateTime
        {
            get { return DTO.CreateTime; }
        }

        public string State
        {
            get { return DTO.State; }
        }

        public string Description
        {
            get { return DTO.Description; }
        }

        public SnapshotType Type
        {
            get { return DTO.Type; }
        }

        public bool Quiesced
        {
            get { return DTO.Quiesced; }
        }

        public ISnapshotBE Parent { get; set; }

        public List<ISnapshotBE> Children
        {
            get { return _children; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// dto.Children must be non-null, because foreach over a null collection throws. Each child
        /// is built through the two-argument constructor, which chains back here, so the whole DTO
        /// subtree becomes entities before this node's DTO is marked changed.
        /// </summary>
        protected internal SnapshotBE(SnapshotDTO dto)
            : base(dto)
        {
            foreach (SnapshotDTO snapshotDTO in dto.Children)
            {
                Children.Add(new SnapshotBE(this, snapshotDTO));
            }
            DTO.MarkChanged();
        }

        /// <summary>
        /// Runs the full one-argument constructor first, so a node's own children already exist
        /// when its Parent is set. A null parent leaves the node as a root.
        /// </summary>
        protected internal SnapshotBE(SnapshotBE parent, SnapshotDTO dto)
            : this(dto)
        {
            Parent = parent;
        }

        #endregion

        #region Progressable members

        public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;

        public event EventHandler<TaskEventArgs> TaskCompleted;

        public event EventHandler<TaskEventArgs> TaskAborted;

        public event EventHandler<TaskFailedEventArgs> TaskFailed;

        public event EventHandler<TaskExecutingEventArgs> TaskExecuting;

        /// <summary>
        /// Passes each of this entity's five event delegates, together with target, to the matching
        /// Progressable attach helper. DetachHandlers mirrors it with the same five events.
        /// </summary>
        void IProgressable.AttachHandlers(IProgressable target)
        {
            Progressable.AttachTaskAborted(TaskAborted, target);
            Progressable.AttachTaskCompleted(TaskCompleted, target);
            Progressable.AttachTaskExecuting(TaskExecuting, target);
            Progressable.AttachTaskFailed(TaskFailed, target);
            Progressable.AttachTaskProgressChanged(TaskProgressChanged, target);
        }

        void IProgressable.DetachHandlers(IProgressable target)
        {
            Progressable.DetachTaskAborted(TaskAborted, target);
            Progressable.DetachTaskCompleted(TaskCompleted, target);
            Progressable.DetachTaskExecuting(TaskExecuting, target);
            Progressable.DetachTaskFailed(TaskFailed, target);
            Progressable.DetachTaskProgressChanged(TaskProgressChanged, target);
        }

        bool IProgressable.Asynchronous { get; set; }

        #endregion

        #region IEnumerable members.

        /// <summary>
        /// Yields this node, then each child's whole subtree in list order. For root A with
        /// children B (which has child D) and C, the order is A, B, D, C.
        /// </summary>
        public IEnumerator<ISnapshotBE> GetEnumerator()
        {
            yield return this;
            foreach (var child in Children)
            {
                // The cast requires every child to be enumerable as ISnapshotBE. A child that is
                // not fails with InvalidCastException.
                foreach (var subchild in (IEnumerable<ISnapshotBE>)child)
                {
                    yield return subchild;
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IInventoryNodeBE

        /// <summary>
        /// Explicit ISnapshotBE members that pass through the BusinessEntity base values.
        /// </summary>
        Type ISnapshotBE.DTOType
        {
            get { return base.DTOType; }
        }

        object ISnapshotBE.SyncRoot
        {
            get { return base.SyncRoot; }
        }

        #endregion
    }
}
