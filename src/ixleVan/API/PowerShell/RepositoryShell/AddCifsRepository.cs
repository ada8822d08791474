/*
 * Implements the Add-CifsRepository cmdlet, which collects a CIFS share's location, credentials
 * and repository options and registers them as one repository through the IVAPIHost client.
 * PowerShell binds the parameters by name, by position or from pipeline object properties into the
 * backing fields and auto-properties, then calls ProcessRecord. ProcessRecord creates a host
 * client and turns the ImportOption text into an ImportOptions value. After ShouldProcess
 * confirms, it forwards all parameters in a single AddCifsRepository call. Any failure is logged
 * and reported as a non-terminating error, and the client factory is disposed in the finally
 * block.
 */
using System;
using System.Management.Automation;

using ixleVan.API.PowerShell.vAPIService;
using ImportOptions = ixleVan.API.Services.Common.Enumerations.ImportOptions;

namespace ixleVan.API.PowerShell.RepositoryShell
{
    /// <summary>
    /// This cmdlet should add a CIFS share repository to the ixleVan Console and Service.
    /// </summary>
    /// <remarks>
    /// This cmdlet adds a share defined by a combination of server, service and directory values.
    /// </remarks>
    /// <example>
    ///   <code>Add-CifsRepository -Server 192.168.1.10 -ShareName backups -TargetDirectory backup1 -User mydomain\user -Password secretpassword</code>
    ///   <para>Add a new CIFS Share</para>
    /// </example>
    [Cmdlet(VerbsCommon.Add, "CifsRepository", SupportsShouldProcess = true)]
    public class AddCifsRepository : Cmdlet
    {
        /// <summary>
        /// The backing fields start as empty strings, so an optional parameter the caller omits
        /// reaches the service call as string.Empty rather than null.
        /// </summary>
        string server = string.Empty;
        string name = string.Empty;
        string user = string.Empty;
        string password = string.Empty;

        /// <summary>
        /// This field stays empty unless EncryptionPassword is bound. ValidateNotNullOrEmpty only
        /// checks values that are actually supplied, so when no password is given an empty string
        /// is passed on.
        /// </summary>
        string encryptPassword = string.Empty;

        string targetDirectory = string.Empty;
        string description = string.Empty;

        /// <summary>The description of the server</summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The CIFS Server FQDN or IP.")]
        [ValidateNotNullOrEmpty]
        public string Server
        {
            get { return server; }
            set { server = value; }
        }

        /// <summary>The description of the share name</summary>
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Name of the file system share the repository is on")]
        [ValidateNotNullOrEmpty]
        public string ShareName
        {
            get;
            set;
        }

        /// <summary>The description of the directory path setting</summary>
        [Parameter(Position = 2, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The CIFS Target Directory.")]
        public string TargetDirectory
        {
            get { return targetDirectory; }
            // The setter collapses doubled slashes and strips leading and trailing ones before
            // storing the value. For example, "/backup1//daily/" becomes "/backup1/daily/" after
            // Replace and "backup1/daily" after Trim.
            set { targetDirectory = value.Replace("//", "/").Trim('/'); }
        }

        /// <summary>The user name of the domain to use</summary>
        [Parameter(Position = 3, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Name of the domain")]
        public string DomainName
        {
            get;
            set;
        }

        /// <summary>The user name to connect with</summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 4, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The CIFS User Name.")]
        public string User
        {
            get { return user; }
            set { user = value; }
        }

        /// <summary>The password of the user</summary>
        [Parameter(Position = 5, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The CIFS Password.")]
        [ValidateNotNullOrEmpty]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>The friendly name of the share</summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 6, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "A friendly name describing this CIFS server.")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>The description of the share</summary>
        [Parameter(Position = 7, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The Description describing the CIFS server.")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>Whether to overwrite an existing repository</summary>
        [Parameter(Position = 8, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to overwrite the existing repository if one exists")]
        public bool Overwrite
        {
            // Overwrite is a bool rather than a switch, so on the command line it needs an
            // explicit value such as -Overwrite $true. When it is left unbound it is false.
            get;
            set;
        }

        /// <summary>Enable Encryption?</summary>
        [Parameter(Position = 9, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Whether to enable encryption")]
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
            // ImportOption is free text, not an enum, so binding does not check it. ProcessRecord
            // matches it against READWRITE, READONLY and NONE.
            get;
            set;
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddCifsRepository::ProcessRecord");
                // The client is created before the import option is checked, so an unsupported
                // option still leads to a Create here and the Dispose in finally.
                IVAPIHost mgr = VAPIHostClientFactory.Create();
                // The concatenation writes the proxy's ToString text into the debug log.
                PSLogger.Instance.Logger.WriteDebug("Host proxy created.  mgr = " + mgr);
                PSLogger.Instance.Logger.WriteDebug("Issuing AddCifsRepository Call.");
                // An omitted ImportOption defaults to NONE, and the default is written back to the
                // property.
                if (ImportOption == null) ImportOption = "NONE";
                ImportOptions ioption;
                // ToUpper makes the match ignore case. For example, "ReadOnly" and "readonly" both
                // become "READONLY" and map to ImportOptions.ReadOnly.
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
                        // This is thrown inside the try, so it surfaces through the catch as a
                        // non-terminating error and no repository call is made.
                        throw new ArgumentException("Specified Import Option is not supported. Supported options are ReadWrite, ReadOnly and None.");
                }
                // With -WhatIf, or when the user declines a -Confirm prompt, ShouldProcess returns
                // false and nothing is sent to the service. The arguments follow the service
                // method's order, which is not the parameter position order: Name and Description
                // come first.
                if (ShouldProcess(Name, "Add CIFS repository"))
                    mgr.AddCifsRepository(Name, Description, Server, ShareName, TargetDirectory, DomainName, User, Password, Overwrite, EnableEncryption, EncryptionPassword, ioption);
            }
            catch (Exception ex)
            {
                // Only the message is logged. The full exception goes into the ErrorRecord with id
                // "1", so the cmdlet goes on to the next pipeline record rather than stopping.
                PSLogger.Instance.Logger.WriteError(ex.Message);
                WriteError(new ErrorRecord(ex, "1", ErrorCategory.NotSpecified, this));
            }
            finally
            {
                // This runs on success, on a declined ShouldProcess and after any exception,
                // including one thrown by Create itself.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddCifsRepository::ProcessRecord");
            }
        }
    }
}
