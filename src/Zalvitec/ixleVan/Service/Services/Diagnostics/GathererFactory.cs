/*
 * Builds the ordered lists of keyed gatherer delegates that DiagnosticsService runs to assemble a
 * bug report, one list per report section: machine, install, data and questionnaire answers. Each
 * entry pairs an enum value cast to int with a Func<string>. DiagnosticsService tests that int as
 * a bit flag against the caller's request, and casts it back to the same enum to label the line.
 * Method-group entries call static gatherers directly, while lambdas capture the injected services
 * or the answers dictionary, so no gatherer does any work until its delegate is invoked. List
 * order is the order the lines appear in the report.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.BugReport;
using Zalvitec.ixleVan.Facade.Interfaces.Services;

namespace Zalvitec.ixleVan.Service.Services.Diagnostics
{
    internal class GathererFactory : IGathererFactory
    {
        /// <summary>
        /// Entry order fixes the line order of the Machine Information section. DiagnosticsService
        /// runs an entry only when every bit of its key is set in the request, so a key with
        /// several bits set needs all of them requested.
        /// </summary>
        public List<KeyValuePair<int, Func<System.String>>> GetMachineInfoGatherers()
        {
            return new List<KeyValuePair<int, Func<System.String>>>
                       {
                           GetPair((int) MachineGatheredInfo.MachineId, MachineInfoGatherer.GetMachineId),
                           GetPair((int) MachineGatheredInfo.MachineName, MachineInfoGatherer.GetMachineName),
                           GetPair((int) MachineGatheredInfo.IsLocalMachineVmWareVm, MachineInfoGatherer.GetIsLocalMachineVmWareVm),
                           GetPair((int) MachineGatheredInfo.OsInformation, MachineInfoGatherer.GetOsInformation),
                           GetPair((int) MachineGatheredInfo.OsCulture, MachineInfoGatherer.GetOsCulture),
                           GetPair((int) MachineGatheredInfo.UiCulture, MachineInfoGatherer.GetUiCulture),
                           GetPair((int) MachineGatheredInfo.TempDirectory, MachineInfoGatherer.GetTempDirectory),
                           GetPair((int) MachineGatheredInfo.NetUseInfo, MachineInfoGatherer.GetNetUseInfo),
                           GetPair((int) MachineGatheredInfo.DeviceDrivers, MachineInfoGatherer.GetDeviceDrivers),
                           GetPair((int) MachineGatheredInfo.Services, MachineInfoGatherer.GetServices),
                           GetPair((int) MachineGatheredInfo.CpuInfo, MachineInfoGatherer.GetCpuInfo),
                           GetPair((int) MachineGatheredInfo.SystemInfo, MachineInfoGatherer.GetSystemInfo),
                           GetPair((int) MachineGatheredInfo.Processes, MachineInfoGatherer.GetProcesses)
                       };
        }

        /// <summary>
        /// Three entries wrap their static call in a lambda, so the service property is read when
        /// the gatherer runs rather than when the list is built. The others are plain method
        /// groups.
        /// </summary>
        public List<KeyValuePair<int, Func<System.String>>> GetServiceInstallInfoGatherers()
        {
            return new List<KeyValuePair<int, Func<System.String>>>
                       {
                           GetPair((int) IxleVanInstallGatheredInfo.RangerVersion, ServiceInfoGatherer.GetRangerVersion),
                           GetPair((int) IxleVanInstallGatheredInfo.InstallDirectory, ServiceInfoGatherer.GetInstallDirectory),
                           GetPair((int) IxleVanInstallGatheredInfo.DbLocation, ServiceInfoGatherer.GetDbLocation),
                           GetPair((int) IxleVanInstallGatheredInfo.DbName, ServiceInfoGatherer.GetDbName),
                           GetPair((int) IxleVanInstallGatheredInfo.DbAuthenticationMode, ServiceInfoGatherer.GetDbAuthenticationMode),
                           GetPair((int) IxleVanInstallGatheredInfo.LicenseInfo, () => ServiceInfoGatherer.GetLicenseInfo(LicensingService)),
                           GetPair((int) IxleVanInstallGatheredInfo.ConfigOptions, () => ServiceInfoGatherer.GetConfigOptions(ConfigurationOptionsService)),
                           GetPair((int) IxleVanInstallGatheredInfo.VaConfiguration, () => ServiceInfoGatherer.GetVaConfiguration(VirtualApplianceService)),
                           GetPair((int) IxleVanInstallGatheredInfo.AssemblyInfo, ServiceInfoGatherer.GetAssemblyInfo)
                       };
        }

        /// <summary>
        /// Every entry here needs at least one injected service, so all six are lambdas. A service
        /// call that throws shows up as exception text from DiagnosticsService.RunGatherer and does
        /// not fail the whole report.
        /// </summary>
        public List<KeyValuePair<int, Func<System.String>>> GetIxleVanDataInfoGatherers()
        {
            return new List<KeyValuePair<int, Func<System.String>>>
                       {
                           GetPair((int) IxleVanDataGatheredInfo.VirtualCenter, () => IxleVanDataInfoGatherer.GetVcInfo(ConnectionService, InventoryService)),
                           GetPair((int) IxleVanDataGatheredInfo.Host, () => IxleVanDataInfoGatherer.GetHostInfo(ConnectionService, InventoryService, VirtualApplianceService)),
                           GetPair((int) IxleVanDataGatheredInfo.InventoryTree, () => IxleVanDataInfoGatherer.GetInventoryTree(InventoryService)),
                           GetPair((int) IxleVanDataGatheredInfo.BackupGroup, () => IxleVanDataInfoGatherer.GetBackupGroup(JobService)),
                           GetPair((int) IxleVanDataGatheredInfo.Repository, () => IxleVanDataInfoGatherer.GetRepositoryInfo(RepositoryService)),
                           GetPair((int) IxleVanDataGatheredInfo.JobTemplate, () => IxleVanDataInfoGatherer.GetJobTemplate(JobService))
                       };
        }

        /// <summary>
        /// Unlike the other lists, this one is built per request, because each lambda captures the
        /// caller's answers dictionary. The keys are QuestionKey values, which DiagnosticsService
        /// also uses to label the lines.
        /// </summary>
        public List<KeyValuePair<int, Func<System.String>>> GetBugInfoGatherers(IDictionary<QuestionKey, Answer> answers)
        {
            return new List<KeyValuePair<int, Func<System.String>>>
                       {
                           GetPair((int) QuestionKey.Date, () => QuestionnaireInfoGatherer.GetBugDateAnswer(answers)),
                           GetPair((int) QuestionKey.Description, () => QuestionnaireInfoGatherer.GetBugDescriptionAnswer(answers)),
                           GetPair((int) QuestionKey.Reproducibility, () => QuestionnaireInfoGatherer.GetBugReproducibilityAnswer(answers)),
                           GetPair((int) QuestionKey.Frequency, () => QuestionnaireInfoGatherer.GetBugFrequencyAnswer(answers)),
                       };
        }

        /// <summary>
        /// Only stores the services and calls none of them, so building the factory does not touch
        /// licensing, inventory or any other service.
        /// </summary>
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

        /// <summary>
        /// These are read each time a captured lambda runs, because the lambdas close over this
        /// instance rather than over the service values themselves.
        /// </summary>
        private ILicensingService LicensingService { get; set; }
        private IConnectionService ConnectionService { get; set; }
        private IInventoryService InventoryService { get; set; }
        private IRepositoryService RepositoryService { get; set; }
        private IJobService JobService { get; set; }
        private IConfigurationOptionsService ConfigurationOptionsService { get; set; }
        private IVirtualApplianceService VirtualApplianceService { get; set; }

        /// <summary>
        /// Keeps the list initialisers short; the delegate is stored here, not called.
        /// </summary>
        private static KeyValuePair<int, Func<string>> GetPair(int key, Func<string> action)
        {
            return new KeyValuePair<int, Func<string>>(key, action);
        }

    }
}
