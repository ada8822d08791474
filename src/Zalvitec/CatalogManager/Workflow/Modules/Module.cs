/*
 * Non-generic base that the runner calls. Execute stores the step, lets the subclass check the
 * manifest type, and runs DoWork only when that check passes, logging start and finish.
 */
using Zalvitec.CatalogManager.Workflow.Config;
using Zalvitec.CatalogManager.Workflow.Manifest;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Modules
{
    public abstract class Module
    {
        protected WorkflowStep Step { get; private set; }

        public virtual bool Execute(WorkflowManifest manifest, WorkflowStep step)
        {
            this.Step = step;
            bool result = this.CastManifest(manifest);
            if (result)
            {
                Logger.Get().WriteDebug("Starting step '{0}'", Step.Name);
                result = DoWork();
                Logger.Get().WriteDebug("Finished step '{0}'", Step.Name);
            }
            return result;
        }

        protected abstract bool CastManifest(WorkflowManifest manifest);

        /// <summary>
        /// Overrides rely on Step and Manifest, which Execute sets before calling this.
        /// </summary>
        public abstract bool DoWork();
    }
}
