using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Threading;
using Autofac;
using ixleVan.Tests.Backup;
using Xunit;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;

namespace ixleVan.Tests.Jobs
{
    /// <summary>
    /// A restore of app01's save point run now (as On Demand Jobs > Run and Run-JobsNow run it), watched by the
    /// client's callback registered over remoting with the service's ClientManager beside a client that has gone: the client
    /// is told the job has ended, and the job counts My Jobs shows then no longer count it in Current Jobs but in Recent Jobs.
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class JobEndTests : IClassFixture<BackupTests.Managers>
    {
        private readonly BackupTests.Managers _managers;

        public JobEndTests(BackupTests.Managers managers)
        {
            _managers = managers;
        }

        [Fact]
        public void RestoreRunNow_Ended_TheClientsCountsMoveItFromCurrentToRecent()
        {
            new BackupTests(_managers).WithManagers((container, template, repository) =>
            {
                var point = (VirtualSavePointDTO)container.Resolve<ISavePointDataManager>().GetSavePoint(BackupTests.RunBehindTheCheck(container, template).SavePointId.Value);
                HostSystemNodeDTO host = _managers.Manager<IInventoryProvider>("InventoryManager").GetViewAsHostsAndClusters("127.0.0.1").First().Flatten().OfType<HostSystemNodeDTO>().First(h => h.Name == "127.0.0.2");
                DatastoreDTO datastore3 = host.Datastores.First(d => d.Name == "datastore3");
                var restore = new RestoreSavePointDTO
                {
                    SavePoint = point, Repository = repository, Connection = ConnectionCache.Get().GetHostConnections().First(c => c.Host == "127.0.0.2"), RestoreTargetHost = host,
                    MachineName = "app01-ended", PrimaryDatastore = datastore3, NetworkMapping = new List<RestoreAdapter>(),
                    RestoreDisks = point.VirtualMachineConfig.GetDisks().Select(d => new RestoreDisk(d) { DiskDatastore = datastore3 }).ToList()
                };
                var restoreTemplate = new RestoreJobTemplateDTO(Guid.NewGuid())
                {
                    CreatedDate = DateTime.Now, Name = "app01 ended " + DateTime.Now.Ticks, Description = string.Empty, SavePointSet = new RestoreSavePointSetDTO(), IsEnabled = true,
                    JobAction = JobActionTypes.RunNow, NotificationList = new List<string>(), TransportConfiguration = new TransportConfigurationDTO(false, false, true, false, true)
                };
                restoreTemplate.SavePointSet.SavePoints.Add(restore);
                restoreTemplate.MarkChanged();
                var jobs = _managers.Manager<IJobProvider>("JobManager");
                jobs.SaveJobTemplate(restoreTemplate);

                JobViewSummaryDTO before = jobs.InitializeCount();
                int current = before.CurrentJobsCount, recent = before.RecentJobsCount, currentAfter = -1, recentAfter = -1;
                var ended = new ManualResetEvent(false);
                var counted = new ManualResetEvent(false);
                EventHandler<JobChangedEventArgs> changed = (s, e) => { if (e.Job.Name == restoreTemplate.Name && e.Job.State == JobStateTypes.Completed) ended.Set(); };
                EventHandler<JobViewSummaryEventArgs> summary = (s, e) =>
                {
                    if (ended.WaitOne(0) && !counted.WaitOne(0))
                    {
                        currentAfter = e.JobViewSummaryDTO.CurrentJobsCount;
                        recentAfter = e.JobViewSummaryDTO.RecentJobsCount;
                        counted.Set();
                    }
                };
                var client = (IClientRegistration)_managers.Manager<IClientManager>("ClientManager");
                ClientCallBack.Get().JobChangedEvent += changed;
                ClientCallBack.Get().JobViewSummaryCountChangedEvent += summary;
                // the client's callback channel, as ServiceManager makes it; the remoting channels' assembly is not referenced
                var remoting = "System.Runtime.Remoting, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
                var channel = (IChannelReceiver)Activator.CreateInstance(Type.GetType("System.Runtime.Remoting.Channels.Tcp.TcpChannel, " + remoting),
                    new System.Collections.Hashtable { { "port", "0" }, { "name", "job-end-test" } }, null, null);
                ChannelServices.RegisterChannel(channel, false);
                RemotingServices.Marshal(ClientCallBack.Get(), "job-end-client");
                Guid gone = Guid.NewGuid();
                client.RegisterClient(gone, (IClientCallback)Activator.GetObject(typeof(IClientCallback), "tcp://127.0.0.1:1/gone"));
                client.RegisterClient(ClientCallBack.Get().ClientIdentifier, (IClientCallback)Activator.GetObject(typeof(IClientCallback), channel.GetUrlsForUri("job-end-client")[0]));
                try
                {
                    jobs.RunJobTemplateNow(restoreTemplate.ID);
                    Assert.True(counted.WaitOne(TimeSpan.FromMinutes(2)), "the client was not told the job ended");
                    Assert.Equal(current, currentAfter);
                    Assert.Equal(recent + 1, recentAfter);
                }
                finally
                {
                    client.UnregisterClient(ClientCallBack.Get().ClientIdentifier);
                    client.UnregisterClient(gone);
                    RemotingServices.Disconnect(ClientCallBack.Get());
                    ChannelServices.UnregisterChannel(channel);
                    ClientCallBack.Get().JobChangedEvent -= changed;
                    ClientCallBack.Get().JobViewSummaryCountChangedEvent -= summary;
                    jobs.RemoveJobTemplate(restoreTemplate.ID);
                    if (Directory.Exists("/vmfs/volumes/4e6f8a2b-1c3d5e7f-90a1-00000000b2c5/app01-ended"))
                        Directory.Delete("/vmfs/volumes/4e6f8a2b-1c3d5e7f-90a1-00000000b2c5/app01-ended", true);
                }
            });
        }
    }
}
