/*
 * Translates VMware VIM USB controller and E1000 network adapter device objects between the 2.0,
 * 4.0 and 5.0 API type sets, so a device read through one API version can be passed to code
 * written against another. Each method builds a fresh target object in one object initializer.
 * Plain values are copied directly. Each nested reference member is passed through the
 * ConvertTo20, ConvertTo40 or ConvertTo50 overload that its static type selects. Null nested
 * members stay null and are not converted, and the methods keep no state of their own, so no call
 * order is needed.
 */
using System;
using Zalvitec.Vmware.Vim50;
using Vim50 = Zalvitec.Vmware.Vim50;
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	public static partial class VirtualDeviceExtensions
	{
		/// <summary>
		/// Convert 4.0 VirtualUSBController to 2.0  VirtualUSBController.
		/// </summary>
		public static Vim20.VirtualUSBController ConvertTo20(this Vim40.VirtualUSBController virtualUSBController)
		{
			// The source itself is not null-checked, so a null receiver makes the first member
			// read throw NullReferenceException. Each nested reference member has its own null
			// guard, so an absent backing, deviceInfo, connectable or dynamicProperty maps to null
			// instead of failing inside its converter. Values travel with their Specified flags: a
			// source with controllerKey 0 and controllerKeySpecified false yields a target with
			// the same 0 and the same false flag.
			var item = new Vim20.VirtualUSBController()
			{
				backing = virtualUSBController.backing == null
					? null
					: virtualUSBController.backing.ConvertTo20(),
				deviceInfo = virtualUSBController.deviceInfo == null
					? null : virtualUSBController.deviceInfo.ConvertTo20(),
				connectable = virtualUSBController.connectable == null
					? null : virtualUSBController.connectable.ConvertTo20(),
				controllerKey = virtualUSBController.controllerKey,
				controllerKeySpecified = virtualUSBController.controllerKeySpecified,
				dynamicProperty = virtualUSBController.dynamicProperty == null ? null : virtualUSBController.dynamicProperty.ConvertTo20(),
				dynamicType = virtualUSBController.dynamicType,
				key = virtualUSBController.key,
				unitNumber = virtualUSBController.unitNumber,
				unitNumberSpecified = virtualUSBController.unitNumberSpecified,
				busNumber = virtualUSBController.busNumber,
				device = virtualUSBController.device,
				autoConnectDevices = virtualUSBController.autoConnectDevices,
				autoConnectDevicesSpecified = virtualUSBController.autoConnectDevicesSpecified
			};
			// Only the members named in the initializer above are filled, so anything else on the
			// 4.0 source is left at the 2.0 type's default in the new object.
			return item;
		}

		/// <summary>
		/// Convert 5.0 VirtualUSBController to 2.0  VirtualUSBController.
		/// </summary>
		public static Vim20.VirtualUSBController ConvertTo20(this Vim50.VirtualUSBController virtualUSBController)
		{
			// This is the same mapping as the 4.0 overload, but the nested calls here resolve to
			// the 5.0-to-2.0 converters for backing, deviceInfo, connectable and dynamicProperty.
			// A change to the field list must be made in both overloads to keep their results
			// alike.
			var item = new Vim20.VirtualUSBController()
			{
				backing = virtualUSBController.backing == null
					? null
					: virtualUSBController.backing.ConvertTo20(),
				deviceInfo = virtualUSBController.deviceInfo == null
					? null : virtualUSBController.deviceInfo.ConvertTo20(),
				connectable = virtualUSBController.connectable == null
					? null : virtualUSBController.connectable.ConvertTo20(),
				controllerKey = virtualUSBController.controllerKey,
				controllerKeySpecified = virtualUSBController.controllerKeySpecified,
				dynamicProperty = virtualUSBController.dynamicProperty == null ? null : virtualUSBController.dynamicProperty.ConvertTo20(),
				dynamicType = virtualUSBController.dynamicType,
				key = virtualUSBController.key,
				unitNumber = virtualUSBController.unitNumber,
				unitNumberSpecified = virtualUSBController.unitNumberSpecified,
				busNumber = virtualUSBController.busNumber,
				device = virtualUSBController.device,
				autoConnectDevices = virtualUSBController.autoConnectDevices,
				autoConnectDevicesSpecified = virtualUSBController.autoConnectDevicesSpecified
			};
			// A 5.0 controller passed here and one passed to the 4.0-to-2.0 overload end up with
			// the same set of 2.0 members, since both copy an identical list.
			return item;
		}

		/// <summary>
		/// Convert 2.0 VirtualUSBController to 4.0  VirtualUSBController.
		/// </summary>
		public static Vim40.VirtualUSBController ConvertTo40(this Vim20.VirtualUSBController virtualUSBController)
		{
			// Raising from 2.0 to 4.0 starts from the same member list. key, busNumber and
			// unitNumber are copied as raw values, so the device keeps its key and slot numbers
			// across the conversion. device and autoConnectDevices are assigned as is, without any
			// conversion call.
			var item = new Vim40.VirtualUSBController()
			{
				backing = virtualUSBController.backing == null
					? null
					: virtualUSBController.backing.ConvertTo40(),
				deviceInfo = virtualUSBController.deviceInfo == null
					? null : virtualUSBController.deviceInfo.ConvertTo40(),
				connectable = virtualUSBController.connectable == null
					? null : virtualUSBController.connectable.ConvertTo40(),
				controllerKey = virtualUSBController.controllerKey,
				controllerKeySpecified = virtualUSBController.controllerKeySpecified,
				dynamicProperty = virtualUSBController.dynamicProperty == null ? null : virtualUSBController.dynamicProperty.ConvertTo40(),
				dynamicType = virtualUSBController.dynamicType,
				key = virtualUSBController.key,
				unitNumber = virtualUSBController.unitNumber,
				unitNumberSpecified = virtualUSBController.unitNumberSpecified,
				busNumber = virtualUSBController.busNumber,
				device = virtualUSBController.device,
				autoConnectDevices = virtualUSBController.autoConnectDevices,
				autoConnectDevicesSpecified = virtualUSBController.autoConnectDevicesSpecified
			};
			// Members the 4.0 type may have that the 2.0 source lacks are not set here and keep
			// the 4.0 type's defaults.
			return item;
		}

		/// <summary>
		/// Convert 5.0 VirtualUSBController to 4.0  VirtualUSBController.
		/// </summary>
		public static Vim40.VirtualUSBController ConvertTo40(this Vim50.VirtualUSBController virtualUSBController)
		{
			// Converting from 5.0 to 4.0, each nested member again picks its converter by static
			// type, here the 5.0-to-4.0 overloads. A null nested member short-circuits before its
			// converter is called.
			var item = new Vim40.VirtualUSBController()
			{
				backing = virtualUSBController.backing == null
					? null
					: virtualUSBController.backing.ConvertTo40(),
				deviceInfo = virtualUSBController.deviceInfo == null
					? null : virtualUSBController.deviceInfo.ConvertTo40(),
				connectable = virtualUSBController.connectable == null
					? null : virtualUSBController.connectable.ConvertTo40(),
				controllerKey = virtualUSBController.controllerKey,
				controllerKeySpecified = virtualUSBController.controllerKeySpecified,
				dynamicProperty = virtualUSBController.dynamicProperty == null ? null : virtualUSBController.dynamicProperty.ConvertTo40(),
				dynamicType = virtualUSBController.dynamicType,
				key = virtualUSBController.key,
				unitNumber = virtualUSBController.unitNumber,
				unitNumberSpecified = virtualUSBController.unitNumberSpecified,
				busNumber = virtualUSBController.busNumber,
				device = virtualUSBController.device,
				autoConnectDevices = virtualUSBController.autoConnectDevices,
				autoConnectDevicesSpecified = virtualUSBController.autoConnectDevicesSpecified
			};
			// Only the listed members are carried from 5.0 to 4.0; no other 5.0 member is written
			// to the result.
			return item;
		}

		/// <summary>
		/// Convert 2.0 VirtualUSBController to 5.0  VirtualUSBController.
		/// </summary>
		public static Vim50.VirtualUSBController ConvertTo50(this Vim20.VirtualUSBController virtualUSBController)
		{
			// Raising from 2.0 to 5.0 skips 4.0 entirely: nested members go straight through their
			// 2.0-to-5.0 converters rather than through ConvertTo40 and then ConvertTo50.
			var item = new Vim50.VirtualUSBController()
			{
				backing = virtualUSBController.backing == null
					? null
					: virtualUSBController.backing.ConvertTo50(),
				deviceInfo = virtualUSBController.deviceInfo == null
					? null : virtualUSBController.deviceInfo.ConvertTo50(),
				connectable = virtualUSBController.connectable == null
					? null : virtualUSBController.connectable.ConvertTo50(),
				controllerKey = virtualUSBController.controllerKey,
				controllerKeySpecified = virtualUSBController.controllerKeySpecified,
				dynamicProperty = virtualUSBController.dynamicProperty == null ? null : virtualUSBController.dynamicProperty.ConvertTo50(),
				dynamicType = virtualUSBController.dynamicType,
				key = virtualUSBController.key,
				unitNumber = virtualUSBController.unitNumber,
				unitNumberSpecified = virtualUSBController.unitNumberSpecified,
				busNumber = virtualUSBController.busNumber,
				device = virtualUSBController.device,
				autoConnectDevices = virtualUSBController.autoConnectDevices,
				autoConnectDevicesSpecified = virtualUSBController.autoConnectDevicesSpecified
			};
			// Members of the 5.0 type outside this list stay at their defaults on the new object.
			return item;
		}

		/// <summary>
		/// Convert 4.0 VirtualUSBController to 5.0  VirtualUSBController.
		/// </summary>
		public static Vim50.VirtualUSBController ConvertTo50(this Vim40.VirtualUSBController virtualUSBController)
		{
			// Converting 4.0 to 5.0 copies the same list. With autoConnectDevices true and
			// autoConnectDevicesSpecified true in the source, both arrive unchanged. A false flag
			// arrives as false alongside whatever autoConnectDevices holds.
			var item = new Vim50.VirtualUSBController()
			{
				backing = virtualUSBController.backing == null
					? null
					: virtualUSBController.backing.ConvertTo50(),
				deviceInfo = virtualUSBController.deviceInfo == null
					? null : virtualUSBController.deviceInfo.ConvertTo50(),
				connectable = virtualUSBController.connectable == null
					? null : virtualUSBController.connectable.ConvertTo50(),
				controllerKey = virtualUSBController.controllerKey,
				controllerKeySpecified = virtualUSBController.controllerKeySpecified,
				dynamicProperty = virtualUSBController.dynamicProperty == null ? null : virtualUSBController.dynamicProperty.ConvertTo50(),
				dynamicType = virtualUSBController.dynamicType,
				key = virtualUSBController.key,
				unitNumber = virtualUSBController.unitNumber,
				unitNumberSpecified = virtualUSBController.unitNumberSpecified,
				busNumber = virtualUSBController.busNumber,
				device = virtualUSBController.device,
				autoConnectDevices = virtualUSBController.autoConnectDevices,
				autoConnectDevicesSpecified = virtualUSBController.autoConnectDevicesSpecified
			};
			// The returned object is a separate instance from the source, so assigning one of its
			// fields does not change the matching field on the source object.
			return item;
		}


		/// <summary>
		/// Convert 4.0 VirtualE1000 to 2.0  VirtualE1000.
		/// </summary>
		public static Vim20.VirtualE1000 ConvertTo20(this Vim40.VirtualE1000 virtualE1000)
		{
			// The E1000 converters handle the shared device members the same way as the USB ones,
			// but replace the controller fields with network fields: addressType, macAddress, and
			// wakeOnLanEnabled with its Specified flag. macAddress and addressType are copied as
			// is, with no check that they agree, so a source address reaches the 2.0 object
			// unchanged.
			var item = new Vim20.VirtualE1000()
			{
				backing = virtualE1000.backing == null
					? null
					: virtualE1000.backing.ConvertTo20(),
				deviceInfo = virtualE1000.deviceInfo == null
					? null : virtualE1000.deviceInfo.ConvertTo20(),
				connectable = virtualE1000.connectable == null
					? null : virtualE1000.connectable.ConvertTo20(),
				controllerKey = virtualE1000.controllerKey,
				controllerKeySpecified = virtualE1000.controllerKeySpecified,
				dynamicProperty = virtualE1000.dynamicProperty == null ? null : virtualE1000.dynamicProperty.ConvertTo20(),
				dynamicType = virtualE1000.dynamicType,
				key = virtualE1000.key,
				unitNumber = virtualE1000.unitNumber,
				unitNumberSpecified = virtualE1000.unitNumberSpecified,
				addressType = virtualE1000.addressType,
				macAddress = virtualE1000.macAddress,
				wakeOnLanEnabled = virtualE1000.wakeOnLanEnabled,
				wakeOnLanEnabledSpecified = virtualE1000.wakeOnLanEnabledSpecified
			};
			// Nothing from the E1000 source outside this list reaches the 2.0 result.
			return item;
		}

		/// <summary>
		/// Convert 5.0 VirtualE1000 to 2.0  VirtualE1000.
		/// </summary>
		public static Vim20.VirtualE1000 ConvertTo20(this Vim50.VirtualE1000 virtualE1000)
		{
			// From 5.0 to 2.0, the nested backing goes through its own 5.0-to-2.0 converter. A
			// null backing stays null, and the adapter is then built without one.
			var item = new Vim20.VirtualE1000()
			{
				backing = virtualE1000.backing == null
					? null
					: virtualE1000.backing.ConvertTo20(),
				deviceInfo = virtualE1000.deviceInfo == null
					? null : virtualE1000.deviceInfo.ConvertTo20(),
				connectable = virtualE1000.connectable == null
					? null : virtualE1000.connectable.ConvertTo20(),
				controllerKey = virtualE1000.controllerKey,
				controllerKeySpecified = virtualE1000.controllerKeySpecified,
				dynamicProperty = virtualE1000.dynamicProperty == null ? null : virtualE1000.dynamicProperty.ConvertTo20(),
				dynamicType = virtualE1000.dynamicType,
				key = virtualE1000.key,
				unitNumber = virtualE1000.unitNumber,
				unitNumberSpecified = virtualE1000.unitNumberSpecified,
				addressType = virtualE1000.addressType,
				macAddress = virtualE1000.macAddress,
				wakeOnLanEnabled = virtualE1000.wakeOnLanEnabled,
				wakeOnLanEnabledSpecified = virtualE1000.wakeOnLanEnabledSpecified
			};
			// As with the 4.0 overload, the result is a separate 2.0 instance with only the listed
			// members set.
			return item;
		}

		/// <summary>
		/// Convert 2.0 VirtualE1000 to 4.0  VirtualE1000.
		/// </summary>
		public static Vim40.VirtualE1000 ConvertTo40(this Vim20.VirtualE1000 virtualE1000)
		{
			// Raising a 2.0 E1000 to 4.0 mirrors the downgrade field for field. wakeOnLanEnabled
			// false with wakeOnLanEnabledSpecified true stays an explicit false together with its
			// true flag.
			var item = new Vim40.VirtualE1000()
			{
				backing = virtualE1000.backing == null
					? null
					: virtualE1000.backing.ConvertTo40(),
				deviceInfo = virtualE1000.deviceInfo == null
					? null : virtualE1000.deviceInfo.ConvertTo40(),
				connectable = virtualE1000.connectable == null
					? null : virtualE1000.connectable.ConvertTo40(),
				controllerKey = virtualE1000.controllerKey,
				controllerKeySpecified = virtualE1000.controllerKeySpecified,
				dynamicProperty = virtualE1000.dynamicProperty == null ? null : virtualE1000.dynamicProperty.ConvertTo40(),
				dynamicType = virtualE1000.dynamicType,
				key = virtualE1000.key,
				unitNumber = virtualE1000.unitNumber,
				unitNumberSpecified = virtualE1000.unitNumberSpecified,
				addressType = virtualE1000.addressType,
				macAddress = virtualE1000.macAddress,
				wakeOnLanEnabled = virtualE1000.wakeOnLanEnabled,
				wakeOnLanEnabledSpecified = virtualE1000.wakeOnLanEnabledSpecified
			};
			// Members the 4.0 adapter type may hold beyond this list keep their defaults on the
			// new object.
			return item;
		}
	}
}
