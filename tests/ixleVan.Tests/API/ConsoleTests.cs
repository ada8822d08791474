using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using ixleVan.Tests.Service;
using Xunit;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace ixleVan.Tests.API
{
    /// <summary>
    /// The ixleVan cmdlets as a user runs them: lines typed into the PowerShell console (stubs/System.Management.Automation)
    /// after Add-PSSnapin, against the vAPI service and the ixleVan service, both running.
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class ConsoleTests : IClassFixture<ConsoleTests.Services>
    {
        private readonly Services _services;

        public ConsoleTests(Services services)
        {
            _services = services;
        }

        /// <summary>
        /// The ixleVan service (as ServiceTests starts it) and the vAPI service (mono VAPIService.exe DEBUG), started
        /// after two repositories with a template each are in the database (the service loads the templates it saves).
        /// </summary>
        public class Services : IDisposable
        {
            public readonly BackupJobTemplateDTO ForJobs = SaveRepositoryAndTemplate();
            private readonly ManualResetEvent _started = new ManualResetEvent(false);
            private readonly ManualResetEvent _stop = new ManualResetEvent(false);
            private readonly Thread _service;
            private readonly Process _vapi;

            public Services()
            {
                _service = new Thread(() => ServiceTests.WithService(service =>
                {
                    ServiceTests.WhenStarted(service, ServiceTests.Provider<IConfigurationOptionsProvider>().GetDBVersionNumber);
                    _started.Set();
                    _stop.WaitOne();
                }));
                _service.Start();
                Assert.True(_started.WaitOne(TimeSpan.FromMinutes(4)), "the ixleVan service did not start");
                string exe = Find(Path.Combine("build", "VAPIService", "bin"), "VAPIService.exe");
                _vapi = Process.Start(new ProcessStartInfo("mono", exe + " DEBUG")
                {
                    WorkingDirectory = Path.GetDirectoryName(exe),
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true
                });
                _vapi.StandardOutput.ReadLine();   // "vApi Service running... Hit any key to end."

                // the ESX host that restores and replicas go to, added before the vCenter that also lists it
                Session("Add-EsxHost 127.0.0.2 ixlevan -RootPassword vmware -UserPassword ixlevan -Port 2222");
                for (int i = 0; i < 60 && !ServiceTests.Provider<IConnectionProvider>().GetHostConnections().Any(c => c.Host == "127.0.0.2"); i++)
                {
                    Thread.Sleep(500);
                }
            }

            public void Dispose()
            {
                // the sessions' connections go with the service's run, so later tests add their own (the backup tests' host)
                var connections = ServiceTests.Provider<IConnectionProvider>();
                foreach (var connection in connections.GetAllVirtualConnections().Where(c => c.Host == "127.0.0.1" || c.Host == "127.0.0.2").ToList())
                {
                    connections.Remove(new ConnectionDTOEventArgs(NotificationTypes.Remove, connection));
                }
                _vapi.Kill();
                _vapi.WaitForExit();
                _stop.Set();
                _service.Join();
            }
        }

        internal static string Find(string folder, string file)
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, folder)))
                {
                    return new DirectoryInfo(Path.Combine(dir.FullName, folder)).GetFiles(file, SearchOption.AllDirectories)
                        .OrderByDescending(f => f.LastWriteTimeUtc).First().FullName;
                }
            }
            throw new FileNotFoundException(file);
        }

        /// <summary>Types the lines into the console after Add-PSSnapin, in the folder that holds ixleVan.dll; returns what it printed.</summary>
        internal static string Session(params string[] lines)
        {
            string console = Find(Path.Combine("stubs", "System.Management.Automation", "Console", "bin"), "PowerShell.exe");
            var start = new ProcessStartInfo("mono", console)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process shell = Process.Start(start))
            {
                shell.StandardInput.WriteLine("Add-PSSnapin ixleVan.API.PowerShell");
                foreach (string line in lines)
                {
                    shell.StandardInput.WriteLine(line);
                }
                shell.StandardInput.Close();
                string output = shell.StandardOutput.ReadToEnd();
                shell.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// A CIFS repository as the service keeps one once verified, and a backup job template into it, saved through
        /// the data managers (no CIFS share here for the cmdlets to add one on).
        /// </summary>
        private static BackupJobTemplateDTO SaveRepositoryAndTemplate()
        {
            var repository = new CIFSRepositoryDTO(Guid.NewGuid())
            {
                Name = "repo-" + Guid.NewGuid().ToString("N").Substring(0, 8),
                Type = RepositoryTypes.CIFS,
                HostName = "127.0.0.1",
                ShareName = "backups",
                TargetDirectory = "ixlevan",
                UserName = "operator",
                UserPassword = "secret",
                CreatedDate = DateTime.Now
            };
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            using (IContainer data = builder.Build())
            {
                repository.MarkChanged();
                data.Resolve<IRepositoryDataManager>().Save(repository);
                var template = new BackupJobTemplateDTO(Guid.NewGuid())
                {
                    CreatedDate = DateTime.Now,
                    Name = "nightly-" + Guid.NewGuid().ToString("N").Substring(0, 8),
                    IsEnabled = true,
                    InventoryNodeVirtualizationObjectId = "vm-112",
                    InventoryNodeName = "web01",
                    Flags = BackupFlagTypes.Compression,
                    ExcludedVms = new List<string>(),
                    IncludedDisks = new List<int>(),
                    IncludedRepositories = new List<RepositoryDTO> { repository },
                    RetentionPolicySavePoints = 7,
                    RecurrenceSchedule = new RecurrenceDTO { StartTime = new DateTime(2027, 1, 4, 1, 30, 0), Frequency = ScheduleFrequencyTypes.Daily, Interval = 1, RangeStartDate = new DateTime(2027, 1, 4) },
                    NotificationList = new List<string>(),
                    JobAction = JobActionTypes.RunOnSchedule,
                    TransportConfiguration = new TransportConfigurationDTO(true, false, false, false, false)
                };
                template.MarkChanged();
                data.Resolve<ITemplateDataManager>().Save(template);
                return template;
            }
        }

        /// <summary>
        /// An SFTP repository added on this machine (build/host.sh) is listed; a CIFS repository whose share is
        /// missing is refused with the service's message; the SFTP one's save points come through a pipeline that
        /// binds its Id by property name, and it is removed (marked deleted).
        /// </summary>
        [Fact]
        public void Repositories()
        {
            string name = "sftp-" + Guid.NewGuid().ToString("N").Substring(0, 8);

            string added = Session(
                "Add-SftpRepository -Server 127.0.0.1 -Port 2222 -TargetDirectory /srv/ixlevan-repo/" + name + " -User ixlevan -Password ixlevan -Name " + name,
                "Add-CifsRepository -Server 127.0.0.1 -ShareName noshare -DomainName WORKGROUP -User nobody -Password none -Name cifs1",
                "Get-Repository SFTP");
            string id = System.Text.RegularExpressions.Regex.Match(added, @"Id +: (\S+)\s+IsDeleted +: False\s+IsReadOnly +: False\s+Name +: " + name + @"\s").Groups[1].Value;
            string output = Session(
                "Get-Repository -Id " + id + " | Get-RepositorySavePoint",
                "Remove-Repository " + id,
                "Get-Repository -Id " + id);

            Assert.Contains("Add-CifsRepository : Unable to Add Repository.", added);
            Assert.DoesNotContain("Add-SftpRepository :", added);
            Assert.NotEqual("", id);
            Assert.DoesNotContain("Get-RepositorySavePoint :", output);
            Assert.Matches(@"Id +: " + id + @"\s+IsDeleted +: True\s", output);
        }

        /// <summary>
        /// The stand-in vCenter added with positional values is among the connections; an add refused before it (a
        /// wrong root password) does not refuse it: each add is judged by its own validation.
        /// </summary>
        [Fact]
        public void ConnectionsAndInventory()
        {
            string output = Session(
                "Add-EsxHost 127.0.0.4 ixlevan -RootPassword wrong -UserPassword ixlevan -Port 2222",
                "Add-VirtualCenter 127.0.0.1 administrator vmware",
                "$c = Get-Connection",
                "$c",
                "Update-Inventory");

            Assert.Contains("Add-EsxHost : Unable to add ESX Host.", output);
            Assert.Matches(@"ConnectionType +: VirtualCenter\s+Host +: 127\.0\.0\.1\s+User +: administrator", output);
            Assert.DoesNotContain("Update-Inventory :", output);
        }

        /// <summary>
        /// A backup template for the stand-in vCenter into a kept repository, added from values held in variables;
        /// schedules and flags made in the console, values converted to the parameters' types; a saved template
        /// goes by value through a pipeline into Update-BackupJobTemplate, is disabled, enabled, run (its job listed)
        /// and removed.
        /// </summary>
        [Fact]
        public void Jobs()
        {
            Guid id = _services.ForJobs.ID;
            string name = "console-" + Guid.NewGuid().ToString("N").Substring(0, 8);

            string added = Session(
                "Add-VirtualCenter 127.0.0.1 administrator vmware",
                "$vc = Get-InventoryEntity VirtualCenter -Block $true",
                "$r = Get-Repository -Id " + _services.ForJobs.IncludedRepositories[0].ID,
                "$s = New-DailySchedule -StartTime '2027-01-04 01:30' -WeekdayOnly $false",
                "$f = New-BackupFlag -UseCompression $true",
                "Add-BackupJobTemplate -JobName " + name + " -JobEntity $vc -TargetRepository $r -JobSchedule $s -Flags $f -NumberOfSavePoints 3 -SpaceSavingTechnologyTypeFlag None");
            string output = Session(
                "New-WeeklySchedule -ExecutionDays 'Monday,Friday' -StartTime '2027-01-04 01:30' -Interval 2",
                "New-IntervalSchedule 0 6 0 '2027-01-04 01:30'",
                "New-BackupFlag -UseCompression $true -EnableGuestQuiescing",
                "Run-JobsNow",
                "$t = Get-JobTemplate -ID " + id,
                "$t | Update-BackupJobTemplate -JobDescription 'from the console' -NumberOfSavePoints 3",
                "Disable-Job " + id,
                "Get-JobTemplate -ID " + id,
                "Enable-Job " + id,
                "Run-JobsNow " + id,
                "Get-Job -JobTemplateIDs " + id,
                "Remove-JobTemplate " + id,
                "Get-JobTemplate -ID " + id);

            Assert.Matches(@"InventoryNodeVirtualizationObjectId +: group-d1\s", added);
            Assert.Matches(@"JobName +: " + name + @"\s", added);
            Assert.Matches(@"ExecutionDays +: Monday, Friday\s", output);
            Assert.Matches(@"Frequency +: Weekly\s", output);
            Assert.Matches(@"Interval +: 2\s", output);
            Assert.Matches(@"IntervalHour +: 6\s", output);
            Assert.Contains("UseCompression, EnableGuestQuiescing", output);
            Assert.Contains("Run-JobsNow : Cannot process command because of one or more missing mandatory parameters: TemplateIds.", output);
            Assert.Matches(@"RetentionPolicySavePoints +: 3\s", output);
            Assert.Matches(@"Description +: from the console\s+Id +: " + id + @"\s+IsCurrent +: True\s+IsDeleted +: False\s+IsEnabled +: False\s", output);
            Assert.DoesNotContain("Enable-Job :", output);
            Assert.DoesNotContain("Run-JobsNow : Unable", output);
            Assert.DoesNotContain("Get-Job :", output);
            Assert.DoesNotContain("Remove-JobTemplate :", output);
            Assert.Contains("Get-JobTemplate : ", output);
        }

        /// <summary>
        /// A restore template for a save point of app01 (kept as a backup keeps it, its VM's configuration from the
        /// service) to the ESX host, and a replication template of web01 picked from the vCenter's VMs; each is updated from
        /// the console (the restore template through a pipeline); both run now; the replication's jobs are listed, its task
        /// ends with the licence message; a failover then finds no replica.
        /// </summary>
        [Fact]
        public void RestoreAndReplicationTemplates()
        {
            Guid repository = _services.ForJobs.IncludedRepositories[0].ID;
            var host = ServiceTests.Provider<IConnectionProvider>().GetHostConnections().Single(c => c.Host == "127.0.0.2");
            var savePoint = new VirtualSavePointDTO(Guid.NewGuid())
            {
                VMUUID = "564d1a2b-3c4d-5e6f-7a8b-9c0d1e2f3a03", MachineName = "app01", VMPath = "[datastore3] app01/app01.vmx", HostName = "127.0.0.2",
                VirtualMachineConfig = ServiceTests.Provider<IInventoryProvider>().GetVirtualMachineConfiguration("564d1a2b-3c4d-5e6f-7a8b-9c0d1e2f3a03", host),
                InventorySourceConnectionID = host.ID, InventorySourceName = "127.0.0.2", InventorySourceType = InventorySourceTypes.Host,
                RepositoryID = repository, StartTime = DateTime.Now.AddMinutes(-5), EndTime = DateTime.Now, FileName = "app01.info",
                ManifestFileDTO = new ManifestFileDTO { Version = ManifestFileDTO.CURRENT_VERSION, VirtualMachineIdentifier = "564d1a2b-3c4d-5e6f-7a8b-9c0d1e2f3a03", RelativePath = "app01" }
            };
            savePoint.MarkChanged();
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            using (IContainer data = builder.Build())
            {
                data.Resolve<ISavePointDataManager>().Save(savePoint);
            }

            string added = Session(
                "Add-VirtualCenter 127.0.0.1 administrator vmware",
                "$sp = Get-RepositorySavePoint -Id " + repository,
                "Add-RestoreJobTemplate -JobName restore-app01 -SavePoint $sp -TargetHost 127.0.0.2 -PrimaryDatastore datastore3",
                "$vms = Get-InventoryEntity VirtualMachine -Block $true",
                "$hosts = Get-InventoryEntity EsxHost",
                "$f = New-ReplicationFlag",
                "Add-ReplicationJobTemplate -JobName replica-web01 -JobEntity $vms[1] -TargetHost $hosts[1] -ReplicateName web01_replica -Type Differential -PrimaryDatastore datastore3 -Flags $f");
            var ids = System.Text.RegularExpressions.Regex.Matches(added, @"\nId +: (\S+)").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToArray();
            string output = Session(
                "$t = Get-JobTemplate -ID " + ids[0],
                "$t | Update-RestoreJobTemplate -JobName restore-app01-b -JobDescription 'restore from the console'",
                "Get-JobTemplate -ID " + ids[0],
                "$t = Get-JobTemplate -ID " + ids[1],
                "Update-ReplicationJobTemplate $t -JobDescription 'replica from the console'",
                "Get-JobTemplate -ID " + ids[1],
                "Run-JobsNow " + ids[0],
                "Run-JobsNow " + ids[1]);
            // the job's task saves its state as it goes (a replication task saved as a backup one stopped the service);
            // it finds its target host (ha-host) in the ESX host's inventory and ends at the licence check
            string jobs = "";
            for (int i = 0; i < 20 && !System.Text.RegularExpressions.Regex.IsMatch(jobs, @"Error +: \S"); i++)
            {
                Thread.Sleep(3000);
                jobs = Session("$j = Get-Job -JobTemplateIDs " + ids[1], "$j", "$t = $j[0].JobTasks", "$t.Status");
            }
            // a failover with no replica made: its task (the source VM's uuid kept, so Get-Job reads it) finds no replica
            string failover = Session("Run-ReplicationFailover " + ids[1]);
            for (int i = 0; i < 20 && !failover.Contains("Cannot Find Replica"); i++)
            {
                Thread.Sleep(3000);
                failover = Session("$j = Get-Job -JobTemplateIDs " + ids[1], "$t = $j[0].JobTasks", "$t.Status");
            }

            Assert.Matches(@"JobType +: Restore\s", added);
            Assert.Matches(@"InventoryNodeName +: web01\s", added);
            Assert.Matches(@"PrimaryTargetDatastoreUuid +: 4e6f8a2b-1c3d5e7f-90a1-00000000b2c5\s", added);
            Assert.Equal(2, ids.Length);
            Assert.DoesNotContain("Update-RestoreJobTemplate :", output);
            Assert.Matches(@"Description +: restore from the console\s+Id +: " + ids[0] + @"\s[\s\S]*JobName +: restore-app01-b\s", output);
            Assert.Matches(@"Description +: replica from the console\s+Id +: " + ids[1] + @"\s", output);
            Assert.Matches(@"JobState +: \w+\s+JobStatus +: \w+\s+ParentJobTemplateID", jobs);
            Assert.Matches(@"Error +: is not licensed\s", jobs);
            Assert.DoesNotMatch(@"JobType +: Restore\s", jobs);   // Get-Job lists the replication template's jobs only
            Assert.DoesNotContain("Get-Job :", jobs);
            Assert.Matches(@"Error +: Internal Error: Cannot Find Replica\s", failover);
        }

        /// <summary>
        /// A replication template of web01 to its vCenter host (no connection of its own) is moved by
        /// Update-ReplicationJobTemplate to the vCenter's other host, the ESX host added on its own: the template takes
        /// that host and its datastore, and keeps the flags it was added with (no -Flags given).
        /// </summary>
        [Fact]
        public void ReplicationTemplate_UpdatedToAnotherHost_TakesThatHost()
        {
            Session("Add-VirtualCenter 127.0.0.1 administrator vmware");
            var vms = System.Text.RegularExpressions.Regex.Matches(Session("Get-InventoryEntity VirtualMachine -Block $true"), @"(?m)^Name +: (\S+)").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToList();
            var hosts = System.Text.RegularExpressions.Regex.Matches(Session("Get-InventoryEntity EsxHost"), @"(?m)^VirtualizationObjectRefID +: (\S+)").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToList();
            string id = Session(
                "$vms = Get-InventoryEntity VirtualMachine -Block $true",
                "$hosts = Get-InventoryEntity EsxHost",
                "$f = New-ReplicationFlag -EnableGuestQuiescing $true",
                "$a = Add-ReplicationJobTemplate -JobName moved-web01 -JobEntity $vms[" + vms.IndexOf("web01") + "] -TargetHost $hosts[" + hosts.IndexOf("host-108") + "] -ReplicateName web01_moved -Type Differential -PrimaryDatastore datastore2 -Flags $f",
                "$a.Id").Trim();
            string output = Session(
                "$hosts = Get-InventoryEntity EsxHost",
                "$t = Get-JobTemplate -ID " + id,
                "Update-ReplicationJobTemplate $t -TargetHost $hosts[" + hosts.IndexOf("host-122") + "] -PrimaryDatastore datastore3",
                "Get-JobTemplate -ID " + id);

            Assert.DoesNotContain("Update-ReplicationJobTemplate :", output);
            Assert.Matches(@"PrimaryTargetDatastoreUuid +: 4e6f8a2b-1c3d5e7f-90a1-00000000b2c5\s", output);
            Assert.Matches(@"Flags +: EnableGuestQuiescing\s", output);
        }

        /// <summary>IVApiService answers over WCF (basicHttp at the vAPI service's second endpoint) with the kept repositories.</summary>
        [Fact]
        public void VApiService_OverWcf_ListsTheRepositories()
        {
            var factory = new System.ServiceModel.ChannelFactory<ixleVan.API.IVApiService>(new System.ServiceModel.BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, "http://localhost:8733/vAPI/VApiService");
            try
            {
                Assert.Contains(factory.CreateChannel().GetRepositoryAll(), r => r.Name == _services.ForJobs.IncludedRepositories[0].Name);
            }
            finally
            {
                factory.Abort();
            }
        }

        /// <summary>
        /// An appliance OVA (made here: a descriptor and one disk) installed from the console on the vCenter's first host,
        /// its datastore and network picked from the host's: the deployment completes and the appliance is configured at
        /// the appliance stand-in's address (build/appliance.sh); it is removed with its VM; one that isn't configured
        /// can't be removed: the service's message comes back.
        /// </summary>
        [Fact]
        public void VirtualAppliance()
        {
            string work = Path.Combine(Path.GetTempPath(), "va-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            File.WriteAllBytes(Path.Combine(work, "va-disk1.vmdk"), new byte[65536]);
            File.WriteAllText(Path.Combine(work, "va.ovf"), @"<Envelope xmlns=""http://schemas.dmtf.org/ovf/envelope/1"" xmlns:ovf=""http://schemas.dmtf.org/ovf/envelope/1"" xmlns:rasd=""http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingData"">
  <References><File ovf:id=""file1"" ovf:href=""va-disk1.vmdk"" ovf:size=""65536""/></References>
  <DiskSection><Info>Disks</Info><Disk ovf:diskId=""vmdisk1"" ovf:fileRef=""file1"" ovf:capacity=""1"" ovf:capacityAllocationUnits=""byte * 2^20""/></DiskSection>
  <VirtualSystem ovf:id=""ixleVan-va""><Info>appliance</Info><VirtualHardwareSection><Info>Hardware</Info>
    <Item><rasd:Connection>VM Network</rasd:Connection><rasd:InstanceID>3</rasd:InstanceID><rasd:ResourceType>10</rasd:ResourceType></Item>
  </VirtualHardwareSection></VirtualSystem>
</Envelope>");
            using (Process tar = Process.Start("tar", "-C \"" + work + "\" -cf \"" + Path.Combine(work, "va.ova") + "\" va.ovf va-disk1.vmdk"))
            {
                tar.WaitForExit();
            }

            string id = Session(
                "Add-VirtualCenter 127.0.0.1 administrator vmware",
                "$hosts = Get-InventoryEntity EsxHost -Block $true",
                "$ds = Get-Datastore $hosts[0]",
                "$net = Get-Network $hosts[0]",
                "Install-VirtualAppliance -VAName va-console -SelectedHost $hosts[0] -OVFLocation " + Path.Combine(work, "va.ova") + " -DownloadOVF $false -CPUAllocation 1 -MemorySizeInMB 512 -VADatastore $ds[0] -NetworkEntity $net[0] -NewPassword ixlevan -PowerOnVA $true").Trim().Split('\n').Last();   // the deployment's id, after the vCenter's "already exists"
            string status = "";
            for (int i = 0; i < 60 && !System.Text.RegularExpressions.Regex.IsMatch(status, @"Status +: (Completed|error)"); i++)
            {
                Thread.Sleep(1000);
                status = Session("Get-VirtualApplianceDeploymentStatus " + id);
            }
            string output = Session(
                "Get-VirtualApplianceConfig",
                "Remove-VirtualApplianceConfiguration " + id + " -DeleteVM $true",
                "Remove-VirtualApplianceConfiguration -VAId 7d3c4a52-1111-4222-8333-944455556666");
            Directory.Delete(work, true);

            Assert.Matches(@"Status +: Completed\s+Task +: Virtual appliance deployment completed\s", status);
            Assert.Matches(@"VirtualApplianceID +: " + id + @"\s[^\n]*\n\s*VAName +: va-console\s+IPAdress +: 127\.0\.0\.3\s", output);
            Assert.DoesNotContain("Remove-VirtualApplianceConfiguration : Unable to remove the virtual appliance configuration. Virtual appliance " + id, output);
            Assert.Contains("Remove-VirtualApplianceConfiguration : Unable to remove the virtual appliance configuration. Virtual appliance 7d3c4a52-1111-4222-8333-944455556666 could not be found.", output);
        }

        /// <summary>
        /// The appliance for Linux file-level restore (web01, kept as a deployed appliance is) is chosen and kept in the
        /// configuration; Mount-LinuxVolume mounts a save point's disk (its manifest's file maps, a CIFS repository) through
        /// that appliance, which the service now finds (no appliance answers SSH here: the disk is not attached);
        /// Dismount-LinuxVolume unmounts all.
        /// </summary>
        [Fact]
        public void LinuxFileLevelRestore()
        {
            var host = ServiceTests.Provider<IConnectionProvider>().GetHostConnections().Single(c => c.Host == "127.0.0.2");
            var savePoint = new VirtualSavePointDTO(Guid.NewGuid())
            {
                VMUUID = "564d1a2b-3c4d-5e6f-7a8b-9c0d1e2f3a03", MachineName = "app01", VMPath = "[datastore3] app01/app01.vmx", HostName = "127.0.0.2",
                VirtualMachineConfig = ServiceTests.Provider<IInventoryProvider>().GetVirtualMachineConfiguration("564d1a2b-3c4d-5e6f-7a8b-9c0d1e2f3a03", host),
                RepositoryID = _services.ForJobs.IncludedRepositories[0].ID, StartTime = DateTime.Now.AddMinutes(-5), EndTime = DateTime.Now, FileName = "app01.info",
                ManifestFileDTO = new ManifestFileDTO { Version = ManifestFileDTO.CURRENT_VERSION, RelativePath = "app01", FileMaps = new[] { new FileMapEntry { SourceFile = "app01.vmdk", DestinationFileUUID = "6000c29a-0000-0000-0000-0000000000a1", RelativeFilePath = "app01/app01-0.var" } } }
            };
            var appliance = new VirtualApplianceDTO
            {
                VirtualApplianceId = Guid.NewGuid(), VirtualApplianceUUID = "564d1a2b-3c4d-5e6f-7a8b-9c0d1e2f3a01", Name = "web01", ShellUser = "vzadmin", ShellPassword = "ixlevan", RootPassword = "ixlevan",
                VAConnections = new List<VirtualApplianceConnectionDTO> { new VirtualApplianceConnectionDTO { HostName = "127.0.0.1" } }
            };
            appliance.VAConnections[0].VirtualApplianceId = appliance.VirtualApplianceId;
            appliance.VAConnections[0].MarkChanged();
            savePoint.MarkChanged();
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DataManagerModule());
            using (IContainer data = builder.Build())
            {
                data.Resolve<ISavePointDataManager>().Save(savePoint);
                data.Resolve<IVirtualApplianceDataManager>().Save(appliance);
            }

            string output = Session(
                "Add-VirtualAppforLinuxFLRVA 564d1a2b-3c4d-5e6f-7a8b-9c0d1e2f3a01",
                "Get-ConfigOption LinuxFLR",
                "$r = Get-Repository -Id " + _services.ForJobs.IncludedRepositories[0].ID,
                "$m = Get-SavepointManifest " + savePoint.ID,
                "Mount-LinuxVolume $m.FileMaps $r secret",
                "Dismount-LinuxVolume");

            Assert.Matches(@"VirtualApplianceUUID +: 564d1a2b-3c4d-5e6f-7a8b-9c0d1e2f3a01\s", output);
            Assert.Contains("Mount-LinuxVolume : ", output);
            Assert.Contains("Volume unmounted.", output);
            Assert.DoesNotContain("Dismount-LinuxVolume :", output);
        }

        /// <summary>
        /// The catalog's status, search and removal reach the service (no save point here has a catalog); the removal
        /// fails with no catalog manager running, and says so.
        /// </summary>
        [Fact]
        public void Catalog()
        {
            string output = Session(
                "Get-CatalogStatus -Savepoints 7d3c4a52-1111-4222-8333-944455556666",
                "Get-CatalogSearchData -SearchText '*.txt'",
                "Remove-Catalog 7d3c4a52-1111-4222-8333-944455556666");

            Assert.Equal("Remove-Catalog : Cannot delete catalog.", output.Trim());
        }

        /// <summary>
        /// The mail server and the resources saved through the service; Set-Resources takes the current resources
        /// from Get-ConfigOption by property name and keeps the one given on its command line.
        /// </summary>
        [Fact]
        public void Configuration()
        {
            string output = Session(
                "New-SMTPServer -SMTPServer 127.0.0.1 -Port 2525 -FromEmail ixlevan@localhost",
                "Get-ConfigOption Email",
                "Get-ConfigOption Resources | Set-Resources -NumberTasksIxleVan 7",
                "Get-ConfigOption Resources",
                "Set-Resources -Timeout 1000",
                "Update-GlobalTransportFailover VA-Network,COS",
                "Get-GlobalTransportFailover");

            Assert.Matches(@"Port +: 2525\s+SMTPServer +: 127\.0\.0\.1", output);
            Assert.Matches(@"NumberTasksLUN +: 3\s", output);
            Assert.Matches(@"NumberTasksIxleVan +: 7\s", output);
            Assert.Contains("Set-Resources : Task Timout needs to be in the range 1-999 hours", output);
            Assert.Matches(@"Name +: VaBasedNetwork\s+Rank +: 0\s", output);
            Assert.Matches(@"Name +: Cos\s+Rank +: 1\s", output);
        }
    }
}
