/*
 * Builds the change specs that recreate a source virtual machine's settings and devices using a
 * target API version's object types (Vim20, Vim40, Vim50). Each config-spec builder copies the
 * name, guest, memory, CPU count and version. It then fills the optional setting groups and hands
 * the device array to a device-spec builder for the source and target versions. Each device
 * builder pairs source and target devices by key: unmatched source devices become add specs, and
 * target devices with no source counterpart become remove specs. Matched disks or network cards
 * whose key is missing from deviceMappings also become removes. With a null target config the
 * result holds only adds, and the source-pass entries always come before the orphan removals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Vmware.Vim20;
using System.Diagnostics.CodeAnalysis;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
	public partial class VMwareVirtualMachineDeviceManager:IVirtualMachineDeviceManager
	{		

		#region VirtualMachineConfigSpec

		#region Manage 4.0
		/// <summary>
		/// Builds a 4.0 config spec from a 5.0 source. targetConfig may be null, and then the
		/// device list is built with no target devices to compare against. Fields other than the
		/// scalar ones are translated by the Convert helpers, because the 5.0 and 4.0 types differ.
		/// </summary>
		private static Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec GetConvertedVmConfigSpec40(VMwareConfig50 sourceConfig, VMwareConfig40 targetConfig, List<int> deviceMappings)
		{
			Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo configInfo = sourceConfig.VMConfig;
			// Only the target's device array is used. A null target turns every source device into
			// an add, and nothing is removed.
			var targetDevices = targetConfig == null ? null : targetConfig.VMConfig.hardware.device;
			// The Specified flags mark memory size and CPU count as present, so both are part of
			// the spec even when the value is zero.
			Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec = new Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec
			{
				annotation = configInfo.annotation,
				guestId = configInfo.guestId,
				memoryMB = configInfo.hardware.memoryMB,
				memoryMBSpecified = true,
				name = configInfo.name,
				numCPUs = configInfo.hardware.numCPU,
				numCPUsSpecified = true,
				version = configInfo.version,				
				deviceChange = GetConvertedVirtualDeviceSpecs40(configInfo.hardware.device, targetDevices, deviceMappings).ToArray()
			};

			// Each optional group is converted only when the source has it. A null group stays
			// unset on the spec, and the helper is never called with null input.
			if (configInfo.files != null)
			{
				ConvertFiles(configInfo, spec);
			}
			if (configInfo.consolePreferences != null)
			{
				ConvertConsolePreference(configInfo, spec);
			}
			if (configInfo.cpuAffinity != null)
			{
				ConvertCpuAffinity(configInfo, spec);
			}
			if (configInfo.cpuAllocation != null)
			{
				ConvertCpuAllocation(configInfo, spec);
			}
			if (configInfo.flags != null)
			{
				ConvertFlags(configInfo, spec);
			}
			if (configInfo.memoryAffinity != null)
			{
				ConvertMemoryAffinity(configInfo, spec);
			}
			if (configInfo.memoryAllocation != null)
			{
				ConvertMemoryAllocation(configInfo, spec);
			}
			if (configInfo.networkShaper != null)
			{
				ConvertNetworkShaper(configInfo, spec);
			}
			if (configInfo.defaultPowerOps != null)
			{
				ConvertDefaultPowerOps(configInfo, spec);
			}
			if (configInfo.tools != null)
			{
				ConvertTools(configInfo, spec);
			}

			// deviceChange is filled inside the initializer, before any optional group is
			// converted.
			return spec;
		}
		#endregion

		#region Manage 5.0
		/// <summary>
		/// Builds a 5.0 config spec from a 2.0 source config. The steps match the 4.0 builder
		/// above, but the device list is converted from Vim20 to Vim50 devices.
		/// </summary>
		private static Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec GetConvertedVmConfigSpec50(VMwareConfig sourceConfig, VMwareConfig50 targetConfig, List<int> deviceMappings)
		{
			Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo configInfo = sourceConfig.VMConfig;
			var targetDevices = targetConfig == null ? null : targetConfig.VMConfig.hardware.device;
			Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec = new Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec
			{
				annotation = configInfo.annotation,
				guestId = configInfo.guestId,
				memoryMB = configInfo.hardware.memoryMB,
				memoryMBSpecified = true,
				name = configInfo.name,
				numCPUs = configInfo.hardware.numCPU,
				numCPUsSpecified = true,
				version = configInfo.version,
				deviceChange = GetConvertedVirtualDeviceSpecs50(configInfo.hardware.device, targetDevices, deviceMappings).ToArray()
			};

			// Same null-guarded conversions as the other cross-version builders. The spec keeps
			// whatever the helpers set and nothing else.
			if (configInfo.files != null)
			{
				ConvertFiles(configInfo, spec);
			}
			if (configInfo.consolePreferences != null)
			{
				ConvertConsolePreference(configInfo, spec);
			}
			if (configInfo.cpuAffinity != null)
			{
				ConvertCpuAffinity(configInfo, spec);
			}
			if (configInfo.cpuAllocation != null)
			{
				ConvertCpuAllocation(configInfo, spec);
			}
			if (configInfo.flags != null)
			{
				ConvertFlags(configInfo, spec);
			}
			if (configInfo.memoryAffinity != null)
			{
				ConvertMemoryAffinity(configInfo, spec);
			}
			if (configInfo.memoryAllocation != null)
			{
				ConvertMemoryAllocation(configInfo, spec);
			}
			if (configInfo.networkShaper != null)
			{
				ConvertNetworkShaper(configInfo, spec);
			}
			if (configInfo.defaultPowerOps != null)
			{
				ConvertDefaultPowerOps(configInfo, spec);
			}
			if (configInfo.tools != null)
			{
				ConvertTools(configInfo, spec);
			}

			return spec;
		}

		/// <summary>
		/// Builds a 5.0 spec from a 5.0 source. The types match, so the optional groups are
		/// assigned directly. The spec therefore refers to the same objects as the source
		/// configInfo, and changing one changes the other. The version string goes to the device
		/// builder along with the devices.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Value comes from prechecked call in GotoNextStep methods")]
		private static Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec GetConvertedVmConfigSpec50(VMwareConfig50 sourceConfig, VMwareConfig50 targetConfig, List<int> deviceMappings)
		{
			Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo configInfo = sourceConfig.VMConfig;
			var targetDevices = targetConfig == null ? null : targetConfig.VMConfig.hardware.device;
			Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec = new Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec
			{
				annotation = configInfo.annotation,
				consolePreferences = configInfo.consolePreferences,
				cpuAffinity = configInfo.cpuAffinity,
				cpuAllocation = configInfo.cpuAllocation,
				files = configInfo.files,
				flags = configInfo.flags,
				guestId = configInfo.guestId,
				memoryAffinity = configInfo.memoryAffinity,
				memoryAllocation = configInfo.memoryAllocation,
				memoryMB = configInfo.hardware.memoryMB,
				memoryMBSpecified = true,
				name = configInfo.name,
				networkShaper = configInfo.networkShaper,
				numCPUs = configInfo.hardware.numCPU,
				numCPUsSpecified = true,
				powerOpInfo = configInfo.defaultPowerOps,
				tools = configInfo.tools,
				version = configInfo.version,
				deviceChange = GetConvertedVirtualDeviceSpecs50(configInfo.version, configInfo.hardware.device, targetDevices, deviceMappings).ToArray()
			};

			// Each HostCpuIdInfo in the feature mask is wrapped in its own spec entry, one entry
			// per source element and in the same order.
			List<Zalvitec.Vmware.Vim50.VirtualMachineCpuIdInfoSpec> virtualMachineCpuIdInfoSpecList = new List<Zalvitec.Vmware.Vim50.VirtualMachineCpuIdInfoSpec>();
			if (configInfo.cpuFeatureMask != null)
			{
				foreach (Zalvitec.Vmware.Vim50.HostCpuIdInfo virtualMachineCpuIdInfo in configInfo.cpuFeatureMask)
				{
					var virtualMachineCpuIdInfoSpec = new Zalvitec.Vmware.Vim50.VirtualMachineCpuIdInfoSpec
					{
						info = virtualMachineCpuIdInfo
					};

					virtualMachineCpuIdInfoSpecList.Add(virtualMachineCpuIdInfoSpec);
				}
			}
			// This is assigned even when the source mask is null, which gives an empty array
			// rather than null.
			spec.cpuFeatureMask = virtualMachineCpuIdInfoSpecList.ToArray();
			// Array.Copy fills a new array of the same length with the same OptionValue
			// references, so the entries themselves are shared with the source.
			spec.extraConfig = new Zalvitec.Vmware.Vim50.OptionValue[configInfo.extraConfig.Length];
			Array.Copy(configInfo.extraConfig, spec.extraConfig, configInfo.extraConfig.Length);
			return spec;
		}

		/// <summary>
		/// Builds a 5.0 config spec from a 4.0 source, using the Convert helpers and 4.0-to-5.0
		/// device conversion.
		/// </summary>
		private static Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec GetConvertedVmConfigSpec50(VMwareConfig40 sourceConfig, VMwareConfig50 targetConfig, List<int> deviceMappings)
		{
			Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo configInfo = sourceConfig.VMConfig;
			var targetDevices = targetConfig == null ? null : targetConfig.VMConfig.hardware.device;
			Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec = new Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec
			{
				annotation = configInfo.annotation,
				guestId = configInfo.guestId,
				memoryMB = configInfo.hardware.memoryMB,
				memoryMBSpecified = true,
				name = configInfo.name,
				numCPUs = configInfo.hardware.numCPU,
				numCPUsSpecified = true,
				version = configInfo.version,
				deviceChange = GetConvertedVirtualDeviceSpecs50(configInfo.hardware.device, targetDevices, deviceMappings).ToArray()
			};

			if (configInfo.files != null)
			{
				ConvertFiles(configInfo, spec);
			}
			if (configInfo.consolePreferences != null)
			{
				ConvertConsolePreference(configInfo, spec);
			}
			if (configInfo.cpuAffinity != null)
			{
				ConvertCpuAffinity(configInfo, spec);
			}
			if (configInfo.cpuAllocation != null)
			{
				ConvertCpuAllocation(configInfo, spec);
			}
			if (configInfo.flags != null)
			{
				ConvertFlags(configInfo, spec);
			}
			if (configInfo.memoryAffinity != null)
			{
				ConvertMemoryAffinity(configInfo, spec);
			}
			if (configInfo.memoryAllocation != null)
			{
				ConvertMemoryAllocation(configInfo, spec);
			}
			if (configInfo.networkShaper != null)
			{
				ConvertNetworkShaper(configInfo, spec);
			}
			if (configInfo.defaultPowerOps != null)
			{
				ConvertDefaultPowerOps(configInfo, spec);
			}
			if (configInfo.tools != null)
			{
				ConvertTools(configInfo, spec);
			}

			return spec;
		}
		#endregion

		#endregion

		#region VirtualDeviceConfigSpec

		#region Manage 2.0
		/// <summary>
		/// Device specs for a 2.0 target from 4.0 source devices. For example, source keys 2000
		/// (disk) and 4000 (NIC), target keys 2000, 4000 and 3000, and deviceMappings [2000] give
		/// this trace: 2000 matches and is mapped, so it is skipped; 4000 matches but is not
		/// mapped, so it becomes a remove; 3000 has no source counterpart, so it becomes a remove.
		/// </summary>
		private static List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec> GetConvertedVirtualDeviceSpecs20(Zalvitec.Vmware.Vim40.VirtualDevice[] sourceVmDevices, Zalvitec.Vmware.Vim20.VirtualDevice[] targetVmDevices, List<int> deviceMappings)
		{
			List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec> specs = new List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec>();
			foreach (Zalvitec.Vmware.Vim40.VirtualDevice vd in sourceVmDevices)
			{
				// A null target array skips the matching, so every source device falls through to
				// the add below.
				if (targetVmDevices != null)
				{
					// This local is the value captured by the Array.Find predicate, which runs
					// right away for this one device.
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim20.VirtualDevice tvd = Array.Find(targetVmDevices,
															 x => x.key == virtualDevice.key);
					if (tvd != null)
					{
						// A matched device is left alone unless it is a disk or Ethernet card,
						// deviceMappings is non-null and the list lacks its key. Only that
						// combination removes it, and a null list keeps every matched device.
						if (!(tvd is Zalvitec.Vmware.Vim20.VirtualDisk ||
							tvd is Zalvitec.Vmware.Vim20.VirtualEthernetCard) ||
							deviceMappings == null || deviceMappings.Contains(tvd.key)) continue;
						// The target's own object is removed and the source device is not added
						// back in its place, so a disk or NIC left out of the mapping disappears
						// from the target.
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(tvd));
						continue;
					}
				}
				// If conversion throws VirtualDeviceNotSupportedException, that device is left out
				// of the spec without any log entry. Other exceptions propagate.
				try
				{
					specs.Add(VMwareVirtualMachineDeviceManager.AddVirtualDevice(vd.ConvertTo20()));
				}
				catch (VirtualDeviceNotSupportedException) { }
			}

			// Second pass: target devices whose key appears on no source device are removed. These
			// specs always come after all the source-pass entries.
			if (targetVmDevices != null)
			{
				foreach (Zalvitec.Vmware.Vim20.VirtualDevice vd in targetVmDevices)
				{
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim40.VirtualDevice svd = Array.Find(sourceVmDevices,
															 x => x.key == virtualDevice.key);
					if (svd == null)
					{
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(vd));
					}
				}
			}
			return specs;
		}

		/// <summary>
		/// Same algorithm as above for 5.0 source devices, including the silent drop of devices
		/// that cannot be converted.
		/// </summary>
		private static List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec> GetConvertedVirtualDeviceSpecs20(Zalvitec.Vmware.Vim50.VirtualDevice[] sourceVmDevices, Zalvitec.Vmware.Vim20.VirtualDevice[] targetVmDevices, List<int> deviceMappings)
		{
			List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec> specs = new List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec>();
			foreach (Zalvitec.Vmware.Vim50.VirtualDevice vd in sourceVmDevices)
			{
				if (targetVmDevices != null)
				{
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim20.VirtualDevice tvd = Array.Find(targetVmDevices,
															 x => x.key == virtualDevice.key);
					if (tvd != null)
					{
						if (!(tvd is Zalvitec.Vmware.Vim20.VirtualDisk ||
							tvd is Zalvitec.Vmware.Vim20.VirtualEthernetCard) ||
							deviceMappings == null || deviceMappings.Contains(tvd.key)) continue;
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(tvd));
						continue;
					}
				}
				try
				{
					specs.Add(VMwareVirtualMachineDeviceManager.AddVirtualDevice(vd.ConvertTo20()));
				}
				catch (VirtualDeviceNotSupportedException) { }
			}

			if (targetVmDevices != null)
			{
				foreach (Zalvitec.Vmware.Vim20.VirtualDevice vd in targetVmDevices)
				{
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim50.VirtualDevice svd = Array.Find(sourceVmDevices,
															 x => x.key == virtualDevice.key);
					if (svd == null)
					{
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(vd));
					}
				}
			}
			return specs;
		}

		/// <summary>
		/// Both sides are Vim20 types, so source devices are added as they are, with no conversion
		/// and no catch.
		/// </summary>
		private static List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec> GetConvertedVirtualDeviceSpecs20(Zalvitec.Vmware.Vim20.VirtualDevice[] sourceVmDevices, Zalvitec.Vmware.Vim20.VirtualDevice[] targetVmDevices, List<int> deviceMappings)
		{
			List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec> specs = new List<Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec>();
			foreach (Zalvitec.Vmware.Vim20.VirtualDevice vd in sourceVmDevices)
			{
				if (targetVmDevices != null)
				{
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim20.VirtualDevice tvd = Array.Find(targetVmDevices,
															 x => x.key == virtualDevice.key);
					if (tvd != null)
					{
						if (!(tvd is Zalvitec.Vmware.Vim20.VirtualDisk ||
							tvd is Zalvitec.Vmware.Vim20.VirtualEthernetCard) ||
							deviceMappings == null || deviceMappings.Contains(tvd.key)) continue;
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(tvd));
						continue;
					}
				}
				specs.Add(VMwareVirtualMachineDeviceManager.AddVirtualDevice(vd));
			}

			if (targetVmDevices != null)
			{
				foreach (Zalvitec.Vmware.Vim20.VirtualDevice vd in targetVmDevices)
				{
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim20.VirtualDevice svd = Array.Find(sourceVmDevices,
															 x => x.key == virtualDevice.key);
					if (svd == null)
					{
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(vd));
					}
				}
			}
			return specs;
		}
		#endregion

		#region Manage 4.0
		/// <summary>
		/// 4.0 target from 2.0 source. Conversion errors are not caught, so one failing device
		/// aborts the whole list.
		/// </summary>
		private static List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec> GetConvertedVirtualDeviceSpecs40(Zalvitec.Vmware.Vim20.VirtualDevice[] sourceVmDevices, Zalvitec.Vmware.Vim40.VirtualDevice[] targetVmDevices, List<int> deviceMappings)
		{
			List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec> specs = new List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec>();
			foreach (Zalvitec.Vmware.Vim20.VirtualDevice vd in sourceVmDevices)
			{
				if (targetVmDevices != null)
				{
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim40.VirtualDevice tvd = Array.Find(targetVmDevices,
															 x => x.key == virtualDevice.key);
					if (tvd != null)
					{
						if (!(tvd is Zalvitec.Vmware.Vim40.VirtualDisk ||
							tvd is Zalvitec.Vmware.Vim40.VirtualEthernetCard) ||
							deviceMappings == null || deviceMappings.Contains(tvd.key)) continue;
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(tvd));
						continue;
					}
				}
				specs.Add(VMwareVirtualMachineDeviceManager.AddVirtualDevice(vd.ConvertTo40()));
			}

			if (targetVmDevices != null)
			{
				foreach (Zalvitec.Vmware.Vim40.VirtualDevice vd in targetVmDevices)
				{
					// Target devices of these seven types are never removed, even when the source
					// has no device with the same key.
					if (vd is Zalvitec.Vmware.Vim40.VirtualMachineVMCIDevice ||
					    vd is Zalvitec.Vmware.Vim40.VirtualMachineVMIROM ||
					    vd is Zalvitec.Vmware.Vim40.VirtualPCIPassthrough ||
					    vd is Zalvitec.Vmware.Vim40.ParaVirtualSCSIController ||
					    vd is Zalvitec.Vmware.Vim40.VirtualLsiLogicSASController ||
					    vd is Zalvitec.Vmware.Vim40.VirtualVmxnet2 ||
					    vd is Zalvitec.Vmware.Vim40.VirtualVmxnet3) continue;
					
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim20.VirtualDevice svd = Array.Find(sourceVmDevices,
															 x => x.key == virtualDevice.key);
					if (svd == null)
					{
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(vd));
					}
				}
			}
			return specs;
		}

		/// <summary>
		/// 4.0 target from 5.0 source. A VirtualDeviceBackingInfoException is logged and the device
		/// is skipped. Any other exception propagates.
		/// </summary>
		private static List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec> GetConvertedVirtualDeviceSpecs40(Zalvitec.Vmware.Vim50.VirtualDevice[] sourceVmDevices, Zalvitec.Vmware.Vim40.VirtualDevice[] targetVmDevices, List<int> deviceMappings)
		{
			List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec> specs = new List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec>();
			foreach (Zalvitec.Vmware.Vim50.VirtualDevice vd in sourceVmDevices)
			{
				if (targetVmDevices != null)
				{
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim40.VirtualDevice tvd = Array.Find(targetVmDevices,
															 x => x.key == virtualDevice.key);
					if (tvd != null)
					{
						if (!(tvd is Zalvitec.Vmware.Vim40.VirtualDisk ||
							tvd is Zalvitec.Vmware.Vim40.VirtualEthernetCard) ||
							deviceMappings == null || deviceMappings.Contains(tvd.key)) continue;
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(tvd));
						continue;
					}
				}
				try
				{
					specs.Add(VMwareVirtualMachineDeviceManager.AddVirtualDevice(vd.ConvertTo40()));
				}
				catch (VirtualDeviceBackingInfoException ex)
				{
					// The message is logged first, then the full exception, and the loop goes on
					// with the next source device.
					Zalvitec.Logging.Logger.Get().WriteError("VMDM Backing info exception: {0}", ex.Message);
					Zalvitec.Logging.Logger.Get().WriteError(ex);
				}
			}

			if (targetVmDevices != null)
			{
				foreach (Zalvitec.Vmware.Vim40.VirtualDevice vd in targetVmDevices)
				{
					if (vd is Zalvitec.Vmware.Vim40.VirtualMachineVMCIDevice ||
					    vd is Zalvitec.Vmware.Vim40.VirtualMachineVMIROM ||
					    vd is Zalvitec.Vmware.Vim40.VirtualPCIPassthrough ||
					    vd is Zalvitec.Vmware.Vim40.ParaVirtualSCSIController ||
					    vd is Zalvitec.Vmware.Vim40.VirtualLsiLogicSASController ||
					    vd is Zalvitec.Vmware.Vim40.VirtualVmxnet2 ||
					    vd is Zalvitec.Vmware.Vim40.VirtualVmxnet3) continue;
					
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim50.VirtualDevice svd = Array.Find(sourceVmDevices,
															 x => x.key == virtualDevice.key);
					if (svd == null)
					{
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(vd));
					}
				}
			}
			return specs;
		}

		/// <summary>
		/// Same-version 4.0 builder. hardwareVersion decides which target-only devices are exempt
		/// from removal.
		/// </summary>
		private static List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec> GetConvertedVirtualDeviceSpecs40(string hardwareVersion, Zalvitec.Vmware.Vim40.VirtualDevice[] sourceVmDevices, Zalvitec.Vmware.Vim40.VirtualDevice[] targetVmDevices, List<int> deviceMappings)
		{
			List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec> specs = new List<Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec>();
			foreach (Zalvitec.Vmware.Vim40.VirtualDevice vd in sourceVmDevices)
			{
				if (targetVmDevices != null)
				{
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim40.VirtualDevice tvd = Array.Find(targetVmDevices,
															 x => x.key == virtualDevice.key);
					if (tvd != null)
					{
						if (!(tvd is Zalvitec.Vmware.Vim40.VirtualDisk ||
							tvd is Zalvitec.Vmware.Vim40.VirtualEthernetCard) ||
							deviceMappings == null || deviceMappings.Contains(tvd.key)) continue;
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(tvd));
						continue;
					}
				}
				// Source and target types match, so the source device object itself goes into the
				// add spec.
				specs.Add(VMwareVirtualMachineDeviceManager.AddVirtualDevice(vd));
			}

			if (targetVmDevices != null)
			{
				foreach (Zalvitec.Vmware.Vim40.VirtualDevice vd in targetVmDevices)
				{
					// A VMCI device in the target is never removed, whatever the hardware version.
					if (vd is Zalvitec.Vmware.Vim40.VirtualMachineVMCIDevice) continue;
					// An exact, case-sensitive match. Only "vmx-04" protects these six types, and
					// for any other value they are removed when the source lacks their key.
					if (hardwareVersion == "vmx-04")
					{
						if (vd is Zalvitec.Vmware.Vim40.VirtualMachineVMIROM ||
						    vd is Zalvitec.Vmware.Vim40.VirtualPCIPassthrough ||
						    vd is Zalvitec.Vmware.Vim40.ParaVirtualSCSIController ||
						    vd is Zalvitec.Vmware.Vim40.VirtualLsiLogicSASController ||
						    vd is Zalvitec.Vmware.Vim40.VirtualVmxnet2 ||
						    vd is Zalvitec.Vmware.Vim40.VirtualVmxnet3) continue;
					}
					
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim40.VirtualDevice svd = Array.Find(sourceVmDevices,
															 x => x.key == virtualDevice.key);
					if (svd == null)
					{
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(vd));
					}
				}
			}
			return specs;
		}
		#endregion

		#region Manage 5.0
		/// <summary>
		/// 5.0 target from 2.0 source. It uses the same skip list as the 4.0 builders, now with
		/// Vim50 types, and conversion errors propagate.
		/// </summary>
		private static List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec> GetConvertedVirtualDeviceSpecs50(Zalvitec.Vmware.Vim20.VirtualDevice[] sourceVmDevices, Zalvitec.Vmware.Vim50.VirtualDevice[] targetVmDevices, List<int> deviceMappings)
		{
			List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec> specs = new List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec>();
			foreach (Zalvitec.Vmware.Vim20.VirtualDevice vd in sourceVmDevices)
			{
				if (targetVmDevices != null)
				{
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim50.VirtualDevice tvd = Array.Find(targetVmDevices,
															 x => x.key == virtualDevice.key);
					if (tvd != null)
					{
						if (!(tvd is Zalvitec.Vmware.Vim50.VirtualDisk ||
							tvd is Zalvitec.Vmware.Vim50.VirtualEthernetCard) ||
							deviceMappings == null || deviceMappings.Contains(tvd.key)) continue;
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(tvd));
						continue;
					}
				}
				specs.Add(VMwareVirtualMachineDeviceManager.AddVirtualDevice(vd.ConvertTo50()));
			}

			if (targetVmDevices != null)
			{
				foreach (Zalvitec.Vmware.Vim50.VirtualDevice vd in targetVmDevices)
				{
					// These seven device types are kept on the target even without a source match.
					if (vd is Zalvitec.Vmware.Vim50.VirtualMachineVMCIDevice ||
					    vd is Zalvitec.Vmware.Vim50.VirtualMachineVMIROM ||
					    vd is Zalvitec.Vmware.Vim50.VirtualPCIPassthrough ||
					    vd is Zalvitec.Vmware.Vim50.ParaVirtualSCSIController ||
					    vd is Zalvitec.Vmware.Vim50.VirtualLsiLogicSASController ||
					    vd is Zalvitec.Vmware.Vim50.VirtualVmxnet2 ||
					    vd is Zalvitec.Vmware.Vim50.VirtualVmxnet3) continue;
					
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim20.VirtualDevice svd = Array.Find(sourceVmDevices,
															 x => x.key == virtualDevice.key);
					if (svd == null)
					{
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(vd));
					}
				}
			}
			return specs;
		}

		/// <summary>
		/// 5.0 target from 4.0 source. The matching, removal and skip-list rules are the same as in
		/// the 2.0 variant.
		/// </summary>
		private static List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec> GetConvertedVirtualDeviceSpecs50(Zalvitec.Vmware.Vim40.VirtualDevice[] sourceVmDevices, Zalvitec.Vmware.Vim50.VirtualDevice[] targetVmDevices, List<int> deviceMappings)
		{
			List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec> specs = new List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec>();
			foreach (Zalvitec.Vmware.Vim40.VirtualDevice vd in sourceVmDevices)
			{
				if (targetVmDevices != null)
				{
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim50.VirtualDevice tvd = Array.Find(targetVmDevices,
															 x => x.key == virtualDevice.key);
					if (tvd != null)
					{
						if (!(tvd is Zalvitec.Vmware.Vim50.VirtualDisk ||
							tvd is Zalvitec.Vmware.Vim50.VirtualEthernetCard) ||
							deviceMappings == null || deviceMappings.Contains(tvd.key)) continue;
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(tvd));
						continue;
					}
				}
				specs.Add(VMwareVirtualMachineDeviceManager.AddVirtualDevice(vd.ConvertTo50()));
			}

			if (targetVmDevices != null)
			{
				foreach (Zalvitec.Vmware.Vim50.VirtualDevice vd in targetVmDevices)
				{
					if (vd is Zalvitec.Vmware.Vim50.VirtualMachineVMCIDevice ||
					    vd is Zalvitec.Vmware.Vim50.VirtualMachineVMIROM ||
					    vd is Zalvitec.Vmware.Vim50.VirtualPCIPassthrough ||
					    vd is Zalvitec.Vmware.Vim50.ParaVirtualSCSIController ||
					    vd is Zalvitec.Vmware.Vim50.VirtualLsiLogicSASController ||
					    vd is Zalvitec.Vmware.Vim50.VirtualVmxnet2 ||
					    vd is Zalvitec.Vmware.Vim50.VirtualVmxnet3) continue;
					
					var virtualDevice = vd;
					Zalvitec.Vmware.Vim40.VirtualDevice svd = Array.Find(sourceVmDevices,
															 x => x.key == virtualDevice.key);
					// Only target devices outside the skip list get here, and they are removed
					// when no source device shares their key.
					if (svd == null)
					{
						specs.Add(VMwareVirtualMachineDeviceManager.RemoveDevice(vd));
					}
				}
			}
			return specs;
		}
		#endregion

		#endregion
	}
}
