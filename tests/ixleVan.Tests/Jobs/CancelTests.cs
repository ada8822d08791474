using System;
using System.Collections.Generic;
using System.Threading;
using Autofac;
using Xunit;
using Zalvitec.BET;
using Zalvitec.ixleVan.Domain;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace ixleVan.Tests.Jobs
{
    /// <summary>
    /// M2 (My Jobs > Cancel) as the job service passes it on: IJobProvider.CancelJob/CancelTask hand the task IDs to the
    /// background scheduler (025, as DomainModule builds it over the 012 lock service), whose resource manager cancels a
    /// task that waits in its queue for a lock (the answer false: the cancel was sent, as My Jobs and Stop-ixleVanJob
    /// read it); a task whose locks are refused is discarded, so that its job ends.
    /// </summary>
    [Collection("ixleVan service on 8090")] // the domain's scheduler and lock service, beside the service the other tests run in this process
    public class CancelTests
    {
        [Fact]
        public void WaitingTaskCanceled_FailedTaskDiscarded()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new BETModule());
            builder.RegisterModule(new LockModule());
            builder.RegisterModule(new DomainModule());
            using (var container = builder.Build())
            {
                var scheduler = container.Resolve<IBackgroundScheduler>();
                var locks = container.Resolve<ILockDescriptorFactory>();
                Guid vm = Guid.NewGuid();
                Func<ILockDescriptor> vmLock = () => locks.GetSemaphoreLockDescriptor("VM", 1, vm);
                var running = new QueuedTask(vmLock);
                var waiting = new QueuedTask(vmLock);
                var refused = new QueuedTask(() => { throw new Exception("no host credentials"); });
                scheduler.Start();
                try
                {
                    scheduler.QueueTask(running);
                    Assert.True(running.Ran.WaitOne(10000));
                    scheduler.QueueTask(waiting);
                    Thread.Sleep(2500); // two passes of the scheduler: the VM is taken, the task waits
                    Assert.True(scheduler.IsTaskQueued(waiting.ID));

                    Assert.False(scheduler.Cancel(false, new List<Guid> { waiting.ID }));
                    Assert.Equal("User canceled", waiting.CanceledWith);
                    Assert.False(scheduler.IsTaskQueued(waiting.ID));
                    Assert.True(scheduler.Cancel(false, new List<Guid> { waiting.ID })); // nothing left to cancel

                    scheduler.QueueTask(refused);
                    Assert.True(refused.Discarded.WaitOne(10000));
                    Assert.Equal("no host credentials", refused.Failure);
                }
                finally
                {
                    running.Finish();
                    scheduler.Stop();
                }
            }
        }

        private sealed class QueuedTask : IQueueTask
        {
            private readonly Func<ILockDescriptor> _lock;
            public QueuedTask(Func<ILockDescriptor> required) { _lock = required; }
            public readonly ManualResetEvent Ran = new ManualResetEvent(false), Discarded = new ManualResetEvent(false);
            public string Failure, CanceledWith;
            public Guid ID { get; } = Guid.NewGuid();
            public List<ILockDescriptor> GetRequiredLocks() { return new List<ILockDescriptor> { _lock() }; }
            public void FailTask(string message) { Failure = message; }
            public void Run(TimeSpan sanityTimeout) { Ran.Set(); }
            public void Cancel(bool systemInitiated, string message) { CanceledWith = message; }
            public void DiscardTask() { Discarded.Set(); }
            public void Finish() { OnTaskFinished?.Invoke(this, EventArgs.Empty); }
            public event EventHandler<EventArgs> OnTaskFinished;
            public object Tag { get; set; }
            public int Priority { get; set; }
            public bool IsTaskThreadAlive { get { return true; } }
            public bool RunImmediateIgnoreLocks { get; set; }
            public bool IsCanceled { get; set; }
            public bool IsReadyToRun() { return true; }
            public event EventHandler<DynamicLockDescriptorArgs> DynamicLockRequired { add { } remove { } }
            public void OnTaskQueued() { }
        }
    }
}
