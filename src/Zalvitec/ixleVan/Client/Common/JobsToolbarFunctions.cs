using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.Common
{
    /// <summary>
    /// The job template toolbar actions that My Jobs and the job list share: remove, enable and disable job templates.
    /// </summary>
    public static class JobsToolbarFunctions
    {
        /// <summary>
        /// Asks the user, then removes the job templates (a hybrid replication's snapshot goes with its template).
        /// </summary>
        public static void RemoveJobTemplate(IJobProvider jobService, IInventoryProvider inventoryService, List<JobTemplateDTO> jobTemplates)
        {
            if (jobTemplates == null || jobTemplates.Count == 0)
                return;

            string message = jobTemplates.Any(t => t.Type == JobTypes.Replication)
                                 ? ixleVanCommonStrings.ConfirmRemoveReplicationJobMessage
                                 : ixleVanCommonStrings.ConfirmRemoveJobMessage;
            message = string.Format(message ?? string.Empty, string.Join(", ", jobTemplates.Select(t => t.Name).ToArray()));
            if (MessageBox.Show(message, ixleVanCommonStrings.ConfirmRemoveJob, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            foreach (JobTemplateDTO jobTemplate in jobTemplates)
            {
                RemoveHybridReplicationSnapshot(inventoryService, jobTemplate);
                jobService.RemoveJobTemplate(jobTemplate.ID);
            }
        }

        /// <summary>
        /// Disables the job templates (a hybrid replication's snapshot is removed).
        /// </summary>
        public static void DisableJobs(IJobProvider jobService, IInventoryProvider inventoryService, List<JobTemplateDTO> jobTemplates)
        {
            if (jobTemplates == null)
                return;

            foreach (JobTemplateDTO jobTemplate in jobTemplates.Where(t => t.IsEnabled))
            {
                RemoveHybridReplicationSnapshot(inventoryService, jobTemplate);
                jobTemplate.IsEnabled = false;
                jobService.SaveJobTemplate(jobTemplate);
            }
        }

        /// <summary>
        /// Enables the job templates.
        /// </summary>
        public static void EnableJobs(IJobProvider jobService, IInventoryProvider inventoryService, List<JobTemplateDTO> jobTemplates)
        {
            if (jobTemplates == null)
                return;

            foreach (JobTemplateDTO jobTemplate in jobTemplates.Where(t => !t.IsEnabled))
            {
                jobTemplate.IsEnabled = true;
                jobService.SaveJobTemplate(jobTemplate);
            }
        }

        private static void RemoveHybridReplicationSnapshot(IInventoryProvider inventoryService, JobTemplateDTO jobTemplate)
        {
            ReplicationJobTemplateDTO replJob = jobTemplate as ReplicationJobTemplateDTO;
            if (replJob != null && replJob.ReplicationTechnologyType == ReplicationTechnologyTypes.HybridReplication)
            {
                InventoryNodeDTO node = inventoryService.FindNodeByIdentifierAndConnectionId(replJob.InventoryNodeVirtualizationObjectId, replJob.SourceConnectionId, true);
                if (node != null)
                    inventoryService.RemoveHybridReplicationSnapshot(node);
            }
        }
    }
}
