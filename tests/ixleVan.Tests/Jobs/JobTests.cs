using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using Xunit;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.ixleVan.Localization.Properties;
using static ixleVan.Tests.Service.ServiceTests;

namespace ixleVan.Tests.Jobs
{
    /// <summary>
    /// My Jobs and the job wizards through the service, as the client's services call it over Remoting.
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class JobTests
    {
        /// <summary>
        /// A backup job template saved as the wizard saves it is listed, runs now (a job of it is
        /// recorded) and is removed.
        /// </summary>
        [Fact]
        public void JobTemplate_SavedRunNowAndRemoved()
        {
            var template = NewBackupTemplate("web tier", new List<string>());
            WithService(service =>
            {
                var jobs = Provider<IJobProvider>();
                WhenStarted(service, jobs.GetJobTemplateListings);

                template.MarkChanged();
                jobs.SaveJobTemplate(template);
                Assert.Contains(jobs.GetJobTemplateListings(JobTypes.Backup), t => t.ID == template.ID);

                jobs.RunJobTemplateNow(template.ID);
                for (int i = 0; i < 30 && jobs.GetAllJobsByTemplateId(template.ID).Count == 0; i++)
                    Thread.Sleep(1000);
                Assert.NotEmpty(jobs.GetAllJobsByTemplateId(template.ID));

                jobs.RemoveJobTemplate(template.ID);
                Assert.DoesNotContain(jobs.GetJobTemplateListings(), t => t.ID == template.ID);
            });
        }

        /// <summary>
        /// A backup template as the wizard finishes it (one VM, its disks, incremental, compression, daily)
        /// is read back with its values as the edit wizard opens it; the edit (differential, weekly) is the current version.
        /// </summary>
        [Fact]
        public void BackupTemplate_SavedReadBackAndEdited()
        {
            var template = NewBackupTemplate("nightly web01", new List<string>());
            template.InventoryNodeVirtualizationObjectId = "vm-112";
            template.IncludedDisks.AddRange(new[] { 0, 1 });
            template.Flags = BackupFlagTypes.UseCompression;
            WithService(service =>
            {
                var jobs = Provider<IJobProvider>();
                WhenStarted(service, jobs.GetJobTemplateListings);

                template.MarkChanged();
                jobs.SaveJobTemplate(template);
                var saved = (BackupJobTemplateDTO)jobs.GetCurrentJobTemplateByID(template.ID);
                Assert.Equal(SpaceSavingTechnologyTypes.Incremental, saved.SpaceSavingTechnologyTypes);
                Assert.Equal(BackupFlagTypes.UseCompression, saved.Flags);
                Assert.Equal(new[] { 0, 1 }, saved.IncludedDisks.OrderBy(d => d));
                Assert.Equal(template.IncludedRepositories[0].ID, saved.IncludedRepositories.Single().ID);
                Assert.Equal(ScheduleFrequencyTypes.Daily, saved.RecurrenceSchedule.Frequency);

                saved.SpaceSavingTechnologyTypes = SpaceSavingTechnologyTypes.Differential;
                saved.RecurrenceSchedule.Frequency = ScheduleFrequencyTypes.Weekly;
                saved.RecurrenceSchedule.DaysOfWeek = ScheduleDaysOfWeekTypes.Monday | ScheduleDaysOfWeekTypes.Friday;
                saved.MarkChanged();
                jobs.SaveJobTemplate(saved);
                var edited = (BackupJobTemplateDTO)jobs.GetCurrentJobTemplateByID(template.ID);
                Assert.NotEqual(saved.TemplateVersionId, edited.TemplateVersionId);
                Assert.Equal(SpaceSavingTechnologyTypes.Differential, edited.SpaceSavingTechnologyTypes);
                Assert.Equal(ScheduleDaysOfWeekTypes.Monday | ScheduleDaysOfWeekTypes.Friday, edited.RecurrenceSchedule.DaysOfWeek);
                jobs.RemoveJobTemplate(template.ID);
            });
        }

        /// <summary>
        /// A replication template as its wizard finishes it (web01 to the second host's datastore, its disk and network
        /// mappings, its task failover order) is read back with them as the edit wizard opens it.
        /// </summary>
        [Fact]
        public void ReplicationTemplate_SavedAndReadBackWithItsMappingsAndFailoverOrder()
        {
            var template = new ReplicationJobTemplateDTO
            {
                Name = "repl web01", CreatedDate = DateTime.Now, SourceConnectionId = Guid.NewGuid(), TargetVcConnectionId = Guid.NewGuid(),
                InventoryNodeVirtualizationObjectId = "vm-112", InventoryNodeName = "web01", SourceVirtualMachineUuid = "564d1a2b-3c4d-5e6f-7a8b-9c0d1e2f3a01",
                ReplicaTemplateName = "web01_Replica", PrimaryTargetDatastoreUuid = "datastore3-uuid", TargetHostMoRefId = "host-122",
                DiskMappings = new List<ReplicationDiskMapping> { new ReplicationDiskMapping(2000, "datastore3-uuid") },
                NetworkMappings = new List<ReplicationNetworkMapping> { new ReplicationNetworkMapping(4000, "VM Network") },
                TransportFailoverList = new List<TransportTypeDTO> { new TransportTypeDTO { TransportTypeId = 1, Rank = 0 }, new TransportTypeDTO { TransportTypeId = 2, Rank = 1 } },
                RecurrenceSchedule = new RecurrenceDTO { StartTime = DateTime.Today.AddHours(23), Frequency = ScheduleFrequencyTypes.Daily, Interval = 1, RangeStartDate = DateTime.Today },
                JobAction = JobActionTypes.RunOnSchedule
            };
            WithService(service =>
            {
                var jobs = Provider<IJobProvider>();
                WhenStarted(service, jobs.GetJobTemplateListings);

                template.MarkChanged();
                jobs.SaveJobTemplate(template);
                var saved = (ReplicationJobTemplateDTO)jobs.GetCurrentJobTemplateByID(template.ID);
                Assert.Equal("web01_Replica", saved.ReplicaTemplateName);
                Assert.Equal("datastore3-uuid", saved.DiskMappings.Single().TargetDatastoreUuid);
                Assert.Equal("VM Network", saved.NetworkMappings.Single().TargetNetworkName);
                Assert.Equal(new byte[] { 1, 2 }, saved.TransportFailoverList.OrderBy(t => t.Rank).Select(t => t.TransportTypeId));
                jobs.RemoveJobTemplate(template.ID);
            });
        }

        /// <summary>A backup job template of the Lab datacenter into a CIFS repository, as the wizard makes it.</summary>
        internal static BackupJobTemplateDTO NewBackupTemplate(string name, List<string> notificationList)
        {
            // the repository the wizard's repository page offers (kept as the repository dialog keeps it)
            var repository = new CIFSRepositoryDTO(Guid.NewGuid())
            {
                Name = "repo-" + Guid.NewGuid().ToString("N").Substring(0, 8), Type = RepositoryTypes.CIFS, HostName = "127.0.0.2",
                ShareName = "backups", TargetDirectory = "ixlevan", UserName = "ixlevan", UserPassword = "ixlevan", CreatedDate = DateTime.Now
            };
            repository.MarkChanged();
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            using (var data = builder.Build())
                data.Resolve<IRepositoryDataManager>().Save(repository);
            return new BackupJobTemplateDTO(Guid.NewGuid())
            {
                CreatedDate = DateTime.Now, Name = name, IsEnabled = true, ExcludedVms = new List<string>(),
                InventoryNodeVirtualizationObjectId = "datacenter-2", InventoryNodeName = "Lab", InventorySourceId = Guid.NewGuid(),
                SpaceSavingTechnologyTypes = SpaceSavingTechnologyTypes.Incremental, IncludedDisks = new List<int>(),
                IncludedRepositories = new List<RepositoryDTO> { repository }, RetentionPolicySavePoints = 3,
                RecurrenceSchedule = new RecurrenceDTO { StartTime = DateTime.Today.AddHours(22), Frequency = ScheduleFrequencyTypes.Daily, Interval = 1, RangeStartDate = DateTime.Today },
                NotificationList = notificationList, JobAction = JobActionTypes.RunOnSchedule,
                TransportConfiguration = new TransportConfigurationDTO(false, false, true, false, true)
            };
        }

        /// <summary>
        /// A job search saved from My Jobs' search view is among the saved searches, runs, is updated and removed.
        /// </summary>
        [Fact]
        public void JobSearch_SavedFoundUpdatedAndRemoved()
        {
            WithService(service =>
            {
                var jobs = Provider<IJobProvider>();
                WhenStarted(service, jobs.GetAllJobSearchTemplates);
                var search = new JobSearchTemplateDTO(Guid.NewGuid())
                {
                    Name = "failed backups",
                    JobSearchTemplateType = JobSearchTemplateType.SearchResult,
                    JobType = JobTypes.Backup,
                    TaskStatusType = TaskStatusTypes.Failed,
                    FromDate = DateTime.Today.AddDays(-7),
                    ToDate = DateTime.Today.AddDays(1),
                };

                // as SearchActivityPresenter saves, updates and removes them
                search.MarkChanged();
                jobs.SaveJobSearchTemplate(search);
                var saved = jobs.GetAllJobSearchTemplates().Single(s => s.ID == search.ID);
                Assert.Equal("failed backups", saved.Name);
                Assert.Equal(TaskStatusTypes.Failed, saved.TaskStatusType);
                Assert.All(jobs.JobSearch(saved), j => Assert.Contains(j.JobTasks, t => t.Status.Status == TaskStatusTypes.Failed));

                saved.Name = "failed restores";
                saved.JobType = JobTypes.Restore;
                saved.MarkChanged();
                jobs.UpdateJobSearchTemplate(saved);
                Assert.Equal(JobTypes.Restore, jobs.GetJobSearchTemplateById(search.ID).JobType);

                saved.MarkToBeDeleted();
                jobs.RemoveJobSearchTemplate(saved);
                Assert.DoesNotContain(jobs.GetAllJobSearchTemplates(), s => s.ID == search.ID);
            });
        }

        /// <summary>
        /// A template's task among the search view's results (an upcoming template task has no job task) shows no start time.
        /// </summary>
        [Fact]
        public void JobSearch_TemplateTaskRow_ShowsItsStartTimeAsNotSet()
        {
            var row = new SearchTasksListingItem(null, new UpcomingTemplateTasksListItem { Name = "web01", Type = JobTypes.Backup });
            Assert.Equal(ixleVanCommonStrings.NotSet, row.StartTime);
            Assert.Equal(DateTime.MinValue, row.HiddenStartTime);
        }

        /// <summary>
        /// A legacy .info manifest (the legacy file's XML with the VM's .vmx) gives the restore wizard a legacy save
        /// point whose configuration is read from that .vmx; the wizard gives the file's path on a share of this machine.
        /// </summary>
        [Fact]
        public void LegacyInfoManifest_GivesALegacySavePointWithTheVmxDevices()
        {
            string folder = Directory.CreateDirectory("/srv/ixlevan-repo/legacy-" + Guid.NewGuid().ToString("N").Substring(0, 8)).FullName;
            string info = Path.Combine(folder, "web01.info");
            var legacy = new LegacyFileDTO
            {
                VmName = "web01",
                VmConfigPath = "[datastore1] web01/web01.vmx",
                VmSize = 2048L << 20,
                VmSourceHost = "127.0.0.2",
                VmCreatedOn = new DateTime(2009, 5, 1, 22, 0, 0),
                VmEndedOn = new DateTime(2009, 5, 1, 22, 30, 0),
                VmConfig = "memsize = \"1024\"\nnumvcpus = \"2\"\nscsi0.virtualDev = \"lsilogic\"\n" +
                           "scsi0:0.present = \"true\"\nscsi0:0.fileName = \"web01.vmdk\"\n" +
                           "ethernet0.addressType = \"generated\"\nethernet0.generatedAddress = \"00:0c:29:aa:bb:cc\"\n" +
                           "uuid.bios = \"56 4d 12 34\"\n",
            };
            File.WriteAllText(info, legacy.ToXml());
            WithService(service =>
            {
                var legacyRestore = Provider<ILegacyRestoreProvider>();
                WhenStarted(service, Provider<IRepositoryProvider>().GetAll);

                var savePoint = (VirtualSavePointDTO)legacyRestore.UpdateLegacySavePoint(@"\\127.0.0.1" + info.Replace('/', '\\'), "ixlevan", "ixlevan", null);

                Assert.Equal(SavePointTypes.LegacySavePoint, savePoint.SavePointTypeID);
                Assert.Equal("web01", savePoint.MachineName);
                Assert.Equal(2048, savePoint.SizeInMbOriginal);
                Assert.Equal("web01.vmdk", savePoint.VirtualMachineConfig.GetDisks().Single().StubFileName);
                Assert.Equal("00:0c:29:aa:bb:cc", savePoint.VirtualMachineConfig.GetAdapters().Single().macAddress);
            });
            Directory.Delete(folder, true);
        }
    }
}
