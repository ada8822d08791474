/*
 * Wizard page that collects a job's name and description and passes them to an injected
 * Name_DescPresenter<T>, which is linked back to this view. Each text change in either box goes
 * straight to the presenter. A key press in a box that is already full asks the presenter to show
 * a length message. ValidateView turns the main wizard's Next button on only when the name box is
 * non-empty. Leaving the page with Next rebuilds the following wizard pages and stores both texts.
 * Presenter must be set before Load or any page event fires, because every handler dereferences
 * _presenter.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Wizard;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Localization.Properties;
using Controls = Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    [SmartPart]
	public partial class Name_DescView<T> : WizardPage, Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces.IName_DescView
	{
        private Name_DescPresenter<T> _presenter;
        /// <summary>
        /// Filled lazily by WizardContainer from the root work item's main shell workspace.
        /// </summary>
        private Wizard _wizardContainer;

        WorkItem rootWorkItem;

        #region Construction 
        public Name_DescView()
        {
            // Must run first, because the handlers below attach to controls that
            // InitializeComponent creates; the name box's TextChanged handler is already wired
            // there.
            InitializeComponent();

            Load += View_Load;

            ShowFromNext += ShowViewFromNext;
            ShowFromBack += ShowView;

            CloseFromNext += CloseViewFromNext;

            textBoxJobTemplateName.KeyPress += textBoxJobTemplateName_KeyPress;
            textBoxJobTemplateDescription.TextChanged += textBoxJobTemplateDescription_TextChanged;
            textBoxJobTemplateDescription.KeyPress += textBoxJobTemplateDescription_KeyPress;


            // Set text from string resource
            textBoxJobTemplateDescription.NullText = ixleVanCommonStrings.EnterJobDescription;
            // Resource strings replace the literal texts set in the designer, so localized text
            // wins.
            labelJobTemplateDescription.Text = ixleVanCommonStrings.JobDescription;
            textBoxJobTemplateName.NullText = ixleVanCommonStrings.EnterJobName;
            labelJobTemplateName.Text = ixleVanCommonStrings.JobName;
            this.AccessibleDescription = ixleVanCommonStrings.JobNameDescription;
            this.AccessibleName = ixleVanCommonStrings.JobNameName;
        }
        #endregion

        [CreateNew]
        public Name_DescPresenter<T> Presenter
        {
            set
            {
                _presenter = value;
                // Giving the presenter this view lets it call back into the IName_DescView methods
                // below.
                _presenter.View = this;
            }
        }

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set { rootWorkItem = value; }
        }

        internal Wizard WizardContainer
        {
            get
            {
                // If the workspace is not a Wizard, the cast gives null, the field stays null and
                // the lookup is repeated on each access.
                if (_wizardContainer == null)
                {
                    _wizardContainer =
                        rootWorkItem.Workspaces[JobWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE] as Wizard;
                }

                return _wizardContainer;
            }
        }

        #region Cancel & Show View
        private void CloseViewFromNext(object sender, PageEventArgs e)
        {
            // The wizard's page list is rebuilt first; the name and description are stored with
            // the presenter afterwards.
            _presenter.RemovePreviousWizardPages();
            _presenter.AddNextWizardPages();
            _presenter.updateTemplateName(textBoxJobTemplateName.Text);
            _presenter.updateTemplateDescription(textBoxJobTemplateDescription.Text);
        }

        // Called from wizard page
        private void ShowViewFromNext(object sender, EventArgs e)
        {
            // Arriving with Next reinitializes the presenter, while ShowFromBack only revalidates.
            _presenter.Initialize();
            ValidateView();
        }

        // Called from wizard page
        private void ShowView(object sender, EventArgs e)
        {
            ValidateView();
        }

        // Called from Load event
        private void View_Load(object sender, EventArgs e)
        {
            _presenter.Initialize();
        }
        #endregion

        #region IName_DescView methods
        public void InvalidSettings()
        {
            // With no wizard found, the Next button is left unchanged.
            if (WizardContainer != null)
                WizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            if (WizardContainer != null)
                WizardContainer.NextEnabled = true;
        }

        public void ValidateView()
        {
            // Only null or "" counts as missing; a name of " " still enables Next because
            // whitespace is not checked.
            if (!String.IsNullOrEmpty(textBoxJobTemplateName.Text))
            {
                ValidSettings();
            }
            else
            {
                InvalidSettings();
            }
        }

        public void DisplayErrorMessage(string errorText)
        {
            IJobWizardModuleShellView shellView =
                (IJobWizardModuleShellView)(object)WizardContainer.ParentForm;
            if (shellView != null)
            {
                // An empty errorText hides the message area, and any other text shows it.
                shellView.ShowWizardMessage = !(errorText == string.Empty);
                shellView.WizardMessage = errorText;
            }
        }
 
        public void UpdateNameField(string name)
        {
            // Setting Text raises TextChanged, so the presenter also receives templateNameChanged
            // for this value.
            textBoxJobTemplateName.Text = name;
        }

        public void UpdateDescriptionField(string description)
        {
            textBoxJobTemplateDescription.Text = description;
        }
        #endregion

        #region Ui control Calls
        private void textBoxJobTemplateName_TextChanged(object sender, EventArgs e)
        {
            _presenter.templateNameChanged(textBoxJobTemplateName.Text);
        }
        private void textBoxJobTemplateName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress fires before the key's character is inserted, so the check sees the old
            // length; with 50 characters already in the name box, any further key press, including
            // Backspace, shows the message.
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
            // The same check applies to the description box, whose limit of 100 is read from
            // MaxLength rather than fixed here.
            if (textBoxJobTemplateDescription.Text.Length.Equals(textBoxJobTemplateDescription.MaxLength))
            {
                _presenter.DisplayDescriptionMaxLengthMessage(textBoxJobTemplateDescription.MaxLength);
            }
        }
        #endregion
	}
}
