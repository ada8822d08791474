/*
 * Registers a VirtualCenter with the inventory and writes back its connection. Each record creates
 * a client, asks ShouldProcess with the DNS name or IP as the target, calls AddVirtualCenter, then
 * reads the connection back by that same string. Failures become non-terminating errors, and the
 * client is disposed in finally on every path.
 */
using System;

namespace ixleVan.API.PowerShell.InventoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.vAPIService;
    using ixleVan;

    [Cmdlet(VerbsCommon.Add, "VirtualCenter", SupportsShouldProcess = true)]
    public class AddVirtualCenter : Cmdlet
    {
        private string dns = string.Empty;
        private string user = string.Empty;
        private string userPassword = string.Empty;
        /// <summary>
        /// Used as the VirtualCenter port when -Port is not given.
        /// </summary>
        private int port = 443;

        /// <summary>
        /// Name or IP address of the virtual center
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The DNS or IP for the virtual center")]
        [ValidateNotNullOrEmpty]
        public string DNSorIP
        {
            get { return dns; }   // get method
            set { dns = value; }  // set method
        }

        /// <summary>
        /// Username for the virtual center
        /// </summary>
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The Username to add the virtual center")]
        [ValidateNotNullOrEmpty]
        public string Username
        {
            get { return user; }   // get method
            set { user = value; }  // set method
        }

        /// <summary>
        /// User Password for the virtual center
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The User Password to add the virtual center")]
        public string UserPassword
        {
            get { return userPassword; }   // get method
            set { userPassword = value; }  // set method
        }

        /// <summary>
        /// Port number of the virtual center
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 3, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The Port No to add the virtual center")]
        public int Port
        {
            get { return port; }   // get method
            set { port = value; }  // set method
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("AddVirtualCenter::ProcessRecord");

                // The client is created before the confirmation check, so even a -WhatIf run
                // creates and then disposes a client.
                vAPIService.IVAPIHost invManager = VAPIHostClientFactory.Create();
 
                if (!ShouldProcess(DNSorIP, "Add virtual center"))
                {
                    // An early return still passes through finally, which disposes the client and
                    // logs the exit.
                    return;
                }

                PSLogger.Instance.Logger.WriteDebug("Issuing AddVirtualCenter Call.");
                // The username and password are passed as given; the trailing true is the same for
                // every call.
                invManager.AddVirtualCenter(DNSorIP, Username, UserPassword, Port, true);
                // Written only if AddVirtualCenter returned without throwing; an exception skips
                // this lookup and goes to the catch.
                WriteObject(invManager.GetConnectionByName(DNSorIP));
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Reported as non-terminating, so when several VirtualCenters arrive through the
                // pipeline, a failure on one does not stop the rest.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("AddVirtualCenter::ProcessRecord");
            }
        }
    }
}
