/*
 * Drives the options tree dialog. Node selections go to the options work item controller, and a
 * save request is broadcast so that subscribing presenters, such as EmailPresenter, store their
 * own data. OnSaveData raises SaveConfigData, which the event broker publishes globally under the
 * topic EmailPresenter subscribes to. Disposing removes the presenter and its view from the work
 * item's smart parts.
 */
using System;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.WorkItems;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;

using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters
{
    public class OptionsPresenter : PresenterBase, IDisposable
    {
        private OptionsWorkItemController _controller;
        private IOptionsView _view = null;
        private bool disposedValue = false;

        [InjectionConstructor]
        public OptionsPresenter([ServiceDependency] ControlledWorkItem<OptionsWorkItemController> workItem)
        {
            _controller = workItem.Controller;
        }

        /// <summary>
        /// The flag is set even when called with disposing false, so a later Dispose(true) skips
        /// the smart part removal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                // Removal happens only on explicit disposal, and only while the work item still
                // has a SmartParts collection.
                if (disposing && _controller.WorkItem.SmartParts != null)
                {
                    _controller.WorkItem.SmartParts.Remove(this);
                    _controller.WorkItem.SmartParts.Remove(_view);
                }
            }
            this.disposedValue = true;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public OptionsWorkItemController Controller
        {
            get;
            set;
        }

        public IOptionsView View
        {
            set 
            { 
                _view = value;
            }
        }

        public void InitializeView()
        {

        }

        public void OnNodeSelected(OptionsTreeGroup selectedNode)
        {
            // Null selections are ignored rather than passed on.
            if (selectedNode != null)
                _controller.OnNodeSelected(selectedNode);
        }


        public void OnSaveData()
        {
            // With no subscribers the event is null and nothing is saved.
            if (SaveConfigData != null)
            {   
                SaveConfigData(this, new EventArgs());
            }
        }

        [EventPublication("SaveConfigOptionsData", Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global)]
        public event EventHandler<EventArgs> SaveConfigData;
    }
}
