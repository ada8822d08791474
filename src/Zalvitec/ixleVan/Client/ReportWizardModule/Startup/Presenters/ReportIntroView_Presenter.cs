/*
 * Backs the report wizard's intro page, where the user names and describes the report. It moves
 * the shared ReportDTO between the work item and the view, and checks the entered name against
 * existing report names. It also creates or runs the common work item that supplies the next
 * pages. Existing names come from the report provider once and are then cached. The work item
 * passed in must be a ReportWizardModuleWorkItem, because every DTO access casts to that type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.ReportWizardModule.Startup.Constants;
using Zalvitec.ixleVan.Client.ReportWizardModule.Startup.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Localization.Properties;
using SmartPartNames=Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants.SmartPartNames;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Startup.Presenters
{
    public class ReportIntroView_Presenter : PresenterBase, IDisposable
    {
        internal readonly WorkItem _workItem;
        private IReportIntroView _view;
        private IReportProvider _reportService;
        /// <summary>
        /// Both lists are filled on first read and kept for the life of the presenter, so reports
        /// added in the meantime are not seen.
        /// </summary>
        internal List<string> _listOfExistingReports;
        internal List<string> _listOfExistingReports_MinusCurrent;

        #region Constructors

        [InjectionConstructor]
        public ReportIntroView_Presenter(WorkItem workItem)
        {
            _workItem = workItem;
            _workItem.Items.Add(this);
        }

        #endregion Constructors

        #region Properties

        internal IReportIntroView View
        {
            set { _view = value; }
        }
        
        [ServiceDependency]
        public IReportProvider ReportService
        {
            set { _reportService = value; }
        }

        public List<string> ListOfExistingReports
        {
            get
            {
                if (_listOfExistingReports == null)
                {
                    _listOfExistingReports = _reportService.GetExistingReportNames();
                }

                return _listOfExistingReports;
            }
        }

        public List<string> ListOfExistingReports_MinusCurrent
        {
            get
            {
                if(_listOfExistingReports_MinusCurrent == null)
                {
                    // A separate provider call fills this list; List.Remove then drops only the
                    // first entry equal to the current name, and does nothing if no entry matches.
                    _listOfExistingReports_MinusCurrent = _reportService.GetExistingReportNames();
                    // Excluding the current report's own name lets an existing report keep its
                    // name when edited.
                    _listOfExistingReports_MinusCurrent.Remove(((ReportWizardModuleWorkItem)_workItem).ReportDTO.Name);
                }

                return _listOfExistingReports_MinusCurrent;
            }
        }
        #endregion

        #region Methods

        #region IDisposable Support

        private bool _disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes every Dispose call after the first do nothing.
            if (!_disposedValue)
            {
                if (disposing && _workItem != null)
                {
                    // Unregisters both the presenter and its view from the work item's items
                    // collection.
                    _workItem.Items.Remove(this);
                    _workItem.Items.Remove(_view);
                }
            }
            _disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        internal void InitializeView()
        {
            var model = ((ReportWizardModuleWorkItem)_workItem).ReportDTO;
            _view.SetData(model);
        }

        internal void UpdateModel()
        {
            // Copies the name and description from the view into the shared ReportDTO, the same
            // object that AddNextWizardPages hands to the common work item.
            var model = ((ReportWizardModuleWorkItem)_workItem).ReportDTO;
            model.Name = _view.GetReportName();
            model.Description = _view.GetReportDescription();
        }

        internal void ValidateData()
        {
            var reportName = _view.GetReportName();

            // Errors from an earlier check are cleared first; each failure then reports one error,
            // marks the settings invalid and stops.
            _view.ClearErrors();

            if (string.IsNullOrEmpty(reportName))
            {
                _view.SetTemplateNameError(ixleVanCommonStrings.ReportNameIsRequired);
                _view.InvalidSettings();
                return;
            }

            // Both sides are lowered in the current culture. Example: existing names are Sales and
            // Audit and Audit is being edited; entering SALES matches sales and fails, while
            // entering audit passes because Audit was excluded.
            if ((ListOfExistingReports_MinusCurrent.Any(reportNames => reportNames.ToLower(System.Globalization.CultureInfo.CurrentCulture) == reportName.ToLower(System.Globalization.CultureInfo.CurrentCulture))))
            {
                _view.SetTemplateNameError(ixleVanCommonStrings.ReportNameAlreadyExists);
                _view.InvalidSettings();
                return;
            }

            _view.ValidSettings();
        }

        internal void RemovePreviousWizardPages()
        {
            // Looks up the module work item among the children of this presenter's work item under
            // the report module name; if it is not found, nothing is removed.
            var moduleWorkItem = _workItem.WorkItems.Get<ReportWizardModuleWorkItem>(ModuleNames.REPORT_MODULE);
            if (moduleWorkItem != null)
            {
                moduleWorkItem.RemoveSmartParts();
            }
        }

        internal void AddNextWizardPages()
        {
            // Reuses the common work item if one is registered, otherwise creates it; the as cast
            // yields null for a registered item of another type, and then nothing runs.
            var commonWorkItem = _workItem.WorkItems.Contains(Constants.WorkItemNames.STARTUP_COMMON_WORK_ITEMS) ? 
                _workItem.WorkItems.Get(Constants.WorkItemNames.STARTUP_COMMON_WORK_ITEMS) as ReportWizardCommonWorkItem : 
                _workItem.WorkItems.AddNew<ReportWizardCommonWorkItem>(Constants.WorkItemNames.STARTUP_COMMON_WORK_ITEMS);
            
            if (commonWorkItem != null)
            {
                // The common work item receives this ReportDTO before Run, so its pages work from
                // it.
                commonWorkItem.ReportDTO = ((ReportWizardModuleWorkItem)_workItem).ReportDTO;
                commonWorkItem.Run();
            }
        }

        public void DisposeWorkItems()
        {
            // Disposes the common work item first and then the module work item; each one is
            // skipped when it is not found.
            var commonWorkItem = _workItem.WorkItems.Get<ReportWizardCommonWorkItem>(Constants.WorkItemNames.STARTUP_COMMON_WORK_ITEMS);
            if (commonWorkItem != null)
            {
                commonWorkItem.Dispose();
            }

            var moduleWorkItem = _workItem.WorkItems.Get<ReportWizardModuleWorkItem>(ModuleNames.REPORT_MODULE);
            if (moduleWorkItem != null)
            {
                moduleWorkItem.Dispose();
            }
        }

        #endregion Methods
    }
}
