/*
 * Extension methods that copy a device object from one Vim namespace's classes into the class of
 * the same name in another, for four device classes. Each method builds a fresh target object,
 * copies plain members by assignment and passes each nested object (backing, deviceInfo,
 * connectable, dynamicProperty) to the ConvertTo20, ConvertTo40 or ConvertTo50 overload for that
 * member's type. Overloads share a name per target version and differ only in receiver type, so
 * Vim20 and Vim40 inputs both reach a ConvertTo50. A null nested member stays null, while a null
 * receiver throws on its first member read. These methods hold no state and can be called in any
 * order.
 */
using Zalvitec.Vmware.Vim40;
using Zalvitec.Vmware.Vim50;
using Zalvitec.Vmware.Vim20;


namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {

        /// <summary>
        /// Converts the virtual PC net32 from 5.0 to 4.0.
        /// </summary>
        /// <param name="virtualPCNet32">The virtual PC net32.</param>
        public static Zalvitec.Vmware.Vim40.VirtualPCNet32 ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualPCNet32 virtualPCNet32)
        {
            // A new object of the target namespace is built because the source and result are
            // different classes. Only the members assigned below are set; anything else on the
            // result keeps whatever value the constructor gives it.
            Zalvitec.Vmware.Vim40.VirtualPCNet32 virtualPCNet32_Result = new Zalvitec.Vmware.Vim40.VirtualPCNet32();

            //VirtualDevice
            virtualPCNet32_Result.backing = virtualPCNet32.backing != null ? virtualPCNet32.backing.ConvertTo40() : null;
            // Each nested object is converted by the ConvertTo40 overload for its declared type,
            // chosen at compile time. The null test keeps a missing member missing instead of
            // handing null to that converter.
            virtualPCNet32_Result.deviceInfo = virtualPCNet32.deviceInfo != null ? virtualPCNet32.deviceInfo.ConvertTo40() : null;
            virtualPCNet32_Result.connectable = virtualPCNet32.connectable != null ? virtualPCNet32.connectable.ConvertTo40() : null;
            // Each value is copied together with its ...Specified flag. Dropping the flag would
            // leave the result's flag at its initial value whatever the source said.
            virtualPCNet32_Result.controllerKey = virtualPCNet32.controllerKey;
            virtualPCNet32_Result.controllerKeySpecified = virtualPCNet32.controllerKeySpecified;

            //DynamicData
            virtualPCNet32_Result.dynamicProperty = virtualPCNet32.dynamicProperty != null ? virtualPCNet32.dynamicProperty.ConvertTo40() : null;
            // dynamicType is assigned directly, not converted, so a reference held here is shared
            // with the source rather than cloned.
            virtualPCNet32_Result.dynamicType = virtualPCNet32.dynamicType;

            //VirtualDevice
            virtualPCNet32_Result.key = virtualPCNet32.key;
            // Keys pass through unchanged: a source key of 4000 gives a result key of 4000, with
            // no renumbering between versions.
            virtualPCNet32_Result.unitNumber = virtualPCNet32.unitNumber;
            virtualPCNet32_Result.unitNumberSpecified = virtualPCNet32.unitNumberSpecified;

            //VirtualEthernetCard
            virtualPCNet32_Result.addressType = virtualPCNet32.addressType;
            // Ethernet-card members are passed through as-is; nothing here checks or reformats the
            // address or address type.
            virtualPCNet32_Result.macAddress = virtualPCNet32.macAddress;
            virtualPCNet32_Result.wakeOnLanEnabled = virtualPCNet32.wakeOnLanEnabled;
            virtualPCNet32_Result.wakeOnLanEnabledSpecified = virtualPCNet32.wakeOnLanEnabledSpecified;

            // This method only reads the source. The caller gets a new object, but members
            // assigned directly still point at the same instances as the source.
            return virtualPCNet32_Result;
        }

        /// <summary>
        /// Converts the virtual PC net32 from 2.0 to 5.0.
        /// </summary>
        /// <param name="virtualPCNet32">The virtual PC net32.</param>
        public static Zalvitec.Vmware.Vim50.VirtualPCNet32 ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualPCNet32 virtualPCNet32)
        {
            // The same member-for-member copy, but the receiver is the Vim20 class and nested
            // members go through ConvertTo50. The Vim40 overload further down has the same name
            // and is chosen only by the receiver's static type.
            Zalvitec.Vmware.Vim50.VirtualPCNet32 virtualPCNet32_Result = new Zalvitec.Vmware.Vim50.VirtualPCNet32();

            //VirtualDevice
            virtualPCNet32_Result.backing = virtualPCNet32.backing != null ? virtualPCNet32.backing.ConvertTo50() : null;
            // Each nested converter is the ConvertTo50 overload for the Vim20 member type, so one
            // must exist for backing, deviceInfo, connectable and dynamicProperty.
            virtualPCNet32_Result.deviceInfo = virtualPCNet32.deviceInfo != null ? virtualPCNet32.deviceInfo.ConvertTo50() : null;
            virtualPCNet32_Result.connectable = virtualPCNet32.connectable != null ? virtualPCNet32.connectable.ConvertTo50() : null;
            // controllerKey and its flag travel as a pair, so an unset source value stays unset in
            // the result.
            virtualPCNet32_Result.controllerKey = virtualPCNet32.controllerKey;
            virtualPCNet32_Result.controllerKeySpecified = virtualPCNet32.controllerKeySpecified;

            //DynamicData
            virtualPCNet32_Result.dynamicProperty = virtualPCNet32.dynamicProperty != null ? virtualPCNet32.dynamicProperty.ConvertTo50() : null;
            // dynamicType is copied by reference, unchanged.
            virtualPCNet32_Result.dynamicType = virtualPCNet32.dynamicType;

            //VirtualDevice
            virtualPCNet32_Result.key = virtualPCNet32.key;
            // unitNumber keeps its value and its Specified flag, so a source unit number of 7 is
            // still 7 in the 5.0 object.
            virtualPCNet32_Result.unitNumber = virtualPCNet32.unitNumber;
            virtualPCNet32_Result.unitNumberSpecified = virtualPCNet32.unitNumberSpecified;

            //VirtualEthernetCard
            virtualPCNet32_Result.addressType = virtualPCNet32.addressType;
            // The ethernet-card members are the same four assignments as in the other PC net32
            // overloads, carried over without conversion.
            virtualPCNet32_Result.macAddress = virtualPCNet32.macAddress;
            virtualPCNet32_Result.wakeOnLanEnabled = virtualPCNet32.wakeOnLanEnabled;
            virtualPCNet32_Result.wakeOnLanEnabledSpecified = virtualPCNet32.wakeOnLanEnabledSpecified;

            // The result is a new Vim50 object; the Vim20 source is only read.
            return virtualPCNet32_Result;
        }

        /// <summary>
        /// Converts the virtual PC net32 from 4.0 to 5.0.
        /// </summary>
        /// <param name="virtualPCNet32">The virtual PC net32.</param>
        public static Zalvitec.Vmware.Vim50.VirtualPCNet32 ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualPCNet32 virtualPCNet32)
        {
            // This overload handles a Vim40 receiver. Its body matches the Vim20 version line for
            // line, so a member added to one should be checked against the other.
            Zalvitec.Vmware.Vim50.VirtualPCNet32 virtualPCNet32_Result = new Zalvitec.Vmware.Vim50.VirtualPCNet32();

            //VirtualDevice
            virtualPCNet32_Result.backing = virtualPCNet32.backing != null ? virtualPCNet32.backing.ConvertTo50() : null;
            // These calls resolve to the ConvertTo50 overloads for Vim40 member types, not the
            // Vim20 ones used above.
            virtualPCNet32_Result.deviceInfo = virtualPCNet32.deviceInfo != null ? virtualPCNet32.deviceInfo.ConvertTo50() : null;
            virtualPCNet32_Result.connectable = virtualPCNet32.connectable != null ? virtualPCNet32.connectable.ConvertTo50() : null;
            // The value and its flag are copied together so that "not set" survives the
            // conversion.
            virtualPCNet32_Result.controllerKey = virtualPCNet32.controllerKey;
            virtualPCNet32_Result.controllerKeySpecified = virtualPCNet32.controllerKeySpecified;

            //DynamicData
            virtualPCNet32_Result.dynamicProperty = virtualPCNet32.dynamicProperty != null ? virtualPCNet32.dynamicProperty.ConvertTo50() : null;
            // dynamicType is shared with the source, not copied deeply.
            virtualPCNet32_Result.dynamicType = virtualPCNet32.dynamicType;

            //VirtualDevice
            virtualPCNet32_Result.key = virtualPCNet32.key;
            // Device key and unit number pass through unchanged.
            virtualPCNet32_Result.unitNumber = virtualPCNet32.unitNumber;
            virtualPCNet32_Result.unitNumberSpecified = virtualPCNet32.unitNumberSpecified;

            //VirtualEthernetCard
            virtualPCNet32_Result.addressType = virtualPCNet32.addressType;
            // The MAC address and wake-on-LAN settings are copied without validation.
            virtualPCNet32_Result.macAddress = virtualPCNet32.macAddress;
            virtualPCNet32_Result.wakeOnLanEnabled = virtualPCNet32.wakeOnLanEnabled;
            virtualPCNet32_Result.wakeOnLanEnabledSpecified = virtualPCNet32.wakeOnLanEnabledSpecified;

            // The Vim40 source is left as it was.
            return virtualPCNet32_Result;
        }

        /// <summary>
        /// Converts the virtual machine VMCIDevice from 5.0 to 4.0.
        /// </summary>
        /// <param name="virtualMachineVMCIDevice">The virtual machine VMCIDevice.</param>
        public static Zalvitec.Vmware.Vim40.VirtualMachineVMCIDevice ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualMachineVMCIDevice virtualMachineVMCIDevice)
        {
            // The VMCI conversion reuses the PC net32 pattern for the common device members, then
            // copies the VMCI-specific ones.
            Zalvitec.Vmware.Vim40.VirtualMachineVMCIDevice virtualMachineVMCIDevice_Result = new Zalvitec.Vmware.Vim40.VirtualMachineVMCIDevice();

            //VirtualDevice
            virtualMachineVMCIDevice_Result.backing = virtualMachineVMCIDevice.backing != null ? virtualMachineVMCIDevice.backing.ConvertTo40() : null;
            // A nested member that is null stays null; otherwise its own ConvertTo40 overload
            // builds the 4.0 counterpart.
            virtualMachineVMCIDevice_Result.deviceInfo = virtualMachineVMCIDevice.deviceInfo != null ? virtualMachineVMCIDevice.deviceInfo.ConvertTo40() : null;
            virtualMachineVMCIDevice_Result.connectable = virtualMachineVMCIDevice.connectable != null ? virtualMachineVMCIDevice.connectable.ConvertTo40() : null;
            // controllerKey is copied with its flag, so unset stays unset.
            virtualMachineVMCIDevice_Result.controllerKey = virtualMachineVMCIDevice.controllerKey;
            virtualMachineVMCIDevice_Result.controllerKeySpecified = virtualMachineVMCIDevice.controllerKeySpecified;

            //DynamicData
            virtualMachineVMCIDevice_Result.dynamicProperty = virtualMachineVMCIDevice.dynamicProperty != null ? virtualMachineVMCIDevice.dynamicProperty.ConvertTo40() : null;
            // dynamicType is assigned by reference.
            virtualMachineVMCIDevice_Result.dynamicType = virtualMachineVMCIDevice.dynamicType;

            //VirtualDevice
            virtualMachineVMCIDevice_Result.key = virtualMachineVMCIDevice.key;
            // Key and unit number keep their values.
            virtualMachineVMCIDevice_Result.unitNumber = virtualMachineVMCIDevice.unitNumber;
            virtualMachineVMCIDevice_Result.unitNumberSpecified = virtualMachineVMCIDevice.unitNumberSpecified;

            //VirtualMachineVMCIDevice
            virtualMachineVMCIDevice_Result.allowUnrestrictedCommunication = virtualMachineVMCIDevice.allowUnrestrictedCommunication;
            // allowUnrestrictedCommunication and id are copied with their ...Specified flags. For
            // example, a source with id 12 and idSpecified false gives a result with id 12 and
            // idSpecified false.
            virtualMachineVMCIDevice_Result.allowUnrestrictedCommunicationSpecified = virtualMachineVMCIDevice.allowUnrestrictedCommunicationSpecified;
            virtualMachineVMCIDevice_Result.id = virtualMachineVMCIDevice.id;
            // The id flag goes with the id, so an id that was never set stays marked as unset.
            virtualMachineVMCIDevice_Result.idSpecified = virtualMachineVMCIDevice.idSpecified;

            // The result is a new 4.0 object; the 5.0 source is not changed.
            return virtualMachineVMCIDevice_Result;
        }

        /// <summary>
        /// Converts the virtual machine VMCIDevice from 4.0 to 5.0.
        /// </summary>
        /// <param name="virtualMachineVMCIDevice">The virtual machine VMCIDevice.</param>
        public static Zalvitec.Vmware.Vim50.VirtualMachineVMCIDevice ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualMachineVMCIDevice virtualMachineVMCIDevice)
        {
            // This is the reverse of the 5.0-to-4.0 VMCI copy, with the same members in the same
            // order.
            Zalvitec.Vmware.Vim50.VirtualMachineVMCIDevice virtualMachineVMCIDevice_Result = new Zalvitec.Vmware.Vim50.VirtualMachineVMCIDevice();

            //VirtualDevice
            virtualMachineVMCIDevice_Result.backing = virtualMachineVMCIDevice.backing != null ? virtualMachineVMCIDevice.backing.ConvertTo50() : null;
            // The nested members go through ConvertTo50 overloads for their Vim40 types.
            virtualMachineVMCIDevice_Result.deviceInfo = virtualMachineVMCIDevice.deviceInfo != null ? virtualMachineVMCIDevice.deviceInfo.ConvertTo50() : null;
            virtualMachineVMCIDevice_Result.connectable = virtualMachineVMCIDevice.connectable != null ? virtualMachineVMCIDevice.connectable.ConvertTo50() : null;
            // The controller key and its flag are copied as a pair.
            virtualMachineVMCIDevice_Result.controllerKey = virtualMachineVMCIDevice.controllerKey;
            virtualMachineVMCIDevice_Result.controllerKeySpecified = virtualMachineVMCIDevice.controllerKeySpecified;

            //DynamicData
            virtualMachineVMCIDevice_Result.dynamicProperty = virtualMachineVMCIDevice.dynamicProperty != null ? virtualMachineVMCIDevice.dynamicProperty.ConvertTo50() : null;
            // dynamicType is shared with the source.
            virtualMachineVMCIDevice_Result.dynamicType = virtualMachineVMCIDevice.dynamicType;

            //VirtualDevice
            virtualMachineVMCIDevice_Result.key = virtualMachineVMCIDevice.key;
            // Key and unit number carry over unchanged.
            virtualMachineVMCIDevice_Result.unitNumber = virtualMachineVMCIDevice.unitNumber;
            virtualMachineVMCIDevice_Result.unitNumberSpecified = virtualMachineVMCIDevice.unitNumberSpecified;

            //VirtualMachineVMCIDevice
            virtualMachineVMCIDevice_Result.allowUnrestrictedCommunication = virtualMachineVMCIDevice.allowUnrestrictedCommunication;
            // The communication setting and id keep their Specified flags, so a value that was set
            // stays set after the copy.
            virtualMachineVMCIDevice_Result.allowUnrestrictedCommunicationSpecified = virtualMachineVMCIDevice.allowUnrestrictedCommunicationSpecified;
            virtualMachineVMCIDevice_Result.id = virtualMachineVMCIDevice.id;
            // As in the other direction, idSpecified is copied right after id.
            virtualMachineVMCIDevice_Result.idSpecified = virtualMachineVMCIDevice.idSpecified;

            // The caller receives a new 5.0 object.
            return virtualMachineVMCIDevice_Result;
        }

        /// <summary>
        /// Converts the virtual machine VMIROM from 5.0 to 4.0.
        /// </summary>
        /// <param name="virtualMachineVMIROM">The virtual machine VMIROM.</param>
        public static Zalvitec.Vmware.Vim40.VirtualMachineVMIROM ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualMachineVMIROM virtualMachineVMIROM)
        {
            // Only the common device and dynamic-data members are assigned for this class; no
            // other member of the source reaches the result.
            Zalvitec.Vmware.Vim40.VirtualMachineVMIROM virtualMachineVMIROM_Result = new Zalvitec.Vmware.Vim40.VirtualMachineVMIROM();

            //VirtualDevice
            virtualMachineVMIROM_Result.backing = virtualMachineVMIROM.backing != null ? virtualMachineVMIROM.backing.ConvertTo40() : null;
            // Nested objects are converted one by one, and a null one stays null.
            virtualMachineVMIROM_Result.deviceInfo = virtualMachineVMIROM.deviceInfo != null ? virtualMachineVMIROM.deviceInfo.ConvertTo40() : null;
            virtualMachineVMIROM_Result.connectable = virtualMachineVMIROM.connectable != null ? virtualMachineVMIROM.connectable.ConvertTo40() : null;
            // The controller key and its flag stay paired.
            virtualMachineVMIROM_Result.controllerKey = virtualMachineVMIROM.controllerKey;
            virtualMachineVMIROM_Result.controllerKeySpecified = virtualMachineVMIROM.controllerKeySpecified;

            //DynamicData
            virtualMachineVMIROM_Result.dynamicProperty = virtualMachineVMIROM.dynamicProperty != null ? virtualMachineVMIROM.dynamicProperty.ConvertTo40() : null;
            // dynamicType is passed through by reference.
            virtualMachineVMIROM_Result.dynamicType = virtualMachineVMIROM.dynamicType;

            //VirtualDevice
            virtualMachineVMIROM_Result.key = virtualMachineVMIROM.key;
            // Key and unit number are the last members copied; no class-specific members follow.
            virtualMachineVMIROM_Result.unitNumber = virtualMachineVMIROM.unitNumber;
            virtualMachineVMIROM_Result.unitNumberSpecified = virtualMachineVMIROM.unitNumberSpecified;

            // The new 4.0 object holds only the members set above.
            return virtualMachineVMIROM_Result;
        }

        /// <summary>
        /// Converts the virtual machine VMIROM from 4.0 to 5.0.
        /// </summary>
        /// <param name="virtualMachineVMIROM">The virtual machine VMIROM.</param>
        public static Zalvitec.Vmware.Vim50.VirtualMachineVMIROM ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualMachineVMIROM virtualMachineVMIROM)
        {
            // This is the mirror of the 5.0-to-4.0 copy above and likewise sets only the common
            // members.
            Zalvitec.Vmware.Vim50.VirtualMachineVMIROM virtualMachineVMIROM_Result = new Zalvitec.Vmware.Vim50.VirtualMachineVMIROM();

            //VirtualDevice
            virtualMachineVMIROM_Result.backing = virtualMachineVMIROM.backing != null ? virtualMachineVMIROM.backing.ConvertTo50() : null;
            // The ConvertTo50 overloads for the Vim40 member types do the nested work.
            virtualMachineVMIROM_Result.deviceInfo = virtualMachineVMIROM.deviceInfo != null ? virtualMachineVMIROM.deviceInfo.ConvertTo50() : null;
            virtualMachineVMIROM_Result.connectable = virtualMachineVMIROM.connectable != null ? virtualMachineVMIROM.connectable.ConvertTo50() : null;
            // The value and its flag move together.
            virtualMachineVMIROM_Result.controllerKey = virtualMachineVMIROM.controllerKey;
            virtualMachineVMIROM_Result.controllerKeySpecified = virtualMachineVMIROM.controllerKeySpecified;

            //DynamicData
            virtualMachineVMIROM_Result.dynamicProperty = virtualMachineVMIROM.dynamicProperty != null ? virtualMachineVMIROM.dynamicProperty.ConvertTo50() : null;
            // dynamicType is shared, not cloned.
            virtualMachineVMIROM_Result.dynamicType = virtualMachineVMIROM.dynamicType;

            //VirtualDevice
            virtualMachineVMIROM_Result.key = virtualMachineVMIROM.key;
            // The device key and unit number are kept unchanged.
            virtualMachineVMIROM_Result.unitNumber = virtualMachineVMIROM.unitNumber;
            virtualMachineVMIROM_Result.unitNumberSpecified = virtualMachineVMIROM.unitNumberSpecified;

            // The caller gets a new 5.0 object built from the Vim40 source.
            return virtualMachineVMIROM_Result;
        }

        /// <summary>
        /// Converts the virtual Ensoniq1371 from 4.0 to 2.0.
        /// </summary>
        /// <param name="virtualEnsoniq1371">The virtual Ensoniq1371.</param>
        public static Zalvitec.Vmware.Vim20.VirtualEnsoniq1371 ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualEnsoniq1371 virtualEnsoniq1371)
        {
            // Unlike the methods above, this converts down to Vim20, and the copy has no group
            // labels. It sets only the common device and dynamic-data members.
            Zalvitec.Vmware.Vim20.VirtualEnsoniq1371 virtualEnsoniq1371_Result = new Zalvitec.Vmware.Vim20.VirtualEnsoniq1371();
            // Nested members go through ConvertTo20 overloads for their Vim40 types, and a null
            // member stays null.
            virtualEnsoniq1371_Result.backing = virtualEnsoniq1371.backing != null ? virtualEnsoniq1371.backing.ConvertTo20() : null;
            virtualEnsoniq1371_Result.deviceInfo = virtualEnsoniq1371.deviceInfo != null ? virtualEnsoniq1371.deviceInfo.ConvertTo20() : null;
            // connectable is converted like the other nested objects, so a ConvertTo20 overload
            // for its type must exist.
            virtualEnsoniq1371_Result.connectable = virtualEnsoniq1371.connectable != null ? virtualEnsoniq1371.connectable.ConvertTo20() : null;
            // controllerKey is copied along with its Specified flag.
            virtualEnsoniq1371_Result.controllerKey = virtualEnsoniq1371.controllerKey;
            // Without this line the 2.0 result's flag would keep its initial value even when the
            // source marks the key as set.
            virtualEnsoniq1371_Result.controllerKeySpecified = virtualEnsoniq1371.controllerKeySpecified;

            // dynamicProperty is converted to 2.0 through its own overload.
            virtualEnsoniq1371_Result.dynamicProperty = virtualEnsoniq1371.dynamicProperty != null ? virtualEnsoniq1371.dynamicProperty.ConvertTo20() : null;
            // dynamicType is assigned by reference.
            virtualEnsoniq1371_Result.dynamicType = virtualEnsoniq1371.dynamicType;

            // The key is carried over unchanged, for example 3000 stays 3000.
            virtualEnsoniq1371_Result.key = virtualEnsoniq1371.key;
            // The unit number and its flag are copied as a pair.
            virtualEnsoniq1371_Result.unitNumber = virtualEnsoniq1371.unitNumber;
            // unitNumberSpecified is copied along with unitNumber.
            virtualEnsoniq1371_Result.unitNumberSpecified = virtualEnsoniq1371.unitNumberSpecified;

            // The Vim20 result is new; the 4.0 source is only read.
            return virtualEnsoniq1371_Result;
        }

        /// <summary>
        /// Converts the virtual Ensoniq1371 from 5.0 to 2.0.
        /// </summary>
        /// <param name="virtualEnsoniq1371">The virtual Ensoniq1371.</param>
        public static Zalvitec.Vmware.Vim20.VirtualEnsoniq1371 ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualEnsoniq1371 virtualEnsoniq1371)
        {
            // This is the same downward copy as the previous method but from a Vim50 receiver. The
            // two share the ConvertTo20 name and are told apart by receiver type.
            Zalvitec.Vmware.Vim20.VirtualEnsoniq1371 virtualEnsoniq1371_Result = new Zalvitec.Vmware.Vim20.VirtualEnsoniq1371();
            // These calls resolve to the ConvertTo20 overloads for Vim50 member types.
            virtualEnsoniq1371_Result.backing = virtualEnsoniq1371.backing != null ? virtualEnsoniq1371.backing.ConvertTo20() : null;
            // deviceInfo becomes null in the result when it is null in the source.
            virtualEnsoniq1371_Result.deviceInfo = virtualEnsoniq1371.deviceInfo != null ? virtualEnsoniq1371.deviceInfo.ConvertTo20() : null;
            // connectable gets the same null check as the other nested members.
            virtualEnsoniq1371_Result.connectable = virtualEnsoniq1371.connectable != null ? virtualEnsoniq1371.connectable.ConvertTo20() : null;
            // The controller key is passed through as-is.
            virtualEnsoniq1371_Result.controllerKey = virtualEnsoniq1371.controllerKey;
            // Its Specified flag is copied too, so an unset key stays unset.
            virtualEnsoniq1371_Result.controllerKeySpecified = virtualEnsoniq1371.controllerKeySpecified;

            // dynamicProperty uses the 5.0-to-2.0 converter for its type.
            virtualEnsoniq1371_Result.dynamicProperty = virtualEnsoniq1371.dynamicProperty != null ? virtualEnsoniq1371.dynamicProperty.ConvertTo20() : null;
            // dynamicType is shared with the source.
            virtualEnsoniq1371_Result.dynamicType = virtualEnsoniq1371.dynamicType;

            // The key keeps its value.
            virtualEnsoniq1371_Result.key = virtualEnsoniq1371.key;
            // unitNumber is copied unchanged.
            virtualEnsoniq1371_Result.unitNumber = virtualEnsoniq1371.unitNumber;
            // Its flag goes with it.
            virtualEnsoniq1371_Result.unitNumberSpecified = virtualEnsoniq1371.unitNumberSpecified;

            // The method returns a new Vim20 object holding only the members set above.
            return virtualEnsoniq1371_Result;
        }
    }
}
