/*
 * Copies VMware device objects between the Vim20, Vim40 and Vim50 type families, as extension
 * methods named by target family (ConvertTo20, ConvertTo40, ConvertTo50). Every method builds a
 * new target object and assigns it member by member, so the source object is never modified. Each
 * nested reference member is converted by calling the same-named overload on it. Whenever a nested
 * member is null, the result gets null instead. Parallel ports convert into the 40 and 50
 * families, serial ports into each of 20, 40 and 50 from the other two, and USB devices from 40 to
 * 20.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public static partial class VirtualDeviceExtensions
    {
        /// <summary>
        /// Builds a Vim40 parallel port from a Vim20 one. The argument itself is not null-checked,
        /// so passing null throws NullReferenceException at the first member read.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualParallelPort ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualParallelPort virtualParallelPort)
        {
            // Only the members assigned below are carried over; any other member of the target
            // keeps whatever the freshly constructed object starts with.
            Zalvitec.Vmware.Vim40.VirtualParallelPort result = new Zalvitec.Vmware.Vim40.VirtualParallelPort();
            // The null check comes first because calling the ConvertTo40 extension on a null
            // backing would pass null into that overload rather than simply yielding null. The
            // overload that runs is chosen by the compile-time type of backing.
            result.backing = virtualParallelPort.backing == null ? null : virtualParallelPort.backing.ConvertTo40();
            result.deviceInfo = virtualParallelPort.deviceInfo == null ? null : virtualParallelPort.deviceInfo.ConvertTo40();
            result.connectable = virtualParallelPort.connectable == null ? null : virtualParallelPort.connectable.ConvertTo40();
            // controllerKey and controllerKeySpecified are copied as a pair. If the flag were
            // dropped, the target would keep its own initial flag even though the key was copied,
            // so a key of 200 marked as set in the source could be treated as unset in the result.
            result.controllerKey = virtualParallelPort.controllerKey;
            result.controllerKeySpecified = virtualParallelPort.controllerKeySpecified;
            // dynamicProperty is converted through its own ConvertTo40 overload, or left null when
            // the source has none.
            result.dynamicProperty = virtualParallelPort.dynamicProperty == null ? null : virtualParallelPort.dynamicProperty.ConvertTo40();
            // dynamicType, key and unitNumber are plain assignments with no conversion step.
            result.dynamicType = virtualParallelPort.dynamicType;
            result.key = virtualParallelPort.key;
            result.unitNumber = virtualParallelPort.unitNumber;
            // As with the controller key, unitNumber and its Specified flag travel together. A
            // source with unitNumber 3 and the flag true yields a result with 3 and true.
            result.unitNumberSpecified = virtualParallelPort.unitNumberSpecified;
            return result;
        }

        /// <summary>
        /// Same mapping as the Vim20-to-Vim40 overload above, but the source is a Vim50 parallel
        /// port, so nested members resolve to their Vim50-source ConvertTo40 overloads.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualParallelPort ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualParallelPort virtualParallelPort)
        {
            Zalvitec.Vmware.Vim40.VirtualParallelPort result = new Zalvitec.Vmware.Vim40.VirtualParallelPort();
            // For example, a source whose backing is null and whose connectable is set gives a
            // result with a null backing and a converted connectable. Each nested member is
            // handled on its own.
            result.backing = virtualParallelPort.backing == null ? null : virtualParallelPort.backing.ConvertTo40();
            result.deviceInfo = virtualParallelPort.deviceInfo == null ? null : virtualParallelPort.deviceInfo.ConvertTo40();
            result.connectable = virtualParallelPort.connectable == null ? null : virtualParallelPort.connectable.ConvertTo40();
            result.controllerKey = virtualParallelPort.controllerKey;
            result.controllerKeySpecified = virtualParallelPort.controllerKeySpecified;
            result.dynamicProperty = virtualParallelPort.dynamicProperty == null ? null : virtualParallelPort.dynamicProperty.ConvertTo40();
            result.dynamicType = virtualParallelPort.dynamicType;
            result.key = virtualParallelPort.key;
            result.unitNumber = virtualParallelPort.unitNumber;
            result.unitNumberSpecified = virtualParallelPort.unitNumberSpecified;
            return result;
        }

        /// <summary>
        /// Converts a Vim20 parallel port into the Vim50 family. The members and null handling are
        /// the same as the ConvertTo40 overloads, with ConvertTo50 used for each nested member.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualParallelPort ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualParallelPort virtualParallelPort)
        {
            Zalvitec.Vmware.Vim50.VirtualParallelPort result = new Zalvitec.Vmware.Vim50.VirtualParallelPort();
            // Calls the ConvertTo50 overload for the Vim20 backing type, so that overload must
            // exist for this file to compile.
            result.backing = virtualParallelPort.backing == null ? null : virtualParallelPort.backing.ConvertTo50();
            result.deviceInfo = virtualParallelPort.deviceInfo == null ? null : virtualParallelPort.deviceInfo.ConvertTo50();
            result.connectable = virtualParallelPort.connectable == null ? null : virtualParallelPort.connectable.ConvertTo50();
            result.controllerKey = virtualParallelPort.controllerKey;
            result.controllerKeySpecified = virtualParallelPort.controllerKeySpecified;
            result.dynamicProperty = virtualParallelPort.dynamicProperty == null ? null : virtualParallelPort.dynamicProperty.ConvertTo50();
            result.dynamicType = virtualParallelPort.dynamicType;
            result.key = virtualParallelPort.key;
            result.unitNumber = virtualParallelPort.unitNumber;
            result.unitNumberSpecified = virtualParallelPort.unitNumberSpecified;
            return result;
        }

        /// <summary>
        /// Vim40-to-Vim50 counterpart for parallel ports, with the same member list and the same
        /// null rules.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualParallelPort ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualParallelPort virtualParallelPort)
        {
            Zalvitec.Vmware.Vim50.VirtualParallelPort result = new Zalvitec.Vmware.Vim50.VirtualParallelPort();
            // Nested members such as backing, deviceInfo and connectable come back as new Vim50
            // objects from their overloads; the result does not share them with the source.
            result.backing = virtualParallelPort.backing == null ? null : virtualParallelPort.backing.ConvertTo50();
            result.deviceInfo = virtualParallelPort.deviceInfo == null ? null : virtualParallelPort.deviceInfo.ConvertTo50();
            result.connectable = virtualParallelPort.connectable == null ? null : virtualParallelPort.connectable.ConvertTo50();
            result.controllerKey = virtualParallelPort.controllerKey;
            result.controllerKeySpecified = virtualParallelPort.controllerKeySpecified;
            result.dynamicProperty = virtualParallelPort.dynamicProperty == null ? null : virtualParallelPort.dynamicProperty.ConvertTo50();
            result.dynamicType = virtualParallelPort.dynamicType;
            result.key = virtualParallelPort.key;
            result.unitNumber = virtualParallelPort.unitNumber;
            result.unitNumberSpecified = virtualParallelPort.unitNumberSpecified;
            return result;
        }

        /// <summary>
        /// Converts a Vim40 serial port down to Vim20. It copies the same members as the
        /// parallel-port methods plus yieldOnPoll.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualSerialPort ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualSerialPort virtualSerialPort)
        {
            Zalvitec.Vmware.Vim20.VirtualSerialPort result = new Zalvitec.Vmware.Vim20.VirtualSerialPort();
            // The backing is converted by the ConvertTo20 overload for its Vim40 type, and stays
            // null when the source backing is null.
            result.backing = virtualSerialPort.backing == null ? null : virtualSerialPort.backing.ConvertTo20();
            result.deviceInfo = virtualSerialPort.deviceInfo == null ? null : virtualSerialPort.deviceInfo.ConvertTo20();
            result.connectable = virtualSerialPort.connectable == null ? null : virtualSerialPort.connectable.ConvertTo20();
            result.controllerKey = virtualSerialPort.controllerKey;
            result.controllerKeySpecified = virtualSerialPort.controllerKeySpecified;
            // dynamicProperty is converted in the same way, with null preserved.
            result.dynamicProperty = virtualSerialPort.dynamicProperty == null ? null : virtualSerialPort.dynamicProperty.ConvertTo20();
            result.dynamicType = virtualSerialPort.dynamicType;
            result.key = virtualSerialPort.key;
            result.unitNumber = virtualSerialPort.unitNumber;
            result.unitNumberSpecified = virtualSerialPort.unitNumberSpecified;
            // yieldOnPoll is assigned directly with no conversion, so whatever value the source
            // holds appears unchanged in the Vim20 result.
            result.yieldOnPoll = virtualSerialPort.yieldOnPoll;
            return result;
        }

        /// <summary>
        /// Same serial-port mapping as the previous method, but from the Vim50 family into Vim20.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualSerialPort ConvertTo20(this Zalvitec.Vmware.Vim50.VirtualSerialPort virtualSerialPort)
        {
            Zalvitec.Vmware.Vim20.VirtualSerialPort result = new Zalvitec.Vmware.Vim20.VirtualSerialPort();
            // Each of backing, deviceInfo, connectable and dynamicProperty gets its own null
            // check. A source with only deviceInfo set yields a result in which only deviceInfo is
            // non-null among those four.
            result.backing = virtualSerialPort.backing == null ? null : virtualSerialPort.backing.ConvertTo20();
            result.deviceInfo = virtualSerialPort.deviceInfo == null ? null : virtualSerialPort.deviceInfo.ConvertTo20();
            result.connectable = virtualSerialPort.connectable == null ? null : virtualSerialPort.connectable.ConvertTo20();
            result.controllerKey = virtualSerialPort.controllerKey;
            result.controllerKeySpecified = virtualSerialPort.controllerKeySpecified;
            result.dynamicProperty = virtualSerialPort.dynamicProperty == null ? null : virtualSerialPort.dynamicProperty.ConvertTo20();
            result.dynamicType = virtualSerialPort.dynamicType;
            result.key = virtualSerialPort.key;
            result.unitNumber = virtualSerialPort.unitNumber;
            result.unitNumberSpecified = virtualSerialPort.unitNumberSpecified;
            result.yieldOnPoll = virtualSerialPort.yieldOnPoll;
            return result;
        }

        /// <summary>
        /// Converts a Vim20 serial port up to Vim40, copying the same eleven members as the other
        /// serial conversions.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualSerialPort ConvertTo40(this Zalvitec.Vmware.Vim20.VirtualSerialPort virtualSerialPort)
        {
            Zalvitec.Vmware.Vim40.VirtualSerialPort result = new Zalvitec.Vmware.Vim40.VirtualSerialPort();
            result.backing = virtualSerialPort.backing == null ? null : virtualSerialPort.backing.ConvertTo40();
            result.deviceInfo = virtualSerialPort.deviceInfo == null ? null : virtualSerialPort.deviceInfo.ConvertTo40();
            result.connectable = virtualSerialPort.connectable == null ? null : virtualSerialPort.connectable.ConvertTo40();
            // The key and unit-number pairs, including their Specified flags, pass through
            // unchanged in every serial conversion here.
            result.controllerKey = virtualSerialPort.controllerKey;
            result.controllerKeySpecified = virtualSerialPort.controllerKeySpecified;
            result.dynamicProperty = virtualSerialPort.dynamicProperty == null ? null : virtualSerialPort.dynamicProperty.ConvertTo40();
            result.dynamicType = virtualSerialPort.dynamicType;
            result.key = virtualSerialPort.key;
            result.unitNumber = virtualSerialPort.unitNumber;
            result.unitNumberSpecified = virtualSerialPort.unitNumberSpecified;
            // yieldOnPoll is copied here just as in the downward conversions.
            result.yieldOnPoll = virtualSerialPort.yieldOnPoll;
            return result;
        }

        /// <summary>
        /// Vim50-to-Vim40 serial conversion. Combined with the Vim40-to-Vim50 overload below,
        /// converting there and back rebuilds the same listed members, though nested objects are
        /// freshly created each time.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualSerialPort ConvertTo40(this Zalvitec.Vmware.Vim50.VirtualSerialPort virtualSerialPort)
        {
            Zalvitec.Vmware.Vim40.VirtualSerialPort result = new Zalvitec.Vmware.Vim40.VirtualSerialPort();
            // Nested members resolve to the Vim50-source ConvertTo40 overloads.
            result.backing = virtualSerialPort.backing == null ? null : virtualSerialPort.backing.ConvertTo40();
            result.deviceInfo = virtualSerialPort.deviceInfo == null ? null : virtualSerialPort.deviceInfo.ConvertTo40();
            result.connectable = virtualSerialPort.connectable == null ? null : virtualSerialPort.connectable.ConvertTo40();
            result.controllerKey = virtualSerialPort.controllerKey;
            result.controllerKeySpecified = virtualSerialPort.controllerKeySpecified;
            result.dynamicProperty = virtualSerialPort.dynamicProperty == null ? null : virtualSerialPort.dynamicProperty.ConvertTo40();
            result.dynamicType = virtualSerialPort.dynamicType;
            result.key = virtualSerialPort.key;
            result.unitNumber = virtualSerialPort.unitNumber;
            result.unitNumberSpecified = virtualSerialPort.unitNumberSpecified;
            result.yieldOnPoll = virtualSerialPort.yieldOnPoll;
            return result;
        }

        /// <summary>
        /// Converts a Vim20 serial port into the Vim50 family with the same member list and null
        /// handling.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualSerialPort ConvertTo50(this Zalvitec.Vmware.Vim20.VirtualSerialPort virtualSerialPort)
        {
            Zalvitec.Vmware.Vim50.VirtualSerialPort result = new Zalvitec.Vmware.Vim50.VirtualSerialPort();
            // Each nested conversion happens only when its source member is non-null; otherwise
            // the result keeps null for that member.
            result.backing = virtualSerialPort.backing == null ? null : virtualSerialPort.backing.ConvertTo50();
            result.deviceInfo = virtualSerialPort.deviceInfo == null ? null : virtualSerialPort.deviceInfo.ConvertTo50();
            result.connectable = virtualSerialPort.connectable == null ? null : virtualSerialPort.connectable.ConvertTo50();
            result.controllerKey = virtualSerialPort.controllerKey;
            result.controllerKeySpecified = virtualSerialPort.controllerKeySpecified;
            result.dynamicProperty = virtualSerialPort.dynamicProperty == null ? null : virtualSerialPort.dynamicProperty.ConvertTo50();
            result.dynamicType = virtualSerialPort.dynamicType;
            result.key = virtualSerialPort.key;
            result.unitNumber = virtualSerialPort.unitNumber;
            result.unitNumberSpecified = virtualSerialPort.unitNumberSpecified;
            // yieldOnPoll is the only member that serial conversions copy beyond what the
            // parallel-port conversions copy.
            result.yieldOnPoll = virtualSerialPort.yieldOnPoll;
            return result;
        }

        /// <summary>
        /// Vim40-to-Vim50 serial conversion, matching the Vim20-to-Vim50 overload member for
        /// member.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualSerialPort ConvertTo50(this Zalvitec.Vmware.Vim40.VirtualSerialPort virtualSerialPort)
        {
            Zalvitec.Vmware.Vim50.VirtualSerialPort result = new Zalvitec.Vmware.Vim50.VirtualSerialPort();
            // The four nested members each use the ConvertTo50 overload for their Vim40 type.
            result.backing = virtualSerialPort.backing == null ? null : virtualSerialPort.backing.ConvertTo50();
            result.deviceInfo = virtualSerialPort.deviceInfo == null ? null : virtualSerialPort.deviceInfo.ConvertTo50();
            result.connectable = virtualSerialPort.connectable == null ? null : virtualSerialPort.connectable.ConvertTo50();
            result.controllerKey = virtualSerialPort.controllerKey;
            result.controllerKeySpecified = virtualSerialPort.controllerKeySpecified;
            result.dynamicProperty = virtualSerialPort.dynamicProperty == null ? null : virtualSerialPort.dynamicProperty.ConvertTo50();
            result.dynamicType = virtualSerialPort.dynamicType;
            result.key = virtualSerialPort.key;
            result.unitNumber = virtualSerialPort.unitNumber;
            result.unitNumberSpecified = virtualSerialPort.unitNumberSpecified;
            // yieldOnPoll is copied as is, as in every other serial conversion in this class.
            result.yieldOnPoll = virtualSerialPort.yieldOnPoll;
            return result;
        }

        /// <summary>
        /// Converts a Vim40 USB device into the Vim20 family. It copies the same member list as the
        /// parallel-port conversions, with no yieldOnPoll.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.VirtualUSB ConvertTo20(this Zalvitec.Vmware.Vim40.VirtualUSB virtualUsb)
        {
            Zalvitec.Vmware.Vim20.VirtualUSB result = new Zalvitec.Vmware.Vim20.VirtualUSB();
            // backing, deviceInfo, connectable and dynamicProperty each go through their
            // ConvertTo20 overload when non-null and become null otherwise.
            result.backing = virtualUsb.backing == null ? null : virtualUsb.backing.ConvertTo20();
            result.deviceInfo = virtualUsb.deviceInfo == null ? null : virtualUsb.deviceInfo.ConvertTo20();
            result.connectable = virtualUsb.connectable == null ? null : virtualUsb.connectable.ConvertTo20();
            result.controllerKey = virtualUsb.controllerKey;
            result.controllerKeySpecified = virtualUsb.controllerKeySpecified;
            result.dynamicProperty = virtualUsb.dynamicProperty == null ? null : virtualUsb.dynamicProperty.ConvertTo20();
            result.dynamicType = virtualUsb.dynamicType;
            // key, unitNumber and the two Specified flags are value copies, so a source key of
            // 4000 gives a result key of 4000.
            result.key = virtualUsb.key;
            result.unitNumber = virtualUsb.unitNumber;
            result.unitNumberSpecified = virtualUsb.unitNumberSpecified;
            // The returned object is always newly allocated, so callers may change it without
            // affecting the Vim40 source.
            return result;
        }
    }
}
