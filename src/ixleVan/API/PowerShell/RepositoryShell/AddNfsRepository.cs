/*
 * Implements the Add-NfsRepository cmdlet, which registers a directory under an NFS export as a
 * repository through the IVAPIHost client. No credentials are involved: the server, export and
 * target paths, plus the name and options, are bound from parameters or pipeline properties.
 * ProcessRecord converts the ImportOption text to an ImportOptions value and asks ShouldProcess
 * before making one AddNfsRepository call. Exceptions are logged and reported as non-terminating
 * errors, and the factory is disposed in finally.
 */
using System;
using System.Management.Automation;

using ixleVan.API.PowerShell.vAPIService;
using ImportOptions = ixleVan.API.Services.Common.Enumerations.ImportOptions;

namespace ixleVan.API.PowerShell.RepositoryShell
{
    /// <summary>
    /// This cmdlet should add an NFS share repository to the ixleVan Console and Service.
    /// </summary>
    /// <remarks>
    /// This cmdlet adds a share defined by a combination of server, service and directory values.
    /// </remarks>
    /// <example>
    ///   <code>Add-NfsRepository -Server 192.168.1.10 -ExportDirectory backups -TargetDirectory backup1</code>
    /// </example>
    [Cmdlet(VerbsCommon.Add, "NfsRepository", SupportsShouldProcess = true)]
    public class AddNfsRepository : Cmdlet
    {
        /// <summary>
        /// Fields start empty, so an omitted Description or EncryptionPassword is sent as
        /// string.Empty.
        /// </summary>
        string server = string.Empty;
        string name = string.Empty;
        string exportDirectory = string.Empty;
        string targetDirectory = string.Empty;
        string description = string.Empty;

        string encryptPassword = string.Empty;

        /// <summary>The description of the server</summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The NFS Server FQDN or IP.")]
        [ValidateNotNullOrEmpty]
        public string Server
        {
            get { return server; }
            set { server = value; }
        }

        /// <summary>The description of the directory path setting</summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The NFS Export Directory.")]
        public string ExportDirectory
        {
            get { return exportDirectory; }
            // The export path is normalized the same way as the target path. For example,
            // "/backups//" becomes "/backups/" after Replace and "backups" after Trim('/').
            set { exportDirectory = value.Replace("//", "/").Trim('/'); }
        }

        /// <summary>The description of the directory path setting</summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The NFS Target Directory.")]
        public string TargetDirectory
        {
            get { return targetDirectory; }
            // Input that is only slashes passes ValidateNotNullOrEmpty but is stored as an empty
            // string.
            set { targetDirectory = value.Replace("//", "/").Trim('/'); }
        }

        /// <summary>The friendly name of the share</summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 3, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "A friendly name describing this NFS server.")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>The description of the share</summary>
        [Parameter(Position = 4, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The Description describing the NFS server.")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>Whether to overwrite an existing repository</summary>
        [Parameter(Position = 5, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to overwrite the existing repository if one exists")]
        public bool Overwrite
        {
            // Overwrite is a bool rather than a switch, so it takes an explicit value such as
            // -Overwrite $true and defaults to false.
            get;
            set;
        }

        /// <summary>Enable Encryption?</summary>
        [Parameter(Position = 6, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to enable encryption on backups on this repository")]
        public bool EnableEncryption
        {
            get;
            set;
        }

        /// <summary>Password on encryption</summary>
        [Parameter(Position = 7, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The encryption Password.")]
        [ValidateNotNullOrEmpty]
        public string EncryptionPassword
        {
            get { return encryptPassword; }
            set { encryptPassword = value; }
        }

        /// <summary>Import option</summary>
        [Parameter(Position = 8, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to import the save points as read-write or readonly.")]
        public string ImportOption
        {
            // This free text is checked in ProcessRecord, not during binding.
            get;
            set;
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddNfsRepository::ProcessRecord");
                // The client is created before ImportOption is checked, so invalid input still
                // reaches Dispose in finally after a Create.
                IVAPIHost mgr = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing AddNfsRepository Call.");
                // An unbound ImportOption is replaced by NONE, and the value is written back to
                // the property.
                if (ImportOption == null) ImportOption = "NONE";
                ImportOptions ioption;
                // ToUpper makes the comparison ignore case, so "None", "none" and "NONE" all
                // select ImportOptions.None.
                switch (ImportOption.ToUpper())
                {
                    case "READWRITE":
                        ioption = ImportOptions.ReadWrite;
                        break;
                    case "READONLY":
                        ioption = ImportOptions.ReadOnly;
                        break;
                    case "NONE":
                        ioption = ImportOptions.None;
                        break;
                    default:
                        // This exception is caught below and reported as an error, and no
                        // repository is added.
                        throw new ArgumentException("Specified Import Option is not supported. Supported options are ReadWrite, ReadOnly and None.");
                }
                // The call passes TargetDirectory before ExportDirectory, the reverse of their
                // parameter positions 2 and 1. The service argument order decides this, not the
                // parameter order.
                if (ShouldProcess(Name, "Add-NfsRepository"))
                    mgr.AddNfsRepository(Name, Description, Server, TargetDirectory, ExportDirectory, Overwrite, EnableEncryption, EncryptionPassword, ioption);
                PSLogger.Instance.Logger.WriteDebug("OK");
            }
            catch (Exception ex)
            {
                // Only the message is logged; the ErrorRecord carries the full exception with id
                // "1".
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "1", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                // This runs whether the call succeeded, was declined or threw.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddNfsRepository::ProcessRecord");
            }
        }
    }
}
