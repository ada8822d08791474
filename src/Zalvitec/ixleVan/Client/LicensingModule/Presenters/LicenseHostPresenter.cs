using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.LicensingModule.Interfaces;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems.Arguments;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Licensing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;

namespace Zalvitec.ixleVan.Client.LicensingModule.Presenters
{
    /// <summary>
    /// Presenter class for the license host view of the licensing module, serves as the 
    /// "controller-like" piece of the MVP pattern.
    /// </summary>
    public class LicenseHostPresenter : LicensePresenterBase<ILicenseHostView>
    {
        #region Private Member Variables

        /// <summary>
        /// Private member for the ConnectionService
        /// </summary>
        private IConnectionProvider _connectionService;

        /// <summary>
        /// Private inventoryProvider for licensing control
        /// </summary>
        private IInventoryProvider _inventoryService;

        /// <summary>
        /// A list of features as defined by our licensing entitlements
        /// </summary>
        private List<LicenseFeature> _licensedFeatures = null;

        /// <summary>
        /// Our built-up data table used to populate the view
        /// </summary>
        private DataTable _licensingTable = null;

        /// <summary>
        /// Determines if we are rendering physical machines or virtual systems
        /// </summary>
        private bool _isPhysical = false;

        #endregion

        #region Constructors
        [InjectionConstructor]
        public LicenseHostPresenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            if (workItem is ControlledWorkItem<LicensePhysicalWorkItemController>)
            {
                _isPhysical = true;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Used to handle save config data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("SaveConfigOptionsData", ThreadOption.BackgroundThread)]
        public void SaveConfigDataHandler(object sender, EventArgs e)
        {
            ApplyLicenseChanges();
        }
        /// <summary>
        /// This is the handler to be subscribed to for LicensesChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("Global::ixleVan//LicensesChanged", ThreadOption.BackgroundThread)]
        public void LicenseChanged(object sender, EventArgs e)
        {
            ViewInitialized();
            View.ResizeColumns();
        }

        /// <summary>
        /// This is the handler to be subscribed to for the HostLicenseChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("Global::ixleVan//HostLicenseChanged", ThreadOption.BackgroundThread)]
        public void HostLicenseChangedEventHandler(object sender, HostLicenseChangeEventArgs e)
        {
            if (View.IsVisible())
                return;

            ViewInitialized();
        }

        /// <summary>
        /// This is the handler to be subscribed to for the ConnectionChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("Global::ixleVan//ConnectionChanged", ThreadOption.BackgroundThread)]
        public void ConnectionChangedEvent(object sender, ConnectionDTOEventArgs e)
        {
            // We don't want to do anything if the view is already visible.
            if (View.IsVisible())
                return;

            // We are only interested in one of the options
            if (e.ConnectionType == Zalvitec.ixleVan.Facade.Enumerations.ConnectionTypes.VirtualCenter)
                ViewInitialized();
        }

        /// <summary>
        /// This is the handler to be subscribed to for the HostLoadCompleted event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("Global::ixleVan//Client//HostLoadCompleted", ThreadOption.BackgroundThread)]
        public void HostLoadCompletedEvent(object sender, DataEventArgs<WorkItem> e)
        {
            PopulateView();
            View.HideWaitPanel();
        }

