/*
 * Drives the repository selection page of a backup job wizard. It reads the active job template,
 * keeps a bindable list of the repositories chosen for it, and checks that the first one still
 * exists and accepts a connection. InitializeView fills the list from the template, or picks the
 * only non-read-only repository when none is chosen. It then either marks the settings invalid on
 * the view or tests the connection. SelectedRepositoryChanged refills the list from a selection
 * event and revalidates, SetRepositoryDTO writes the list back to the template, and the template
 * stays cached until Cleanup clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.Windows.Forms.Dialogs;

using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Client.Common.Services;
using Zalvitec.ixleVan.Client.Common.EventArguments;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters
{
    public class RepositorySelView_Presenter : PresenterBase, IDisposable
    {
        private readonly WorkItem _workItem;
        private IRepositorySelView _view;
        /// <summary>
        /// Null until GetJobTemplate runs. It also stays null when the active template is not a
        /// BackupJobTemplateDTO, because the cast uses as.
        /// </summary>
        private BackupJobTemplateDTO _backupJobDTO = null;
        /// <summary>
        /// The deleted and connection checks below look only at the first entry of this list.
        /// </summary>
        private BindingList<RepositoryDTO> includedRepositories = new BindingList<RepositoryDTO>();
        private IActiveJobTemplateService activeJobTemplateService;
        private IRepositoryProvider _repositoryService;

        #region Constructor and Public Members

        [InjectionConstructor]
        public RepositorySelView_Presenter([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
            _workItem.Items.Add(this);
        }

        #region Properties

        internal IRepositorySelView View
        {
            set { _view = value; }
        }

        #endregion

        #region IDisposable implementation

        private bool disposedValue = false;

        /// <summary>
        /// Removes the presenter and its view from the work item only when disposing is true.
        /// disposedValue is set either way, so a second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    //always guard against null in case Dispose is called 
                    //more then once.  (which it usually will be if you use this
                    //IDisposable pattern to the letter)
                    if (_workItem != null)
                    {
                        _workItem.Items.Remove(this);
                        _workItem.Items.Remove(_view);
                    }
                }
            }
            disposedValue = true;
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Services

        #region Properties

        internal BindingList<RepositoryDTO> IncludedRepositories
        {
            get { return this.includedRepositories; }
        }

        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService
        {
            set { this.activeJobTemplateService = value; }
        }

        [ServiceDependency]
        public IRepositoryProvider RepositoryService
        {
            set { this._repositoryService = value; }
        }

        #endregion

        #endregion

        #endregion

        internal void GetJobTemplate()
        {
            _backupJobDTO = this.activeJobTemplateService.ActiveJobTemplateDTO as BackupJobTemplateDTO;
        }

        /// <summary>
        /// Dropping the cached template makes the next InitializeView read the active template
        /// again.
        /// </summary>
        internal void Cleanup()
        {   
            _backupJobDTO = null;
        }

        /// <summary>
        /// With setDeleted, the list is rebuilt from the template, and its first entry is marked
        /// IsDeleted when RepositoryExists is false for its ID. Without it, the list from the
        /// previous call is kept.
        /// </summary>
        internal void InitializeView(bool setDeleted)
        {  
            if (_backupJobDTO == null)
            {  
               GetJobTemplate();
            }

            if (_backupJobDTO != null)
            {
               if (setDeleted)
               {
                  includedRepositories = new BindingList<RepositoryDTO>(_backupJobDTO.IncludedRepositories);
                  if (this.includedRepositories.Count > 0)
                  {
                     this.includedRepositories[0].IsDeleted = !_repositoryService.RepositoryExists(this.includedRepositories[0].ID);
                  }
               }

               // With nothing selected, a server that holds exactly one non-read-only repository
               // gets it chosen for both the template and the list. With zero or several, the
               // lists stay empty.
               if (_backupJobDTO.IncludedRepositories.Count < 1 || this.includedRepositories.Count < 1)
               {   
                  List<RepositoryDTO> allrepos = _repositoryService.GetAllNonReadOnly();
                  if ( allrepos != null && allrepos.Count == 1)
                  {
                     _backupJobDTO.IncludedRepositories = allrepos;
                     this.includedRepositories = new BindingList<RepositoryDTO>(allrepos);
                     this.includedRepositories[0].IsDeleted = false;
                  }
               }

               // An empty list or a deleted first entry marks the page invalid instead of testing
               // a connection.
               if ( _backupJobDTO.IncludedRepositories.Count < 1 || this.includedRepositories.Count < 1
                    || this.includedRepositories[0].IsDeleted )
               {
                  _view.InvalidSettings();
               }
               else
               {
                  this.TestRepositoryConnection();
               }
            }
            else
            {
               this.includedRepositories.Clear();
            }
        }

        /// <summary>
        /// Clears any earlier error, then stops with invalid settings when hasRepository is false
        /// or an entry has an OriginalRepositoryID. Otherwise the connection test runs once per
        /// entry, each time against the first entry.
        /// </summary>
        internal void ValidateRepositories()
        {
            _view.DisplayErrorMessage(string.Empty);

            if (!hasRepository()) 
            {
                _view.UpdateRepositoryDetails();
                _view.InvalidSettings();                
                return;
            }

            foreach (RepositoryDTO repository in includedRepositories)
            {
                if (repository.OriginalRepositoryID != null)
                {
                    _view.UpdateRepositoryDetails();
                    _view.InvalidSettings();
                    return;
                }

                TestRepositoryConnection();
            }
        }

        internal string GetFreeSpace(RepositoryDTO dto)
        {
            try
            {
                // Shifting by 20 divides the provider's value by 1,048,576 and drops the
                // remainder, so 5,767,168 gives "5 GB". A server exception shows its message
                // instead, and any other failure shows the localized Unknown text.
                return string.Format("{0} GB", _repositoryService.GetFreeSpace(dto) >> 20);
            }
            catch (Zalvitec.NVSD.NvsdServerException e)
            {
                return e.Message;
            }
            catch (Exception)
            {
                return Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Unknown;
            }
        }

        /// <summary>
        /// An empty list skips the test, and the first entry stays locked while it runs.
        /// </summary>
        internal void TestRepositoryConnection()
        {
            if (this.IncludedRepositories.Count == 0)
            { 
                return;
            }

            lock (this.IncludedRepositories[0])
            {
                try
                {
                    _view.DisplayErrorMessage(string.Empty);
                    
                    // WaitForm shows the progress text while the delegate refreshes the view
                    // details and tests the first entry.
                    var result = WaitForm.Show(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VerifyingTheRepositoryCredentials, () =>
                        {
                            _view.UpdateRepositoryDetails();
                            _repositoryService.TestConnection(this.IncludedRepositories[0]);
                        });

                    // A result whose text is "Abort" is turned into an exception, so it lands in
                    // the same catch as a failed test and shows ErrorRepositoryConnection.
                    if (result != null && result.ToString() == "Abort")
                    {
                        throw new Exception();
                    }
                    
                    _view.DisplayErrorMessage(string.Empty);
                }
                catch 
                {
                    _view.DisplayErrorMessage(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ErrorRepositoryConnection);
                }
            }

        }

        /// <summary>
        /// Needs the template loaded by GetJobTemplate or InitializeView first, because the field
        /// is otherwise null.
        /// </summary>
        public void SetRepositoryDTO()
        {
           _backupJobDTO.IncludedRepositories = new List<RepositoryDTO>(this.IncludedRepositories);
        }

        /// <summary>
        /// True only when at least one repository is listed and the first is not marked deleted.
        /// </summary>
        public bool hasRepository()
        {
            return this.IncludedRepositories.Count > 0 && !this.IncludedRepositories[0].IsDeleted;
        }

        /// <summary>
        /// Events not flagged IsWizard are ignored. The list is cleared and refilled in place, so
        /// the BindingList instance stays the same, before ValidateRepositories runs.
        /// </summary>
        public void SelectedRepositoryChanged(object sender, RepositoryDTOEventArgs args)
        {
            if (!args.IsWizard)
                return;

            this.includedRepositories.Clear();
            foreach (RepositoryDTO dto in args.Repositories)
            {
                this.includedRepositories.Add(dto);
            }

            ValidateRepositories();
        }

        private delegate void ValidateRepositoriesDelegate(RepositoryDTO repository);
    }
}
