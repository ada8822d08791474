/*
 * Base for wizard page presenters. It exposes the active job template held by the injected
 * IActiveJobTemplateService through typed properties, so every page that shares the service reads
 * and writes the same template. The work item passed to the constructor is kept, and on dispose
 * the presenter removes itself and its view from that work item's Items. The template properties
 * work only after the services have been injected.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common
{
    public abstract class WizardPagePresenter : PresenterBase, IDisposable
    {

        #region variables

        /// <summary>
        /// Used only by Dispose to remove this presenter and _view from the work item's Items. A
        /// null work item skips that removal.
        /// </summary>
        internal readonly WorkItem _workItem;
        // no view for wizard pages yet, that's implemented by the job modules
        protected internal IWizardPageView _view;

        // active template service for setting and getting active job templates
        protected internal IActiveJobTemplateService activeJobTemplateService;
        // this service helps the presenter determine side effects such as wizard type
        protected internal IJobWizardInitializationService jobWizardInitializationService;
        #endregion

        #region properties

        /// <summary>
        /// The typed properties use a direct cast, so reading one while the active template is of
        /// another type throws InvalidCastException. Setting any of them replaces the template for
        /// every presenter that shares the service.
        /// </summary>
        public BackupJobTemplateDTO BackupJobTemplate
        {
            get { return (BackupJobTemplateDTO)activeJobTemplateService.ActiveJobTemplateDTO; }
            set { activeJobTemplateService.ActiveJobTemplateDTO = value; }
        }

        public RestoreJobTemplateDTO RestoreJobTemplate
        {
			get { return (RestoreJobTemplateDTO)activeJobTemplateService.ActiveJobTemplateDTO; }
            set { activeJobTemplateService.ActiveJobTemplateDTO = value; }
        }

        public ReplicationJobTemplateDTO ReplicationJobTemplate
        {
			get { return (ReplicationJobTemplateDTO)activeJobTemplateService.ActiveJobTemplateDTO; }
            set { activeJobTemplateService.ActiveJobTemplateDTO = value; }
        }

        /// <summary>
        /// Untyped access to the same shared template, with no cast, so it works for any job type.
        /// </summary>
        public JobTemplateDTO JobTemplate
        {
            get { return activeJobTemplateService.ActiveJobTemplateDTO; }
            set { activeJobTemplateService.ActiveJobTemplateDTO = value; }
        }
        #endregion

        #region dreaded wizzard service dependencies
        /// <summary>
        /// Set by CompositeUI injection; every template property reads through the field behind it.
        /// </summary>
        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService
        {
            get { return activeJobTemplateService; }
            set { activeJobTemplateService = value; }
        }

        [ServiceDependency]
        public IJobWizardInitializationService JobWizardInitializationService
        {
            get { return jobWizardInitializationService; }
            set { jobWizardInitializationService = value; }
        }
        #endregion

        protected WizardPagePresenter(WorkItem workItem)
        {
            _workItem = workItem;
        }

        private bool disposedValue = false;

        #region flow management

        /// <summary>
        /// Items are removed only when disposing is true. disposedValue is set in both cases, so
        /// after Dispose(false) a later Dispose(true) removes nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    if (_workItem != null)
                    {
                        _workItem.Items.Remove(this);
                        _workItem.Items.Remove(_view);
                    }
                }
            }
            this.disposedValue = true;
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the presenter
        /// </summary>
        public void Dispose()
        {
            // After the managed cleanup runs, finalization is suppressed for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        #endregion

    }
}
