/*
 * Backs the wizard page that chooses how backup or restore data is transported and summarizes the
 * resulting order of transport methods as text. Initialize takes the TransportConfiguration of the
 * backup or restore template and sets defaults for a new job. To decide whether appliance-based
 * transports can be used, GetInfoForVaDiscovery lists the hosts involved: restore targets, or
 * hosts from a VM table delivered through an event subscription. GetVaInfo then asks the appliance
 * and inventory services for an appliance for each host, and IsVaConfigured caches whether every
 * host has one. GetTransportList combines that result, the configuration flags and whether the
 * local machine is physical into a label of the form "first -> second".
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using Infragistics.Practices.CompositeUI.WinForms;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.UIElements;
    using Microsoft.Practices.CompositeUI.Utility;
    using Microsoft.Practices.ObjectBuilder;
    using Zalvitec.Common;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;
    using Zalvitec.ixleVan.Facade.Jobs;
    using Zalvitec.ixleVan.Client.JobWizardModule.Common.Views;
    using Zalvitec.Windows.Forms.Dialogs;
    using Zalvitec.ixleVan.Localization.Properties;
    using System.Linq;

    public class TransportConfigurationPresenter : WizardPagePresenter
    {
        /// <summary>
        /// Lets GetVaInfo be handed to WaitForm.Show; its result comes back untyped and is cast
        /// back to List&lt;string&gt;.
        /// </summary>
        private delegate List<string> GetVaInformationDelegate();

        private IVirtualApplianceProvider _virtualApplianceService;
        private IInventoryProvider _inventoryService;
        private ILicensingProvider _licensingService;
        /// <summary>
        /// Set only by NotifyVirtualMachineExclusionListModified, and read during backup discovery,
        /// so that event must arrive before IsVaConfigured runs for a backup job.
        /// </summary>
        private DataTable _virtualMachinesWithDiskInfo = null;
        /// <summary>
        /// Cached outcome of the appliance check; null means no check has run yet, so the first
        /// IsVaConfigured call always queries.
        /// </summary>
        private bool? _vaConfigured = null;
        /// <summary>
        /// Localized labels for the single transport methods; GetTransportList joins them with "
        /// -&gt; ".
        /// </summary>
        private readonly string MBS = ixleVanCommonStrings.TransportTypeMachineBasedSAN;
        private readonly string MBL = ixleVanCommonStrings.TransportTypeMachineBasedLAN;
        private readonly string VAHA = ixleVanCommonStrings.TransportTypeVaBasedHotAttDescription;
        private readonly string VAL = ixleVanCommonStrings.TransportTypeVaBasedLAN;
        private readonly string MBHA = ixleVanCommonStrings.TransportTypeMachineBasedHotAdd;

        [InjectionConstructor]
        public TransportConfigurationPresenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            _workItem.Items.Add(this);
        }

        internal ITransportConfigurationView View
        {            
            set { _view = value; }
            get { return _view as ITransportConfigurationView; }
        }

        [ServiceDependency]
        public IVirtualApplianceProvider VirtualApplianceService
        {
            set { _virtualApplianceService = value; }
        }

        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            set { _inventoryService = value; }
        }

        [ServiceDependency]
        public ILicensingProvider LicensingService
        {
            set { _licensingService = value; }
        }

        /// <summary>
        /// Runs on the UI thread because of ThreadOption.UserInterface and replaces the VM table.
        /// The cached _vaConfigured is not cleared here, so a caller needs forceCheck to evaluate
        /// the new table.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//NotifyVirtualMachineExclusionListModified", ThreadOption.UserInterface)]
        public void NotifyVirtualMachineExclusionListModified(
            object sender, DataEventArgs<DataTable> dTable)
        {
            _virtualMachinesWithDiskInfo = dTable.Data;
        }
        
        /// <summary>
        /// Only Initialize assigns this, taking it from the current backup or restore template.
        /// </summary>
        public TransportConfigurationDTO TransportConfiguration
        {
            get;
            private set;
        }

        public void Initialize()
        {
            if (JobTemplate != null)
            {
                if (JobTemplate is BackupJobTemplateDTO)
                {
                    TransportConfiguration = BackupJobTemplate.TransportConfiguration;
                }
                else if (JobTemplate is RestoreJobTemplateDTO)
                {
                    TransportConfiguration = RestoreJobTemplate.TransportConfiguration;
                }                
            }

            // A new job starts with automatic selection on, local running off, advanced and LAN
            // transports on and SSL for LAN off. For a template that is neither backup nor
            // restore, Initialize assigns no TransportConfiguration.
            if (!jobWizardInitializationService.IsEditWizard)
            {
                TransportConfiguration.AutoSelectTransport = true;
                TransportConfiguration.RunLocal = false;
                TransportConfiguration.UseAdvancedTransport = true;
                TransportConfiguration.UseLANTransport = true;
                TransportConfiguration.UseSSLforLAN = false;
            }
        }

        public bool IsLocalMachinePhysical()
        {
            // Any machine that EnvironmentHelper does not detect as a VMware virtual machine
            // counts as physical.
            return !EnvironmentHelper.IsLocalMachineVmwareVirtualMachine();
        }

        private List<VaDiscoveryInfo> GetInfoForVaDiscovery()
        {
            // Restore gives one entry per save point, grouped by target host, with an empty
            // vmUuid, so GetVaInfo looks up host system nodes. Example: save points A and B on h1
            // and C on h2 give the entries h1, h1, h2; Distinct only fixes the host order.
            if (JobTemplate is RestoreJobTemplateDTO)
            {
                List<string> restoreHosts = (from savePoint in RestoreJobTemplate.SavePointSet
                                             select ((RestoreSavePointDTO)savePoint).RestoreTargetHost.Name).Distinct().ToList();

                return (from host in restoreHosts
                        from savePoint in RestoreJobTemplate.SavePointSet
                        select new { host, savePoint }
                        into d
                        where ((RestoreSavePointDTO)d.savePoint).RestoreTargetHost.Name == d.host
                        select new VaDiscoveryInfo()
                        {
                            hostConnectionName = ((RestoreSavePointDTO)d.savePoint).RestoreTargetHost.ConnectionName,
                            hostName = ((RestoreSavePointDTO)d.savePoint).RestoreTargetHost.Name,
                            vmUuid = string.Empty
                        }).ToList();
            }
            
            if (JobTemplate is BackupJobTemplateDTO)
            {
                DataView tableView;
                if (BackupJobTemplate.ExcludedVms.Count == 0)
                {
                    tableView = _virtualMachinesWithDiskInfo.DefaultView;
                }
                else
                {
                    // Builds a RowFilter that excludes each listed UUID, e.g. ExcludedVms [a, b]
                    // gives "UUID <> 'a' AND UUID <> 'b'".
                    StringBuilder queryText = new StringBuilder(string.Format("UUID <> '{0}'", BackupJobTemplate.ExcludedVms[0]));
                    if (BackupJobTemplate.ExcludedVms.Count > 1)
                    {
                        for (int i = 1; i < BackupJobTemplate.ExcludedVms.Count; i++)
                        {
                            queryText.AppendFormat(" AND UUID <> '{0}'", BackupJobTemplate.ExcludedVms[i]);
                        }
                    }

                    tableView = new DataView()
                        {
                            Table = _virtualMachinesWithDiskInfo,
                            RowFilter = queryText.ToString()
                        };
                }
                int hostIndex = _virtualMachinesWithDiskInfo.Columns.IndexOf("Host");
                int hostConnectionIndex = _virtualMachinesWithDiskInfo.Columns.IndexOf("HostConnection");
                int vmUuidIndex = _virtualMachinesWithDiskInfo.Columns.IndexOf("UUID");

                // Collects the distinct Host values among the remaining VMs; each one yields at
                // most one VaDiscoveryInfo.
                DataTable hostView = tableView.ToTable(true, "Host");
                List<VaDiscoveryInfo> info = new List<VaDiscoveryInfo>();
                foreach (DataRow hostRow in hostView.Rows)
                {
                    // Scans every row of the table, not just the filtered view, and takes the
                    // first row whose fourth column matches the host, so the UUID recorded is that
                    // row's.
                    foreach (DataRow tableRow in _virtualMachinesWithDiskInfo.Rows)
                    {
                        if (tableRow[3].ToString() == hostRow[0].ToString())
                        {
                            info.Add(new VaDiscoveryInfo()
                                     {
                                         hostConnectionName = tableRow[hostConnectionIndex].ToString(),
                                         hostName = tableRow[hostIndex].ToString(),
                                         vmUuid = tableRow[vmUuidIndex].ToString()
                                     });
                            break;
                        }
                    }
                }
                return info;
            }
            // Other template types need no discovery and yield an empty list.
            return new List<VaDiscoveryInfo>();
        }

        /// <summary>
        /// Returns the names of hosts that have no usable appliance; an empty list means every host
        /// is covered.
        /// </summary>
        private List<string> GetVaInfo()
        {
            List<VaDiscoveryInfo> infoList = GetInfoForVaDiscovery();
            List<string> invalidVms = new List<string>();
            foreach (VaDiscoveryInfo info in infoList)
            {
                VirtualApplianceDTO appliance = null;
                // Active appliances are looked up by host name first and then by connection name;
                // only the first id found is resolved to an appliance.
                List<Guid> activeAppliances = _virtualApplianceService.GetAllActiveVirtualAppliancesByHostName(info.hostName);
                if (activeAppliances == null || activeAppliances.Count == 0)
                {
                    activeAppliances = _virtualApplianceService.GetAllActiveVirtualAppliancesByHostName(info.hostConnectionName);
                }
                if (activeAppliances != null && activeAppliances.Count > 0)
                {
                    appliance = _virtualApplianceService.GetVirtualApplianceById(activeAppliances[0]);
                }
                if (appliance == null)
                {
                    InventoryNodeDTO dto;
                    // With no VM UUID, either empty or the text of Guid.Empty, the host system
                    // node is used, otherwise the VM node. The parent cluster's default appliance
                    // is the last fallback.
                    if (info.vmUuid == Guid.Empty.ToString() || info.vmUuid == string.Empty)
                    {
                        dto = _inventoryService.GetHostSytemNodeByHostName(info.hostName);
                    }
                    else
                    {
                        dto = _inventoryService.GetVirtualMachineByUuid(info.vmUuid, info.hostName);
                    }
                    ClusterComputeResourceNodeDTO cluster = _inventoryService.GetParentCluster(dto);
                    if (cluster != null)
                    {
                        appliance = _virtualApplianceService.GetDefaultVirtualApplianceForCluster(cluster);
                    }
                }
                if (appliance == null)
                {
                    invalidVms.Add(info.hostName);
                }
            }
            return invalidVms;
        }

        /// <summary>
        /// With forceCheck false and a cached result, returns that result without touching the
        /// view. Otherwise it runs GetVaInfo through WaitForm with a progress message, caches the
        /// outcome and shows the failing hosts in the view.
        /// </summary>
        public bool IsVaConfigured(bool forceCheck)
        {
            List<string> hostListViolations = new List<string>();
            if (forceCheck || !_vaConfigured.HasValue)
            {
                // A result that is not a List<string> falls back to the empty list, which counts
                // as configured.
                hostListViolations = WaitForm.Show(ixleVanCommonStrings.VirtualApplianceRetrieveHostInfo, new GetVaInformationDelegate(GetVaInfo)) as List<string> ?? hostListViolations;
                _vaConfigured = hostListViolations.Count == 0;
            }
            else
            {
                return _vaConfigured.Value;
            }
            View.UpdateHostsWithoutVaList(hostListViolations);
            return hostListViolations.Count == 0;
        }

        public bool ShouldShowLicenseWarning()
        {
            // True when the licensing service reports that no Pro license is present.
            return !_licensingService.IsLicensePro();
        }

        public string GetTransportList()
        {
            // May run the appliance discovery and update the host list in the view if no result is
            // cached yet.
            bool vaConfigVerificationResult = IsVaConfigured(false);
            string returnValue = string.Empty;
            
            // Automatic selection ignores the other flags. A physical local machine without
            // appliances gives MBS -> MBL, working appliances give VAHA -> VAL, and all other
            // cases give MBHA -> MBL.
            if (TransportConfiguration.AutoSelectTransport)
            {
                if (IsLocalMachinePhysical() && !vaConfigVerificationResult)
                {
                    returnValue = string.Format("{0} -> {1}", MBS, MBL);
                }
                else
                {
                    returnValue = vaConfigVerificationResult ? 
                        string.Format("{0} -> {1}", VAHA, VAL) : string.Format("{0} -> {1}", MBHA, MBL);
                }
            }
            else if (TransportConfiguration.RunLocal && IsLocalMachinePhysical())
            {
                // Running locally on a physical machine never uses appliances; with both advanced
                // and LAN off the label stays empty.
                if (TransportConfiguration.UseAdvancedTransport)
                {
                    if (TransportConfiguration.UseLANTransport)
                    {
                        returnValue = string.Format("{0} -> {1}", MBS, MBL);
                    }
                    else
                    {
                        returnValue = MBS;
                    }
                }
                else if (TransportConfiguration.UseLANTransport)
                {
                    returnValue = MBL;
                }
            }
            else
            {
                // Reached when selection is manual and either local running is off or the local
                // machine is virtual.
                if (TransportConfiguration.UseAdvancedTransport)
                {
                    if (TransportConfiguration.UseLANTransport)
                    {
                        if (TransportConfiguration.RunLocal)
                        {
                            returnValue = string.Format("{0} -> {1}", MBHA, MBL);
                        }
                        else
                        {
                            // Example: local running off, both transports on, no appliances and a
                            // physical local machine give MBS -> MBL.
                            returnValue = vaConfigVerificationResult ?
                                string.Format("{0} -> {1}", VAHA, VAL) :
                                string.Format("{0} -> {1}",
                                (IsLocalMachinePhysical() ? MBS : MBHA), MBL);
                        }
                    }
                    else if (TransportConfiguration.RunLocal)
                    {
                        returnValue = MBHA;
                    }
                    else
                    {
                        returnValue = vaConfigVerificationResult ? VAHA : (IsLocalMachinePhysical() ? MBS : MBHA);
                    }
                }
                else if (TransportConfiguration.RunLocal)
                {
                    returnValue = MBL;
                }
                else
                {
                    // This branch also covers the case where advanced and LAN are both off, and it
                    // still returns VAL or MBL.
                    returnValue = vaConfigVerificationResult ? VAL : MBL;
                }
            }
            return returnValue;
        }
    }

    /// <summary>
    /// One host to probe for a virtual appliance; vmUuid is empty for restore entries and holds a
    /// VM's UUID for backup entries.
    /// </summary>
    internal class VaDiscoveryInfo
    {
        public string vmUuid;
        public string hostConnectionName;
        public string hostName;
    }
}
