using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using Autofac;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Xunit;
using ixleVan.Tests.Backup;
using Zalvitec.ixleVan.Client.Common.RepositoryHelpers;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace ixleVan.Tests.Jobs
{
    /// <summary>
    /// A restore job made from a backup's manifest file, picked by its path on a share of this machine as the restore
    /// wizard's manifest page takes it (SavepointManifestSelectView and its presenter: the share's CIFS repository, the
    /// save point the service reads from the manifest, its file name the manifest's path), saved as the wizard saves it;
    /// its task, as RestoreJobBE builds it, passes its validation (the repository and the save point's files on the share).
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class RestoreFromManifestTests : IClassFixture<BackupTests.Managers>
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly BackupTests.Managers _managers;

        public RestoreFromManifestTests(BackupTests.Managers managers)
        {
            _managers = managers;
        }

        [Fact]
        public void RestoreTemplateFromManifestFile_Saved_ItsTaskPassesValidation()
        {
            new BackupTests(_managers).WithManagers((container, backupTemplate, sftp) =>
            {
                Assert.Equal(TaskStatusTypes.Success, BackupTests.RunBehindTheCheck(container, backupTemplate).Status.Status);
                string manifest = Directory.GetFiles("/" + sftp.TargetDirectory.TrimStart('/'), "*.Manifest.metadata", SearchOption.AllDirectories).Single();
                string path = @"\\127.0.0.1" + manifest.Replace('/', '\\');

                // the manifest page's Add (SavepointManifestSelectView_Presenter.GetSavePointFromManifestRepository)
                var repositories = _managers.Manager<IRepositoryProvider>("RepositoryManager");
                string fileName;
                CIFSRepositoryDTO share = ManifestRepositoryFactory.CreateRepository(path, "ixlevan", "ixlevan", out fileName);
                share.IsReadOnly = true;
                repositories.Save(share);
                var point = (VirtualSavePointDTO)repositories.GetSavePointFromManifestRepository(fileName, share);
                point.ManifestFileDTO.RelativePath = string.Empty;
                foreach (FileMapEntry map in point.ManifestFileDTO.FileMaps)
                    map.RelativeFilePath = map.RelativeFilePath.Substring(map.RelativeFilePath.LastIndexOf('/') + 1);
                point.SavePointTypeID = SavePointTypes.BackupPoint;
                point.FileName = path;

                HostSystemNodeDTO host = _managers.Manager<IInventoryProvider>("InventoryManager").GetViewAsHostsAndClusters("127.0.0.1").First()
                    .Flatten().OfType<HostSystemNodeDTO>().First(h => h.Name == "127.0.0.2");
                DatastoreDTO datastore3 = host.Datastores.First(d => d.Name == "datastore3");
                var template = new RestoreJobTemplateDTO(Guid.NewGuid())
                {
                    CreatedDate = DateTime.Now, Name = "app01 from manifest " + DateTime.Now.Ticks, Description = string.Empty, SavePointSet = new RestoreSavePointSetDTO(),
                    TemplateSubType = RestoreTemplateSubTypes.AdvancedRestore, JobAction = JobActionTypes.RunNow, NotificationList = new List<string>(),
                    TransportConfiguration = new TransportConfigurationDTO()
                };
                var restore = new RestoreSavePointDTO
                {
                    SavePoint = point, Repository = share, Connection = ConnectionCache.Get().GetHostConnections().First(c => c.Host == "127.0.0.2"),
                    RestoreTargetHost = host, MachineName = "app01-mf", PrimaryDatastore = datastore3, NetworkMapping = new List<RestoreAdapter>(),
                    RestoreDisks = point.VirtualMachineConfig.GetDisks().Select(d => new RestoreDisk(d) { DiskDatastore = datastore3 }).ToList()
                };
                template.SavePointSet.SavePoints.Add(restore);
                template.MarkChanged();
                _managers.Manager<IJobProvider>("JobManager").SaveJobTemplate(template);

                // RestoreJobBE.Run makes the task, RestoreJobTaskBE.Restore validates it first
                var factory = container.Resolve<IJobFactory>();
                IRestoreJobBE job = factory.CreateRestoreJob(template, RestoreRecurrenceTypes.Now);
                var jobCache = container.ResolveNamed<CacheManager>("//JobManagerCache");
                jobCache.Add(job.ID.ToString(), job, CacheItemPriority.NotRemovable, null, new NeverExpired());
                Type jobType = job.GetType();
                jobType.GetMethod("OpenUserLogForJob", Any).Invoke(job, null);
                jobType.GetMethod("SetTargetHost", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { restore });
                var task = factory.CreateRestoreJobTask(job.Name, restore, (RestoreJobBaseDTO)jobType.GetField("_restoreJobDTO", Any).GetValue(job));
                var validation = (TaskValidationResult)typeof(RestoreJobTaskBE).GetMethod("ValidateTask", Any).Invoke(task, null);
                jobCache.Remove(job.ID.ToString());
                Assert.True(validation.Result, validation.Message);
            });
        }

        /// <summary>
        /// Add-RestorefromManifestJobTemplate without a password, in the console against the vAPI service, on the
        /// manifest of a backup the product wrote (no key: its repository's encryption is off), answers with the template.
        /// </summary>
        [Fact]
        public void RestoreTemplateFromManifestFile_FromTheConsole_AnswersWithTheTemplate()
        {
            new BackupTests(_managers).WithManagers((container, backupTemplate, sftp) =>
            {
                Assert.Equal(TaskStatusTypes.Success, BackupTests.RunBehindTheCheck(container, backupTemplate).Status.Status);
                string manifest = Directory.GetFiles("/" + sftp.TargetDirectory.TrimStart('/'), "*.Manifest.metadata", SearchOption.AllDirectories).Single();
                // the vAPI service reaches these managers as the ixleVan service's, at tcp://127.0.0.1:8090/
                var remoting = "System.Runtime.Remoting, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
                var serverProvider = Activator.CreateInstance(Type.GetType("System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider, " + remoting));
                serverProvider.GetType().GetProperty("TypeFilterLevel").SetValue(serverProvider, System.Runtime.Serialization.Formatters.TypeFilterLevel.Full);
                var channel = (IChannel)Activator.CreateInstance(Type.GetType("System.Runtime.Remoting.Channels.Tcp.TcpChannel, " + remoting),
                    new System.Collections.Hashtable { { "port", "8090" }, { "name", "vapi-test" } }, null, serverProvider);
                ChannelServices.RegisterChannel(channel, false);
                string exe = API.ConsoleTests.Find(Path.Combine("build", "VAPIService", "bin"), "VAPIService.exe");
                using (var vapi = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono", exe + " DEBUG")
                    { WorkingDirectory = Path.GetDirectoryName(exe), UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true }))
                {
                    vapi.StandardOutput.ReadLine();   // "vApi Service running... Hit any key to end."
                    string output = API.ConsoleTests.Session("Add-RestorefromManifestJobTemplate -ManifestPath '\\\\127.0.0.1" + manifest.Replace('/', '\\') +
                        "' -Username ixlevan -Password ixlevan -JobName mf-console -VMName app01-mfc -TargetHost 127.0.0.2 -PrimaryDatastore datastore3");
                    vapi.Kill();
                    vapi.WaitForExit();
                    ChannelServices.UnregisterChannel(channel);
                    Assert.False(output.Contains("Add-RestorefromManifestJobTemplate :"), output);
                    Assert.Matches(@"JobName +: mf-console\s+JobType +: Restore\s", output);
                }
            });
        }
    }
}