        /// <summary>
        /// Apply the changes from the view to our licensing structures.
        /// </summary>
        internal void ApplyLicenseChanges()
        {
            Dictionary<FeatureTypes, List<string>> hostsAdded = new Dictionary<FeatureTypes, List<string>>();
            Dictionary<FeatureTypes, List<string>> hostsRemoved = new Dictionary<FeatureTypes, List<string>>();

            //Loop through each row and compare each cell with its original cell, if changed, then license accordingly.
            foreach (DataRow dr in _licensingTable.Rows)
            {
                foreach (LicenseFeature feature in _licensedFeatures)
                {
                    bool originalValue = (bool)dr[feature.Feature.ToString(), DataRowVersion.Original];
                    bool newValue = (bool)dr[feature.Feature.ToString()];

                    if (originalValue != newValue)
                    {
                        //Only initialize lists that we need to.
                        if (!hostsAdded.ContainsKey(feature.Feature))
                            hostsAdded.Add(feature.Feature, new List<string>());

                        if (!hostsRemoved.ContainsKey(feature.Feature))
                            hostsRemoved.Add(feature.Feature, new List<string>());

                        if (newValue)
                            hostsAdded[feature.Feature].Add(dr["Host"].ToString());
                        else
                            hostsRemoved[feature.Feature].Add(dr["Host"].ToString());
                    }
                }
            }

            //Loop through and apply the removals.
            foreach (KeyValuePair<FeatureTypes, List<string>> featureHosts in hostsRemoved)
            {
                if (featureHosts.Value.Count == 0)
                    continue;

                foreach (string host in featureHosts.Value)
                {
                    LicensingService.UnlicenseHostForFeature(host, null, featureHosts.Key);
                }
            }

            //Loop through and apply the additions.
            foreach (KeyValuePair<FeatureTypes, List<string>> featureHosts in hostsAdded)
            {
                if (featureHosts.Value.Count == 0)
                    continue;

                InventoryService.LicenseHosts(featureHosts.Key, featureHosts.Value);
            }

            //Update the view
            ViewInitialized();
        }

        /// <summary>
        /// Decrease cpu sockets used for a given feature.
        /// </summary>
        /// <param name="featureName">String version of <see cref="LicenseFeature"/></param>
        /// <param name="cpuSocket"></param>
        internal void DecreaseSocketsUsed(string featureName, int cpuSocket)
        {
            IncreaseOrDecreaseSocketsUsed(featureName, cpuSocket, false);
        }

        /// <summary>
        /// Increase cpu sockets used for a given feature.
        /// </summary>
        /// <param name="featureName">String version of <see cref="LicenseFeature"/></param>
        /// <param name="cpuSocket"></param>
        internal void IncreaseSocketsUsed(string featureName, int cpuSocket)
        {
            IncreaseOrDecreaseSocketsUsed(featureName, cpuSocket, true);
        }
        /// <summary>
        /// Decrease machines used for physical machine license count
        /// </summary>
        internal void DecreaseMachineCountUsed()
        {
            IncreaseOrDesreaseMachineCountUsed(false);
        }
        /// <summary>
        /// Increase machines used for physical machine license count
        /// </summary>
        internal void IncreaseMachineCountUsed()
        {
            IncreaseOrDesreaseMachineCountUsed(true);
        }

