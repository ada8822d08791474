/*
 * Builds the first restore wizard page, which picks a restore mode for the active job template and
 * loads the data the later wizard pages need. The presenter reads and writes the template through
 * the DTO property, and the values it returns come from the injected active-template service. For
 * a RestoreJobTemplateDTO, Initialize starts two background loads: save points grouped per virtual
 * machine, and host systems. Each load reports back through a callback, and the view stays invalid
 * until both flags are set. AddNextWizardPages then passes the cached grid data, the hosts and the
 * selected mode to the advanced restore work item and runs it. For physical templates no
 * background load happens, and ValidateData leaves the view as it is.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using Zalvitec.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Enumerations;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Interfaces;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Workspaces;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.ComponentModel;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Presenters {
	public class ModeSelectView_Presenter : PresenterBase, System.IDisposable {
		/// <summary>
		/// Signature of the background save point load; BeginInvoke runs it on a thread-pool thread
		/// and SavepointCallback collects the result.
		/// </summary>
		delegate BindingList<GridVM> SavepointRetriever();
		internal readonly JobWizardModuleWorkItem _workItem;
		private IModeSelectView _view;
		private AdvancedRestoreSelectionType _advancedRestoreSelectionType;
		private AdvancedRestoreSelectionType _initialAdvancedRestoreSelectionType;
		/// <summary>
		/// Copy of the template's save points taken in AddCacheObjects; the RestoreSelectionType
		/// setter writes it back into the template.
		/// </summary>
		private List<RestoreSavePointBaseDTO> _spList = new List<RestoreSavePointBaseDTO>();
		private BindingList<GridVM> _cached;
		private List<IHostSystem> _hosts;
		/// <summary>
		/// spReturned and hostsReturned are set by AsyncFinished from the callbacks and reset in
		/// AddCacheObjects; ValidateData needs both before it enables the page.
		/// </summary>
		private bool spReturned;
		private bool hostsReturned;
		private IActiveJobTemplateService activeJobTemplateService;
		private IRepositoryProvider _repositoryService;
		private IInventoryProvider _inventoryService;
		
		[InjectionConstructor]
		public ModeSelectView_Presenter(WorkItem workItem) {
			// If a valid workitem then we will register the Presenter with the workitem
			if (workItem != null && workItem is JobWizardModuleWorkItem) {
				this._workItem = workItem as JobWizardModuleWorkItem;
				this._workItem.Items.Add(this);
			}
		}

		internal bool IsInEditMode {
			get { return _workItem.IsInEditMode; }
		}

		internal IModeSelectView View {
			set { _view = value; }
		}

		#region Dispose

		private bool disposedValue = false;

		/// <summary>
		/// Removes the presenter and its view from the work item once; later calls change nothing,
		/// because disposedValue is set to true on every call.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (!disposedValue) {
				if (disposing) {
					if (this._workItem != null) {
						this._workItem.Items.Remove(this);
						this._workItem.Items.Remove(this._view);
					}
				}
			}
			this.disposedValue = true;
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion Dispose
		/// <summary>
		/// Order matters: the page is disabled first, the mode is worked out before it is stored as
		/// the initial mode that BeforeLeavePage compares against, and the background loads start
		/// before the name and description are shown.
		/// </summary>
		internal void Initialize() {
			_view.InvalidSettings();
			SetSelectViewType();
			_initialAdvancedRestoreSelectionType = _advancedRestoreSelectionType;
			AddCacheObjects();
			UpdateJobInfo();
			DTO.JobAction = JobActionTypes.Restore;
		}

		/// <summary>
		/// With no save points, the template type decides the manifest mode; otherwise the sub type
		/// does. For example, a RestoreJobTemplateDTO with 0 save points gives RestoreFromManifest,
		/// and one with 3 save points and sub type AdvancedRestore gives RestoreFile. A null DTO
		/// leaves the current mode unchanged.
		/// </summary>
		private void SetSelectViewType() {
			if (DTO != null) {
                int spCount;
                if (DTO is RestoreJobTemplateDTO)
                    spCount = ((RestoreJobTemplateDTO)DTO).SavePointSet.SavePoints.Count;
                else
                    spCount = ((PhysicalRestoreJobTemplateDTO)DTO).SavePointSet.SavePoints.Count;
                if (spCount == 0 && DTO is RestoreJobTemplateDTO)
                    _advancedRestoreSelectionType = AdvancedRestoreSelectionType.RestoreFromManifest;
                else if (spCount == 0 && DTO is PhysicalRestoreJobTemplateDTO)
                    _advancedRestoreSelectionType = AdvancedRestoreSelectionType.RestoreFromPhysicalManifest;
                else
				_advancedRestoreSelectionType = DTO.TemplateSubType ==
					RestoreTemplateSubTypes.AdvancedRestore
					? AdvancedRestoreSelectionType.RestoreFile
					: AdvancedRestoreSelectionType.RestoreVolume;
			}
		}

		private void UpdateJobInfo() {
			_view.UpdateNameField(DTO.Name);
			_view.UpdateDescriptionField(DTO.Description);
			_view.UpdateTemplateType(false);
		}

        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService
        {
            set
            {
                this.activeJobTemplateService = value;
            }
        }

        [ServiceDependency]
        public IRepositoryProvider RepositoryService
        {
            set
            {
                this._repositoryService = value;
            }
        }

        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            set
            {
                this._inventoryService = value;
            }
        }

        
	    /// <summary>
	    /// Any template that is not a RestoreJobTemplateDTO is cast to
	    /// PhysicalRestoreJobTemplateDTO, so another template type makes the getter throw
	    /// InvalidCastException.
	    /// </summary>
	    public RestoreJobTemplateBaseDTO DTO {
			get {
                if (this.activeJobTemplateService.ActiveJobTemplateDTO is RestoreJobTemplateDTO)
                    return (RestoreJobTemplateDTO)this.activeJobTemplateService.ActiveJobTemplateDTO;
                else
                    return (PhysicalRestoreJobTemplateDTO)this.activeJobTemplateService.ActiveJobTemplateDTO;
			}
			set {
				this.activeJobTemplateService.ActiveJobTemplateDTO = value;
			}
		}

		internal AdvancedRestoreSelectionType RestoreSelectionType {
			get { return _advancedRestoreSelectionType; }
			// Only the two manifest modes map to AdvancedRestore, and every other mode maps to
			// QuickRestore. The template's save points are then replaced with _spList, so the
			// template carries the save points cached when the page was initialized.
			set {
				DTO.TemplateSubType = value == AdvancedRestoreSelectionType.RestoreFromManifest || value == AdvancedRestoreSelectionType.RestoreFromPhysicalManifest  ? RestoreTemplateSubTypes.AdvancedRestore : RestoreTemplateSubTypes.QuickRestore;

                if (DTO is RestoreJobTemplateDTO)
                {
                    //Since we will be loading our savepoints in the background, we are going to cache them off
                    //for the next save
                    ((RestoreJobTemplateDTO)DTO).SavePointSet.SavePoints.Clear();
                    ((RestoreJobTemplateDTO)DTO).SavePointSet.SavePoints.AddRange(_spList);
                }
                else
                {
                    ((PhysicalRestoreJobTemplateDTO)DTO).SavePointSet.SavePoints.Clear();
                    ((PhysicalRestoreJobTemplateDTO)DTO).SavePointSet.SavePoints.AddRange(_spList);
                }
				_advancedRestoreSelectionType = value;
			}
		}

		/// <summary>
		/// Clears the pages added earlier by both the express and the advanced restore work items,
		/// if they exist, so the next pages can be built fresh.
		/// </summary>
		internal void RemovePreviousWizardPages() {
			var stdwi = _workItem.Items.Get(
				WorkItemNames.RESTORE_EXPRESS_WORK_ITEM) as
				IWizardWorkItem;
			if (stdwi != null)
				stdwi.RemoveSmartParts();
			var advancedwi = _workItem.Items.Get(
				WorkItemNames.RESTORE_ADVANCED_WORK_ITEM) as
				IWizardWorkItem;
			if (advancedwi != null)
				advancedwi.RemoveSmartParts();
		}

		/// <summary>
		/// Reuses the advanced work item if one is already registered under its name, and otherwise
		/// creates one. Cached save points and hosts are passed only for virtual templates, because
		/// only those are loaded in the background.
		/// </summary>
		internal void AddNextWizardPages() {
			_view.DisplayErrorMessage(string.Empty);

			RestoreAdvancedWorkItem advancedwi;
			if (_workItem.Items.Contains(WorkItemNames.RESTORE_ADVANCED_WORK_ITEM)) {
				advancedwi = _workItem.Items.Get(WorkItemNames.RESTORE_ADVANCED_WORK_ITEM) as
					RestoreAdvancedWorkItem;
			} else {
				advancedwi = _workItem.Items.AddNew<RestoreAdvancedWorkItem>(
					WorkItemNames.RESTORE_ADVANCED_WORK_ITEM);
			}


            if (DTO is RestoreJobTemplateDTO)
            {
                advancedwi.CachedSavepointData = _cached;
                advancedwi.CachedHosts = _hosts;
            }
            advancedwi.IsPhysicalMachine = DTO is PhysicalRestoreJobTemplateDTO;
			advancedwi.RestoreSelectionType = _advancedRestoreSelectionType;

			advancedwi.Run();
		}

		/// <summary>
		/// If the mode changed since Initialize or the last time the page was left, the cached and
		/// stored save points no longer fit the new mode and are cleared. The current mode then
		/// becomes the new baseline.
		/// </summary>
		internal void BeforeLeavePage() {
			if (_initialAdvancedRestoreSelectionType != _advancedRestoreSelectionType) {
				_spList.Clear();

                if (DTO is RestoreJobTemplateDTO)
				    ((RestoreJobTemplateDTO)DTO).SavePointSet.SavePoints.Clear();
                else
                    ((PhysicalRestoreJobTemplateDTO)DTO).SavePointSet.SavePoints.Clear();
			}

			_initialAdvancedRestoreSelectionType = _advancedRestoreSelectionType;
		}

		#region Data Resolving
		public void templateNameChanged(string value) {
			this.ValidateData(value);

		}

		public void templateDescriptionChanged(string value) {
			_view.DisplayErrorMessage(string.Empty);
		}

		public void updateTemplateName(string TemplateName) {
			DTO.Name = TemplateName;
		}

		public void updateTemplateDescription(string TemplateDescription) {
			DTO.Description = TemplateDescription;
		}

		/// <summary>
		/// For virtual templates, the page becomes valid only after both background loads have
		/// finished and the name is not empty; while loading, a loading message is shown. Physical
		/// templates are left untouched.
		/// </summary>
		public void ValidateData(string templateName) {
            if (DTO is RestoreJobTemplateDTO)
            {
                if (spReturned && hostsReturned)
                {
                    if (string.IsNullOrEmpty(templateName))
                    {
                        _view.InvalidSettings();
                    }
                    else
                    {
                        _view.ValidSettings();
                    }

                    _view.DisplayErrorMessage("");
                }
                else
                {
                    _view.InvalidSettings();
                    _view.DisplayErrorMessage(ixleVanCommonStrings.LoadingSavepointsAndHost);
                }
            }
		}

		public void DisplayNameMaxLengthMessage(int nameMaxLength) {
			_view.DisplayErrorMessage(string.Format(ixleVanCommonStrings.NameMaxLengthMessage,
				nameMaxLength));
		}

		public void DisplayDescriptionMaxLengthMessage(int descriptionMaxLength) {
			_view.DisplayErrorMessage(string.Format(ixleVanCommonStrings.
				DescriptionMaxLengthMessage, descriptionMaxLength));
		}

		#endregion Data Resolving

		#region Cache Methods
		/// <summary>
		/// For virtual templates, the loaded flags are reset and old hosts are cleared before both
		/// loads start in parallel. Each delegate is passed as the async state, so its callback can
		/// call EndInvoke on it.
		/// </summary>
		private void AddCacheObjects()
        {
            //Since we will be loading our savepoints in the background, we are going to cache them off
            // for the next save
            _spList.Clear();
            if (DTO is RestoreJobTemplateDTO)
            {
                spReturned = false;
                hostsReturned = false;
                if (_hosts != null)
                    _hosts.Clear();

                _spList.AddRange(((RestoreJobTemplateDTO)DTO).SavePointSet.SavePoints);
                this._view.DisplayErrorMessage(ixleVanCommonStrings.LoadingSavepointsAndHost);

                SavepointRetriever savepointRetriever = LoadSavepointInformation;
                HostRetriever hostRetriever = LoadHostInformation;
                savepointRetriever.BeginInvoke(SavepointCallback, savepointRetriever);
                hostRetriever.BeginInvoke(HostCallback, hostRetriever);
            }
            else
            {
                _spList.AddRange(((PhysicalRestoreJobTemplateDTO)DTO).SavePointSet.SavePoints);
            }
        }

		private delegate List<IHostSystem> HostRetriever();

		/// <summary>
		/// Runs on the thread that finished the load. EndInvoke rethrows any exception raised by
		/// LoadSavepointInformation.
		/// </summary>
		private void SavepointCallback(System.IAsyncResult result)
        {
            SavepointRetriever caller = (SavepointRetriever)result.AsyncState;
            var v = caller.EndInvoke(result);
            this._cached = v;

			AsyncFinished(true, false);
        }

		private void HostCallback(System.IAsyncResult result) {
			HostRetriever caller = (HostRetriever)result.AsyncState;
			List<IHostSystem> hosts = caller.EndInvoke(result);
            // Hosts with no name take their connection name, so the name-based matching in
            // GetUniqueHosts has a value to compare.
            foreach (var h in hosts)
            {
                if (String.IsNullOrEmpty(h.Name))
                    h.Name = h.ConnectionName;
            }
			// Disconnected hosts are deduplicated and placed first, and connected hosts are
			// appended unchanged. For example, disconnected A, disconnected A and connected B give
			// [A, B].
			List<IHostSystem> disconnectedHosts = hosts.FindAll(delegate(IHostSystem each) { return each.ConnectionState == HostConnectionStateTypes.Disconnected; });
			hosts.RemoveAll(delegate(IHostSystem each) { return each.ConnectionState == HostConnectionStateTypes.Disconnected; });

			this._hosts = GetUniqueHosts(disconnectedHosts);
			this._hosts.AddRange(hosts);

			AsyncFinished(false, true);
		}

		/// <summary>
		/// The first host with a given name is kept. Hosts whose name resolves are checked by their
		/// first resolved address only. If a host has no service console addresses, that address is
		/// assigned to it. The host is kept only if no kept host already lists that address. When
		/// resolution throws, the host is kept without the check; when it returns an empty array,
		/// the host is not added.
		/// </summary>
		private List<IHostSystem> GetUniqueHosts(List<IHostSystem> list) {
			List<IHostSystem> uniqueHosts = new List<IHostSystem>();

			foreach (IHostSystem host in list) {
				if (uniqueHosts.Exists(delegate(IHostSystem each) { return each.Name == host.Name; }) == false) {
					// test unresolved hosts if IPs already exist
					IPAddress[] nIPs = null;

					try {
						nIPs = HostResolver.RetrieveIpAddresses(host.Name);
					} catch (Exception) {
					}

					if (nIPs != null) {
						foreach (IPAddress ip in nIPs) {
							if (host.ServiceConsoleNicIPs.Count == 0) {
								host.ServiceConsoleNicIPs.Add(IPAddress.Parse(ip.ToString()));
							}

							if (uniqueHosts.Exists(delegate(IHostSystem each) { return each.ServiceConsoleNicIPs.Contains(ip); }) == false) {
								uniqueHosts.Add(host);
							}

							break;
						}
					} else {
						uniqueHosts.Add(host);
					}
				}
			}

			return uniqueHosts;
		}

		/// <summary>
		/// Each callback sets its own flag, and the page stays disabled until the second one
		/// arrives. Only then is the name in the view revalidated.
		/// </summary>
		private void AsyncFinished(bool sp, bool hosts) {

			if (sp) {
				spReturned = true;
			}

			if (hosts) {
				hostsReturned = true;
			}

			_view.InvalidSettings();
			if (spReturned && hostsReturned) {
				ValidateData(_view.GetTemplateName());
			}
		}

        /// <summary>
        /// Builds one GridVM per VM in every repository. Its root save points are those with no
        /// RootSavePointID whose machine name equals the VM name. Each root gets the save points
        /// whose RootSavePointID equals its ID. A VM with no save points is still added, with an
        /// empty list of roots.
        /// </summary>
        private BindingList<GridVM> LoadSavepointInformation()
        {
            var data = new BindingList<GridVM>();

            List<RepositoryDTO> repositories = this._repositoryService.GetAll();
            foreach (RepositoryDTO repository in repositories)
            {
                List<VirtualMachineNodeDTO> virtualMachines = this._repositoryService.GetAllVMsByRepositoryID(repository.ID);
                List<SavePointDTO> savepoints = this._repositoryService.GetAllSavePointsByRepositoryID(repository.ID);

                foreach (VirtualMachineNodeDTO vmDTO in virtualMachines)
                {
                    GridVM v = new GridVM(vmDTO.Name, repository);

                    List<SavePointDTO> virtualSPs = savepoints.FindAll(delegate(SavePointDTO x) { return x is VirtualSavePointDTO && ((VirtualSavePointDTO)x).VMUUID == vmDTO.UUID; });

                    // physicalSPs refers to the same list as virtualSPs, so the matching physical
                    // save points are added to that list and are also grouped in the root and
                    // child loops below.
                    List<SavePointDTO> physicalSPs = virtualSPs;
                    physicalSPs.AddRange(savepoints.FindAll(delegate(SavePointDTO x) { return x is PhysicalSavePointDTO && ((PhysicalSavePointDTO)x).PMUUID == vmDTO.UUID; }));

                    if (virtualSPs != null && virtualSPs.Count > 0)
                    {
                        foreach (SavePointDTO savePointDTO in virtualSPs)
                        {
                            if (savePointDTO.MachineName == v.Name)
                            {
                                if (savePointDTO.RootSavePointID == null)
                                {
                                    GridRootSavepoint root = new GridRootSavepoint(savePointDTO);
                                    v.RootSavePoints.Add(root);
                                }
                            }
                        }

                        foreach (GridRootSavepoint rootSP in v.RootSavePoints)
                        {
                            // Children are matched only by root ID, without checking the machine
                            // name, among all save points gathered for this VM.
                            List<SavePointDTO> secondarySPs = virtualSPs.FindAll(delegate(SavePointDTO x) { return x.RootSavePointID != null && x.RootSavePointID == rootSP.DTO.ID; });
                            foreach (SavePointDTO savePointDTO in secondarySPs)
                            {
                                rootSP.SavePoints.Add(new GridSavepoint(savePointDTO));
                            }
                        }
                    }

                    data.Add(v);
                }
            }

            return data;
        }

		/// <summary>
		/// Runs on a thread-pool thread through HostRetriever. HostCallback reads the returned list
		/// and changes it in place.
		/// </summary>
		private List<IHostSystem> LoadHostInformation() {
			List<IHostSystem> hosts = _inventoryService.GetAllHostSystemsOnlyWithLatestDataStores();
			return hosts;
		}
		#endregion Cache Methods
	}
}
