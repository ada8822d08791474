/*
 * Shows the progress of deploying or reconfiguring a virtual appliance. Initialize reads the
 * presenter's input args to pick the titles and the host and VA line. In add mode it also shows
 * any error already held in the presenter's default status. UpdateMessage takes status events on
 * the UI thread, drops those for other task IDs, moves the bar and shows errors. On a completion
 * with no error it disables Close and starts a short timer whose tick closes the view with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zalvitec.Windows.Forms.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.Common;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;

using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views
{
    /// <summary>
    /// Closes the generic base over the presenter and view interface, so DeploymentProgress derives
    /// from a non-generic class.
    /// </summary>
    public class DeploymentProgressDesignerSupport : GenericBaseView<DeploymentProgressPresenter, IDeploymentProgress>
    {
    }

	[SmartPart]
	public partial class DeploymentProgress : DeploymentProgressDesignerSupport, IDeploymentProgress
	{
		#region Fields

		/// <summary>
		/// Holds the last task name shown; UpdateMessage compares each event's task against it to
		/// spot a change of task.
		/// </summary>
		private string _currentTask = string.Empty;

		private Timer _delayTimer;

		#endregion

		#region Methods

	    public DeploymentProgress()
	    {
	        InitializeComponent();
	        buttonOK.Visible = false;
            buttonCancel.Text = ixleVanCommonStrings.Close;
	        progressMessage.Text = String.Empty;
	        errorLabel.Text = String.Empty;
	        Size = new Size(560, 270);
            BringToFront();
	    }

		public override void Initialize()
		{
			base.Initialize();
            // InputArgs is cast to ProgressConfigEventArgs on each use, so any other type throws
            // InvalidCastException; every mode other than Add gets the reconfiguration texts.
            if (((ProgressConfigEventArgs) Presenter.InputArgs).Mode == AddEditMode.Add)
            {
                Title = ixleVanCommonStrings.VADeploymentProgressTitle;
                Header.Title = ixleVanCommonStrings.VADeploymentProgress;
                Header.Description = ixleVanCommonStrings.VADeploymentProgressDescription;
                lbHostVAName.Text = string.Format(ixleVanCommonStrings.VADProgressHostVAName, 
                    ((ProgressConfigEventArgs)Presenter.InputArgs).HostName, 
                    ((ProgressConfigEventArgs)Presenter.InputArgs).VAName);
                DeploymentStatusDTO state = Presenter.GetDefaultStatus();
                // A status is shown only when it carries an error; the bar is set to 100 so the
                // failed run reads as ended.
                if ((state != null) && (!string.IsNullOrEmpty(state.ErrorMessage)))
                {
                    progressMessage.Text = state.Task;
                    progressBar.Value = 100;
                    errorLabel.Text = ixleVanCommonStrings.Error + ":" + state.ErrorMessage;
                }
            }
            else
            {
                Title = ixleVanCommonStrings.VAReconfigProgressTitle;
                Header.Title = ixleVanCommonStrings.VAReconfigProgress;
                Header.Description = ixleVanCommonStrings.VAReconfigProgressDescription;
                lbHostVAName.Text = string.Format(ixleVanCommonStrings.VAReconfigHostVAName,
                    ((ProgressConfigEventArgs)Presenter.InputArgs).HostName,
                    ((ProgressConfigEventArgs)Presenter.InputArgs).VAName);
            }
		}

		[EventSubscription("Global::ixleVan//Client//VaDeploymentStatusEvent", ThreadOption = ThreadOption.UserInterface)]
		public void UpdateMessage(object sender, DataEventArgs<TaskStateChangeEventArgs> e)
		{
		    // Status events arrive for every task, so those whose TaskID differs from this view's
		    // ID are ignored.
		    if (e.Data.TaskID != ((ProgressConfigEventArgs) Presenter.InputArgs).ID)
            {
                return;
            }
            if (e.Data.Task != _currentTask)
            {
                progressBar.Value = Math.Max(e.Data.Progress, progressBar.Value);
                _currentTask = e.Data.Task;
                progressMessage.Text = e.Data.Task;
            }
		    if (!String.IsNullOrEmpty(e.Data.Error))
            {
                progressBar.Value = 100;
                errorLabel.Text = ixleVanCommonStrings.Error + ":" + e.Data.Error;
                progressMessage.Text = e.Data.Task;
            }
            else
            {
                progressBar.Value = e.Data.Progress;
            }

            // Once an error is on screen the view never closes by itself, and Close stays enabled.
            if (e.Data.Completed && String.IsNullOrEmpty(errorLabel.Text))
            {
                buttonCancel.Enabled = false;

                // A new timer is made for each such completion event; the 750 ms delay leaves the
                // final state visible before closing.
                _delayTimer = new Timer();
                _delayTimer.Interval = 750;
                _delayTimer.Tick += timer_Tick;
                _delayTimer.Start();
            }
		}

        private void timer_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps a second tick from firing; the timer is disposed before Close
            // returns DialogResult.OK.
            _delayTimer.Stop();
            _delayTimer.Dispose();

            Close(DialogResult.OK);
        }

		#endregion

	}
}
