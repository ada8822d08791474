/*
 * Holds what the four My Jobs work items share: one view, its presenter and its dock pane info.
 * Add registers the view in a smart part collection under View.Id and keeps that collection; only
 * after that does a title change reach ModuleController.UpdateSmartPart, and before it the title
 * stays on the pane info alone.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Client.MyJobsModule.Views;
using Zalvitec.ixleVan.Localization.Properties;
namespace Zalvitec.ixleVan.Client.MyJobsModule.WorkItems
{
    public class MyJobsWorkItemBase : WorkItem
    {
        /// <summary>
        /// A new Guid per instance, exposed as the string Id; it is separate from View.Id, which
        /// keys the smart part.
        /// </summary>
        private readonly Guid _id = Guid.NewGuid();
        protected IMyJobsView _view;
        protected MyJobsPresenterBase _presenter;
        protected HidableDockSmartPartInfo _smartPartInfo;
        private Microsoft.Practices.CompositeUI.Collections.ManagedObjectCollection<object> _smartParts;

        #region Properties
        public ModuleController ModuleController { get; set; }
        internal string Id
        {
            get
            {
                return _id.ToString();
            }
        }

        public IMyJobsView View
        {
            get
            {
                return _view;
            }
        }

        internal HidableDockSmartPartInfo SmartPartInfo
        {
            get
            {
                return _smartPartInfo;
            }
        }

        public string SmartPartTitle
        {
            get { return _smartPartInfo.Title; }
            set
            {
                (_smartPartInfo).Title = value;
                // The title is set here and again inside UpdateSmartPartInfo, which also pushes it
                // once the view is registered.
                UpdateSmartPartInfo(value);
            }
        }
        #endregion

        public void OnChangeEvent(object sender, MyJobsChangeViewEventArgs e)
        {
            View.ChangeMyJobView(sender, e);
        }

        public virtual void Hide(Microsoft.Practices.CompositeUI.SmartParts.IWorkspace wsContainer)
        {
            wsContainer.Hide(View);
        }

        public void UpdateSmartPartInfo(string title)
        {
            if (null != _smartParts)
            {
                _smartPartInfo.Title = title;
                // ModuleController must be set by now, since this runs only once Add has stored a
                // collection.
                ModuleController.UpdateSmartPart(View.Id, _smartPartInfo);
            }
        }

        public string Add(Microsoft.Practices.CompositeUI.Collections.ManagedObjectCollection<object> smartParts)
        {
            // A null collection, or one already holding View.Id, is left untouched and not stored,
            // yet View.Id is still returned.
            if (smartParts != null && smartParts.Get(View.Id) == null)
            {
                _smartParts = smartParts;
                smartParts.Add(View, View.Id);
            }
            return View.Id;
        }
   }
}
