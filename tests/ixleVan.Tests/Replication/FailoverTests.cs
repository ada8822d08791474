using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using Xunit;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using static ixleVan.Tests.Service.ServiceTests;

namespace ixleVan.Tests.Replication
{
    /// <summary>
    /// Test failover, resume and failover as My Jobs calls them (JobManager: RunJobTemplateTestFailoverNow, ResumeTestFailoverTask,
    /// RunJobTemplateFailoverNow) for a replication job of web01 to the ESX host 127.0.0.2. The replica is one a licensed
    /// run left: the stand-in host holds web01_replica, and the run's task is recorded as a replication records it
    /// (succeeded, with the replica's uuid).
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class FailoverTests
    {
        private const string Replica = "564d1a2b-3c4d-5e6f-7a8b-9c0d1e2f3a11";

        [Fact]
        public void TestFailover_Resume_ThenFailover_TheTemplateIsFailedOver()
        {
            string inventoryFile = Path.Combine(Path.GetTempPath(), "failover-inventory.xml");
            string xml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VimStandInInventory.xml"));
            File.WriteAllText(inventoryFile, xml.Replace("<vm name=\"app01\"", "<vm name=\"web01_replica\" uuid=\"" + Replica + "\" guestId=\"windows7Server64Guest\" cpus=\"1\" memoryMB=\"2048\" version=\"vmx-07\"><disk capacityGB=\"20\" /></vm>\n      <vm name=\"app01\""));
            Environment.SetEnvironmentVariable("VIM_STANDIN_INVENTORY", inventoryFile);
            try
            {
                WithService(service =>
                {
                    Environment.SetEnvironmentVariable("VIM_STANDIN_INVENTORY", null); // the service has it; the stand-ins of this process keep theirs
                    var connections = Provider<IConnectionProvider>();
                    var jobs = Provider<IJobProvider>();
                    WhenStarted(service, connections.GetAllVirtualConnections);
                    var host = new ConnectionDTOEventArgs(NotificationTypes.Add, new HostConnectionDTO("127.0.0.2", new SshCredentialsDTO("ixlevan", "ixlevan", "vmware", 1, 2222), new WebServiceCredentialsDTO("root", "vmware", 1)));
                    connections.ValidateAsync(host, false, false);
                    connections.SaveAsync(host);
                    var args = new ConnectionDTOEventArgs(NotificationTypes.Add, new VcConnectionDTO("127.0.0.1", new WebServiceCredentialsDTO("root", "vmware", 1, 443)));
                    connections.ValidateAsync(args);
                    connections.SaveAsync(args);
                    var saved = Until(() => connections.GetAllVirtualConnections().Where(c => c.Host == "127.0.0.1" || c.Host == "127.0.0.2").ToList() is var both && both.Count == 2 ? both : null);
                    try
                    {
                        VirtualMachineNodeDTO vm = Until(() => Provider<IInventoryProvider>().GetViewAsHostsAndClusters("127.0.0.1").FirstOrDefault()?.Flatten().OfType<VirtualMachineNodeDTO>().FirstOrDefault(v => v.Name == "web01"));
                        var template = new ReplicationJobTemplateDTO(Guid.NewGuid())
                        {
                            CreatedDate = DateTime.Now, Name = "web01 replica", Description = string.Empty, IsEnabled = true, NotificationList = new List<string>(),
                            InventoryNodeVirtualizationObjectId = vm.VirtualizationObjectRefID, InventoryNodeName = vm.Name, ReplicaTemplateName = "web01_replica",
                            SourceConnectionId = saved.Single(c => c.Host == "127.0.0.1").ID, TargetHostConnectionId = saved.Single(c => c.Host == "127.0.0.2").ID,
                            SourceVirtualMachineUuid = vm.UUID, TargetHostMoRefId = "ha-host", PrimaryTargetDatastoreUuid = "4e6f8a2b-1c3d5e7f-90a1-00000000b2c5",
                            ReplicationTechnologyType = ReplicationTechnologyTypes.Differential, JobAction = JobActionTypes.RunNow,
                            NetworkMappings = new List<Zalvitec.ixleVan.Facade.Replication.ReplicationNetworkMapping>(), DiskMappings = new List<Zalvitec.ixleVan.Facade.Replication.ReplicationDiskMapping>(),
                            TransportFailoverList = new List<TransportTypeDTO> { new TransportTypeDTO { TransportTypeId = 2, Rank = 1 } }
                        };
                        template.MarkChanged();
                        jobs.SaveJobTemplate(template);
                        jobs.RunJobTemplateNow(template.ID);
                        var run = (ReplicationJobTaskDTO)Until(() => jobs.GetAllJobsByTemplateId(template.ID).SelectMany(j => j.JobTasks ?? new List<JobTaskDTO>()).FirstOrDefault(t => t.Status.State == TaskStateTypes.Completed));
                        run.Status.Status = TaskStatusTypes.Success;
                        run.TargetVirtualMachineUuid = Replica;
                        run.MarkChanged();
                        var builder = new ContainerBuilder();
                        builder.RegisterModule(new DataManagerModule());
                        using (IContainer data = builder.Build())
                        {
                            data.Resolve<ITaskDataManager>().Save(run);
                        }

                        // the test failover task powers the replica on and waits; resume ends it
                        jobs.RunJobTemplateTestFailoverNow(template.ID, false);
                        JobTaskDTO paused = Until(() => jobs.GetJobListings().SelectMany(j => j.JobTasks ?? new List<JobTaskDTO>()).FirstOrDefault(t => t.Status.State == TaskStateTypes.Paused));
                        Assert.NotNull(paused);
                        jobs.ResumeTestFailoverTask(paused.ID);
                        JobTaskDTO resumed = Until(() => jobs.GetAllJobsByTemplateId(template.ID).SelectMany(j => j.JobTasks ?? new List<JobTaskDTO>()).FirstOrDefault(t => t.ID == paused.ID && t.Status.State == TaskStateTypes.Completed));
                        Assert.Equal(TaskStatusTypes.Success, resumed?.Status.Status);

                        // the failover task ends and marks the template failed over
                        jobs.RunJobTemplateFailoverNow(template.ID, false);
                        Assert.NotNull(Until(() => jobs.GetJobTemplateListings(JobTypes.Replication).OfType<ReplicationJobTemplateDTO>().FirstOrDefault(t => t.ID == template.ID && t.IsFailedOver)));
                        jobs.RemoveJobTemplate(template.ID);
                    }
                    finally
                    {
                        foreach (WebServiceConnectionDTO c in saved)
                            connections.Remove(new ConnectionDTOEventArgs(NotificationTypes.Remove, c));
                    }
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("VIM_STANDIN_INVENTORY", null);
                File.Delete(inventoryFile);
            }
        }

        private static T Until<T>(Func<T> value) where T : class
        {
            for (DateTime until = DateTime.Now.AddMinutes(2); ; Thread.Sleep(1000))
            {
                T result = null;
                try
                {
                    result = value();
                }
                catch (Exception) when (DateTime.Now < until)
                {
                }
                if (result != null || DateTime.Now > until)
                    return result;
            }
        }
    }
}
