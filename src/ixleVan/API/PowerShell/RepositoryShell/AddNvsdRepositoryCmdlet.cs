using System;
using System.Management.Automation;
using PSAPI = ixleVan.API.PowerShell.vAPIService;


namespace ixleVan.API.PowerShell.RepositoryShell
{
    /// <summary>
    /// Adds a NVSD repository to the infrastructure of the virtual appliance.
    /// </summary>
    [Cmdlet(VerbsCommon.Add, "NvsdRepository", SupportsShouldProcess = true)]
    public class AddNvsdRepository : Cmdlet
    {
        private string name = string.Empty;
        private string description = string.Empty;
        private string server = string.Empty;
        private string user = string.Empty;
        private string password = string.Empty;
        private string targetDirectory = string.Empty;

        #region ParametersDefinition

        /// <summary>
        /// The IP or FQDN of the NVSD server which will host the repository.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The NVSD Server FQDN or IP.")]
        public string Server
        {
            get { return this.server; }
            set { this.server = value; }
        }

        /// <summary>
        /// The directory on the NVSD server where the repository will reside.
        /// </summary>
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The NVSD Target Directory.")]
        public string TargetDirectory
        {
            get { return this.targetDirectory; }
            set { this.targetDirectory = value.Replace("//", "/" ).Trim( new Char[] { '/' } ); }
        }

        /// <summary>
        /// The user on the NVSD server with sufficient privileges to access the target directory
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The NVSD User Name.")]
        public string User
        {
            get { return this.user; }
            set { this.user = value; }
        }

        /// <summary>
        /// The password for the specified NVSD server's user.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 3, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The NVSD Password.")]
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        /// <summary>
        /// A friendly name to associate with the new NVSD server.
        /// </summary>
        [Parameter(Position = 4, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "A friendly name describing this NVSD server.")]
        [ValidateNotNullOrEmpty]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// An optional description of the new NVSD server.
        /// </summary>
        [Parameter(Position = 5, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The Description describing the NVSD server.")]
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
        /// Adds a NVSD repository to the list of repositories stored on the virtual appliance.
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddNVSDRepository::ProcessRecord");

                PSAPI.IVAPIHost apiImpl = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Host proxy created.  mgr = " + apiImpl);
                PSLogger.Instance.Logger.WriteDebug("Issuing AddNvsdRepository Call.");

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

                if (!ShouldProcess(this.Name, "Add NVSD repository"))
                    return;
                apiImpl.AddNVSDRepository(this.Name, this.Description, this.Server, this.TargetDirectory,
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
                PSLogger.Instance.Logger.LeaveMethod("AddNVSDRepository::ProcessRecord");
            }
        }

        #endregion
    }
}
