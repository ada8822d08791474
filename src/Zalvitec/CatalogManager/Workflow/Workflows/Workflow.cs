/*
 * Runs a configured list of steps against a manifest, creating each step's module through the
 * module factory and stopping at the first step that fails. An abort flag, guarded by a lock so
 * another thread can set it, halts the forward run before its next step, and the rollback steps
 * then run. Rollback ignores the flag and stops only when a rollback step fails.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Zalvitec.CatalogManager.Workflow.Config;
using Zalvitec.CatalogManager.Workflow.Modules;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow.Workflows
{
    using Manifest;

    class Workflow : IWorkflow
    {
        private readonly Object _abortLock = new Object();
        private bool _aborted;

        public Workflow(WorkflowConfig config, IModuleFactory moduleFactory)
        {
            Config = config;
            ModuleFactory = moduleFactory;
        }

        protected Boolean Aborted
        {
            get { lock (_abortLock) { return _aborted; } }
            // Setting false is ignored, so once aborted a workflow stays aborted and later runs
            // stop before their first step.
            set { if (value == true) { lock (_abortLock) { _aborted = true; } } }
        }

        public WorkflowConfig Config { get; private set; }
        protected IModuleFactory ModuleFactory { get; private set; }

        public void Abort()
        {
            Aborted = true;
        }

        public Boolean Run(WorkflowManifest manifest)
        {
            // The rollback steps run only when the run was aborted, not when a step fails, and
            // their result is discarded; the caller gets the forward result.
            Boolean result = RunSteps(manifest, Config.Steps, () => Aborted);

            if (Aborted)
            {
                Rollback(manifest);
            }

            return result;
        }

        public Boolean Rollback(WorkflowManifest manifest)
        {
            return RunSteps(manifest, Config.RollbackSteps, () => false);
        }

        /// <summary>
        /// Returns false when a step has no module type, its module cannot be created, or its
        /// Execute fails; it returns true when all steps succeed or when shouldStop breaks the
        /// loop, so an aborted run can report true.
        /// </summary>
        private bool RunSteps(WorkflowManifest manifest, ArrayList steps, Func<Boolean> shouldStop)
        {
            foreach (WorkflowStep step in steps)
            {
                Stopwatch stepStopwatch = new Stopwatch();

                if (step.ModuleType == null)
                {
                    Logger.Get().WriteError("Fully qualified assembly name not properly specified. Step name: {0}", step.Name);
                    return false;
                }

                Module module = null;

                try
                {
                    module = ModuleFactory.CreateModule(step.ModuleType);
                }
                catch (Exception e)
                {
                    Logger.Get().WriteError("Unable to load module of type '{0}'", e, step.ModuleType);
                }

                // A factory exception is logged above and leaves module null, which ends the run
                // as a failure.
                if (module == null)
                {
                    return false;
                }

                // Checked after the module is created and before it executes, so an abort still
                // costs one module creation but skips that step.
                if (shouldStop())
                {
                    break;
                }

                Logger.Get().WriteDebug("Executing " + step.Name);

                // Execute step
                stepStopwatch.Start();
                Boolean success = module.Execute(manifest, step);
                stepStopwatch.Stop();

                Logger.Get().WriteDebug(step.Name + " is complete. Elapsed time: {0}", stepStopwatch.Elapsed);

                if (!success)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
