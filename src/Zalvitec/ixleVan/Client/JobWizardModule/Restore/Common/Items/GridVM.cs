/*
 * The top level of the savepoint hierarchy: one machine name and repository, holding
 * GridRootSavepoint rows that in turn hold GridSavepoint rows.
 */
using System.ComponentModel;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items
{
    public class GridVM
    {
        /// <summary>
        /// Starts empty, so roots can be added straight away.
        /// </summary>
        private BindingList<GridRootSavepoint> _rootSpts = new BindingList<GridRootSavepoint>();

        public GridVM(string vmName, RepositoryDTO repo)
        {
            Name = vmName;
            Repository = repo;
        }

        public string Name { get; private set; }
        /// <summary>
        /// Needs Repository to be set.
        /// </summary>
        public string RepositoryName { get { return Repository.Name; } }
        public RepositoryDTO Repository { get; set; }
        public BindingList<GridRootSavepoint> RootSavePoints
        {
            get
            {
                return _rootSpts;
            }
            set
            {
                _rootSpts = value;
            }
        }
    }
}
