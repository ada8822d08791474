using System;
using System.Collections.Generic;
using Autofac;
using Xunit;
using Zalvitec.BET;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Domain.ResourceManager;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations.BackgroundScheduler;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.ResourceManager;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace ixleVan.Tests.Backup
{
    /// <summary>
    /// The resource manager (over the lock service, as DomainModule builds it) starts a task only when its
    /// locks are free: one task a VM, and a repository's tasks up to the Resources option's limit (here 1); a second task
    /// on the same VM or the same repository stays queued (Skipped, not failed) until the first is released.
    /// </summary>
    public class LockTests
    {
        [Fact]
        public void TwoTasksOnOneVmOrOneRepository_TheSecondWaitsForTheFirst()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new BETModule());
            builder.RegisterModule(new LockModule());
            using (var container = builder.Build())
            {
                var lockService = container.Resolve<ILockService>();
                var locks = container.Resolve<ILockDescriptorFactory>();
                Type domain = typeof(BackupJobBE).Assembly.GetType("Zalvitec.ixleVan.Domain.ResourceManager.ResourceManager");
                object running = Activator.CreateInstance(typeof(BackupJobBE).Assembly.GetType("Zalvitec.ixleVan.Domain.ResourceManager.RunningTasks"), lockService);
                var resources = (IResourceManager)Activator.CreateInstance(domain, running, lockService, container.Resolve<ILockFactory>());
                Guid vm = Guid.NewGuid(), repository = Guid.NewGuid();
                ResourceLimits.SetMaxLimits(new ConfigOptionsResourcesDTO(100, 5, 2, 1, 3, 2));

                // as BackupJobTaskBE.CreateResourceLocks makes them: the repository, the task and the VM
                QueuedTask Task(Guid onRepository, Guid onVm) => new QueuedTask(new List<ILockDescriptor>
                {
                    locks.GetSemaphoreLockDescriptor("REPOSITORY", 0, onRepository),
                    locks.GetSemaphoreLockDescriptor("TASK", 0, Guid.NewGuid()),
                    locks.GetSemaphoreLockDescriptor("VM", 1, onVm)
                });
                QueuedTask first = Task(repository, vm), sameVm = Task(Guid.NewGuid(), vm), sameRepository = Task(repository, Guid.NewGuid());

                Assert.Equal(eTaskQueueStatus.Started, resources.Acquire(first));
                Assert.Equal(eTaskQueueStatus.Skipped, resources.Acquire(sameVm));
                Assert.Equal(eTaskQueueStatus.Skipped, resources.Acquire(sameRepository));
                Assert.Null(sameVm.Failure ?? sameRepository.Failure);
                Assert.Equal(eTaskQueueStatus.Started, resources.Acquire(Task(Guid.NewGuid(), Guid.NewGuid())));

                resources.Release(first);
                Assert.Equal(eTaskQueueStatus.Started, resources.Acquire(sameVm));
                Assert.Equal(eTaskQueueStatus.Started, resources.Acquire(sameRepository));
                ResourceLimits.SetMaxLimits(new ConfigOptionsResourcesDTO(100, 5, 2, 10, 3, 2));
            }
        }

        [Fact]
        public void ExclusiveLockHeld_ASecondLockFailsAtOnceUntilItIsUnlocked()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new BETModule());
            builder.RegisterModule(new LockModule());
            using (var container = builder.Build())
            {
                // as the manifest and repository lock descriptors get it: not waiting
                ILockImplementation exclusive = container.Resolve<ILockFactory>().GetExclusiveLock();

                Assert.Equal(LockResponse.Ok, exclusive.Lock().Response);
                var second = System.Threading.Tasks.Task.Run(() => exclusive.Lock().Response);
                Assert.True(second.Wait(TimeSpan.FromSeconds(10)), "the second lock did not return");
                Assert.Equal(LockResponse.FailedLocked, second.Result);

                Assert.Equal(LockResponse.Ok, exclusive.Unlock().Response);
                Assert.Equal(LockResponse.Ok, exclusive.Lock().Response);
            }
        }

        private sealed class QueuedTask : IQueueTask
        {
            private readonly List<ILockDescriptor> _locks;
            public QueuedTask(List<ILockDescriptor> locks) { _locks = locks; }
            public string Failure;
            public Guid ID { get; } = Guid.NewGuid();
            public List<ILockDescriptor> GetRequiredLocks() { return _locks; }
            public void FailTask(string message) { Failure = message; }
            public void Run(TimeSpan sanityTimeout) { }
            public void Cancel(bool systemInitiated, string message) { }
            public object Tag { get; set; }
            public int Priority { get; set; }
            public bool IsTaskThreadAlive { get { return true; } }
            public bool RunImmediateIgnoreLocks { get; set; }
            public bool IsCanceled { get; set; }
            public bool IsReadyToRun() { return true; }
            public event EventHandler<EventArgs> OnTaskFinished { add { } remove { } }
            public event EventHandler<DynamicLockDescriptorArgs> DynamicLockRequired { add { } remove { } }
            public void DiscardTask() { }
            public void OnTaskQueued() { }
        }
    }
}
