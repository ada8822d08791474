/*
 * Links the physical inventory directory view to the module's controlled work item. On
 * construction the presenter registers itself in the work item's Items under a fixed ID. When
 * disposed, it removes itself and its concrete view from that collection. The view arrives through
 * a write-only property, and IsPhysical can be set only within the assembly.
 */
namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters {
    using System;

    #region Using Directives

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.ObjectBuilder;

    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.InventoryModule.Views;

    #endregion

    public class PhysicalInventoryDirectoryPresenter : PresenterBase, IDisposable {
        #region Fields

        private readonly ControlledWorkItem<ModuleController> _workItem;
        private PhysicalInventoryDirectoryView _view;
        private bool disposedValue;

        #endregion

        #region Propeties

        public bool IsPhysical { get; internal set; }

        #endregion

        #region Constructors

        [InjectionConstructor]
        public PhysicalInventoryDirectoryPresenter(ControlledWorkItem<ModuleController> workItem) {
            _workItem = workItem;
            // The fixed ID lets other code find this presenter in the work item by that name.
            _workItem.Items.Add(this, "PhysicalInventoryDirectoryPresenter");
        }

        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool disposing) {
            // Removal happens only on the first call with disposing true; disposedValue is set
            // afterwards regardless, so later calls do nothing.
            if (!this.disposedValue) {
                if (disposing) {
                    if (_workItem != null) {
                        _workItem.Items.Remove(this);
                        _workItem.Items.Remove(_view);
                    }
                }
            }
            this.disposedValue = true;
        }

        public void Dispose() {
            // Do not change this code.  Put cleanup code in Dispose(ByVal disposing As Boolean) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Methods

        internal PhysicalInventoryDirectoryView View {
            set {
                _view = value;
            }
        }

        internal void InitializeView() {
        }

        #endregion
    }
}
