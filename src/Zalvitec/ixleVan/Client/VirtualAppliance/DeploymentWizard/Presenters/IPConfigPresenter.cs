/*
 * Copies the IP configuration step's network settings into the deployment DTO shared through the
 * wizard work item. GetViewParameters first blanks every address and DNS field. It then refills
 * the static address fields only when DHCP is off, and the DNS fields only when static DNS is on,
 * so values typed in an earlier mode do not survive a switch. View must be assigned before
 * GetViewParameters is called.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.Licensing;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters
{
    public class IPConfigPresenter : PresenterBase
    {
        #region Member Fields

        internal readonly WorkItem _workItem;
        private VADeploymentDTO _deploymentDTO;
        private IIPConfigView _view;

        #endregion

        #region Constructors

        [InjectionConstructor]
        public IPConfigPresenter(WorkItem workItem)
        {
            _workItem = workItem;
            _workItem.Items.Add(this);
            // The cast throws unless the work item is a VADeploymentWizardWorkItem.
            _deploymentDTO = ((VADeploymentWizardWorkItem)_workItem).DeploymentDTO;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Only the presenter reads the view; others can only set it.
        /// </summary>
        internal IIPConfigView View
        {
            private get { return this._view; }
            set { this._view = value; }
        }

        public VADeploymentDTO DeploymentDTO
        {
            get { return _deploymentDTO; }
        }
       
        #endregion

        #region Public Methods

        public void Initialize()
        {
        }

        public void GetViewParameters()
        {
            // The two flags are stored first because they decide which of the fields below get
            // filled.
            _deploymentDTO.UseDHCP = View.GetUseDHCP();

            _deploymentDTO.UseStaticDNS = View.GetUseStaticDNS();
            //Before storing the value blank it out
            _deploymentDTO.StaticIP = string.Empty;
            _deploymentDTO.GateWay = string.Empty;
            _deploymentDTO.NetMask = string.Empty;
            _deploymentDTO.PrimaryDNS = string.Empty;
            _deploymentDTO.SecondaryDNS = string.Empty;
            _deploymentDTO.Domain = string.Empty;
            _deploymentDTO.Search = string.Empty;
            // Example: DHCP on and static DNS on leave StaticIP, NetMask and GateWay empty and
            // fill the four DNS fields.
            if (_deploymentDTO.UseDHCP == false) //set when the user deselects use DHCP
            {
                _deploymentDTO.StaticIP = View.GetIPAddress();
                _deploymentDTO.NetMask = View.GetSubnetMask();
                _deploymentDTO.GateWay = View.GetGateway();
            }

            if (_deploymentDTO.UseStaticDNS == true) //set when the user selects Domain Name Servers
            {
                _deploymentDTO.PrimaryDNS = View.GetPrimaryDNS();
                _deploymentDTO.SecondaryDNS = View.GetSecondaryDNS();
                _deploymentDTO.Domain = View.GetDomain();
                _deploymentDTO.Search = View.GetSearch();
            }
        }

        #endregion
    }
}
