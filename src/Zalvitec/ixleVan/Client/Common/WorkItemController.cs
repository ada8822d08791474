/*
 * Abstract base for controllers whose WorkItem is injected through the ServiceDependency
 * attribute. The explicit IWorkItemController.Run forwards to the abstract Run, so a call made
 * through the interface reaches the subclass override.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.Common
{
    public abstract class WorkItemController : IWorkItemController
    {
        #region Fields (1)

        protected WorkItem _workItem;

        #endregion Fields

        #region Properties (1)

        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return _workItem; }
            set { _workItem = value; }
        }

        #endregion Properties

        #region Methods (2)

        // Public Methods (1)

        public abstract void Run();

        // Private Methods (1)

        void IWorkItemController.Run()
        {
            Run();
        }

        #endregion Methods

    }
}
