/*
 * Presents the wizard page where the user picks what a job acts on: virtual inventory nodes,
 * physical machine nodes or a backup group. InitializeView subscribes three handlers to global
 * event broker topics on the parent work item. Each handler clears all three selection slots in
 * the shared job wizard initialization service, stores its own selection, then calls
 * validateSelection, which marks the view valid or invalid for the current job type. The View
 * setter must run before any event arrives, and Cleanup removes the subscriptions again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters
{

    public class InventoryNodeSelView_Presenter : PresenterBase
    {
        /// <summary>
        /// This is the work item that owns this presenter and its view. It supplies the event
        /// topics and is where both objects are registered.
        /// </summary>
        private readonly WorkItem _ParentWorkItem;
        private IInventoryNodeSelView _view;
        private BackupJobTemplateDTO _backupJobDTO;
        /// <summary>
        /// The field is reassigned for each topic subscribed, so it ends up holding the last topic
        /// that was found.
        /// </summary>
        private EventTopic selectedChangedEventTopic;
        /// <summary>
        /// This flag guards Dispose(bool), so a second call does not remove the items again.
        /// </summary>
        private bool disposedValue = false;
        private IActiveJobTemplateService activeJobTemplateService;
        private IJobWizardInitializationService jobWizardInitializationService;

        [InjectionConstructor]
        public InventoryNodeSelView_Presenter([ServiceDependency] WorkItem workItem)
        {
            _ParentWorkItem = workItem;
            // The presenter registers itself in the work item's Items, and Dispose takes it out
            // again.
            _ParentWorkItem.Items.Add(this);
        }

        /// <summary>
        /// The view is write-only here. validateSelection calls it, so it must be set before any
        /// handler can fire.
        /// </summary>
        internal IInventoryNodeSelView View
        {
            set { _view = value; }
        }

        /// <summary>
        /// Nothing in this class reads or writes this property.
        /// </summary>
        public IInventoryNode SelectedInventoryNodeDto { get; set; }

        /// <summary>
        /// When disposing, the presenter removes itself and its view from the parent work item's
        /// Items. Event subscriptions are not removed here and need Cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    if ((_ParentWorkItem != null))
                    {
                        _ParentWorkItem.Items.Remove(this);
                        _ParentWorkItem.Items.Remove(_view);
                    }
                }
            }
            // This runs on every call, even once the object is already disposed.
            this.disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService
        {
            set { this.activeJobTemplateService = value; }
        }

        [ServiceDependency]
        public IJobWizardInitializationService JobWizardInitializationService
        {
            set { this.jobWizardInitializationService = value; }
        }

        #region Event Handlers

        /// <summary>
        /// This handles a virtual inventory selection. Only entries of type InventoryNodeDTO are
        /// kept, so other node types in the array are dropped, and an empty result leaves no
        /// selection at all.
        /// </summary>
        public void InventoryNodeSelectedChangedHandler(object sender, DataEventArgs<IInventoryNode[]> e)
        {
            List<InventoryNodeDTO> tmpNodes = e.Data.OfType<InventoryNodeDTO>().ToList();
            // All three selection slots are reset, so only one kind of selection, virtual,
            // physical or backup group, is active at a time.
            jobWizardInitializationService.IsPhysicalMachine = false;
            jobWizardInitializationService.ActiveInventoryNodes.Clear();
            jobWizardInitializationService.ActivePhysicalMachineNodes.Clear();
            jobWizardInitializationService.SelectedBackupGroup = null;
            jobWizardInitializationService.ActiveInventoryNodes.AddRange(tmpNodes);

            validateSelection();
        }

        /// <summary>
        /// This handles a physical machine selection. It keeps only PhysicalMachineInventoryNodeDTO
        /// entries and sets IsPhysicalMachine, which makes Instant Recovery validation fail.
        /// </summary>
        public void PhysicalInventoryNodeSelectedChangedHandler(object sender, DataEventArgs<IInventoryNode[]> e)
        {
            List<PhysicalMachineInventoryNodeDTO> tmpNodes = e.Data.OfType<PhysicalMachineInventoryNodeDTO>().ToList();
            jobWizardInitializationService.IsPhysicalMachine = true;
            jobWizardInitializationService.ActiveInventoryNodes.Clear();
            jobWizardInitializationService.ActivePhysicalMachineNodes.Clear();
            jobWizardInitializationService.SelectedBackupGroup = null;
            jobWizardInitializationService.ActivePhysicalMachineNodes.AddRange(tmpNodes);

            validateSelection();
        }

        /// <summary>
        /// This handles a backup group selection by clearing both node lists and storing the group.
        /// A null argument clears the group, and the page then validates with nothing selected.
        /// </summary>
        public void BakcupGroupSelectedChangedHandler(object sender, DataEventArgs<Facade.Arguments.BackupGroupEventArgs> e)
        {
            jobWizardInitializationService.IsPhysicalMachine = false;
            jobWizardInitializationService.SelectedBackupGroup = null;
            jobWizardInitializationService.ActiveInventoryNodes.Clear();
            jobWizardInitializationService.ActivePhysicalMachineNodes.Clear();
            jobWizardInitializationService.SelectedBackupGroup = e == null ? null : e.Data.BackupGroup;

            validateSelection();
        }

        #endregion

        /// <summary>
        /// The template is fetched on first use and then cached. If the active template is not a
        /// BackupJobTemplateDTO, the cast gives null, nothing is cached, and the next read tries
        /// again.
        /// </summary>
        internal BackupJobTemplateDTO JobTemplate
        {
            get
            {
                if (_backupJobDTO == null)
                {
                    _backupJobDTO = activeJobTemplateService.ActiveJobTemplateDTO as BackupJobTemplateDTO;
                }
                return _backupJobDTO;
            }
        }

        /// <summary>
        /// This clears the cached template so the next read fetches the active one again. It also
        /// unsubscribes all three handlers by the same topic and method names InitializeView used.
        /// </summary>
        internal void Cleanup()
        {
            _backupJobDTO = null;
            RemoveTopicSubscription("Global::ixleVan//Client//InventorySelectedChanged", "InventoryNodeSelectedChangedHandler");
            RemoveTopicSubscription("Global::ixleVan//Client//PhysicalInventorySelectedChanged", "PhysicalInventoryNodeSelectedChangedHandler");
            RemoveTopicSubscription("Global::ixleVan//Client//BackupGroupSelectedChanged", "BakcupGroupSelectedChangedHandler");
        }

        /// <summary>
        /// This does nothing when the work item has no such topic, so Cleanup can run even if
        /// InitializeView never subscribed.
        /// </summary>
        private void RemoveTopicSubscription(string topicName, string handlerName)
        {
            if (_ParentWorkItem.EventTopics.Contains(topicName))
            {
                _ParentWorkItem.EventTopics[topicName].RemoveSubscription(this, handlerName);
            }
        }

        /// <summary>
        /// This subscribes each handler by method name to its topic, but only when the parent work
        /// item already defines that topic. The handler names must match the method names exactly.
        /// ThreadOption.UserInterface makes the handlers run on the UI thread.
        /// </summary>
        internal void InitializeView()
        {
            if (_ParentWorkItem.EventTopics.Contains("Global::ixleVan//Client//InventorySelectedChanged"))
            {
                selectedChangedEventTopic = _ParentWorkItem.EventTopics["Global::ixleVan//Client//InventorySelectedChanged"];
                selectedChangedEventTopic.AddSubscription(this, "InventoryNodeSelectedChangedHandler", _ParentWorkItem, ThreadOption.UserInterface);
            }
            if (_ParentWorkItem.EventTopics.Contains("Global::ixleVan//Client//PhysicalInventorySelectedChanged"))
            {
                selectedChangedEventTopic = _ParentWorkItem.EventTopics["Global::ixleVan//Client//PhysicalInventorySelectedChanged"];
                selectedChangedEventTopic.AddSubscription(this, "PhysicalInventoryNodeSelectedChangedHandler", _ParentWorkItem, ThreadOption.UserInterface);
            }
            if (_ParentWorkItem.EventTopics.Contains("Global::ixleVan//Client//BackupGroupSelectedChanged"))
            {
                selectedChangedEventTopic = _ParentWorkItem.EventTopics["Global::ixleVan//Client//BackupGroupSelectedChanged"];
                selectedChangedEventTopic.AddSubscription(this, "BakcupGroupSelectedChangedHandler", _ParentWorkItem, ThreadOption.UserInterface);
            }
        }

        /// <summary>
        /// This decides whether the page is valid for the service's current JobType and tells the
        /// view. For job types other than the three handled here, the view gets neither call and
        /// keeps its previous state.
        /// </summary>
        internal void validateSelection()
        {
            switch (jobWizardInitializationService.JobType)
            {
                // For backup replication, any one non-empty selection is enough: a backup group,
                // at least one virtual node, or at least one physical node.
                case JobTypes.BackupReplication:
                    if (jobWizardInitializationService.SelectedBackupGroup != null ||
                        (jobWizardInitializationService.ActiveInventoryNodes != null && jobWizardInitializationService.ActiveInventoryNodes.Count > 0) ||
                        (jobWizardInitializationService.ActivePhysicalMachineNodes != null && jobWizardInitializationService.ActivePhysicalMachineNodes.Count > 0))
                    {
                        _view.ValidSettings();
                    }
                    else
                    {
                        _view.InvalidSettings();
                    }
                    break;
                case JobTypes.PreseedReplicate:
                    if (jobWizardInitializationService.SelectedBackupGroup != null ||
                        (jobWizardInitializationService.ActiveInventoryNodes != null && jobWizardInitializationService.ActiveInventoryNodes.Count > 0) ||
                        (jobWizardInitializationService.ActivePhysicalMachineNodes != null && jobWizardInitializationService.ActivePhysicalMachineNodes.Count > 0))
                    {
                        _view.ValidSettings();
                    }
                    else
                    {
                        _view.InvalidSettings();
                    }
                    break;
                // For Instant Recovery, the page is valid only when the selection is virtual and
                // the first active node is a virtual machine that has a parent host and is not a
                // template. Later nodes are not checked.
                case JobTypes.InstantRecovery:
                    if (!jobWizardInitializationService.IsPhysicalMachine && jobWizardInitializationService.ActiveInventoryNodes != null &&
                        jobWizardInitializationService.ActiveInventoryNodes.Count > 0 && jobWizardInitializationService.ActiveInventoryNodes[0] is VirtualMachineNodeDTO)
                    {
                        VirtualMachineNodeDTO vmNodeDTO = jobWizardInitializationService.ActiveInventoryNodes[0] as VirtualMachineNodeDTO;
                        // This rejects only a host whose ProductLineId is "embeddedEsx" and whose
                        // Version is "3.5.0". For example, embeddedEsx 3.5.0 is invalid, while
                        // embeddedEsx with any other version, or any other product line at 3.5.0,
                        // passes.
                        if (vmNodeDTO != null && vmNodeDTO.ParentHostSystemNodeDTO != null && !vmNodeDTO.IsTemplate &&
                            (vmNodeDTO.ParentHostSystemNodeDTO.ProductLineId != "embeddedEsx" || vmNodeDTO.ParentHostSystemNodeDTO.Version != "3.5.0"))
                        {
                            _view.ValidSettings();
                        }
                        else
                        {
                            _view.InvalidSettings();
                        }
                    }
                    else
                    {
                        _view.InvalidSettings();
                    }
                    break;
            }
        }
    }
}
