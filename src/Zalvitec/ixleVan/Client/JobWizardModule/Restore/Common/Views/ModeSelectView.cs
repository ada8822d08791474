/*
 * Presents a wizard page where the user picks one of three advanced restore types and enters a job
 * name and description, forwarding each edit to ModeSelectView_Presenter, which holds the job
 * template DTO and the selected restore type. The presenter calls back through UpdateNameField,
 * UpdateDescriptionField, UpdateTemplateType, ValidSettings and InvalidSettings to fill fields and
 * toggle the wizard's Next button. The Presenter and RootWorkItem setters must run before Load,
 * because Load calls the presenter's Initialize and ResetView, and WizardContainer resolves the
 * wizard through rootWorkItem. Leaving through Next makes the presenter rebuild the following
 * wizard pages and then receive the final name and description.
 */
#pragma warning disable 1591
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.JobWizardModule.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Enumerations;
using Enumerations = Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Enumerations;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Presenters;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Views
{
    [SmartPart]
    public partial class ModeSelectView : WizardPage, IModeSelectView, ISelectView
    {
        /// <summary>
        /// Assigned by the Presenter setter; every event handler dereferences it, so it must be set
        /// before any of them fires.
        /// </summary>
        private ModeSelectView_Presenter _presenter;
        /// <summary>
        /// Filled lazily by WizardContainer.
        /// </summary>
        private Wizard _wizardContainer;
        private WorkItem rootWorkItem;

        /// <summary>
        /// Wires the wizard and control events first, then fills the combo box, then overwrites the
        /// designer's English texts with localized strings.
        /// </summary>
        public ModeSelectView()
        {
            InitializeComponent();

            Load += View_Load;

            CloseFromNext += CloseViewFromNext;
            CloseFromCancel += CloseViewFromCancel;
            ShowFromBack += ModeSelectView_ShowFromBack;

            textBoxJobTemplateName.TextChanged += textBoxJobTemplateName_TextChanged;
            textBoxJobTemplateName.KeyPress += textBoxJobTemplateName_KeyPress;

            this.textBoxJobTemplateDescription.TextChanged += new System.EventHandler(this.textBoxJobTemplateDescription_TextChanged);
            this.textBoxJobTemplateDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxJobTemplateDescription_KeyPress);

            cmbAdvancedRestoreType.SelectionChangeCommitted += cmbAdvancedRestoreType_SelectionChangeCommitted;

            // Each item's position in the combo box is the index that ResetView and
            // cmbAdvancedRestoreType_SelectionChangeCommitted convert to and from
            // AdvancedRestoreSelectionType by a plain cast.
            LoadAdvancedRestoreTypes();

            labelRestoreType.Text = ixleVanCommonStrings.RestoreType;
            textBoxJobTemplateDescription.NullText = ixleVanCommonStrings.EnterJobDescription;
            labelJobTemplateDescription.Text = ixleVanCommonStrings.JobAmpDescription;
            textBoxJobTemplateName.NullText = ixleVanCommonStrings.EnterJobDescription;
            labelJobTemplateName.Text = ixleVanCommonStrings.AmpJobName;

            AccessibleDescription = ixleVanCommonStrings.RestoreWizardModeDescription;
            AccessibleName = ixleVanCommonStrings.ModeSelection;
        }

        /// <summary>
        /// Adds the friendly names in a fixed order: save point, manifest, physical manifest; a
        /// type whose friendly name is null or empty is skipped.
        /// </summary>
        private void LoadAdvancedRestoreTypes()
        {
            var friendlyName = ReadableDescriptionAttribute.GetFriendlyName(AdvancedRestoreSelectionType.RestoreFromSavePoint);
            if(!string.IsNullOrEmpty(friendlyName))
            {
                cmbAdvancedRestoreType.Items.Add(friendlyName);
            }

            friendlyName = ReadableDescriptionAttribute.GetFriendlyName(AdvancedRestoreSelectionType.RestoreFromManifest);
            if (!string.IsNullOrEmpty(friendlyName))
            {
                cmbAdvancedRestoreType.Items.Add(friendlyName);
            }

            friendlyName = ReadableDescriptionAttribute.GetFriendlyName(AdvancedRestoreSelectionType.RestoreFromPhysicalManifest);
            if (!string.IsNullOrEmpty(friendlyName))
            {
                cmbAdvancedRestoreType.Items.Add(friendlyName);
            }
        }

        /// <summary>
        /// On returning from a later page, the current name is revalidated through the presenter;
        /// for physical templates Next is then forced on regardless of that result.
        /// </summary>
        private void ModeSelectView_ShowFromBack(object sender, EventArgs e)
        {
            _presenter.templateNameChanged(this.textBoxJobTemplateName.Text);
            if (_presenter.DTO is PhysicalRestoreJobTemplateDTO)
            {
                WizardContainer.NextEnabled = true;
            }
        }

        /// <summary>
        /// [CreateNew] has the builder create a new presenter for this view; the setter links the
        /// presenter back so it can call the view.
        /// </summary>
        [CreateNew]
        public ModeSelectView_Presenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Used only by WizardContainer to find the main shell workspace.
        /// </summary>
        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set { rootWorkItem = value; }
        }

        public void UpdateNameField(string name)
        {
            textBoxJobTemplateName.Text = name;
        }

        public void UpdateDescriptionField(string description)
        {
            this.textBoxJobTemplateDescription.Text = description;
        }

        public void UpdateTemplateType(bool enabled)
        {
            cmbAdvancedRestoreType.Enabled = enabled;
        }

        /// <summary>
        /// The workspace is looked up with "as", so a workspace that is not a Wizard gives null;
        /// null is not cached, and the lookup repeats on the next access. rootWorkItem must be set
        /// before the first call.
        /// </summary>
        internal Wizard WizardContainer
        {
            get
            {
                return _wizardContainer ??
                       (_wizardContainer = rootWorkItem.Workspaces[WorkSpaceNames.MAIN_SHELL_WORKSPACE] as Wizard);
            }
        }

        /// <summary>
        /// The presenter rebuilds the wizard's page list before receiving the final name and
        /// description, and any message shown while on this page is then cleared.
        /// </summary>
        private void CloseViewFromNext(object sender, PageEventArgs e)
        {
            _presenter.BeforeLeavePage();
            _presenter.RemovePreviousWizardPages();
            _presenter.AddNextWizardPages();

            _presenter.updateTemplateName(this.textBoxJobTemplateName.Text);
            _presenter.updateTemplateDescription(this.textBoxJobTemplateDescription.Text);
            DisplayErrorMessage(string.Empty);
        }

        /// <summary>
        /// Initialize runs before ResetView because ResetView reads the presenter's
        /// RestoreSelectionType and DTO.
        /// </summary>
        void View_Load(object sender, EventArgs e)
        {
            _presenter.Initialize();
            ResetView();

            // When the name is still empty and the set holds exactly one save point, a default
            // name is built from DefaultRestoreJobName with that save point's machine name as the
            // format argument; setting Text raises TextChanged, which passes the name to the
            // presenter.
            if (_presenter.DTO is RestoreJobTemplateDTO)
            {
                if (string.IsNullOrEmpty(this.textBoxJobTemplateName.Text)
                    && ((RestoreJobTemplateDTO)_presenter.DTO).SavePointSet.SavePoints.Count == 1)
                {
                    this.textBoxJobTemplateName.Text = string.Format(
                        ixleVanCommonStrings.DefaultRestoreJobName,
                        ((RestoreSavePointDTO)((RestoreJobTemplateDTO)_presenter.DTO).SavePointSet.SavePoints[0]).
                            SavePoint.MachineName
                        );
                }
            }
            else
            {
                // Any DTO that is not a RestoreJobTemplateDTO is cast to
                // PhysicalRestoreJobTemplateDTO here; the cast throws for any other type.
                if (string.IsNullOrEmpty(this.textBoxJobTemplateName.Text)
                    &&
                    ((PhysicalRestoreJobTemplateDTO)_presenter.DTO).SavePointSet.SavePoints.Count == 1)
                {
                    this.textBoxJobTemplateName.Text = string.Format(
                        ixleVanCommonStrings.DefaultRestoreJobName,
                        ((PhysicalRestoreSavePointDTO)((PhysicalRestoreJobTemplateDTO)_presenter.DTO).SavePointSet.
                                                          SavePoints[0]).SavePoint.MachineName
                        );
                }
            }
        }

        /// <summary>
        /// Disables Next, except that physical restore templates keep Next enabled.
        /// </summary>
        public void InvalidSettings()
        {
            if (WizardContainer != null)
            {
                WizardContainer.NextEnabled = false;
                if (_presenter.DTO is PhysicalRestoreJobTemplateDTO)
                {
                    WizardContainer.NextEnabled = true;
                }
            }
        }

        public void ValidSettings()
        {
            if (WizardContainer != null)
            {
                WizardContainer.NextEnabled = true;
            }
        }

        /// <summary>
        /// Clears the message area when the wizard is cancelled from this page.
        /// </summary>
        private void CloseViewFromCancel(object sender, PageEventArgs e)
        {
            DisplayErrorMessage(string.Empty);
        }

        /// <summary>
        /// Every edit goes to the presenter, which may answer through ValidSettings or
        /// InvalidSettings.
        /// </summary>
        private void textBoxJobTemplateName_TextChanged(object sender, EventArgs e)
        {
            _presenter.templateNameChanged(this.textBoxJobTemplateName.Text);
        }

        /// <summary>
        /// KeyPress is raised before the character is inserted, so a length already equal to
        /// MaxLength (50 in the designer) means the limit is reached.
        /// </summary>
        private void textBoxJobTemplateName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (textBoxJobTemplateName.Text.Length.Equals(textBoxJobTemplateName.MaxLength))
            {
                _presenter.DisplayNameMaxLengthMessage(textBoxJobTemplateName.MaxLength);
            }
        }

        private void textBoxJobTemplateDescription_TextChanged(object sender, EventArgs e)
        {
            _presenter.templateDescriptionChanged(this.textBoxJobTemplateDescription.Text);
        }

        /// <summary>
        /// Same check as for the name, against the description's MaxLength of 100.
        /// </summary>
        private void textBoxJobTemplateDescription_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (textBoxJobTemplateDescription.Text.Length.Equals(textBoxJobTemplateDescription.MaxLength))
            {
                _presenter.DisplayDescriptionMaxLengthMessage(textBoxJobTemplateDescription.MaxLength);
            }
        }

        /// <summary>
        /// The group box starts disabled in the designer and is enabled only here.
        /// </summary>
        void ResetView()
        {
            groupBox2.Enabled = true;
            textBoxJobTemplateName.Enabled = true;
            textBoxJobTemplateDescription.Enabled = true;
            textBoxJobTemplateName.Focus();
            cmbAdvancedRestoreType.SelectedIndex = (int)_presenter.RestoreSelectionType;
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
            // handler is called directly to write the index back to the presenter.
            cmbAdvancedRestoreType_SelectionChangeCommitted(this, null);

            // An empty name disables Next, except for physical templates.
            if (string.IsNullOrEmpty(textBoxJobTemplateName.Text))
            {
                InvalidSettings();
            }
            else
            {
                ValidSettings();
            }
        }

        /// <summary>
        /// The parent form is cast explicitly, so a form not implementing IJobWizardModuleShellView
        /// throws, while no parent form returns early.
        /// </summary>
        public void DisplayErrorMessage(string errorText)
        {
            var jobWizardModuleView = (IJobWizardModuleShellView)WizardContainer.ParentForm;

            if (jobWizardModuleView == null)
            {
                return;
            }

            // An empty string hides the message bar; any other text shows it.
            jobWizardModuleView.ShowWizardMessage = errorText != string.Empty;
            jobWizardModuleView.WizardMessage = errorText;
        }

        public string GetTemplateName()
        {
            return textBoxJobTemplateName.Text;
        }

        #region Event Handlers

        /// <summary>
        /// SelectedIndex is -1 when nothing is selected, and that value is cast to the enumeration
        /// as is.
        /// </summary>
        private void cmbAdvancedRestoreType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            _presenter.RestoreSelectionType = (Enumerations.AdvancedRestoreSelectionType)cmbAdvancedRestoreType.SelectedIndex;
        }

        #endregion
    }
}
#pragma warning restore 1591
