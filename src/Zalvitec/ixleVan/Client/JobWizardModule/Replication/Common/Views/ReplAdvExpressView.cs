/*
 * A wizard page that collects a replication job's name and description and hands them to a
 * ReplModeViewPresenter, which holds the job template. Injection supplies the presenter, which
 * gets this view back, and the root work item, from which the hosting Wizard is found to toggle
 * its Next button. On load the presenter is initialized, the description is cleared and the name
 * gets a default built from the inventory node name. Leaving through Next pushes both texts to the
 * presenter and adds a replication job, while edits and key presses are relayed to the presenter
 * as they happen.
 */
using System;
using Infragistics.Win;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Presenters;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.JobWizardModule.Constants;
using Zalvitec.ixleVan.Localization.Properties;
using System.Windows.Forms;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Views
{
    [SmartPart]
    public partial class ReplAdvExpressView: WizardPage, IReplModeView, IValidatableView
    {
        /// <summary>
        /// Set only through the injected Presenter setter, and every handler dereferences it, so
        /// injection must happen before Load or any wizard page event fires.
        /// </summary>
        private ReplModeViewPresenter _presenter;
        /// <summary>
        /// Set the ReplModeViewPresenter
        /// </summary>
        [CreateNew]
        public ReplModeViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Back-link so the presenter can reach this view through its View property.
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Root work item.
        /// </summary>
        private WorkItem _rootWorkItem;
        /// <summary>
        /// Root Work Item. 
        /// </summary>
        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set
            {
                // Must be set before WizardContainer is first read, because that getter
                // dereferences it without a null check.
                _rootWorkItem = value;
            }
        }

        private Wizard _wizardContainer;
        internal Wizard WizardContainer
        {
            get
            {
                // Caches the workspace cast to Wizard; if the workspace is not a Wizard, `as`
                // yields null, nothing is cached and the lookup repeats on every read.
                return _wizardContainer ??
                       (_wizardContainer =
                        _rootWorkItem.Workspaces[
                            JobWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE] as
                        Wizard);
            }
        }

        public ReplAdvExpressView()
        {
            InitializeComponent();

            // Back re-entry runs ShowView, forward entry runs ShowViewFromNext, and leaving
            // forward runs CloseViewFromNext.
            Load += ViewLoad;
            ShowFromNext += ShowViewFromNext;
            ShowFromBack += ShowView;
            CloseFromNext += CloseViewFromNext;

            textBoxJobTemplateName.TextChanged += TextBoxJobTemplateNameTextChanged;
            textBoxJobTemplateName.KeyPress += textBoxJobTemplateName_KeyPress;

            textBoxJobTemplateDescription.TextChanged += textBoxJobTemplateDescription_TextChanged;
            textBoxJobTemplateDescription.KeyPress += textBoxJobTemplateDescription_KeyPress;


            // Localization
            AccessibleName = ixleVanCommonStrings.ReplicationModeSelection;
            AccessibleDescription = ixleVanCommonStrings.ReplicationModeSelectionDescription;
            labelJobTemplateName.Text = ixleVanCommonStrings.ReplicationJobName;
            labelJobTemplateDescription.Text = ixleVanCommonStrings.ReplicationJobDescriptionName;
            this.textBoxJobTemplateDescription.NullText = ixleVanCommonStrings.ReplicationJobDescription;
        }

        #region IValidatable Members

        /// <summary>
        /// Set the "Next" buttons appearance to disabled.
        /// </summary>
        public void InvalidSettings()
        {
            if (WizardContainer != null)
            {
                WizardContainer.NextEnabled = false;
            }
        }

        /// <summary>
        /// Set the "Next"buttons appearance to enabled.
        /// </summary>
        public void ValidSettings()
        {
            if (WizardContainer != null)
            {
                WizardContainer.NextEnabled = true;
            }
        }

        #endregion

        /// <summary>
        /// ClosesViews from the next button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseViewFromNext(object sender, PageEventArgs e)
        {
            //if initial run or if user went back and changed replication mode
            if (_presenter.InitialRun)
            {
                // The flag is cleared first so later Next clicks skip the page rebuild until
                // InitialRun is true again; old pages are removed before the next ones are added.
                _presenter.InitialRun = false;
                _presenter.RemovePreviousWizardPages();
                _presenter.AddNextWizardPages();
            }

            // Both texts are pushed before AddReplicationJob so the job is built from what is on
            // screen now.
            _presenter.UpdateTemplateName(textBoxJobTemplateName.Text);
            _presenter.UpdateTemplateDescription(textBoxJobTemplateDescription.Text);
            _presenter.AddReplicationJob();
        }

        /// <summary>
        /// Shows the view from the back button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowView(object sender, EventArgs e)
        {
            // Each return through Back resets the replica name template to the localized default.
            _presenter.ReplicationJobTemplate.ReplicaTemplateName = ixleVanCommonStrings.DEFAULT_REPLICA_NAME_TEMPLATE;
            ValidateView();
        }

        /// <summary>
        /// Shows the view from tthe next button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowViewFromNext(object sender, EventArgs e)
        {
            _presenter.UpdateTemplateWithInventoryNodeInfo();
            ValidateView();
        }

        /// <summary>
        /// Calls some intialization methods to get the form started.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewLoad(object sender, EventArgs e)
        {
            _presenter.Initialize();
            ResetView();
            
            // The localized format is filled with the inventory node name, so a format of "{0}
            // job" and a node "Srv1" would give "Srv1 job". Setting Text raises TextChanged, so
            // the presenter also receives this default.
            textBoxJobTemplateName.Text = string.Format(ixleVanCommonStrings.DefaultReplicationJobName, _presenter.ReplicationJobTemplate.InventoryNodeName);

            // Runs after the default name is set, so the validity check sees a non-empty name
            // whenever the format produces one.
            SetUpAdvanceReplication();
        }

        /// <summary>
        /// Displays an error message at the top of the wizard.
        /// </summary>
        /// <param name="errorText"></param>
        public void DisplayErrorMessage(string errorText)
        {
            // A direct cast, so a parent form without IJobWizardModuleShellView throws; the null
            // check only covers a missing parent form.
            IJobWizardModuleShellView wizard = (IJobWizardModuleShellView)WizardContainer.ParentForm;
            if (wizard == null)
                return;

            // An empty string hides the message area; any other value, null included, shows it.
            wizard.ShowWizardMessage = errorText != string.Empty;
            wizard.WizardMessage = errorText;
        }

        /// <summary>
        /// Update the Name field.
        /// </summary>
        /// <param name="name"></param>
        public void UpdateNameField(string name)
        {
            textBoxJobTemplateName.Text = name;
        }
        /// <summary>
        /// Update the Description field.
        /// </summary>
        /// <param name="description"></param>
        public void UpdateDescriptionField(string description)
        {
            textBoxJobTemplateDescription.Text = description;
        }

        private void TextBoxJobTemplateNameTextChanged(object sender, EventArgs e)
        {
            _presenter.TemplateNameChanged(textBoxJobTemplateName.Text);
        }

        private void textBoxJobTemplateName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Triggers when the text is already at MaxLength as a key is pressed; with MaxLength
            // 50 and 50 characters typed, any further key press, Backspace included, shows the
            // message.
            if (textBoxJobTemplateName.Text.Length.Equals(textBoxJobTemplateName.MaxLength))
            {
                _presenter.DisplayNameMaxLengthMessage(textBoxJobTemplateName.MaxLength);
            }
        }

        private void textBoxJobTemplateDescription_TextChanged(object sender, EventArgs e)
        {
            _presenter.templateDescriptionChanged(textBoxJobTemplateDescription.Text);
        }

        private void textBoxJobTemplateDescription_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same check as for the name, with MaxLength 100.
            if (textBoxJobTemplateDescription.Text.Length.Equals(textBoxJobTemplateDescription.MaxLength))
            {
                _presenter.DisplayDescriptionMaxLengthMessage(textBoxJobTemplateDescription.MaxLength);
            }
        }

        /// <summary>
        /// Sets the page for Advance Replication mode.
        /// </summary>
        private void SetUpAdvanceReplication()
        {
            groupBox2.Enabled = true;
            textBoxJobTemplateName.Focus();

            // Next is enabled only when the name holds at least one character.
            if (string.IsNullOrEmpty(textBoxJobTemplateName.Text))
                InvalidSettings();
            else
                ValidSettings();
        }

        /// <summary>
        /// Resets the view to be clean.
        /// </summary>
        private void ResetView()
        {
            // The name is left alone here because ViewLoad overwrites it right after this call.
            textBoxJobTemplateDescription.Text = string.Empty;
            
            // Next stays disabled until SetUpAdvanceReplication re-evaluates the name.
            InvalidSettings();
        }

        public void ValidateView()
        {
            // This only ever enables Next; with an empty name the button keeps its current state.
            if (textBoxJobTemplateName.Text != string.Empty)
            {
                ValidSettings();
            }
            textBoxJobTemplateName.Focus();
            // The presenter gets the current name on each page entry, not only when the text
            // changes.
            _presenter.TemplateNameChanged(textBoxJobTemplateName.Text);
        }
    }
}
