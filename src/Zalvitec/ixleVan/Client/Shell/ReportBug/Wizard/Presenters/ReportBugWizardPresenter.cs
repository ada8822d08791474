/*
 * Drives the bug-report wizard: it builds three view models (questionnaire answers, gatherer
 * settings and the output file), hands them to the form, and later reads the user's edits back
 * from the same objects. Run turns those models into one BugReportInfo, starts a BugReportRunner
 * hosted in the controller's work item, and shows the report location when the runner raises
 * RunCompleted. View must be assigned and InitializeView called before GetInfo or Run, since both
 * read the view models it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Client.Common;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Infragistics.Practices.CompositeUI.PresenterViewBinder;
using Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.ViewModels;
using System.IO;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.BugReport;
using Microsoft.Practices.CompositeUI.Collections;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.Presenters
{    
    public class ReportBugWizardPresenter : PresenterBase, IDisposable
    {   
        /// <summary>
        /// Casting int.MaxValue sets every bit below the sign bit, so each gatherer collection
        /// starts with all of those bits switched on.
        /// </summary>
        private const MachineGatheredInfo DefaultMachineGatheredInfo = (MachineGatheredInfo)int.MaxValue;

        private const IxleVanInstallGatheredInfo DefaultIxleVanInstallGatheredInfo = (IxleVanInstallGatheredInfo)int.MaxValue;

        private const IxleVanDataGatheredInfo DefaultIxleVanDataRequestInfo = (IxleVanDataGatheredInfo)int.MaxValue;

        private Boolean disposedValue = false;

        /// <summary>
        /// Type-safe accessor for WorkItem.
        /// </summary>
        internal new readonly ControlledWorkItem<ReportABugController> WorkItem;        
          
        /// <summary>
        /// Only the work item is stored; View is assigned afterwards through its property.
        /// </summary>
        public ReportBugWizardPresenter(ControlledWorkItem<ReportABugController> workItem)
        {
            WorkItem = workItem;
            //Do Not  Add "this" to WorkItem.Items.  The Controller owns this control.
        }

        /// <summary>
        /// The flag makes repeated calls harmless, and work-item cleanup runs only on an explicit
        /// dispose with a work item present.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing && (this.WorkItem != null))
                {
                    this.WorkItem.Items.Remove(this);
                    this.WorkItem.Items.Remove(this.View);                    
                }
                
            }
            this.disposedValue = true;
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(ByVal disposing As Boolean) above.
            Dispose(true);
            // No finalizer work remains once cleanup has run here.
            GC.SuppressFinalize(this);
        }

        #endregion       

        public ReportBugWizardForm View
        {
            get; set;
        }

        private List<QuestionaireData> QuestionnaireViewModel
        {
            get; set;
        }

        private List<GatheredDataCollection> GathererSettingsViewModel
        {
            get; set;
        }

        private OutputData OutputViewModel
        {
            get; set;
        }

        private BugReportRunner Runner
        {
            get; set;
        }
      
        public void InitializeView()
        {
            // These three lists are the same instances later read by GetInfo, so edits made in the
            // form flow back through them.
            QuestionnaireViewModel = CreateQuestionnaireViewModel();
            GathererSettingsViewModel = CreateGathererSettingsViewModel();
            OutputViewModel = CreateOutputViewModel();

            View.SetData(QuestionnaireViewModel, GathererSettingsViewModel, OutputViewModel);
        }
     

        static private List<QuestionaireData> CreateQuestionnaireViewModel()
        {
            // Only the date answer is prefilled, with the current local time in the current
            // culture's format; only the description question carries sample text.
            List<QuestionaireData> viewModel = new List<QuestionaireData>
			{
				new QuestionaireData{ Key = QuestionKey.Date, Question = Localization.Properties.ixleVanCommonStrings.WhenDidTheBugOccur, Answer = DateTime.Now.ToString (), QuestionSample =String.Empty},
				new QuestionaireData{ Key = QuestionKey.Description, Question = Localization.Properties.ixleVanCommonStrings.PleaseSupplyDetailedBugDescription, Answer = "", QuestionSample = Localization.Properties.ixleVanCommonStrings.PleaseEnterBugDetailsAndStepsHere},
				new QuestionaireData{ Key = QuestionKey.Reproducibility, Question = Localization.Properties.ixleVanCommonStrings.IsThisBugReproducible, Answer = "" ,QuestionSample =String.Empty},
				new QuestionaireData{ Key = QuestionKey.Frequency, Question = Localization.Properties.ixleVanCommonStrings.HowOftenDoesTheBugOccur, Answer = "" ,QuestionSample =String.Empty}
			};
            return viewModel;
        }

        static private List<GatheredDataCollection> CreateGathererSettingsViewModel()
        {
            // GetInfo reads this list by position, so this order (machine, install, data request)
            // must stay in step with its indexes 0, 1 and 2.
            var viewModel = new List<GatheredDataCollection>
			{
				new MachineGatheredDataCollection(DefaultMachineGatheredInfo),
				new IxleVanInstallGatheredCollection(DefaultIxleVanInstallGatheredInfo),
				new IxleVanDataRequestInfoCollection(DefaultIxleVanDataRequestInfo)
			};
            return viewModel;
        }


        static private OutputData CreateOutputViewModel ()
        {
            // The default target is a file named ixleVanDiagnostic.txt on the current user's
            // desktop.
            return new OutputData()
            {
                FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "ixleVanDiagnostic.txt")
            };
        }

        public BugReportInfo GetInfo ()
        {
	        var info = new BugReportInfo
			{
				QuestionnaireAnswers = QuestionnaireViewModel.ToDictionary(each => each.Key, each => each.ToAnswer()),
				MachineInfo = (MachineGatheredInfo)GathererSettingsViewModel[0].ToEngineGatheredData(),
				IxleVanInstallInfo = (IxleVanInstallGatheredInfo)GathererSettingsViewModel[1].ToEngineGatheredData(),
				IxleVanDataRequestInfo = (IxleVanDataGatheredInfo)GathererSettingsViewModel[2].ToEngineGatheredData(),
				ReportFilePath = OutputViewModel.FilePath
			};
	        return info;
        }

        public void Run()
        {          
            // The wait display is shown before work starts and is replaced when OnRunCompleted
            // shows the output location.
            View.ShowWait();
            BugReportInfo engineBugReportInfo = GetInfo();

            // The runner is created through the work item's SmartParts so it is hosted there while
            // running, and removed again on completion.
            Runner = WorkItem.SmartParts.AddNew<BugReportRunner>();
            // The handler is attached before RunAsync so the completion event cannot be missed.
            Runner.RunCompleted += OnRunCompleted;
            Runner.RunAsync(engineBugReportInfo);
        }
       
        private void OnRunCompleted(Object sender, DataEventArgs<PackagedBugReport> e)
        {
            // e.Data is the packaged report whose FilePath is shown to the user.
            WorkItem.SmartParts.Remove(Runner);

            View.ShowOutputLocation(e.Data.FilePath);
        }    
    }
}
