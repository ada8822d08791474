/*
 * Holds job tasks in two places: a priority queue that Dequeue takes from, and a deferred list
 * that Defer appends to and Flush moves into the queue in one step. Enqueue stamps each task with
 * int.MaxValue. Defer gives a task that still carries that stamp a number from a descending
 * counter, so deferred tasks get priorities in the order they were first deferred. Discard and
 * IsQueued look in the deferred list first and then in the queue.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Domain.Queues;
using System.Linq;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    public class JobTaskQueue : IQueuer
    {
        #region Public Fields

        public JobTaskQueue()
        {
            _queuePriorityCount = _queueProritySeed;
        }

        public int TotalCount
        {
            get
            {
                int result;

                lock (_queueLock)
                {
                    lock (_deferLock)
                    {
                        result = _queue.Count + _deferredTasks.Count;

                        // Apart from Defer reaching zero, this is the only place the counter
                        // restarts, so numbering resumes at int.MaxValue - 1 only after TotalCount
                        // is read while both are empty.
                        if (result == 0)
                            //valid for both queue and deferred code
                            _queuePriorityCount = _queueProritySeed;
                    }
                }

                return result;
            }
        }

        public int QueueCount
        {
            get
            {
                int result;

                lock (_queueLock)
                {
                    result = _queue.Count;
                }
                return result;
            }
        }

        public int DeferredCount
        {
            get
            {
                int result;

                lock (_deferLock)
                {
                    result = _deferredTasks.Count;
                }
                return result;
            }
        }
        #endregion Public Fields

        #region Public Methods

        public void Enqueue(IQueueTask queueTask)
        {
            lock (_queueLock)
            {
                // Any earlier priority is overwritten, which marks the task as not yet deferred
                // for Defer.
                queueTask.Priority = int.MaxValue;
                _queue.Add(queueTask, queueTask.Priority);
            }
        }

        public void Defer(IQueueTask queueTask)
        {
            lock (_deferLock)
            {
                // Assigned numbers run from the seed down to 1; once 1 has been used the counter
                // is 0, and the next defer restarts at the seed.
                if (_queuePriorityCount <= 0)
                    _queuePriorityCount = _queueProritySeed;

                // A task deferred again keeps its first number. Example: with the counter at
                // int.MaxValue - 1, two fresh tasks get int.MaxValue - 1 and int.MaxValue - 2,
                // leaving the counter at int.MaxValue - 3.
                if (queueTask.Priority == int.MaxValue)
                {
                    queueTask.Priority = _queuePriorityCount;
                    --_queuePriorityCount;
                }

                _deferredTasks.Add(queueTask);
            }
        }

        public IQueueTask Discard(Guid taskID)
        {
            lock (_queueLock)
            {
                lock (_deferLock)
                {
                    if (_deferredTasks.Count > 0)
                    {
                        // The deferred list yields the task only when exactly one entry has the
                        // ID; with none or several, the queue is searched instead.
                        int deferredFound =
                            _deferredTasks.Where(iqt => iqt.ID == taskID).Count();

                        if (deferredFound == 1)
                        {
                            IQueueTask queueTask = _deferredTasks.Where(iqt => iqt.ID == taskID).FirstOrDefault();
                            _deferredTasks = _deferredTasks.Where(iqt => iqt.ID != taskID).ToList();
                            return queueTask;
                        }
                    }
                }

                // Cycles through the queue once: each task is removed and, unless it matches,
                // added back, so a match is returned without being re-added.
                int queueCount = _queue.Count;
                int index = 0;

                while (queueCount > 0 && index < queueCount)
                {
                    IQueueTask queueTask = _queue.Remove();

                    if (queueTask.ID == taskID)
                    {
                        return queueTask;
                    }
                    else
                    {
                        _queue.Add(queueTask);
                    }

                    ++index;
                }
            }

            return null;
        }

        public bool IsQueued(Guid taskID)
        {
            lock (_queueLock)
            {
                lock (_deferLock)
                {
                    if (_deferredTasks.Count > 0)
                    {
                        int deferredFound =
                            _deferredTasks.Where(iqt => iqt.ID == taskID).Count();

                        if (deferredFound == 1)
                            return true;
                    }

                    // Drains the queue into jtList until the ID appears or Remove yields null,
                    // then adds every drained task back.
                    List<IQueueTask> jtList = new List<IQueueTask>();
                    IQueueTask queueTask = _queue.Remove();

                    while (queueTask != null)
                    {
                        jtList.Add(queueTask);

                        if (queueTask.ID != taskID)
                        {
                            queueTask = _queue.Remove();
                        }
                        else
                        {
                            foreach (IQueueTask jt in jtList)
                            {
                                _queue.Add(jt);
                            }

                            return true;
                        }
                    }

                    foreach (IQueueTask jt in jtList)
                    {
                        _queue.Add(jt);
                    }
                }
            }

            return false;
        }

        public IQueueTask Dequeue()
        {
            lock (_queueLock)
            {
                if (_queue.Count == 0)
                {
                    return null;
                }
                else
                {
                    return _queue.Remove();
                }
            }
        }

        public void Flush()
        {
            lock (_queueLock)
            {
                lock (_deferLock)
                {
                    if (_deferredTasks.Count == 0)
                        return;

                    // Tasks enter the queue with the priority Defer gave them, and the list is
                    // cleared under the same locks so no task is seen in both places.
                    _deferredTasks.ForEach(queueTask => _queue.Add(queueTask, queueTask.Priority));
                    _deferredTasks.Clear();
                }
            }
        }

        #endregion Public Methods

        #region Private Fields

        private const int _queueProritySeed = int.MaxValue - 1;
        private int _queuePriorityCount;

        /// <summary>
        /// Methods that need both locks take _queueLock before _deferLock; keeping that order
        /// avoids two threads each holding one lock and waiting for the other.
        /// </summary>
        private readonly object _queueLock = new object();
        private readonly object _deferLock = new object();

        private readonly PriorityQueue<IQueueTask> _queue = new PriorityQueue<IQueueTask>();
        private List<IQueueTask> _deferredTasks = new List<IQueueTask>();

        #endregion Private Methods
    }
}
