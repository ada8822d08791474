using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.BugReport;
using Zalvitec.ixleVan.Facade.Interfaces.Services;

namespace Zalvitec.ixleVan.Service.Services.Diagnostics
{
    internal class GathererFactory : IGathererFactory
    {
        public List<KeyValuePair<int, Func<System.String>>> GetMachineInfoGatherers()
        {
            return new List<KeyValuePair<int, Func<System.String>>>
                       {
                           GetPair((int) MachineGatheredInfo.MachineId, MachineInfoGatherer.GetMachineId),
                           GetPair((int) MachineGatheredInfo.MachineName, MachineInfoGatherer.GetMachineName),
                           GetPair((int) MachineGatheredInfo.IsMachineAVirtualMachine, MachineInfoGatherer.GetIsLocalMachineVmWareVm),
                           GetPair((int) MachineGatheredInfo.OperatingSystemVersion, MachineInfoGatherer.GetOsInformation),
                           GetPair((int) MachineGatheredInfo.OperatingSystemCulture, MachineInfoGatherer.GetOsCulture),
                           GetPair((int) MachineGatheredInfo.OperatingSystemUiCulture, MachineInfoGatherer.GetUiCulture),
                           GetPair((int) MachineGatheredInfo.TempDirectory, MachineInfoGatherer.GetTempDirectory),
                           GetPair((int) MachineGatheredInfo.CurrentNetUseInfo, MachineInfoGatherer.GetNetUseInfo),
                           GetPair((int) MachineGatheredInfo.InstalledDeviceDrivers, MachineInfoGatherer.GetDeviceDrivers),
                           GetPair((int) MachineGatheredInfo.InstalledServices, MachineInfoGatherer.GetServices),
                           GetPair((int) MachineGatheredInfo.CpuInfo, MachineInfoGatherer.GetCpuInfo),
                           GetPair((int) MachineGatheredInfo.SystemInfo, MachineInfoGatherer.GetSystemInfo),
                           GetPair((int) MachineGatheredInfo.CurrentProcesses, MachineInfoGatherer.GetProcesses)
                       };
        }

        public List<KeyValuePair<int, Func<System.String>>> GetServiceInstallInfoGatherers()
        {
            return new List<KeyValuePair<int, Func<System.String>>>
                       {
                           GetPair((int) IxleVanInstallGatheredInfo.IxlevanServiceVersion, ServiceInfoGatherer.GetRangerVersion),
                           GetPair((int) IxleVanInstallGatheredInfo.IxlevanServiceInstallDirectory, ServiceInfoGatherer.GetInstallDirectory),
                           GetPair((int) IxleVanInstallGatheredInfo.IxlevanServiceDatabaseServer, ServiceInfoGatherer.GetDbLocation),
                           GetPair((int) IxleVanInstallGatheredInfo.IxlevanServiceDatabaseName, ServiceInfoGatherer.GetDbName),
                           GetPair((int) IxleVanInstallGatheredInfo.IxlevanServiceDatabaseAuthenticationMode, ServiceInfoGatherer.GetDbAuthenticationMode),
                           GetPair((int) IxleVanInstallGatheredInfo.IxlevanServiceLicenseKey, () => ServiceInfoGatherer.GetLicenseInfo(LicensingService)),
                           GetPair((int) IxleVanInstallGatheredInfo.IxlevanServiceConfigOptions, () => ServiceInfoGatherer.GetConfigOptions(ConfigurationOptionsService)),
                           GetPair((int) IxleVanInstallGatheredInfo.IxleVanServiceVaConfiguration, () => ServiceInfoGatherer.GetVaConfiguration(VirtualApplianceService)),
                           GetPair((int) IxleVanInstallGatheredInfo.IxlevanServiceApplicationInformation, ServiceInfoGatherer.GetAssemblyInfo)
                       };
        }

        public List<KeyValuePair<int, Func<System.String>>> GetIxleVanDataInfoGatherers()
        {
            return new List<KeyValuePair<int, Func<System.String>>>
                       {
                           GetPair((int) IxleVanDataGatheredInfo.VirtualCenterConnections, () => IxleVanDataInfoGatherer.GetVcInfo(ConnectionService, InventoryService)),
                           GetPair((int) IxleVanDataGatheredInfo.HostConnections, () => IxleVanDataInfoGatherer.GetHostInfo(ConnectionService, InventoryService, VirtualApplianceService)),
                           GetPair((int) IxleVanDataGatheredInfo.VmInventoryHierarchy, () => IxleVanDataInfoGatherer.GetInventoryTree(InventoryService)),
                           GetPair((int) IxleVanDataGatheredInfo.AllBackupGroups, () => IxleVanDataInfoGatherer.GetBackupGroup(JobService)),
                           GetPair((int) IxleVanDataGatheredInfo.AllTransportRepositories, () => IxleVanDataInfoGatherer.GetRepositoryInfo(RepositoryService)),
                           GetPair((int) IxleVanDataGatheredInfo.AllJobTemplates, () => IxleVanDataInfoGatherer.GetJobTemplate(JobService))
                       };
        }

        public List<KeyValuePair<int, Func<System.String>>> GetBugInfoGatherers(IDictionary<QuestionKey, Answer> answers)
        {
            return new List<KeyValuePair<int, Func<System.String>>>
                       {
                           GetPair((int) QuestionKey.WhenDidYouSeeThisProblem, () => QuestionnaireInfoGatherer.GetBugDateAnswer(answers)),
                           GetPair((int) QuestionKey.BugDescription, () => QuestionnaireInfoGatherer.GetBugDescriptionAnswer(answers)),
                           GetPair((int) QuestionKey.BugReproducibility, () => QuestionnaireInfoGatherer.GetBugReproducibilityAnswer(answers)),
                           GetPair((int) QuestionKey.BugFrequency, () => QuestionnaireInfoGatherer.GetBugFrequencyAnswer(answers)),
                       };
        }

        public GathererFactory(ILicensingService licensingService, IInventoryService inventoryService, IConnectionService connectionService, IRepositoryService repositoryService, 
                                IJobService jobService, IConfigurationOptionsService configurationOptionsService, IVirtualApplianceService virtualApplianceService)
        {
            LicensingService = licensingService;
            InventoryService = inventoryService;
            ConnectionService = connectionService;
            RepositoryService = repositoryService;
            JobService = jobService;
            ConfigurationOptionsService = configurationOptionsService;
            VirtualApplianceService = virtualApplianceService;
        }

        private ILicensingService LicensingService { get; set; }
        private IConnectionService ConnectionService { get; set; }
        private IInventoryService InventoryService { get; set; }
        private IRepositoryService RepositoryService { get; set; }
        private IJobService JobService { get; set; }
        private IConfigurationOptionsService ConfigurationOptionsService { get; set; }
        private IVirtualApplianceService VirtualApplianceService { get; set; }

        private static KeyValuePair<int, Func<string>> GetPair(int key, Func<string> action)
        {
            return new KeyValuePair<int, Func<string>>(key, action);
        }

    }
}
