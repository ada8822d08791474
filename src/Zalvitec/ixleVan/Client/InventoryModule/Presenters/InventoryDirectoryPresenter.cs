/*
 * Links the inventory directory view to the module's controlled work item. The presenter adds
 * itself to the work item's Items when it is built. When disposed, it removes itself and the view
 * it was given from that collection. The view is supplied through a write-only property, and
 * IsPhysical can be set only within the assembly.
 */
namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters {
    using System;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.ObjectBuilder;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;

    public class InventoryDirectoryPresenter : PresenterBase, IDisposable {
        #region Fields

        private readonly ControlledWorkItem<ModuleController> _workItem;
        private IInventoryDirectoryView _view;
        private bool disposedValue;

        #endregion

        #region Propeties

        public bool IsPhysical { get; internal set; }

        #endregion

        #region Constructors

        [InjectionConstructor]
        public InventoryDirectoryPresenter(ControlledWorkItem<ModuleController> workItem) {
            _workItem = workItem;
            // Added without an ID; Dispose later removes this same instance.
            _workItem.Items.Add(this);
        }

        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool disposing) {
            // Removal happens only on the first call with disposing true. disposedValue is set
            // after every call, so a repeated Dispose does nothing.
            if (!disposedValue) {
                if (disposing) {
                    if (_workItem != null) {
                        _workItem.Items.Remove(this);
                        _workItem.Items.Remove(_view);
                    }
                }
            }
            disposedValue = true;
        }

        public void Dispose() {
            // Do not change this code.  Put cleanup code in Dispose(ByVal disposing As Boolean) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Methods

        internal IInventoryDirectoryView View {
            set {
                _view = value;
            }
        }

        internal void InitializeView() {
        }

        #endregion
    }
}
