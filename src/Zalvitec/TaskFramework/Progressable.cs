/*
 * Fans task lifecycle handlers out to listeners. Broadcast runs a handler chain either inline or
 * as one background call per subscriber. The Attach and Detach pairs copy each delegate of a
 * caller's handler chain onto, or off, the matching event of an IProgressable. Splitting the chain
 * means every subscriber is added or removed individually and in chain order, rather than as one
 * combined delegate. A null handler makes every method do nothing.
 */
using System;

namespace Zalvitec.TaskFramework
{
    public sealed class Progressable
    {
        /// <summary>
        /// Delivers args with sender to every subscriber of handler. When asynchronous is false,
        /// subscribers run in order on the caller's thread, and an exception from one propagates
        /// and skips the rest. When true, each subscriber is queued separately and the call returns
        /// without waiting for any of them.
        /// </summary>
        public static void Broadcast<T> (Object sender, EventHandler<T> handler, T args, bool asynchronous)
           where T : TaskEventArgs
        {
            if (handler != null && handler.GetInvocationList() != null)
            {
                if (asynchronous)
                {
                    // Each invocation-list entry is started on its own because BeginInvoke needs a
                    // delegate with exactly one target; calling it on a multicast chain would
                    // throw.
                    foreach (EventHandler<T> invocation in handler.GetInvocationList())
                    {
                        invocation.BeginInvoke(sender, args, null, null);
                    }
                }
                else
                {
                    handler(sender, args);
                }
            }
        }

        /// <summary>
        /// Subscribes every delegate in handler's chain to target.TaskExecuting in chain order.
        /// target must be non-null whenever handler is non-null, or the += throws.
        /// </summary>
        public static void AttachTaskExecuting(
            EventHandler<TaskExecutingEventArgs> handler,
            IProgressable target)
        {
            if (handler != null && handler.GetInvocationList() != null)
            {
                foreach (EventHandler<TaskExecutingEventArgs>executing in
                    handler.GetInvocationList())
                {
                    target.TaskExecuting += executing;
                }
            }
        }

        /// <summary>
        /// Same pattern as AttachTaskExecuting, applied to the progress event.
        /// </summary>
        public static void AttachTaskProgressChanged(
            EventHandler<TaskProgressChangedEventArgs> handler,
            IProgressable target)
        {
            if (handler != null && handler.GetInvocationList() != null)
            {
                foreach (EventHandler<TaskProgressChangedEventArgs> progressChanged in
                    handler.GetInvocationList())
                {
                    target.TaskProgressChanged += progressChanged;
                }
            }
        }

        /// <summary>
        /// Same pattern, applied to the completion event.
        /// </summary>
        public static void AttachTaskCompleted(
            EventHandler<TaskEventArgs> handler,
            IProgressable target)
        {
            if (handler != null && handler.GetInvocationList() != null)
            {
                foreach (EventHandler<TaskEventArgs> completed in
                    handler.GetInvocationList())
                {
                    target.TaskCompleted += completed;
                }
            }
        }

        /// <summary>
        /// Same pattern, applied to the failure event.
        /// </summary>
        public static void AttachTaskFailed(
                    EventHandler<TaskFailedEventArgs> handler,
                    IProgressable target)
        {
            if (handler != null && handler.GetInvocationList() != null)
            {
                foreach (EventHandler<TaskFailedEventArgs> failed in
                    handler.GetInvocationList())
                {
                    target.TaskFailed += failed;
                }
            }
        }

        /// <summary>
        /// Same pattern, applied to the abort event.
        /// </summary>
        public static void AttachTaskAborted(
            EventHandler<TaskEventArgs> handler,
            IProgressable target)
        {
            if (handler != null && handler.GetInvocationList() != null)
            {
                foreach (EventHandler<TaskEventArgs> aborted in
                    handler.GetInvocationList())
                {
                    target.TaskAborted += aborted;
                }
            }
        }

        // Detachment
        public static void DetachTaskExecuting(
            EventHandler<TaskExecutingEventArgs> handler,
            IProgressable target)
        {
            // Removes each delegate of handler's chain from target.TaskExecuting one at a time, as
            // the inverse of AttachTaskExecuting. The Detach methods below do the same for their
            // own events.
            if (handler != null && handler.GetInvocationList() != null)
            {
                foreach (EventHandler<TaskExecutingEventArgs> executing in
                    handler.GetInvocationList())
                {
                    target.TaskExecuting -= executing;
                }
            }
        }

        public static void DetachTaskProgressChanged(
            EventHandler<TaskProgressChangedEventArgs> handler,
            IProgressable target)
        {
            if (handler != null && handler.GetInvocationList() != null)
            {
                foreach (EventHandler<TaskProgressChangedEventArgs> progressChanged in
                    handler.GetInvocationList())
                {
                    target.TaskProgressChanged -= progressChanged;
                }
            }
        }

        public static void DetachTaskCompleted(
            EventHandler<TaskEventArgs> handler,
            IProgressable target)
        {
            if (handler != null && handler.GetInvocationList() != null)
            {
                foreach (EventHandler<TaskEventArgs> completed in
                    handler.GetInvocationList())
                {
                    target.TaskCompleted -= completed;
                }
            }
        }

        public static void DetachTaskFailed(
                    EventHandler<TaskFailedEventArgs> handler,
                    IProgressable target)
        {
            if (handler != null && handler.GetInvocationList() != null)
            {
                foreach (EventHandler<TaskFailedEventArgs> failed in
                    handler.GetInvocationList())
                {
                    target.TaskFailed -= failed;
                }
            }
        }

        public static void DetachTaskAborted(
            EventHandler<TaskEventArgs> handler,
            IProgressable target)
        {
            if (handler != null && handler.GetInvocationList() != null)
            {
                foreach (EventHandler<TaskEventArgs> aborted in
                    handler.GetInvocationList())
                {
                    target.TaskAborted -= aborted;
                }
            }
        }
    }
}
