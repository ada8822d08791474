/*
 * Deep-copies device config specs by serializing them to memory and reading them back, and
 * converts device objects between three API models: the unqualified types, Vim40 and Vim50. Each
 * converter tests the runtime type of its argument against a fixed list of concrete device types
 * and passes the cast object to the same-named overload for that type. Device types with no
 * counterpart in the target model raise VirtualDeviceNotSupportedException. Anything that matches
 * no entry raises VirtualDeviceException. Both exceptions carry the full name of the runtime type.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.Vmware.Vim20;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	public static partial class VirtualDeviceExtensions
	{
		#region Clone

		/// <summary>
		/// Makes an independent deep copy by serializing the whole object graph and deserializing
		/// it again, so nested objects are new instances and changing the copy leaves the original
		/// untouched. Every object reachable from the spec must be serializable by BinaryFormatter,
		/// or a SerializationException is raised.
		/// </summary>
		public static VirtualDeviceConfigSpec Clone(this VirtualDeviceConfigSpec obj)
		{
			// The buffer lives only for one call and is disposed when the method returns, whether
			// it returns a copy or throws.
			using (var memoryStream = new MemoryStream())
			{
				// No surrogate selector is passed, so standard serialization is used. The Clone
				// state tells any serialization callbacks on the types that the data is only being
				// copied inside the process.
				var formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
				formatter.Serialize(memoryStream, obj);
				// Serialize leaves the position at the end of the written bytes, so the stream is
				// rewound; otherwise Deserialize would start reading at the end of the stream.
				memoryStream.Position = 0;
				// The as cast gives null instead of throwing if the graph does not come back as
				// this type.
				return formatter.Deserialize(memoryStream) as VirtualDeviceConfigSpec;
			}
		}

		/// <summary>
		/// Does the same round trip for the Vim40 spec type. A copy made here is a Vim40 object and
		/// cannot stand in for the other models' specs.
		/// </summary>
		public static Vim40.VirtualDeviceConfigSpec Clone(this Vim40.VirtualDeviceConfigSpec obj)
		{
			using (var memoryStream = new MemoryStream())
			{
				var formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
				formatter.Serialize(memoryStream, obj);
				memoryStream.Position = 0;
				return formatter.Deserialize(memoryStream) as Vim40.VirtualDeviceConfigSpec;
			}
		}

		/// <summary>
		/// Does the same round trip for the Vim50 spec type, with the same serializability
		/// requirement on everything the spec references.
		/// </summary>
		public static Vim50.VirtualDeviceConfigSpec Clone(this Vim50.VirtualDeviceConfigSpec obj)
		{
			using (var memoryStream = new MemoryStream())
			{
				var formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
				formatter.Serialize(memoryStream, obj);
				memoryStream.Position = 0;
				return formatter.Deserialize(memoryStream) as Vim50.VirtualDeviceConfigSpec;
			}
		}

		#endregion

		#region Converters

		/// <summary>
		/// Maps a Vim40 device to the unqualified model. The checks run from top to bottom and the
		/// first match decides the result. Where one listed type derives from another, the derived
		/// type has to come before its base, or it is handled by the base type's overload.
		/// </summary>
		public static VirtualDevice ConvertTo20(this Vim40.VirtualDevice virtualDevice)
		{
			// These two controller types have no mapping into this model, so they are rejected
			// before the general controller checks further down.
			if (virtualDevice is Vim40.ParaVirtualSCSIController) throw new VirtualDeviceNotSupportedException(virtualDevice.GetType().FullName);
			if (virtualDevice is Vim40.VirtualLsiLogicSASController) throw new VirtualDeviceNotSupportedException(virtualDevice.GetType().FullName);
			// Each supported type is cast and passed to the overload for that exact type, so the
			// call resolves at compile time rather than coming back to this dispatcher.
			if (virtualDevice is Vim40.VirtualBusLogicController) return ConvertTo20((Vim40.VirtualBusLogicController) virtualDevice);
			if (virtualDevice is Vim40.VirtualIDEController) return ConvertTo20((Vim40.VirtualIDEController) virtualDevice);
			if (virtualDevice is Vim40.VirtualLsiLogicController) return ConvertTo20((Vim40.VirtualLsiLogicController) virtualDevice);
			if (virtualDevice is Vim40.VirtualPCIController) return ConvertTo20((Vim40.VirtualPCIController) virtualDevice);
			if (virtualDevice is Vim40.VirtualPS2Controller) return ConvertTo20((Vim40.VirtualPS2Controller) virtualDevice);
			if (virtualDevice is Vim40.VirtualSCSIController) return ConvertTo20((Vim40.VirtualSCSIController) virtualDevice);
			if (virtualDevice is Vim40.VirtualSIOController) return ConvertTo20((Vim40.VirtualSIOController) virtualDevice);
			if (virtualDevice is Vim40.VirtualUSBController) return ConvertTo20((Vim40.VirtualUSBController) virtualDevice);
			if (virtualDevice is Vim40.VirtualE1000) return ConvertTo20((Vim40.VirtualE1000) virtualDevice);
			if (virtualDevice is Vim40.VirtualVmxnet) return ConvertTo20((Vim40.VirtualVmxnet) virtualDevice);
			if (virtualDevice is Vim40.VirtualVmxnet2) return ConvertTo20((Vim40.VirtualVmxnet2)virtualDevice);
			if (virtualDevice is Vim40.VirtualVmxnet3) return ConvertTo20((Vim40.VirtualVmxnet3)virtualDevice);
			if (virtualDevice is Vim40.VirtualPCNet32) return ConvertTo20((Vim40.VirtualPCNet32) virtualDevice);
			if (virtualDevice is Vim40.VirtualEnsoniq1371) return ConvertTo20((Vim40.VirtualEnsoniq1371) virtualDevice);
			if (virtualDevice is Vim40.VirtualSoundBlaster16) return ConvertTo20((Vim40.VirtualSoundBlaster16) virtualDevice);
			if (virtualDevice is Vim40.VirtualDisk) return ConvertTo20((Vim40.VirtualDisk) virtualDevice);
			if (virtualDevice is Vim40.VirtualCdrom) return ConvertTo20((Vim40.VirtualCdrom) virtualDevice);
			if (virtualDevice is Vim40.VirtualFloppy) return ConvertTo20((Vim40.VirtualFloppy) virtualDevice);
			if (virtualDevice is Vim40.VirtualKeyboard) return ConvertTo20((Vim40.VirtualKeyboard) virtualDevice);
			if (virtualDevice is Vim40.VirtualMachineVideoCard) return ConvertTo20((Vim40.VirtualMachineVideoCard) virtualDevice);
			if (virtualDevice is Vim40.VirtualParallelPort) return ConvertTo20((Vim40.VirtualParallelPort) virtualDevice);
			if (virtualDevice is Vim40.VirtualSerialPort) return ConvertTo20((Vim40.VirtualSerialPort) virtualDevice);
			if (virtualDevice is Vim40.VirtualUSB) return ConvertTo20((Vim40.VirtualUSB) virtualDevice);
			// The unsupported device types are not grouped together; each throw sits in the list
			// where the type appears, and the order of the list applies to them too.
			if (virtualDevice is Vim40.VirtualPCIPassthrough) throw new VirtualDeviceNotSupportedException(virtualDevice.GetType().FullName);
			if (virtualDevice is Vim40.VirtualSCSIPassthrough) return ConvertTo20((Vim40.VirtualSCSIPassthrough) virtualDevice);
			if (virtualDevice is Vim40.VirtualPointingDevice) return ConvertTo20((Vim40.VirtualPointingDevice) virtualDevice);
			if (virtualDevice is Vim40.VirtualMachineVMCIDevice) throw new VirtualDeviceNotSupportedException(virtualDevice.GetType().FullName);
			if (virtualDevice is Vim40.VirtualMachineVMIROM) throw new VirtualDeviceNotSupportedException(virtualDevice.GetType().FullName);
			// Reached by any device type not listed above. A null argument fails every is test, so
			// GetType here throws NullReferenceException instead of the device exception.
			throw new VirtualDeviceException(virtualDevice.GetType().FullName);
		}

		/// <summary>
		/// Mirrors the Vim40 dispatcher one type at a time for Vim50 devices. It rejects the same
		/// seven types: the two controllers, both passthrough devices except SCSI, the VMCI device
		/// and the VMI ROM.
		/// </summary>
		public static VirtualDevice ConvertTo20(this Vim50.VirtualDevice virtualDevice)
		{
			if (virtualDevice is Vim50.ParaVirtualSCSIController) throw new VirtualDeviceNotSupportedException(virtualDevice.GetType().FullName);
			if (virtualDevice is Vim50.VirtualLsiLogicSASController) throw new VirtualDeviceNotSupportedException(virtualDevice.GetType().FullName);
			if (virtualDevice is Vim50.VirtualBusLogicController) return ConvertTo20((Vim50.VirtualBusLogicController) virtualDevice);
			if (virtualDevice is Vim50.VirtualIDEController) return ConvertTo20((Vim50.VirtualIDEController) virtualDevice);
			if (virtualDevice is Vim50.VirtualLsiLogicController) return ConvertTo20((Vim50.VirtualLsiLogicController) virtualDevice);
			if (virtualDevice is Vim50.VirtualPCIController) return ConvertTo20((Vim50.VirtualPCIController) virtualDevice);
			if (virtualDevice is Vim50.VirtualPS2Controller) return ConvertTo20((Vim50.VirtualPS2Controller) virtualDevice);
			if (virtualDevice is Vim50.VirtualSCSIController) return ConvertTo20((Vim50.VirtualSCSIController) virtualDevice);
			if (virtualDevice is Vim50.VirtualSIOController) return ConvertTo20((Vim50.VirtualSIOController) virtualDevice);
			if (virtualDevice is Vim50.VirtualUSBController) return ConvertTo20((Vim50.VirtualUSBController) virtualDevice);
			if (virtualDevice is Vim50.VirtualE1000) return ConvertTo20((Vim50.VirtualE1000) virtualDevice);
			if (virtualDevice is Vim50.VirtualVmxnet) return ConvertTo20((Vim50.VirtualVmxnet) virtualDevice);
			if (virtualDevice is Vim50.VirtualVmxnet2) return ConvertTo20((Vim50.VirtualVmxnet2)virtualDevice);
			if (virtualDevice is Vim50.VirtualVmxnet3) return ConvertTo20((Vim50.VirtualVmxnet3)virtualDevice);
			if (virtualDevice is Vim50.VirtualPCNet32) return ConvertTo20((Vim50.VirtualPCNet32) virtualDevice);
			if (virtualDevice is Vim50.VirtualEnsoniq1371) return ConvertTo20((Vim50.VirtualEnsoniq1371) virtualDevice);
			if (virtualDevice is Vim50.VirtualSoundBlaster16) return ConvertTo20((Vim50.VirtualSoundBlaster16) virtualDevice);
			if (virtualDevice is Vim50.VirtualDisk) return ConvertTo20((Vim50.VirtualDisk) virtualDevice);
			if (virtualDevice is Vim50.VirtualCdrom) return ConvertTo20((Vim50.VirtualCdrom) virtualDevice);
			if (virtualDevice is Vim50.VirtualFloppy) return ConvertTo20((Vim50.VirtualFloppy) virtualDevice);
			if (virtualDevice is Vim50.VirtualKeyboard) return ConvertTo20((Vim50.VirtualKeyboard) virtualDevice);
			if (virtualDevice is Vim50.VirtualMachineVideoCard) return ConvertTo20((Vim50.VirtualMachineVideoCard) virtualDevice);
			if (virtualDevice is Vim50.VirtualParallelPort) return ConvertTo20((Vim50.VirtualParallelPort) virtualDevice);
			if (virtualDevice is Vim50.VirtualSerialPort) return ConvertTo20((Vim50.VirtualSerialPort) virtualDevice);
			if (virtualDevice is Vim50.VirtualUSB) return ConvertTo20((Vim50.VirtualUSB) virtualDevice);
			if (virtualDevice is Vim50.VirtualPCIPassthrough) throw new VirtualDeviceNotSupportedException(virtualDevice.GetType().FullName);
			if (virtualDevice is Vim50.VirtualSCSIPassthrough) return ConvertTo20((Vim50.VirtualSCSIPassthrough) virtualDevice);
			if (virtualDevice is Vim50.VirtualPointingDevice) return ConvertTo20((Vim50.VirtualPointingDevice) virtualDevice);
			if (virtualDevice is Vim50.VirtualMachineVMCIDevice) throw new VirtualDeviceNotSupportedException(virtualDevice.GetType().FullName);
			if (virtualDevice is Vim50.VirtualMachineVMIROM) throw new VirtualDeviceNotSupportedException(virtualDevice.GetType().FullName);
			throw new VirtualDeviceException(virtualDevice.GetType().FullName);
		}

		/// <summary>
		/// Maps an unqualified-model device to Vim40. This list has no not-supported cases, and
		/// Vmxnet2, Vmxnet3 and the types rejected by the other converters do not appear in it.
		/// Input of those kinds would end at the general exception below.
		/// </summary>
		public static Vim40.VirtualDevice ConvertTo40(this VirtualDevice virtualDevice)
		{
			if (virtualDevice is VirtualBusLogicController) return ConvertTo40((VirtualBusLogicController) virtualDevice);
			if (virtualDevice is VirtualIDEController) return ConvertTo40((VirtualIDEController) virtualDevice);
			if (virtualDevice is VirtualLsiLogicController) return ConvertTo40((VirtualLsiLogicController) virtualDevice);
			if (virtualDevice is VirtualPCIController) return ConvertTo40((VirtualPCIController) virtualDevice);
			if (virtualDevice is VirtualPS2Controller) return ConvertTo40((VirtualPS2Controller) virtualDevice);
			if (virtualDevice is VirtualSCSIController) return ConvertTo40((VirtualSCSIController) virtualDevice);
			if (virtualDevice is VirtualSIOController) return ConvertTo40((VirtualSIOController) virtualDevice);
			if (virtualDevice is VirtualUSBController) return ConvertTo40((VirtualUSBController) virtualDevice);
			if (virtualDevice is VirtualE1000) return ConvertTo40((VirtualE1000) virtualDevice);
			if (virtualDevice is VirtualVmxnet) return ConvertTo40((VirtualVmxnet) virtualDevice);
			if (virtualDevice is VirtualPCNet32) return ConvertTo40((VirtualPCNet32) virtualDevice);
			if (virtualDevice is VirtualEnsoniq1371) return ConvertTo40((VirtualEnsoniq1371) virtualDevice);
			if (virtualDevice is VirtualSoundBlaster16) return ConvertTo40((VirtualSoundBlaster16) virtualDevice);
			if (virtualDevice is VirtualDisk) return ConvertTo40((VirtualDisk) virtualDevice);
			if (virtualDevice is VirtualCdrom) return ConvertTo40((VirtualCdrom) virtualDevice);
			if (virtualDevice is VirtualFloppy) return ConvertTo40((VirtualFloppy) virtualDevice);
			if (virtualDevice is VirtualKeyboard) return ConvertTo40((VirtualKeyboard) virtualDevice);
			if (virtualDevice is VirtualMachineVideoCard) return ConvertTo40((VirtualMachineVideoCard) virtualDevice);
			if (virtualDevice is VirtualParallelPort) return ConvertTo40((VirtualParallelPort) virtualDevice);
			if (virtualDevice is VirtualSerialPort) return ConvertTo40((VirtualSerialPort) virtualDevice);
			if (virtualDevice is VirtualUSB) return ConvertTo40((VirtualUSB) virtualDevice);
			if (virtualDevice is VirtualSCSIPassthrough) return ConvertTo40((VirtualSCSIPassthrough) virtualDevice);
			if (virtualDevice is VirtualPointingDevice) return ConvertTo40((VirtualPointingDevice) virtualDevice);
			// Reached for unlisted types. A null argument also ends here, and GetType then throws
			// NullReferenceException.
			throw new VirtualDeviceException(virtualDevice.GetType().FullName);
		}

		/// <summary>
		/// Maps Vim50 devices to Vim40. Every type listed here converts: paravirtual and SAS
		/// controllers, PCI passthrough, the VMCI device and the VMI ROM all go to their overloads
		/// instead of being rejected.
		/// </summary>
		public static Vim40.VirtualDevice ConvertTo40(this Vim50.VirtualDevice virtualDevice)
		{
			// The paravirtual and SAS controllers are tested before the general SCSI controller
			// check, so they reach their own overloads if they derive from it.
			if (virtualDevice is Vim50.ParaVirtualSCSIController) return ConvertTo40((Vim50.ParaVirtualSCSIController) virtualDevice);
			if (virtualDevice is Vim50.VirtualLsiLogicSASController) return ConvertTo40((Vim50.VirtualLsiLogicSASController) virtualDevice);
			if (virtualDevice is Vim50.VirtualBusLogicController) return ConvertTo40((Vim50.VirtualBusLogicController) virtualDevice);
			if (virtualDevice is Vim50.VirtualIDEController) return ConvertTo40((Vim50.VirtualIDEController) virtualDevice);
			if (virtualDevice is Vim50.VirtualLsiLogicController) return ConvertTo40((Vim50.VirtualLsiLogicController) virtualDevice);
			if (virtualDevice is Vim50.VirtualPCIController) return ConvertTo40((Vim50.VirtualPCIController) virtualDevice);
			if (virtualDevice is Vim50.VirtualPS2Controller) return ConvertTo40((Vim50.VirtualPS2Controller) virtualDevice);
			if (virtualDevice is Vim50.VirtualSCSIController) return ConvertTo40((Vim50.VirtualSCSIController) virtualDevice);
			if (virtualDevice is Vim50.VirtualSIOController) return ConvertTo40((Vim50.VirtualSIOController) virtualDevice);
			if (virtualDevice is Vim50.VirtualUSBController) return ConvertTo40((Vim50.VirtualUSBController) virtualDevice);
			if (virtualDevice is Vim50.VirtualE1000) return ConvertTo40((Vim50.VirtualE1000) virtualDevice);
			// Vmxnet3, then Vmxnet2, is tested before plain Vmxnet, so a derived network adapter
			// gets its own overload instead of the base one.
			if (virtualDevice is Vim50.VirtualVmxnet3) return ConvertTo40((Vim50.VirtualVmxnet3) virtualDevice);
			if (virtualDevice is Vim50.VirtualVmxnet2) return ConvertTo40((Vim50.VirtualVmxnet2) virtualDevice);
			if (virtualDevice is Vim50.VirtualVmxnet) return ConvertTo40((Vim50.VirtualVmxnet) virtualDevice);
			if (virtualDevice is Vim50.VirtualPCNet32) return ConvertTo40((Vim50.VirtualPCNet32) virtualDevice);
			if (virtualDevice is Vim50.VirtualEnsoniq1371) return ConvertTo40((Vim50.VirtualEnsoniq1371) virtualDevice);
			if (virtualDevice is Vim50.VirtualSoundBlaster16) return ConvertTo40((Vim50.VirtualSoundBlaster16) virtualDevice);
			if (virtualDevice is Vim50.VirtualDisk) return ConvertTo40((Vim50.VirtualDisk) virtualDevice);
			if (virtualDevice is Vim50.VirtualCdrom) return ConvertTo40((Vim50.VirtualCdrom) virtualDevice);
			if (virtualDevice is Vim50.VirtualFloppy) return ConvertTo40((Vim50.VirtualFloppy) virtualDevice);
			if (virtualDevice is Vim50.VirtualKeyboard) return ConvertTo40((Vim50.VirtualKeyboard) virtualDevice);
			if (virtualDevice is Vim50.VirtualMachineVideoCard) return ConvertTo40((Vim50.VirtualMachineVideoCard) virtualDevice);
			if (virtualDevice is Vim50.VirtualParallelPort) return ConvertTo40((Vim50.VirtualParallelPort) virtualDevice);
			if (virtualDevice is Vim50.VirtualSerialPort) return ConvertTo40((Vim50.VirtualSerialPort) virtualDevice);
			if (virtualDevice is Vim50.VirtualUSB) return ConvertTo40((Vim50.VirtualUSB) virtualDevice);
			// In this direction PCI passthrough has a converter, while both ConvertTo20 overloads
			// reject it.
			if (virtualDevice is Vim50.VirtualPCIPassthrough) return ConvertTo40((Vim50.VirtualPCIPassthrough) virtualDevice);
			if (virtualDevice is Vim50.VirtualSCSIPassthrough) return ConvertTo40((Vim50.VirtualSCSIPassthrough) virtualDevice);
			if (virtualDevice is Vim50.VirtualPointingDevice) return ConvertTo40((Vim50.VirtualPointingDevice) virtualDevice);
			if (virtualDevice is Vim50.VirtualMachineVMCIDevice) return ConvertTo40((Vim50.VirtualMachineVMCIDevice) virtualDevice);
			if (virtualDevice is Vim50.VirtualMachineVMIROM) return ConvertTo40((Vim50.VirtualMachineVMIROM) virtualDevice);
			// Only types missing from the list reach this line. A null argument throws
			// NullReferenceException from GetType instead.
			throw new VirtualDeviceException(virtualDevice.GetType().FullName);
		}

		#endregion
	}
}
