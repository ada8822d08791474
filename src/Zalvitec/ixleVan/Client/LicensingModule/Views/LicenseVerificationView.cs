/*
 * Shows the current license as a feature table with type, period and number labels, and lets the
 * user choose a license file, preview it and apply it. Initialize reads features from Presenter
 * and fills the summary list through LoadDetails, InitListView and FillListView. Import
 * (buttonUpdate_Click) validates the chosen file and fills a second preview list. Apply and Save
 * both run buttonApply_Click, which validates the file again, asks NewLicenseIsAccepted for
 * confirmation, imports it and runs Initialize again. The fields _selectedFile, the wizard/popup
 * flags and _wizardWorkSpace carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.ixleVan.Client.LicensingModule.Interfaces;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.Windows.Forms.Workspaces;

namespace Zalvitec.ixleVan.Client.LicensingModule.Views
{
    public class LicenseVerificationView : LicenseVerificationDesignerSupport, ILicenseVerificationView
    {
        /// <summary>
        /// Path picked in the import dialog. It is set before validation runs, read by
        /// buttonApply_Click for validation and import, and cleared to null once an apply finishes.
        /// </summary>
        string _selectedFile;
        /// <summary>
        /// Wizard workspace found in LicenseVerification_ParentChanged, or null outside a wizard.
        /// It is marked dirty after a valid import and clean after an apply.
        /// </summary>
        private WizardWorkSpace _wizardWorkSpace;
        /// <summary>
        /// Set only by InitializeForWizard and never reset, so every later Initialize keeps the
        /// fixed column widths and the wizard layout.
        /// </summary>
        private bool _IsWizard = false;
        /// <summary>
        /// Set only by InitializeForPopup. It turns on the same layout block as the wizard flag but
        /// with a 30-pixel margin, and it wins if both flags are set.
        /// </summary>
        private bool _isPopup = false;

        /// <summary>
        /// Container that owns the designer components; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.Button buttonImport;
        private System.Windows.Forms.OpenFileDialog ofdLicenseBrowse;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxLicenseInfo;
        private Zalvitec.Windows.Forms.Controls.Button buttonApply;
        private Zalvitec.Windows.Forms.Controls.Label labelWarning;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxNewLicenseInfo;
        private Zalvitec.Windows.Forms.Controls.Button btnSave;
        private Zalvitec.Windows.Forms.Controls.ListView listViewLicenseSummary;
        private Zalvitec.Windows.Forms.Controls.ListView listViewTempVerification;
        private System.Windows.Forms.CheckBox ckDisplayForm;
        private Zalvitec.Windows.Forms.Controls.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private Zalvitec.Windows.Forms.Controls.LinkLabel lblSupplementalMessage;
        private Zalvitec.Windows.Forms.Controls.Label lblLinceseNo;
        private Zalvitec.Windows.Forms.Controls.Label lblLicensePeriod;
        private Zalvitec.Windows.Forms.Controls.Label lblLicenseProdAndType;

        /// <summary>
        /// Builds the controls only; no license data is loaded until Initialize runs.
        /// </summary>
        public LicenseVerificationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Original top of panel2, captured on the first Initialize, where 0 means not yet
        /// captured. ResetUpdatedLicenseLayout compares against it so the shift is never applied
        /// twice.
        /// </summary>
        int panel2InitTop = 0;
        /// <summary>
        /// Distance panel2 moves up when the period label is empty. It is captured once, together
        /// with panel2InitTop.
        /// </summary>
        int lblLicensePeriodInitHeight = 0;
        public override void Initialize()
        {
            Logging.Logger.Get().EnterMethod("LicenseVerificationView::Initialize");
            try
            {
                base.Initialize();

                // Both baselines must be taken before the period label is cleared further down,
                // because that text change fires ResetUpdatedLicenseLayout, which moves panel2.
                if (panel2InitTop == 0)
                {
                    panel2InitTop = panel2.Top;
                }

                if (lblLicensePeriodInitHeight == 0)
                {
                    // With the designer height of 15 the offset is 15 - 7 = 8, the same as the
                    // fallback. A taller label, say 30, gives 23.
                    if (lblLicensePeriod.Height > 14) //When gets recalc without TextChanged Event
                    {
                        lblLicensePeriodInitHeight = lblLicensePeriod.Height - 7;
                    }
                    else
                    {
                        lblLicensePeriodInitHeight = 8;
                    }
                }

                // The feature list is fetched once and used both for the summary table and for the
                // label logic below.
                var listOfFeatures = Presenter.GetLicensedFeatures();

                // Clears items and sub-item columns first, so running Initialize again after an
                // apply does not add duplicate columns.
                InitListView(listViewLicenseSummary);

                LoadDetails(listOfFeatures);

                // Returns the preview area to its starting state. This matters when Initialize
                // runs again after an apply.
                groupBoxNewLicenseInfo.Visible = false;
                buttonApply.Visible = false;
                btnSave.Visible = false;
                labelWarning.Visible = false;
                // The checkbox mirrors the saved setting; ckDisplayForm_Clicked writes any change
                // back.
                ckDisplayForm.Checked = Properties.Settings.Default.ShowLicenseExpiredForm;

                Header.Description = ixleVanCommonStrings.LicenseVerificationDescription;
                Header.Title = ixleVanCommonStrings.ProductLicense;
                buttonImport.Text = ixleVanCommonStrings.LicenseVerificationImportLicenseFile;
                buttonApply.Text = ixleVanCommonStrings.AmpApply;
                labelWarning.Text = ixleVanCommonStrings.LicenseVerificationWarningMessage;
                btnSave.Text = ixleVanCommonStrings.AmpSave;
                Title = ixleVanCommonStrings.LicenseFile;
                ckDisplayForm.Text = ixleVanCommonStrings.LicenseShowMeMessage;

                // The supplemental message shares panel3 with the preview group, and an import
                // hides it again.
                if (string.IsNullOrEmpty(this.Presenter.SupplementalMessage))
                {
                    lblSupplementalMessage.Visible = false;
                }
                else
                {
                    lblSupplementalMessage.Value = this.Presenter.SupplementalMessage;
                    lblSupplementalMessage.Visible = true;
                }

                // This variable is reused: first as the trial/term suffix, later as the license
                // number text.
                string expirationInformationStr = "";
                lblLicenseProdAndType.Text = "";
                // Clearing this text fires ResetUpdatedLicenseLayout, which hides the label and
                // moves panel2 up. Setting a period below moves it back down.
                lblLicensePeriod.Text = "";
                // This clears the number LoadDetails just wrote, so the label stays blank when the
                // feature list is null or empty.
                lblLinceseNo.Text = "";

                if (listOfFeatures != null && listOfFeatures.Count > 0)
                {
                    // Only the first feature decides the type caption and the period line.
                    var licensedFeature = listOfFeatures.First();

                    if (licensedFeature != null)
                    {
                        // Trial takes precedence over term. A feature that is neither leaves the
                        // suffix empty.
                        if (licensedFeature.IsTrial)
                        {
                            expirationInformationStr = ixleVanCommonStrings.Trial;
                        }
                        else if (licensedFeature.IsTerm)
                        {
                            expirationInformationStr = ixleVanCommonStrings.Term;
                        }
                        lblLicenseProdAndType.Text = string.Format(ixleVanCommonStrings.LicenseType,
                            this.Presenter.GetCaption(licensedFeature), expirationInformationStr);
                    }

                    // The period line is filled only for a trial or term first feature. Otherwise
                    // it stays empty and panel2 stays moved up.
                    if (licensedFeature.IsTrial || licensedFeature.IsTerm)
                    {
                        // Because && binds tighter than ||, this reads as (trial with TrialDays <=
                        // 0) or term, checked across all features. For example, a first feature on
                        // a trial with 30 days and no term features shows remaining days.
                        bool licenseEntIsTrialOrTerm = listOfFeatures.Any(licenseFeature => licenseFeature.IsTrial && licenseFeature.TrialDays <= 0 || licenseFeature.IsTerm); // term or eval for enterprise
                        if (licenseEntIsTrialOrTerm)
                        {
                            lblLicensePeriod.Text = ixleVanCommonStrings.ExpirationDate + ixleVanCommonStrings.colonMark + " " + licensedFeature.ExpirationDate.ToShortDateString();
                        }
                        else
                        {
                            lblLicensePeriod.Text = ixleVanCommonStrings.RemainingDays + ixleVanCommonStrings.colonMark + " " + licensedFeature.RemainingDays;
                        }
                    }

                    var licenseDetails = this.Presenter.GetLicenseDetails();
                    // Falls back to the Unknown string when the presenter's details have no
                    // LicenseNumber key.
                    expirationInformationStr = (licenseDetails.ContainsKey("LicenseNumber")
                                                    ? licenseDetails["LicenseNumber"]
                                                    : ixleVanCommonStrings.Unknown);

                    lblLinceseNo.Text = string.Format("{0} {1}", ixleVanCommonStrings.LicenseNumber, expirationInformationStr);

                }

                // Moves panel3 10 pixels below the current-license group and sizes the preview.
                // With the designer sizes, panel3 height 173 gives a group height of 163 and a
                // list height of 163 - 40 - 60 = 63 in a wizard, or 93 in a popup.
                if (_IsWizard || _isPopup)
                {
                    panel3.Top = groupBoxLicenseInfo.Top + groupBoxLicenseInfo.Height + 10;
                    groupBoxNewLicenseInfo.Height = panel3.Height - 10;
                    int margins = _isPopup ? 30 : 60;
                    listViewTempVerification.Height = groupBoxNewLicenseInfo.Height - labelWarning.Height - margins;
                }
            }
            finally
            {
                Logging.Logger.Get().LeaveMethod("LicenseVerificationView::Initialize");
            }
        }
        /// <summary>
        /// The flag is set before Initialize so that InitListView and the layout block already see
        /// it.
        /// </summary>
        public void InitializeForWizard()
        {
            Logging.Logger.Get().EnterMethod("LicenseVerificationView::InitializeForWizard");
            try
            {
                _IsWizard = true;
                Initialize();
            }
            finally
            {
                Logging.Logger.Get().LeaveMethod("LicenseVerificationView::InitializeForWizard");
            }
        }
        /// <summary>
        /// Same sequence as InitializeForWizard, but it selects the popup margins.
        /// </summary>
        public void InitializeForPopup()
        {
            Logging.Logger.Get().EnterMethod("LicenseVerificationView::InitializeForPopup");
            try
            {
                _isPopup = true;
                Initialize();
            }
            finally
            {
                Logging.Logger.Get().LeaveMethod("LicenseVerificationView::InitializeForPopup");
            }
        }


        // Load Form with details
        private void LoadDetails(List<LicenseFeature> listOfFeatures)
        {
            // Writes the license number label, fills the summary table and sets its group caption.
            // Initialize then clears the number and writes it again.
            Logging.Logger.Get().EnterMethod("LicenseVerificationView::LoadDetails");
            try
            {
                Dictionary<string, string> licenseDetails = Presenter.GetLicenseDetails();
                lblLinceseNo.Visible = true;
                lblLinceseNo.Text = string.Format("{0} {1}",
                    ixleVanCommonStrings.LicenseNumber,
                    (licenseDetails.ContainsKey("LicenseNumber")
                        ? licenseDetails["LicenseNumber"]
                        : ixleVanCommonStrings.Unknown));

                FillListView(listViewLicenseSummary, listOfFeatures);

                groupBoxLicenseInfo.Text = string.Format(ixleVanCommonStrings.CurrentLicenseInfo);
            }
            finally
            {
                Logging.Logger.Get().LeaveMethod("LicenseVerificationView::LoadDetails");
            }
        }



        /// <summary>
        /// Rebuilds the column layout from scratch: a main feature column plus two Int32 sub-item
        /// columns. For a width of 497 this gives floor(178.92) = 178 and floor(139.16) = 139 each;
        /// in a wizard the widths are fixed at 200 and 210.
        /// </summary>
        private void InitListView(Infragistics.Win.UltraWinListView.UltraListView listView)
        {
            listView.Items.Clear();
            listView.SubItemColumns.Clear();

            int viewWidth = listView.Width;

            int columnFeautureMaxWidth = (int)Math.Floor(viewWidth * 0.36);
            int columnCpuAllowedMaxWidth = (int)Math.Floor(viewWidth * 0.28);
            if (_IsWizard)
            {
                columnFeautureMaxWidth = 200;
                columnCpuAllowedMaxWidth = 210;
            }

            listView.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            listView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            listView.ViewSettingsDetails.ImageSize = System.Drawing.Size.Empty;
            listView.ViewSettingsDetails.ColumnHeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Center;

            //Reset the main column
            listView.MainColumn.Text = ixleVanCommonStrings.Feature;
            listView.MainColumn.Width = columnFeautureMaxWidth;
            listView.MainColumn.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
            listView.MainColumn.ItemAppearance.TextHAlign = Infragistics.Win.HAlign.Left;


            //Add the "Licenses Allowed" subitem column
            listView.SubItemColumns.Add("LicensesAllowed");
            listView.SubItemColumns[0].Text = ixleVanCommonStrings.LicensesAllowed;
            listView.SubItemColumns[0].DataType = typeof(Int32);
            listView.SubItemColumns[0].Width = columnCpuAllowedMaxWidth;
            listView.SubItemColumns[0].SubItemAppearance.TextHAlign = Infragistics.Win.HAlign.Left;

            //Add the "Licenses Used" subitem column
            listView.SubItemColumns.Add("LicensesUsed");
            listView.SubItemColumns[1].Text = ixleVanCommonStrings.LicensesUsed;
            listView.SubItemColumns[1].DataType = typeof(Int32);
            listView.SubItemColumns[1].Width = columnCpuAllowedMaxWidth;
            listView.SubItemColumns[1].SubItemAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
        }

        /// <summary>
        /// Adds one row per feature, after clearing the old rows, and expects InitListView to have
        /// built the columns. MachinesPm and RestoreVm get the replication caption, MachinesVm gets
        /// the physical-backup caption, and every other feature gets the virtual-backup caption.
        /// </summary>
        private void FillListView(Infragistics.Win.UltraWinListView.UltraListView listView, IEnumerable<LicenseFeature> listOfFeatures)
        {
            listView.Items.Clear();

            //Add a ListItem
            string featureName;
            string licensesAllowed;
            string licensesUsed;
            string licensesUnitName;
            foreach (LicenseFeature licenseFeature in listOfFeatures)
            {
                //Get featureName
                featureName = ixleVanCommonStrings.VirtualMachineBackup;
                if (licenseFeature.Feature == FeatureTypes.MachinesPm || licenseFeature.Feature == FeatureTypes.RestoreVm)
                {
                    featureName = ixleVanCommonStrings.VirtualMachineReplication;
                }
                else if (licenseFeature.Feature == FeatureTypes.MachinesVm)
                {
                    featureName = ixleVanCommonStrings.PhysicalMachineBackup;
                }

                //Get LicensesAllowedStr
                licensesAllowed = (licenseFeature.Feature != FeatureTypes.MachinesVm ? licenseFeature.CpusAllowed.ToString() : licenseFeature.MachinesAllowed.ToString());

                //Get LicensesUsedStr
                licensesUsed = (licenseFeature.Feature != FeatureTypes.MachinesVm ? licenseFeature.CpusUsed.ToString() : licenseFeature.MachinesUsed.ToString());

                //Get LicensesUnitName
                licensesUnitName = (licenseFeature.Feature != FeatureTypes.MachinesVm ? ixleVanCommonStrings.CPUs : ixleVanCommonStrings.MachinesWithParentheses);

                //Add List item
                var listItemLicenseSummary = listView.Items.Add(null, featureName);
                // SubItems[0] and [1] match the allowed and used columns that InitListView
                // created.
                listItemLicenseSummary.SubItems[0].Value = licensesAllowed + " " + licensesUnitName;
                listItemLicenseSummary.SubItems[1].Value = licensesUsed + " " + licensesUnitName;
            }
        }

        /// <summary>
        /// TextChanged handler of the period label. Starting from the designer top of 49, height
        /// 125 and offset 8, clearing the text gives top 41 and height 133, and setting text
        /// restores 49 and 125, so the bottom edge never moves.
        /// </summary>
        private void ResetUpdatedLicenseLayout(object sender, EventArgs e)
        {
            lblLicensePeriod.Visible = lblLicensePeriod.Text != "";

            int moveOffset = lblLicensePeriodInitHeight;

            if (lblLicensePeriod.Text == "" && panel2.Top == panel2InitTop)
            {
                panel2.Top = panel2.Top - moveOffset;
                panel2.Height = panel2.Height + moveOffset;
            }

            if (lblLicensePeriod.Text != "" && panel2.Top < panel2InitTop)
            {
                panel2.Top = panel2.Top + moveOffset;
                panel2.Height = panel2.Height - moveOffset;
            }
        }

        /// <summary>
        /// Import handler. Cancelling the dialog does nothing. If validation throws, an error box
        /// shows the exception message; if it returns null, a generic invalid-file box appears. In
        /// both cases the preview stays hidden, but the path stays in _selectedFile.
        /// </summary>
        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            if (ofdLicenseBrowse.ShowDialog() == DialogResult.OK)
            {
                _selectedFile = ofdLicenseBrowse.FileName;

                //verify license
                List<LicenseFeature> tempFeatures;
                try
                {
                    tempFeatures = Presenter.ValidateLicenseFile(_selectedFile);
                }
                catch (Exception e2)
                {
                    MessageBox.Show(string.Format(ixleVanCommonStrings.LicenseFileInvalidDetailed, e2.Message), ixleVanCommonStrings.UpdateLicenses, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (tempFeatures == null)
                {
                    MessageBox.Show(ixleVanCommonStrings.LicenseFileInvalid, ixleVanCommonStrings.UpdateLicenses, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //change buttonApply visible and position
                if (this.Parent.Parent is WizardPage)
                {
                    // When the grandparent is a WizardPage, Save is shown as the default button
                    // instead of Apply. Both buttons are wired to buttonApply_Click, so only the
                    // caption and the Enter-key routing differ.
                    btnSave.Visible = true;
                    btnSave.Enabled = true;
                    btnSave.NotifyDefault(true);
                    btnSave.ShowOutline = true;
                }
                else
                {
                    buttonApply.Visible = true;
                    buttonApply.Enabled = true;
                }
                //change groupNewBoxInfo visible so when do not need long text have label visible
                groupBoxNewLicenseInfo.Visible = true;
                labelWarning.Visible = true;
                bool licenseEntIsTrialOrTerm = tempFeatures.Any(licenseFeature => licenseFeature.IsTrial && licenseFeature.TrialDays <= 0 || licenseFeature.IsTerm); // term or eval for enterprise

                // Hidden because the message label covers the same part of panel3 as the preview
                // group.
                if (lblSupplementalMessage.Visible)
                    lblSupplementalMessage.Visible = false;
                //fill listView
                InitListView(listViewTempVerification);
                // The preview list is rebuilt on every import, so a second import replaces the
                // first preview.
                FillListView(listViewTempVerification, tempFeatures);

                // SafeFileName gives the file name without its folder path.
                groupBoxNewLicenseInfo.Text = string.Format(ixleVanCommonStrings.LicenseInformationFor, ofdLicenseBrowse.SafeFileName);
                // Marks the wizard page as having an unapplied license; buttonApply_Click clears
                // this flag.
                if (_wizardWorkSpace != null) _wizardWorkSpace.IsCurrentPageDirty = true;
            }
        }


        /// <summary>
        /// Looks up a resource string keyed by the enum name, for example "MachinesVm", and falls
        /// back to the bare name when no such resource exists.
        /// </summary>
        private string GetLocalizedFeatureType(FeatureTypes featureType)
        {
            string localizedName = ixleVanCommonStrings.ResourceManager.GetString(featureType.ToString());
            if (localizedName != null)
                return localizedName;

            return featureType.ToString();
        }



        /// <summary>
        /// Compares the new license with the installed one and returns true without prompting when
        /// nothing differs. Otherwise it shows an OK/Cancel warning and returns true only for OK.
        /// newFeatures must hold at least one item, because the edition is read from the first.
        /// </summary>
        private bool NewLicenseIsAccepted(List<LicenseFeature> newFeatures)
        {
            #region Check available licenses
            string tempTxt = string.Empty;
            string licenseTxt = string.Empty;

            List<string> componentsToRemove = new List<string>();
            List<string> componentsToAdd = new List<string>();
            List<string> pluralUnitName = new List<string>();

            VersionTypes newVersion = newFeatures[0].Version;
            
            // The first non-machine feature supplies the CPU count and the first MachinesVm
            // feature supplies the machine count. A missing feature counts as 0, so any current
            // usage above 0 is treated as exceeding it.
            LicenseFeature newCpuFeature = newFeatures.Find(f => f.Feature != FeatureTypes.MachinesVm);
            LicenseFeature newMachineFeature = newFeatures.Find(f => f.Feature == FeatureTypes.MachinesVm);

            int newLicensedCpuCount = (newCpuFeature != null) ? newCpuFeature.CpusAllowed : 0;
            int newLicensedVmCount = (newMachineFeature != null) ? newMachineFeature.MachinesAllowed : 0;

            LicenseFeature currentCpuFeature = null;
            LicenseFeature currentVMMFeature = null;
            LicenseFeature currentVMwareFeature = null;

            List<LicenseFeature> currentListOfFeatures = Presenter.GetLicensedFeatures();
            // Sorts the current features into three groups; if two features fall into the same
            // group, the later one wins. Any other feature type pops a message box with Unknown
            // plus its name.
            foreach (LicenseFeature currentFeature in currentListOfFeatures)
            {
                switch (currentFeature.Feature)
                {
                    case FeatureTypes.LinuxSockets:
                    case FeatureTypes.CpuSockets:
                        currentCpuFeature = currentFeature;
                        break;

                    case FeatureTypes.MachinesVm:
                        currentVMMFeature = currentFeature;
                        break;

                    case FeatureTypes.MachinesPm:
                    case FeatureTypes.RestoreVm:
                        currentVMwareFeature = currentFeature;
                        break;

                    default:
                        MessageBox.Show(ixleVanCommonStrings.Unknown + currentFeature.Feature);
                        break;
                }
            }

            switch (newVersion)
            {
                // Full edition: each group whose current usage exceeds the new count is listed for
                // removal. The VMware group is compared against the same CPU count as the CPU
                // group.
                case VersionTypes.Full:
                    // For example, 6 CPUs in use against 4 allowed lists the LinuxSockets name
                    // with the CPU unit.
                    if (currentCpuFeature != null && currentCpuFeature.CpusUsed > newLicensedCpuCount)
                    {
                        componentsToRemove.Add(GetLocalizedFeatureType(FeatureTypes.LinuxSockets));
                        pluralUnitName.Add(ixleVanCommonStrings.CPUsNoparen);
                    }

                    if (currentVMMFeature != null && currentVMMFeature.MachinesUsed > newLicensedVmCount)
                    {
                        componentsToRemove.Add(GetLocalizedFeatureType(FeatureTypes.MachinesVm));
                        pluralUnitName.Add(ixleVanCommonStrings.MachinesLower);
                    }
                
                    if (currentVMwareFeature != null && currentVMwareFeature.CpusUsed > newLicensedCpuCount)
                    {
                        componentsToRemove.Add(GetLocalizedFeatureType(FeatureTypes.RestoreVm));
                        pluralUnitName.Add(ixleVanCommonStrings.CPUsNoparen);
                    }
                    break;

                // Linux edition: only CPU usage is checked. Any existing machine or VMware group
                // is listed as a component the installed license includes.
                case VersionTypes.LinuxEdition:
                    if (currentCpuFeature != null && currentCpuFeature.CpusUsed > newLicensedCpuCount)
                    {
                        componentsToRemove.Add(GetLocalizedFeatureType(FeatureTypes.LinuxSockets));
                        pluralUnitName.Add(ixleVanCommonStrings.CPUsNoparen);
                    }

                    if (currentVMMFeature != null)
                    {
                        componentsToAdd.Add(GetLocalizedFeatureType(FeatureTypes.MachinesVm));
                    }
                
                    if (currentVMwareFeature != null)
                    {
                        componentsToAdd.Add(GetLocalizedFeatureType(FeatureTypes.RestoreVm));
                    }
                    break;

                // VMware edition: VMware CPU usage is checked. Existing CPU and machine groups are
                // listed as included components. Any other edition adds nothing, so the method
                // returns true.
                case VersionTypes.VMwareEdition:
                    if (currentVMwareFeature != null && currentVMwareFeature.CpusUsed > newLicensedCpuCount)
                    {
                        componentsToRemove.Add(GetLocalizedFeatureType(FeatureTypes.RestoreVm));
                        pluralUnitName.Add(ixleVanCommonStrings.CPUsNoparen);
                    }

                    if (currentCpuFeature != null)
                    {
                        componentsToAdd.Add(GetLocalizedFeatureType(FeatureTypes.LinuxSockets));
                    }

                    if (currentVMMFeature != null)
                    {
                        componentsToAdd.Add(GetLocalizedFeatureType(FeatureTypes.MachinesVm));
                    }
                    break;
            }

            // Duplicates are removed before formatting. If both the CPU and VMware groups exceed
            // the limit, the unit appears once while both component names stay listed.
            if (pluralUnitName.Count > 0 && componentsToRemove.Count > 0)
            {
                pluralUnitName = pluralUnitName.Distinct().ToList();
                componentsToRemove = componentsToRemove.Distinct().ToList();
                tempTxt = "\n\n" + string.Format(ixleVanCommonStrings.Thenumberofcpus, string.Join(", ", pluralUnitName.ToArray()), string.Join(", ", componentsToRemove.ToArray()));
            }

            if (componentsToAdd.Count > 0)
            {
                licenseTxt = "\n\n" + string.Format(ixleVanCommonStrings.Thecurrentlyinstalledlicenseincludes, string.Join(", ", componentsToAdd.ToArray()));
            }

            if (!string.IsNullOrEmpty(tempTxt) || !string.IsNullOrEmpty(licenseTxt))
            {
                // Both optional paragraphs, each starting with a blank line, fill the two
                // placeholders of the differences text, and the question is added at the end.
                string message = string.Format(ixleVanCommonStrings.ixleVanhasdetectedsignificantdifferences, tempTxt, licenseTxt);
                message += "\n\n" + ixleVanCommonStrings.ShouldixleVanAppliyNewLicense;

                DialogResult answer = MessageBox.Show(message, ixleVanCommonStrings.LicenseInformation, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                return answer == DialogResult.OK;
            }
            #endregion
            return true;
        }


        /// <summary>
        /// Handles both Apply and Save. Validation runs again on the stored path before import.
        /// ImportLicense returns components left without hosts, and a non-empty list produces an
        /// information box. Declining the warning skips the import but still resets the view below.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (NewLicenseIsAccepted(Presenter.ValidateLicenseFile(_selectedFile)))
                {

                    List<string> listOfCompsWithoutHosts = Presenter.ImportLicense(_selectedFile);

                    if (listOfCompsWithoutHosts != null)
                    {
                        string temp = string.Join(", ", listOfCompsWithoutHosts.ToArray());
                        if (!string.IsNullOrEmpty(temp))
                        {
                            string message = string.Format(ixleVanCommonStrings.NewLicenseWithLowerCount, temp) + "\n\n" + ixleVanCommonStrings.YouCanSelectHostsManually;
                            MessageBox.Show(message, ixleVanCommonStrings.LicenseInformation);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from validation or from the comparison, is shown,
                // logged twice and rethrown. The rethrow means the reset steps after the finally
                // block do not run.
                MessageBox.Show(ixleVanCommonStrings.ErrorApplyLicense);
                Logging.Logger.Get().WriteError(ixleVanCommonStrings.ErrorApplyLicense);
                Logging.Logger.Get().WriteError(ex);
                throw;
            }
            finally
            {
                // Restored in finally, so the wait cursor also ends when an exception escapes.
                Cursor.Current = Cursors.Default;
            }
            // Check if outter most parent = workspace
            if (_wizardWorkSpace != null) _wizardWorkSpace.IsCurrentPageDirty = false;

            // Reloads the current license and hides the preview. The path is cleared afterwards,
            // so another apply needs a new import.
            Initialize();
            _selectedFile = null;
        }

        /// <summary>
        /// Finds the wizard workspace again whenever the parent changes. Hosted in a
        /// WorkspaceDialogBox, OK is hidden and Cancel becomes Close; otherwise Cancel is given the
        /// Cancel dialog result.
        /// </summary>
        private void LicenseVerification_ParentChanged(object sender, EventArgs e)
        {
            _wizardWorkSpace = FindAncestor<Zalvitec.Windows.Forms.Workspaces.WizardWorkSpace>(this) as Zalvitec.Windows.Forms.Workspaces.WizardWorkSpace;
            if (FindRootParent(this) as WorkspaceDialogBox == null)
            {
                buttonCancel.DialogResult = DialogResult.Cancel;
            }
            else
            {
                buttonOK.Visible = false;
                buttonCancel.Text = ixleVanCommonStrings.AmpClose;
            }
        }

        /// <summary>
        /// Enter clicks Save inside a wizard page when it is enabled, otherwise Apply when it is
        /// enabled; all other keys get the default handling. Both buttons start disabled in the
        /// designer and are enabled only by a successful import.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                if (this.Parent.Parent is WizardPage && btnSave.Enabled)
                {
                    btnSave.PerformClick();
                    return true;
                }
                else
                {
                    if (buttonApply.Enabled)
                    {
                        buttonApply.PerformClick();
                        return true;
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Saves the setting at once. Click is raised after the box toggles, so Checked already
        /// holds the new value.
        /// </summary>
        private void ckDisplayForm_Clicked(object sender, EventArgs e)
        {
            if (sender is CheckBox)
            {
                Properties.Settings.Default.ShowLicenseExpiredForm = ((CheckBox)sender).Checked;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Load handler; it only asks the presenter to initialize.
        /// </summary>
        private void LicenseVerification_Load(object sender, EventArgs e)
        {
            Presenter.Initialize();
        }

        /// <summary>
        /// Releases the designer container before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. panel4 fills the view and holds the current-license group and panel3,
        /// and panel3 holds the supplemental message and the preview group. It wires Import, Apply,
        /// Save, the period label's TextChanged, Load and ParentChanged, and limits the file dialog
        /// to *.asc. Initialize replaces the texts set here with localized strings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseVerificationView));
            this.buttonImport = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.ofdLicenseBrowse = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxLicenseInfo = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.lblLinceseNo = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.listViewLicenseSummary = new Zalvitec.Windows.Forms.Controls.ListView(this.components);
            this.ckDisplayForm = new System.Windows.Forms.CheckBox();
            this.buttonApply = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.labelWarning = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.groupBoxNewLicenseInfo = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.btnSave = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.listViewTempVerification = new Zalvitec.Windows.Forms.Controls.ListView(this.components);
            this.panel4 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblSupplementalMessage = new Zalvitec.Windows.Forms.Controls.LinkLabel(this.components);
            this.lblLicenseProdAndType = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.lblLicensePeriod = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxLicenseInfo)).BeginInit();
            this.groupBoxLicenseInfo.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewLicenseSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxNewLicenseInfo)).BeginInit();
            this.groupBoxNewLicenseInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewTempVerification)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Location = new System.Drawing.Point(0, 64);
            this.GroupBox.Size = new System.Drawing.Size(509, 359);
            // 
            // Header
            // 
            this.Header.Description = "Update your product license using a valid license file.";
            this.Header.Image = Properties.Resources.Licensing32x32;
            this.Header.Size = new System.Drawing.Size(509, 64);
            this.Header.Title = "Product License";
            // 
            // Buttons
            // 
            this.Buttons.Location = new System.Drawing.Point(0, 423);
            this.Buttons.Size = new System.Drawing.Size(509, 48);
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImport.Location = new System.Drawing.Point(295, 97);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(205, 25);
            this.buttonImport.TabIndex = 2;
            this.buttonImport.Text = "&Import License File";
            this.buttonImport.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // ofdLicenseBrowse
            // 
            this.ofdLicenseBrowse.DefaultExt = "asc";
            this.ofdLicenseBrowse.Filter = "License files (*.asc)|*.asc";
            // 
            // groupBoxLicenseInfo
            // 
            this.groupBoxLicenseInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxLicenseInfo.ContentPadding.Bottom = 5;
            this.groupBoxLicenseInfo.ContentPadding.Left = 5;
            this.groupBoxLicenseInfo.ContentPadding.Right = 5;
            this.groupBoxLicenseInfo.ContentPadding.Top = 5;
            this.groupBoxLicenseInfo.Controls.Add(this.lblLicensePeriod);
            this.groupBoxLicenseInfo.Controls.Add(this.lblLicenseProdAndType);
            this.groupBoxLicenseInfo.Controls.Add(this.lblLinceseNo);
            this.groupBoxLicenseInfo.Controls.Add(this.panel2);
            this.groupBoxLicenseInfo.Location = new System.Drawing.Point(0, 0);
            this.groupBoxLicenseInfo.Margin = new System.Windows.Forms.Padding(0);
            this.groupBoxLicenseInfo.Name = "groupBoxLicenseInfo";
            this.groupBoxLicenseInfo.Size = new System.Drawing.Size(509, 180);
            this.groupBoxLicenseInfo.TabIndex = 3;
            this.groupBoxLicenseInfo.Text = "Current license information";
            // 
            // lblLinceseNo
            // 
            appearance1.ForeColor = System.Drawing.Color.DimGray;
            appearance1.TextVAlignAsString = "Middle";
            this.lblLinceseNo.Appearance = appearance1;
            this.lblLinceseNo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLinceseNo.Appearance.TextHAlign = Infragistics.Win.HAlign.Right;
            this.lblLinceseNo.Location = new System.Drawing.Point(255, 17);
            this.lblLinceseNo.Name = "lblLicenseInfo";
            this.lblLinceseNo.Size = new System.Drawing.Size(245, 15);
            this.lblLinceseNo.TabIndex = 11;
            this.lblLinceseNo.Text = "License Number:";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.listViewLicenseSummary);
            this.panel2.Controls.Add(this.ckDisplayForm);
            this.panel2.Controls.Add(this.buttonImport);
            this.panel2.Location = new System.Drawing.Point(3, 49);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(503, 125);
            this.panel2.TabIndex = 9;
            // 
            // listViewLicenseSummary
            // 
            this.listViewLicenseSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewLicenseSummary.Location = new System.Drawing.Point(3, 0);
            this.listViewLicenseSummary.Name = "listViewLicenseSummary";
            this.listViewLicenseSummary.Size = new System.Drawing.Size(497, 75);
            this.listViewLicenseSummary.TabIndex = 0;
            this.listViewLicenseSummary.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            // 
            // ckDisplayForm
            // 
            this.ckDisplayForm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckDisplayForm.AutoSize = true;
            this.ckDisplayForm.ForeColor = System.Drawing.Color.DimGray;
            this.ckDisplayForm.Location = new System.Drawing.Point(9, 78);
            this.ckDisplayForm.Name = "ckDisplayForm";
            this.ckDisplayForm.Size = new System.Drawing.Size(184, 17);
            this.ckDisplayForm.TabIndex = 10;
            this.ckDisplayForm.Text = "Display form when license expires";
            this.ckDisplayForm.UseVisualStyleBackColor = true;
            this.ckDisplayForm.Click += new System.EventHandler(this.ckDisplayForm_Clicked);
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.Enabled = false;
            this.buttonApply.Location = new System.Drawing.Point(425, 125);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 25);
            this.buttonApply.TabIndex = 5;
            this.buttonApply.Text = "&Apply";
            this.buttonApply.Visible = false;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // labelWarning
            // 
            this.labelWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance2.ForeColor = System.Drawing.Color.DimGray;
            appearance2.TextVAlignAsString = "Middle";
            this.labelWarning.Appearance = appearance2;
            this.labelWarning.Location = new System.Drawing.Point(3, 120);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(400, 40);
            this.labelWarning.TabIndex = 7;
            this.labelWarning.Text = "Note that applying a license with CPU count less than the current license could result in hosts becoming unlicensed.";
            this.labelWarning.Visible = false;
            // 
            // groupBoxNewLicenseInfo
            // 
            this.groupBoxNewLicenseInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxNewLicenseInfo.ContentPadding.Bottom = 5;
            this.groupBoxNewLicenseInfo.ContentPadding.Left = 5;
            this.groupBoxNewLicenseInfo.ContentPadding.Right = 5;
            this.groupBoxNewLicenseInfo.ContentPadding.Top = 5;
            this.groupBoxNewLicenseInfo.Controls.Add(this.buttonApply);
            this.groupBoxNewLicenseInfo.Controls.Add(this.btnSave);
            this.groupBoxNewLicenseInfo.Controls.Add(this.labelWarning);
            this.groupBoxNewLicenseInfo.Controls.Add(this.listViewTempVerification);
            this.groupBoxNewLicenseInfo.Location = new System.Drawing.Point(0, 0);
            this.groupBoxNewLicenseInfo.Name = "groupBoxNewLicenseInfo";
            this.groupBoxNewLicenseInfo.Size = new System.Drawing.Size(509, 173);
            this.groupBoxNewLicenseInfo.TabIndex = 8;
            this.groupBoxNewLicenseInfo.Text = "License information";
            this.groupBoxNewLicenseInfo.Visible = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(425, 125);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = "&Save";
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // listViewTempVerification
            // 
            this.listViewTempVerification.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewTempVerification.Location = new System.Drawing.Point(6, 16);
            this.listViewTempVerification.Name = "listViewTempVerification";
            this.listViewTempVerification.Size = new System.Drawing.Size(497, 75);
            this.listViewTempVerification.TabIndex = 1;
            this.listViewTempVerification.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.groupBoxLicenseInfo);
            this.panel4.Controls.Add(this.panel3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 64);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(509, 359);
            this.panel4.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblSupplementalMessage);
            this.panel3.Controls.Add(this.groupBoxNewLicenseInfo);
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.Location = new System.Drawing.Point(0, 185);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(509, 173);
            this.panel3.TabIndex = 10;
            // 
            // lblSupplementalMessage
            // 
            this.lblSupplementalMessage.Location = new System.Drawing.Point(7, 7);
            this.lblSupplementalMessage.Name = "lblSupplementalMessage";
            this.lblSupplementalMessage.Size = new System.Drawing.Size(483, 140);
            this.lblSupplementalMessage.TabIndex = 9;
            this.lblSupplementalMessage.TabStop = true;
            this.lblSupplementalMessage.Value = null;
            this.lblSupplementalMessage.Visible = false;
            // 
            // lblLicenseProdAndType
            // 
            appearance3.ForeColor = System.Drawing.Color.DimGray;
            appearance3.TextVAlignAsString = "Middle";
            this.lblLicenseProdAndType.Appearance = appearance3;
            this.lblLicenseProdAndType.Location = new System.Drawing.Point(4, 17);
            this.lblLicenseProdAndType.Name = "label1";
            this.lblLicenseProdAndType.Size = new System.Drawing.Size(250, 15);
            this.lblLicenseProdAndType.TabIndex = 12;
            this.lblLicenseProdAndType.Text = "License Type: ixleVan Pro";
            // 
            // lblLicensePeriod
            // 
            appearance4.ForeColor = System.Drawing.Color.DimGray;
            appearance4.TextVAlignAsString = "Middle";
            this.lblLicensePeriod.Appearance = appearance4;
            this.lblLicensePeriod.Location = new System.Drawing.Point(4, 32);
            this.lblLicensePeriod.Name = "label2";
            this.lblLicensePeriod.Size = new System.Drawing.Size(250, 15);
            this.lblLicensePeriod.TabIndex = 13;
            this.lblLicensePeriod.Text = "Remaining Days:";
            this.lblLicensePeriod.TextChanged += new System.EventHandler(this.ResetUpdatedLicenseLayout);
            // 
            // LicenseVerificationView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panel4);
            this.FormIcon = ((System.Drawing.Icon)(resources.GetObject("$this.FormIcon")));
            this.Name = "LicenseVerificationView";
            this.Size = new System.Drawing.Size(509, 471);
            this.Title = "License File";
            this.Load += new System.EventHandler(this.LicenseVerification_Load);
            this.ParentChanged += new System.EventHandler(this.LicenseVerification_ParentChanged);
            this.Controls.SetChildIndex(this.Buttons, 0);
            this.Controls.SetChildIndex(this.Header, 0);
            this.Controls.SetChildIndex(this.GroupBox, 0);
            this.Controls.SetChildIndex(this.panel4, 0);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxLicenseInfo)).EndInit();
            this.groupBoxLicenseInfo.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewLicenseSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxNewLicenseInfo)).EndInit();
            this.groupBoxNewLicenseInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewTempVerification)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
