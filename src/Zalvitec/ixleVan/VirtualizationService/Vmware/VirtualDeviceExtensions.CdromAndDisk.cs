/*
 * Converts CD-ROM and disk device objects between three versions of the virtual machine API types,
 * with one extension method per direction, so a caller holding a device of one version can write,
 * for example, disk.ConvertTo50() to get the other version. Each method builds a fresh target
 * object in an object initializer. Scalar members are copied straight across, and each nested
 * object (backing, device info, connection settings, dynamic properties and, for disks, shares)
 * goes through a ConvertTo method of the same target version. A nested member that is null stays
 * null instead of being converted. The methods are static, use no fields and can be called in any
 * order.
 */
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	public static partial class VirtualDeviceExtensions
	{
		#region Vim20

		/// <summary>
		/// Turns a version 40 CD-ROM into a version 20 one. The receiver must not be null: nothing
		/// checks it, so reading its first member throws NullReferenceException. Example: a CD-ROM
		/// with key 3000, controllerKey 200, unitNumber 1, both Specified flags true and a null
		/// backing yields a version 20 CD-ROM with the same three numbers and flags and a null
		/// backing.
		/// </summary>
		public static Vim20.VirtualCdrom ConvertTo20(this Vim40.VirtualCdrom virtualCdrom)
		{
			// Each nested member is checked for null first, so a missing backing, device info,
			// connection setting or dynamic property list comes out as null instead of being
			// handed to a conversion method.
			var converted = new Vim20.VirtualCdrom
			                	{
			                		backing = virtualCdrom.backing == null ? null : virtualCdrom.backing.ConvertTo20(),
			                		deviceInfo = virtualCdrom.deviceInfo == null ? null : virtualCdrom.deviceInfo.ConvertTo20(),
			                		connectable = virtualCdrom.connectable == null ? null : virtualCdrom.connectable.ConvertTo20(),
			                		controllerKey = virtualCdrom.controllerKey,
			                		controllerKeySpecified = virtualCdrom.controllerKeySpecified,
			                		dynamicProperty =
			                			virtualCdrom.dynamicProperty == null
			                				? null
			                				: virtualCdrom.dynamicProperty.ConvertTo20(),
			                		dynamicType = virtualCdrom.dynamicType,
			                		key = virtualCdrom.key,
			                		unitNumber = virtualCdrom.unitNumber,
			                		unitNumberSpecified = virtualCdrom.unitNumberSpecified
			                	};

			// Nothing in this method writes to the source device; it only reads its members to
			// fill the new object.
			return converted;
		}

		/// <summary>
		/// Same member list and rules as the version 40 overload, read from a version 50 CD-ROM
		/// instead. Only the members named in the initializer are carried over; anything else on
		/// the source object is not read.
		/// </summary>
		public static Vim20.VirtualCdrom ConvertTo20(this Vim50.VirtualCdrom virtualCdrom)
		{
			// controllerKeySpecified and unitNumberSpecified are copied next to their values so
			// each pair keeps saying whether its number was set. For example, unitNumber 0 with
			// unitNumberSpecified false stays marked as not set in the result rather than becoming
			// a set unit 0.
			var converted = new Vim20.VirtualCdrom
			                	{
			                		backing = virtualCdrom.backing == null ? null : virtualCdrom.backing.ConvertTo20(),
			                		deviceInfo = virtualCdrom.deviceInfo == null ? null : virtualCdrom.deviceInfo.ConvertTo20(),
			                		connectable = virtualCdrom.connectable == null ? null : virtualCdrom.connectable.ConvertTo20(),
			                		controllerKey = virtualCdrom.controllerKey,
			                		controllerKeySpecified = virtualCdrom.controllerKeySpecified,
			                		dynamicProperty =
			                			virtualCdrom.dynamicProperty == null
			                				? null
			                				: virtualCdrom.dynamicProperty.ConvertTo20(),
			                		dynamicType = virtualCdrom.dynamicType,
			                		key = virtualCdrom.key,
			                		unitNumber = virtualCdrom.unitNumber,
			                		unitNumberSpecified = virtualCdrom.unitNumberSpecified
			                	};

			return converted;
		}
		#endregion

		#region Vim40

		/// <summary>
		/// Turns a version 20 CD-ROM into a version 40 one. Nested members go through ConvertTo40,
		/// and key and dynamicType are assigned directly, so the result carries the same key as the
		/// source device.
		/// </summary>
		public static Vim40.VirtualCdrom ConvertTo40(this Vim20.VirtualCdrom virtualCdrom)
		{
			// If dynamicProperty is null the result's list is null too, not an empty list, so
			// callers that loop over it must still check for null.
			var converted = new Vim40.VirtualCdrom
			                	{
			                		backing = virtualCdrom.backing == null ? null : virtualCdrom.backing.ConvertTo40(),
			                		deviceInfo = virtualCdrom.deviceInfo == null ? null : virtualCdrom.deviceInfo.ConvertTo40(),
			                		connectable = virtualCdrom.connectable == null ? null : virtualCdrom.connectable.ConvertTo40(),
			                		controllerKey = virtualCdrom.controllerKey,
			                		controllerKeySpecified = virtualCdrom.controllerKeySpecified,
			                		dynamicProperty =
			                			virtualCdrom.dynamicProperty == null
			                				? null
			                				: virtualCdrom.dynamicProperty.ConvertTo40(),
			                		dynamicType = virtualCdrom.dynamicType,
			                		key = virtualCdrom.key,
			                		unitNumber = virtualCdrom.unitNumber,
			                		unitNumberSpecified = virtualCdrom.unitNumberSpecified
			                	};
			return converted;
		}

		/// <summary>
		/// Version 50 to version 40 CD-ROM, built member for member like the other CD-ROM
		/// conversions, with every nested member sent through ConvertTo40.
		/// </summary>
		public static Vim40.VirtualCdrom ConvertTo40(this Vim50.VirtualCdrom virtualCdrom)
		{
			// Every listed member is copied or converted, so the listed scalars match the source
			// exactly.
			var converted = new Vim40.VirtualCdrom
			                	{
			                		backing = virtualCdrom.backing == null ? null : virtualCdrom.backing.ConvertTo40(),
			                		deviceInfo = virtualCdrom.deviceInfo == null ? null : virtualCdrom.deviceInfo.ConvertTo40(),
			                		connectable = virtualCdrom.connectable == null ? null : virtualCdrom.connectable.ConvertTo40(),
			                		controllerKey = virtualCdrom.controllerKey,
			                		controllerKeySpecified = virtualCdrom.controllerKeySpecified,
			                		dynamicProperty =
			                			virtualCdrom.dynamicProperty == null
			                				? null
			                				: virtualCdrom.dynamicProperty.ConvertTo40(),
			                		dynamicType = virtualCdrom.dynamicType,
			                		key = virtualCdrom.key,
			                		unitNumber = virtualCdrom.unitNumber,
			                		unitNumberSpecified = virtualCdrom.unitNumberSpecified
			                	};
			return converted;
		}
		#endregion

		#region Vim50

		/// <summary>
		/// Turns a version 20 CD-ROM into a version 50 one. Example: key 3000, controllerKey 200,
		/// controllerKeySpecified true and unitNumberSpecified false give a version 50 CD-ROM with
		/// key 3000, controllerKey 200 flagged as set, and the unit number flagged as not set.
		/// </summary>
		public static Vim50.VirtualCdrom ConvertTo50(this Vim20.VirtualCdrom virtualCdrom)
		{
			var converted = new Vim50.VirtualCdrom
			                	{
			                		backing = virtualCdrom.backing == null ? null : virtualCdrom.backing.ConvertTo50(),
			                		deviceInfo = virtualCdrom.deviceInfo == null ? null : virtualCdrom.deviceInfo.ConvertTo50(),
			                		connectable = virtualCdrom.connectable == null ? null : virtualCdrom.connectable.ConvertTo50(),
			                		controllerKey = virtualCdrom.controllerKey,
			                		controllerKeySpecified = virtualCdrom.controllerKeySpecified,
			                		dynamicProperty =
			                			virtualCdrom.dynamicProperty == null
			                				? null
			                				: virtualCdrom.dynamicProperty.ConvertTo50(),
			                		dynamicType = virtualCdrom.dynamicType,
			                		key = virtualCdrom.key,
			                		unitNumber = virtualCdrom.unitNumber,
			                		unitNumberSpecified = virtualCdrom.unitNumberSpecified
			                	};
			return converted;
		}

		/// <summary>
		/// Version 40 to version 50 CD-ROM. Because every listed scalar is copied unchanged in both
		/// this method and the version 50 to version 40 one, calling ConvertTo50 and then
		/// ConvertTo40 returns the same key, controllerKey, unitNumber, flags and dynamicType.
		/// </summary>
		public static Vim50.VirtualCdrom ConvertTo50(this Vim40.VirtualCdrom virtualCdrom)
		{
			var converted = new Vim50.VirtualCdrom
			                	{
			                		backing = virtualCdrom.backing == null ? null : virtualCdrom.backing.ConvertTo50(),
			                		deviceInfo = virtualCdrom.deviceInfo == null ? null : virtualCdrom.deviceInfo.ConvertTo50(),
			                		connectable = virtualCdrom.connectable == null ? null : virtualCdrom.connectable.ConvertTo50(),
			                		controllerKey = virtualCdrom.controllerKey,
			                		controllerKeySpecified = virtualCdrom.controllerKeySpecified,
			                		dynamicProperty =
			                			virtualCdrom.dynamicProperty == null
			                				? null
			                				: virtualCdrom.dynamicProperty.ConvertTo50(),
			                		dynamicType = virtualCdrom.dynamicType,
			                		key = virtualCdrom.key,
			                		unitNumber = virtualCdrom.unitNumber,
			                		unitNumberSpecified = virtualCdrom.unitNumberSpecified
			                	};
			return converted;
		}
		#endregion

		#region Vim20

		/// <summary>
		/// Turns a version 40 disk into a version 20 one. It copies the same members as the CD-ROM
		/// conversions plus capacityInKB and shares.
		/// </summary>
		public static Vim20.VirtualDisk ConvertTo20(this Vim40.VirtualDisk virtualDisk)
		{
			// capacityInKB is assigned with no scaling or unit change, so a disk of 1048576 KB is
			// still 1048576 in the result.
			var converted = new Vim20.VirtualDisk
			                	{
			                		backing = virtualDisk.backing == null ? null : virtualDisk.backing.ConvertTo20(),
			                		deviceInfo = virtualDisk.deviceInfo == null ? null : virtualDisk.deviceInfo.ConvertTo20(),
			                		connectable = virtualDisk.connectable == null ? null : virtualDisk.connectable.ConvertTo20(),
			                		controllerKey = virtualDisk.controllerKey,
			                		controllerKeySpecified = virtualDisk.controllerKeySpecified,
			                		dynamicProperty =
			                			virtualDisk.dynamicProperty == null
			                				? null
			                				: virtualDisk.dynamicProperty.ConvertTo20(),
			                		dynamicType = virtualDisk.dynamicType,
			                		key = virtualDisk.key,
			                		unitNumber = virtualDisk.unitNumber,
			                		unitNumberSpecified = virtualDisk.unitNumberSpecified,
			                		capacityInKB = virtualDisk.capacityInKB,
			                		shares = virtualDisk.shares == null ? null : virtualDisk.shares.ConvertTo20()
			                	};

			return converted;
		}

		/// <summary>
		/// Version 50 to version 20 disk, built with the same member list and null rules as the
		/// version 40 disk overload.
		/// </summary>
		public static Vim20.VirtualDisk ConvertTo20(this Vim50.VirtualDisk virtualDisk)
		{
			// shares gets the same null check as the other nested members: a disk with no shares
			// object converts to one with no shares, and a present one goes through ConvertTo20.
			var converted = new Vim20.VirtualDisk
			                	{
			                		backing = virtualDisk.backing == null ? null : virtualDisk.backing.ConvertTo20(),
			                		deviceInfo = virtualDisk.deviceInfo == null ? null : virtualDisk.deviceInfo.ConvertTo20(),
			                		connectable = virtualDisk.connectable == null ? null : virtualDisk.connectable.ConvertTo20(),
			                		controllerKey = virtualDisk.controllerKey,
			                		controllerKeySpecified = virtualDisk.controllerKeySpecified,
			                		dynamicProperty =
			                			virtualDisk.dynamicProperty == null
			                				? null
			                				: virtualDisk.dynamicProperty.ConvertTo20(),
			                		dynamicType = virtualDisk.dynamicType,
			                		key = virtualDisk.key,
			                		unitNumber = virtualDisk.unitNumber,
			                		unitNumberSpecified = virtualDisk.unitNumberSpecified,
			                		capacityInKB = virtualDisk.capacityInKB,
			                		shares = virtualDisk.shares == null ? null : virtualDisk.shares.ConvertTo20()
			                	};

			return converted;
		}
		#endregion

		#region Vim40

		/// <summary>
		/// Turns a version 20 disk into a version 40 one. The receiver must not be null, because
		/// its members are read with no check.
		/// </summary>
		public static Vim40.VirtualDisk ConvertTo40(this Vim20.VirtualDisk virtualDisk)
		{
			// Capacity, key, controller and unit numbers pass through unchanged, so the converted
			// disk still refers to the same controller slot and size as the source.
			var converted = new Vim40.VirtualDisk
			                	{
			                		backing = virtualDisk.backing == null ? null : virtualDisk.backing.ConvertTo40(),
			                		deviceInfo = virtualDisk.deviceInfo == null ? null : virtualDisk.deviceInfo.ConvertTo40(),
			                		connectable = virtualDisk.connectable == null ? null : virtualDisk.connectable.ConvertTo40(),
			                		controllerKey = virtualDisk.controllerKey,
			                		controllerKeySpecified = virtualDisk.controllerKeySpecified,
			                		dynamicProperty =
			                			virtualDisk.dynamicProperty == null
			                				? null
			                				: virtualDisk.dynamicProperty.ConvertTo40(),
			                		dynamicType = virtualDisk.dynamicType,
			                		key = virtualDisk.key,
			                		unitNumber = virtualDisk.unitNumber,
			                		unitNumberSpecified = virtualDisk.unitNumberSpecified,
			                		capacityInKB = virtualDisk.capacityInKB,
			                		shares = virtualDisk.shares == null ? null : virtualDisk.shares.ConvertTo40()
			                	};
			return converted;
		}

		/// <summary>
		/// Version 50 to version 40 disk, with nested members converted through ConvertTo40 and
		/// scalar members copied directly.
		/// </summary>
		public static Vim40.VirtualDisk ConvertTo40(this Vim50.VirtualDisk virtualDisk)
		{
			var converted = new Vim40.VirtualDisk
			                	{
			                		backing = virtualDisk.backing == null ? null : virtualDisk.backing.ConvertTo40(),
			                		deviceInfo = virtualDisk.deviceInfo == null ? null : virtualDisk.deviceInfo.ConvertTo40(),
			                		connectable = virtualDisk.connectable == null ? null : virtualDisk.connectable.ConvertTo40(),
			                		controllerKey = virtualDisk.controllerKey,
			                		controllerKeySpecified = virtualDisk.controllerKeySpecified,
			                		dynamicProperty =
			                			virtualDisk.dynamicProperty == null
			                				? null
			                				: virtualDisk.dynamicProperty.ConvertTo40(),
			                		dynamicType = virtualDisk.dynamicType,
			                		key = virtualDisk.key,
			                		unitNumber = virtualDisk.unitNumber,
			                		unitNumberSpecified = virtualDisk.unitNumberSpecified,
			                		capacityInKB = virtualDisk.capacityInKB,
			                		shares = virtualDisk.shares == null ? null : virtualDisk.shares.ConvertTo40()
			                	};
			return converted;
		}
		#endregion

		#region Vim50

		/// <summary>
		/// Turns a version 20 disk into a version 50 one. Example: a disk with key 2000,
		/// capacityInKB 20971520, a null shares and a non-null backing becomes a version 50 disk
		/// with key 2000, capacityInKB 20971520, null shares and a backing produced by ConvertTo50.
		/// </summary>
		public static Vim50.VirtualDisk ConvertTo50(this Vim20.VirtualDisk virtualDisk)
		{
			var converted = new Vim50.VirtualDisk
			                	{
			                		backing = virtualDisk.backing == null ? null : virtualDisk.backing.ConvertTo50(),
			                		deviceInfo = virtualDisk.deviceInfo == null ? null : virtualDisk.deviceInfo.ConvertTo50(),
			                		connectable = virtualDisk.connectable == null ? null : virtualDisk.connectable.ConvertTo50(),
			                		controllerKey = virtualDisk.controllerKey,
			                		controllerKeySpecified = virtualDisk.controllerKeySpecified,
			                		dynamicProperty =
			                			virtualDisk.dynamicProperty == null
			                				? null
			                				: virtualDisk.dynamicProperty.ConvertTo50(),
			                		dynamicType = virtualDisk.dynamicType,
			                		key = virtualDisk.key,
			                		unitNumber = virtualDisk.unitNumber,
			                		unitNumberSpecified = virtualDisk.unitNumberSpecified,
			                		capacityInKB = virtualDisk.capacityInKB,
			                		shares = virtualDisk.shares == null ? null : virtualDisk.shares.ConvertTo50()
			                	};
			return converted;
		}

		/// <summary>
		/// Version 40 to version 50 disk, the last of the six disk directions. With the version 50
		/// to version 40 method it round-trips capacityInKB, key, controllerKey, unitNumber, both
		/// Specified flags and dynamicType unchanged.
		/// </summary>
		public static Vim50.VirtualDisk ConvertTo50(this Vim40.VirtualDisk virtualDisk)
		{
			// Only the members named here are carried across; adding a member to the device types
			// means adding it to every one of the six disk initializers, or it is dropped in that
			// direction.
			var converted = new Vim50.VirtualDisk
			                	{
			                		backing = virtualDisk.backing == null ? null : virtualDisk.backing.ConvertTo50(),
			                		deviceInfo = virtualDisk.deviceInfo == null ? null : virtualDisk.deviceInfo.ConvertTo50(),
			                		connectable = virtualDisk.connectable == null ? null : virtualDisk.connectable.ConvertTo50(),
			                		controllerKey = virtualDisk.controllerKey,
			                		controllerKeySpecified = virtualDisk.controllerKeySpecified,
			                		dynamicProperty =
			                			virtualDisk.dynamicProperty == null
			                				? null
			                				: virtualDisk.dynamicProperty.ConvertTo50(),
			                		dynamicType = virtualDisk.dynamicType,
			                		key = virtualDisk.key,
			                		unitNumber = virtualDisk.unitNumber,
			                		unitNumberSpecified = virtualDisk.unitNumberSpecified,
			                		capacityInKB = virtualDisk.capacityInKB,
			                		shares = virtualDisk.shares == null ? null : virtualDisk.shares.ConvertTo50()
			                	};
			return converted;
		}
		#endregion
	}
}
