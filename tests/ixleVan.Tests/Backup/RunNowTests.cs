using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;
using static ixleVan.Tests.Service.ServiceTests;

namespace ixleVan.Tests.Backup
{
    /// <summary>
    /// A backup as the client runs it: "Run now" of a backup job template of a VM of the stand-in vCenter into an SFTP repository
    /// on this machine, through the ixleVan service (JobManager.RunJobTemplateNow). The licence stand-in refuses every
    /// licence, so the task fails its validation (BackupJobTaskBE.ValidateTask) with the product's licence message.
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class RunNowTests
    {
        [Fact]
        public void RunNow_Unlicensed_TaskFailsWithTheLicenceMessage()
        {
            WithService(service =>
            {
                var connections = Provider<IConnectionProvider>();
                var inventory = Provider<IInventoryProvider>();
                var jobs = Provider<IJobProvider>();
                WhenStarted(service, connections.GetAllVirtualConnections);
                var args = new ConnectionDTOEventArgs(NotificationTypes.Add, new VcConnectionDTO("127.0.0.1", new WebServiceCredentialsDTO("root", "vmware", 1, 443)));
                connections.ValidateAsync(args);
                connections.SaveAsync(args);
                var vc = connections.GetAllVirtualConnections().Single(c => c.Host == "127.0.0.1");
                // the VMs' ESX host with its shell credentials (this machine's sshd), as the user gives them
                var host = new ConnectionDTOEventArgs(NotificationTypes.Add, new HostConnectionDTO("127.0.0.1", new SshCredentialsDTO("ixlevan", "ixlevan", "vmware", 1, 2222), new WebServiceCredentialsDTO("root", "vmware", 1)));
                connections.ValidateAsync(host, false, false);
                connections.SaveAsync(host);
                try
                {
                    VirtualMachineNodeDTO vm = Until(() => inventory.GetViewAsHostsAndClusters("127.0.0.1").FirstOrDefault()?.Flatten().OfType<VirtualMachineNodeDTO>().FirstOrDefault(v => v.Name == "db01"));
                    Assert.NotNull(vm);
                    var repository = SaveSftpRepository();
                    var template = NewTemplate("db01 now", vm, vc, repository, JobActionTypes.RunNow);
                    jobs.SaveJobTemplate(template);

                    jobs.RunJobTemplateNow(template.ID);

                    JobDTO job = Until(() => jobs.GetAllJobsByTemplateId(template.ID).FirstOrDefault(j => j.JobTasks != null && j.JobTasks.Count > 0
                        && j.JobTasks.All(t => t.Status.Status <= TaskStatusTypes.Canceled)));
                    Assert.NotNull(job);
                    Assert.True(job.JobTasks.Count == 1, string.Join("; ", job.JobTasks.Select(t => t.TaskName + " " + t.MachineName + " " + t.Status.Status + " " + t.Status.Error)));
                    JobTaskDTO task = job.JobTasks.Single();
                    Assert.Equal(TaskStatusTypes.Failed, task.Status.Status);
                    Assert.Contains(ixleVanCommonStrings.IsNotLicensedForFeature, jobs.ReadUserTaskLog(task.ID, JobTypes.Backup));
                    jobs.RemoveJobTemplate(template.ID);
                }
                finally
                {
                    connections.Remove(new ConnectionDTOEventArgs(NotificationTypes.Remove, vc));
                }
            });
        }

        /// <summary>An SFTP repository in a new folder of this machine's repository server, saved through the service.</summary>
        internal static SFTPRepositoryDTO SaveSftpRepository()
        {
            var repository = new SFTPRepositoryDTO(Guid.NewGuid())
            {
                Name = "sftp-" + Guid.NewGuid().ToString("N").Substring(0, 8), Type = RepositoryTypes.SFTP, HostName = "127.0.0.1", Port = 2222,
                TargetDirectory = "/srv/ixlevan-repo/" + Guid.NewGuid().ToString("N").Substring(0, 8), UserName = "ixlevan", UserPassword = "ixlevan", CreatedDate = DateTime.Now
            };
            repository.MarkChanged();
            Provider<IRepositoryProvider>().Save(repository);
            return repository;
        }

        /// <summary>A backup job template of one VM of the vCenter into the repository, as the wizard makes it (not saved).</summary>
        internal static BackupJobTemplateDTO NewTemplate(string name, VirtualMachineNodeDTO vm, WebServiceConnectionDTO vc, RepositoryDTO repository, JobActionTypes action)
        {
            var template = new BackupJobTemplateDTO(Guid.NewGuid())
            {
                CreatedDate = DateTime.Now, Name = name, Description = string.Empty, IsEnabled = true, ExcludedVms = new List<string>(),
                InventoryNodeVirtualizationObjectId = vm.VirtualizationObjectRefID, InventoryNodeName = vm.Name, InventorySourceId = vc.ID,
                InventorySourceName = vc.Host, SpaceSavingTechnologyTypes = SpaceSavingTechnologyTypes.None, IncludedDisks = new List<int> { 0 },
                IncludedRepositories = new List<RepositoryDTO> { repository }, RetentionPolicySavePoints = 5, NotificationList = new List<string>(),
                JobAction = action, TransportConfiguration = new TransportConfigurationDTO(false, false, true, false, true)
            };
            template.MarkChanged();
            return template;
        }

        internal static T Until<T>(Func<T> value) where T : class
        {
            for (DateTime until = DateTime.Now.AddMinutes(2); ; Thread.Sleep(1000))
            {
                T result = value();
                if (result != null || DateTime.Now > until)
                    return result;
            }
        }
    }
}
