/*
 * Generic base for the views that add a repository: it reports progress, errors and prompts
 * through one status box and toggles a wait cursor. Methods that may be called from worker threads
 * re-post themselves to the UI thread through Invoke before touching the box. The box is built on
 * first use and thrown away when closed, so every add run gets a fresh dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Layout;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Helpers;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    /// <summary>
    /// TPresenter must be a presenter for the same TView, so a view and its presenter always agree
    /// on the interface they share.
    /// </summary>
    public class RepositoryBaseView<TPresenter, TView> : GenericBaseView<TPresenter, TView>
        where TView : Windows.Forms.Interfaces.IBaseView
        where TPresenter : GenericPresenterBase<TView>
    {
        public const DefaultableFlowLayoutAlignment FLOW_HORIZONTAL_ALIGNMENT = DefaultableFlowLayoutAlignment.Near;

        public static readonly int FLOW_VERTICAL_GAP = 0x02;
  
        protected const string RepositoryNameString = "RepositoryName";
        protected const string UserNameString = "UserName";
        protected const string PasswordString = "Password";
        protected const string LocationString = "Location";
        protected const string HostNameString = "HostName";
        protected const string ServerString = "Server";
        protected const string TargetDirectoryString = "TargetDirectory";
        protected const string StorageUnitString = "StorageUnit";
        protected const string PortString = "Port";
        protected const string TimeoutString = "Timeout";
        protected const string ExportDirectoryString = "ExportDirectory";
        protected const string AWSAccessIdentifierString = "AWSAccessIdentifier";
        protected const string SecretAccessKeyString = "SecretAccessKey";

        /// <summary>
        /// Protected and empty at construction, so derived views fill it; each string key maps to
        /// at most one control.
        /// </summary>
        protected readonly Dictionary<string, Control>
        _mapValidationParamToControl = new Dictionary<string, Control>();

        private StatusBox sB;

        public RepositoryBaseView() {
            // Defaults to showing validation errors; callers can turn this off through the setter.
            DisplayValidationErrors = true;
        }

        protected StatusBox StatusBox
        {
            get
            {
                // Created lazily with a fixed 400 by 175 size; after CloseStatusBox clears the
                // field, the next access builds a new box.
                return sB ?? (sB = new StatusBox(ixleVanCommonStrings.AddingRepository, 400, 175, true));
            }
        }

        #region IAddRepositoryView Members

        public bool DisplayValidationErrors { get; set; }

        public void CloseStatusBox() {
            if (InvokeRequired) {
                // Re-invokes itself on the UI thread and returns, so the close and the field reset
                // run only on that thread.
                Invoke(new Common.DelegateLibrary.EmptyDelegate(CloseStatusBox));
                return;
            }

            StatusBox.Close();
            // Clearing the field discards the closed box so a later status update does not reuse
            // it.
            sB = null;
        }

        public void CancelAdd(string reason) {
            if (InvokeRequired) {
                Invoke(new Common.DelegateLibrary.SingleArgumentDelegate<string>(CancelAdd), new object[] { reason });
                return;
            }
            StatusBox.ShowErrorMessage(reason);
        }

        public void EnableStatusBox(bool enable) {
            StatusBox.EnableStatusBox(enable);
        }

        public bool WaitForAction(AddRepositoryViewActionType action) {
            // Returns true only when the box ended with DialogResult.Cancel; any other result
            // yields false.
            AddRepositoryViewHelper.ShowStatusBox(StatusBox, this, action);

            return StatusBox.DialogResult == DialogResult.Cancel;
        }

        public void SetWaitForProcess(bool isWaiting) {
            // Sets the wait cursor for the whole application, not just this view.
            Application.UseWaitCursor = isWaiting;
        }

        public void UpdateMessage(Guid msgId, string msg, Image image) {
            if (InvokeRequired) {
                Invoke(new Common.DelegateLibrary.TripleArgumentDelegate<Guid, string, Image>(UpdateMessage),
                       new object[] { msgId, msg, image });
                return;
            }

            // Passes the message id along so the status box can tie the text and image to that id.
            StatusBox.UpdateStatusMessage(msgId, image, msg, null);
        }

        public void SetError(string message) {
            if (InvokeRequired) {
                Invoke(new Common.DelegateLibrary.SingleArgumentDelegate<string>(SetError), new object[] { message });
                return;
            }

            StatusBox.ShowErrorMessage(message);
        }

        #endregion
    }
}
