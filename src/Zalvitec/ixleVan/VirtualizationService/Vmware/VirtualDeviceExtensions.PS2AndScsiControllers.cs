/*
 * Translates PS/2 and SCSI controller device objects between three versions of the Vim object
 * model (20, 40 and 50) by building a fresh object of the target version and filling it member by
 * member. Scalar members are assigned as they are, while nested objects go through the
 * ConvertTo20, ConvertTo40 or ConvertTo50 overload for their own type, so one call can convert a
 * whole object tree. Reference-typed nested members are tested for null first and stay null in the
 * result. The converters keep no state and depend on no call order, so any overload can be called
 * on its own. The same type names appear in several imported namespaces, so every type here is
 * written with its Vim20, Vim40 or Vim50 alias.
 */
using Zalvitec.Vmware.Vim40;
using Zalvitec.Vmware.Vim50;
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	public static partial class VirtualDeviceExtensions
	{
		#region VirtualPS2Controller converters

		/// <summary>
		/// Builds a Vim20 PS/2 controller from a Vim40 one. The argument itself is never
		/// null-checked, so a null receiver throws a NullReferenceException on the first member
		/// read rather than returning null.
		/// </summary>
		public static Vim20.VirtualPS2Controller ConvertTo20(this Vim40.VirtualPS2Controller virtualPS2Controller)
		{
			// backing, deviceInfo, connectable and dynamicProperty are converted only when
			// present. For example, a source whose backing is null but whose deviceInfo is set
			// yields a target with a null backing and a newly converted deviceInfo. The overload
			// used for each nested member is chosen at compile time from the member's declared
			// type, as extension methods are, not from its runtime type.
			return new Vim20.VirtualPS2Controller
			{
				backing = virtualPS2Controller.backing == null ? null : virtualPS2Controller.backing.ConvertTo20(),
				deviceInfo = virtualPS2Controller.deviceInfo == null ? null : virtualPS2Controller.deviceInfo.ConvertTo20(),
				connectable = virtualPS2Controller.connectable == null ? null : virtualPS2Controller.connectable.ConvertTo20(),
				controllerKey = virtualPS2Controller.controllerKey,
				controllerKeySpecified = virtualPS2Controller.controllerKeySpecified,
				dynamicProperty = virtualPS2Controller.dynamicProperty == null ? null : virtualPS2Controller.dynamicProperty.ConvertTo20(),
				dynamicType = virtualPS2Controller.dynamicType,
				key = virtualPS2Controller.key,
				unitNumber = virtualPS2Controller.unitNumber,
				unitNumberSpecified = virtualPS2Controller.unitNumberSpecified,
				busNumber = virtualPS2Controller.busNumber,
				device = virtualPS2Controller.device
			};
		}

		/// <summary>
		/// Same mapping as the Vim40 source overload, applied to a Vim50 source. The Vim20 result
		/// has only the members listed here, so any Vim50 member outside this list is not carried
		/// over.
		/// </summary>
		public static Vim20.VirtualPS2Controller ConvertTo20(this Vim50.VirtualPS2Controller virtualPS2Controller)
		{
			return new Vim20.VirtualPS2Controller
			{
				backing = virtualPS2Controller.backing == null ? null : virtualPS2Controller.backing.ConvertTo20(),
				deviceInfo = virtualPS2Controller.deviceInfo == null ? null : virtualPS2Controller.deviceInfo.ConvertTo20(),
				connectable = virtualPS2Controller.connectable == null ? null : virtualPS2Controller.connectable.ConvertTo20(),
				controllerKey = virtualPS2Controller.controllerKey,
				controllerKeySpecified = virtualPS2Controller.controllerKeySpecified,
				dynamicProperty = virtualPS2Controller.dynamicProperty == null ? null : virtualPS2Controller.dynamicProperty.ConvertTo20(),
				dynamicType = virtualPS2Controller.dynamicType,
				key = virtualPS2Controller.key,
				unitNumber = virtualPS2Controller.unitNumber,
				unitNumberSpecified = virtualPS2Controller.unitNumberSpecified,
				busNumber = virtualPS2Controller.busNumber,
				device = virtualPS2Controller.device
			};
		}

		/// <summary>
		/// Builds a Vim40 PS/2 controller from a Vim20 one. Nested objects are sent to their
		/// ConvertTo40 overloads, and null nested members stay null.
		/// </summary>
		public static Vim40.VirtualPS2Controller ConvertTo40(this Vim20.VirtualPS2Controller virtualPS2Controller)
		{
			// Each value member and its matching Specified flag (controllerKey, unitNumber) are
			// copied as a pair. Copying only one of them would let the target's flag disagree with
			// the value it was taken from.
			return new Vim40.VirtualPS2Controller
			{
				backing = virtualPS2Controller.backing == null ? null : virtualPS2Controller.backing.ConvertTo40(),
				deviceInfo = virtualPS2Controller.deviceInfo == null ? null : virtualPS2Controller.deviceInfo.ConvertTo40(),
				connectable = virtualPS2Controller.connectable == null ? null : virtualPS2Controller.connectable.ConvertTo40(),
				controllerKey = virtualPS2Controller.controllerKey,
				controllerKeySpecified = virtualPS2Controller.controllerKeySpecified,
				dynamicProperty = virtualPS2Controller.dynamicProperty == null ? null : virtualPS2Controller.dynamicProperty.ConvertTo40(),
				dynamicType = virtualPS2Controller.dynamicType,
				key = virtualPS2Controller.key,
				unitNumber = virtualPS2Controller.unitNumber,
				unitNumberSpecified = virtualPS2Controller.unitNumberSpecified,
				busNumber = virtualPS2Controller.busNumber,
				device = virtualPS2Controller.device
			};
		}

		/// <summary>
		/// Builds a Vim40 PS/2 controller from a Vim50 one. The member list is the same as in the
		/// other PS/2 converters, so Vim50 members outside it are not carried into the result.
		/// </summary>
		public static Vim40.VirtualPS2Controller ConvertTo40(this Vim50.VirtualPS2Controller virtualPS2Controller)
		{
			return new Vim40.VirtualPS2Controller
			{
				backing = virtualPS2Controller.backing == null ? null : virtualPS2Controller.backing.ConvertTo40(),
				deviceInfo = virtualPS2Controller.deviceInfo == null ? null : virtualPS2Controller.deviceInfo.ConvertTo40(),
				connectable = virtualPS2Controller.connectable == null ? null : virtualPS2Controller.connectable.ConvertTo40(),
				controllerKey = virtualPS2Controller.controllerKey,
				controllerKeySpecified = virtualPS2Controller.controllerKeySpecified,
				dynamicProperty = virtualPS2Controller.dynamicProperty == null ? null : virtualPS2Controller.dynamicProperty.ConvertTo40(),
				dynamicType = virtualPS2Controller.dynamicType,
				key = virtualPS2Controller.key,
				unitNumber = virtualPS2Controller.unitNumber,
				unitNumberSpecified = virtualPS2Controller.unitNumberSpecified,
				busNumber = virtualPS2Controller.busNumber,
				device = virtualPS2Controller.device
			};
		}

		/// <summary>
		/// Builds a Vim50 PS/2 controller from a Vim20 one. Members are assigned as they are or
		/// through their ConvertTo50 overloads.
		/// </summary>
		public static Vim50.VirtualPS2Controller ConvertTo50(this Vim20.VirtualPS2Controller virtualPS2Controller)
		{
			return new Vim50.VirtualPS2Controller
			{
				backing = virtualPS2Controller.backing == null ? null : virtualPS2Controller.backing.ConvertTo50(),
				deviceInfo = virtualPS2Controller.deviceInfo == null ? null : virtualPS2Controller.deviceInfo.ConvertTo50(),
				connectable = virtualPS2Controller.connectable == null ? null : virtualPS2Controller.connectable.ConvertTo50(),
				controllerKey = virtualPS2Controller.controllerKey,
				controllerKeySpecified = virtualPS2Controller.controllerKeySpecified,
				dynamicProperty = virtualPS2Controller.dynamicProperty == null ? null : virtualPS2Controller.dynamicProperty.ConvertTo50(),
				dynamicType = virtualPS2Controller.dynamicType,
				key = virtualPS2Controller.key,
				unitNumber = virtualPS2Controller.unitNumber,
				unitNumberSpecified = virtualPS2Controller.unitNumberSpecified,
				busNumber = virtualPS2Controller.busNumber,
				device = virtualPS2Controller.device
			};
		}

		/// <summary>
		/// Builds a Vim50 PS/2 controller from a Vim40 one, with the same null handling. A null
		/// nested member stays null, and a present one is converted through its ConvertTo50
		/// overload.
		/// </summary>
		public static Vim50.VirtualPS2Controller ConvertTo50(this Vim40.VirtualPS2Controller virtualPS2Controller)
		{
			return new Vim50.VirtualPS2Controller
			{
				backing = virtualPS2Controller.backing == null ? null : virtualPS2Controller.backing.ConvertTo50(),
				deviceInfo = virtualPS2Controller.deviceInfo == null ? null : virtualPS2Controller.deviceInfo.ConvertTo50(),
				connectable = virtualPS2Controller.connectable == null ? null : virtualPS2Controller.connectable.ConvertTo50(),
				controllerKey = virtualPS2Controller.controllerKey,
				controllerKeySpecified = virtualPS2Controller.controllerKeySpecified,
				dynamicProperty = virtualPS2Controller.dynamicProperty == null ? null : virtualPS2Controller.dynamicProperty.ConvertTo50(),
				dynamicType = virtualPS2Controller.dynamicType,
				key = virtualPS2Controller.key,
				unitNumber = virtualPS2Controller.unitNumber,
				unitNumberSpecified = virtualPS2Controller.unitNumberSpecified,
				busNumber = virtualPS2Controller.busNumber,
				device = virtualPS2Controller.device
			};
		}

		#endregion

		#region VirtualSCSIController converters

		/// <summary>
		/// Builds a Vim20 SCSI controller from a Vim40 one. It copies the common device members as
		/// the PS/2 converters do, plus the SCSI-specific hotAddRemove, scsiCtlrUnitNumber and
		/// sharedBus values. A null receiver throws on the first member read.
		/// </summary>
		public static Vim20.VirtualSCSIController ConvertTo20(this Vim40.VirtualSCSIController virtualSCSIController)
		{
			// hotAddRemove and scsiCtlrUnitNumber travel together with their Specified flags so
			// the target keeps the source's set or unset state. Unlike the nested objects above,
			// sharedBus has no null test and is always passed through its ConvertTo20 overload.
			return new Vim20.VirtualSCSIController
			{
				backing = virtualSCSIController.backing == null ? null : virtualSCSIController.backing.ConvertTo20(),
				deviceInfo = virtualSCSIController.deviceInfo == null ? null : virtualSCSIController.deviceInfo.ConvertTo20(),
				connectable = virtualSCSIController.connectable == null ? null : virtualSCSIController.connectable.ConvertTo20(),
				controllerKey = virtualSCSIController.controllerKey,
				controllerKeySpecified = virtualSCSIController.controllerKeySpecified,
				dynamicProperty = virtualSCSIController.dynamicProperty == null ? null : virtualSCSIController.dynamicProperty.ConvertTo20(),
				dynamicType = virtualSCSIController.dynamicType,
				key = virtualSCSIController.key,
				unitNumber = virtualSCSIController.unitNumber,
				unitNumberSpecified = virtualSCSIController.unitNumberSpecified,
				busNumber = virtualSCSIController.busNumber,
				device = virtualSCSIController.device,
				hotAddRemove = virtualSCSIController.hotAddRemove,
				hotAddRemoveSpecified = virtualSCSIController.hotAddRemoveSpecified,
				scsiCtlrUnitNumber = virtualSCSIController.scsiCtlrUnitNumber,
				scsiCtlrUnitNumberSpecified = virtualSCSIController.scsiCtlrUnitNumberSpecified,
				sharedBus = virtualSCSIController.sharedBus.ConvertTo20()
			};
		}

		/// <summary>
		/// Same SCSI mapping as the Vim40 source overload, applied to a Vim50 source. Only the
		/// members listed here reach the Vim20 result.
		/// </summary>
		public static Vim20.VirtualSCSIController ConvertTo20(this Vim50.VirtualSCSIController virtualSCSIController)
		{
			return new Vim20.VirtualSCSIController
			{
				backing = virtualSCSIController.backing == null ? null : virtualSCSIController.backing.ConvertTo20(),
				deviceInfo = virtualSCSIController.deviceInfo == null ? null : virtualSCSIController.deviceInfo.ConvertTo20(),
				connectable = virtualSCSIController.connectable == null ? null : virtualSCSIController.connectable.ConvertTo20(),
				controllerKey = virtualSCSIController.controllerKey,
				controllerKeySpecified = virtualSCSIController.controllerKeySpecified,
				dynamicProperty = virtualSCSIController.dynamicProperty == null ? null : virtualSCSIController.dynamicProperty.ConvertTo20(),
				dynamicType = virtualSCSIController.dynamicType,
				key = virtualSCSIController.key,
				unitNumber = virtualSCSIController.unitNumber,
				unitNumberSpecified = virtualSCSIController.unitNumberSpecified,
				busNumber = virtualSCSIController.busNumber,
				device = virtualSCSIController.device,
				hotAddRemove = virtualSCSIController.hotAddRemove,
				hotAddRemoveSpecified = virtualSCSIController.hotAddRemoveSpecified,
				scsiCtlrUnitNumber = virtualSCSIController.scsiCtlrUnitNumber,
				scsiCtlrUnitNumberSpecified = virtualSCSIController.scsiCtlrUnitNumberSpecified,
				sharedBus = virtualSCSIController.sharedBus.ConvertTo20()
			};
		}

		/// <summary>
		/// Builds a Vim40 SCSI controller from a Vim20 one, using ConvertTo40 overloads for nested
		/// objects and for sharedBus.
		/// </summary>
		public static Vim40.VirtualSCSIController ConvertTo40(this Vim20.VirtualSCSIController virtualSCSIController)
		{
			// As in the other SCSI converters, a null backing, deviceInfo, connectable or
			// dynamicProperty yields null in the result. sharedBus goes through its converter in
			// every case.
			return new Vim40.VirtualSCSIController
			{
				backing = virtualSCSIController.backing == null ? null : virtualSCSIController.backing.ConvertTo40(),
				deviceInfo = virtualSCSIController.deviceInfo == null ? null : virtualSCSIController.deviceInfo.ConvertTo40(),
				connectable = virtualSCSIController.connectable == null ? null : virtualSCSIController.connectable.ConvertTo40(),
				controllerKey = virtualSCSIController.controllerKey,
				controllerKeySpecified = virtualSCSIController.controllerKeySpecified,
				dynamicProperty = virtualSCSIController.dynamicProperty == null ? null : virtualSCSIController.dynamicProperty.ConvertTo40(),
				dynamicType = virtualSCSIController.dynamicType,
				key = virtualSCSIController.key,
				unitNumber = virtualSCSIController.unitNumber,
				unitNumberSpecified = virtualSCSIController.unitNumberSpecified,
				busNumber = virtualSCSIController.busNumber,
				device = virtualSCSIController.device,
				hotAddRemove = virtualSCSIController.hotAddRemove,
				hotAddRemoveSpecified = virtualSCSIController.hotAddRemoveSpecified,
				scsiCtlrUnitNumber = virtualSCSIController.scsiCtlrUnitNumber,
				scsiCtlrUnitNumberSpecified = virtualSCSIController.scsiCtlrUnitNumberSpecified,
				sharedBus = virtualSCSIController.sharedBus.ConvertTo40()
			};
		}

		#endregion
	}
}
