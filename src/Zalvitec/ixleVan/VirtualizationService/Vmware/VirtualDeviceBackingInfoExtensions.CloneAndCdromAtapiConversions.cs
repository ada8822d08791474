/*
 * Copies and translates device backing descriptions across three parallel type families: Vim20,
 * Vim40 and Vim50. Each Clone takes a value typed as the base backing class and finds its runtime
 * subclass by testing 28 types in a fixed order. It then hands the value to the Clone written for
 * that subclass; an unlisted subclass raises VirtualDeviceBackingInfoException. Each ConvertTo20,
 * ConvertTo40 and ConvertTo50 method builds a fresh target object, assigns plain fields across,
 * and sends nested objects through their own ConvertTo methods, so the result holds target-family
 * types. All methods are static and share no state, so they can be called in any order.
 */
using Zalvitec.ixleVan.Exceptions.Facade;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	public static partial class VirtualDeviceBackingInfoExtensions
	{
		/// <summary>
		/// Returns a Vim40 backing of the same runtime subclass by dispatching, without copying any
		/// fields itself. The declared return type is the base class, so callers cast the result
		/// back if they need subclass members. A null argument matches none of the is tests, so it
		/// ends in a NullReferenceException from the GetType call at the end.
		/// </summary>
		public static global::Zalvitec.Vmware.Vim40.VirtualDeviceBackingInfo Clone (this global::Zalvitec.Vmware.Vim40.VirtualDeviceBackingInfo virtualDeviceBackingInfo)
		{
			// Tests run top to bottom and the first match wins. If one listed type derived from
			// another, the derived one would have to be tested before its base, or the base's
			// Clone would handle it. Example: a VirtualFloppyImageBackingInfo fails the first
			// sixteen tests and is cloned by the seventeenth branch.
			if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo) {
				// The cast is what steers the call to the Clone written for the concrete type; the
				// returned subclass is then widened back to the base return type.
				return ((global::Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualDiskFlatVer2BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualDiskFlatVer2BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualDiskRawDiskMappingVer1BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualDiskRawDiskMappingVer1BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualDiskRawDiskVer2BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualDiskRawDiskVer2BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer1BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer1BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer2BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualDiskSparseVer2BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualEthernetCardLegacyNetworkBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualEthernetCardLegacyNetworkBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualFloppyDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualFloppyDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualFloppyImageBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualFloppyImageBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualFloppyRemoteDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualFloppyRemoteDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualParallelPortDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualParallelPortDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualParallelPortFileBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualParallelPortFileBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualPointingDeviceDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualPointingDeviceDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualSCSIPassthroughDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualSCSIPassthroughDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualSerialPortDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualSerialPortDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualSerialPortFileBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualSerialPortFileBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualSerialPortPipeBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualSerialPortPipeBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualPCIPassthroughDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim40.VirtualPCIPassthroughDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim40.VirtualUSBUSBBackingInfo) {
				// Final test in the Vim40 list, reached only after the 27 tests above have failed.
				return ((global::Zalvitec.Vmware.Vim40.VirtualUSBUSBBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			// Reached when no listed subclass matched, including an instance of the base class
			// itself. The exception carries the runtime type's namespace-qualified name, so the
			// unmatched type can be identified. Adding a subclass to the Vim40 family means adding
			// a branch above, before this throw.
			throw new VirtualDeviceBackingInfoException (virtualDeviceBackingInfo.GetType ().FullName);
		}
		
		/// <summary>
		/// Vim50 counterpart of the Clone above: the same 28 type names in the same order, each
		/// tested against the Vim50 family. The compiler picks this overload from the argument's
		/// static type, so a Vim40 object never reaches it.
		/// </summary>
		public static global::Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo Clone (this global::Zalvitec.Vmware.Vim50.VirtualDeviceBackingInfo virtualDeviceBackingInfo)
		{
			// Same order and first-match rule as the Vim40 list. A Vim50 subclass without its own
			// branch here lands on the throw below.
			if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualCdromIsoBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualCdromIsoBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualCdromPassthroughBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualCdromPassthroughBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualCdromRemoteAtapiBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualCdromRemoteAtapiBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualCdromRemotePassthroughBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualCdromRemotePassthroughBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualDiskFlatVer1BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualDiskFlatVer1BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualDiskFlatVer2BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualDiskFlatVer2BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualDiskPartitionedRawDiskVer2BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualDiskRawDiskMappingVer1BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualDiskRawDiskMappingVer1BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualDiskRawDiskVer2BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualDiskRawDiskVer2BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer1BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer1BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer2BackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualDiskSparseVer2BackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualEthernetCardLegacyNetworkBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualEthernetCardLegacyNetworkBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualEthernetCardNetworkBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualEthernetCardNetworkBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualFloppyDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualFloppyDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualFloppyImageBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualFloppyImageBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualFloppyRemoteDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualFloppyRemoteDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualParallelPortDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualParallelPortDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualParallelPortFileBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualParallelPortFileBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualPointingDeviceDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualPointingDeviceDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualSCSIPassthroughDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualSCSIPassthroughDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualSerialPortDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualSerialPortDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualSerialPortFileBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualSerialPortFileBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualSerialPortPipeBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualSerialPortPipeBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualSoundCardDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualPCIPassthroughDeviceBackingInfo) {
				return ((global::Zalvitec.Vmware.Vim50.VirtualPCIPassthroughDeviceBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			else if (virtualDeviceBackingInfo is global::Zalvitec.Vmware.Vim50.VirtualUSBUSBBackingInfo) {
				// Last test; a Vim50 VirtualUSBUSBBackingInfo reaches it only after the 27 tests
				// above have failed.
				return ((global::Zalvitec.Vmware.Vim50.VirtualUSBUSBBackingInfo)virtualDeviceBackingInfo).Clone ();
			}
			// Same failure path as the Vim40 method: an unmatched Vim50 subclass throws with its
			// full type name, and a null argument throws NullReferenceException here.
			throw new VirtualDeviceBackingInfoException (virtualDeviceBackingInfo.GetType ().FullName);
		}
		
		/// <summary>
		/// Down-converts a Vim40 ATAPI CD-ROM backing into a new Vim20 object and leaves the source
		/// untouched. Only deviceName, dynamicProperty and dynamicType are carried over. Any other
		/// member of the result keeps whatever its constructor sets, and source members outside
		/// these three are dropped. A null argument throws NullReferenceException on the first
		/// field read.
		/// </summary>
		public static global::Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo ConvertTo20 (this global::Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo virtualCdromAtapiBackingInfo)
		{
			// A new object is created on every call and the source is never reused, since the
			// source belongs to a different type family.
			global::Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo returnObject = new global::Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo ();
			// Assigned as is, with no per-family conversion, so both objects refer to the same
			// value.
			returnObject.deviceName = virtualCdromAtapiBackingInfo.deviceName;
			// The null check keeps an absent dynamicProperty absent instead of calling the
			// conversion. A present one goes through its own ConvertTo20, so the target field
			// receives a Vim20-family value. Example: null in gives null out; a non-null value
			// gives whatever that conversion returns.
			returnObject.dynamicProperty = virtualCdromAtapiBackingInfo.dynamicProperty == null ? null : virtualCdromAtapiBackingInfo.dynamicProperty.ConvertTo20 ();
			returnObject.dynamicType = virtualCdromAtapiBackingInfo.dynamicType;
			return returnObject;
		}
		
		/// <summary>
		/// Same three-field mapping as the Vim40 overload, starting from a Vim50 object; the
		/// compiler chooses between the two by the argument's static type.
		/// </summary>
		public static global::Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo ConvertTo20 (this global::Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo virtualCdromAtapiBackingInfo)
		{
			global::Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo returnObject = new global::Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo ();
			returnObject.deviceName = virtualCdromAtapiBackingInfo.deviceName;
			// Calls the Vim50-to-Vim20 dynamicProperty conversion, chosen by the source field's
			// type, not the Vim40 one used above.
			returnObject.dynamicProperty = virtualCdromAtapiBackingInfo.dynamicProperty == null ? null : virtualCdromAtapiBackingInfo.dynamicProperty.ConvertTo20 ();
			returnObject.dynamicType = virtualCdromAtapiBackingInfo.dynamicType;
			return returnObject;
		}
		
		/// <summary>
		/// Up-converts a Vim20 ATAPI backing to Vim40 using the same three fields. Nothing is
		/// filled in for other members of the Vim40 type, so they keep their constructor values.
		/// </summary>
		public static global::Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo ConvertTo40 (this global::Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo virtualCdromAtapiBackingInfo)
		{
			global::Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo returnObject = new global::Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo ();
			returnObject.deviceName = virtualCdromAtapiBackingInfo.deviceName;
			// Null stays null; otherwise ConvertTo40 on the nested value builds its Vim40 form.
			returnObject.dynamicProperty = virtualCdromAtapiBackingInfo.dynamicProperty == null ? null : virtualCdromAtapiBackingInfo.dynamicProperty.ConvertTo40 ();
			returnObject.dynamicType = virtualCdromAtapiBackingInfo.dynamicType;
			return returnObject;
		}
		
		/// <summary>
		/// Vim50 to Vim40 variant. Together with the others in this group it covers every ordered
		/// pair among the three families for the ATAPI type, six methods in all.
		/// </summary>
		public static global::Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo ConvertTo40 (this global::Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo virtualCdromAtapiBackingInfo)
		{
			global::Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo returnObject = new global::Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo ();
			returnObject.deviceName = virtualCdromAtapiBackingInfo.deviceName;
			returnObject.dynamicProperty = virtualCdromAtapiBackingInfo.dynamicProperty == null ? null : virtualCdromAtapiBackingInfo.dynamicProperty.ConvertTo40 ();
			returnObject.dynamicType = virtualCdromAtapiBackingInfo.dynamicType;
			return returnObject;
		}
		
		/// <summary>
		/// Builds a Vim50 ATAPI backing from a Vim20 one. A round trip from 20 to 50 and back to 20
		/// carries the same three fields, with dynamicProperty rebuilt by its conversions in each
		/// direction.
		/// </summary>
		public static global::Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo ConvertTo50 (this global::Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo virtualCdromAtapiBackingInfo)
		{
			global::Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo returnObject = new global::Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo ();
			returnObject.deviceName = virtualCdromAtapiBackingInfo.deviceName;
			returnObject.dynamicProperty = virtualCdromAtapiBackingInfo.dynamicProperty == null ? null : virtualCdromAtapiBackingInfo.dynamicProperty.ConvertTo50 ();
			returnObject.dynamicType = virtualCdromAtapiBackingInfo.dynamicType;
			return returnObject;
		}
		
		/// <summary>
		/// Vim40 to Vim50, with the same field set and the same null rule for dynamicProperty.
		/// </summary>
		public static global::Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo ConvertTo50 (this global::Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo virtualCdromAtapiBackingInfo)
		{
			global::Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo returnObject = new global::Zalvitec.Vmware.Vim50.VirtualCdromAtapiBackingInfo ();
			returnObject.deviceName = virtualCdromAtapiBackingInfo.deviceName;
			returnObject.dynamicProperty = virtualCdromAtapiBackingInfo.dynamicProperty == null ? null : virtualCdromAtapiBackingInfo.dynamicProperty.ConvertTo50 ();
			returnObject.dynamicType = virtualCdromAtapiBackingInfo.dynamicType;
			return returnObject;
		}
		
		/// <summary>
		/// Down-converts a Vim40 ISO CD-ROM backing to Vim20. Unlike the ATAPI mapping it carries
		/// no deviceName; instead it copies dynamicProperty, dynamicType, datastore and fileName.
		/// The two object-valued fields are converted and the other two are assigned as is.
		/// </summary>
		public static global::Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo ConvertTo20 (this global::Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo virtualCdromIsoBackingInfo)
		{
			global::Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo returnObject = new global::Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo ();
			returnObject.dynamicProperty = virtualCdromIsoBackingInfo.dynamicProperty == null ? null : virtualCdromIsoBackingInfo.dynamicProperty.ConvertTo20 ();
			returnObject.dynamicType = virtualCdromIsoBackingInfo.dynamicType;
			// datastore gets the same null guard as dynamicProperty. A missing datastore leaves
			// the result's datastore null; otherwise its ConvertTo20 builds the Vim20 counterpart.
			returnObject.datastore = virtualCdromIsoBackingInfo.datastore == null ? null : virtualCdromIsoBackingInfo.datastore.ConvertTo20 ();
			// fileName is assigned as is, so the result and the source refer to the same value.
			returnObject.fileName = virtualCdromIsoBackingInfo.fileName;
			return returnObject;
		}
		
		/// <summary>
		/// Same four-field mapping from a Vim50 ISO backing; the nested conversions called are the
		/// Vim50-to-Vim20 ones, chosen by the source fields' types.
		/// </summary>
		public static global::Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo ConvertTo20 (this global::Zalvitec.Vmware.Vim50.VirtualCdromIsoBackingInfo virtualCdromIsoBackingInfo)
		{
			global::Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo returnObject = new global::Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo ();
			returnObject.dynamicProperty = virtualCdromIsoBackingInfo.dynamicProperty == null ? null : virtualCdromIsoBackingInfo.dynamicProperty.ConvertTo20 ();
			returnObject.dynamicType = virtualCdromIsoBackingInfo.dynamicType;
			returnObject.datastore = virtualCdromIsoBackingInfo.datastore == null ? null : virtualCdromIsoBackingInfo.datastore.ConvertTo20 ();
			returnObject.fileName = virtualCdromIsoBackingInfo.fileName;
			return returnObject;
		}
		
		/// <summary>
		/// Vim20 to Vim40 for ISO backings, the reverse of the first ISO method. A Vim40 to Vim20
		/// to Vim40 round trip keeps fileName and dynamicType and rebuilds datastore and
		/// dynamicProperty through their conversions.
		/// </summary>
		public static global::Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo ConvertTo40 (this global::Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo virtualCdromIsoBackingInfo)
		{
			global::Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo returnObject = new global::Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo ();
			returnObject.dynamicProperty = virtualCdromIsoBackingInfo.dynamicProperty == null ? null : virtualCdromIsoBackingInfo.dynamicProperty.ConvertTo40 ();
			returnObject.dynamicType = virtualCdromIsoBackingInfo.dynamicType;
			// Calls the Vim20-to-Vim40 datastore conversion; null in gives null out.
			returnObject.datastore = virtualCdromIsoBackingInfo.datastore == null ? null : virtualCdromIsoBackingInfo.datastore.ConvertTo40 ();
			returnObject.fileName = virtualCdromIsoBackingInfo.fileName;
			return returnObject;
		}
		
	}
}
