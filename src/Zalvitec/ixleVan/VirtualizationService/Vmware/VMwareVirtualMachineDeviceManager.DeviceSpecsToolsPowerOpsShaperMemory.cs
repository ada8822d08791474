/*
 * Converts virtual machine configuration between the VIM 2.0, 4.0 and 5.0 object models and builds
 * device-change specs for a target machine. GetConvertedVirtualDeviceSpecs50 compares source and
 * target device arrays by device key and emits add or remove specs through the AddVirtualDevice
 * and RemoveDevice overloads. The Convert* overloads each replace one sub-object of the given
 * config spec with a field-by-field copy of the matching part of the source config info, carrying
 * each value's Specified flag and converting dynamicProperty through ConvertTo40 or ConvertTo50
 * when it is not null. Every method is static and keeps no state of its own; the only shared state
 * is the spec and device objects passed in, which are modified in place.
 */
using System;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public partial class VMwareVirtualMachineDeviceManager : Zalvitec.ixleVan.Facade.Interfaces.IVirtualMachineDeviceManager
    {
        /// <summary>
        /// Returns the 5.0 device-change list that turns the target's device set into the source's,
        /// matching devices by key. The list holds first the entries from the source pass, in
        /// source order, then removals from the target pass, in target order. sourceVmDevices must
        /// not be null, since it is enumerated directly. targetVmDevices may be null, and then
        /// every source device gets an add spec. Example: source keys 100 (disk), 200 and 300,
        /// target keys 100 (disk) and 400, mappings {200}. The result is remove 100, add 200, add
        /// 300, remove 400.
        /// </summary>
        private static System.Collections.Generic.List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec> GetConvertedVirtualDeviceSpecs50(string hardwareVersion, Zalvitec.Vmware.Vim50.VirtualDevice[] sourceVmDevices, Zalvitec.Vmware.Vim50.VirtualDevice[] targetVmDevices, System.Collections.Generic.List<int> deviceMappings)
        {
            System.Collections.Generic.List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec> converted = new System.Collections.Generic.List<Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec>();
            
            foreach (Zalvitec.Vmware.Vim50.VirtualDevice sourceDevice in sourceVmDevices)
            {
                // With no target array there is nothing to match, so control falls through to the
                // add below.
                if (targetVmDevices != null)
                {
                    // The anonymous delegate passed to Array.Find captures this local and compares
                    // each target device's key against it.
                    Zalvitec.Vmware.Vim50.VirtualDevice sourceDeviceReference = sourceDevice;

                    // Array.Find returns the first target with an equal key, so if keys repeat,
                    // later duplicates are never matched.
                    Zalvitec.Vmware.Vim50.VirtualDevice targetDevice = Array.Find<Zalvitec.Vmware.Vim50.VirtualDevice>(targetVmDevices, delegate(Zalvitec.Vmware.Vim50.VirtualDevice x) { return x.key == sourceDeviceReference.key; });

                    if (targetDevice != null)
                    {
                        // Only disks and Ethernet cards present on both sides can be removed in
                        // this pass; any other matched device type is left as it is.
                        if ((targetDevice is Zalvitec.Vmware.Vim50.VirtualDisk) || (targetDevice is Zalvitec.Vmware.Vim50.VirtualEthernetCard))
                        {
                            // A null deviceMappings keeps every matched disk and NIC. A non-null
                            // list removes each matched disk or NIC whose key is not in it; in the
                            // example, key 100 is not in {200}, so it is removed.
                            if (deviceMappings != null && !deviceMappings.Contains(targetDevice.key))
                            {
                                converted.Add(RemoveDevice(targetDevice));
                            }
                        }

                        // Skips the add below, so a device present on both sides never gets an add
                        // spec, even when it is not removed.
                        continue;
                    }
                }
                
                // Reached when the target array is null or holds no device with this key.
                converted.Add(AddVirtualDevice(sourceDevice));
            }

            // This second pass removes target devices whose keys are absent from the source, such
            // as key 400 in the example.
            if (targetVmDevices != null)
            {
                foreach (Zalvitec.Vmware.Vim50.VirtualDevice targetDevice in targetVmDevices)
                {
                    // VMCI devices are never removed by this pass, whatever their key.
                    if (!(targetDevice is Zalvitec.Vmware.Vim50.VirtualMachineVMCIDevice))
                    {
                        // For hardware version "vmx-05", the listed controller, passthrough, VMI
                        // ROM and vmxnet2/vmxnet3 types are skipped, so they get no remove spec
                        // here even when the source lacks their key. The string must match
                        // exactly.
                        if (hardwareVersion == "vmx-05" &&
                            (targetDevice is Zalvitec.Vmware.Vim50.VirtualMachineVMIROM ||
                            targetDevice is Zalvitec.Vmware.Vim50.VirtualPCIPassthrough ||
                            targetDevice is Zalvitec.Vmware.Vim50.ParaVirtualSCSIController ||
                            targetDevice is Zalvitec.Vmware.Vim50.VirtualLsiLogicSASController ||
                            targetDevice is Zalvitec.Vmware.Vim50.VirtualVmxnet2 ||
                            targetDevice is Zalvitec.Vmware.Vim50.VirtualVmxnet3))
                        {
                            continue;
                        }

                        Zalvitec.Vmware.Vim50.VirtualDevice targetDeviceReference = targetDevice;

                        // Same key lookup as the first loop, in the other direction; the first
                        // source device with an equal key counts as a match.
                        Zalvitec.Vmware.Vim50.VirtualDevice sourceDevice = Array.Find<Zalvitec.Vmware.Vim50.VirtualDevice>(sourceVmDevices, delegate(Zalvitec.Vmware.Vim50.VirtualDevice x) { return x.key == targetDeviceReference.key; });

                        // A target device that has a key match in the source needs nothing more,
                        // because the first loop already handled it.
                        if (sourceDevice == null)
                        {
                            converted.Add(RemoveDevice(targetDevice));
                        }
                    }
                }
            }

            return converted;
        }

        /// <summary>
        /// Builds a 2.0 add spec that wraps the given device object itself. fileOperation is always
        /// set to create, but its Specified flag is true only for a VirtualDisk, so only disks
        /// carry the file-create operation.
        /// </summary>
        private static Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec AddVirtualDevice(Zalvitec.Vmware.Vim20.VirtualDevice virtualDevice)
        {
            return new Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec
            {
                operation = Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecOperation.add,
                operationSpecified = true,
                fileOperation = Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecFileOperation.create,
                device = virtualDevice,
                fileOperationSpecified = virtualDevice is Zalvitec.Vmware.Vim20.VirtualDisk
            };
        }

        /// <summary>
        /// 4.0 add spec with the same disk-only file-create rule as the 2.0 overload, plus one
        /// change for video cards.
        /// </summary>
        private static Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec AddVirtualDevice(Zalvitec.Vmware.Vim40.VirtualDevice virtualDevice)
        {
            // For a video card with useAutoDetect set, this clears videoRamSizeInKBSpecified on
            // the caller's device object, not a copy, so the RAM size is no longer flagged as set.
            // Any later use of that device object sees the change.
            if (virtualDevice is Zalvitec.Vmware.Vim40.VirtualMachineVideoCard && ((Zalvitec.Vmware.Vim40.VirtualMachineVideoCard)virtualDevice).useAutoDetect)
            {
                ((Zalvitec.Vmware.Vim40.VirtualMachineVideoCard)virtualDevice).videoRamSizeInKBSpecified = false;
            }

            return new Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec
            {
                operation = Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpecOperation.add,
                operationSpecified = true,
                fileOperation = Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpecFileOperation.create,
                fileOperationSpecified = virtualDevice is Zalvitec.Vmware.Vim40.VirtualDisk,
                device = virtualDevice
            };
        }

        /// <summary>
        /// 5.0 add spec, used by GetConvertedVirtualDeviceSpecs50 for every source device that is
        /// missing from the target or when no target array is given.
        /// </summary>
        private static Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec AddVirtualDevice(Zalvitec.Vmware.Vim50.VirtualDevice virtualDevice)
        {
            // Same auto-detect handling as the 4.0 overload: the caller's video card loses its
            // videoRamSizeInKBSpecified flag.
            if (virtualDevice is Zalvitec.Vmware.Vim50.VirtualMachineVideoCard && ((Zalvitec.Vmware.Vim50.VirtualMachineVideoCard)virtualDevice).useAutoDetect)
            {
                ((Zalvitec.Vmware.Vim50.VirtualMachineVideoCard)virtualDevice).videoRamSizeInKBSpecified = false;
            }

            return new Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec
            {
                operation = Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpecOperation.add,
                operationSpecified = true,
                fileOperation = Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpecFileOperation.create,
                fileOperationSpecified = virtualDevice is Zalvitec.Vmware.Vim50.VirtualDisk,
                device = virtualDevice
            };

        }

        /// <summary>
        /// Builds a 2.0 remove spec for the given device. fileOperation holds create, but
        /// fileOperationSpecified is false, so no file operation is flagged for the removed device.
        /// </summary>
        private static Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec RemoveDevice(Zalvitec.Vmware.Vim20.VirtualDevice virtualDevice)
        {
            return new Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpec
            {
                operation = Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecOperation.remove,
                operationSpecified = true,
                fileOperation = Zalvitec.Vmware.Vim20.VirtualDeviceConfigSpecFileOperation.create,
                fileOperationSpecified = false,
                device = virtualDevice
            };
        }

        /// <summary>
        /// 4.0 remove spec. As in the 2.0 overload, the file operation is present but not flagged
        /// as specified.
        /// </summary>
        private static Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec RemoveDevice(Zalvitec.Vmware.Vim40.VirtualDevice virtualDevice)
        {
            return new Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec
            {
                operation = Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpecOperation.remove,
                operationSpecified = true,
                fileOperation = Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpecFileOperation.create,
                fileOperationSpecified = false,
                device = virtualDevice
            };
        }

        /// <summary>
        /// 5.0 remove spec, used by GetConvertedVirtualDeviceSpecs50 both for unmapped matched
        /// disks and NICs and for target devices absent from the source.
        /// </summary>
        private static Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec RemoveDevice(Zalvitec.Vmware.Vim50.VirtualDevice virtualDevice)
        {
            return new Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpec
            {
                operation = Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpecOperation.remove,
                operationSpecified = true,
                fileOperation = Zalvitec.Vmware.Vim50.VirtualDeviceConfigSpecFileOperation.create,
                fileOperationSpecified = false,
                device = virtualDevice
            };
        }

        /// <summary>
        /// Replaces spec.tools with a new 4.0 object copied from the 2.0 source's tools settings.
        /// Each value keeps its own Specified flag, so a value unset in the source stays unset.
        /// sourceVmConfigInfo.tools is read without a null check, so a null tools object throws
        /// NullReferenceException.
        /// </summary>
        private static void ConvertTools(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            spec.tools = new Zalvitec.Vmware.Vim40.ToolsConfigInfo
            {
                afterPowerOn = sourceVmConfigInfo.tools.afterPowerOn,
                afterPowerOnSpecified = sourceVmConfigInfo.tools.afterPowerOnSpecified,
                afterResume = sourceVmConfigInfo.tools.afterResume,
                afterResumeSpecified = sourceVmConfigInfo.tools.afterResumeSpecified,
                beforeGuestReboot = sourceVmConfigInfo.tools.beforeGuestReboot,
                beforeGuestRebootSpecified = sourceVmConfigInfo.tools.beforeGuestRebootSpecified,
                beforeGuestShutdown = sourceVmConfigInfo.tools.beforeGuestShutdown,
                beforeGuestShutdownSpecified = sourceVmConfigInfo.tools.beforeGuestShutdownSpecified,
                beforeGuestStandby = sourceVmConfigInfo.tools.beforeGuestStandby,
                beforeGuestStandbySpecified = sourceVmConfigInfo.tools.beforeGuestStandbySpecified,
                dynamicProperty = (sourceVmConfigInfo.tools.dynamicProperty == null ? null : sourceVmConfigInfo.tools.dynamicProperty.ConvertTo40()),
                dynamicType = sourceVmConfigInfo.tools.dynamicType,
                toolsVersion = sourceVmConfigInfo.tools.toolsVersion,
                toolsVersionSpecified = sourceVmConfigInfo.tools.toolsVersionSpecified
            };
        }

        /// <summary>
        /// Same copy as the 2.0-to-4.0 overload, but builds a 5.0 ToolsConfigInfo and converts
        /// dynamicProperty with ConvertTo50.
        /// </summary>
        private static void ConvertTools(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
        {
            spec.tools = new Zalvitec.Vmware.Vim50.ToolsConfigInfo
            {
                afterPowerOn = sourceVmConfigInfo.tools.afterPowerOn,
                afterPowerOnSpecified = sourceVmConfigInfo.tools.afterPowerOnSpecified,
                afterResume = sourceVmConfigInfo.tools.afterResume,
                afterResumeSpecified = sourceVmConfigInfo.tools.afterResumeSpecified,
                beforeGuestReboot = sourceVmConfigInfo.tools.beforeGuestReboot,
                beforeGuestRebootSpecified = sourceVmConfigInfo.tools.beforeGuestRebootSpecified,
                beforeGuestShutdown = sourceVmConfigInfo.tools.beforeGuestShutdown,
                beforeGuestShutdownSpecified = sourceVmConfigInfo.tools.beforeGuestShutdownSpecified,
                beforeGuestStandby = sourceVmConfigInfo.tools.beforeGuestStandby,
                beforeGuestStandbySpecified = sourceVmConfigInfo.tools.beforeGuestStandbySpecified,
                dynamicProperty = (sourceVmConfigInfo.tools.dynamicProperty == null ? null : sourceVmConfigInfo.tools.dynamicProperty.ConvertTo50()),
                dynamicType = sourceVmConfigInfo.tools.dynamicType,
                toolsVersion = sourceVmConfigInfo.tools.toolsVersion,
                toolsVersionSpecified = sourceVmConfigInfo.tools.toolsVersionSpecified
            };
        }

        /// <summary>
        /// 4.0-to-5.0 variant. Any earlier tools object on spec is discarded, not merged.
        /// </summary>
        private static void ConvertTools(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
        {
            spec.tools = new Zalvitec.Vmware.Vim50.ToolsConfigInfo
            {
                afterPowerOn = sourceVmConfigInfo.tools.afterPowerOn,
                afterPowerOnSpecified = sourceVmConfigInfo.tools.afterPowerOnSpecified,
                afterResume = sourceVmConfigInfo.tools.afterResume,
                afterResumeSpecified = sourceVmConfigInfo.tools.afterResumeSpecified,
                beforeGuestReboot = sourceVmConfigInfo.tools.beforeGuestReboot,
                beforeGuestRebootSpecified = sourceVmConfigInfo.tools.beforeGuestRebootSpecified,
                beforeGuestShutdown = sourceVmConfigInfo.tools.beforeGuestShutdown,
                beforeGuestShutdownSpecified = sourceVmConfigInfo.tools.beforeGuestShutdownSpecified,
                beforeGuestStandby = sourceVmConfigInfo.tools.beforeGuestStandby,
                beforeGuestStandbySpecified = sourceVmConfigInfo.tools.beforeGuestStandbySpecified,
                dynamicProperty = (sourceVmConfigInfo.tools.dynamicProperty == null ? null : sourceVmConfigInfo.tools.dynamicProperty.ConvertTo50()),
                dynamicType = sourceVmConfigInfo.tools.dynamicType,
                toolsVersion = sourceVmConfigInfo.tools.toolsVersion,
                toolsVersionSpecified = sourceVmConfigInfo.tools.toolsVersionSpecified
            };
        }

        /// <summary>
        /// Replaces spec.powerOpInfo with a 4.0 object copied from the source's defaultPowerOps.
        /// The power-off, reset, suspend and standby fields are assigned directly, with no
        /// Specified flags, and defaultPowerOps must not be null.
        /// </summary>
        private static void ConvertDefaultPowerOps(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            spec.powerOpInfo = new Zalvitec.Vmware.Vim40.VirtualMachineDefaultPowerOpInfo
            {
                defaultPowerOffType = sourceVmConfigInfo.defaultPowerOps.defaultPowerOffType,
                defaultResetType = sourceVmConfigInfo.defaultPowerOps.defaultResetType,
                defaultSuspendType = sourceVmConfigInfo.defaultPowerOps.defaultSuspendType,
                dynamicProperty = (sourceVmConfigInfo.defaultPowerOps.dynamicProperty == null ? null : sourceVmConfigInfo.defaultPowerOps.dynamicProperty.ConvertTo40()),
                dynamicType = sourceVmConfigInfo.defaultPowerOps.dynamicType,
                powerOffType = sourceVmConfigInfo.defaultPowerOps.powerOffType,
                resetType = sourceVmConfigInfo.defaultPowerOps.resetType,
                standbyAction = sourceVmConfigInfo.defaultPowerOps.standbyAction,
                suspendType = sourceVmConfigInfo.defaultPowerOps.suspendType
            };
        }

        /// <summary>
        /// 2.0-to-5.0 variant of the default power-operation copy, with dynamicProperty converted
        /// by ConvertTo50 when present.
        /// </summary>
        private static void ConvertDefaultPowerOps(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
        {
            spec.powerOpInfo = new Zalvitec.Vmware.Vim50.VirtualMachineDefaultPowerOpInfo
            {
                defaultPowerOffType = sourceVmConfigInfo.defaultPowerOps.defaultPowerOffType,
                defaultResetType = sourceVmConfigInfo.defaultPowerOps.defaultResetType,
                defaultSuspendType = sourceVmConfigInfo.defaultPowerOps.defaultSuspendType,
                dynamicProperty = (sourceVmConfigInfo.defaultPowerOps.dynamicProperty == null ? null : sourceVmConfigInfo.defaultPowerOps.dynamicProperty.ConvertTo50()),
                dynamicType = sourceVmConfigInfo.defaultPowerOps.dynamicType,
                powerOffType = sourceVmConfigInfo.defaultPowerOps.powerOffType,
                resetType = sourceVmConfigInfo.defaultPowerOps.resetType,
                standbyAction = sourceVmConfigInfo.defaultPowerOps.standbyAction,
                suspendType = sourceVmConfigInfo.defaultPowerOps.suspendType
            };
        }

        /// <summary>
        /// 4.0-to-5.0 variant. As in the other overloads, a null dynamicProperty stays null rather
        /// than becoming an empty array.
        /// </summary>
        private static void ConvertDefaultPowerOps(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
        {
            spec.powerOpInfo = new Zalvitec.Vmware.Vim50.VirtualMachineDefaultPowerOpInfo
            {
                defaultPowerOffType = sourceVmConfigInfo.defaultPowerOps.defaultPowerOffType,
                defaultResetType = sourceVmConfigInfo.defaultPowerOps.defaultResetType,
                defaultSuspendType = sourceVmConfigInfo.defaultPowerOps.defaultSuspendType,
                dynamicProperty = (sourceVmConfigInfo.defaultPowerOps.dynamicProperty == null ? null : sourceVmConfigInfo.defaultPowerOps.dynamicProperty.ConvertTo50()),
                dynamicType = sourceVmConfigInfo.defaultPowerOps.dynamicType,
                powerOffType = sourceVmConfigInfo.defaultPowerOps.powerOffType,
                resetType = sourceVmConfigInfo.defaultPowerOps.resetType,
                standbyAction = sourceVmConfigInfo.defaultPowerOps.standbyAction,
                suspendType = sourceVmConfigInfo.defaultPowerOps.suspendType
            };
        }

        /// <summary>
        /// Replaces spec.networkShaper with a 4.0 copy of the source's traffic-shaping settings.
        /// Average rate, peak rate, burst size and enabled each carry their Specified flag
        /// unchanged, so an unset source value stays unset in the spec. networkShaper must not be
        /// null.
        /// </summary>
        private static void ConvertNetworkShaper(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            spec.networkShaper = new Zalvitec.Vmware.Vim40.VirtualMachineNetworkShaperInfo
            {
                averageBps = sourceVmConfigInfo.networkShaper.averageBps,
                averageBpsSpecified = sourceVmConfigInfo.networkShaper.averageBpsSpecified,
                burstSize = sourceVmConfigInfo.networkShaper.burstSize,
                burstSizeSpecified = sourceVmConfigInfo.networkShaper.burstSizeSpecified,
                dynamicProperty = (sourceVmConfigInfo.networkShaper.dynamicProperty == null ? null : sourceVmConfigInfo.networkShaper.dynamicProperty.ConvertTo40()),
                dynamicType = sourceVmConfigInfo.networkShaper.dynamicType,
                enabled = sourceVmConfigInfo.networkShaper.enabled,
                enabledSpecified = sourceVmConfigInfo.networkShaper.enabledSpecified,
                peakBps = sourceVmConfigInfo.networkShaper.peakBps,
                peakBpsSpecified = sourceVmConfigInfo.networkShaper.peakBpsSpecified
            };
        }

        /// <summary>
        /// 2.0-to-5.0 variant of the network shaper copy.
        /// </summary>
        private static void ConvertNetworkShaper(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
        {
            spec.networkShaper = new Zalvitec.Vmware.Vim50.VirtualMachineNetworkShaperInfo
            {
                averageBps = sourceVmConfigInfo.networkShaper.averageBps,
                averageBpsSpecified = sourceVmConfigInfo.networkShaper.averageBpsSpecified,
                burstSize = sourceVmConfigInfo.networkShaper.burstSize,
                burstSizeSpecified = sourceVmConfigInfo.networkShaper.burstSizeSpecified,
                dynamicProperty = (sourceVmConfigInfo.networkShaper.dynamicProperty == null ? null : sourceVmConfigInfo.networkShaper.dynamicProperty.ConvertTo50()),
                dynamicType = sourceVmConfigInfo.networkShaper.dynamicType,
                enabled = sourceVmConfigInfo.networkShaper.enabled,
                enabledSpecified = sourceVmConfigInfo.networkShaper.enabledSpecified,
                peakBps = sourceVmConfigInfo.networkShaper.peakBps,
                peakBpsSpecified = sourceVmConfigInfo.networkShaper.peakBpsSpecified
            };
        }

        /// <summary>
        /// 4.0-to-5.0 variant. The spec's previous networkShaper, if any, is overwritten.
        /// </summary>
        private static void ConvertNetworkShaper(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
        {
            spec.networkShaper = new Zalvitec.Vmware.Vim50.VirtualMachineNetworkShaperInfo
            {
                averageBps = sourceVmConfigInfo.networkShaper.averageBps,
                averageBpsSpecified = sourceVmConfigInfo.networkShaper.averageBpsSpecified,
                burstSize = sourceVmConfigInfo.networkShaper.burstSize,
                burstSizeSpecified = sourceVmConfigInfo.networkShaper.burstSizeSpecified,
                dynamicProperty = (sourceVmConfigInfo.networkShaper.dynamicProperty == null ? null : sourceVmConfigInfo.networkShaper.dynamicProperty.ConvertTo50()),
                dynamicType = sourceVmConfigInfo.networkShaper.dynamicType,
                enabled = sourceVmConfigInfo.networkShaper.enabled,
                enabledSpecified = sourceVmConfigInfo.networkShaper.enabledSpecified,
                peakBps = sourceVmConfigInfo.networkShaper.peakBps,
                peakBpsSpecified = sourceVmConfigInfo.networkShaper.peakBpsSpecified
            };
        }

        /// <summary>
        /// Replaces spec.memoryAllocation with a 4.0 ResourceAllocationInfo built from the 2.0
        /// source. Reservation, limit and expandableReservation are copied with their Specified
        /// flags. Shares are set in a second step because they need their own version conversion.
        /// memoryAllocation must not be null.
        /// </summary>
        private static void ConvertMemoryAllocation(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            spec.memoryAllocation = new Zalvitec.Vmware.Vim40.ResourceAllocationInfo
            {
                dynamicProperty = (sourceVmConfigInfo.memoryAllocation.dynamicProperty == null ? null : sourceVmConfigInfo.memoryAllocation.dynamicProperty.ConvertTo40()),
                dynamicType = sourceVmConfigInfo.memoryAllocation.dynamicType,
                expandableReservation = sourceVmConfigInfo.memoryAllocation.expandableReservation,
                expandableReservationSpecified = sourceVmConfigInfo.memoryAllocation.expandableReservationSpecified,
                limit = sourceVmConfigInfo.memoryAllocation.limit,
                limitSpecified = sourceVmConfigInfo.memoryAllocation.limitSpecified,
                reservation = sourceVmConfigInfo.memoryAllocation.reservation,
                reservationSpecified = sourceVmConfigInfo.memoryAllocation.reservationSpecified
            };

            // Shares are converted only when present; otherwise the new object's shares keep
            // whatever value the 4.0 type gives them on construction.
            if (sourceVmConfigInfo.memoryAllocation.shares != null)
            {
                spec.memoryAllocation.shares = SharesExtension.ConvertTo40(sourceVmConfigInfo.memoryAllocation.shares);
            }
        }

        /// <summary>
        /// 2.0-to-5.0 variant. As in the 4.0 overload, shares are handled after the object is
        /// built.
        /// </summary>
        private static void ConvertMemoryAllocation(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
        {
            spec.memoryAllocation = new Zalvitec.Vmware.Vim50.ResourceAllocationInfo
            {
                dynamicProperty = (sourceVmConfigInfo.memoryAllocation.dynamicProperty == null ? null : sourceVmConfigInfo.memoryAllocation.dynamicProperty.ConvertTo50()),
                dynamicType = sourceVmConfigInfo.memoryAllocation.dynamicType,
                expandableReservation = sourceVmConfigInfo.memoryAllocation.expandableReservation,
                expandableReservationSpecified = sourceVmConfigInfo.memoryAllocation.expandableReservationSpecified,
                limit = sourceVmConfigInfo.memoryAllocation.limit,
                limitSpecified = sourceVmConfigInfo.memoryAllocation.limitSpecified,
                reservation = sourceVmConfigInfo.memoryAllocation.reservation,
                reservationSpecified = sourceVmConfigInfo.memoryAllocation.reservationSpecified
            };

            // A null source shares value leaves spec.memoryAllocation.shares unassigned rather
            // than passing null to SharesExtension.ConvertTo50.
            if (sourceVmConfigInfo.memoryAllocation.shares != null)
            {
                spec.memoryAllocation.shares = SharesExtension.ConvertTo50(sourceVmConfigInfo.memoryAllocation.shares);
            }
        }
    }
}
