/*
 * Shows a wizard page where the user picks differential or hybrid replication and stores the
 * choice in the work item's replication job template. The container injects the work item through
 * the constructor and a new presenter through the Presenter setter, which links the presenter back
 * to this view. Load initializes the presenter, and each forward arrival reruns SetupEdit to
 * decide which radio buttons are enabled and checked. The CheckedChanged handler of whichever
 * button becomes checked writes its type into the template.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Presenters;
using Zalvitec.ixleVan.Facade.Jobs;
using Wizard = Zalvitec.Windows.Forms.Wizard;


namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Views
{
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;
    using Zalvitec.ixleVan.Localization;
    using Zalvitec.ixleVan.Localization.Properties;
    using Zalvitec.Windows.Forms.Wizard;


    [SmartPart]
    public partial class ReplTypeSelectView : WizardPage, IReplTypeSelectView
    {
        /// <summary>
        /// Set only through the injected Presenter property; Load and SetupEdit use it, so
        /// injection has to happen before the page loads.
        /// </summary>
        private ReplTypeSelectPresenter _presenter;
        /// <summary>
        /// The injected WorkItem cast to IReplicationWorkItem; SetupEdit and CloseFromNext cast it
        /// again to ReplWorkItemBase for the ESXi checks and the closing calls.
        /// </summary>
        private readonly IReplicationWorkItem _workItem;

        [CreateNew]
        public ReplTypeSelectPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public ReplTypeSelectView([ServiceDependency] WorkItem workItem)
        {
            InitializeComponent();

            // Replace the designer's placeholder descriptions with each replication type's
            // readable description.
            label1.Text = ReadableDescriptionAttribute.GetDescription(ReplicationTechnologyTypes.Differential);
            label3.Text = ReadableDescriptionAttribute.GetDescription(ReplicationTechnologyTypes.HybridReplication);

            _workItem = workItem as IReplicationWorkItem;

            // Load prepares the presenter and the default type, ShowFromNext rebuilds the radio
            // state, and CloseFromNext runs the work item's follow-up calls.
            Load += ReplModeSelectViewLoad;
            ShowFromNext += ReplModeSelectViewShowFromNext;
            ShowFromBack += ReplModeSelectViewShowFromBack;
            CloseFromNext += ReplModeSelectViewCloseFromNext;

            AccessibleName = ixleVanCommonStrings.ReplicationMode_TitleMode;
            AccessibleDescription = ixleVanCommonStrings.ReplicationMode_TitleDesc;

            groupBox1.Text = ixleVanCommonStrings.ReplicationMode_GrpTitle;
            radioDiffReplication.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.ReplicationMode_Diff;
            radioHybridReplication.Text = ixleVanCommonStrings.ReplicationMode_Hybrid;
        }

        /// <summary>
        /// Builds the ESXi message from the source and target hosts, then sets the radio buttons
        /// for edit or new mode; a button that becomes checked here raises its CheckedChanged
        /// handler, which updates the template.
        /// </summary>
        private void SetupEdit()
        {
            ReplWorkItemBase workItemBase = ((ReplWorkItemBase)_workItem);
            bool isSourceESXi = workItemBase.HostIsESXi(workItemBase.SourceHostProductLineId);
            bool isTargetESXi = workItemBase.HostIsESXi(_workItem.TargetHostSystemNodeDTO.ProductLineId);
            // Encodes the host pair as 0 (neither ESXi), 1 (source only), 2 (target only) or 3
            // (both); for example, an ESXi source with a non-ESXi target gives 1 and shows the
            // source message.
            int selection = isSourceESXi && isTargetESXi ? 3 : isSourceESXi ? 1 : isTargetESXi ? 2 : 0;
            switch (selection)
            {
                case 1:
                    label5.Text = ixleVanCommonStrings.HybridReplicationDisabledSource;
                    break;
                case 2:
                    label5.Text = ixleVanCommonStrings.HybridReplicationDisabledTarget;
                    break;
                case 3:
                    label5.Text = ixleVanCommonStrings.HybridReplicationDisabledBoth;
                    break;
                default:
                    label5.Text = string.Empty;
                    break;
            }

            // In edit mode a hybrid job keeps hybrid only while the template's target host name
            // still matches the original, otherwise both buttons end up disabled; a non-hybrid job
            // gets hybrid disabled and unchecked.
            if (workItemBase.IsInEditMode)
            {
                if (_presenter.OriginalReplType == ReplicationTechnologyTypes.HybridReplication.ToString())
                {
                    radioDiffReplication.Enabled = false;
                    radioDiffReplication.Checked = false;

                    if (_presenter.OriginalHostName == _workItem.ReplicationJobTemplate.TargetHostName)
                    {
                        radioHybridReplication.Enabled = true;
                        radioHybridReplication.Checked = true;
                    }
                    else
                    {
                        radioHybridReplication.Enabled = false;
                        radioHybridReplication.Checked = false;
                    }
                }
                else
                {
                    radioHybridReplication.Enabled = false;
                    radioHybridReplication.Checked = false;
                }
            }
            else
            {
                radioDiffReplication.Enabled = true;
                // An empty message means neither host is ESXi, so hybrid is offered and the
                // template's current type is reselected; otherwise differential is forced and
                // hybrid stays disabled.
                if (label5.Text.Equals(string.Empty))
                {
                    radioHybridReplication.Enabled = true;

                    // On New viewing Select Last chose Type.
                    switch (_workItem.ReplicationJobTemplate.ReplicationTechnologyType)
                    {
                        case ReplicationTechnologyTypes.Differential:
                            radioDiffReplication.Checked = true;
                            break;
                        case ReplicationTechnologyTypes.HybridReplication:
                            radioHybridReplication.Checked = true;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    radioDiffReplication.Checked = true;
                    //disable hybrid check box 
                    radioHybridReplication.Enabled = false;
                }
                
            }

        }

        private void ReplModeSelectViewShowFromBack(object sender, EventArgs e)
        {
        }

        private void ReplModeSelectViewLoad(object sender, EventArgs e)
        {
            _presenter.Initialize();

            // New jobs start as differential; edit mode keeps the type already in the template.
            if (!_workItem.IsInEditMode)
            {
                _workItem.ReplicationJobTemplate.ReplicationTechnologyType = ReplicationTechnologyTypes.Differential;
            }
        }

        /// <summary>
        /// Runs when the user leaves the page with Next.
        /// </summary>
        private void ReplModeSelectViewCloseFromNext(object sender, PageEventArgs e)
        {
            ((ReplWorkItemBase)_workItem).RetrieveTransportFailoverList();
            ((ReplWorkItemBase)_workItem).CheckVirtualAppliance();
        }

        private void ReplModeSelectViewShowFromNext(object sender, EventArgs e)
        {
            SetupEdit();
        }

        /// <summary>
        /// Only the button that becomes checked writes to the template, so the unchecking event of
        /// the other button leaves the stored type as it is.
        /// </summary>
        private void RadioDiffReplicationCheckedChanged(object sender, EventArgs e)
        {
            if (radioDiffReplication.Checked)
            {
                _workItem.ReplicationJobTemplate.ReplicationTechnologyType =
                    ReplicationTechnologyTypes.Differential;
            }
        }

        private void RadioHybridReplicationCheckedChanged(object sender, EventArgs e)
        {
            if (radioHybridReplication.Checked)
            {
                _workItem.ReplicationJobTemplate.ReplicationTechnologyType =
                    ReplicationTechnologyTypes.HybridReplication;
            }
        }

        /// <summary>
        /// Disabling the group box disables every radio button and label inside it at once.
        /// </summary>
        public void DisableControls()
        {
            groupBox1.Enabled = false;
        }

        public void EnableControls()
        {
            groupBox1.Enabled = true;
        }
    }
}
