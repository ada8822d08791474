/*
 * Copies single groups of settings from a virtual machine's config info, read through one of the
 * Vim20, Vim40 or Vim50 namespaces, into a config spec from a different one of those namespaces.
 * Each static helper builds a fresh object of the target namespace and copies the scalar fields
 * one by one, with their Specified flags where the group has them. It converts nested
 * dynamicProperty or shares data with the matching ConvertTo20, ConvertTo40 or ConvertTo50 call
 * and then stores the new object on the spec it was given. Overloads share one name per settings
 * group, and the compiler picks one from the static types of the two arguments, so a Vim50 info
 * with a Vim40 spec reaches the Vim50-to-Vim40 body. The helpers return nothing and only read the
 * source info, writing to the spec alone. None of them checks the source's settings group for
 * null, so the caller must pass an info whose group is populated.
 */
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Vmware.Vim40;
using Zalvitec.Vmware.Vim50;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    public partial class VMwareVirtualMachineDeviceManager : IVirtualMachineDeviceManager
    {
        #region Converting
        /// <summary>
        /// Vim40 to Vim50 is the only direction offered here for CPU affinity. affinitySet and
        /// dynamicType are assigned unchanged. dynamicProperty goes through ConvertTo50 to become
        /// the Vim50 form.
        /// </summary>
        private static void ConvertCpuAffinity(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
        {
            // target is the same object as spec, not a copy, so the final assignment writes
            // straight into the caller's spec.
            Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim50.VirtualMachineAffinityInfo srcCpuAffinity = new Zalvitec.Vmware.Vim50.VirtualMachineAffinityInfo();
            // The affinity group has no Specified flags. If the source's cpuAffinity is null, this
            // line throws NullReferenceException before spec is touched.
            srcCpuAffinity.affinitySet = sourceVmConfigInfo.cpuAffinity.affinitySet;
            // A null property list stays null in the target, and only a non-null list is passed to
            // ConvertTo50. The same guard appears in every helper below.
            srcCpuAffinity.dynamicProperty = sourceVmConfigInfo.cpuAffinity.dynamicProperty == null? null: sourceVmConfigInfo.cpuAffinity.dynamicProperty.ConvertTo50();
            srcCpuAffinity.dynamicType = sourceVmConfigInfo.cpuAffinity.dynamicType;
            // Replaces any cpuAffinity already on the spec with the new object as a whole, so
            // nothing the spec held before is merged in.
            target.cpuAffinity = srcCpuAffinity;
        }
        /// <summary>
        /// Vim20 info into a Vim40 spec. Each preference is a bool paired with a Specified flag,
        /// and copying both keeps a preference that was unset in the source marked unset in the
        /// target instead of turning it into an explicit value.
        /// </summary>
        private static void ConvertConsolePreference(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim40.VirtualMachineConsolePreferences srcConsolePreferences = new Zalvitec.Vmware.Vim40.VirtualMachineConsolePreferences();
            // If the source's consolePreferences is null, this first read throws, and spec keeps
            // its earlier consolePreferences because the assignment at the end is never reached.
            srcConsolePreferences.closeOnPowerOffOrSuspend = sourceVmConfigInfo.consolePreferences.closeOnPowerOffOrSuspend;
            srcConsolePreferences.closeOnPowerOffOrSuspendSpecified = sourceVmConfigInfo.consolePreferences.closeOnPowerOffOrSuspendSpecified;
            // Vim20 dynamic properties are converted to the Vim40 form. The four console overloads
            // differ only in this ConvertTo call and in which namespace the new preferences object
            // comes from.
            srcConsolePreferences.dynamicProperty = sourceVmConfigInfo.consolePreferences.dynamicProperty == null? null: sourceVmConfigInfo.consolePreferences.dynamicProperty.ConvertTo40();
            srcConsolePreferences.dynamicType = sourceVmConfigInfo.consolePreferences.dynamicType;
            srcConsolePreferences.enterFullScreenOnPowerOn = sourceVmConfigInfo.consolePreferences.enterFullScreenOnPowerOn;
            srcConsolePreferences.enterFullScreenOnPowerOnSpecified = sourceVmConfigInfo.consolePreferences.enterFullScreenOnPowerOnSpecified;
            srcConsolePreferences.powerOnWhenOpened = sourceVmConfigInfo.consolePreferences.powerOnWhenOpened;
            srcConsolePreferences.powerOnWhenOpenedSpecified = sourceVmConfigInfo.consolePreferences.powerOnWhenOpenedSpecified;
            target.consolePreferences = srcConsolePreferences;
        }

        /// <summary>
        /// Same copy as the Vim20-to-Vim40 overload, but it builds Vim50 preferences, so a Vim20
        /// source can feed either newer spec.
        /// </summary>
        private static void ConvertConsolePreference(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim50.VirtualMachineConsolePreferences srcConsolePreferences = new Zalvitec.Vmware.Vim50.VirtualMachineConsolePreferences();
            srcConsolePreferences.closeOnPowerOffOrSuspend = sourceVmConfigInfo.consolePreferences.closeOnPowerOffOrSuspend;
            srcConsolePreferences.closeOnPowerOffOrSuspendSpecified = sourceVmConfigInfo.consolePreferences.closeOnPowerOffOrSuspendSpecified;
            srcConsolePreferences.dynamicProperty = sourceVmConfigInfo.consolePreferences.dynamicProperty == null ? null : sourceVmConfigInfo.consolePreferences.dynamicProperty.ConvertTo50();
            srcConsolePreferences.dynamicType = sourceVmConfigInfo.consolePreferences.dynamicType;
            srcConsolePreferences.enterFullScreenOnPowerOn = sourceVmConfigInfo.consolePreferences.enterFullScreenOnPowerOn;
            srcConsolePreferences.enterFullScreenOnPowerOnSpecified = sourceVmConfigInfo.consolePreferences.enterFullScreenOnPowerOnSpecified;
            srcConsolePreferences.powerOnWhenOpened = sourceVmConfigInfo.consolePreferences.powerOnWhenOpened;
            srcConsolePreferences.powerOnWhenOpenedSpecified = sourceVmConfigInfo.consolePreferences.powerOnWhenOpenedSpecified;
            target.consolePreferences = srcConsolePreferences;
        }

        /// <summary>
        /// The one console overload that goes down in version, narrowing a Vim50 info into a Vim40
        /// spec. Only the three preference pairs and the dynamic data listed here are carried
        /// across.
        /// </summary>
        private static void ConvertConsolePreference(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim40.VirtualMachineConsolePreferences srcConsolePreferences = new Zalvitec.Vmware.Vim40.VirtualMachineConsolePreferences();
            srcConsolePreferences.closeOnPowerOffOrSuspend = sourceVmConfigInfo.consolePreferences.closeOnPowerOffOrSuspend;
            srcConsolePreferences.closeOnPowerOffOrSuspendSpecified = sourceVmConfigInfo.consolePreferences.closeOnPowerOffOrSuspendSpecified;
            // Vim50 dynamic properties are converted down with ConvertTo40, matching the Vim40
            // preferences object being built.
            srcConsolePreferences.dynamicProperty = sourceVmConfigInfo.consolePreferences.dynamicProperty == null ? null : sourceVmConfigInfo.consolePreferences.dynamicProperty.ConvertTo40();
            srcConsolePreferences.dynamicType = sourceVmConfigInfo.consolePreferences.dynamicType;
            srcConsolePreferences.enterFullScreenOnPowerOn = sourceVmConfigInfo.consolePreferences.enterFullScreenOnPowerOn;
            srcConsolePreferences.enterFullScreenOnPowerOnSpecified = sourceVmConfigInfo.consolePreferences.enterFullScreenOnPowerOnSpecified;
            srcConsolePreferences.powerOnWhenOpened = sourceVmConfigInfo.consolePreferences.powerOnWhenOpened;
            srcConsolePreferences.powerOnWhenOpenedSpecified = sourceVmConfigInfo.consolePreferences.powerOnWhenOpenedSpecified;
            target.consolePreferences = srcConsolePreferences;
        }

        /// <summary>
        /// Vim40 info into a Vim50 spec, the same direction that ConvertCpuAffinity offers for
        /// affinity.
        /// </summary>
        private static void ConvertConsolePreference(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim50.VirtualMachineConsolePreferences srcConsolePreferences = new Zalvitec.Vmware.Vim50.VirtualMachineConsolePreferences();
            srcConsolePreferences.closeOnPowerOffOrSuspend = sourceVmConfigInfo.consolePreferences.closeOnPowerOffOrSuspend;
            srcConsolePreferences.closeOnPowerOffOrSuspendSpecified = sourceVmConfigInfo.consolePreferences.closeOnPowerOffOrSuspendSpecified;
            srcConsolePreferences.dynamicProperty = sourceVmConfigInfo.consolePreferences.dynamicProperty == null ? null : sourceVmConfigInfo.consolePreferences.dynamicProperty.ConvertTo50();
            srcConsolePreferences.dynamicType = sourceVmConfigInfo.consolePreferences.dynamicType;
            srcConsolePreferences.enterFullScreenOnPowerOn = sourceVmConfigInfo.consolePreferences.enterFullScreenOnPowerOn;
            srcConsolePreferences.enterFullScreenOnPowerOnSpecified = sourceVmConfigInfo.consolePreferences.enterFullScreenOnPowerOnSpecified;
            srcConsolePreferences.powerOnWhenOpened = sourceVmConfigInfo.consolePreferences.powerOnWhenOpened;
            srcConsolePreferences.powerOnWhenOpenedSpecified = sourceVmConfigInfo.consolePreferences.powerOnWhenOpenedSpecified;
            target.consolePreferences = srcConsolePreferences;
        }


        /// <summary>
        /// Narrows a Vim40 info's tools settings into a Vim20 spec. The five hooks, afterPowerOn
        /// through beforeGuestStandby, each travel with their Specified flag, and toolsVersion does
        /// too. dynamicProperty is the only member that needs a ConvertTo20 call.
        /// </summary>
        private static void ConvertTools(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim20.ToolsConfigInfo srcTools = new Zalvitec.Vmware.Vim20.ToolsConfigInfo();
            srcTools.afterPowerOn = sourceVmConfigInfo.tools.afterPowerOn;
            srcTools.afterPowerOnSpecified = sourceVmConfigInfo.tools.afterPowerOnSpecified;
            srcTools.afterResume = sourceVmConfigInfo.tools.afterResume;
            srcTools.afterResumeSpecified = sourceVmConfigInfo.tools.afterResumeSpecified;
            srcTools.beforeGuestReboot = sourceVmConfigInfo.tools.beforeGuestReboot;
            srcTools.beforeGuestRebootSpecified = sourceVmConfigInfo.tools.beforeGuestRebootSpecified;
            srcTools.beforeGuestShutdown = sourceVmConfigInfo.tools.beforeGuestShutdown;
            srcTools.beforeGuestShutdownSpecified = sourceVmConfigInfo.tools.beforeGuestShutdownSpecified;
            srcTools.beforeGuestStandby = sourceVmConfigInfo.tools.beforeGuestStandby;
            srcTools.beforeGuestStandbySpecified = sourceVmConfigInfo.tools.beforeGuestStandbySpecified;
            srcTools.dynamicProperty = sourceVmConfigInfo.tools.dynamicProperty == null? null: sourceVmConfigInfo.tools.dynamicProperty.ConvertTo20();
            srcTools.dynamicType = sourceVmConfigInfo.tools.dynamicType;
            // toolsVersion and its flag move together, so the target marks a version as set only
            // when the source did.
            srcTools.toolsVersion = sourceVmConfigInfo.tools.toolsVersion;
            srcTools.toolsVersionSpecified = sourceVmConfigInfo.tools.toolsVersionSpecified;
            // The spec's whole tools object is replaced, so tools values placed on the spec
            // earlier are discarded, not merged.
            target.tools = srcTools;
        }

        /// <summary>
        /// Same mapping from a Vim50 source into Vim20. The body matches the Vim40 overload apart
        /// from the parameter type, so a change to one of the three tools bodies should be mirrored
        /// in the others.
        /// </summary>
        private static void ConvertTools(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim20.ToolsConfigInfo srcTools = new Zalvitec.Vmware.Vim20.ToolsConfigInfo();
            srcTools.afterPowerOn = sourceVmConfigInfo.tools.afterPowerOn;
            srcTools.afterPowerOnSpecified = sourceVmConfigInfo.tools.afterPowerOnSpecified;
            srcTools.afterResume = sourceVmConfigInfo.tools.afterResume;
            srcTools.afterResumeSpecified = sourceVmConfigInfo.tools.afterResumeSpecified;
            srcTools.beforeGuestReboot = sourceVmConfigInfo.tools.beforeGuestReboot;
            srcTools.beforeGuestRebootSpecified = sourceVmConfigInfo.tools.beforeGuestRebootSpecified;
            srcTools.beforeGuestShutdown = sourceVmConfigInfo.tools.beforeGuestShutdown;
            srcTools.beforeGuestShutdownSpecified = sourceVmConfigInfo.tools.beforeGuestShutdownSpecified;
            srcTools.beforeGuestStandby = sourceVmConfigInfo.tools.beforeGuestStandby;
            srcTools.beforeGuestStandbySpecified = sourceVmConfigInfo.tools.beforeGuestStandbySpecified;
            srcTools.dynamicProperty = sourceVmConfigInfo.tools.dynamicProperty == null ? null : sourceVmConfigInfo.tools.dynamicProperty.ConvertTo20();
            srcTools.dynamicType = sourceVmConfigInfo.tools.dynamicType;
            srcTools.toolsVersion = sourceVmConfigInfo.tools.toolsVersion;
            srcTools.toolsVersionSpecified = sourceVmConfigInfo.tools.toolsVersionSpecified;
            target.tools = srcTools;
        }

        /// <summary>
        /// Vim50 source into a Vim40 spec, converting dynamic data with ConvertTo40 instead.
        /// </summary>
        private static void ConvertTools(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim40.ToolsConfigInfo srcTools = new Zalvitec.Vmware.Vim40.ToolsConfigInfo();
            srcTools.afterPowerOn = sourceVmConfigInfo.tools.afterPowerOn;
            srcTools.afterPowerOnSpecified = sourceVmConfigInfo.tools.afterPowerOnSpecified;
            srcTools.afterResume = sourceVmConfigInfo.tools.afterResume;
            srcTools.afterResumeSpecified = sourceVmConfigInfo.tools.afterResumeSpecified;
            srcTools.beforeGuestReboot = sourceVmConfigInfo.tools.beforeGuestReboot;
            srcTools.beforeGuestRebootSpecified = sourceVmConfigInfo.tools.beforeGuestRebootSpecified;
            srcTools.beforeGuestShutdown = sourceVmConfigInfo.tools.beforeGuestShutdown;
            srcTools.beforeGuestShutdownSpecified = sourceVmConfigInfo.tools.beforeGuestShutdownSpecified;
            srcTools.beforeGuestStandby = sourceVmConfigInfo.tools.beforeGuestStandby;
            srcTools.beforeGuestStandbySpecified = sourceVmConfigInfo.tools.beforeGuestStandbySpecified;
            srcTools.dynamicProperty = sourceVmConfigInfo.tools.dynamicProperty == null ? null : sourceVmConfigInfo.tools.dynamicProperty.ConvertTo40();
            srcTools.dynamicType = sourceVmConfigInfo.tools.dynamicType;
            srcTools.toolsVersion = sourceVmConfigInfo.tools.toolsVersion;
            srcTools.toolsVersionSpecified = sourceVmConfigInfo.tools.toolsVersionSpecified;
            target.tools = srcTools;
        }


        /// <summary>
        /// Reads the info's defaultPowerOps group but writes it to the spec's powerOpInfo property.
        /// The power-off, reset, suspend and standby fields have no Specified flags and are
        /// assigned unchanged.
        /// </summary>
        private static void ConvertDefaultPowerOps(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim20.VirtualMachineDefaultPowerOpInfo srcPowerInfo = new Zalvitec.Vmware.Vim20.VirtualMachineDefaultPowerOpInfo();
            // Both the defaultXType member and the plain XType member of each pair are copied, so
            // the target holds whatever the source had in either.
            srcPowerInfo.defaultPowerOffType = sourceVmConfigInfo.defaultPowerOps.defaultPowerOffType;
            srcPowerInfo.defaultResetType = sourceVmConfigInfo.defaultPowerOps.defaultResetType;
            srcPowerInfo.defaultSuspendType = sourceVmConfigInfo.defaultPowerOps.defaultSuspendType;
            srcPowerInfo.dynamicProperty = sourceVmConfigInfo.defaultPowerOps.dynamicProperty == null ? null : sourceVmConfigInfo.defaultPowerOps.dynamicProperty.ConvertTo20();
            srcPowerInfo.dynamicType = sourceVmConfigInfo.defaultPowerOps.dynamicType;
            srcPowerInfo.powerOffType = sourceVmConfigInfo.defaultPowerOps.powerOffType;
            srcPowerInfo.resetType = sourceVmConfigInfo.defaultPowerOps.resetType;
            srcPowerInfo.standbyAction = sourceVmConfigInfo.defaultPowerOps.standbyAction;
            srcPowerInfo.suspendType = sourceVmConfigInfo.defaultPowerOps.suspendType;
            // Assigning only after all the copies means a failure partway through, such as a null
            // defaultPowerOps on the source, leaves spec.powerOpInfo unchanged.
            target.powerOpInfo = srcPowerInfo;
        }

        /// <summary>
        /// Vim50 source into a Vim20 spec. The steps are the same as in the Vim40 overload.
        /// </summary>
        private static void ConvertDefaultPowerOps(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim20.VirtualMachineDefaultPowerOpInfo srcPowerInfo = new Zalvitec.Vmware.Vim20.VirtualMachineDefaultPowerOpInfo();
            srcPowerInfo.defaultPowerOffType = sourceVmConfigInfo.defaultPowerOps.defaultPowerOffType;
            srcPowerInfo.defaultResetType = sourceVmConfigInfo.defaultPowerOps.defaultResetType;
            srcPowerInfo.defaultSuspendType = sourceVmConfigInfo.defaultPowerOps.defaultSuspendType;
            srcPowerInfo.dynamicProperty = sourceVmConfigInfo.defaultPowerOps.dynamicProperty == null ? null : sourceVmConfigInfo.defaultPowerOps.dynamicProperty.ConvertTo20();
            srcPowerInfo.dynamicType = sourceVmConfigInfo.defaultPowerOps.dynamicType;
            srcPowerInfo.powerOffType = sourceVmConfigInfo.defaultPowerOps.powerOffType;
            srcPowerInfo.resetType = sourceVmConfigInfo.defaultPowerOps.resetType;
            srcPowerInfo.standbyAction = sourceVmConfigInfo.defaultPowerOps.standbyAction;
            srcPowerInfo.suspendType = sourceVmConfigInfo.defaultPowerOps.suspendType;
            target.powerOpInfo = srcPowerInfo;
        }

        /// <summary>
        /// Vim50 source into a Vim40 spec, with ConvertTo40 for the dynamic data.
        /// </summary>
        private static void ConvertDefaultPowerOps(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim40.VirtualMachineDefaultPowerOpInfo srcPowerInfo = new Zalvitec.Vmware.Vim40.VirtualMachineDefaultPowerOpInfo();
            srcPowerInfo.defaultPowerOffType = sourceVmConfigInfo.defaultPowerOps.defaultPowerOffType;
            srcPowerInfo.defaultResetType = sourceVmConfigInfo.defaultPowerOps.defaultResetType;
            srcPowerInfo.defaultSuspendType = sourceVmConfigInfo.defaultPowerOps.defaultSuspendType;
            srcPowerInfo.dynamicProperty = sourceVmConfigInfo.defaultPowerOps.dynamicProperty == null ? null : sourceVmConfigInfo.defaultPowerOps.dynamicProperty.ConvertTo40();
            srcPowerInfo.dynamicType = sourceVmConfigInfo.defaultPowerOps.dynamicType;
            srcPowerInfo.powerOffType = sourceVmConfigInfo.defaultPowerOps.powerOffType;
            srcPowerInfo.resetType = sourceVmConfigInfo.defaultPowerOps.resetType;
            srcPowerInfo.standbyAction = sourceVmConfigInfo.defaultPowerOps.standbyAction;
            srcPowerInfo.suspendType = sourceVmConfigInfo.defaultPowerOps.suspendType;
            target.powerOpInfo = srcPowerInfo;
        }


        /// <summary>
        /// Copies traffic-shaping settings from a Vim40 info into a Vim20 spec: averageBps,
        /// peakBps, burstSize and the enabled switch, each with its Specified flag. The numbers are
        /// assigned without scaling, so an averageBps of 1000 in the source is 1000 in the spec.
        /// </summary>
        private static void ConvertNetworkShaper(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim20.VirtualMachineNetworkShaperInfo srcNetworkShaper = new Zalvitec.Vmware.Vim20.VirtualMachineNetworkShaperInfo();
            srcNetworkShaper.averageBps = sourceVmConfigInfo.networkShaper.averageBps;
            srcNetworkShaper.averageBpsSpecified = sourceVmConfigInfo.networkShaper.averageBpsSpecified;
            srcNetworkShaper.burstSize = sourceVmConfigInfo.networkShaper.burstSize;
            srcNetworkShaper.burstSizeSpecified = sourceVmConfigInfo.networkShaper.burstSizeSpecified;
            srcNetworkShaper.dynamicProperty = sourceVmConfigInfo.networkShaper.dynamicProperty == null? null: sourceVmConfigInfo.networkShaper.dynamicProperty.ConvertTo20();
            srcNetworkShaper.dynamicType = sourceVmConfigInfo.networkShaper.dynamicType;
            // enabled is copied separately from the rate fields, so a source with enabled false
            // still carries its rate values across.
            srcNetworkShaper.enabled = sourceVmConfigInfo.networkShaper.enabled;
            srcNetworkShaper.enabledSpecified = sourceVmConfigInfo.networkShaper.enabledSpecified;
            srcNetworkShaper.peakBps = sourceVmConfigInfo.networkShaper.peakBps;
            srcNetworkShaper.peakBpsSpecified = sourceVmConfigInfo.networkShaper.peakBpsSpecified;
            // The spec's networkShaper is replaced by the new object as a whole.
            target.networkShaper = srcNetworkShaper;
        }

        /// <summary>
        /// Vim50 info into a Vim20 spec. Apart from the source type, it is the same field-by-field
        /// copy as the Vim40 overload.
        /// </summary>
        private static void ConvertNetworkShaper(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim20.VirtualMachineNetworkShaperInfo srcNetworkShaper = new Zalvitec.Vmware.Vim20.VirtualMachineNetworkShaperInfo();
            srcNetworkShaper.averageBps = sourceVmConfigInfo.networkShaper.averageBps;
            srcNetworkShaper.averageBpsSpecified = sourceVmConfigInfo.networkShaper.averageBpsSpecified;
            srcNetworkShaper.burstSize = sourceVmConfigInfo.networkShaper.burstSize;
            srcNetworkShaper.burstSizeSpecified = sourceVmConfigInfo.networkShaper.burstSizeSpecified;
            srcNetworkShaper.dynamicProperty = sourceVmConfigInfo.networkShaper.dynamicProperty == null ? null : sourceVmConfigInfo.networkShaper.dynamicProperty.ConvertTo20();
            srcNetworkShaper.dynamicType = sourceVmConfigInfo.networkShaper.dynamicType;
            srcNetworkShaper.enabled = sourceVmConfigInfo.networkShaper.enabled;
            srcNetworkShaper.enabledSpecified = sourceVmConfigInfo.networkShaper.enabledSpecified;
            srcNetworkShaper.peakBps = sourceVmConfigInfo.networkShaper.peakBps;
            srcNetworkShaper.peakBpsSpecified = sourceVmConfigInfo.networkShaper.peakBpsSpecified;
            target.networkShaper = srcNetworkShaper;
        }

        /// <summary>
        /// Vim50 info into a Vim40 spec. Like the Tools and DefaultPowerOps groups, this group
        /// offers downward conversions only.
        /// </summary>
        private static void ConvertNetworkShaper(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim40.VirtualMachineNetworkShaperInfo srcNetworkShaper = new Zalvitec.Vmware.Vim40.VirtualMachineNetworkShaperInfo();
            srcNetworkShaper.averageBps = sourceVmConfigInfo.networkShaper.averageBps;
            srcNetworkShaper.averageBpsSpecified = sourceVmConfigInfo.networkShaper.averageBpsSpecified;
            srcNetworkShaper.burstSize = sourceVmConfigInfo.networkShaper.burstSize;
            srcNetworkShaper.burstSizeSpecified = sourceVmConfigInfo.networkShaper.burstSizeSpecified;
            srcNetworkShaper.dynamicProperty = sourceVmConfigInfo.networkShaper.dynamicProperty == null ? null : sourceVmConfigInfo.networkShaper.dynamicProperty.ConvertTo40();
            srcNetworkShaper.dynamicType = sourceVmConfigInfo.networkShaper.dynamicType;
            srcNetworkShaper.enabled = sourceVmConfigInfo.networkShaper.enabled;
            srcNetworkShaper.enabledSpecified = sourceVmConfigInfo.networkShaper.enabledSpecified;
            srcNetworkShaper.peakBps = sourceVmConfigInfo.networkShaper.peakBps;
            srcNetworkShaper.peakBpsSpecified = sourceVmConfigInfo.networkShaper.peakBpsSpecified;
            target.networkShaper = srcNetworkShaper;
        }


        /// <summary>
        /// Copies memory reservation, limit and expandable-reservation settings from a Vim40 info
        /// into a new Vim20 ResourceAllocationInfo and sets it as the spec's memoryAllocation. This
        /// helper also converts a second nested object, shares, which it handles only after the new
        /// allocation is attached to the spec.
        /// </summary>
        private static void ConvertMemoryAllocation(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim20.ResourceAllocationInfo srcMemoryAllocation = new Zalvitec.Vmware.Vim20.ResourceAllocationInfo();
            srcMemoryAllocation.dynamicProperty = sourceVmConfigInfo.memoryAllocation.dynamicProperty == null?null:sourceVmConfigInfo.memoryAllocation.dynamicProperty.ConvertTo20();
            srcMemoryAllocation.dynamicType = sourceVmConfigInfo.memoryAllocation.dynamicType;
            srcMemoryAllocation.expandableReservation = sourceVmConfigInfo.memoryAllocation.expandableReservation;
            srcMemoryAllocation.expandableReservationSpecified = sourceVmConfigInfo.memoryAllocation.expandableReservationSpecified;
            // limit and reservation are copied with their Specified flags and without unit
            // conversion, so a limit of 4096 in the source is 4096 in the target.
            srcMemoryAllocation.limit = sourceVmConfigInfo.memoryAllocation.limit;
            srcMemoryAllocation.limitSpecified = sourceVmConfigInfo.memoryAllocation.limitSpecified;            
            srcMemoryAllocation.reservation = sourceVmConfigInfo.memoryAllocation.reservation;
            srcMemoryAllocation.reservationSpecified = sourceVmConfigInfo.memoryAllocation.reservationSpecified;
            // This assignment must come before the shares step, because that step reaches the new
            // object through spec.memoryAllocation rather than through srcMemoryAllocation.
            target.memoryAllocation = srcMemoryAllocation;
            // When the source has no shares, the new allocation keeps whatever shares value a
            // freshly constructed Vim20 ResourceAllocationInfo starts with.
            if (sourceVmConfigInfo.memoryAllocation.shares != null)
            {
                // spec and target are the same reference, so spec.memoryAllocation here is
                // srcMemoryAllocation. Moving this line above the earlier assignment would write
                // onto the spec's previous allocation, or throw if it had none.
                spec.memoryAllocation.shares = sourceVmConfigInfo.memoryAllocation.shares.ConvertTo20();
            }
        }

        /// <summary>
        /// Vim50 source variant. The same order rule applies: the shares step must follow the
        /// assignment of the new allocation.
        /// </summary>
        private static void ConvertMemoryAllocation(Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo sourceVmConfigInfo, Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec spec)
        {
            Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec target = spec;
            Zalvitec.Vmware.Vim20.ResourceAllocationInfo srcMemoryAllocation = new Zalvitec.Vmware.Vim20.ResourceAllocationInfo();
            srcMemoryAllocation.dynamicProperty = sourceVmConfigInfo.memoryAllocation.dynamicProperty == null ? null : sourceVmConfigInfo.memoryAllocation.dynamicProperty.ConvertTo20();
            srcMemoryAllocation.dynamicType = sourceVmConfigInfo.memoryAllocation.dynamicType;
            srcMemoryAllocation.expandableReservation = sourceVmConfigInfo.memoryAllocation.expandableReservation;
            srcMemoryAllocation.expandableReservationSpecified = sourceVmConfigInfo.memoryAllocation.expandableReservationSpecified;
            srcMemoryAllocation.limit = sourceVmConfigInfo.memoryAllocation.limit;
            srcMemoryAllocation.limitSpecified = sourceVmConfigInfo.memoryAllocation.limitSpecified;
            srcMemoryAllocation.reservation = sourceVmConfigInfo.memoryAllocation.reservation;
            srcMemoryAllocation.reservationSpecified = sourceVmConfigInfo.memoryAllocation.reservationSpecified;
            target.memoryAllocation = srcMemoryAllocation;
            if (sourceVmConfigInfo.memoryAllocation.shares != null)
            {
                // Sets shares on the allocation just attached, converting the Vim50 shares object
                // to the Vim20 form.
                spec.memoryAllocation.shares = sourceVmConfigInfo.memoryAllocation.shares.ConvertTo20();
            }
        }

       
        #endregion
    }
}
