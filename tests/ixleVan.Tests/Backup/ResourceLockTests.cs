using System;
using System.Collections.Generic;
using System.Threading;
using Autofac;
using Xunit;
using Zalvitec.BET;
using Zalvitec.ixleVan.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace ixleVan.Tests.Backup
{
    /// <summary>
    /// B9: the service's task scheduler (025 BackgroundJobTaskScheduler with its ResourceManager, joined as DomainModule
    /// joins them over 012's LockModule) starts a queued task only when it holds the task's resource locks, built as
    /// BackupJobTaskBE.CreateResourceLocks builds them: a task on a VM or a repository that another task holds waits
    /// (stays queued, not failed) until that task ends; the shared host and task locks let tasks run side by side.
    /// </summary>
    public class ResourceLockTests
    {
        [Fact]
        public void TasksOnOneVmOrOneRepository_WaitForEachOther()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new BETModule());
            builder.RegisterModule(new LockModule());
            builder.RegisterModule(new DomainModule());
            using (IContainer container = builder.Build())
            {
                var scheduler = container.Resolve<IBackgroundScheduler>();
                var locks = container.Resolve<ILockDescriptorFactory>();
                // one task per repository at a time (Tools > Options > Resources), two per host
                scheduler.SetResourceLimits(new ConfigOptionsResourcesDTO(100, 5, 2, 1, 3, 2));
                Guid host = Guid.NewGuid(), vm1 = Guid.NewGuid(), vm2 = Guid.NewGuid(), repository1 = Guid.NewGuid(), repository2 = Guid.NewGuid();
                var first = new BackupTask(locks, host, vm1, repository1);
                var sameVm = new BackupTask(locks, host, vm1, repository2);
                var sameRepository = new BackupTask(locks, host, vm2, repository1);
                try
                {
                    scheduler.QueueTask(first);
                    Assert.True(first.Started.WaitOne(10000));
                    scheduler.QueueTask(sameVm);
                    scheduler.QueueTask(sameRepository);

                    Thread.Sleep(3000);
                    Assert.False(sameVm.Started.WaitOne(0));
                    Assert.False(sameRepository.Started.WaitOne(0));
                    Assert.Null(sameVm.Failure ?? sameRepository.Failure);
                    Assert.True(scheduler.IsTaskQueued(sameVm.ID) && scheduler.IsTaskQueued(sameRepository.ID));

                    first.Finish();
                    Assert.True(sameVm.Started.WaitOne(10000));
                    Assert.True(sameRepository.Started.WaitOne(10000));
                }
                finally
                {
                    first.Finish();
                    sameVm.Finish();
                    sameRepository.Finish();
                    scheduler.SetResourceLimits(new ConfigOptionsResourcesDTO(100, 5, 2, 10, 3, 2));
                    scheduler.Stop();
                }
            }
        }

        /// <summary>A queued backup task's part the scheduler sees: its locks, its start and its end.</summary>
        private class BackupTask : IQueueTask
        {
            private readonly List<ILockDescriptor> _locks;
            private bool _running;

            public BackupTask(ILockDescriptorFactory locks, Guid host, Guid vm, Guid repository)
            {
                ILockDescriptor hostLock = locks.GetSemaphoreLockDescriptor("HOST", 0, host);
                hostLock.WaitTillAcquired = false;
                _locks = new List<ILockDescriptor>
                {
                    hostLock, locks.GetSemaphoreLockDescriptor("REPOSITORY", 0, repository), locks.GetSemaphoreLockDescriptor("TASK", 0, ID),
                    locks.GetSemaphoreLockDescriptor("LOCALTASK", 0, new Guid("5b5f7d4e-0000-0000-0000-000000000001")), locks.GetSemaphoreLockDescriptor("VM", 1, vm)
                };
            }

            public ManualResetEvent Started { get; } = new ManualResetEvent(false);
            public string Failure { get; private set; }
            public Guid ID { get; } = Guid.NewGuid();
            public object Tag { get; set; }
            public int Priority { get; set; }
            public bool IsTaskThreadAlive { get { return _running; } }
            public bool RunImmediateIgnoreLocks { get; set; }
            public bool IsCanceled { get; set; }
            public event EventHandler<EventArgs> OnTaskFinished;
            public event EventHandler<DynamicLockDescriptorArgs> DynamicLockRequired { add { } remove { } }

            public List<ILockDescriptor> GetRequiredLocks() { return _locks; }
            public bool IsReadyToRun() { return true; }
            public void Run(TimeSpan sanityTimeout) { _running = true; Started.Set(); }
            public void FailTask(string message) { Failure = message; }
            public void Cancel(bool systemInitiated, string message) { }
            public void DiscardTask() { }
            public void OnTaskQueued() { }

            public void Finish()
            {
                if (!_running)
                    return;
                _running = false;
                OnTaskFinished?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
