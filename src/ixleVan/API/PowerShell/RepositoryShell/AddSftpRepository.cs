/*
 * Implements the Add-SftpRepository cmdlet, which registers an SFTP server directory as a
 * repository through the IVAPIHost client. Parameters bind into fields that default the port to 22
 * and the timeout to 600. ProcessRecord creates a host client, converts the ImportOption text to
 * an ImportOptions value and, once ShouldProcess confirms, sends one AddSftpRepository call.
 * Failures are logged at debug level and reported as non-terminating errors, and the factory is
 * disposed in finally.
 */
using System;
using System.Management.Automation;

using ixleVan.API.PowerShell.vAPIService;
using ImportOptions = ixleVan.API.Services.Common.Enumerations.ImportOptions;

namespace ixleVan.API.PowerShell.RepositoryShell
{
    /// <summary>
    /// This cmdlet should add an SFTP share repository to the ixleVan Console and Service.
    /// </summary>
    /// <example>
    ///   <code>Add-SFTPRepository -Server 192.168.1.10 -TargetDirectory TestBackup -User ftpuser -Password testpass
    /// 
    /// </code>
    /// <para>Add a new SFTP Repository</para>
    ///   </example>
    [Cmdlet(VerbsCommon.Add, "SftpRepository", SupportsShouldProcess = true)]
    public class AddSftpRepository : Cmdlet
    {
        string server = string.Empty;
        string name = string.Empty;
        string user = string.Empty;
        string password = string.Empty;
        string targetDirectory = string.Empty;
        string description = string.Empty;
        /// <summary>
        /// The value 22 applies when -Port is omitted. Any bound int is forwarded without a range
        /// check.
        /// </summary>
        int port = 22;
        /// <summary>
        /// Because TimeOut is a short, values above 32767 are rejected when the parameter is bound.
        /// If it is omitted, 600 is sent.
        /// </summary>
        short timeout = 600;

        /// <summary>
        /// This field stays empty unless EncryptionPassword is supplied, since
        /// ValidateNotNullOrEmpty checks only bound values.
        /// </summary>
        string encryptPassword = string.Empty;

        /// <summary>The description of the server</summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The SFTP Server FQDN or IP.")]
        public string Server
        {
            get { return server; }
            set { server = value; }
        }

        /// <summary>The description of the port</summary>
        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The SFTP Server Port")]
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>The description of the directory path setting</summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The SFTP Target Directory.")]
        public string TargetDirectory
        {
            get { return targetDirectory; }
            // Doubled slashes are collapsed and outer slashes trimmed. For example,
            // "/TestBackup//sftp/" is stored as "TestBackup/sftp", and "/" alone is stored as an
            // empty string even though it passed validation.
            set { targetDirectory = value.Replace("//", "/").Trim('/'); }
        }

        /// <summary>The description of the user setting</summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 3, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The SFTP User Name.")]
        public string User
        {
            get { return user; }
            set { user = value; }
        }

        /// <summary>The description of the password setting</summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 4, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The SFTP Password.")]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>The timeout value</summary>
        [Parameter(Position = 5, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Timeout value")]
        public short TimeOut
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>The friendly name of the share</summary>
        [Parameter(Position = 6, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "A friendly name describing this SFTP server.")]
        [ValidateNotNullOrEmpty]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>The description of the share</summary>
        [Parameter(Position = 7, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The Description describing the SFTP server.")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }


        /// <summary>Whether to overwrite an existing repository</summary>
        [Parameter(Position = 8, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to overwrite the existing repository if one exists")]
        public bool Overwrite
        {
            // Overwrite is a bool, not a switch, so it needs -Overwrite $true on the command line
            // and is false when unbound.
            get;
            set;
        }

        /// <summary>Enable Encryption?</summary>
        [Parameter(Position = 9, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to enable encryption.")]
        public bool EnableEncryption
        {
            get;
            set;
        }

        /// <summary>Password on encryption</summary>
        [Parameter(Position = 10, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The encryption Password.")]
        [ValidateNotNullOrEmpty]
        public string EncryptionPassword
        {
            get { return encryptPassword; }
            set { encryptPassword = value; }
        }

        /// <summary>Import option</summary>
        [Parameter(Position = 11, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to import the save points as read-write or readonly.")]
        public string ImportOption
        {
            // This value is checked against READWRITE, READONLY and NONE in ProcessRecord, not at
            // binding.
            get;
            set;
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddSftpRepository::ProcessRecord");
                // The client exists before the import option is validated, so an invalid option
                // still goes through Create and the Dispose in finally.
                IVAPIHost mgr = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing AddSftpRepository Call.");
                // An omitted option becomes NONE, and the value is written back to the property.
                if (ImportOption == null) ImportOption = "NONE";
                ImportOptions ioption;
                // Upper-casing first means "ReadWrite", "readwrite" and "READWRITE" all select
                // ImportOptions.ReadWrite.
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
                        // This is caught below, so an unsupported option becomes a non-terminating
                        // error instead of a repository call.
                        throw new ArgumentException("Specified Import Option is not supported. Supported options are ReadWrite, ReadOnly and None.");
                }
                // ShouldProcess returns false under -WhatIf or a declined -Confirm, which skips
                // the service call. The argument order follows the service method, with Port after
                // Server and TimeOut after Password.
                if (ShouldProcess(Name, "Add SFTP repository"))
                    mgr.AddSftpRepository(Name, Description, Server, Port, TargetDirectory, User, Password, TimeOut, Overwrite, EnableEncryption, EncryptionPassword, ioption);
                PSLogger.Instance.Logger.WriteDebug("OK");
            }
            catch (Exception ex)
            {
                // The message goes to the debug log, and the ErrorRecord with id "1" holds the
                // full exception.
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "1", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                // This runs on every path out of the try, including exceptions from Create.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddSftpRepository::ProcessRecord");
            }
        }
    }
}
