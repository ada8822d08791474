/*
 * Runs a dialog that deletes save points. Initialize works out which save points to delete, stores
 * them in _data and gives them to the view. BeginDelete then deletes that same list on a
 * background thread through the repository service, so Initialize must run first. Progress comes
 * back as SavePointDeleteStatusChanged events, which update the view and close it once the work is
 * done.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Client.RepositoryModule.Validators;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Presenters
{
    public class RepositorySavePointDeletePresenter : RepositoryPresenterBase<IRepositorySavePointDeleteView>
    {
        /// <summary>
        /// Taken from the input args; when false, BeginDelete closes the dialog with OK and deletes
        /// nothing.
        /// </summary>
        private bool _enableDelete;
        private List<SavePointDTO> _data;
    
        [InjectionConstructor]
        public RepositorySavePointDeletePresenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
        }

        public override void Initialize(GenericWorkitemInputArgs args)
        {
            base.Initialize(args);
            // The cast goes through object so it compiles whatever type args has; a wrong runtime
            // type throws InvalidCastException.
            DeleteSavePointArgs action = (DeleteSavePointArgs)(object)args;
            _enableDelete = action.Enableddelete;
            // With no supplied list, every save point of the repository is used; a supplied list
            // goes through DetermineDeleteSavePointList instead.
            _data = (action.Data == null ? RepositoryService.GetAllSavePointsByRepositoryID(action.RepoID) : RepositoryService.DetermineDeleteSavePointList(action.Data));
            // Written back so the view lists exactly the save points that BeginDelete will delete.
            action.Data = _data;

            View.Initialize(action);
        }

        public void BeginDelete()
        {
            if (_enableDelete == false)
            {
                View.Close(DialogResult.OK);
                return;
            }

            try
            {
                // BeginInvoke runs EndDelete on a thread-pool thread and returns at once, with no
                // callback and no EndInvoke. Delete errors are therefore caught and logged inside
                // EndDelete, and this catch only sees failures to start the call.
                AsyncDeleteSavePoints async = EndDelete;
                async.BeginInvoke(_data, null, null);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RSPDP begin delete exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        private delegate void AsyncDeleteSavePoints(List<SavePointDTO> savepoints);

        private void EndDelete(List<SavePointDTO> savepoints)
        {
            try
            {
                RepositoryService.DeleteSavePoint(savepoints);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RSPDP end delete exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        private void DeleteStorageUnit()
        {
        }

        /// <summary>
        /// ThreadOption.UserInterface has the event broker call this on the UI thread, so it can
        /// update the view while the deletion runs in the background.
        /// </summary>
        [EventSubscription("Global::ixleVan//SavePointDeleteStatusChanged", ThreadOption.UserInterface)]
        public void SavePointDeleteStatusChangedHandler(object sender, SavePointDeleteStatusChangedEventArgs e)
        {
            // The status text is looked up by the enum member's name, and the raw name is shown
            // when the resources have no entry for it.
            string statusValue = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ResourceManager.GetString(e.CurrentStatus.ToString());
            string message = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.StatusColon + " " + (statusValue == null? e.CurrentStatus.ToString(): statusValue) + "  " +
                             Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TotalColon + " " + e.Total.ToString() + "  " +
                             Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ProcessedColon + " " + e.Processed.ToString() + "  " +
                             Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ErroredColon + " " + e.Errored.ToString();

            View.SetStatusMessage(message);
            View.SetProgressBarValue(CalculateCompletionPercent(e.Total, e.Processed, e.Errored));

            switch (e.CurrentStatus)
            {
                case SavePointDeleteStatusChangedEventArgs.Status.SavePointProcessed:
                    if (e.NotificationType == NotificationTypes.Finished)
                        View.RemoveSavePointFromList(e.SavePointTemplate);
                    break;
                case SavePointDeleteStatusChangedEventArgs.Status.SavePointErrored:
                    View.SetErrorRow(e.SavePointTemplate, e.Exception.Message);
                    break;
                case SavePointDeleteStatusChangedEventArgs.Status.Done:
                    View.Close(e.Errored == 0 ? DialogResult.OK : DialogResult.None); 
                    break;
            }
        }

        /// <summary>
        /// Errored items count as completed, so the bar reaches 100 even when some deletes fail.
        /// Example: total 3, processed 1, errored 0 gives floor(33.3) = 33, while processed 2 and
        /// errored 1 returns 100 from the equality check. A completed count of zero returns 0
        /// before any division, even when total is 0.
        /// </summary>
        private static int CalculateCompletionPercent(int total, int processed, int errored)
        {
            int completed = processed + errored;

            if (completed == 0)
                return 0;
            else if (completed == total)
                return 100;
            else
                return (int)Math.Floor((((double)completed / (double)total) * 100));
        }
    }
}
