/*
 * Keeps the state that a replication job wizard shares across its pages: the active replication
 * template, the selected source VM, the chosen target host and preseed VM, and disk and adapter
 * lists that are fetched on first use. Source-side lookups use the selected VM's parent host, or
 * the host found through the template's SourceConnectionId when no VM is selected.
 * RetrieveTargetHosts builds the candidate target list and marks each entry valid or invalid with
 * a note. SetTargetHost copies the chosen entry into the template, stores its connection and
 * publishes a global host-changed event. RetrievePreseed reads that stored connection and target
 * host, so it must run after SetTargetHost. RetrieveTransportFailoverList fills the template's
 * failover list from a local cache, the saved template or configuration defaults.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Types;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Items;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters
{
    /// <summary>
    /// A CompositeUI WorkItem for Replication jobs.
    /// </summary>
    public abstract class ReplWorkItemBase : WorkItem, IReplicationWorkItem
    {
        #region private variables

        /// <summary>
        /// Connection of the chosen target host. It is assigned only in SetTargetHost, and
        /// RetrievePreseed uses it to query the preseed VM.
        /// </summary>
        private WebServiceConnectionDTO _targetConnectionDTO;
        /// <summary>
        /// Backing field for TargetHostSystemNodeDTO. SetTargetHost compares the incoming entry
        /// against it so that reselecting the same host skips the event.
        /// </summary>
        protected HostSystemNodeDTO _targetHostSystemNodeDTO;
        /// <summary>
        /// Backing field for PreseedVirtualMachineDTO, whose setter publishes PreseedChanged only
        /// when the reference changes.
        /// </summary>
        protected VirtualMachineNodeDTO _preseedVirtualMachineDTO;
        protected HostSystemNodeDTO _originalTargetHostSystemNodeDTO;
        /// <summary>
        /// Cache behind Disks. Null means not fetched yet, or the last fetch found nothing, so the
        /// getter tries the remote lookup again.
        /// </summary>
        private IList<VirtualMachineDisk> _disks;
        /// <summary>
        /// Cache behind Adapters, with the same null-means-refetch rule as _disks.
        /// </summary>
        private IList<VirtualMachineAdapter> _adapters;
        /// <summary>
        /// Snapshot of the last non-hybrid transport failover list. It refills the template's list
        /// when that list is empty, and ResetTransportFailoverListCache drops it.
        /// </summary>
        private List<TransportTypeDTO> _transportFailoverListCache;

        #endregion 

        #region Service Dependancies
        /// <summary>
        /// CompositeUI injects the ServiceDependency properties when the work item is built.
        /// InventoryService supplies host nodes, VM configurations and parent clusters.
        /// </summary>
        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            get; set;
        }

        /// <summary>
        /// Used only in edit mode, to load the saved copy of the job template.
        /// </summary>
        [ServiceDependency]
        public IJobProvider JobService
        {
            get; set;
        }

        /// <summary>
        /// Supplies the template that ReplicationJobTemplate casts and returns.
        /// </summary>
        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService
        {
            get; set;
        }

        [ServiceDependency]
        public IJobWizardInitializationService JobWizardInitializationService
        {
            get; set;
        }

        /// <summary>
        /// Resolves credentials both by connection name and by host name.
        /// </summary>
        [ServiceDependency]
        public IConnectionProvider ConnectionService
        {
            get; set;
        }

        /// <summary>
        /// Supplies the licensed features stored on each target host list item.
        /// </summary>
        [ServiceDependency]
        public ILicensingProvider LicensingService
        {
            get; set;
        }

        /// <summary>
        /// Used by RetrieveTargetHosts to find active virtual appliances on a host and the default
        /// appliance of its cluster.
        /// </summary>
        [ServiceDependency]
        public IVirtualApplianceProvider VirtualApplianceService
        {
            get;
            set;
        }

        /// <summary>
        /// Supplies the default transport failover list.
        /// </summary>
        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService
        {
            get;
            set;
        }

        /// <summary>
        /// Passed to VaTransportFailoverSummary.CheckVirtualAppliance. It is injected as a separate
        /// property from VirtualApplianceService.
        /// </summary>
        [ServiceDependency]
        public IVirtualApplianceProvider VAService { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the mappings for target source information 
        /// Can be used individually or from the SetMappingVirtualMachineModel method call
        /// </summary>
        /// <param name="virtualMachineAdapters"></param>
        /// <param name="virtualMachineDisks"></param>
        public abstract void SetMappings(IList<VirtualMachineAdapter> virtualMachineAdapters,
                                         IList<VirtualMachineDisk> virtualMachineDisks);

        #endregion

        #region Model
        /// <summary>
        /// Returns the list of Disks for the specified Virtual Machine MoRef
        /// </summary>
        /// <returns></returns>
        public IList<VirtualMachineDisk> Disks
        {
            // The first read calls RetrieveDisks. If that leaves the cache null (no VM selected,
            // or no configuration found), each later read repeats the remote lookup.
            get
            {
                if (_disks == null)
                    RetrieveDisks();
                return _disks;
            }
        }

        /// <summary>
        /// Returns the Adapters for the given VM MoRef
        /// </summary>
        /// <returns></returns>
        public IList<VirtualMachineAdapter> Adapters
        {
            // Fetches on demand like Disks. RetrieveAdapters also leaves null when the template
            // has no source VM uuid.
            get
            {
                if (_adapters == null)
                    RetrieveAdapters();

                return _adapters;
            }
        }

        public bool IsDirty { get; set; }

        public ReplicationJobTemplateDTO ReplicationJobTemplate
        {
            get
            {
                // The cast throws InvalidCastException if the active template is not a
                // ReplicationJobTemplateDTO. Every template access in this class goes through
                // here, so an active template must be set first.
                return (ReplicationJobTemplateDTO)ActiveJobTemplateService.ActiveJobTemplateDTO;
            }
        }

        /// <summary>
        /// The selected source VM. When it is null, source host lookups go through the template's
        /// SourceConnectionId, and RetrieveDisks and RetrieveAdapters leave their caches null.
        /// </summary>
        public VirtualMachineNodeDTO VirtualMachineNodeDTO { get; set; }

        /// <summary>
        /// Returns the connection of the selected target host
        /// </summary>
        /// <returns></returns>
        public WebServiceConnectionDTO TargetConnectionDTO
        {
            get
            {
                // Stays null until SetTargetHost stores the chosen entry's connection.
                return this._targetConnectionDTO;
            }
        }

        /// <summary>
        /// returns the full service object of the VM that has been set
        /// as the target preseed.
        /// </summary>
        /// <returns></returns>
        public VirtualMachineNodeDTO PreseedVirtualMachineDTO
        {
            get
            {
                return this._preseedVirtualMachineDTO;
            }
            set
            {
                // A reference comparison, so assigning the same object again publishes nothing.
                if (this._preseedVirtualMachineDTO == value)
                    return;

                this._preseedVirtualMachineDTO = value;
                // Raised after the field is updated, because the event arguments are built from
                // the field.
                this.OnPreseedChanged(this._preseedVirtualMachineDTO);
            }
        }

         /// <summary>
         /// RetrievePreseed sets this to an empty string when the preseed VM is not found, or to
         /// the matched datastore's UUID. If no datastore matches, the previous value is kept.
         /// </summary>
         public string PreseedPrimaryTargetDatastoreUuid { get; private set; }

        /// <summary>
        /// Returns a list of the target preseed vm's disk configuration.
        /// </summary>
        /// <returns></returns>
        public ReadOnlyCollection<VirtualMachineDisk> PreseedDisks { get; private set; }

        /// <summary>
        /// Returns a list of the virtual machine's network adapter configurations
        /// for the target preseed.
        /// </summary>
        /// <returns></returns>
        public ReadOnlyCollection<VirtualMachineAdapter> PreseedAdapters { get; private set; }

        /// <summary>
        /// Stores the selected Host system node for the target. This is the host where the processing occurs
        /// when replicate now is clicked.
        /// </summary>
        public HostSystemNodeDTO TargetHostSystemNodeDTO
        {
            get
            {
                return _targetHostSystemNodeDTO;
            }
            set
            {
                _targetHostSystemNodeDTO = value;
            }
        }

         public HostSystemNodeDTO OriginalTargetHostSystemNodeDTO
         {
             get
             {
                 return _originalTargetHostSystemNodeDTO;
             }
             set
             {
                 _originalTargetHostSystemNodeDTO = value;
             }
         }

        /// <summary>
        /// Decides whether RetrieveTransportFailoverList reads the list from the saved job
        /// template.
        /// </summary>
        public bool IsInEditMode { get; set; }
        /// <summary>
        /// Together with a hybrid template, this trims the default failover list to the VA-based
        /// network transport.
        /// </summary>
        public bool IsInExpressMode { get; set; }
        #endregion

        #region Preseed channel events

        //selected preseed vm has been changed
        [EventPublication("Global::ixleVan//Client//TargetPreseedVmChanged", PublicationScope.Global)]
        public event EventHandler<PreseedVirtualMachineChangedEventArgs> PreseedChanged;

        /// <summary>
        /// Raises PreseedChanged, which the event broker publishes under a global topic. The
        /// arguments carry the stored field, not the parameter.
        /// </summary>
        public void OnPreseedChanged(VirtualMachineNodeDTO virtualMachineNodeDto)
        {
            // Skips raising when nobody is subscribed.
            if (PreseedChanged != null)
            {
                PreseedChanged(this, new PreseedVirtualMachineChangedEventArgs(this._preseedVirtualMachineDTO));
            }
        }
        #endregion

        #region Host channel events

        /// <summary>
        /// Selected target host changed
        /// need to load host nodes
        /// </summary>
        [EventPublication("Global::ixleVan//Client//TargetHostChanged", PublicationScope.Global)]
        public event EventHandler<HostChangedEventArgs> HostChanged;

        #endregion

        #region Public methods

        public void RetrieveAdapters()
        {
            // Clearing first means every early return leaves the cache null, so Adapters retries
            // on its next read.
            _adapters = null;

            // Unlike RetrieveDisks, this also returns early when the template has no source VM
            // uuid.
            if(string.IsNullOrEmpty(this.ReplicationJobTemplate.SourceVirtualMachineUuid))
                return;

            if (VirtualMachineNodeDTO == null)
                return;

            // VirtualMachineNodeDTO is non-null here, so this returns the VM's parent host. That
            // host's connection name selects the credentials for the query.
            var hostSystemNodeDTO = GetSelectedVmHost();

            WebServiceConnectionDTO connection =
                ConnectionService.SearchForCredentials(hostSystemNodeDTO.ConnectionName);

            IVirtualMachineConfig hostMachine =
                InventoryService.GetVirtualMachineConfiguration(
                    ReplicationJobTemplate.SourceVirtualMachineUuid, connection);

            if (hostMachine != null)
            {
                List<VirtualMachineAdapter> adapters = hostMachine.GetAdapters();
                // AsReadOnly wraps the list, so adding or removing through Adapters throws
                // NotSupportedException.
                _adapters = adapters.AsReadOnly();
            }
        }

        public void RetrieveDisks()
        {
            // Reset first so that any early return leaves Disks to retry.
            _disks = null;

            if (VirtualMachineNodeDTO == null)
                return;

            var hostSystemNodeDTO = GetSelectedVmHost();

            WebServiceConnectionDTO connection =
                ConnectionService.SearchForCredentials(hostSystemNodeDTO.ConnectionName);

            IVirtualMachineConfig hostMachine =
                InventoryService.GetVirtualMachineConfiguration(
                    ReplicationJobTemplate.SourceVirtualMachineUuid, connection);

            // With no configuration found, _disks stays null.
            if (hostMachine == null)
                return;

            List<VirtualMachineDisk> disks = hostMachine.GetDisks();
            _disks = disks.AsReadOnly();
        }

        public void RetrievePreseed()
        {
            // Looks up the template's seeded VM through the target connection stored by
            // SetTargetHost. TargetHostSystemNodeDTO is also read below.
            IVirtualMachineConfig hostMachine =
                InventoryService.GetVirtualMachineConfiguration(
                    this.ReplicationJobTemplate.SeededVirtualMachineUuid, this._targetConnectionDTO);

            // When the preseed VM is not found, the datastore UUID, disks and adapters are all
            // reset before returning.
            if (hostMachine == null)
            {
                this.PreseedPrimaryTargetDatastoreUuid = string.Empty;
                this.PreseedDisks = null;
                this.PreseedAdapters = null;
                return;
            }

            // there is no way to do this directly thus we find the target datastore from the path.
            foreach (DatastoreDTO datastore in this.TargetHostSystemNodeDTO.Datastores)
            {
                // A match means the VM path contains the datastore name in brackets. For example,
                // a VMPath containing "[ds1]" matches the datastore named ds1. The first match
                // wins.
                if (hostMachine.VMPath.Contains(String.Format("[{0}]", datastore.Name)))
                {
                    this.PreseedPrimaryTargetDatastoreUuid = datastore.UUID;
                    break;
                }
            }
            List<VirtualMachineDisk> disks = hostMachine.GetDisks();
            // The disk and adapter lists are wrapped read-only for callers.
            PreseedDisks = new ReadOnlyCollection<VirtualMachineDisk>(disks);
            List<VirtualMachineAdapter> adapters = hostMachine.GetAdapters();
            PreseedAdapters = new ReadOnlyCollection<VirtualMachineAdapter>(adapters);
        }

        /// <summary>
        /// Returns the host the selected vm is on, if the item is a virtual machine
        /// </summary>
        /// <returns></returns>
        public HostSystemNodeDTO GetSelectedVmHost()
        {
            // When a host rather than a VM is selected, the source host is resolved from the
            // template's SourceConnectionId.
            if (VirtualMachineNodeDTO == null)
                return InventoryService.GetHostSystemNodeByHostConnectionId(ReplicationJobTemplate.SourceConnectionId);

            return VirtualMachineNodeDTO.ParentHostSystemNodeDTO;
        }

        /// <summary>
        /// Returns the host version for the source host or virtual machines current host.
        /// </summary>
        public Version SourceHostVersion
        {
            get
            {
                // The Version constructor throws on a null, empty or malformed version string. For
                // example, "4.1.0" gives Major 4, which IsCbtEnabled and RetrieveTargetHosts
                // compare against.
                if (VirtualMachineNodeDTO == null)
                    return new Version(InventoryService.GetHostSystemNodeByHostConnectionId(ReplicationJobTemplate.SourceConnectionId).Version);

                return new Version(VirtualMachineNodeDTO.ParentHostSystemNodeDTO.Version);
            }
        }

        /// <summary>
        /// Returns the HostProductLine of the parent source HostSystemNode.
        /// Used to determine if the source/target are ESXi hosts, to determine
        /// if an embedded VA needs to be created.
        /// </summary>
        public string SourceHostProductLineId
        {
            get
            {
                // Uses the same fallback as GetSelectedVmHost. HostIsESXi checks the result for
                // "embeddedEsx".
                if (this.VirtualMachineNodeDTO == null)
                    return InventoryService.GetHostSystemNodeByHostConnectionId(ReplicationJobTemplate.SourceConnectionId).ProductLineId;

                return this.VirtualMachineNodeDTO.ParentHostSystemNodeDTO.ProductLineId;
            }
        }

        /// <summary>
        /// Returns the "virtualization" (ie: host) name for the source host or virtual machine's current host
        /// </summary>
        private string SourceHostName
        {
            get
            {
                // RetrieveTargetHosts uses this name to leave the source host out of the target
                // list.
                if (VirtualMachineNodeDTO == null)
                {
                    HostSystemNodeDTO SourceHostSystemNode = InventoryService.GetHostSystemNodeByHostConnectionId(ReplicationJobTemplate.SourceConnectionId);
                    // a host is selected in the treeview, don't use the template property, which would be set to "", 
                    // instaed go after the selected host
                    return SourceHostSystemNode.Name;
                }

                return VirtualMachineNodeDTO.ParentHostSystemNodeDTO.Name;
            }
        }

        /// <summary>
        /// Returns boolean indicating if the selected job is a hybrid technology job
        /// </summary>
        public bool IsTechnologyTypeHybrid
        {
            get
            {
                // True only for HybridReplication. Other technology types give false.
                if (ReplicationJobTemplate.ReplicationTechnologyType == ReplicationTechnologyTypes.HybridReplication)
                    return true;
                
                return false;
            }
        }

        /// <summary>
        ///Returns boolean indicating whether or cbt is supported or not 
        /// </summary>
        public bool IsCbtEnabled
        {
            get
            {
                // Stays false unless the target host is found via TargetHostConnectionId, both
                // source and target major versions are at least 4, and a selected VM reports CBT
                // support. For example, source 4.0 with target 3.5 gives false.
                bool useCbt = false;

                HostSystemNodeDTO targetHostSystemNodeDto =
                    InventoryService.GetHostSystemNodeByHostConnectionId(ReplicationJobTemplate.TargetHostConnectionId);

                if (targetHostSystemNodeDto != null)
                {
                    Version targetVersion = new Version(targetHostSystemNodeDto.Version);
                    if (SourceHostVersion.Major >= 4 && targetVersion.Major >= 4)
                    {
                        if (VirtualMachineNodeDTO != null)
                            useCbt = VirtualMachineNodeDTO.IsCBTSupported;
                    }
                }

                return useCbt;
            }
        }

        /// <summary>
        /// list of ReplSelectTargetHostListItem available for the current replication job.
        /// </summary>
        public List<ReplSelectTargetHostListItem> TargetHostsListItems { get; set; }
        
        /// <summary>
        /// Clears out the target hosts list
        /// </summary>
        public void ClearTargetHosts()
        {
            // Clears the list in place, so anything holding the same list reference sees it empty.
            if (TargetHostsListItems != null)
                TargetHostsListItems.Clear();
            else
                TargetHostsListItems = new List<ReplSelectTargetHostListItem>();
        }

        /// <summary>
        /// Sets the target host node list
        /// </summary>
        public void RetrieveTargetHosts()
        {
            // Need to change the current thread culture to match the process
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name, false);

            //clear cached host list
            ClearTargetHosts();


            //existing connections
            List<HostSystemNodeDTO> hostNodes = InventoryService.GetInventoryByType<HostSystemNodeDTO>();

            // Read once before the loop. Any host whose trimmed, lower-cased name equals it is
            // skipped, so the source host cannot be its own target.
            string hostName = this.SourceHostName;

            foreach (HostSystemNodeDTO hostNode in hostNodes)
            {
                // we need to remove the host that we are leaving
                if (hostName != null && hostName.Trim().ToLower() == hostNode.Name.Trim().ToLower())
                {
                    continue;
                }

                // Hosts whose local connection is disconnected are left out of the list entirely.
                if (hostNode.LocalConnectionState == ClientConnectionState.Disconnected)
                {
                    continue;
                }

                WebServiceConnectionDTO wsConnection =
                    ConnectionService.SearchForCredentials(hostNode.ConnectionName);

                // Retrieve Host Connection and VC Connection to save in the_targetVMs
                // as will save host in template based off host system node
                HostConnectionDTO hostConnectionDTO =
                    ConnectionService.SearchForHostCredentialsByHostName(hostNode.Name);

                // Null when the web-service connection is not a vCenter connection. SetTargetHost
                // then records Guid.Empty for the vCenter id.
                VcConnectionDTO vcConnectionDTO = wsConnection as VcConnectionDTO;

                List<LicenseFeature> hostLicensedFeatures =
                    LicensingService.GetFeaturesHostIsLicensedFor(hostName, hostNode.ConnectionName);

                // Hosts with an empty version are skipped, because new Version below would throw
                // on them.
                if (string.IsNullOrEmpty(hostNode.Version))
                    continue;

                // The item's connection prefers host credentials over the web-service connection.
                // Each item starts valid, and the checks below may mark it invalid with a note.
                var listItem = new ReplSelectTargetHostListItem(hostNode, hostLicensedFeatures, hostConnectionDTO ?? wsConnection, vcConnectionDTO, hostConnectionDTO);
                listItem.IsValidHost = true;

                Version hostversion = new Version(hostNode.Version);
                // Only connected hosts get further checks. Any other connection state lists the
                // host as invalid with the disconnected note.
                if (hostNode.ConnectionState == HostConnectionStateTypes.Connected)
                {
                    // A lower major version than the source is incompatible. For example, source
                    // 4.x with candidate 3.5 marks the candidate invalid.
                    if (hostversion.Major < this.SourceHostVersion.Major)
                    {
                        listItem.IsValidHost = false;
                        listItem.Notes = ixleVanCommonStrings.ReplicationTargetHostIncompatible;
                    }
                    else
                    {
                        List<Guid> vaList = VirtualApplianceService.GetAllActiveVirtualAppliancesByHostName(hostNode.Name);

                        // targethostType is computed from the source host's product line and
                        // hosthostType from the candidate's. Either being embedded ESXi changes
                        // the appliance rules below.
                        HostTypes targethostType = HostIsESXi(this.SourceHostProductLineId) ? HostTypes.ESXServer : HostTypes.Host;
                        HostTypes hosthostType = HostIsESXi(hostNode.ProductLineId) ? HostTypes.ESXServer : HostTypes.Host;

                        // The exact string "3.5.0" is matched. Embedded ESXi on either side is
                        // unsupported. Otherwise, missing host credentials make the host invalid,
                        // with a note that depends on whether the host has active appliances.
                        if (hostNode.Version == "3.5.0")
                        {
                            if (hosthostType == HostTypes.ESXServer || targethostType == HostTypes.ESXServer)
                            {
                                listItem.Notes = ixleVanCommonStrings.ReplicationESXi35NotSupported;
                                listItem.IsValidHost = false;
                            }
                            else if (hostConnectionDTO == null)
                            {
                                if (vaList == null || vaList.Count == 0)
                                {
                                    listItem.Notes = ixleVanCommonStrings.ReplicationTargetMissingVaAndHostCredentials;
                                    listItem.IsValidHost = false;
                                }
                                else
                                {
                                    listItem.Notes = ixleVanCommonStrings.ReplicationNoHostCredentials;
                                    listItem.IsValidHost = false;
                                }
                            }
                        }
                        else
                        {
                            // For other versions, only a host with no active appliance is checked
                            // further, and a default appliance on its parent cluster is enough.
                            // Without one, embedded ESXi on either side invalidates the host;
                            // otherwise only missing host credentials do.
                            if(vaList == null || vaList.Count == 0)
                            {
                                // Check the parent cluster of this host for VAs
                                var parentCluster = this.InventoryService.GetParentCluster(hostNode);
                                if(parentCluster == null || this.VirtualApplianceService.GetDefaultVirtualApplianceForCluster(parentCluster) == null)
                                {
                                    if (hosthostType == HostTypes.ESXServer || targethostType == HostTypes.ESXServer)
                                    {
                                        listItem.Notes = ixleVanCommonStrings.ReplicationTargetMissingVa;
                                        listItem.IsValidHost = false;
                                    }
                                    else if (hostConnectionDTO == null)
                                    {
                                        listItem.Notes = ixleVanCommonStrings.ReplicationTargetMissingVaAndHostCredentials;
                                        listItem.IsValidHost = false;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    listItem.IsValidHost = false;
                    listItem.Notes = ixleVanCommonStrings.ReplicationTargetHostDisconnected;
                }

                // ClearTargetHosts at the start guarantees this list exists.
                if (TargetHostsListItems != null)
                    TargetHostsListItems.Add(listItem);
            }
        }



        /// <summary>
        /// Retrieve the TransportFailoverList for automatic.
        /// </summary>
        public void RetrieveTransportFailoverList()
        {
            // The template's list is filled only when it is null or empty, and a non-empty list is
            // kept as is. Sources are tried in order: the cache, the saved template in edit mode,
            // then configuration defaults.
            if (ReplicationJobTemplate.TransportFailoverList == null || ReplicationJobTemplate.TransportFailoverList.Count == 0)
            {
                if (_transportFailoverListCache == null)
                {
                    if (IsInEditMode)
                    {
                        // In edit mode, the saved copy's list is reused when it is non-empty.
                        // Otherwise the configuration defaults are loaded.
                        var replicationJobTemplateId = ReplicationJobTemplate.ID;
                        JobTemplateDTO dbCopy = JobService.GetCurrentJobTemplateByID(replicationJobTemplateId);

                        var replicationDBCopy = dbCopy as ReplicationJobTemplateDTO;
                        if(replicationDBCopy.TransportFailoverList == null || replicationDBCopy.TransportFailoverList.Count == 0)
                            ReplicationJobTemplate.TransportFailoverList = ConfigOptionsService.GetTransportFailover();
                        else
                        {
                            ReplicationJobTemplate.TransportFailoverList = replicationDBCopy.TransportFailoverList;
                        }
                    }
                    else
                    {
                        ReplicationJobTemplate.TransportFailoverList = ConfigOptionsService.GetTransportFailover();

                        // RemoveAll keeps only the entries whose TransportTypeId equals the
                        // VaBasedNetwork byte.
                        if (IsTechnologyTypeHybrid && IsInExpressMode)
                        {
                            //we need remove failover options other than CBT, so user can't uncheck it when creating express replicate job
                            ReplicationJobTemplate.TransportFailoverList.RemoveAll(transportTypeDto =>
                                                                                    !transportTypeDto.TransportTypeId.
                                                                                        Equals((byte)TransportTypes.VaBasedNetwork));
                        }
                    }
                }
                else
                {
                    // The cache is copied into a new list, so later edits to the template's list
                    // do not change the cache.
                    ReplicationJobTemplate.TransportFailoverList = new List<TransportTypeDTO>();
                    ReplicationJobTemplate.TransportFailoverList.AddRange(_transportFailoverListCache);
                }
            }

            // Only non-hybrid templates refresh the cache, again as a separate copy of the
            // template's list.
            if (VaTransportFailoverSummary.IsTechnologyTypeHybrid(ReplicationJobTemplate) == false)
            {
                _transportFailoverListCache = new List<TransportTypeDTO>();
                _transportFailoverListCache.AddRange(ReplicationJobTemplate.TransportFailoverList);
            }
        }

        /// <summary>
        /// Return virtual machine Transport Failover List in a printable string format
        /// </summary>
        /// <returns></returns>
        public string GetTransportFailoverString()
        {
            // Fills the list first, so the summary never formats an empty list that could have
            // been loaded.
            RetrieveTransportFailoverList();
            return VaTransportFailoverSummary.GetTransportFailoverString(ReplicationJobTemplate);
        }

        /// <summary>
        /// Resets the cache transpor failover list.
        /// </summary>
        public void ResetTransportFailoverListCache()
        {
            // The next RetrieveTransportFailoverList call then reloads from the saved template or
            // configuration instead of the cache.
            if (_transportFailoverListCache != null)
                _transportFailoverListCache = null;
        }

        public void CheckVirtualAppliance()
        {
            // Passes the source host, the current target host and the template to the shared
            // appliance check.
            var vaSelectedHost = GetSelectedVmHost();

            VaTransportFailoverSummary.CheckVirtualAppliance(ReplicationJobTemplate, vaSelectedHost, TargetHostSystemNodeDTO, VAService, InventoryService);
        }

        public void SetTargetHost(ReplSelectTargetHostListItem targetHostListItem)
        {
            // A null entry clears only the target host node. The template's target fields and the
            // stored connection are kept.
            if (targetHostListItem == null)
            {
                TargetHostSystemNodeDTO = null;
                return;
            }

            // Guid.Empty marks a missing vCenter or host connection.
            ReplicationJobTemplate.TargetVcConnectionId = (targetHostListItem.VcConnection == null) ? Guid.Empty : targetHostListItem.VcConnection.ID;
            ReplicationJobTemplate.TargetHostConnectionId = (targetHostListItem.HostConnection == null) ? Guid.Empty : targetHostListItem.HostConnection.ID;
            // Throws if the entry's host version string is not a valid Version. SourceVersion is
            // recomputed from the source host on every call.
            ReplicationJobTemplate.TargetVersion = new Version(targetHostListItem.Host.Version);
            ReplicationJobTemplate.SourceVersion = SourceHostVersion;
            ReplicationJobTemplate.TargetHostName = targetHostListItem.HostName;
           
            //If we already have set the target host system node dto to this host, don't again
            if (_targetHostSystemNodeDTO != null && (this._targetHostSystemNodeDTO.Name == targetHostListItem.HostName || _targetHostSystemNodeDTO.ServiceConsoleNicIPs.Find(ip => ip.ToString() == targetHostListItem.HostName) != null))
                return;

            // The template fields above are updated even when the same host is reselected. A match
            // by name, or by a service console NIC IP whose string equals HostName, only skips the
            // node, connection, moref and event.
            this._targetHostSystemNodeDTO = targetHostListItem.Host;

            // An entry without a host node leaves the connection and moref unchanged and publishes
            // nothing.
            if (this._targetHostSystemNodeDTO == null)
                return;

            //Host connection needed
            _targetConnectionDTO = targetHostListItem.Connection;

            //Update template with the target host moref id
            this.ReplicationJobTemplate.TargetHostMoRefId = this._targetHostSystemNodeDTO.VirtualizationObjectRefID;

            //Host changed
            if (HostChanged != null)
            {
                // Published under a global topic, so subscribers receive the newly selected target
                // host node.
                HostChanged(this, new HostChangedEventArgs(this._targetHostSystemNodeDTO));
            }
        }

        public bool HostIsESXi(string productLineId)
        {
            // Only the exact, case-sensitive "embeddedEsx" counts as ESXi. A null product line id
            // throws NullReferenceException.
            if(productLineId.Equals("embeddedEsx"))
                return true;

            return false;
        }

        #endregion
    }
}
