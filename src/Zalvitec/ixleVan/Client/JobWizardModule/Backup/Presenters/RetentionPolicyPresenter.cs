/*
 * Maps the backup wizard's retention-policy page onto the active backup job template. Each
 * property reads and writes a template field directly, so the page keeps no copy of its own.
 * Initialize fills in defaults only for a new job whose save-point count is still -1, and leaves a
 * job opened in the edit wizard untouched.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Presenters
{
    public class RetentionPolicyPresenter : WizardPagePresenter
    {
        #region Constructors

        [InjectionConstructor]
        public RetentionPolicyPresenter([ServiceDependency] WorkItem workItem)
            : base (workItem)
        {
            // Registers the presenter in the work item's item collection as soon as it is
            // constructed.
            _workItem.Items.Add(this);
        }

        #endregion Constructors

        #region Properties
        internal IRetentionPolicyView View
        {
            set { _view = value; }
        }

        public int ThresholdCount
        {
            get { return (BackupJobTemplate.SpaceSavingCountThreshold); }
            set { BackupJobTemplate.SpaceSavingCountThreshold = value; }
        }

        public int SavePointCount
        {
            get { return BackupJobTemplate.RetentionPolicySavePoints; }
            set { BackupJobTemplate.RetentionPolicySavePoints = value; }
        }

        public int ThresholdSize
        {
            get { return BackupJobTemplate.SpaceSavingPercentSizeThreshold; }
            set { BackupJobTemplate.SpaceSavingPercentSizeThreshold = value; }
        }

        public Facade.Jobs.SpaceSavingTechnologyTypes SpaceSavingTechnology
        {
            get { return BackupJobTemplate.SpaceSavingTechnologyTypes; }
            set { BackupJobTemplate.SpaceSavingTechnologyTypes = value; }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Defaults are 7 save points, a threshold count of 6, a size threshold of 50 and no
        /// space-saving technology. Each assignment goes straight through to the template.
        /// </summary>
        public void resetToDefaultSettings()
        {
            ThresholdCount = (6);
            ThresholdSize = (50);
            SavePointCount = (7);
            SpaceSavingTechnology = Facade.Jobs.SpaceSavingTechnologyTypes.None;
        }

        internal void Initialize()
        {
            // This is skipped in the edit wizard, so a saved job's policy is never overwritten. A
            // save-point count of -1 marks a policy that has never been set, so any other value,
            // including 0, keeps the existing settings.
            if (!jobWizardInitializationService.IsEditWizard)
            {
                //if the retention policy has never been touched
                //ie. when a new job is created.
                if ((JobTemplate as BackupJobTemplateDTO).RetentionPolicySavePoints == -1)
                {
                    resetToDefaultSettings();
                }
            }
        }
        #endregion Methods
    }
}
