/*
 * Drives the network mapping step of the restore wizard. InitializeView reads the active job
 * template as a restore template, builds one GridSavePointNetworkEdit per savepoint with a
 * GridVMNetwork per adapter, and passes the list to the view. UpdateModel then rebuilds each
 * savepoint's NetworkMapping from those rows, keeping only adapters that have a host network.
 * InitializeView must run before UpdateModel, because both depend on _jobDTO and _root.
 * ValidateData and IsHostOriginAndDestination tell the view whether every row has a host and
 * whether a host matches an origin name or address.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Views;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Presenters
{
    public class NetworkSelectView_Presenter : PresenterBase
    {
        /// <summary>
        /// Set by InitializeView. It is null when the active template is not a
        /// RestoreJobTemplateDTO, and later calls then throw.
        /// </summary>
        private RestoreJobTemplateDTO _jobDTO;

        /// <summary>
        /// The rows given to the view. UpdateModel reads the same objects back, so edits the view
        /// makes to them reach the model.
        /// </summary>
        BindingList<GridSavePointNetworkEdit> _root;
        [InjectionConstructor]
        public NetworkSelectView_Presenter([ServiceDependency] WorkItem workItem)
        {
            workItem.Items.Add(this);
        }

        // ReSharper disable MemberCanBePrivate.Global
        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService { private get; set; }
        // ReSharper restore MemberCanBePrivate.Global
        
        internal NetworkSelectView View { get; set; }

        internal void InitializeView()
        {
            _jobDTO = ActiveJobTemplateService.ActiveJobTemplateDTO as RestoreJobTemplateDTO;
            PrepareGridData();
            View.SetData(_root);
        }

        internal void UpdateModel()
        {
            // Each savepoint's mapping is replaced by a new list. A savepoint with no matching row
            // ends with an empty list, not null.
            foreach (RestoreSavePointDTO sp in _jobDTO.SavePointSet.SavePoints)
            {
                sp.NetworkMapping = new List<RestoreAdapter>();
                foreach (GridSavePointNetworkEdit row in _root)
                {
                    // Rows are matched by savepoint ID, and the search stops at the first match.
                    if (sp.SavePoint.ID == row.DTO.SavePoint.ID)
                    {
                        foreach (GridVMNetwork adapterRow in row.Networks)
                        {
                            // Adapters with no chosen network are left out. The RestoreAdapter
                            // that is added is the same object the row edited.
                            if (adapterRow.HostNetwork != null)
                            {
                                sp.NetworkMapping.Add(adapterRow.Adapter);
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Calls ValidSettings once for each row that has a host, but returns after InvalidSettings
        /// at the first row without one. With hosts on rows 1 and 2 but not 3, the view gets
        /// ValidSettings twice and then InvalidSettings. An empty list calls neither.
        /// </summary>
        internal void ValidateData(BindingList<GridSavePointNetworkEdit> data)
        {
            foreach (GridSavePointNetworkEdit spnEdit in data)
            {
                if (spnEdit.DestinationHost == null)
                {
                    View.InvalidSettings();
                    return;
                }
                View.ValidSettings();
            }
        }

        internal bool IsHostOriginAndDestination(IHostSystem host, string originHost)
        {
            if (string.IsNullOrEmpty(originHost))
                return false;

            if (host.Name.Equals(originHost, StringComparison.OrdinalIgnoreCase))
                return true;

            foreach (System.Net.IPAddress sourceHostIp in host.ServiceConsoleNicIPs)
            {
                if (originHost.Equals(sourceHostIp.ToString()))
                    return true;
            }

            System.Net.IPAddress[] addresses = null;
            // A resolver exception, or a null result, makes the method return false.
            try
            {
                addresses = HostResolver.RetrieveIpAddresses(host.Name);
            }
            catch (Exception)
            {
                return false;
            }

            if (addresses != null)
            {
                foreach (System.Net.IPAddress candidateAddress in addresses)
                {
                    if (candidateAddress.ToString().Equals(originHost, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }

            return false;
        }

        internal bool IsNetworkModelEmpty(RestoreSavePointDTO dto)
        {
            // Only null counts as empty, so the empty list UpdateModel can leave behind does not.
            return dto.NetworkMapping == null;
        }

        #region Private Methods

        private void PrepareGridData()
        {
            // A new list is built on every call, so calling InitializeView again discards the
            // earlier row objects.
            _root = new BindingList<GridSavePointNetworkEdit>();
            foreach (RestoreSavePointDTO spDTO in _jobDTO.SavePointSet.SavePoints)
            {
                GridSavePointNetworkEdit spne = new GridSavePointNetworkEdit(spDTO);
                ConfigureNetworkGridData(spne, spDTO);

                _root.Add(spne);
            }
        }

        private static void ConfigureNetworkGridData(GridSavePointNetworkEdit spne, RestoreSavePointDTO dto)
        {
            // Networks is reset even when the savepoint is missing, so such a row shows no
            // adapters.
            spne.Networks = new BindingList<GridVMNetwork>();
            VirtualSavePointDTO spDTO = dto.SavePoint;
            if (spDTO == null)
                return;

            // j numbers the descriptions in order among non-null adapters, starting at 1, so the
            // third non-null adapter becomes Network Adapter 3. A skipped null adapter takes no
            // number.
            int j = 1;
            foreach (var adapter in spDTO.VirtualMachineConfig.GetAdapters())
            {
                if (adapter == null)
                    continue;

                RestoreAdapter raDTO;

                if (dto.NetworkMapping != null)
                {
                    // A saved mapping is matched by adapter label, and the first match is reused
                    // so that earlier choices reappear.
                    raDTO = dto.NetworkMapping.Find
                                (ra => ra.VMAdapter.Label == adapter.Label);
                }
                else
                {
                    raDTO = null;
                }

                GridVMNetwork gvmn;
                if (raDTO != null)
                {
                    gvmn = new GridVMNetwork(raDTO);
                    // For a reused mapping, all three texts come from the saved network. Setting
                    // AdapterName also renames the VMAdapter inside raDTO.
                    gvmn.RestoreToNetworkName = raDTO.AdapterNetwork.Name;
                    gvmn.HostNetwork = raDTO.AdapterNetwork;
                    gvmn.AdapterName = raDTO.AdapterNetwork.Name;
                }
                else
                {
                    // Without a saved mapping the row wraps a new RestoreAdapter and shows
                    // placeholder text. UpdateModel keeps it only after HostNetwork becomes
                    // non-null.
                    gvmn = new GridVMNetwork(new RestoreAdapter(adapter));
                    gvmn.RestoreToNetworkName = "Select a network...";
                }
                gvmn.Description = string.Format("Network Adapter {0}", j++);
                spne.Networks.Add(gvmn);
            }
        } 
        #endregion
    }
}
