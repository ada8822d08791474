/*
 * Bundles a RepositoryTree node and a list of job templates as GenericWorkitemInputArgs input for
 * a work item. Both are set once in the constructor and keep the references passed in.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.RepositoryModule.EventArguments
{
    internal class RemoveRepoStartupArgs : GenericWorkitemInputArgs
    {
        public RepositoryTree Tree { get; private set; }
        public List<JobTemplateDTO> JobList { get; private set; }

        public RemoveRepoStartupArgs(RepositoryTree tree, List<JobTemplateDTO> jobList)
        {
            Tree = tree;
            JobList = jobList;
        }
    }
}
