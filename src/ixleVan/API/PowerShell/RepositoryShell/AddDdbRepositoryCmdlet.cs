using System;
using System.Management.Automation;
using PSAPI = ixleVan.API.PowerShell.vAPIService;


namespace ixleVan.API.PowerShell.RepositoryShell
{
    /// <summary>
    /// Adds a DDB repository to the infrastructure of the virtual appliance.
    /// </summary>
    [Cmdlet(VerbsCommon.Add, "DdbRepository", SupportsShouldProcess = true)]
    public class AddDdbRepository : Cmdlet
    {
        private string server = string.Empty;
        private string name = string.Empty;
        private string user = string.Empty;
        private string password = string.Empty;
        private string storageunit = string.Empty;
        private string description = string.Empty;


        #region ParametersDefinition

        /// <summary>
        /// The IP or FQDN of the DDB server which will host the repository.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The DDB Server FQDN or IP.")]
        public string Server
        {
            get { return this.server; }
            set { this.server = value; }
        }

        /// <summary>
        /// The storage unit on the DDB datadomain where the repository will reside.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The DDB Storage Unit")]
        public string StorageUnit
        {
            get { return this.storageunit; }
            // The API method expects a single \ prior to the storage unit.
            set { this.storageunit = value.Replace(@"\\", @"\"); }
        }

        /// <summary>
        /// The user with sufficient privileges to access the target storage unit on the DDB server.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The User Name to access the DDB Server.")]
        public string User
        {
            get { return this.user; }
            set { this.user = value; }
        }

        /// <summary>
        /// The password for the specified DDB server's user.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 3, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The Password to access the DDB Server.")]
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        /// <summary>
        /// A friendly name to associate with the new DDB server.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 4, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "A friendly name describing this DDB server.")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// An optional description of the new DDB server.
        /// </summary>
        [Parameter(Position = 5, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The Description describing the DDB server.")]
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// This will cause an existing repository with the same name to be overwritten by this call.
        /// </summary>
        [Parameter(Position = 6, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to overwrite the existing repository if one exists")]
        public bool Overwrite
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether to import the save points as readonly or readwrite
        /// </summary>
        [Parameter(Position = 7, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to import the save points as read-write or readonly.")]
        public string ImportOption
        {
            get;
            set;
        }
        #endregion

        #region Cmdlet Overrides

        /// <summary>
        /// Adds a DDB repository to the list of repositories stored on the virtual appliance.
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddDdbRepository::ProcessRecord");

                PSAPI.IVAPIHost apiImpl = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Host proxy created.  mgr = " + apiImpl);
                PSLogger.Instance.Logger.WriteDebug("Issuing AddDdbRepository Call.");

                if (ImportOption == null)
                {
                    ImportOption = "NONE";
                }

                ixleVan.API.Services.Common.Enumerations.ImportOptions op;
                switch(ImportOption.ToUpper())
                {
                    case "READWRITE":
                        op = ixleVan.API.Services.Common.Enumerations.ImportOptions.ReadWrite;
                        break;
                    case "READONLY":
                        op = ixleVan.API.Services.Common.Enumerations.ImportOptions.ReadOnly;
                        break;
                    case "NONE":
                        op = ixleVan.API.Services.Common.Enumerations.ImportOptions.None;
                        break;
                    default:
                        throw new System.ArgumentException("Specified Import Option is not supported. Supported options are ReadWrite, ReadOnly and None.");
                }

                if (!ShouldProcess(this.Name, "Add DDB repository"))
                    return;
                apiImpl.AddDdbRepository(this.Name, this.Description, this.Server, this.StorageUnit,
                    this.User, this.Password, this.Overwrite, op);
            }
            catch (Exception e)
            {
                PSLogger.Instance.Logger.WriteError(e.Message);
                WriteError(new ErrorRecord(e, "1", ErrorCategory.InvalidResult, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddDdbRepository::ProcessRecord");
            }

        }

        #endregion
    }
}
