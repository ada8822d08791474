using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autofac;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Zalvitec.BET.ESXHost.Commands;
using Xunit;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace ixleVan.Tests.Backup
{
    /// <summary>
    /// The VM app01 of the stand-in vCenter (on its second host, 127.0.0.2: the first shares the vCenter's address, which the
    /// service refuses as a second connection) backed up into an SFTP repository on this machine as the backup task does it once
    /// its validation (the licence check, which the licence stand-in refuses) has passed: the task is built as BackupJobBE
    /// builds it (the job factory of the service's managers, started in this process) and runs what follows
    /// BackupJobTaskBE.ValidateTask: the backup information, the engine the engine factory builds, the save. With the service's
    /// tests: they share the database's connections.
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class BackupTests : IClassFixture<BackupTests.Managers>
    {
        private readonly Managers _managers;
        private IInventoryProvider Inventory => _managers.Manager<IInventoryProvider>("InventoryManager");
        private IJobProvider Jobs => _managers.Manager<IJobProvider>("JobManager");

        public BackupTests(Managers managers)
        {
            _managers = managers;
        }

        private const string Disk = "/vmfs/volumes/4e6f8a2b-1c3d5e7f-90a1-00000000b2c5/app01/app01-flat.vmdk";
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void App01_FullIncrementalDifferential_WritesTheDiskTheMetadataAndTheSavePoints()
        {
            WithManagers((container, template, repository) =>
            {
                BackupJobTaskBE full = RunBehindTheCheck(container, template);
                Assert.True(full.Status.Status == TaskStatusTypes.Success, full.Status.Error);
                var point = (VirtualSavePointDTO)container.Resolve<ISavePointDataManager>().GetSavePoint(full.SavePointId.Value);
                Assert.Equal(SpaceSavingTechnologyTypes.None, point.SpaceSavingTechTypeID);
                Assert.NotNull(point.ManifestFileDTO);
                Assert.NotNull(point.VirtualMachineConfig);
                string file = Directory.GetFiles("/" + repository.TargetDirectory.TrimStart('/'), "*-flat_vmdk", SearchOption.AllDirectories).Single();
                Assert.Equal(File.ReadAllBytes(Disk), File.ReadAllBytes(file));

                BackupJobTaskBE incremental = RunBehindTheCheck(container, template);
                Assert.True(incremental.Status.Status == TaskStatusTypes.Success, incremental.Status.Error);
                Assert.Equal(SpaceSavingTechnologyTypes.Incremental, container.Resolve<ISavePointDataManager>().GetSavePoint(incremental.SavePointId.Value).SpaceSavingTechTypeID);

                template.SpaceSavingTechnologyTypes = SpaceSavingTechnologyTypes.Differential;
                BackupJobTaskBE differential = RunBehindTheCheck(container, template);
                Assert.True(differential.Status.Status == TaskStatusTypes.Success, differential.Status.Error);
                Assert.Equal(SpaceSavingTechnologyTypes.Differential, container.Resolve<ISavePointDataManager>().GetSavePoint(differential.SavePointId.Value).SpaceSavingTechTypeID);
            });
        }

        /// <summary>
        /// The full save point of app01 restored as a new VM to the stand-in vCenter's host 127.0.0.2 (datastore3), as the
        /// restore task does it once its validation has passed: the task as RestoreJobBE builds it, then the restore engine.
        /// </summary>
        [Fact]
        public void App01SavePoint_RestoredAsANewVm_ItsDiskEqualsTheBackedUpOne()
        {
            WithManagers((container, template, repository) =>
            {
                BackupJobTaskBE backup = RunBehindTheCheck(container, template);
                Assert.True(backup.Status.Status == TaskStatusTypes.Success, backup.Status.Error);
                var point = (VirtualSavePointDTO)container.Resolve<ISavePointDataManager>().GetSavePoint(backup.SavePointId.Value);
                var connection = ConnectionCache.Get().GetHostConnections().First(c => c.Host == "127.0.0.2");
                HostSystemNodeDTO host = Inventory.GetViewAsHostsAndClusters("127.0.0.1").First().Flatten().OfType<HostSystemNodeDTO>().First(h => h.Name == "127.0.0.2");
                DatastoreDTO datastore3 = host.Datastores.First(d => d.Name == "datastore3");
                var restore = new RestoreSavePointDTO
                {
                    SavePoint = point, Repository = template.IncludedRepositories[0], Connection = connection, RestoreTargetHost = host,
                    MachineName = "app01-restored", PrimaryDatastore = datastore3, NetworkMapping = new List<RestoreAdapter>(),
                    RestoreDisks = point.VirtualMachineConfig.GetDisks().Select(d => new RestoreDisk(d) { DiskDatastore = datastore3 }).ToList()
                };
                var restoreTemplate = new RestoreJobTemplateDTO(Guid.NewGuid())
                {
                    CreatedDate = DateTime.Now, Name = "app01 restore " + DateTime.Now.Ticks, Description = string.Empty, SavePointSet = new RestoreSavePointSetDTO(),
                    JobAction = JobActionTypes.RunNow, NotificationList = new List<string>(), TransportConfiguration = new TransportConfigurationDTO(false, false, true, false, true)
                };
                restoreTemplate.SavePointSet.SavePoints.Add(restore);
                restoreTemplate.MarkChanged();
                Jobs.SaveJobTemplate(restoreTemplate);

                // RestoreJobBE.Run makes the task, then RestoreJobTaskBE.Restore after ValidateTask
                var factory = container.Resolve<IJobFactory>();
                IRestoreJobBE job = factory.CreateRestoreJob(restoreTemplate, RestoreRecurrenceTypes.Now);
                var jobCache = container.ResolveNamed<CacheManager>("//JobManagerCache");
                jobCache.Add(job.ID.ToString(), job, CacheItemPriority.NotRemovable, null, new NeverExpired());
                Type jobType = job.GetType();
                jobType.GetMethod("OpenUserLogForJob", Any).Invoke(job, null);
                jobType.GetMethod("SetStarted", Any | BindingFlags.FlattenHierarchy).Invoke(job, null);
                jobType.GetMethod("SetTargetHost", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { restore });
                var task = (RestoreJobTaskBE)factory.CreateRestoreJobTask(job.Name, restore, (RestoreJobBaseDTO)jobType.GetField("_restoreJobDTO", Any).GetValue(job));
                ((JobBE)job).Save();
                task.Save();
                task.GetRequiredLocks();
                var userLogger = (IUserLogger)typeof(RestoreJobTaskBE).GetField("_userLogger", Any | BindingFlags.FlattenHierarchy).GetValue(task);
                using (IVirtualRestoreEngine engine = container.Resolve<IEngineFactory>().BuildRestoreEngine(point, task, userLogger))
                {
                    engine.OnVmCreated += (EventHandler<VmTargetCreatedEventArgs>)typeof(RestoreJobTaskBE).GetMethod("OnVmCreated", Any).CreateDelegate(typeof(EventHandler<VmTargetCreatedEventArgs>), task);
                    engine.Start();
                }
                jobCache.Remove(job.ID.ToString());
                Assert.True(task.Status.Status != TaskStatusTypes.Failed, task.Status.Error);

                string folder = "/vmfs/volumes/4e6f8a2b-1c3d5e7f-90a1-00000000b2c5/app01-restored";
                try
                {
                    Assert.Equal(File.ReadAllBytes(Disk), File.ReadAllBytes(Directory.GetFiles(folder, "*-flat.vmdk").Single()));
                    Assert.Contains(Inventory.GetViewAsHostsAndClusters("127.0.0.1").First().Flatten().OfType<VirtualMachineNodeDTO>(), v => v.Name == "app01-restored");
                }
                finally
                {
                    if (Directory.Exists(folder))
                        Directory.Delete(folder, true);
                }
            });
        }

        /// <summary>A new SFTP repository in /srv/ixlevan-repo and a backup template of app01 into it, saved through the
        /// managers.</summary>
        internal void WithManagers(Action<IContainer, BackupJobTemplateDTO, SFTPRepositoryDTO> test)
        {
            VirtualMachineNodeDTO vm = null;
            for (DateTime until = DateTime.Now.AddMinutes(2); vm == null && DateTime.Now < until; System.Threading.Thread.Sleep(500))
                vm = Inventory.GetViewAsHostsAndClusters("127.0.0.1").FirstOrDefault()?.Flatten().OfType<VirtualMachineNodeDTO>().FirstOrDefault(v => v.Name == "app01");
            var repository = new SFTPRepositoryDTO(Guid.NewGuid())
            {
                Name = "sftp-" + Guid.NewGuid().ToString("N").Substring(0, 8), Type = RepositoryTypes.SFTP, HostName = "127.0.0.1", Port = 2222,
                TargetDirectory = "/srv/ixlevan-repo/" + Guid.NewGuid().ToString("N").Substring(0, 8), UserName = "ixlevan", UserPassword = "ixlevan", CreatedDate = DateTime.Now
            };
            repository.MarkChanged();
            _managers.Manager<IRepositoryProvider>("RepositoryManager").Save(repository);
            var template = new BackupJobTemplateDTO(Guid.NewGuid())
            {
                CreatedDate = DateTime.Now, Name = "app01 " + DateTime.Now.Ticks, Description = string.Empty, IsEnabled = true, ExcludedVms = new List<string>(),
                InventoryNodeVirtualizationObjectId = vm.VirtualizationObjectRefID, InventoryNodeName = vm.Name, InventorySourceId = _managers.Source.ID,
                InventorySourceName = _managers.Source.Host, SpaceSavingTechnologyTypes = SpaceSavingTechnologyTypes.Incremental, IncludedDisks = new List<int> { 0 },
                IncludedRepositories = new List<RepositoryDTO> { repository }, RetentionPolicySavePoints = 5, SpaceSavingCountThreshold = 6,
                SpaceSavingPercentSizeThreshold = 100, NotificationList = new List<string>(), JobAction = JobActionTypes.RunNow,
                TransportConfiguration = new TransportConfigurationDTO(false, false, true, false, true)
            };
            template.MarkChanged();
            Jobs.SaveJobTemplate(template);
            test(_managers.Container, template, repository);
        }

        /// <summary>The template's job and its task as BackupJobBE.Run makes them, then what BackupJobTaskBE.Backup does after
        /// ValidateTask.</summary>
        internal static BackupJobTaskBE RunBehindTheCheck(IContainer container, BackupJobTemplateDTO template)
        {
            var factory = container.Resolve<IJobFactory>();
            IBackupJobBE job = factory.CreateBackupJob(template);
            var jobCache = container.ResolveNamed<CacheManager>("//JobManagerCache");
            jobCache.Add(job.ID.ToString(), job, CacheItemPriority.NotRemovable, null, new NeverExpired());
            typeof(BackupJobBE).GetMethod("OpenUserLogForJob", Any | BindingFlags.FlattenHierarchy).Invoke(job, null);
            typeof(BackupJobBE).GetMethod("SetStarted", Any | BindingFlags.FlattenHierarchy).Invoke(job, null);
            var vms = (List<VirtualMachineNodeDTO>)typeof(BackupJobBE).GetMethod("HandleSingleInventoryItemBackupJob", Any).Invoke(job, null);
            var node = (InventoryNodeDTO)typeof(BackupJobBE).GetField("_inventoryNodeDTO", Any)?.GetValue(job);
            var jobDto = (BackupJobDTO)typeof(BackupJobBE).GetField("_baseConvertedDTO", Any).GetValue(job);
            ((BackupJobBE)job).Save();
            var task = (BackupJobTaskBE)factory.CreateBackupJobTask(job.Name, vms.Single(), node, template.IncludedRepositories[0].ID, jobDto, LicenseValidationType.Valid, vms);
            task.Save();
            task.GetRequiredLocks(); // as ResourceManager.Acquire makes them (with the task's transport list)

            // BackupJobTaskBE.Backup, after ValidateTask
            typeof(BackupJobTaskBE).GetProperty("SourceVm").SetValue(task, typeof(BackupJobTaskBE).GetMethod("CreateVirtualMachineNodeBE", Any).Invoke(task, null));
            task.StartedOn = DateTime.Now;
            var backupType = (BackupTypes)typeof(BackupJobTaskBE).GetMethod("InitializeBackupInformation", Any).Invoke(task, null);
            task.TaskManifest.SpaceSavingTechnologyType = backupType == BackupTypes.Full ? SpaceSavingTechnologyTypes.None : task.BackupType;
            var userLogger = (IUserLogger)typeof(BackupJobTaskBE).GetField("_userLogger", Any | BindingFlags.FlattenHierarchy).GetValue(task);
            IEngine engine = container.Resolve<IEngineFactory>().BuildBackupEngine(backupType, task, template.IncludedRepositories[0].ID, userLogger);
            typeof(BackupJobTaskBE).BaseType.GetField("_engine", Any).SetValue(task, engine);
            task.TaskManifest.Key = (string)typeof(BackupJobTaskBE).GetMethod("CreateEncryptionKey", Any).Invoke(task, null);
            task.TaskManifest.InventorySourceConnectionHostAddress = task.SourceVm.ParentHostSystemNodeBE.Name;
            try
            {
                engine.Start();
                task.Status.Status = TaskStatusTypes.Success;
            }
            catch (Exception ex)
            {
                task.Status.Status = TaskStatusTypes.Failed;
                task.Status.Error = ex.ToString();
            }
            task.FinishedOn = DateTime.Now;
            task.Status.State = TaskStateTypes.Finished;
            task.Save();
            engine.Dispose();
            jobCache.Remove(job.ID.ToString());
            return task;
        }
        /// <summary>The service's managers in this process (ManagerModule, ManagerController.Start) with the stand-in
        /// vCenter and this machine as app01's ESX host 127.0.0.2 (SSH ixlevan/ixlevan on 2222).</summary>
        public sealed class Managers : IDisposable
        {
            private readonly object _controller;

            public Managers()
            {
                Type module = typeof(BackupJobBE).Assembly.GetType("Zalvitec.ixleVan.Service.ManagerModule");
                object instance = Activator.CreateInstance(module, true);
                Container = (IContainer)module.GetField("_container", Any).GetValue(instance);
                _controller = Container.Resolve(typeof(BackupJobBE).Assembly.GetType("Zalvitec.ixleVan.Service.Managers.ManagerController"));
                _controller.GetType().GetMethod("Start").Invoke(_controller, null);
                var connections = Manager<IConnectionProvider>("ConnectionManager");
                var vc = new ConnectionDTOEventArgs(NotificationTypes.Add, new VcConnectionDTO("127.0.0.1", new WebServiceCredentialsDTO("root", "vmware", 1, 443)));
                connections.ValidateAsync(vc);
                connections.SaveAsync(vc);
                var host = new ConnectionDTOEventArgs(NotificationTypes.Add, new HostConnectionDTO("127.0.0.2", new SshCredentialsDTO("ixlevan", "ixlevan", 1, 2222), new WebServiceCredentialsDTO("root", "vmware", 1)));
                connections.ValidateAsync(host, false, false);
                connections.SaveAsync(host);
                // the connection cache loads the saved connections (other tests' too) as the managers start: wait for ours
                for (DateTime until = DateTime.Now.AddMinutes(1); Source == null && DateTime.Now < until; System.Threading.Thread.Sleep(500))
                    Source = connections.GetAllVirtualConnections().OfType<VcConnectionDTO>().FirstOrDefault(c => c.Host == "127.0.0.1");
            }

            public IContainer Container { get; }
            public VcConnectionDTO Source { get; }

            public T Manager<T>(string name)
            {
                return (T)_controller.GetType().GetProperty(name).GetValue(_controller, null);
            }

            public void Dispose()
            {
                var connections = Manager<IConnectionProvider>("ConnectionManager");
                foreach (var connection in connections.GetAllVirtualConnections().Where(c => c.Host == "127.0.0.1" || c.Host == "127.0.0.2").ToList())
                    connections.Remove(new ConnectionDTOEventArgs(NotificationTypes.Remove, connection));
                _controller.GetType().GetMethod("Stop").Invoke(_controller, null);
            }
        }
    }
}
