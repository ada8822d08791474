// Stands in for VMware's vSphere API (the generated SOAP proxy types of Zalvitec.Vmware.Vim40): only the types and members the code uses.
// Generated-proxy style: public fields, with a *Specified flag where callers set optional value fields.
namespace Zalvitec.Vmware.Vim40
{
    public partial class ManagedObjectReference { public string type; public string Value; }
    public partial class DynamicData { public DynamicProperty[] dynamicProperty; public string dynamicType; }
    public partial class DynamicProperty : DynamicData { public string name; public object val; }
    public partial class MissingProperty : DynamicData { public string path; public LocalizedMethodFault fault; }
    public partial class LocalizedMethodFault : DynamicData { public MethodFault fault; public string localizedMessage; }
    public partial class MethodFault { public string dynamicType; }
    public partial class ConcurrentAccess : MethodFault { }
    public partial class FileAlreadyExists : MethodFault { public string file; }
    public partial class ObjectContent : DynamicData { public ManagedObjectReference obj; public DynamicProperty[] propSet; public MissingProperty[] missingSet; }
    public partial class SelectionSpec : DynamicData { public string name; }
    public partial class TraversalSpec : SelectionSpec { public string type; public string path; public bool skip; public bool skipSpecified; public SelectionSpec[] selectSet; }
    public partial class ObjectSpec : DynamicData { public ManagedObjectReference obj; public bool skip; public bool skipSpecified; public SelectionSpec[] selectSet; }
    public partial class PropertySpec : DynamicData { public string type; public bool all; public bool allSpecified; public string[] pathSet; }
    public partial class PropertyFilterSpec : DynamicData { public PropertySpec[] propSet; public ObjectSpec[] objectSet; }
    public partial class RetrieveResult : DynamicData { public ObjectContent[] objects; }
    public partial class PropertyChange : DynamicData { public string name; public PropertyChangeOp op; public object val; }
    public enum PropertyChangeOp { add, remove, assign, indirectRemove }
    public enum ObjectUpdateKind { modify, enter, leave }
    public enum ArrayUpdateOperation { add, remove, edit }
    public partial class ObjectUpdate : DynamicData { public ObjectUpdateKind kind; public ManagedObjectReference obj; public PropertyChange[] changeSet; public MissingProperty[] missingSet; }
    public partial class PropertyFilterUpdate : DynamicData { public ManagedObjectReference filter; public ObjectUpdate[] objectSet; public MissingObject[] missingSet; }
    public partial class MissingObject : DynamicData { public ManagedObjectReference obj; public LocalizedMethodFault fault; }
    public partial class UpdateSet : DynamicData { public string version; public PropertyFilterUpdate[] filterSet; }
    public partial class AboutInfo : DynamicData { public string name; public string fullName; public string vendor; public string version; public string build; public string osType; public string productLineId; public string apiType; public string apiVersion; public string instanceUuid; }
    public partial class ServiceContent : DynamicData { public ManagedObjectReference rootFolder; public ManagedObjectReference propertyCollector; public AboutInfo about; public ManagedObjectReference setting; public ManagedObjectReference userDirectory; public ManagedObjectReference sessionManager; public ManagedObjectReference perfManager; public ManagedObjectReference eventManager; public ManagedObjectReference taskManager; public ManagedObjectReference accountManager; public ManagedObjectReference licenseManager; public ManagedObjectReference searchIndex; public ManagedObjectReference fileManager; public ManagedObjectReference virtualDiskManager; public ManagedObjectReference ovfManager; }
    public partial class UserSession : DynamicData { public string key; public string userName; public string fullName; public System.DateTime loginTime; public System.DateTime lastActiveTime; public string locale; public string messageLocale; }
    public enum TaskInfoState { queued, running, success, error, TaskInfoStateError=error }
    public partial class TaskInfo : DynamicData { public string key; public ManagedObjectReference task; public string name; public string descriptionId; public ManagedObjectReference entity; public string entityName; public ManagedObjectReference[] locked; public TaskInfoState state; public bool cancelled; public bool cancelable; public LocalizedMethodFault error; public object result; public int progress; public bool progressSpecified; public System.DateTime queueTime; public System.DateTime startTime; public bool startTimeSpecified; public System.DateTime completeTime; public bool completeTimeSpecified; }
    public partial class Description : DynamicData { public string label; public string summary; }
    public partial class ElementDescription : Description { public string key; }
    public partial class KeyValue : DynamicData { public string key; public string value; }
    public partial class OptionValue : DynamicData { public string key; public object value; }
    public partial class SharesInfo : DynamicData { public int shares; public SharesLevel level; }
    public enum SharesLevel { low, normal, high, custom }
    public partial class ResourceAllocationInfo : DynamicData { public long reservation; public bool reservationSpecified; public bool expandableReservation; public bool expandableReservationSpecified; public long limit; public bool limitSpecified; public SharesInfo shares; public long overheadLimit; public bool overheadLimitSpecified; }
    public partial class VirtualDeviceConnectInfo : DynamicData { public bool startConnected; public bool allowGuestControl; public bool connected; public string status; }
    public partial class VirtualDeviceBackingInfo : DynamicData { }
    public partial class VirtualDeviceDeviceBackingInfo : VirtualDeviceBackingInfo { public string deviceName; public bool useAutoDetect; public bool useAutoDetectSpecified; }
    public partial class VirtualDeviceFileBackingInfo : VirtualDeviceBackingInfo { public string fileName; public ManagedObjectReference datastore; }
    public partial class VirtualDevicePipeBackingInfo : VirtualDeviceBackingInfo { public string pipeName; }
    public partial class VirtualDeviceRemoteDeviceBackingInfo : VirtualDeviceBackingInfo { public string deviceName; public bool useAutoDetect; public bool useAutoDetectSpecified; }
    public partial class VirtualDevice : DynamicData { public int key; public Description deviceInfo; public VirtualDeviceBackingInfo backing; public VirtualDeviceConnectInfo connectable; public int controllerKey; public bool controllerKeySpecified; public int unitNumber; public bool unitNumberSpecified; }
    public partial class VirtualController : VirtualDevice { public int busNumber; public int[] device; }
    public partial class VirtualSCSIController : VirtualController { public bool hotAddRemove; public bool hotAddRemoveSpecified; public VirtualSCSISharing sharedBus; public int scsiCtlrUnitNumber; public bool scsiCtlrUnitNumberSpecified; }
    public enum VirtualSCSISharing { noSharing, physicalSharing, virtualSharing }
    public partial class VirtualBusLogicController : VirtualSCSIController { }
    public partial class VirtualLsiLogicController : VirtualSCSIController { }
    public partial class VirtualLsiLogicSASController : VirtualSCSIController { }
    public partial class ParaVirtualSCSIController : VirtualSCSIController { }
    public partial class VirtualIDEController : VirtualController { }
    public partial class VirtualPCIController : VirtualController { }
    public partial class VirtualPS2Controller : VirtualController { }
    public partial class VirtualSIOController : VirtualController { }
    public partial class VirtualUSBController : VirtualController { public bool autoConnectDevices; public bool autoConnectDevicesSpecified; }
    public partial class VirtualDisk : VirtualDevice { public long capacityInKB; public SharesInfo shares; }
    public partial class VirtualDiskFlatVer1BackingInfo : VirtualDeviceFileBackingInfo { public string diskMode; public bool split; public bool splitSpecified; public bool writeThrough; public bool writeThroughSpecified; public string contentId; public VirtualDiskFlatVer1BackingInfo parent; }
    public partial class VirtualDiskFlatVer2BackingInfo : VirtualDeviceFileBackingInfo { public string diskMode; public bool split; public bool splitSpecified; public bool writeThrough; public bool writeThroughSpecified; public bool thinProvisioned; public bool thinProvisionedSpecified; public bool eagerlyScrub; public bool eagerlyScrubSpecified; public string uuid; public string contentId; public string changeId; public VirtualDiskFlatVer2BackingInfo parent; public string deltaDiskFormat; public bool digestEnabled; public bool digestEnabledSpecified; }
    public partial class VirtualDiskSparseVer1BackingInfo : VirtualDeviceFileBackingInfo { public string diskMode; public long spaceUsedInKB; public bool spaceUsedInKBSpecified; public bool split; public bool splitSpecified; public bool writeThrough; public bool writeThroughSpecified; public string contentId; public VirtualDiskSparseVer1BackingInfo parent; }
    public partial class VirtualDiskSparseVer2BackingInfo : VirtualDeviceFileBackingInfo { public string diskMode; public bool split; public bool splitSpecified; public bool writeThrough; public bool writeThroughSpecified; public long spaceUsedInKB; public bool spaceUsedInKBSpecified; public string uuid; public string contentId; public string changeId; public VirtualDiskSparseVer2BackingInfo parent; }
    public partial class VirtualDiskRawDiskMappingVer1BackingInfo : VirtualDeviceFileBackingInfo { public string lunUuid; public string deviceName; public string compatibilityMode; public string diskMode; public string uuid; public string contentId; public string changeId; public VirtualDiskRawDiskMappingVer1BackingInfo parent; }
    public partial class VirtualDiskRawDiskVer2BackingInfo : VirtualDeviceDeviceBackingInfo { public string descriptorFileName; public string uuid; public string changeId; }
    public partial class VirtualDiskPartitionedRawDiskVer2BackingInfo : VirtualDiskRawDiskVer2BackingInfo { public int[] partition; }
    public partial class VirtualCdrom : VirtualDevice { }
    public partial class VirtualCdromAtapiBackingInfo : VirtualDeviceDeviceBackingInfo { }
    public partial class VirtualCdromPassthroughBackingInfo : VirtualDeviceDeviceBackingInfo { public bool exclusive; }
    public partial class VirtualCdromIsoBackingInfo : VirtualDeviceFileBackingInfo { }
    public partial class VirtualCdromRemoteAtapiBackingInfo : VirtualDeviceRemoteDeviceBackingInfo { }
    public partial class VirtualCdromRemotePassthroughBackingInfo : VirtualDeviceRemoteDeviceBackingInfo { public bool exclusive; }
    public partial class VirtualFloppy : VirtualDevice { }
    public partial class VirtualFloppyDeviceBackingInfo : VirtualDeviceDeviceBackingInfo { }
    public partial class VirtualFloppyImageBackingInfo : VirtualDeviceFileBackingInfo { }
    public partial class VirtualFloppyRemoteDeviceBackingInfo : VirtualDeviceRemoteDeviceBackingInfo { }
    public partial class VirtualEthernetCard : VirtualDevice { public string addressType; public string macAddress; public bool wakeOnLanEnabled; public bool wakeOnLanEnabledSpecified; }
    public partial class VirtualE1000 : VirtualEthernetCard { }
    public partial class VirtualPCNet32 : VirtualEthernetCard { }
    public partial class VirtualVmxnet : VirtualEthernetCard { }
    public partial class VirtualVmxnet2 : VirtualVmxnet { }
    public partial class VirtualVmxnet3 : VirtualVmxnet { }
    public partial class VirtualEthernetCardNetworkBackingInfo : VirtualDeviceDeviceBackingInfo { public ManagedObjectReference network; public bool inPassthroughMode; public bool inPassthroughModeSpecified; }
    public partial class VirtualEthernetCardLegacyNetworkBackingInfo : VirtualDeviceDeviceBackingInfo { }
    public partial class DistributedVirtualSwitchPortConnection : DynamicData { public string switchUuid; public string portgroupKey; public string portKey; public int connectionCookie; public bool connectionCookieSpecified; }
    public partial class VirtualEthernetCardDistributedVirtualPortBackingInfo : VirtualDeviceBackingInfo { public DistributedVirtualSwitchPortConnection port; }
    public partial class VirtualKeyboard : VirtualDevice { }
    public partial class VirtualPointingDevice : VirtualDevice { }
    public partial class VirtualPointingDeviceDeviceBackingInfo : VirtualDeviceDeviceBackingInfo { public string hostPointingDevice; }
    public partial class VirtualSoundCard : VirtualDevice { }
    public partial class VirtualEnsoniq1371 : VirtualSoundCard { }
    public partial class VirtualSoundBlaster16 : VirtualSoundCard { }
    public partial class VirtualSoundCardDeviceBackingInfo : VirtualDeviceDeviceBackingInfo { }
    public partial class VirtualParallelPort : VirtualDevice { }
    public partial class VirtualParallelPortDeviceBackingInfo : VirtualDeviceDeviceBackingInfo { }
    public partial class VirtualParallelPortFileBackingInfo : VirtualDeviceFileBackingInfo { }
    public partial class VirtualSerialPort : VirtualDevice { public bool yieldOnPoll; }
    public partial class VirtualSerialPortDeviceBackingInfo : VirtualDeviceDeviceBackingInfo { }
    public partial class VirtualSerialPortFileBackingInfo : VirtualDeviceFileBackingInfo { }
    public partial class VirtualSerialPortPipeBackingInfo : VirtualDevicePipeBackingInfo { public string endpoint; public bool noRxLoss; public bool noRxLossSpecified; }
    public partial class VirtualSCSIPassthrough : VirtualDevice { }
    public partial class VirtualSCSIPassthroughDeviceBackingInfo : VirtualDeviceDeviceBackingInfo { }
    public partial class VirtualPCIPassthrough : VirtualDevice { }
    public partial class VirtualPCIPassthroughDeviceBackingInfo : VirtualDeviceDeviceBackingInfo { public string id; public string deviceId; public string systemId; public short vendorId; }
    public partial class VirtualUSB : VirtualDevice { public bool connected; }
    public partial class VirtualUSBUSBBackingInfo : VirtualDeviceDeviceBackingInfo { }
    public partial class VirtualMachineVideoCard : VirtualDevice { public long videoRamSizeInKB; public bool videoRamSizeInKBSpecified; public int numDisplays; public bool useAutoDetect; public bool useAutoDetectSpecified; }
    public partial class VirtualMachineVMCIDevice : VirtualDevice { public long id; public bool idSpecified; public bool allowUnrestrictedCommunication; public bool allowUnrestrictedCommunicationSpecified; }
    public partial class VirtualMachineVMIROM : VirtualDevice { }
    public enum VirtualDeviceConfigSpecOperation { add, remove, edit }
    public enum VirtualDeviceConfigSpecFileOperation { create, destroy, replace }
    public partial class VirtualDeviceConfigSpec : DynamicData { public VirtualDeviceConfigSpecOperation operation; public bool operationSpecified; public VirtualDeviceConfigSpecFileOperation fileOperation; public bool fileOperationSpecified; public VirtualDevice device; }
    public partial class VirtualMachineFileInfo : DynamicData { public string vmPathName; public string snapshotDirectory; public string suspendDirectory; public string logDirectory; }
    public partial class ToolsConfigInfo : DynamicData { public int toolsVersion; public bool toolsVersionSpecified; public bool afterPowerOn; public bool afterPowerOnSpecified; public bool afterResume; public bool afterResumeSpecified; public bool beforeGuestStandby; public bool beforeGuestStandbySpecified; public bool beforeGuestShutdown; public bool beforeGuestShutdownSpecified; public bool beforeGuestReboot; public bool beforeGuestRebootSpecified; }
    public partial class VirtualMachineFlagInfo : DynamicData { public bool disableAcceleration; public bool disableAccelerationSpecified; public bool enableLogging; public bool enableLoggingSpecified; public bool useToe; public bool useToeSpecified; public bool runWithDebugInfo; public bool runWithDebugInfoSpecified; public string monitorType; public string htSharing; public bool diskUuidEnabled; public bool diskUuidEnabledSpecified; }
    public partial class VirtualMachineConsolePreferences : DynamicData { public bool powerOnWhenOpened; public bool powerOnWhenOpenedSpecified; public bool enterFullScreenOnPowerOn; public bool enterFullScreenOnPowerOnSpecified; public bool closeOnPowerOffOrSuspend; public bool closeOnPowerOffOrSuspendSpecified; }
    public partial class VirtualMachineDefaultPowerOpInfo : DynamicData { public string powerOffType; public string suspendType; public string resetType; public string defaultPowerOffType; public string defaultSuspendType; public string defaultResetType; public string standbyAction; }
    public partial class VirtualMachineAffinityInfo : DynamicData { public int[] affinitySet; }
    public partial class VirtualMachineNetworkShaperInfo : DynamicData { public bool enabled; public bool enabledSpecified; public long peakBps; public bool peakBpsSpecified; public long averageBps; public bool averageBpsSpecified; public long burstSize; public bool burstSizeSpecified; }
    public partial class HostCpuIdInfo : DynamicData { public int level; public string vendor; public string eax; public string ebx; public string ecx; public string edx; }
    public partial class VirtualMachineCpuIdInfoSpec : ArrayUpdateSpec { public HostCpuIdInfo info; }
    public partial class ArrayUpdateSpec : DynamicData { public ArrayUpdateOperation operation; public bool operationSpecified; public object removeKey; }
    public partial class VirtualHardware : DynamicData { public int numCPU; public int memoryMB; public bool memoryMBSpecified; public VirtualDevice[] device; }
    public partial class VirtualMachineConfigInfoDatastoreUrlPair : DynamicData { public string name; public string url; }
    public partial class VirtualMachineConfigInfo : DynamicData { public string changeVersion; public System.DateTime modified; public string name; public string guestFullName; public string version; public string uuid; public string instanceUuid; public string locationId; public bool template; public string guestId; public string alternateGuestName; public string annotation; public VirtualMachineFileInfo files; public ToolsConfigInfo tools; public VirtualMachineFlagInfo flags; public VirtualMachineConsolePreferences consolePreferences; public VirtualMachineDefaultPowerOpInfo defaultPowerOps; public VirtualHardware hardware; public ResourceAllocationInfo cpuAllocation; public ResourceAllocationInfo memoryAllocation; public VirtualMachineAffinityInfo cpuAffinity; public VirtualMachineAffinityInfo memoryAffinity; public VirtualMachineNetworkShaperInfo networkShaper; public OptionValue[] extraConfig; public HostCpuIdInfo[] cpuFeatureMask; public VirtualMachineConfigInfoDatastoreUrlPair[] datastoreUrl; public bool changeTrackingEnabled; public bool changeTrackingEnabledSpecified; }
    public partial class VirtualMachineConfigSpec : DynamicData { public string changeVersion; public string name; public string version; public string uuid; public string instanceUuid; public string locationId; public string guestId; public string alternateGuestName; public string annotation; public VirtualMachineFileInfo files; public ToolsConfigInfo tools; public VirtualMachineFlagInfo flags; public VirtualMachineConsolePreferences consolePreferences; public VirtualMachineDefaultPowerOpInfo powerOpInfo; public int numCPUs; public bool numCPUsSpecified; public long memoryMB; public bool memoryMBSpecified; public VirtualDeviceConfigSpec[] deviceChange; public ResourceAllocationInfo cpuAllocation; public ResourceAllocationInfo memoryAllocation; public VirtualMachineAffinityInfo cpuAffinity; public VirtualMachineAffinityInfo memoryAffinity; public VirtualMachineNetworkShaperInfo networkShaper; public VirtualMachineCpuIdInfoSpec[] cpuFeatureMask; public OptionValue[] extraConfig; public bool changeTrackingEnabled; public bool changeTrackingEnabledSpecified; }
    public partial class VirtualMachineRelocateSpecDiskLocator : DynamicData { public int diskId; public ManagedObjectReference datastore; }
    public partial class VirtualMachineRelocateSpec : DynamicData { public ManagedObjectReference datastore; public ManagedObjectReference pool; public ManagedObjectReference host; public VirtualMachineRelocateSpecDiskLocator[] disk; }
    public partial class VirtualMachineFileLayoutDiskLayout : DynamicData { public int key; public string[] diskFile; }
    public partial class VirtualMachineFileLayoutSnapshotLayout : DynamicData { public ManagedObjectReference key; public string[] snapshotFile; }
    public partial class VirtualMachineFileLayoutExFileInfo : DynamicData { public int key; public string name; public string type; public long size; public bool sizeSpecified; }
    public partial class VirtualMachineFileLayoutExDiskUnit : DynamicData { public int[] fileKey; }
    public partial class VirtualMachineFileLayoutExDiskLayout : DynamicData { public int key; public VirtualMachineFileLayoutExDiskUnit[] chain; }
    public partial class VirtualMachineFileLayoutExSnapshotLayout : DynamicData { public ManagedObjectReference key; public int dataKey; public VirtualMachineFileLayoutExDiskLayout[] disk; }
    public partial class VirtualMachineFileLayoutEx : DynamicData { public VirtualMachineFileLayoutExFileInfo[] file; public VirtualMachineFileLayoutExDiskLayout[] disk; public VirtualMachineFileLayoutExSnapshotLayout[] snapshot; public System.DateTime timestamp; }
    public enum VirtualMachinePowerState { poweredOff, poweredOn, suspended }
    public partial class VirtualMachineSnapshotTree : DynamicData { public ManagedObjectReference snapshot; public ManagedObjectReference vm; public string name; public string description; public int id; public bool idSpecified; public System.DateTime createTime; public VirtualMachinePowerState state; public bool quiesced; public VirtualMachineSnapshotTree[] childSnapshotList; }
    public partial class GuestNicInfo : DynamicData { public string network; public string[] ipAddress; public string macAddress; public bool connected; public int deviceConfigId; }
    public partial class GuestDiskInfo : DynamicData { public string diskPath; public long capacity; public long freeSpace; }
    public partial class GuestInfo : DynamicData { public string toolsStatus; public string toolsRunningStatus; public string toolsVersion; public string guestId; public string guestFullName; public string hostName; public string ipAddress; public GuestNicInfo[] net; public GuestDiskInfo[] disk; public string guestState; }
    public partial class DiskChangeExtent : DynamicData { public long start; public long length; }
    public partial class DiskChangeInfo : DynamicData { public long startOffset; public long length; public DiskChangeExtent[] changedArea; }
    public partial class Event : DynamicData { public int key; public int chainId; public System.DateTime createdTime; public string userName; public DatacenterEventArgument datacenter; public ComputeResourceEventArgument computeResource; public HostEventArgument host; public VmEventArgument vm; public string fullFormattedMessage; }
    public partial class EntityEventArgument : DynamicData { public string name; }
    public partial class DatacenterEventArgument : EntityEventArgument { public ManagedObjectReference datacenter; }
    public partial class ComputeResourceEventArgument : EntityEventArgument { public ManagedObjectReference computeResource; }
    public partial class HostEventArgument : EntityEventArgument { public ManagedObjectReference host; }
    public partial class VmEventArgument : EntityEventArgument { public ManagedObjectReference vm; }
    public partial class ResourcePoolEventArgument : EntityEventArgument { public ManagedObjectReference resourcePool; }
    public partial class FolderEventArgument : EntityEventArgument { public ManagedObjectReference folder; }
    public partial class TaskEvent : Event { public TaskInfo info; }
    public partial class ClusterCreatedEvent : Event { public FolderEventArgument parent; }
    public partial class ClusterDestroyedEvent : Event { }
    public partial class ClusterReconfiguredEvent : Event { }
    public partial class HostAddedEvent : Event { }
    public partial class HostConnectedEvent : Event { }
    public partial class HostDisconnectedEvent : Event { public string reason; }
    public partial class HostRemovedEvent : Event { }
    public partial class EnteredMaintenanceModeEvent : Event { }
    public partial class ExitMaintenanceModeEvent : Event { }
    public partial class ResourcePoolCreatedEvent : Event { public ResourcePoolEventArgument resourcePool; public ResourcePoolEventArgument parent; }
    public partial class ResourcePoolDestroyedEvent : Event { public ResourcePoolEventArgument resourcePool; }
    public partial class ResourcePoolMovedEvent : Event { public ResourcePoolEventArgument resourcePool; public ResourcePoolEventArgument newParent; }
    public partial class ResourcePoolReconfiguredEvent : Event { public ResourcePoolEventArgument resourcePool; }
    public partial class VmClonedEvent : Event { public VmEventArgument sourceVm; }
    public partial class VmConnectedEvent : Event { }
    public partial class VmCreatedEvent : Event { }
    public partial class VmDisconnectedEvent : Event { }
    public partial class VmDiscoveredEvent : Event { }
    public partial class VmMigratedEvent : Event { public HostEventArgument sourceHost; }
    public partial class VmOrphanedEvent : Event { }
    public partial class VmPoweredOffEvent : Event { }
    public partial class VmPoweredOnEvent : Event { }
    public partial class VmReconfiguredEvent : Event { public VirtualMachineConfigSpec configSpec; }
    public partial class VmRegisteredEvent : Event { }
    public partial class VmRelocatedEvent : Event { public HostEventArgument sourceHost; }
    public partial class VmRemovedEvent : Event { }
    public partial class VmRenamedEvent : Event { public string newName; }
    public partial class VmResourcePoolMovedEvent : Event { public ResourcePoolEventArgument newParent; }
    public partial class VmStartingEvent : Event { }
    public partial class VmStoppingEvent : Event { }
    public partial class VmSuspendedEvent : Event { }
    public partial class DatastoreInfo : DynamicData { public string name; public string url; public long freeSpace; public long maxFileSize; public System.DateTime timestamp; }
    public partial class NasDatastoreInfo : DatastoreInfo { public HostNasVolume nas; }
    public partial class HostNasVolume : DynamicData { public string name; public string type; public long capacity; public string remoteHost; public string remotePath; public string userName; }
    public partial class VmfsDatastoreInfo : DatastoreInfo { public HostVmfsVolume vmfs; }
    public partial class HostVmfsVolume : DynamicData { public string name; public string type; public long capacity; public int blockSizeMb; public int majorVersion; public string version; public string uuid; public bool local; public bool vmfsUpgradable; }
    public partial class HostMountInfo : DynamicData { public string path; public string accessMode; public bool accessible; }
    public partial class DatastoreHostMount : DynamicData { public ManagedObjectReference key; public HostMountInfo mountInfo; }
    public partial class FileQueryFlags : DynamicData { public bool fileType; public bool fileSize; public bool fileSizeSpecified; public bool modification; public bool modificationSpecified; }
    public partial class FileQuery : DynamicData { }
    public partial class HostDatastoreBrowserSearchSpec : DynamicData { public FileQuery[] query; public FileQueryFlags details; public string[] matchPattern; }
    public partial class HostAccountSpec : DynamicData { public string id; public string password; public string description; }
    public partial class UserSearchResult : DynamicData { public string principal; public string fullName; public bool group; }
    public partial class HostIpConfig : DynamicData { public bool dhcp; public string ipAddress; public string subnetMask; }
    public partial class HostVirtualNicSpec : DynamicData { public HostIpConfig ip; public string portgroup; }
    public partial class HostVirtualNic : DynamicData { public string device; public string key; public string portgroup; public HostVirtualNicSpec spec; public string port; }
    public partial class PerfMetricId : DynamicData { public int counterId; public string instance; }
    public partial class PerfCounterInfo : DynamicData { public int key; public ElementDescription nameInfo; public ElementDescription groupInfo; public ElementDescription unitInfo; public string rollupType; public string statsType; public int level; }
    public partial class PerfQuerySpec : DynamicData { public ManagedObjectReference entity; public System.DateTime startTime; public bool startTimeSpecified; public System.DateTime endTime; public bool endTimeSpecified; public int maxSample; public bool maxSampleSpecified; public PerfMetricId[] metricId; public int intervalId; public bool intervalIdSpecified; public string format; }
    public partial class PerfEntityMetricBase : DynamicData { public ManagedObjectReference entity; }
    public partial class ClusterDrsVmConfigInfo : DynamicData { public ManagedObjectReference key; public bool enabled; public bool enabledSpecified; public string behavior; }
    public partial class ClusterDrsVmConfigSpec : ArrayUpdateSpec { public ClusterDrsVmConfigInfo info; }
    public partial class ClusterConfigSpecEx : DynamicData { public ClusterDrsVmConfigSpec[] drsVmConfigSpec; }
    public partial class LicenseManagerLicenseInfo : DynamicData { public string licenseKey; public string editionKey; public string name; public string costUnit; public int total; public int used; public KeyAnyValue[] properties; public KeyAnyValue[] labels; }
    public partial class KeyAnyValue : DynamicData { public string key; public object value; }
    public partial class LicenseAssignmentManagerLicenseAssignment : DynamicData { public string entityId; public string scope; public string entityDisplayName; public LicenseManagerLicenseInfo assignedLicense; public KeyAnyValue[] properties; }
    public partial class ImportSpec : DynamicData { }
    public partial class OvfNetworkMapping : DynamicData { public string name; public ManagedObjectReference network; }
    public partial class OvfFileItem : DynamicData { public string deviceId; public string path; public long size; public bool sizeSpecified; public bool create; }
    public partial class OvfCreateImportSpecParams : DynamicData { public string locale; public string deploymentOption; public string entityName; public ManagedObjectReference hostSystem; public OvfNetworkMapping[] networkMapping; public string diskProvisioning; }
    public partial class OvfCreateImportSpecResult : DynamicData { public ImportSpec importSpec; public OvfFileItem[] fileItem; public LocalizedMethodFault[] warning; public LocalizedMethodFault[] error; }
    public partial class OvfParseDescriptorParams : DynamicData { public string locale; public string deploymentOption; }
    public partial class OvfNetworkInfo : DynamicData { public string name; public string description; }
    public partial class OvfParseDescriptorResult : DynamicData { public string[] eula; public OvfNetworkInfo[] network; public string defaultEntityName; public long approximateDownloadSize; public long approximateFlatDeploymentSize; public long approximateSparseDeploymentSize; public LocalizedMethodFault[] warning; public LocalizedMethodFault[] error; }
    public partial class HttpNfcLeaseDeviceUrl : DynamicData { public string key; public string importKey; public string url; public bool disk; public bool diskSpecified; public string targetId; public long fileSize; public bool fileSizeSpecified; }
    public partial class HttpNfcLeaseInfo : DynamicData { public ManagedObjectReference lease; public ManagedObjectReference entity; public HttpNfcLeaseDeviceUrl[] deviceUrl; public long totalDiskCapacityInKB; public int leaseTimeout; }
}
