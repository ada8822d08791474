/*
 * Backs the appliance selection step of the deployment wizard. The constructor registers the
 * presenter in the wizard work item and takes the deployment DTO from it, and the services arrive
 * through setter injection. Initialize resolves where an already downloaded appliance image lives,
 * and ValidateFileName checks that a chosen image file name carries a version of at least 1.8.0.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters
{
    /// <summary>
    /// Application module presenter to deploy vZva
    /// </summary>
	public class VASelectionPresenter : PresenterBase
    {
        #region Fieldss
        /// <summary>
        /// The constructor sets _workItem and _deploymentDTO; _view and the two services are filled
        /// in by their setters.
        /// </summary>
        internal readonly WorkItem _workItem;
        IVASelectionView _view;
        VADeploymentDTO _deploymentDTO;
        IInventoryProvider _inventoryService;
        IVirtualApplianceProvider _VaService;
        #endregion


        #region Dependecy Services

        /// <summary>
        /// Inventory Service Dependency Injection
        /// </summary>
        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            set 
            { 
                _inventoryService = value;
            }
        }

        /// <summary>
        /// Va Service Dependency Injection
        /// </summary>
        [ServiceDependency]
        public IVirtualApplianceProvider VaService
        {
            set
            {
                _VaService = value;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets vZVA View
        /// </summary>
        internal IVASelectionView View
        {
            private get { return _view; }
            set { _view = value; }
        }

        /// <summary>
        /// Gets deployment DTO
        /// </summary>
        internal VADeploymentDTO DeploymentDTO
        {
            get { return _deploymentDTO; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="VASelectionPresenter"/> class.
        /// </summary>
        /// <param name="workItem">Workitem.</param>
        [InjectionConstructor]
        public VASelectionPresenter(WorkItem workItem)
        {
            _workItem = workItem;
            _workItem.Items.Add(this);

            // The work item must be a VADeploymentWizardWorkItem, otherwise this cast throws.
            _deploymentDTO = ((VADeploymentWizardWorkItem)_workItem).DeploymentDTO;
        }
        #endregion

        #region Interface actions

        /// <summary>
        /// A non-empty FileLocation is treated as a folder. The service's deployed file name is
        /// appended to it, or the location is cleared when the service reports no name. An empty
        /// location is left as it is.
        /// </summary>
        public void Initialize()
        {
            // check to see if we already have a ova download
            if (!string.IsNullOrEmpty(_deploymentDTO.FileLocation))
            {
                string fileName = _VaService.DeployedOVAFileName;

                if (string.IsNullOrEmpty(fileName))
                {
                    _deploymentDTO.FileLocation = string.Empty;
                }
                else
                {
                    _deploymentDTO.FileLocation = System.IO.Path.Combine(_deploymentDTO.FileLocation, fileName);
                }
            }
        }

        /// <summary>
        /// Accepts a file only when its name, lowercased and without its last extension, starts
        /// with one of two known prefixes and encodes a version of at least 1.8.0. Any other name
        /// returns false.
        /// </summary>
        public bool ValidateFileName(string fileNamePath)
        {
            string fileName = System.IO.Path.GetFileNameWithoutExtension(fileNamePath);
            fileName = fileName.ToLower();

            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            // minimum version required, not actual OVA version
            Version minBuildVersion = new Version("1.8.0");

            try
            {
                if (fileName.StartsWith("vzva"))
                {
                    // Example: vzva-1.9.0.ova becomes vzva-1.9.0 and splits into vzva and 1.9.0;
                    // since 1.9.0 >= 1.8.0, it returns true, while vzva-1.7.2 returns false.
                    string[] parts = fileName.Split(new char[] { '-' }, 2);
                    if (parts.Length == 2)
                    {
                        Version hotFixVersion = new Version(parts[1]);
                        return (hotFixVersion >= minBuildVersion);
                    }
                }
                else if (fileName.StartsWith("quest_ixlevan-virtual-appliance"))
                {
                    // The split stops at three parts, so any further underscores stay in the last
                    // part. That part must be exactly three characters, each taken as one version
                    // component, so 190 becomes 1.9.0.
                    string[] parts = fileName.Split(new char[] { '_' }, 3);
                    if (parts.Length == 3)
                    {
                        if (parts[2].Length == 3)
                        {
                            Version hotFixVersion = new Version(parts[2][0] + "." + parts[2][1] + "." + parts[2][2]);
                            return (hotFixVersion >= minBuildVersion);
                        }
                    }
                }
            }
            catch
            {
                // Version text that is not numeric makes the Version constructor throw, and that
                // is reported as an invalid name.
                return false;
            }

            return false;
        }

        #endregion

    }
}
