using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Autofac;
using ixleVan.Tests.Backup;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Xunit;
using Zalvitec.BET;
using Zalvitec.ixleVan.Domain;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace ixleVan.Tests.Jobs
{
    /// <summary>
    /// My Jobs > Cancel as the job service passes it on: IJobProvider.CancelJob/CancelTask hand the task IDs to the
    /// background scheduler (as DomainModule builds it over the lock service), whose resource manager cancels a
    /// task that waits in its queue for a lock (the answer false: the cancel was sent, as My Jobs and Stop-ixleVanJob
    /// read it); a task whose locks are refused is discarded, so that its job ends.
    /// </summary>
    [Collection("ixleVan service on 8090")] // the domain's scheduler and lock service, beside the service the other tests run in this process
    public class CancelTests : IClassFixture<BackupTests.Managers>
    {
        private readonly BackupTests.Managers _managers;

        public CancelTests(BackupTests.Managers managers)
        {
            _managers = managers;
        }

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

        /// <summary>
        /// Item 9: a backup job canceled (JobManager.CancelJob, as My Jobs > Current Jobs > Cancel) while its task waits in
        /// the scheduler's pass, out of the queue, for the resource manager (busy as while it takes another task's VM lock on
        /// its host): the resource manager finds the task neither queued nor running, and the scheduler starts it afterwards.
        /// The task must end Canceled without starting (it never reaches its licence check). app01, in the service's managers.
        /// </summary>
        [Fact]
        public void JobCanceledWhileTheSchedulerHoldsItsTask_TheTaskEndsCanceledUnstarted()
        {
            new BackupTests(_managers).WithManagers((container, template, repository) =>
            {
                var jobs = _managers.Manager<IJobProvider>("JobManager");
                var scheduler = container.Resolve<IBackgroundScheduler>();
                object resources = scheduler.GetType().GetProperty("ResourceManager").GetValue(scheduler);
                object busy = resources.GetType().GetField("_resourceManagerLock", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(resources);
                JobBE job;
                Guid task;
                lock (busy)
                {
                    jobs.RunJobTemplateNow(template.ID);
                    Guid id = RunNowTests.Until(() => jobs.GetAllJobsByTemplateId(template.ID).FirstOrDefault()).ID;
                    job = (JobBE)container.ResolveNamed<CacheManager>("//JobManagerCache").GetData(id.ToString());
                    task = job.GetTaskIDs().Single();
                    Assert.NotNull(RunNowTests.Until(() => scheduler.IsTaskQueued(task) ? null : job)); // the pass took it
                    jobs.CancelJob(job.ID);
                }
                JobTaskDTO ended = RunNowTests.Until(() => job.State == JobStateTypes.Completed ? job.GetDTOCopy().JobTasks.Single() : null);
                Assert.True(ended != null && ended.Status.Status == TaskStatusTypes.Canceled && ended.Status.Error == null, ended?.Status.Status + " " + ended?.Status.Error);
                jobs.RemoveJobTemplate(template.ID);
            });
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
