// Stands in for VMware's vSphere API (the generated SOAP proxy VimService of Zalvitec.Vmware.Vim40): each call is answered by the in-memory stand-in vCenter.
namespace Zalvitec.Vmware.Vim40
{
    [System.Web.Services.WebServiceBinding(Name = "VimBinding", Namespace = "urn:vim25")]
    public partial class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        public VimService() { Url = "https://127.0.0.1/sdk"; }
        T Call<T>(string method, params object[] args) => (T)Zalvitec.Vmware.StandIn.VCenter.Invoke(this, "Zalvitec.Vmware.Vim40", method, args);
        public ServiceContent RetrieveServiceContent(ManagedObjectReference _this) => Call<ServiceContent>("RetrieveServiceContent", _this);
        public UserSession Login(ManagedObjectReference _this, string userName, string password, string locale) => Call<UserSession>("Login", _this, userName, password, locale);
        public void Logout(ManagedObjectReference _this) => Call<object>("Logout", _this);
        public System.DateTime CurrentTime(ManagedObjectReference _this) => Call<System.DateTime>("CurrentTime", _this);
        public ObjectContent[] RetrieveProperties(ManagedObjectReference _this, PropertyFilterSpec[] specSet) => Call<ObjectContent[]>("RetrieveProperties", _this, specSet);
        public ManagedObjectReference CreateFilter(ManagedObjectReference _this, PropertyFilterSpec spec, bool partialUpdates) => Call<ManagedObjectReference>("CreateFilter", _this, spec, partialUpdates);
        public void DestroyPropertyFilter(ManagedObjectReference _this) => Call<object>("DestroyPropertyFilter", _this);
        public UpdateSet WaitForUpdates(ManagedObjectReference _this, string version) => Call<UpdateSet>("WaitForUpdates", _this, version);
        public void CancelTask(ManagedObjectReference _this) => Call<object>("CancelTask", _this);
        public ManagedObjectReference CreateVM_Task(ManagedObjectReference _this, VirtualMachineConfigSpec config, ManagedObjectReference pool, ManagedObjectReference host) => Call<ManagedObjectReference>("CreateVM_Task", _this, config, pool, host);
        public ManagedObjectReference ReconfigVM_Task(ManagedObjectReference _this, VirtualMachineConfigSpec spec) => Call<ManagedObjectReference>("ReconfigVM_Task", _this, spec);
        public ManagedObjectReference RelocateVM_Task(ManagedObjectReference _this, VirtualMachineRelocateSpec spec) => Call<ManagedObjectReference>("RelocateVM_Task", _this, spec);
        public ManagedObjectReference RegisterVM_Task(ManagedObjectReference _this, string path, string name, bool asTemplate, ManagedObjectReference pool, ManagedObjectReference host) => Call<ManagedObjectReference>("RegisterVM_Task", _this, path, name, asTemplate, pool, host);
        public void UnregisterVM(ManagedObjectReference _this) => Call<object>("UnregisterVM", _this);
        public ManagedObjectReference Destroy_Task(ManagedObjectReference _this) => Call<ManagedObjectReference>("Destroy_Task", _this);
        public ManagedObjectReference PowerOnVM_Task(ManagedObjectReference _this, ManagedObjectReference host) => Call<ManagedObjectReference>("PowerOnVM_Task", _this, host);
        public ManagedObjectReference PowerOffVM_Task(ManagedObjectReference _this) => Call<ManagedObjectReference>("PowerOffVM_Task", _this);
        public void ShutdownGuest(ManagedObjectReference _this) => Call<object>("ShutdownGuest", _this);
        public void Reload(ManagedObjectReference _this) => Call<object>("Reload", _this);
        public void MarkAsTemplate(ManagedObjectReference _this) => Call<object>("MarkAsTemplate", _this);
        public void MarkAsVirtualMachine(ManagedObjectReference _this, ManagedObjectReference pool, ManagedObjectReference host) => Call<object>("MarkAsVirtualMachine", _this, pool, host);
        public ManagedObjectReference Rename_Task(ManagedObjectReference _this, string newName) => Call<ManagedObjectReference>("Rename_Task", _this, newName);
        public ManagedObjectReference UpgradeVM_Task(ManagedObjectReference _this, string version) => Call<ManagedObjectReference>("UpgradeVM_Task", _this, version);
        public void MountToolsInstaller(ManagedObjectReference _this) => Call<object>("MountToolsInstaller", _this);
        public ManagedObjectReference CreateSnapshot_Task(ManagedObjectReference _this, string name, string description, bool memory, bool quiesce) => Call<ManagedObjectReference>("CreateSnapshot_Task", _this, name, description, memory, quiesce);
        public ManagedObjectReference RemoveSnapshot_Task(ManagedObjectReference _this, bool removeChildren) => Call<ManagedObjectReference>("RemoveSnapshot_Task", _this, removeChildren);
        public ManagedObjectReference RemoveSnapshot_Task(ManagedObjectReference _this, bool removeChildren, bool consolidate, bool consolidateSpecified) => Call<ManagedObjectReference>("RemoveSnapshot_Task", _this, removeChildren, consolidate, consolidateSpecified);
        public ManagedObjectReference RemoveAllSnapshots_Task(ManagedObjectReference _this) => Call<ManagedObjectReference>("RemoveAllSnapshots_Task", _this);
        public ManagedObjectReference RevertToSnapshot_Task(ManagedObjectReference _this, ManagedObjectReference host) => Call<ManagedObjectReference>("RevertToSnapshot_Task", _this, host);
        public void RenameSnapshot(ManagedObjectReference _this, string name, string description) => Call<object>("RenameSnapshot", _this, name, description);
        public DiskChangeInfo QueryChangedDiskAreas(ManagedObjectReference _this, ManagedObjectReference snapshot, int deviceKey, long startOffset, string changeId) => Call<DiskChangeInfo>("QueryChangedDiskAreas", _this, snapshot, deviceKey, startOffset, changeId);
        public ManagedObjectReference CopyDatastoreFile_Task(ManagedObjectReference _this, string sourceName, ManagedObjectReference sourceDatacenter, string destinationName, ManagedObjectReference destinationDatacenter, bool force, bool forceSpecified) => Call<ManagedObjectReference>("CopyDatastoreFile_Task", _this, sourceName, sourceDatacenter, destinationName, destinationDatacenter, force, forceSpecified);
        public ManagedObjectReference MoveDatastoreFile_Task(ManagedObjectReference _this, string sourceName, ManagedObjectReference sourceDatacenter, string destinationName, ManagedObjectReference destinationDatacenter, bool force, bool forceSpecified) => Call<ManagedObjectReference>("MoveDatastoreFile_Task", _this, sourceName, sourceDatacenter, destinationName, destinationDatacenter, force, forceSpecified);
        public ManagedObjectReference DeleteDatastoreFile_Task(ManagedObjectReference _this, string name, ManagedObjectReference datacenter) => Call<ManagedObjectReference>("DeleteDatastoreFile_Task", _this, name, datacenter);
        public void MakeDirectory(ManagedObjectReference _this, string name, ManagedObjectReference datacenter, bool createParentDirectories, bool createParentDirectoriesSpecified) => Call<object>("MakeDirectory", _this, name, datacenter, createParentDirectories, createParentDirectoriesSpecified);
        public ManagedObjectReference MoveVirtualDisk_Task(ManagedObjectReference _this, string sourceName, ManagedObjectReference sourceDatacenter, string destName, ManagedObjectReference destDatacenter, bool force, bool forceSpecified) => Call<ManagedObjectReference>("MoveVirtualDisk_Task", _this, sourceName, sourceDatacenter, destName, destDatacenter, force, forceSpecified);
        public ManagedObjectReference SearchDatastoreSubFolders_Task(ManagedObjectReference _this, string datastorePath, HostDatastoreBrowserSearchSpec searchSpec) => Call<ManagedObjectReference>("SearchDatastoreSubFolders_Task", _this, datastorePath, searchSpec);
        public ManagedObjectReference FindByUuid(ManagedObjectReference _this, ManagedObjectReference datacenter, string uuid, bool vmSearch) => Call<ManagedObjectReference>("FindByUuid", _this, datacenter, uuid, vmSearch);
        public ManagedObjectReference FindByIp(ManagedObjectReference _this, ManagedObjectReference datacenter, string ip, bool vmSearch) => Call<ManagedObjectReference>("FindByIp", _this, datacenter, ip, vmSearch);
        public ManagedObjectReference FindByDnsName(ManagedObjectReference _this, ManagedObjectReference datacenter, string dnsName, bool vmSearch) => Call<ManagedObjectReference>("FindByDnsName", _this, datacenter, dnsName, vmSearch);
        public ManagedObjectReference FindByInventoryPath(ManagedObjectReference _this, string inventoryPath) => Call<ManagedObjectReference>("FindByInventoryPath", _this, inventoryPath);
        public void CreateUser(ManagedObjectReference _this, HostAccountSpec user) => Call<object>("CreateUser", _this, user);
        public void UpdateUser(ManagedObjectReference _this, HostAccountSpec user) => Call<object>("UpdateUser", _this, user);
        public void AssignUserToGroup(ManagedObjectReference _this, string user, string group) => Call<object>("AssignUserToGroup", _this, user, group);
        public UserSearchResult[] RetrieveUserGroups(ManagedObjectReference _this, string domain, string searchStr, string belongsToGroup, string belongsToUser, bool exactMatch, bool findUsers, bool findGroups) => Call<UserSearchResult[]>("RetrieveUserGroups", _this, domain, searchStr, belongsToGroup, belongsToUser, exactMatch, findUsers, findGroups);
        public void EnableRuleset(ManagedObjectReference _this, string id) => Call<object>("EnableRuleset", _this, id);
        public void DisableRuleset(ManagedObjectReference _this, string id) => Call<object>("DisableRuleset", _this, id);
        public void LogUserEvent(ManagedObjectReference _this, ManagedObjectReference entity, string msg) => Call<object>("LogUserEvent", _this, entity, msg);
        public PerfCounterInfo[] QueryPerfCounter(ManagedObjectReference _this, int[] counterId) => Call<PerfCounterInfo[]>("QueryPerfCounter", _this, counterId);
        public PerfMetricId[] QueryAvailablePerfMetric(ManagedObjectReference _this, ManagedObjectReference entity, System.DateTime beginTime, bool beginTimeSpecified, System.DateTime endTime, bool endTimeSpecified, int intervalId, bool intervalIdSpecified) => Call<PerfMetricId[]>("QueryAvailablePerfMetric", _this, entity, beginTime, beginTimeSpecified, endTime, endTimeSpecified, intervalId, intervalIdSpecified);
        public PerfEntityMetricBase[] QueryPerf(ManagedObjectReference _this, PerfQuerySpec[] querySpec) => Call<PerfEntityMetricBase[]>("QueryPerf", _this, querySpec);
        public LicenseAssignmentManagerLicenseAssignment[] QueryAssignedLicenses(ManagedObjectReference _this, string entityId) => Call<LicenseAssignmentManagerLicenseAssignment[]>("QueryAssignedLicenses", _this, entityId);
        public OvfParseDescriptorResult ParseDescriptor(ManagedObjectReference _this, string ovfDescriptor, OvfParseDescriptorParams pdp) => Call<OvfParseDescriptorResult>("ParseDescriptor", _this, ovfDescriptor, pdp);
        public OvfCreateImportSpecResult CreateImportSpec(ManagedObjectReference _this, string ovfDescriptor, ManagedObjectReference resourcePool, ManagedObjectReference datastore, OvfCreateImportSpecParams cisp) => Call<OvfCreateImportSpecResult>("CreateImportSpec", _this, ovfDescriptor, resourcePool, datastore, cisp);
        public ManagedObjectReference ImportVApp(ManagedObjectReference _this, ImportSpec spec, ManagedObjectReference folder, ManagedObjectReference host) => Call<ManagedObjectReference>("ImportVApp", _this, spec, folder, host);
        public void HttpNfcLeaseProgress(ManagedObjectReference _this, int percent) => Call<object>("HttpNfcLeaseProgress", _this, percent);
        public void HttpNfcLeaseComplete(ManagedObjectReference _this) => Call<object>("HttpNfcLeaseComplete", _this);
        public void HttpNfcLeaseAbort(ManagedObjectReference _this, LocalizedMethodFault fault) => Call<object>("HttpNfcLeaseAbort", _this, fault);
        public ManagedObjectReference ReconfigureComputeResource_Task(ManagedObjectReference _this, ClusterConfigSpecEx spec, bool modify) => Call<ManagedObjectReference>("ReconfigureComputeResource_Task", _this, spec, modify);
    }
}
