/*
 * Copies memory allocation and affinity, VM flags, file locations, and CPU allocation and affinity
 * from a VirtualMachineConfigInfo of one Vim API generation (Vim20, Vim40 or Vim50) into a
 * VirtualMachineConfigSpec of another. Each helper is static and takes one source info and one
 * target spec. It builds a fresh target sub-object and fills it field by field, passing nested
 * dynamicProperty and shares values through the matching ConvertTo20, ConvertTo40 or ConvertTo50
 * call. The helpers share no state and need no call order among themselves, and the compiler picks
 * the overload from the static types of both arguments. Most go from an older generation to a
 * newer one, but the file and CPU affinity helpers also go from newer to older.
 */
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.Common;
using Zalvitec.Vmware.Vim50;
using System.Security.Cryptography;
using Zalvitec.Vmware.Vim;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Vmware.Vim40;


namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public partial class VMwareVirtualMachineDeviceManager : IVirtualMachineDeviceManager
    {
	    #region Helper Functions
	
	    /// <summary>
	    /// Builds a Vim50 memoryAllocation from a Vim40 one, the only memory allocation pairing
	    /// defined here. The source's memoryAllocation must be non-null, because its members are
	    /// read with no guard, so a missing block throws a NullReferenceException before the spec
	    /// is fully filled.
	    /// </summary>
	    private static void ConvertMemoryAllocation(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
	    {
		    // Always assigns a new instance, so any memoryAllocation already on the spec is
		    // replaced rather than merged.
		    spec.memoryAllocation = new Zalvitec.Vmware.Vim50.ResourceAllocationInfo();
		    // A null dynamicProperty stays null instead of being passed to ConvertTo50.
		    spec.memoryAllocation.dynamicProperty = sourceVmConfigInfo.memoryAllocation.dynamicProperty == null ? null : sourceVmConfigInfo.memoryAllocation.dynamicProperty.ConvertTo50();
		    spec.memoryAllocation.dynamicType = sourceVmConfigInfo.memoryAllocation.dynamicType;
		    spec.memoryAllocation.expandableReservation = sourceVmConfigInfo.memoryAllocation.expandableReservation;
		    // Each value is copied together with its Specified companion. Copying only the value
		    // would leave the target flag at its default, so for example a limit of 0 marked
		    // unspecified in the source could end up read differently in the target.
		    spec.memoryAllocation.expandableReservationSpecified = sourceVmConfigInfo.memoryAllocation.expandableReservationSpecified;
		    spec.memoryAllocation.limit = sourceVmConfigInfo.memoryAllocation.limit;
		    spec.memoryAllocation.limitSpecified = sourceVmConfigInfo.memoryAllocation.limitSpecified;
		    spec.memoryAllocation.reservation = sourceVmConfigInfo.memoryAllocation.reservation;
		    spec.memoryAllocation.reservationSpecified = sourceVmConfigInfo.memoryAllocation.reservationSpecified;
		    // When the source has no shares, nothing is assigned and the target keeps whatever the
		    // new instance holds. Otherwise shares goes through ConvertTo50 instead of being
		    // assigned across types.
		    if (sourceVmConfigInfo.memoryAllocation.shares != null)
		    {
			    spec.memoryAllocation.shares = sourceVmConfigInfo.memoryAllocation.shares.ConvertTo50();
		    }
	    }
	
	    /// <summary>
	    /// Vim20 to Vim40 memory affinity. The source's memoryAffinity must be non-null, because
	    /// its members are dereferenced directly.
	    /// </summary>
	    private static void ConvertMemoryAffinity(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
	    {
		    spec.memoryAffinity = new Zalvitec.Vmware.Vim40.VirtualMachineAffinityInfo();
		    // affinitySet is assigned as is, with no per-generation conversion, unlike
		    // dynamicProperty below.
		    spec.memoryAffinity.affinitySet = sourceVmConfigInfo.memoryAffinity.affinitySet;
		    spec.memoryAffinity.dynamicProperty = sourceVmConfigInfo.memoryAffinity.dynamicProperty == null ? null : sourceVmConfigInfo.memoryAffinity.dynamicProperty.ConvertTo40();
		    spec.memoryAffinity.dynamicType = sourceVmConfigInfo.memoryAffinity.dynamicType;
	    }
	
	    /// <summary>
	    /// Same mapping as the Vim40-target overload, but it builds the Vim50 affinity type and
	    /// routes dynamicProperty through ConvertTo50.
	    /// </summary>
	    private static void ConvertMemoryAffinity(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
	    {
		    spec.memoryAffinity = new Zalvitec.Vmware.Vim50.VirtualMachineAffinityInfo();
		    spec.memoryAffinity.affinitySet = sourceVmConfigInfo.memoryAffinity.affinitySet;
		    spec.memoryAffinity.dynamicProperty = sourceVmConfigInfo.memoryAffinity.dynamicProperty == null ? null : sourceVmConfigInfo.memoryAffinity.dynamicProperty.ConvertTo50();
		    spec.memoryAffinity.dynamicType = sourceVmConfigInfo.memoryAffinity.dynamicType;
	    }
	
	    /// <summary>
	    /// Vim40 to Vim50 memory affinity. Apart from the source type, the body matches the Vim20
	    /// to Vim50 overload.
	    /// </summary>
	    private static void ConvertMemoryAffinity(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
	    {
		    spec.memoryAffinity = new Zalvitec.Vmware.Vim50.VirtualMachineAffinityInfo();
		    spec.memoryAffinity.affinitySet = sourceVmConfigInfo.memoryAffinity.affinitySet;
		    spec.memoryAffinity.dynamicProperty = sourceVmConfigInfo.memoryAffinity.dynamicProperty == null ? null : sourceVmConfigInfo.memoryAffinity.dynamicProperty.ConvertTo50();
		    spec.memoryAffinity.dynamicType = sourceVmConfigInfo.memoryAffinity.dynamicType;
	    }
	
	    /// <summary>
	    /// Copies the flag block from Vim20 to Vim40. The source's flags must be non-null.
	    /// </summary>
	    private static void ConvertFlags(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
	    {
		    spec.flags = new Zalvitec.Vmware.Vim40.VirtualMachineFlagInfo();
		    // Each boolean flag is copied with its Specified partner, so a flag the source left
		    // unset stays unset in the target.
		    spec.flags.disableAcceleration = sourceVmConfigInfo.flags.disableAcceleration;
		    spec.flags.disableAccelerationSpecified = sourceVmConfigInfo.flags.disableAccelerationSpecified;
		    spec.flags.dynamicProperty = sourceVmConfigInfo.flags.dynamicProperty == null ? null : sourceVmConfigInfo.flags.dynamicProperty.ConvertTo40();
		    spec.flags.dynamicType = sourceVmConfigInfo.flags.dynamicType;
		    spec.flags.enableLogging = sourceVmConfigInfo.flags.enableLogging;
		    spec.flags.enableLoggingSpecified = sourceVmConfigInfo.flags.enableLoggingSpecified;
		    // htSharing and dynamicType have no Specified companion here, so they are copied
		    // alone.
		    spec.flags.htSharing = sourceVmConfigInfo.flags.htSharing;
		    spec.flags.runWithDebugInfo = sourceVmConfigInfo.flags.runWithDebugInfo;
		    spec.flags.runWithDebugInfoSpecified = sourceVmConfigInfo.flags.runWithDebugInfoSpecified;
		    spec.flags.useToe = sourceVmConfigInfo.flags.useToe;
		    spec.flags.useToeSpecified = sourceVmConfigInfo.flags.useToeSpecified;
	    }
	
	    /// <summary>
	    /// Vim20 to Vim50 flags. This uses the same field list as the Vim40-target overload and
	    /// does not set diskUuidEnabled, so that field stays as the new Vim50 instance holds it.
	    /// </summary>
	    private static void ConvertFlags(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
	    {
		    spec.flags = new Zalvitec.Vmware.Vim50.VirtualMachineFlagInfo();
		    spec.flags.disableAcceleration = sourceVmConfigInfo.flags.disableAcceleration;
		    spec.flags.disableAccelerationSpecified = sourceVmConfigInfo.flags.disableAccelerationSpecified;
		    spec.flags.dynamicProperty = sourceVmConfigInfo.flags.dynamicProperty == null ? null : sourceVmConfigInfo.flags.dynamicProperty.ConvertTo50();
		    spec.flags.dynamicType = sourceVmConfigInfo.flags.dynamicType;
		    spec.flags.enableLogging = sourceVmConfigInfo.flags.enableLogging;
		    spec.flags.enableLoggingSpecified = sourceVmConfigInfo.flags.enableLoggingSpecified;
		    spec.flags.htSharing = sourceVmConfigInfo.flags.htSharing;
		    spec.flags.runWithDebugInfo = sourceVmConfigInfo.flags.runWithDebugInfo;
		    spec.flags.runWithDebugInfoSpecified = sourceVmConfigInfo.flags.runWithDebugInfoSpecified;
		    spec.flags.useToe = sourceVmConfigInfo.flags.useToe;
		    spec.flags.useToeSpecified = sourceVmConfigInfo.flags.useToeSpecified;
	    }
	
	    /// <summary>
	    /// Vim40 to Vim50 flags. This is the only flags overload here that also copies
	    /// diskUuidEnabled.
	    /// </summary>
	    private static void ConvertFlags(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
	    {
		    spec.flags = new Zalvitec.Vmware.Vim50.VirtualMachineFlagInfo();
		    spec.flags.disableAcceleration = sourceVmConfigInfo.flags.disableAcceleration;
		    spec.flags.disableAccelerationSpecified = sourceVmConfigInfo.flags.disableAccelerationSpecified;
		    spec.flags.diskUuidEnabled = sourceVmConfigInfo.flags.diskUuidEnabled;
		    // diskUuidEnabledSpecified is copied with its value, so an unset source flag is not
		    // sent to the target as false.
		    spec.flags.diskUuidEnabledSpecified = sourceVmConfigInfo.flags.diskUuidEnabledSpecified;
		    spec.flags.dynamicProperty = sourceVmConfigInfo.flags.dynamicProperty == null ? null : sourceVmConfigInfo.flags.dynamicProperty.ConvertTo50();
		    spec.flags.dynamicType = sourceVmConfigInfo.flags.dynamicType;
		    spec.flags.enableLogging = sourceVmConfigInfo.flags.enableLogging;
		    spec.flags.enableLoggingSpecified = sourceVmConfigInfo.flags.enableLoggingSpecified;
		    spec.flags.htSharing = sourceVmConfigInfo.flags.htSharing;
		    spec.flags.runWithDebugInfo = sourceVmConfigInfo.flags.runWithDebugInfo;
		    spec.flags.runWithDebugInfoSpecified = sourceVmConfigInfo.flags.runWithDebugInfoSpecified;
		    spec.flags.useToe = sourceVmConfigInfo.flags.useToe;
		    spec.flags.useToeSpecified = sourceVmConfigInfo.flags.useToeSpecified;
	    }
	
	    /// <summary>
	    /// Copies the file location block (vmPathName and the log, snapshot and suspend
	    /// directories) from Vim20 to Vim40. The source's files must be non-null.
	    /// </summary>
	    private static void ConvertFiles(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
	    {
		    spec.files = new Zalvitec.Vmware.Vim40.VirtualMachineFileInfo();
		    spec.files.dynamicProperty = sourceVmConfigInfo.files.dynamicProperty == null ? null : sourceVmConfigInfo.files.dynamicProperty.ConvertTo40();
		    spec.files.dynamicType = sourceVmConfigInfo.files.dynamicType;
		    // The directory and path values are assigned directly, with no conversion between
		    // generations.
		    spec.files.logDirectory = sourceVmConfigInfo.files.logDirectory;
		    spec.files.snapshotDirectory = sourceVmConfigInfo.files.snapshotDirectory;
		    spec.files.suspendDirectory = sourceVmConfigInfo.files.suspendDirectory;
		    spec.files.vmPathName = sourceVmConfigInfo.files.vmPathName;
	    }
	
	    /// <summary>
	    /// Vim20 to Vim50 files. This is the same field list as the other file overloads, with
	    /// dynamicProperty going through ConvertTo50.
	    /// </summary>
	    private static void ConvertFiles(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
	    {
		    spec.files = new Zalvitec.Vmware.Vim50.VirtualMachineFileInfo();
		    spec.files.dynamicProperty = sourceVmConfigInfo.files.dynamicProperty == null ? null : sourceVmConfigInfo.files.dynamicProperty.ConvertTo50();
		    spec.files.dynamicType = sourceVmConfigInfo.files.dynamicType;
		    spec.files.logDirectory = sourceVmConfigInfo.files.logDirectory;
		    spec.files.snapshotDirectory = sourceVmConfigInfo.files.snapshotDirectory;
		    spec.files.suspendDirectory = sourceVmConfigInfo.files.suspendDirectory;
		    spec.files.vmPathName = sourceVmConfigInfo.files.vmPathName;
	    }
	
	    /// <summary>
	    /// Vim40 to Vim50 files. The body matches the Vim20 to Vim50 overload apart from the source
	    /// type.
	    /// </summary>
	    private static void ConvertFiles(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
	    {
		    spec.files = new Zalvitec.Vmware.Vim50.VirtualMachineFileInfo();
		    spec.files.dynamicProperty = sourceVmConfigInfo.files.dynamicProperty == null ? null : sourceVmConfigInfo.files.dynamicProperty.ConvertTo50();
		    spec.files.dynamicType = sourceVmConfigInfo.files.dynamicType;
		    spec.files.logDirectory = sourceVmConfigInfo.files.logDirectory;
		    spec.files.snapshotDirectory = sourceVmConfigInfo.files.snapshotDirectory;
		    spec.files.suspendDirectory = sourceVmConfigInfo.files.suspendDirectory;
		    spec.files.vmPathName = sourceVmConfigInfo.files.vmPathName;
	    }
	
	    /// <summary>
	    /// Goes from Vim50 down to Vim20, so dynamicProperty is routed through ConvertTo20 to match
	    /// the older target type.
	    /// </summary>
	    private static void ConvertFiles(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
	    {
		    spec.files = new Zalvitec.Vmware.Vim20.VirtualMachineFileInfo();
		    spec.files.dynamicProperty = sourceVmConfigInfo.files.dynamicProperty == null ? null : sourceVmConfigInfo.files.dynamicProperty.ConvertTo20();
		    spec.files.dynamicType = sourceVmConfigInfo.files.dynamicType;
		    spec.files.logDirectory = sourceVmConfigInfo.files.logDirectory;
		    spec.files.snapshotDirectory = sourceVmConfigInfo.files.snapshotDirectory;
		    spec.files.suspendDirectory = sourceVmConfigInfo.files.suspendDirectory;
		    spec.files.vmPathName = sourceVmConfigInfo.files.vmPathName;
	    }
	
	    /// <summary>
	    /// Vim50 down to Vim40 files. dynamicProperty goes through ConvertTo40.
	    /// </summary>
	    private static void ConvertFiles(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
	    {
		    spec.files = new Zalvitec.Vmware.Vim40.VirtualMachineFileInfo();
		    spec.files.dynamicProperty = sourceVmConfigInfo.files.dynamicProperty == null ? null : sourceVmConfigInfo.files.dynamicProperty.ConvertTo40();
		    spec.files.dynamicType = sourceVmConfigInfo.files.dynamicType;
		    spec.files.logDirectory = sourceVmConfigInfo.files.logDirectory;
		    spec.files.snapshotDirectory = sourceVmConfigInfo.files.snapshotDirectory;
		    spec.files.suspendDirectory = sourceVmConfigInfo.files.suspendDirectory;
		    spec.files.vmPathName = sourceVmConfigInfo.files.vmPathName;
	    }
	
	    /// <summary>
	    /// Vim40 down to Vim20 files. This completes the file helpers, which here cover every
	    /// ordered pair of the three generations.
	    /// </summary>
	    private static void ConvertFiles(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
	    {
		    spec.files = new Zalvitec.Vmware.Vim20.VirtualMachineFileInfo();
		    spec.files.dynamicProperty = sourceVmConfigInfo.files.dynamicProperty == null ? null : sourceVmConfigInfo.files.dynamicProperty.ConvertTo20();
		    spec.files.dynamicType = sourceVmConfigInfo.files.dynamicType;
		    spec.files.logDirectory = sourceVmConfigInfo.files.logDirectory;
		    spec.files.snapshotDirectory = sourceVmConfigInfo.files.snapshotDirectory;
		    spec.files.suspendDirectory = sourceVmConfigInfo.files.suspendDirectory;
		    spec.files.vmPathName = sourceVmConfigInfo.files.vmPathName;
	    }
	
	    /// <summary>
	    /// Copies the CPU resource allocation from Vim20 to Vim40. The field order and null
	    /// handling match ConvertMemoryAllocation, and the source's cpuAllocation must be non-null.
	    /// </summary>
	    private static void ConvertCpuAllocation(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
	    {
		    spec.cpuAllocation = new Zalvitec.Vmware.Vim40.ResourceAllocationInfo();
		    spec.cpuAllocation.dynamicProperty = sourceVmConfigInfo.cpuAllocation.dynamicProperty == null ? null : sourceVmConfigInfo.cpuAllocation.dynamicProperty.ConvertTo40();
		    spec.cpuAllocation.dynamicType = sourceVmConfigInfo.cpuAllocation.dynamicType;
		    // expandableReservation, limit and reservation each travel with their Specified flag,
		    // so an unset limit stays unset instead of turning into an explicit zero.
		    spec.cpuAllocation.expandableReservation = sourceVmConfigInfo.cpuAllocation.expandableReservation;
		    spec.cpuAllocation.expandableReservationSpecified = sourceVmConfigInfo.cpuAllocation.expandableReservationSpecified;
		    spec.cpuAllocation.limit = sourceVmConfigInfo.cpuAllocation.limit;
		    spec.cpuAllocation.limitSpecified = sourceVmConfigInfo.cpuAllocation.limitSpecified;
		    spec.cpuAllocation.reservation = sourceVmConfigInfo.cpuAllocation.reservation;
		    spec.cpuAllocation.reservationSpecified = sourceVmConfigInfo.cpuAllocation.reservationSpecified;
		    // shares is converted only when present. A null source leaves the target's shares as
		    // the fresh instance holds it, rather than passing null to ConvertTo40.
		    if (sourceVmConfigInfo.cpuAllocation.shares != null)
		    {
			    spec.cpuAllocation.shares = sourceVmConfigInfo.cpuAllocation.shares.ConvertTo40();
		    }
	    }
	
	    /// <summary>
	    /// Vim20 to Vim50 CPU allocation. This is the same mapping as the Vim40-target overload,
	    /// with dynamicProperty and shares going through ConvertTo50.
	    /// </summary>
	    private static void ConvertCpuAllocation(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
	    {
		    spec.cpuAllocation = new Zalvitec.Vmware.Vim50.ResourceAllocationInfo();
		    spec.cpuAllocation.dynamicProperty = sourceVmConfigInfo.cpuAllocation.dynamicProperty == null ? null : sourceVmConfigInfo.cpuAllocation.dynamicProperty.ConvertTo50();
		    spec.cpuAllocation.dynamicType = sourceVmConfigInfo.cpuAllocation.dynamicType;
		    spec.cpuAllocation.expandableReservation = sourceVmConfigInfo.cpuAllocation.expandableReservation;
		    spec.cpuAllocation.expandableReservationSpecified = sourceVmConfigInfo.cpuAllocation.expandableReservationSpecified;
		    spec.cpuAllocation.limit = sourceVmConfigInfo.cpuAllocation.limit;
		    spec.cpuAllocation.limitSpecified = sourceVmConfigInfo.cpuAllocation.limitSpecified;
		    spec.cpuAllocation.reservation = sourceVmConfigInfo.cpuAllocation.reservation;
		    spec.cpuAllocation.reservationSpecified = sourceVmConfigInfo.cpuAllocation.reservationSpecified;
		    if (sourceVmConfigInfo.cpuAllocation.shares != null)
		    {
			    spec.cpuAllocation.shares = sourceVmConfigInfo.cpuAllocation.shares.ConvertTo50();
		    }
	    }
	
	    /// <summary>
	    /// Vim40 to Vim50 CPU allocation. The body matches the Vim20 to Vim50 overload apart from
	    /// the source type.
	    /// </summary>
	    private static void ConvertCpuAllocation(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
	    {
		    spec.cpuAllocation = new Zalvitec.Vmware.Vim50.ResourceAllocationInfo();
		    spec.cpuAllocation.dynamicProperty = sourceVmConfigInfo.cpuAllocation.dynamicProperty == null ? null : sourceVmConfigInfo.cpuAllocation.dynamicProperty.ConvertTo50();
		    spec.cpuAllocation.dynamicType = sourceVmConfigInfo.cpuAllocation.dynamicType;
		    spec.cpuAllocation.expandableReservation = sourceVmConfigInfo.cpuAllocation.expandableReservation;
		    spec.cpuAllocation.expandableReservationSpecified = sourceVmConfigInfo.cpuAllocation.expandableReservationSpecified;
		    spec.cpuAllocation.limit = sourceVmConfigInfo.cpuAllocation.limit;
		    spec.cpuAllocation.limitSpecified = sourceVmConfigInfo.cpuAllocation.limitSpecified;
		    spec.cpuAllocation.reservation = sourceVmConfigInfo.cpuAllocation.reservation;
		    spec.cpuAllocation.reservationSpecified = sourceVmConfigInfo.cpuAllocation.reservationSpecified;
		    if (sourceVmConfigInfo.cpuAllocation.shares != null)
		    {
			    spec.cpuAllocation.shares = sourceVmConfigInfo.cpuAllocation.shares.ConvertTo50();
		    }
	    }
	
	    /// <summary>
	    /// Copies CPU affinity from Vim20 to Vim40. The source's cpuAffinity must be non-null,
	    /// because it is dereferenced without a check.
	    /// </summary>
	    private static void ConvertCpuAffinity(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
	    {
		    spec.cpuAffinity = new Zalvitec.Vmware.Vim40.VirtualMachineAffinityInfo();
		    // affinitySet is assigned as is, and only dynamicProperty needs a per-generation
		    // conversion.
		    spec.cpuAffinity.affinitySet = sourceVmConfigInfo.cpuAffinity.affinitySet;
		    spec.cpuAffinity.dynamicProperty = sourceVmConfigInfo.cpuAffinity.dynamicProperty == null ? null : sourceVmConfigInfo.cpuAffinity.dynamicProperty.ConvertTo40();
		    spec.cpuAffinity.dynamicType = sourceVmConfigInfo.cpuAffinity.dynamicType;
	    }
	
	    /// <summary>
	    /// Vim20 to Vim50 CPU affinity, with dynamicProperty going through ConvertTo50.
	    /// </summary>
	    private static void ConvertCpuAffinity(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
	    {
		    spec.cpuAffinity = new Zalvitec.Vmware.Vim50.VirtualMachineAffinityInfo();
		    spec.cpuAffinity.affinitySet = sourceVmConfigInfo.cpuAffinity.affinitySet;
		    spec.cpuAffinity.dynamicProperty = sourceVmConfigInfo.cpuAffinity.dynamicProperty == null ? null : sourceVmConfigInfo.cpuAffinity.dynamicProperty.ConvertTo50();
		    spec.cpuAffinity.dynamicType = sourceVmConfigInfo.cpuAffinity.dynamicType;
	    }
	
	    /// <summary>
	    /// Vim50 down to Vim40 CPU affinity. Unlike memory affinity, CPU affinity here also has
	    /// helpers that go to an older generation.
	    /// </summary>
	    private static void ConvertCpuAffinity(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
	    {
		    spec.cpuAffinity = new Zalvitec.Vmware.Vim40.VirtualMachineAffinityInfo();
		    spec.cpuAffinity.affinitySet = sourceVmConfigInfo.cpuAffinity.affinitySet;
		    spec.cpuAffinity.dynamicProperty = sourceVmConfigInfo.cpuAffinity.dynamicProperty == null ? null : sourceVmConfigInfo.cpuAffinity.dynamicProperty.ConvertTo40();
		    spec.cpuAffinity.dynamicType = sourceVmConfigInfo.cpuAffinity.dynamicType;
	    }
	
	    /// <summary>
	    /// Vim40 down to Vim20 CPU affinity, with dynamicProperty going through ConvertTo20.
	    /// </summary>
	    private static void ConvertCpuAffinity(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
	    {
		    spec.cpuAffinity = new Zalvitec.Vmware.Vim20.VirtualMachineAffinityInfo();
		    spec.cpuAffinity.affinitySet = sourceVmConfigInfo.cpuAffinity.affinitySet;
		    spec.cpuAffinity.dynamicProperty = sourceVmConfigInfo.cpuAffinity.dynamicProperty == null ? null : sourceVmConfigInfo.cpuAffinity.dynamicProperty.ConvertTo20();
		    spec.cpuAffinity.dynamicType = sourceVmConfigInfo.cpuAffinity.dynamicType;
	    }
	
	    /// <summary>
	    /// Vim50 down to Vim20 CPU affinity. No overload here takes a Vim40 source to a Vim50
	    /// target for CPU affinity, so a caller needing that pairing has no matching overload in
	    /// this set.
	    /// </summary>
	    private static void ConvertCpuAffinity(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
	    {
		    spec.cpuAffinity = new Zalvitec.Vmware.Vim20.VirtualMachineAffinityInfo();
		    spec.cpuAffinity.affinitySet = sourceVmConfigInfo.cpuAffinity.affinitySet;
		    spec.cpuAffinity.dynamicProperty = sourceVmConfigInfo.cpuAffinity.dynamicProperty == null ? null : sourceVmConfigInfo.cpuAffinity.dynamicProperty.ConvertTo20();
		    spec.cpuAffinity.dynamicType = sourceVmConfigInfo.cpuAffinity.dynamicType;
	    }
	
        #endregion
    }
}
