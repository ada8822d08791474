/*
 * Decides whether the next backup must be a full one, returning a flags value that starts at None
 * and gains one bit for each relevant setting that differs between the current template and the
 * template behind the last save point. The task overload looks up both templates through the job
 * factory by the JobTemplateID stored in each manifest, then hands them to the template overload,
 * which does the comparison. A missing task, save point or manifest stops early with
 * ForceFullYesNoPriorBackup.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    public class BackupPolicyBE : IBackupPolicy
    {
        private readonly IJobFactory _jobFactory;

        public BackupPolicyBE(IJobFactory jobFactory)
        {
            _jobFactory = jobFactory;
        }

        #region Implementation of IBackupPolicy

        public ForceBackupCases GetForceBackupCases(IBackupJobTaskBE currentTask)
        {
            // Without a task or a prior save point there is nothing to compare against, so a full
            // backup is required.
            if (currentTask == null || currentTask.LastSavePoint == null)
                return ForceBackupCases.ForceFullYesNoPriorBackup;

            ISavePointBE lastSavePoint = currentTask.LastSavePoint;
            if (lastSavePoint.Manifest == null || currentTask.TaskManifest == null)
                return ForceBackupCases.ForceFullYesNoPriorBackup;

            // Rehydrate BackupJobTemplates from the stored manifests
            //This will let us know if BackupJobTemplates are either savepoints or templates
            IBackupJobTemplateBE currentTaskTemplate = _jobFactory.GetBackupJobTemplateByVersionID(currentTask.TaskManifest.JobTemplateID);
            IBackupJobTemplateBE priorTaskTemplate = _jobFactory.GetBackupJobTemplateByVersionID(lastSavePoint.Manifest.JobTemplateID);
            return GetForceBackupCases(currentTaskTemplate, priorTaskTemplate);
        }

        public ForceBackupCases GetForceBackupCases(IBackupJobTemplateBE currentTemplate, IBackupJobTemplateBE priorTemplate)
        {
            // Reasons accumulate with |=, so several can be reported at once; for example, changed
            // compression plus changed disks yields ForceFullForCompressionChanged |
            // ForceFullForDisksChanged. None means no setting forces a full backup.
            ForceBackupCases forceBackupCase = ForceBackupCases.None;

            if (currentTemplate == null)     //!! Shouldn't ever happen !!
                return ForceBackupCases.ForceFullForInvalidSavePoint;

            if (priorTemplate == null)
                return ForceBackupCases.ForceFullYesNoPriorBackup;

            if (currentTemplate.SpaceSavingTechnologyTypes != priorTemplate.SpaceSavingTechnologyTypes)
                forceBackupCase |= ForceBackupCases.ForceFullForSpaceSavingChanged;

            if (currentTemplate.UseCompression != priorTemplate.UseCompression)
                forceBackupCase |= ForceBackupCases.ForceFullForCompressionChanged;

            // Repositories are compared by the IDs of their DTOs rather than by the repository
            // objects themselves.
            if (!ShallowListsAreEqual(currentTemplate.IncludedRepositories.ToDTOs().ConvertAll(input => input.ID),
                priorTemplate.IncludedRepositories.ToDTOs().ConvertAll(input => input.ID)))
                forceBackupCase |= ForceBackupCases.ForceFullForRepositoryChange;

            if (!ShallowListsAreEqual(currentTemplate.IncludedDisks, priorTemplate.IncludedDisks))
                forceBackupCase |= ForceBackupCases.ForceFullForDisksChanged;

            // Only switching quiescing on forces a full backup; turning it off, relative to a
            // quiesced prior template, leaves this bit clear.
            if (currentTemplate.EnableQuiescing && currentTemplate.EnableQuiescing != priorTemplate.EnableQuiescing)
                forceBackupCase |= ForceBackupCases.ForceFullForChangedToQuiesced;

            return forceBackupCase;
        }

        #endregion Implementation of IBackupPolicy

        #region Helper Methods

        /// <summary>
        /// The lists count as equal when their counts match and every element of y is found in x,
        /// so order is ignored; for example, [1,2,3] and [3,1,2] compare equal.
        /// </summary>
        private static bool ShallowListsAreEqual<T>(ICollection<T> x, IList<T> y)
        {
            if (x.Count != y.Count)
                return false;

            for (int i = 0; i < x.Count; i++)
            {
                if (!x.Contains(y[i]))
                    return false;
            }

            return true;
        }
        #endregion Helper Methods
    }
}
