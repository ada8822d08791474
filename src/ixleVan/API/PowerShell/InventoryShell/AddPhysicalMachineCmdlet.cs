using System;
using System.Management.Automation;
using PSAPI = ixleVan.API.PowerShell.vAPIService;


namespace ixleVan.API.PowerShell.InventoryShell
{
    /// <summary>
    /// Adds a physical machine to the inventory of the virtual appliance.
    /// </summary>
    [Cmdlet(VerbsCommon.Add, "PhysicalMachine", SupportsShouldProcess = true)]
    public class AddPhysicalMachine : Cmdlet
    {
        private string dns = string.Empty;
        private string user = string.Empty;
        private string password = string.Empty;
        private string agentLocation = string.Empty;
        private int port = 51000;
        private bool isInstallAgent = false;

        #region ParametersDefinition

        /// <summary>
        /// The DNS or IP for the Physical Machine we are trying to add
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The DNS or IP for the Physcial Machine")]
        public string DNSorIP
        {
            get { return this.dns; }
            set { this.dns = value; }
        }

        /// <summary>
        /// The Username of the Physical Machine
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The Username to add the Physical Machine")]
        public string Username
        {
            get { return this.user; }
            set { this.user = value; }
        }

        /// <summary>
        /// The Password of the Physical Machine
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The Password to add the Physical Machine")]
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        /// <summary>
        /// The Port of the Physical Machine, default value should be 51000
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 3, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The Port to add the Physical Machine")]
        public int Port
        {
            get { return this.port; }
            set { this.port = value; }
        }

        /// <summary>
        /// The IsInstallAgent of the Physical Machine, The default value is false
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 4, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Install Physical Client on Machine ?")]
        public bool IsInstallAgent
        {
            get { return this.isInstallAgent; }
            set { this.isInstallAgent = value; }
        }

        /// <summary>
        /// The AgentLocation of the Physical Machine, the default value is String.Empty
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 5, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Physical Client Installation Location")]
        public string AgentLocation
        {
            get { return this.agentLocation; }
            set { this.agentLocation = value; }
        }

        #endregion

        #region Cmdlet Overrides

        /// <summary>
        /// Adds a physical machine to the list of managed machines on the specified virtual appliance.
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddPhysicalMachine::ProcessRecord");

                if (string.IsNullOrEmpty(Password))
                {
                    throw new ArgumentException("Password needs to be specified");
                }

                if (!ShouldProcess(DNSorIP, "Add physical machine"))
                {
                    return;
                }

                PSAPI.IVAPIHost apiImpl = VAPIHostClientFactory.Create();

                PSLogger.Instance.Logger.WriteDebug("Issuing AddPhysicalMachine Call.");
                apiImpl.AddPhysicalMachine(DNSorIP, Username, Password, Port, IsInstallAgent, AgentLocation);

                WriteObject(apiImpl.GetConnectionByName(DNSorIP));
            }
            catch (Exception e)
            {
                PSLogger.Instance.Logger.WriteDebug(e.Message);
                WriteError(new ErrorRecord(e, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddPhysicalMachine::ProcessRecord");
            }
        }

        #endregion
    }
}
