/*
 * Edits the job settings: six task limits, a task timeout in hours and the minimum space needed on
 * a host. The injected presenter gets a back-reference to the view, and on Load the view clears
 * its fields, asks the presenter to initialize and focuses the first box. SetData binds each text
 * box's Text to a DTO property of the same name, while the three Get methods parse the text back
 * and fall back to fixed numbers when parsing fails. Each value change validates its own group
 * through the presenter and, if that group passes, clears every error and revalidates all three
 * groups into the shared HasValidated flag.
 */
namespace Zalvitec.ixleVan.Client.JobModule.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using System.Collections.Generic;
    using Zalvitec.ixleVan.Client.ConfigOptionsModule.Views;
    using Zalvitec.ixleVan.Localization.Properties;
    using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
    using Zalvitec.ixleVan.Client.JobModule.Presenters;
    using Zalvitec.Common;
    using Zalvitec.ixleVan.Facade.DTO;

    [SmartPart]
    public partial class JobConfigurationView : BaseConfigView, IDialogView
    {
        #region Resource Management Names
        /// <summary>
        /// These strings serve two purposes: SetData binds to DTO properties with these names, and
        /// SetError matches them against validation result keys. Renaming one without the matching
        /// DTO property or validator key breaks binding or error placement.
        /// </summary>
        private const string NumberTasksRepository = "NumberTasksRepository";
        private const string NumberTasksIxleVan = "NumberTasksIxleVan";
        private const string NumberTasksLUN = "NumberTasksLUN";
        private const string NumberTasksHost = "NumberTasksHost";
        private const string NumberTasksLocal = "NumberTasksLocal";
        private const string NumberTasksVA = "NumberTasksVA";
        private const string TaskTimeout = "TaskTimeout";
        private const string MinimumSpaceHost = "MinimumSpaceHost";
        /// <summary>
        /// This is the control property bound in SetData, which is the same Text the Get methods
        /// parse.
        /// </summary>
        private const string TextString = "Text";
        #endregion

        #region Fields
        /// <summary>
        /// Every event handler dereferences this field, so the presenter must be injected before
        /// the view loads or any value changes.
        /// </summary>
        private JobConfigurationPresenter _presenter;
        /// <summary>
        /// Maps a validation result key to the control that shows its error icon. A key missing
        /// here makes the indexer in SetError throw, which counts as invalid.
        /// </summary>
        private Dictionary<string, Control> _parameterToControlMapping;
        #endregion

        #region Properties
        /// <summary>
        /// The ObjectBuilder attribute asks the builder to create a new presenter and inject it
        /// here.
        /// </summary>
        [CreateNew]
        public JobConfigurationPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #endregion

        #region Constructors
        public JobConfigurationView()
        {
            // Must run first, because the mapping and text assignments below use the controls it
            // creates.
            InitializeComponent();

            _parameterToControlMapping = new Dictionary<string, Control>();
            _parameterToControlMapping[NumberTasksRepository] = txtMaxTasksPerRepository;
            _parameterToControlMapping[NumberTasksIxleVan] = txtMaxTasksOnixleVan;
            _parameterToControlMapping[NumberTasksLUN] = txtMaxTasksOnLUN;
            _parameterToControlMapping[NumberTasksHost] = txtMaxTasksOnHost;
            _parameterToControlMapping[NumberTasksLocal] = txtMaxTasksLocal;
            _parameterToControlMapping[NumberTasksVA] = txtMaxTasksVA;
            _parameterToControlMapping[TaskTimeout] = txtTimeOut;
            _parameterToControlMapping[MinimumSpaceHost] = txtMinSpaceOnHost;
            // Starts true, so an untouched form counts as valid until some validation run says
            // otherwise.
            HasValidated = true;

            // Localized strings replace the designer's texts. The description format receives the
            // long product name as its first argument.
            viewHeader.Description = string.Format(ixleVanCommonStrings.JobConfigDescription, ixleVanCommonStrings.ixleVanLongName);
            viewHeader.Title = ixleVanCommonStrings.JobConfiguration;

            lblMaxTasksPerRepository.Text = ixleVanCommonStrings.JobConfigMaxTasksOnRepo;
            lblMaxTasksOnHost.Text = ixleVanCommonStrings.JobConfigMaxTasksOnHost;
            lblMaxTasksOnLUN.Text = ixleVanCommonStrings.JobConfigMaxTasksOnLUN;
            lblMaxTasksOnixleVan.Text = ixleVanCommonStrings.JobConfigMaxTasksOnixleVan;
            groupBoxResourceManagement.Text = ixleVanCommonStrings.ResourceManagement;

            lblMaxTasksLocal.Text = ixleVanCommonStrings.JobConfigMaxTasksLocally;
            lblMaxTasksVA.Text = ixleVanCommonStrings.JobConfigMaxTasksVA;

            lblTimeOut.Text = ixleVanCommonStrings.JobConfigTaskTimeout;
            groupBoxTimeout.Text = ixleVanCommonStrings.Timeout;

            groupBoxSpace.Text = ixleVanCommonStrings.JobConfigSpaceNeeded;
            labelInfo.Text = ixleVanCommonStrings.JobConfigInformation;
            lblMinSpaceOnHost.Text = ixleVanCommonStrings.JobConfigMinSpace;
        }
        #endregion

        #region IDialogView
        /// <summary>
        /// Set ConfigOptionsBaseDTO and bind data to controls.
        /// </summary>
        /// <param name="dto">ConfigOptionsBaseDTO</param>
        public void SetData(ConfigOptionsBaseDTO dto)
        {
            // Each DTO subtype rebinds only its own group, so one call updates at most the groups
            // its type matches. A DTO matching none leaves all bindings untouched. Clear comes
            // before Add because WinForms throws when a second binding is added to a property that
            // is already bound.
            ConfigOptionsResourcesDTO resourceDTO = dto as ConfigOptionsResourcesDTO;
            if (resourceDTO != null)
            {

                txtMaxTasksOnHost.DataBindings.Clear();
                txtMaxTasksOnLUN.DataBindings.Clear();
                txtMaxTasksOnixleVan.DataBindings.Clear();
                txtMaxTasksPerRepository.DataBindings.Clear();
                txtMaxTasksLocal.DataBindings.Clear();
                txtMaxTasksVA.DataBindings.Clear();

                txtMaxTasksOnHost.DataBindings.Add(TextString, resourceDTO, NumberTasksHost);
                txtMaxTasksOnLUN.DataBindings.Add(TextString, resourceDTO, NumberTasksLUN);
                txtMaxTasksOnixleVan.DataBindings.Add(TextString, resourceDTO, NumberTasksIxleVan);
                txtMaxTasksPerRepository.DataBindings.Add(TextString, resourceDTO, NumberTasksRepository);
                txtMaxTasksLocal.DataBindings.Add(TextString, resourceDTO, NumberTasksLocal);
                txtMaxTasksVA.DataBindings.Add(TextString, resourceDTO, NumberTasksVA);
            }

            ConfigOptionsTimeoutDTO timeoutDTO = dto as ConfigOptionsTimeoutDTO;
            if (timeoutDTO != null)
            {
                txtTimeOut.DataBindings.Clear();

                txtTimeOut.DataBindings.Add(TextString, timeoutDTO, TaskTimeout);
            }

            ConfigOptionsGeneralDTO generalDTO = dto as ConfigOptionsGeneralDTO;
            if (generalDTO != null)
            {
                txtMinSpaceOnHost.DataBindings.Clear();

                txtMinSpaceOnHost.DataBindings.Add(TextString, generalDTO, MinimumSpaceHost);
            }
        }

        public ConfigOptionsBaseDTO GetDataResources()
        {
            // Values are not range-checked here; only text that fails to parse is replaced. For
            // example, an empty LUN box yields tasksLUN = 3, while "7" in the host box passes
            // through as 7.
            int tasksixleVan;
            if (!Int32.TryParse(txtMaxTasksOnixleVan.Text, out tasksixleVan))
            {
                tasksixleVan = 100;
            }

            int tasksLUN;
            if (!Int32.TryParse(txtMaxTasksOnLUN.Text, out tasksLUN))
            {
                tasksLUN = 3;
            }

            int tasksHost;
            if (!Int32.TryParse(txtMaxTasksOnHost.Text, out tasksHost))
            {
                tasksHost = 2;
            }

            int tasksRepository;
            if (!Int32.TryParse(txtMaxTasksPerRepository.Text, out tasksRepository))
            {
                tasksRepository = 10;
            }

            int tasksLocal;
            if (!Int32.TryParse(txtMaxTasksLocal.Text, out tasksLocal))
            {
                tasksLocal = 3;
            }

            int tasksVA;
            if (!Int32.TryParse(txtMaxTasksVA.Text, out tasksVA))
            {
                tasksVA = 2;
            }

            // The constructor takes positional arguments, so this order must match its parameter
            // order.
            return new ConfigOptionsResourcesDTO(tasksixleVan, tasksLUN, tasksHost, tasksRepository, tasksLocal, tasksVA);
        }


        public ConfigOptionsBaseDTO GetDataTimeout()
        {
            int timeout;
            // Text that is empty or not an integer falls back to a timeout of 8.
            if (!Int32.TryParse(txtTimeOut.Text, out timeout))
            {
                timeout = 8;
            }

            return new ConfigOptionsTimeoutDTO(timeout);
        }

        public ConfigOptionsBaseDTO GetData()
        {
            int minSpaceHost;
            // Text that is empty or not an integer falls back to 6.
            if (!Int32.TryParse(txtMinSpaceOnHost.Text, out minSpaceHost))
            {
                minSpaceHost = 6;
            }

            return new ConfigOptionsGeneralDTO(minSpaceHost);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each validation path overwrites this flag, so the last run wins. A single-group handler
        /// sets it from its own group only, then ValidateForm may recompute it across all three.
        /// </summary>
        public bool HasValidated
        {
            get;
            set;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns true when the results hold at least one entry or an exception occurs, and false
        /// for an empty collection. It only adds errors and never clears them; callers use
        /// errorProvider.Clear for that. Results handled before an exception keep their icons.
        /// </summary>
        private bool SetError(ValidationResults results)
        {
            bool isInvalid = false;

            try
            {
                foreach (ValidationResult result in results)
                {
                    // The message is first tried as a resource name; if no resource has that name,
                    // the raw text is shown.
                    string message = ixleVanCommonStrings.ResourceManager.GetString(result.Message) ?? result.Message;
                    errorProvider.SetError(_parameterToControlMapping[result.Key], message);

                    isInvalid = true;
                }
            }
            catch (System.Exception)
            {
                isInvalid = true;
            }

            return isInvalid;
        }

        private void ValidateForm(object sender, CancelEventArgs e)
        {
            bool validResources;

            // The config flag, false by default, skips only the resource group. Timeout and space
            // are still checked.
            if (AppConfigHelper.GetValue("DisableResourceValidation", false))
            {
                validResources = true;
            }
            else
            {
                validResources = !SetError(_presenter.ValidateResources());
            }

            bool validTimeout = !SetError(_presenter.ValidateTimeout());
            bool validSpaceNeeded = !SetError(_presenter.ValidateSpaceNeeded());

            // The form is valid only when all three groups pass.
            HasValidated = validResources && validTimeout && validSpaceNeeded;
        }

        /// <summary>
        /// Empties the fields before the presenter fills them. Any box left empty then parses to
        /// the Get methods' fallback numbers.
        /// </summary>
        private void ClearScreen()
        {
            txtMaxTasksOnixleVan.Text = string.Empty;
            txtMaxTasksOnLUN.Text = string.Empty;
            txtMaxTasksOnHost.Text = string.Empty;
            txtMaxTasksPerRepository.Text = string.Empty;
            txtTimeOut.Text = string.Empty;
            txtMinSpaceOnHost.Text = string.Empty;
            errorProvider.Clear();
        }

        private void ResourcesValidate()
        {
            // With the flag set, this returns without touching HasValidated or the error icons.
            if (AppConfigHelper.GetValue("DisableResourceValidation", false))
            {
                return;
            }

            bool validResources = !SetError(_presenter.ValidateResources());
            HasValidated = validResources;
            if (HasValidated)
            {
                errorProvider.Clear();
                ValidateForm(this, null);
            }
            else
            {
                SetError(_presenter.ValidateResources());
            }
        }
        #endregion

        #region Events
        private void ResourceView_Load(object sender, EventArgs e)
        {
            // The order matters: clear first, then let the presenter populate, then focus the
            // first field.
            ClearScreen();
            _presenter.InitializeView();
            txtMaxTasksOnixleVan.Select();
        }

        private void txtTimeOut_ValueChanged(object sender, EventArgs e)
        {
            // Same pattern as ResourcesValidate, but for the timeout group. No config flag can
            // skip it.
            bool validTimeout = !SetError(_presenter.ValidateTimeout());
            HasValidated = validTimeout;

            if (HasValidated)
            {
                errorProvider.Clear();
                ValidateForm(this, null);
            }
            else
            {
                SetError(_presenter.ValidateTimeout());
            }
        }

        /// <summary>
        /// All six task-limit boxes share ResourcesValidate, so a change in any one revalidates the
        /// whole resource group.
        /// </summary>
        private void txtMaxTasksOnixleVan_ValueChanged(object sender, EventArgs e)
        {
            ResourcesValidate();
        }

        private void txtMaxTasksOnLUN_ValueChanged(object sender, EventArgs e)
        {
            ResourcesValidate();
        }

        private void txtMaxTasksOnHost_ValueChanged(object sender, EventArgs e)
        {
            ResourcesValidate();
        }

        private void txtMaxTasksPerRepository_ValueChanged(object sender, EventArgs e)
        {
            ResourcesValidate();
        }

        private void txtMaxTasksLocal_ValueChanged(object sender, EventArgs e)
        {
            ResourcesValidate();
        }

        private void txtMaxTasksVA_ValueChanged(object sender, EventArgs e)
        {
            ResourcesValidate();
        }

        private void txtMinSpaceOnHost_ValueChanged(object sender, EventArgs e)
        {
            // Same pattern for the space group: a pass clears all icons and revalidates every
            // group, while a failure keeps the space errors.
            bool validSpaceNeeded = !SetError(_presenter.ValidateSpaceNeeded());
            HasValidated = validSpaceNeeded;

            if (HasValidated)
            {
                errorProvider.Clear();
                ValidateForm(this, null);
            }
            else
            {
                SetError(_presenter.ValidateSpaceNeeded());
            }
        }
        #endregion
    }
}
