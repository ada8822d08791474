/*
 * Registers an ESX or ESXi host with the inventory and writes back the resulting connection.
 * Credential rules are checked first; then a client is created, ShouldProcess is asked, AddEsxHost
 * is called, and the connection is looked up again by the same DNS name or IP. Validation failures
 * and service failures both end in the single catch as non-terminating errors, and
 * VAPIHostClientFactory.Dispose runs in finally even when validation throws before Create is
 * reached.
 */
using System;

namespace ixleVan.API.PowerShell.InventoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;

    [Cmdlet(VerbsCommon.Add, "EsxHost", SupportsShouldProcess = true)]
    public class AddHost : Cmdlet
    {
        private string dns = string.Empty;
        private string user = string.Empty;
        private string rootPassword = string.Empty;
        private string userPassword = string.Empty;
        /// <summary>
        /// Default host port when -Port is omitted; it is sent alongside a fixed 443 in the
        /// AddEsxHost call.
        /// </summary>
        private int port = 22;
        /// <summary>
        /// Passed straight through as the AddUser argument of AddEsxHost.
        /// </summary>
        private bool adduser = true; // default value is true

        /// <summary>
        /// Name or IP address of the esx host
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The DNS or IP for the Esx/Esxi Host")]
        [ValidateNotNullOrEmpty]
        public string DNSorIP
        {
            get { return dns; }   // get method
            set { dns = value; }  // set method
        }

        /// <summary>
        /// Username for the esx host
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The Username to add the Esx/Esxi Host")]
        public string Username
        {
            get { return user; }   // get method
            set { user = value; }  // set method
        }

        /// <summary>
        /// Root Password for the esx host
        /// </summary>
        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The Root Password to add the Esx/Esxi Host")]
        [ValidateNotNullOrEmpty]
        public string RootPassword
        {
            get { return rootPassword; }   // get method
            set { rootPassword = value; }  // set method
        }

        /// <summary>
        /// User Password for the esx host
        /// </summary>
        [Parameter(Position = 3, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The User Password to add the Esx/Esxi Host")]
        [ValidateNotNullOrEmpty]
        public string UserPassword
        {
            get { return userPassword; }   // get method
            set { userPassword = value; }  // set method
        }

        /// <summary>
        /// Port number of the esx host
        /// </summary>
        [Parameter(Position = 4, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The Port to add the Esx/Esxi Host")]
        [ValidateNotNullOrEmpty]
        public int Port
        {
            get { return port; }   // get method
            set { port = value; }  // set method
        }

        /// <summary>
        /// Add user or not
        /// </summary>
        [Parameter(Position = 5, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Add user of the user does not exist")]
        [ValidateNotNullOrEmpty]
        public bool AddUser
        {
            get { return adduser; }   // get method
            set { adduser = value; }  // set method
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddEsxHost::ProcessRecord");

                // The check is ordinal and case-sensitive, so only exactly "root" takes the root
                // branch; "Root" is treated as a non-root user and must supply both passwords.
                if (!Username.Equals("root", StringComparison.Ordinal))
                {
                    // Non-root example: -Username backup with only -RootPassword throws here,
                    // before any client exists.
                    if (string.IsNullOrEmpty(UserPassword) || string.IsNullOrEmpty(RootPassword))
                    {
                        throw new ArgumentException("UserPassword and RootPassword are required for non-root user");
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(RootPassword))
                    {
                        throw new ArgumentException("RootPassword needs to be specified for root user");
                    }

                    // Root example: -Username root -RootPassword x -UserPassword y is rejected,
                    // because a root login must not carry a separate user password.
                    if (!string.IsNullOrEmpty(UserPassword))
                    {
                        throw new ArgumentException("UserPassword is not required for root user");
                    }
                }

                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();
 
                // Declining returns early, and finally still runs.
                if (!ShouldProcess(DNSorIP, "Add EsxHost"))
                {
                    return;
                }

                PSLogger.Instance.Logger.WriteDebug("Issuing AddEsxHost Call.");

                // The arguments are, in order: DNS name, user, user password, root password, the
                // Port property, the fixed 443, AddUser, and a fixed false.
                invManager.AddEsxHost(DNSorIP, Username, UserPassword, RootPassword, Port, 443, AddUser, false);
                // The new connection is read back with GetConnectionByName using the same DNSorIP
                // string and written as the cmdlet's single output.
                WriteObject(invManager.GetConnectionByName(DNSorIP));
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // The ArgumentExceptions above are reported here as InvalidOperation, not
                // InvalidArgument, and do not stop later pipeline records.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddEsxHost::ProcessRecord");
            }
        }
    }
}
