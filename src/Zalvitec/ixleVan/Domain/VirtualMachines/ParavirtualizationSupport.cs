/*
 * Decides whether paravirtualization is supported for one virtual machine node. Reading
 * ParavirtualizationSupported runs the whole check. It first looks for a "vmi.present" option in
 * the VM's extra configuration, and only when that is true does it compare version strings. A
 * vCenter connection is checked through the server's version and a direct host connection through
 * its apiVersion; either is then combined with the parent host's version.
 */
using System;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;

namespace Zalvitec.ixleVan.Domain.VirtualMachines
{
    public class ParavirtualizationSupport
    {
        public delegate ParavirtualizationSupport PvSupportFactoryMethod(IVirtualMachineNodeBE virtualMachine);

        private readonly IVirtualMachineNodeBE _virtualMachine;
        private readonly VimConnector _vimConnector;

        public ParavirtualizationSupport(IVirtualMachineNodeBE virtualMachine)
        {
            _virtualMachine = virtualMachine;
            // The connector is built once per instance, and both version checks read its Content.
            _vimConnector = new VimConnector(_virtualMachine.PreferredConnection);
        }

        /// <summary>
        /// Nothing is cached, so each read repeats the inventory query and the version checks.
        /// </summary>
        public bool ParavirtualizationSupported
        {
            get
            {
                return IsParavirtualizationSupported();
            }
        }

        private bool IsParavirtualizationSupported()
        {
            // Starts as true, so a VM without the option, or any exception thrown before the
            // assignments below, is reported as supported.
            bool isParavirtualizationSupported = true;

            try
            {

                if (ParavirtualizationEnabled())
                {
                    if (IsVc())
                    {
                        isParavirtualizationSupported = IsHostVcCmboSupported();
                    }
                    else
                    {
                        isParavirtualizationSupported = IsHostApiCmboSupported();
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ex);
            }

            return isParavirtualizationSupported;
        }

        private bool IsVc()
        {
            return _virtualMachine.PreferredConnection is VcConnectionDTO;
        }

        private bool ParavirtualizationEnabled()
        {
            bool paraVirtualizationEnabled = false;

            var virtualMachine = VirtualizationAccess.VirtualMachineManager(_virtualMachine.PreferredConnection).GetResourceInformation(_virtualMachine.VirtualizationObjectRefID);

            // Only the first entry returned for the reference ID is used.
            VMwareConfig vmwareConfig = (VMwareConfig)(object)virtualMachine[0].VMConfiguration;
            
            var extraConfigs = vmwareConfig.VMConfig.extraConfig;
            if (extraConfigs != null)
            {
                    var paraVirtualOptionValue = Array.Find(extraConfigs, (d) => 
                    {
                        return (d.key == "vmi.present");
                    });

                    if (paraVirtualOptionValue != null)
                    {
                        // TryParse ignores case, so "TRUE" counts as enabled; a value such as "1"
                        // fails to parse and leaves false.
                        bool.TryParse(paraVirtualOptionValue.value.ToString(), out paraVirtualizationEnabled);
                    }
            }
            return paraVirtualizationEnabled;
        }

        private bool IsHostVcCmboSupported()
        {
            // IsVc has already held on this path, so the type check is always true here. For
            // example, server "2.5.0" with host "3.5.0" gives unsupported, and host "4.0" gives
            // supported.
            bool badHostVc25XCombo = _vimConnector.Content.about.version.StartsWith("2.5") & _virtualMachine.PreferredConnection is VcConnectionDTO;
            // The non-short-circuit & calls IsBadHost even when the server version does not match.
            bool isHostVcCmboSupported = !(badHostVc25XCombo & IsBadHost());

            return isHostVcCmboSupported;
        }

        private bool IsHostApiCmboSupported()
        {
            bool badHostApi25XCombo = _vimConnector.Content.about.apiVersion.StartsWith("2.5");
            bool isHostApiCmboSupported = !(badHostApi25XCombo & IsBadHost());

            return isHostApiCmboSupported;
        }

        private bool IsBadHost()
        {
            return _virtualMachine.ParentHostSystemNodeBE.Version.StartsWith("3.5");
        }
    }
}
