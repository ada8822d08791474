/*
 * Converts ethernet card and floppy backing-info objects between the Vim20, Vim40 and Vim50 type
 * families. Each method builds a new object of the target version in an object initializer and
 * copies the source fields into it. Plain fields such as deviceName, fileName and dynamicType are
 * assigned as they are. Nested values go through their own converters: dynamicProperty through
 * DynamicPropertyArrayExtensions, network and datastore through same-named overloads of this
 * class, and port through VirtualDeviceExtensions. The source's static type picks the overload at
 * compile time, and each method builds its target straight from its argument with no intermediate
 * version and no shared state.
 */
using Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceBackingInfoExtensions
    {
        /// <summary>
        /// Down-converts a Vim50 legacy network backing to Vim20 by copying deviceName and
        /// dynamicType unchanged and converting dynamicProperty. The receiver must not be null: its
        /// fields are read at once, so calling this on a null reference raises
        /// NullReferenceException. The same precondition holds for every converter here.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualEthernetCardLegacyNetworkBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualEthernetCardLegacyNetworkBackingInfo virtualEthernetCardLegacyNetworkBackingInfo)
        {
            return new Zalvitec.Vmware.Vim20.VirtualEthernetCardLegacyNetworkBackingInfo() 
            { 
                deviceName = virtualEthernetCardLegacyNetworkBackingInfo.deviceName,
                dynamicProperty = virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo20(virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardLegacyNetworkBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Up-converts a Vim20 legacy network backing to Vim40 with the same three fields;
        /// deviceName and dynamicType keep the source references, and only dynamicProperty is
        /// rebuilt for the 4.0 types.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualEthernetCardLegacyNetworkBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualEthernetCardLegacyNetworkBackingInfo virtualEthernetCardLegacyNetworkBackingInfo)
        {
            return new Zalvitec.Vmware.Vim40.VirtualEthernetCardLegacyNetworkBackingInfo()
            {
                deviceName = virtualEthernetCardLegacyNetworkBackingInfo.deviceName,
                dynamicProperty = virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo40(virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardLegacyNetworkBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts a Vim50 legacy network backing down to Vim40, building it straight from the 5.0
        /// object rather than going through Vim20.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualEthernetCardLegacyNetworkBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualEthernetCardLegacyNetworkBackingInfo virtualEthernetCardLegacyNetworkBackingInfo)
        {
            return new Zalvitec.Vmware.Vim40.VirtualEthernetCardLegacyNetworkBackingInfo()
            {
                deviceName = virtualEthernetCardLegacyNetworkBackingInfo.deviceName,
                dynamicProperty = virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo40(virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardLegacyNetworkBackingInfo.dynamicType
            };
        }
        
        /// <summary>
        /// Up-converts a Vim20 legacy network backing directly to Vim50; the result has exactly the
        /// three fields set here, so any other Vim50 member keeps its default from the
        /// parameterless constructor.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualEthernetCardLegacyNetworkBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualEthernetCardLegacyNetworkBackingInfo virtualEthernetCardLegacyNetworkBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualEthernetCardLegacyNetworkBackingInfo() 
            { 
                deviceName = virtualEthernetCardLegacyNetworkBackingInfo.deviceName,
                dynamicProperty = virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo50(virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardLegacyNetworkBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts a Vim40 legacy network backing to Vim50 using the same null-guarded
        /// dynamicProperty pattern as the other legacy network converters.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualEthernetCardLegacyNetworkBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualEthernetCardLegacyNetworkBackingInfo virtualEthernetCardLegacyNetworkBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualEthernetCardLegacyNetworkBackingInfo() 
            { 
                deviceName = virtualEthernetCardLegacyNetworkBackingInfo.deviceName,
                dynamicProperty = virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo50(virtualEthernetCardLegacyNetworkBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardLegacyNetworkBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts a Vim40 network backing to Vim20. Beyond the legacy backing's fields, it also
        /// carries the network reference across, so this needs a second nested conversion.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo virtualEthernetCardNetworkBackingInfo)
        {
            return new Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo() 
            { 
                deviceName = virtualEthernetCardNetworkBackingInfo.deviceName,
                dynamicProperty = virtualEthernetCardNetworkBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo20(virtualEthernetCardNetworkBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardNetworkBackingInfo.dynamicType,
                network = virtualEthernetCardNetworkBackingInfo.network == null ? null : ConvertTo20(virtualEthernetCardNetworkBackingInfo.network)
            };
        }

        /// <summary>
        /// Converts a Vim50 network backing to Vim20. Both nested values, dynamicProperty and
        /// network, are null-guarded separately, so either may be absent without affecting the
        /// other.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualEthernetCardNetworkBackingInfo virtualEthernetCardNetworkBackingInfo)
        {
            return new Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo() 
            { 
                deviceName = virtualEthernetCardNetworkBackingInfo.deviceName,
                dynamicProperty = virtualEthernetCardNetworkBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo20(virtualEthernetCardNetworkBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardNetworkBackingInfo.dynamicType,
                network = virtualEthernetCardNetworkBackingInfo.network == null ? null : ConvertTo20(virtualEthernetCardNetworkBackingInfo.network)
            };
        }

        /// <summary>
        /// Up-converts a Vim20 network backing to Vim40. For example, a source with deviceName "VM
        /// Network", a non-null network and a null dynamicProperty yields a Vim40 object with the
        /// same deviceName, network set to ConvertTo40 of the source network, and dynamicProperty
        /// null.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo virtualEthernetCardNetworkBackingInfo)
        {
            return new Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo() 
            { 
                deviceName = virtualEthernetCardNetworkBackingInfo.deviceName,
                dynamicProperty = virtualEthernetCardNetworkBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo40(virtualEthernetCardNetworkBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardNetworkBackingInfo.dynamicType,
                network = virtualEthernetCardNetworkBackingInfo.network == null ? null : ConvertTo40(virtualEthernetCardNetworkBackingInfo.network)
            };
        }

        /// <summary>
        /// Converts a Vim50 network backing to Vim40; network is converted through the ConvertTo40
        /// overload matching its 5.0 type.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualEthernetCardNetworkBackingInfo virtualEthernetCardNetworkBackingInfo)
        {
            return new Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo() 
            { 
                deviceName = virtualEthernetCardNetworkBackingInfo.deviceName,
                dynamicProperty = virtualEthernetCardNetworkBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo40(virtualEthernetCardNetworkBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardNetworkBackingInfo.dynamicType,
                network = virtualEthernetCardNetworkBackingInfo.network == null ? null : ConvertTo40(virtualEthernetCardNetworkBackingInfo.network)
            };
        }
        /// <summary>
        /// Up-converts a Vim20 network backing directly to Vim50, converting network through the
        /// ConvertTo50 overload of this class that accepts the 2.0 network type.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualEthernetCardNetworkBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo virtualEthernetCardNetworkBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualEthernetCardNetworkBackingInfo() 
            { 
                deviceName = virtualEthernetCardNetworkBackingInfo.deviceName,
                dynamicProperty = virtualEthernetCardNetworkBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo50(virtualEthernetCardNetworkBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardNetworkBackingInfo.dynamicType,
                network = virtualEthernetCardNetworkBackingInfo.network == null ? null : ConvertTo50(virtualEthernetCardNetworkBackingInfo.network)
            };
        }

        /// <summary>
        /// Converts a Vim40 network backing to Vim50 with the same field set and null handling as
        /// the other network backing converters.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualEthernetCardNetworkBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo virtualEthernetCardNetworkBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualEthernetCardNetworkBackingInfo() 
            { 
                deviceName = virtualEthernetCardNetworkBackingInfo.deviceName,
                dynamicProperty = virtualEthernetCardNetworkBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo50(virtualEthernetCardNetworkBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardNetworkBackingInfo.dynamicType,
                network = virtualEthernetCardNetworkBackingInfo.network == null ? null : ConvertTo50(virtualEthernetCardNetworkBackingInfo.network)
            };
        }

        /// <summary>
        /// Converts a Vim50 distributed virtual port backing to Vim40. This backing has no
        /// deviceName to copy; besides dynamicProperty and dynamicType it carries a port, which is
        /// rebuilt by VirtualDeviceExtensions rather than by an overload of this class.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo virtualEthernetCardDistributedVirtualPortBackingInfo)
        {
            return new Zalvitec.Vmware.Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo()
            {
                dynamicProperty = virtualEthernetCardDistributedVirtualPortBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo40(virtualEthernetCardDistributedVirtualPortBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardDistributedVirtualPortBackingInfo.dynamicType,
                port = VirtualDeviceExtensions.ConvertTo40(virtualEthernetCardDistributedVirtualPortBackingInfo.port)
            };
        }

        /// <summary>
        /// Converts a Vim40 distributed virtual port backing to Vim50, mirroring the reverse method
        /// field for field.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo virtualEthernetCardDistributedVirtualPortBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualEthernetCardDistributedVirtualPortBackingInfo()
            {
                dynamicProperty = virtualEthernetCardDistributedVirtualPortBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo50(virtualEthernetCardDistributedVirtualPortBackingInfo.dynamicProperty),
                dynamicType = virtualEthernetCardDistributedVirtualPortBackingInfo.dynamicType,
                port = VirtualDeviceExtensions.ConvertTo50(virtualEthernetCardDistributedVirtualPortBackingInfo.port)
            };
        }

        /// <summary>
        /// Converts a Vim40 floppy device backing to Vim20. This has the same field set as the
        /// legacy network backing: deviceName and dynamicType copied, dynamicProperty converted
        /// only when present.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualFloppyDeviceBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualFloppyDeviceBackingInfo virtualFloppyDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim20.VirtualFloppyDeviceBackingInfo() 
            { 
                deviceName = virtualFloppyDeviceBackingInfo.deviceName,
                dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo20(virtualFloppyDeviceBackingInfo.dynamicProperty),
                dynamicType = virtualFloppyDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts a Vim50 floppy device backing directly to Vim20, without passing through the
        /// Vim40 type.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualFloppyDeviceBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualFloppyDeviceBackingInfo virtualFloppyDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim20.VirtualFloppyDeviceBackingInfo() 
            { 
                deviceName = virtualFloppyDeviceBackingInfo.deviceName,
                dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo20(virtualFloppyDeviceBackingInfo.dynamicProperty),
                dynamicType = virtualFloppyDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Up-converts a Vim20 floppy device backing to Vim40; the string fields are shared with
        /// the source, while dynamicProperty is rebuilt as a 4.0 array.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualFloppyDeviceBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualFloppyDeviceBackingInfo virtualFloppyDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim40.VirtualFloppyDeviceBackingInfo() 
            { 
                deviceName = virtualFloppyDeviceBackingInfo.deviceName,
                dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo40(virtualFloppyDeviceBackingInfo.dynamicProperty),
                dynamicType = virtualFloppyDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts a Vim50 floppy device backing to Vim40, using the null-guarded dynamicProperty
        /// conversion shared by all these methods.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualFloppyDeviceBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualFloppyDeviceBackingInfo virtualFloppyDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim40.VirtualFloppyDeviceBackingInfo() 
            { 
                deviceName = virtualFloppyDeviceBackingInfo.deviceName,
                dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo40(virtualFloppyDeviceBackingInfo.dynamicProperty),
                dynamicType = virtualFloppyDeviceBackingInfo.dynamicType
            };
        }
        /// <summary>
        /// Up-converts a Vim20 floppy device backing directly to Vim50; Vim50 members not assigned
        /// here keep the values the parameterless constructor gives them.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualFloppyDeviceBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualFloppyDeviceBackingInfo virtualFloppyDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualFloppyDeviceBackingInfo() 
            { 
                deviceName = virtualFloppyDeviceBackingInfo.deviceName,
                dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo50(virtualFloppyDeviceBackingInfo.dynamicProperty),
                dynamicType = virtualFloppyDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts a Vim40 floppy device backing to Vim50, copying deviceName and dynamicType and
        /// rebuilding dynamicProperty for the 5.0 types.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualFloppyDeviceBackingInfo ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualFloppyDeviceBackingInfo virtualFloppyDeviceBackingInfo)
        {
            return new Zalvitec.Vmware.Vim50.VirtualFloppyDeviceBackingInfo() 
            { 
                deviceName = virtualFloppyDeviceBackingInfo.deviceName,
                dynamicProperty = virtualFloppyDeviceBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo50(virtualFloppyDeviceBackingInfo.dynamicProperty),
                dynamicType = virtualFloppyDeviceBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts a Vim40 floppy image backing to Vim20. A file-backed floppy carries a datastore
        /// reference and a fileName instead of a deviceName, so datastore needs its own nested
        /// conversion.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualFloppyImageBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualFloppyImageBackingInfo virtualFloppyImageBackingInfo)
        {
            return new Zalvitec.Vmware.Vim20.VirtualFloppyImageBackingInfo()
            {
                datastore = virtualFloppyImageBackingInfo.datastore == null ? null : ConvertTo20(virtualFloppyImageBackingInfo.datastore),
                fileName = virtualFloppyImageBackingInfo.fileName,
                dynamicProperty = virtualFloppyImageBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo20(virtualFloppyImageBackingInfo.dynamicProperty),
                dynamicType = virtualFloppyImageBackingInfo.dynamicType
            };
        }


        /// <summary>
        /// Converts a Vim50 floppy image backing to Vim20. For example, a source with fileName
        /// "a.flp", a non-null datastore and a null dynamicProperty gives a result with fileName
        /// "a.flp", datastore equal to ConvertTo20 of the source datastore, and dynamicProperty
        /// null.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualFloppyImageBackingInfo ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualFloppyImageBackingInfo virtualFloppyImageBackingInfo)
        {
            return new Zalvitec.Vmware.Vim20.VirtualFloppyImageBackingInfo()
            {
                datastore = virtualFloppyImageBackingInfo.datastore == null ? null : ConvertTo20(virtualFloppyImageBackingInfo.datastore),
                fileName = virtualFloppyImageBackingInfo.fileName,
                dynamicProperty = virtualFloppyImageBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo20(virtualFloppyImageBackingInfo.dynamicProperty),
                dynamicType = virtualFloppyImageBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Up-converts a Vim20 floppy image backing to Vim40, applying the separate null checks on
        /// datastore and dynamicProperty before each nested conversion.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualFloppyImageBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualFloppyImageBackingInfo virtualFloppyImageBackingInfo)
        {
            return new Zalvitec.Vmware.Vim40.VirtualFloppyImageBackingInfo()
            {
                datastore = virtualFloppyImageBackingInfo.datastore == null ? null : ConvertTo40(virtualFloppyImageBackingInfo.datastore),
                fileName = virtualFloppyImageBackingInfo.fileName,
                dynamicProperty = virtualFloppyImageBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo40(virtualFloppyImageBackingInfo.dynamicProperty),
                dynamicType = virtualFloppyImageBackingInfo.dynamicType
            };
        }

        /// <summary>
        /// Converts a Vim50 floppy image backing to Vim40. fileName and dynamicType are copied as
        /// they are, while datastore and dynamicProperty become 4.0 objects through their
        /// converters when present.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualFloppyImageBackingInfo ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualFloppyImageBackingInfo virtualFloppyImageBackingInfo)
        {
            return new Zalvitec.Vmware.Vim40.VirtualFloppyImageBackingInfo()
            {
                datastore = virtualFloppyImageBackingInfo.datastore == null ? null : ConvertTo40(virtualFloppyImageBackingInfo.datastore),
                fileName = virtualFloppyImageBackingInfo.fileName,
                dynamicProperty = virtualFloppyImageBackingInfo.dynamicProperty == null ? null : DynamicPropertyArrayExtensions.ConvertTo40(virtualFloppyImageBackingInfo.dynamicProperty),
                dynamicType = virtualFloppyImageBackingInfo.dynamicType
            };
        }
    }
}