        /// <summary>
        /// Used to either increase or decrease the sockets used for a cetain feautre
        /// </summary>
        /// <param name="featureName"></param>
        /// <param name="cpuSocket"></param>
        /// <param name="shouldIncrease"></param>
        private void IncreaseOrDecreaseSocketsUsed(string featureName, int cpuSocket, bool shouldIncrease)
        {
            FeatureTypes feature = (FeatureTypes)Enum.Parse(typeof(FeatureTypes), featureName);

            LicenseFeature fl = _licensedFeatures.Find(l => l.Feature == feature);

            if (fl == null)
            {
                return;
            }
            _licensedFeatures.Remove(fl);

            int cpusUsed;

            if (shouldIncrease)
            {
                cpusUsed = fl.CpusUsed + cpuSocket;
            }
            else
            {
                cpusUsed = fl.CpusUsed - cpuSocket;
            }

            LicenseFeature _newFl = new LicenseFeature(fl.Feature, fl.Version, fl.Length, fl.CpusAllowed, cpusUsed, fl.MachinesAllowed, fl.MachinesUsed, fl.TrialDays, fl.RemainingDays, fl.ExpirationDate);
            _licensedFeatures.Add(_newFl);
            View.UpdateLicenseSummary(GetLicensedFeaturesSorted());
            //Resize Wizard window if this view is rendered in the wizard
            if (InputArgs != null && InputArgs is LicenseInfoViewInputArgs && ((LicenseInfoViewInputArgs)InputArgs).RenderType == LicenseInfoViewInputArgs.RenderingType.Wizard)
            {
                View.LayoutForWizard();
            }
        }
        /// <summary>
        /// Used to to either increase or decrease machines used for physical license count
        /// </summary>
        /// <param name="shouldIncrease"></param>
        private void IncreaseOrDesreaseMachineCountUsed(bool shouldIncrease)
        {
            if (!_licensedFeatures.Any(f => f.Feature == FeatureTypes.PhysicalMachines))
            {
                return;
            }

            LicenseFeature fl = _licensedFeatures.Find(l => l.Feature == FeatureTypes.PhysicalMachines);
            _licensedFeatures.Remove(fl);
            int machinesUsed;

            if (shouldIncrease)
            {
                machinesUsed = fl.MachinesUsed + 1;
            }
            else
            {
                machinesUsed = fl.MachinesUsed - 1;
            }

            LicenseFeature _newFl = new LicenseFeature(fl.Feature, fl.Version, fl.Length, fl.CpusAllowed, fl.CpusUsed, fl.MachinesAllowed, machinesUsed, fl.TrialDays, fl.RemainingDays, fl.ExpirationDate);
            _licensedFeatures.Add(_newFl);
            View.UpdateLicenseSummary(GetLicensedFeaturesSorted());
            //Resize window if this view is rendered in the wizard
            if (InputArgs != null && InputArgs is LicenseInfoViewInputArgs && ((LicenseInfoViewInputArgs)InputArgs).RenderType == LicenseInfoViewInputArgs.RenderingType.Wizard)
            {
                View.LayoutForWizard();
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Check to see if the license feature has enough sockets available to license the host.
        /// </summary>
        /// <param name="featureName">String version of a <see cref="LicenseFeature"/></param>
        /// <param name="cpuSockets"></param>
        /// <returns></returns>
        internal bool CanLicenseHost(string featureName, int cpuSockets)
        {
            FeatureTypes feature = (FeatureTypes)Enum.Parse(typeof(FeatureTypes), featureName);

            //Make sure we have a license for the feature being changed.
            LicenseFeature fl = _licensedFeatures.Find(lf => lf.Feature == feature);

            if (fl == null)
                return false;

            if (fl.CpusUsed + cpuSockets > fl.CpusAllowed)
                return false;

            return true;
        }
        /// <summary>
        /// Check to see if the physical machine license has enough machines available to license another one.
        /// </summary>
        /// <returns></returns>
        internal bool CanLisensePhysicalMachine()
        {
            //Make sure we have a license for the feature being changed.
            LicenseFeature fl = _licensedFeatures.Find(lf => lf.Feature == FeatureTypes.PhysicalMachines);

            if (fl == null)
                return false;

            if (fl.MachinesUsed >= fl.MachinesAllowed)
                return false;

            return true;
        }

        /// <summary>
        /// Used to populate the view
        /// </summary>
        private void PopulateView()
        {
            //Get currently licensed features
            _licensedFeatures = LicensingService.GetAllLicenseFeatures(System.Threading.Thread.CurrentThread.CurrentUICulture.Calendar);

            //Construct our datatable
            _licensingTable = CreateDataTable();

            //Get our lists of sources and licensed hosts to prime our data table
            bool forPhysical = _licensedFeatures.Any(f => f.Feature == FeatureTypes.PhysicalMachines);


            var licensedFeaturesSorted = GetLicensedFeaturesSorted();
            List<string>[] featureHosts = new List<string>[licensedFeaturesSorted.Count];

            List<string> licensedHosts = new List<string>();
            List<string> licensedPhysicalHosts = new List<string>();
            for (int i = 0; i < licensedFeaturesSorted.Count; i++)
            {
                featureHosts[i] = LicensingService.GetHostsLicensedForFeature(licensedFeaturesSorted[i].Feature);

                if (licensedFeaturesSorted[i].Feature == FeatureTypes.PhysicalMachines)
                {
                    licensedPhysicalHosts.AddRange(featureHosts[i]);
                }
                else
                {
                    licensedHosts.AddRange(featureHosts[i]);
                }
            }

            licensedHosts = licensedHosts.Distinct().ToList();
            licensedPhysicalHosts = licensedPhysicalHosts.Distinct().ToList();


            //Lets start populating our data table with our hosts.
            if (IsPhysical)
            {
                foreach (string host in licensedPhysicalHosts)
                {
                    PhysicalMachineInventoryNodeDTO phyHostInv = new PhysicalMachineInventoryNodeDTO()
                    {
                        Name = host,                    
                    };

                    CreateRow(_licensingTable, phyHostInv, featureHosts);

                }
            }
            else
            {
                //Build up the hosts for virtualization.
                foreach (string host in licensedHosts)
                {
                    int sockets = 0;

                    foreach (LicenseFeature fl in licensedFeaturesSorted)
                    {
                        //We are only interested in the first instance.
                        if (sockets == 0)
                        {
                            sockets = LicensingService.GetCpuSocketsUsedOnHostForFeature(host, null, fl.Feature);
                        }
                    }

                    HostSystemNodeDTO hostSysData = new HostSystemNodeDTO()
                    {
                        Name = host,
                        NumCPUPackages = sockets
                    };

                    CreateRow(_licensingTable, hostSysData, featureHosts);
                }
            }

            //If we have a physical machine license, add all the physical machines.
            if (IsPhysical)
            {
                if (forPhysical)
                {
                    IInventoryNode[] physicalMachines = _inventoryService.GetPhysicalMachines();
                    foreach (IInventoryNode physicalMachine in physicalMachines)
                    {
                        CreateRow(_licensingTable, physicalMachine, featureHosts);
                    }
                }              
            }
            else
            {
                //Otherwise, load the hosts and add them.
                List<HostSystemNodeDTO> _hosts = _inventoryService.GetInventoryByType<HostSystemNodeDTO>();
                foreach (HostSystemNodeDTO host in _hosts)
                {
                    CreateRow(_licensingTable, host, featureHosts);
                }
            }

            _licensingTable.AcceptChanges();

            //Update the summary data...
           List<LicenseFeature> features = _licensedFeatures.Where(licensedFeature => licensedFeature.Feature == FeatureTypes.EntVMExpress
                || licensedFeature.Feature == FeatureTypes.EntVirtualCheckpoint).ToList();
           if (features.Count > 0)
           {
               View.UpdateLicenseSummary(new List<LicenseFeature>());
           }
           else
           {
               View.UpdateLicenseSummary(_licensedFeatures);
           }
            // Populate the view.
            View.Populate(_licensingTable);

            //Resize window if this view is rendered in the wizard
            if (InputArgs != null && InputArgs is LicenseInfoViewInputArgs && ((LicenseInfoViewInputArgs)InputArgs).RenderType == LicenseInfoViewInputArgs.RenderingType.Wizard)
            {
                View.LayoutForWizard();
            }
            View.HideWaitPanel();
        }

        /// <summary>
        /// Used to complete the view initialization process.
        /// </summary>
        internal void ViewInitialized()
        {
            // Wait for the cachLoading to finish to populate this view
            if (InventoryService.IsCacheLoading())
            {
                View.ShowWaitPanel();
            }
            else
            {
                PopulateView();
                View.HideWaitPanel();
            }
        }
        /// <summary>
        /// Build the rows that will eventually make up our view.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="licenseNode"></param>
        /// <param name="featureHosts"></param>
        private void CreateRow(DataTable dt, IInventoryNode licenseNode, List<string>[] featureHosts)
        {
            // If the host node credentials have been changed, we don't want the client to have shown the old node
            string licensedHost = _inventoryService.CheckForHostCredentials(licenseNode.Name);
            if (string.IsNullOrEmpty(licensedHost))
            {
                licensedHost = licenseNode.Name;
            }

            //Lets first check to see if we already have this host in the table.
            if (dt.Rows.Cast<DataRow>().Any(dtRow => dtRow["Host"].ToString().ToUpperInvariant() == licenseNode.Name.ToUpperInvariant()))
                return;

            // If the host node has been already added by connetion name, return (the name of a host's own connection: a vCenter's host carries the vCenter's)
            if (licenseNode.ConnectionName != null && !(_inventoryService.GetConnectionByName(licenseNode.ConnectionName) is VcConnectionDTO))
            {
                if (dt.Rows.Cast<DataRow>().Any(dtRow => dtRow["Host"].ToString().ToUpperInvariant() == licenseNode.ConnectionName.ToUpperInvariant()))
                {
                    return;
                }
            }

            // If the host node credentials have been changed, the licensing info doesn't carry over.  We don't want the lincesing user to get confused.
            if (dt.Rows.Cast<DataRow>().Any(dtRow => dtRow["Host"].ToString().ToUpperInvariant() == licensedHost.ToUpperInvariant()))
            {
                return;
            }


            // If we get this far, lets build another row...
            DataRow dr = dt.NewRow();
            var licensedFeaturesSorted = GetLicensedFeaturesSorted();
            for (int i = 0; i < licensedFeaturesSorted.Count; i++)
            {
                List<string> currentListOfHostsForFeature = featureHosts[i];

                bool isLicensed = currentListOfHostsForFeature.Any(s => s.ToUpperInvariant() == licenseNode.Name.ToUpperInvariant());

                    // If the host was not found by its name, try its connection name
                    if (!isLicensed)
                    {
                        if (licenseNode.ConnectionName == null || licenseNode.Name == licenseNode.ConnectionName)
                        {
                            currentListOfHostsForFeature = featureHosts[i];
                            isLicensed = currentListOfHostsForFeature.Any(s => s.ToUpperInvariant() == licenseNode.Name.ToUpperInvariant());

                        }
                        else
                        {
                            currentListOfHostsForFeature = featureHosts[i];
                            isLicensed = currentListOfHostsForFeature.Any(s => s.ToUpperInvariant() == licenseNode.ConnectionName.ToUpperInvariant());

                        }
                    }

                dr[licensedFeaturesSorted[i].Feature.ToString()] = isLicensed;
            }

            dr["Host"] = licensedHost;

            //If this is a host system, add cpu socket counts
            if (licenseNode is HostSystemNodeDTO)
            {
                HostSystemNodeDTO hostSys = licenseNode as HostSystemNodeDTO;
                dr["Sockets"] = hostSys.NumCPUPackages;
            }
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Create our starter DataTable to load up our data with.
        /// </summary>
        /// <returns></returns>
        private DataTable CreateDataTable()
        {
            DataTable dt = new DataTable("LicensedHosts");
            var licensedfeatures = GetLicensedFeaturesSorted();
            // Feature Columns, one for each licensed feature
            foreach (LicenseFeature fl in licensedfeatures)
            {
                DataColumn dc = new DataColumn(fl.Feature.ToString(), typeof(bool));
                dc.DefaultValue = false;
                dt.Columns.Add(dc);
            }

            // Host Column
            DataColumn dcHost = new DataColumn("Host", typeof(string));
            dt.Columns.Add(dcHost);

            //Cpus Used Column
            DataColumn dcCpus = new DataColumn("Sockets", typeof(int));
            dcCpus.Caption = "Cpu Sockets";
            dt.Columns.Add(dcCpus);
            return dt;
        }

        /// <summary>
        /// Used to generate a feature caption for a feature
        /// </summary>
        /// <param name="featureName"></param>
        /// <returns></returns>
        public string GetCaption(string featureName)
        {
            FeatureTypes feature;
            //Try to parse the feature..
            try
            {
                feature = (FeatureTypes)Enum.Parse(typeof(FeatureTypes), featureName);
            }
            catch
            {
                return featureName;
            }

            return LicensingService.GetFullFriendlyFeatureName(feature);
        }

        /// <summary>
        /// Get feature friendly name with version.
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public string GetCaption(LicenseFeature feature)
        {
            return LicensingService.GetFullFriendlyFeatureName(feature.Feature, feature.Version);
        }

        /// <summary>
        /// Get list Licensed Features sorted
        /// </summary>
        /// <returns></returns>
        public List<LicenseFeature> GetLicensedFeaturesSorted()
        {
            if (_licensedFeatures == null)
            {
                _licensedFeatures = LicensingService.GetAllLicenseFeatures(System.Threading.Thread.CurrentThread.CurrentUICulture.Calendar);              
            }

            if (_licensedFeatures == null)
                return new List<LicenseFeature>();

            _licensedFeatures.Sort((LicenseFeature a, LicenseFeature b) => ((a.Feature).ToString().ToUpperInvariant()).CompareTo(b.Feature.ToString().ToUpperInvariant()));
            return _licensedFeatures;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Property to determien if we are render virtualization or physcial machines
        /// </summary>
        public bool IsPhysical
        {
            get { return _isPhysical; }
        }
        /// <summary>
        /// Connection Provider Service
        /// </summary>
        [ServiceDependency]
        public IConnectionProvider ConnectionService
        {
            set
            {
                _connectionService = value;              
            }
        }

        /// <summary>
        /// InventoryProvider Service
        /// </summary>
        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            private get
            {
                return _inventoryService;
            }
            set
            {
                _inventoryService = value;
            }
        }
        #endregion
    }
}
