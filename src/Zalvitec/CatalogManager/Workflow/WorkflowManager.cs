/*
 * Runs catalog workflows one at a time on a background thread, fed by two queues: one of delete
 * manifests and one of save and activate manifests. Manage calls from other threads enqueue
 * manifests, and a delete first prunes pending save and activate entries that refer to the deleted
 * catalog cabinet IDs. Start launches the queue runner. On each pass it runs at most one delete
 * item and then one save item, removes each item after its run whether the run succeeded or threw,
 * and then sleeps. Stop sets a shared flag that the runner checks at the top of each pass, and it
 * aborts the workflow that is running. Each run builds a workflow from the manifest through the
 * factory and rolls it back when Run reports failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zalvitec.CatalogManager.CoreLibrary.Collections;
using Zalvitec.CatalogManager.Workflow.Manifest;
using Zalvitec.CatalogManager.Workflow.Workflows;
using Zalvitec.Logging;

namespace Zalvitec.CatalogManager.Workflow
{
    public class WorkflowManager : IWorkflowManager
    {
        private readonly IManifestFactory _manifestFactory;
        /// <summary>
        /// Pause in milliseconds between runner passes, passed to Thread.Sleep; with 0 the runner
        /// only yields between passes.
        /// </summary>
        private readonly int _sleepTime;
        private readonly IWorkflowFactory _workflowFactory;
        private readonly IQueueFactory _queueFactory;
        protected readonly object _abortLock = new object();
        /// <summary>
        /// Written by Start and Stop and read by the runner thread, each time under _abortLock.
        /// </summary>
        protected bool _abort;
        protected IQueue<DeleteManifest> _deleteQueue;
        protected Thread _queueRunnerThread;
        /// <summary>
        /// Set by the runner thread while a workflow runs so that Stop, on another thread, can
        /// abort it.
        /// </summary>
        private IWorkflow _runningWorkflow;
        protected IQueue<WorkflowManifest> _saveQueue;

        public WorkflowManager(IWorkflowFactory workflowFactory, IManifestFactory manifestFactory, IQueueFactory queueFactory, int sleepTime)
        {
            _workflowFactory = workflowFactory;
            _manifestFactory = manifestFactory;
            _queueFactory = queueFactory;
            _sleepTime = sleepTime;

            // Queues come from a virtual hook so that a subclass can supply its own.
            InitializeQueues();
        }

        #region IWorkflowManager Members

        public void Start()
        {
            Logger.Get().WriteDebug("Staring workflow manager");

            lock (_abortLock)
                _abort = false;

            Logger.Get().WriteDebug("Starting queue runner");
            // Each Start creates a new runner thread; as a background thread it does not keep the
            // process alive.
            _queueRunnerThread = new Thread(QueueRunner) {Name = String.Format("QueueRunner"), IsBackground = true};
            _queueRunnerThread.Start();
            Logger.Get().WriteDebug("Queue runner started");
        }

        public void Stop()
        {
            Logger.Get().WriteDebug("Stopping workflow manager");

            lock(_abortLock)
                _abort = true;

            // The flag alone is seen only between passes, so the running workflow is also aborted
            // to end the current run.
            if(_runningWorkflow !=null)
            {
                _runningWorkflow.Abort();
            }

            Logger.Get().WriteDebug("Workflow manager stopped");
        }
        #endregion

        #region Manage Methods
        /// <summary>
        /// Each Manage overload returns true once the manifest is queued; the workflow itself runs
        /// later on the runner thread.
        /// </summary>
        public bool Manage(SaveManifest manifest)
        {
            _saveQueue.Enqueue(manifest);

            Logger.Get().WriteMessage("Workflow Manager: Enqueued Save Workflow.");
            return true;
        }

        public bool Manage(ActivateManifest workflow)
        {
            Logger.Get().WriteMessage("Workflow Manager: Enqueued Activate Workflow.");
            _saveQueue.Enqueue(workflow);
            return true;
        }

        public bool Manage(DeleteManifest manifest)
        {
            // Pruning happens before the delete is queued, so saves and activations still waiting
            // for the deleted catalogs are dropped rather than run later.
            RemoveDeletedManifestsFromQueue(manifest);
            Logger.Get().WriteMessage("Workflow Manager: Enqueued Delete Workflow.");
            _deleteQueue.Enqueue(manifest);
            return true;
        }

        public IEnumerable<string> QueueContent()
        {
            var toReturn = new List<string>();
            // Deletes are listed first, the same order in which the runner takes them on each
            // pass.
            toReturn.AddRange(_deleteQueue.Select(manifest => manifest.ToString()));
            toReturn.AddRange(_saveQueue.Select(manifest => manifest.ToString()));
            return toReturn;
        }
        #endregion

        protected virtual void InitializeQueues()
        {
            _deleteQueue = _queueFactory.CreateWorkflowQueue<DeleteManifest>("Delete");
            _saveQueue = _queueFactory.CreateWorkflowQueue<WorkflowManifest>("Save");
        }

        private void RemoveDeletedManifestsFromQueue(DeleteManifest manifest)
        {
            if (_saveQueue.Empty()) return;

            // the queue runner dequeues the head it ran: turn the queue round only between its runs
            lock (_saveQueue)
            foreach (WorkflowManifest queueManifest in _saveQueue.ToList())
            {
                // The queue is turned round once: each head is dequeued and put back at the tail
                // only if it survives. For example, [Save(A), Activate{A,B}, Save(C)] with a
                // delete of {A} becomes [Activate{B}, Save(C)], in the same order. An item that
                // matches neither helper is not put back.
                _saveQueue.Dequeue();
                RemoveDeletedSaveManifestsFromQueue(queueManifest, manifest);
                RemoveDeletedActivateManifestsFromQueue(queueManifest, manifest);
            }
        }

        private void RemoveDeletedActivateManifestsFromQueue(WorkflowManifest queueManifest, DeleteManifest manifest)
        {
            var activateManifest = queueManifest as ActivateManifest;
            if (activateManifest == null) return;

            // The deleted IDs are removed from the activation's own ID list, and the activation is
            // kept only if some IDs remain.
            foreach (Guid catalogCabinetId in manifest.CatalogCabinetIDs)
                activateManifest.CatalogCabinetIDs.Remove(catalogCabinetId);

            if(activateManifest.CatalogCabinetIDs.Count>0)
                _saveQueue.Enqueue(activateManifest);
        }

        private void RemoveDeletedSaveManifestsFromQueue(WorkflowManifest queueManifest, DeleteManifest manifest)
        {
            var saveManifest = queueManifest as SaveManifest;
            if (saveManifest == null) return;

            foreach (Guid catalogCabinetId in manifest.CatalogCabinetIDs)
            {
                // A save whose catalog ID is among the deleted IDs is dropped by returning before
                // it is re-enqueued.
                if (saveManifest.Descriptor.CatalogID == catalogCabinetId)
                    return;
            }

            _saveQueue.Enqueue(saveManifest);
        }

        private void QueueRunner()
        {
            Logger.Get().EnterThread("QueueRunner");

            while (true)
            {
                try
                {
                    lock (_abortLock)
                        if (_abort)
                            break;

                    if (_deleteQueue.Empty())
                    {
                        _deleteQueue.Union((IEnumerable<DeleteManifest>)((IEnumerable<DeleteManifest>)_deleteQueue).GetEnumerator());
                    }
                    else
                        try
                        {
                            Logger.Get().WriteDebug("Running delete task");
                            // Peek leaves the item at the head while it runs, so QueueContent
                            // still shows it. It is dequeued afterwards, and also when RunWorkflow
                            // throws, so a failing item is not retried.
                            RunWorkflow(_deleteQueue.Peek());
                            Logger.Get().WriteDebug("Finished running delete task");
                            _deleteQueue.Dequeue();
                        }
                        catch (Exception)
                        {
                            _deleteQueue.Dequeue();
                            Logger.Get().WriteError("Error processing delete queue. Item removed");
                        }

                    if (_saveQueue.Empty())
                        _saveQueue.Union((IEnumerable<WorkflowManifest>)((IEnumerable<WorkflowManifest>)_saveQueue).GetEnumerator());
                    else lock (_saveQueue)
                        try
                        {
                            Logger.Get().WriteDebug("Running save task");
                            // The save runs while holding the queue lock, so pruning by a
                            // concurrent delete waits until this item has been dequeued.
                            RunWorkflow(_saveQueue.Peek());
                            Logger.Get().WriteDebug("Finished running save task");
                            _saveQueue.Dequeue();
                        }
                        catch (Exception)
                        {
                            _saveQueue.Dequeue();
                            Logger.Get().WriteError("Error processing save queue. Item removed.");
                        }

                    // Without this pause, a pass with both queues empty would loop again at once.
                    Thread.Sleep(_sleepTime);
                }
                catch (Exception e)
                {
                    // Any other error is logged and the loop goes on, so only the abort flag ends
                    // the thread.
                    Logger.Get().WriteError("Queue Runner exception:{0}", e.Message);
                    Logger.Get().WriteError(e);
                }
            }

            Logger.Get().LeaveThread("QueueRunner");
        }

        private bool RunWorkflow(WorkflowManifest manifest)
        {
            Logger.Get().EnterMethod("RunWorkflow");
            try
            {
                Logger.Get().WriteObject(manifest.GetType().FullName, manifest, true);
                IWorkflow workflow = _workflowFactory.CreateWorkflowFromManifest(manifest);
                
                Logger.Get().WriteObject(manifest.GetType().FullName, workflow, true);

                // This must be set before Run so that Stop can reach the workflow during the run.
                _runningWorkflow = workflow;
                Logger.Get().WriteDebug("Starting workflow");
                bool success = workflow.Run(manifest);

                Logger.Get().WriteDebug("Workflow execution return '{0}'", success.ToString());

                if (!success)
                {
                    Logger.Get().WriteDebug("Starting workflow rollback");
                    // The rollback's result replaces the run's result, so a failed run with a good
                    // rollback returns true.
                    success = workflow.Rollback(manifest);
                    Logger.Get().WriteDebug("Workflow rollback returned '{0}'", success.ToString());
                }

                _runningWorkflow = null;
                return success;
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("RWF exception:{0}", e.Message);
                Logger.Get().WriteError(e);
                // Rethrowing lets the runner's catch dequeue the item and log it.
                throw;
            }
            finally
            {
                Logger.Get().LeaveMethod("RunWorkflow");
            }
        }
    }
}
