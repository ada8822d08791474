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
using static ixleVan.Tests.Backup.RunNowTests;
using static ixleVan.Tests.Service.ServiceTests;

namespace ixleVan.Tests.Jobs
{
    /// <summary>
    /// Two backup job templates run now back to back (as two Run-JobsNow or two Run clicks) both end.
    /// A job that raised its notice to the job service while holding its task list (BackupJobBE.Run) waited
    /// for the service's lock, held by the service counting jobs for the other job's notice and waiting for that list.
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class RunNowTogetherTests
    {
        [Fact]
        public void TwoBackupJobsRunNowAtOnce_BothEnd()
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
                try
                {
                    List<VirtualMachineNodeDTO> vms = Until(() => inventory.GetViewAsHostsAndClusters("127.0.0.1").FirstOrDefault()?.Flatten().OfType<VirtualMachineNodeDTO>()
                        .Where(v => v.Name == "app01" || v.Name == "web01").ToList() is List<VirtualMachineNodeDTO> l && l.Count == 2 ? l : null);
                    Assert.NotNull(vms);
                    var repository = SaveSftpRepository();
                    var templates = vms.Select(vm => NewTemplate(vm.Name + " now", vm, vc, repository, JobActionTypes.RunNow)).ToList();
                    templates.ForEach(t => jobs.SaveJobTemplate(t));

                    // My Jobs counts the current jobs (InitializeCount) while they start, as its views do when opened
                    bool counting = true;
                    for (int i = 0; i < 2; i++)
                        new Thread(() => { try { while (counting) jobs.InitializeCount(); } catch (Exception) { /* the service stopped */ } }) { IsBackground = true }.Start();
                    templates.ForEach(t => jobs.RunJobTemplateNow(t.ID));

                    var ended = Until(() => templates.All(t => jobs.GetAllJobsByTemplateId(t.ID).Any(j => j.State == JobStateTypes.Completed)) ? templates : null);
                    counting = false;
                    Assert.True(ended != null, string.Join("; ", templates.SelectMany(t => jobs.GetAllJobsByTemplateId(t.ID)).Select(j => j.Name + " " + j.State)));
                    templates.ForEach(t => jobs.RemoveJobTemplate(t.ID));
                }
                finally
                {
                    connections.Remove(new ConnectionDTOEventArgs(NotificationTypes.Remove, vc));
                }
            });
        }
    }
}
