/*
 * Edits a backup job's retention settings on a wizard page, with the presenter holding the values
 * between visits. Each time the page is shown, View_Show copies the presenter's threshold count,
 * threshold size, savepoint count and space-saving choice into the controls. It then calls
 * radioBtn_Clicked to lay out the page for that choice and turns on the wizard's Next button. When
 * the page is left in either direction, View_Close writes the control values back to the
 * presenter.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup.Presenters;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Wizard;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Views
{
    [SmartPart()]
    public partial class RetentionPolicyView : Zalvitec.Windows.Forms.Wizard.WizardPage, IRetentionPolicyView, IWizardPageView
    {
        private RetentionPolicyPresenter _presenter;

        public RetentionPolicyView()
        {
            this.InitializeComponent();

            // Both show events share one handler and both close events share another, so values
            // load and save the same way whether the user arrives or leaves by Next or Back.
            this.Load += new EventHandler(View_Load);
            this.ShowFromNext += new EventHandler(View_Show);
            this.ShowFromBack += new EventHandler(View_Show);
            this.CloseFromNext += new PageEventHandler(View_Close);
            this.CloseFromBack += new PageEventHandler(View_Close);

            // localization
            this.groupBox1.Text = ixleVanCommonStrings.SpaceSavingTechnology;
            // These localized strings replace the designer text. lblDiffMinMaxSavepoints gets an
            // unformatted template here; AlterMaxMinSavePointsLabel later fills in the numbers.
            this.grpOptions.Text = ixleVanCommonStrings.Options;
            this.lblDiffMinMaxSavepoints.Text = ixleVanCommonStrings.MinMaxSavepointText;
            this.lblThresholdSizeTitle.Text = ixleVanCommonStrings.AmpThresholdSize;
            this.lblThresholdCountDescription.Text = ixleVanCommonStrings.RetentionNumberOfSavepoints;
            this.lblThresholdSizeDescription.Text = ixleVanCommonStrings.RetentionSizePercentage;
            this.lblThresholdCountTitle.Text = ixleVanCommonStrings.ThresholdAmpCount;
            this.lblDifferentialDesc.Text = ixleVanCommonStrings.RetentionPerformDifferential;
            this.lblIncrementalDesc.Text = ixleVanCommonStrings.RetentionPerformIncremental;
            this.label1.Text = ixleVanCommonStrings.RetentionPerformFull;
            this.radiobtnDifferential.Text = ixleVanCommonStrings.AmpDifferential;
            this.radiobtnIncremental.Text = ixleVanCommonStrings.AmpIncremental;
            this.radiobtnNone.Text = ixleVanCommonStrings.NAmpone;
            this.groupBox3.Text = ixleVanCommonStrings.RetentionPolicy;
            this.label9.Text = ixleVanCommonStrings.RetentionMinSavepoints;
            this.label8.Text = ixleVanCommonStrings.AmpSavepointCount;

            base.AccessibleDescription = ixleVanCommonStrings.RetentionDescription;
            base.AccessibleName = ixleVanCommonStrings.RetentionName;
        }
        /// <summary>
        /// The injected presenter gets a back reference to this view so it can call InvalidSettings
        /// and ValidSettings.
        /// </summary>
        [CreateNew()]
        public RetentionPolicyPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        [ServiceDependency()]
        public WorkItem RootWorkItem
        {
            set { rootWorkItem = value; }
        }
        [ServiceDependency()]
        public IJobWizardInitializationService JobWizardInitializationService
        {
            set { jobWizardInitializationService = value; }
        }

        /// <summary>
        /// Set from the sender in View_Show. InvalidSettings and ValidSettings use it, so they
        /// depend on a show event having supplied a Wizard.
        /// </summary>
        Wizard WizardContainer;

        WorkItem rootWorkItem;
        IJobWizardInitializationService jobWizardInitializationService;

        private void View_Load(object sender, EventArgs e)
        {
            _presenter.Initialize();
        }

        #region WizardView Methods

        private void View_Show(object sender, EventArgs e)
        {
            WizardContainer = sender as Wizard;

            // Each value must lie within the control's range. The designer sets Minimum to 1 on
            // all three controls.
            this.numThresholdCount.Value = _presenter.ThresholdCount;
            this.numThresholdSize.Value = _presenter.ThresholdSize;
            this.numSavepointCount.Value = _presenter.SavePointCount;

            switch (_presenter.SpaceSavingTechnology)
            {
                case SpaceSavingTechnologyTypes.None:
                    this.radiobtnNone.Checked = true;
                    break;
                case SpaceSavingTechnologyTypes.Incremental:
                    this.radiobtnIncremental.Checked = true;
                    break;
                case SpaceSavingTechnologyTypes.Differential:
                    this.radiobtnDifferential.Checked = true;
                    break;
                default:
                    this.radiobtnNone.Checked = true;
                    break;
            }
            // Setting Checked in code does not raise Click, so the layout handler is called
            // directly. Because the numeric values are already loaded, the min/max label it builds
            // reflects the presenter's values.
            this.radioBtn_Clicked( this, null );

            if (WizardContainer != null)
            {
                ValidSettings();
            }
        }

        /// <summary>
        /// Truncating decimal to int is exact because the controls hold whole numbers. If no radio
        /// button is checked, the presenter keeps its previous technology.
        /// </summary>
        private void View_Close(object sender, PageEventArgs e)
        {
            _presenter.ThresholdCount = (int)this.numThresholdCount.Value;
            _presenter.ThresholdSize = (int)this.numThresholdSize.Value;
            _presenter.SavePointCount = (int)this.numSavepointCount.Value;

            if( this.radiobtnNone.Checked )
                _presenter.SpaceSavingTechnology = SpaceSavingTechnologyTypes.None;
            else if( this.radiobtnIncremental.Checked )
                _presenter.SpaceSavingTechnology = SpaceSavingTechnologyTypes.Incremental;
            else if( this.radiobtnDifferential.Checked )
                _presenter.SpaceSavingTechnology = SpaceSavingTechnologyTypes.Differential;
        }
        #endregion
        #region IRetentionPolicyView Members

        public void InvalidSettings()
        {
            WizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            WizardContainer.NextEnabled = true;
        }

        #endregion

        /// <summary>
        /// Moves the differential radio button and the options group so the group sits under
        /// whichever choice it configures. For example, with lblIncrementalDesc.Top at 72 and
        /// Differential chosen, the radio moves to 92, its description to 110, and the group to
        /// 130.
        /// </summary>
        private void radioBtn_Clicked(object sender, EventArgs e)
        {
            if( this.radiobtnNone.Checked )
            {
                this.radiobtnDifferential.Top = this.lblIncrementalDesc.Top + 20;
                this.lblDifferentialDesc.Top = this.radiobtnDifferential.Top + 18;

                this.grpOptions.Visible = false;
                this.numThresholdCount.Enabled = false;
                this.numThresholdSize.Enabled = false;
            }
            else if( this.radiobtnIncremental.Checked )
            {
                this.numThresholdCount.Enabled = true;
                this.numThresholdSize.Enabled = false;
                AlterMaxMinSavePointsLabel( true );

                // A height of 90 keeps the count controls and the min/max label, which sit at y 19
                // to 65. It clips the size controls, which start at y 91, so incremental shows
                // only the count threshold.
                this.grpOptions.Height = 90;
                this.grpOptions.Top = this.lblIncrementalDesc.Top + 20;
                // The differential option is pushed 10 pixels below the group so the group does
                // not overlap it.
                this.radiobtnDifferential.Top = this.grpOptions.Bottom + 10;
                this.lblDifferentialDesc.Top = this.radiobtnDifferential.Top + 18;

                this.grpOptions.Visible = true;
                this.lblThresholdCountDescription.Text = ixleVanCommonStrings.ThresholdIncrementalDescription;
            }
            else if( this.radiobtnDifferential.Checked )
            {
                this.numThresholdCount.Enabled = true;
                this.numThresholdSize.Enabled = true;
                AlterMaxMinSavePointsLabel( false );
                
                // The group is hidden while the radio button and the group are moved, then shown
                // again at height 147, which is tall enough for the size controls too.
                this.grpOptions.Visible = false;

                this.radiobtnDifferential.Top = this.lblIncrementalDesc.Top + 20;
                this.lblDifferentialDesc.Top = this.radiobtnDifferential.Top + 18;

                this.grpOptions.Height = 147;
                this.grpOptions.Top = this.lblDifferentialDesc.Top + 20;
                this.grpOptions.Visible = true;
                this.lblThresholdCountDescription.Text = ixleVanCommonStrings.ThresholdDifferentialDescription;
            }
        }

        /// <summary>
        /// The minimum is the savepoint count and the maximum adds the threshold count. With the
        /// designer defaults of 7 and 6, the label reads 7 and 13.
        /// </summary>
        private void AlterMaxMinSavePointsLabel( bool incremental )
        {
            decimal min, max;
            if( incremental )
            {
                min = this.numSavepointCount.Value;
                max = min + this.numThresholdCount.Value;
            }
            else
            {
                min = this.numSavepointCount.Value;
                max = min + this.numThresholdCount.Value;
            }

            this.lblDiffMinMaxSavepoints.Text = String.Format( ixleVanCommonStrings.MinMaxSavepointText, min, max );
        }

        /// <summary>
        /// Recomputes the label whenever either count changes. This includes changes made by
        /// View_Show, so the label stays in step with the spinners.
        /// </summary>
        private void numSavepointCount_ValueChanged( object sender, EventArgs e )
        {
            AlterMaxMinSavePointsLabel( this.radiobtnIncremental.Checked );
        }

        private void numThresholdCount_ValueChanged( object sender, EventArgs e )
        {
            AlterMaxMinSavePointsLabel( this.radiobtnIncremental.Checked );
        }
    }
}
