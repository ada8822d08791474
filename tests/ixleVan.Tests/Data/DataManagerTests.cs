using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Xunit;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.Vmware.Vim20;

namespace ixleVan.Tests.Data
{
    /// <summary>
    /// The data managers as the program has them (DataManagerModule), over the main database the settings name
    /// (ixleVanDatabase.config beside the program, else MariaDB on this machine), which build/test.sh rebuilds each run.
    /// </summary>
    public sealed class DataManagerFixture : IDisposable
    {
        public DataManagerFixture()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            Container = builder.Build();
        }

        public IContainer Container { get; private set; }

        public void Dispose()
        {
            Container.Dispose();
        }
    }

    public class DataManagerTests : IClassFixture<DataManagerFixture>
    {
        private readonly IContainer _container;

        public DataManagerTests(DataManagerFixture fixture)
        {
            _container = fixture.Container;
        }

        private T Get<T>()
        {
            return _container.Resolve<T>();
        }

        /// <summary>A CIFS repository saved through the repository data manager (Repository + RepositoryCIFS rows).</summary>
        private CIFSRepositoryDTO SaveRepository()
        {
            var repository = new CIFSRepositoryDTO(Guid.NewGuid())
            {
                Name = "repo-" + Guid.NewGuid().ToString("N").Substring(0, 8),
                Type = RepositoryTypes.CIFS,
                HostName = "localhost",
                ShareName = "backups",
                TargetDirectory = "ixlevan",
                UserName = "operator",
                UserPassword = "secret",
                CreatedDate = DateTime.Now
            };
            repository.MarkChanged();
            Get<IRepositoryDataManager>().Save(repository);
            return repository;
        }

        /// <summary>A save point of a VM backed up into the repository, as a backup task records it (DatabaseSavepoint).</summary>
        private VirtualSavePointDTO SaveSavePoint(RepositoryDTO repository)
        {
            var vmUuid = Guid.NewGuid().ToString();
            var savePoint = new VirtualSavePointDTO(Guid.NewGuid())
            {
                RepositoryID = repository.ID,
                MachineName = "web01",
                VMUUID = vmUuid,
                VMPath = "[datastore1] web01/web01.vmx",
                InventorySourceConnectionID = Guid.NewGuid(),
                InventorySourceName = "esx-" + vmUuid.Substring(0, 8),
                InventorySourceType = InventorySourceTypes.Host,
                SpaceSavingTechTypeID = SpaceSavingTechnologyTypes.None,
                SavePointTypeID = SavePointTypes.ManifestSavePoint,
                StartTime = new DateTime(2026, 3, 1, 22, 0, 0),
                EndTime = new DateTime(2026, 3, 1, 22, 30, 0),
                SizeInMbOriginal = 4096,
                SizeInMbStored = 1024,
                ManifestFileDTO = new ManifestFileDTO { Version = ManifestFileDTO.CURRENT_VERSION, JobID = Guid.NewGuid(), VirtualMachineIdentifier = vmUuid },
                VirtualMachineConfig = new VMwareConfig(new VirtualMachineConfigInfo { name = "web01" }, null, null, null, null)
            };
            savePoint.MarkChanged();
            Get<ISavePointDataManager>().Save(savePoint);
            return savePoint;
        }

        /// <summary>A backup job template as the API builds one (VirtualVApiService.AddBackupJobTemplate), saved.</summary>
        private BackupJobTemplateDTO SaveBackupTemplate(RepositoryDTO repository)
        {
            var template = new BackupJobTemplateDTO(Guid.NewGuid())
            {
                CreatedDate = DateTime.Now,
                Name = "nightly-" + Guid.NewGuid().ToString("N").Substring(0, 8),
                Description = "all the VMs of the lab",
                IsEnabled = true,
                ExcludedVms = new List<string> { "vm-uuid-excluded" },
                InventoryNodeVirtualizationObjectId = "datacenter-2",
                InventoryNodeName = "Lab",
                InventorySourceId = Guid.NewGuid(),
                Flags = BackupFlagTypes.Compression | BackupFlagTypes.EnableGuestQuiesce,
                SpaceSavingTechnologyTypes = SpaceSavingTechnologyTypes.Differential,
                IncludedDisks = new List<int> { 0, 2 },
                BackupGroupId = Guid.Empty,
                IncludedRepositories = new List<RepositoryDTO> { repository },
                RetentionPolicySavePoints = 7,
                SpaceSavingCountThreshold = 6,
                SpaceSavingPercentSizeThreshold = 50,
                RecurrenceSchedule = new RecurrenceDTO { StartTime = new DateTime(2026, 1, 1, 22, 0, 0), Frequency = ScheduleFrequencyTypes.Weekly, DaysOfWeek = ScheduleDaysOfWeekTypes.Monday, Interval = 1, RangeStartDate = new DateTime(2026, 1, 1) },
                NotificationList = new List<string> { "operator@localhost" },
                JobAction = JobActionTypes.RunOnSchedule,
                TransportConfiguration = new TransportConfigurationDTO(false, false, true, false, true)
            };
            template.MarkChanged();
            Get<ITemplateDataManager>().Save(template);
            return template;
        }

        [Fact]
        public void EmailAddress_SavedThroughItsDataManager_ReadsBack()
        {
            var emails = Get<IEmailAddressDataManager>();
            var id = Guid.NewGuid();
            var address = new ConfigOptionsAddressBookDTO(id, "Operator", "operator@localhost");
            address.MarkChanged();

            emails.Save(address);

            var back = emails.Get(id);
            Assert.NotNull(back);
            Assert.Equal("Operator", back.Name);
            Assert.Equal("operator@localhost", back.Email);
        }

        [Fact]
        public void Repository_WithSavePoint_SavedAndReadBack()
        {
            var repository = SaveRepository();
            var savePoint = SaveSavePoint(repository);

            var repositoryBack = Get<IRepositoryDataManager>().GetRepository(repository.ID) as CIFSRepositoryDTO;
            Assert.NotNull(repositoryBack);
            Assert.Equal(repository.Name, repositoryBack.Name);
            Assert.Equal("backups", repositoryBack.ShareName);
            Assert.Equal("secret", repositoryBack.UserPassword);

            var back = Get<ISavePointDataManager>().GetSavePoint(savePoint.ID) as VirtualSavePointDTO;
            Assert.NotNull(back);
            Assert.Equal(repository.ID, back.RepositoryID);
            Assert.Equal(repository.Name, back.RepositoryName);
            Assert.Equal(savePoint.VMUUID, back.VMUUID);
            Assert.Equal(new DateTime(2026, 3, 1, 22, 30, 0), back.EndTime);
            Assert.Equal(1024, back.SizeInMbStored);
            Assert.Equal(savePoint.ManifestFileDTO.JobID, back.ManifestFileDTO.JobID);
            Assert.Equal("web01", back.VirtualMachineConfig.Name);
            Assert.Equal(new[] { savePoint.ID }, Get<ISavePointDataManager>().GetSavePointsByRepositoryId(repository.ID, false).Select(s => s.ID));
        }

        [Fact]
        public void BackupJobTemplate_SavedAndReadBack()
        {
            var repository = SaveRepository();
            var template = SaveBackupTemplate(repository);

            var back = Get<ITemplateDataManager>().GetCurrentBackupJobTemplate(template.ID);

            Assert.NotNull(back);
            Assert.Equal(template.Name, back.Name);
            Assert.Equal(template.TemplateVersionId, back.TemplateVersionId);
            Assert.True(back.IsCurrent && back.IsEnabled && !back.IsDeleted);
            Assert.Equal(template.Flags, back.Flags);
            Assert.Equal(SpaceSavingTechnologyTypes.Differential, back.SpaceSavingTechnologyTypes);
            Assert.Equal(7, back.RetentionPolicySavePoints);
            Assert.Equal(repository.ID, back.IncludedRepositories.Single().ID);
            Assert.Equal(new[] { 0, 2 }, back.IncludedDisks.OrderBy(d => d));
            Assert.Equal(new[] { "vm-uuid-excluded" }, back.ExcludedVms);
            Assert.Equal(new[] { "operator@localhost" }, back.NotificationList);
            Assert.Equal(ScheduleFrequencyTypes.Weekly, back.RecurrenceSchedule.Frequency);
            Assert.Equal(ScheduleDaysOfWeekTypes.Monday, back.RecurrenceSchedule.DaysOfWeek);
            Assert.True(back.TransportConfiguration.AutoSelectTransport);
        }

        [Fact]
        public void BackupJobTemplate_SavedAgain_KeepsEveryVersionAndOneCurrent()
        {
            var templates = Get<ITemplateDataManager>();
            var template = SaveBackupTemplate(SaveRepository());
            var firstVersion = template.TemplateVersionId;

            template.Name = template.Name + "-v2";
            template.MarkChanged();
            templates.Save(template);

            var current = templates.GetCurrentBackupJobTemplate(template.ID);
            Assert.Equal(template.Name, current.Name);
            Assert.NotEqual(firstVersion, current.TemplateVersionId);
            Assert.Equal(2, templates.GetAllBackupTemplatesForId(template.ID).Count);
            Assert.False(templates.GetBackupJobTemplateByVersionID(firstVersion).IsCurrent);
        }

        [Fact]
        public void Job_WithTasks_FoundByTheJobSearch()
        {
            var repository = SaveRepository();
            var template = SaveBackupTemplate(repository);
            var job = new BackupJobDTO(Guid.NewGuid())
            {
                TemplateVersionID = template.TemplateVersionId,
                State = JobStateTypes.Completed,
                Status = JobStatusTypes.Success,
                StartedOn = DateTime.Now.AddMinutes(-30),
                FinishedOn = DateTime.Now,
                JobTasks = new List<JobTaskDTO>()
            };
            foreach (var vm in new[] { "web01", "db01" })
            {
                var task = new BackupJobTaskDTO(job.ID, "nightly: " + vm, new JobTaskStatusDTO(TaskStateTypes.Completed) { Status = TaskStatusTypes.Success }, repository.ID, repository.Name)
                {
                    MachineName = vm,
                    MachineUUID = "564d-" + vm,
                    StartedOn = DateTime.Now.AddMinutes(-30),
                    FinishedOn = DateTime.Now
                };
                task.MarkChanged();
                job.JobTasks.Add(task);
            }
            job.MarkChanged();

            Get<IJobDataManager>().Save(job);

            var search = new JobSearchTemplateDTO(Guid.NewGuid()) { TemplateVersionId = template.TemplateVersionId, JobType = JobTypes.Backup };
            search.MarkChanged();
            var found = Get<IJobDataManager>().Search(search);
            var back = Assert.IsType<BackupJobDTO>(Assert.Single(found));
            Assert.Equal(job.ID, back.ID);
            Assert.Equal(JobStatusTypes.Success, back.Status);
            Assert.Equal(JobStateTypes.Completed, back.State);
            Assert.Equal(new[] { "db01", "web01" }, back.JobTasks.Select(t => t.MachineName).OrderBy(n => n));
            Assert.All(back.JobTasks.Cast<BackupJobTaskDTO>(), t => Assert.Equal(repository.Name, t.DestinationRepositoryName));

            var byVm = new JobSearchTemplateDTO(Guid.NewGuid()) { VirtualMachineName = "db01", RepositoryId = repository.ID };
            byVm.MarkChanged();
            Assert.Equal(job.ID, Assert.Single(Get<IJobDataManager>().Search(byVm)).ID);
            Assert.Equal(2, Get<IJobDataManager>().GetJob(job.ID).JobTasks.Count);
        }

        [Fact]
        public void SavePoint_MarksItsVmHostAndRepository_UntilDeleted()
        {
            var savePoints = Get<ISavePointDataManager>();
            var repository = SaveRepository();
            var savePoint = SaveSavePoint(repository);

            // the inventory tree offers Restore for a VM (by its UUID) or host (by name) that has an active save point
            Assert.True(savePoints.DoesNodeHaveActiveSavepoint(new Guid(savePoint.VMUUID)));
            Assert.True(savePoints.DoesNodeHaveActiveSavepoint(savePoint.InventorySourceName));
            Assert.True(savePoints.DoesRepoHaveActiveSavepoint(repository.ID));

            var back = savePoints.GetSavePoint(savePoint.ID);
            back.MarkToBeDeleted();
            savePoints.Save(back);

            Assert.False(savePoints.DoesNodeHaveActiveSavepoint(new Guid(savePoint.VMUUID)));
            Assert.False(savePoints.DoesNodeHaveActiveSavepoint(savePoint.InventorySourceName));
            Assert.False(savePoints.DoesRepoHaveActiveSavepoint(repository.ID));
            Assert.Empty(savePoints.GetSavePointsByRepositoryId(repository.ID, false));
            Assert.True(savePoints.GetSavePointWithoutConfig(savePoint.ID).IsDeleted);
        }
    }
}
