/*
 * Runs a test failover for one replication job template version through a single
 * TestReplicationFailover call on the vAPIHost service and writes the service's result to the
 * pipeline. The call is guarded by ShouldProcess, and the EnableNetwork flag is forwarded with it.
 * Any exception becomes a terminating error carrying the version ID, and the client factory is
 * disposed on every path.
 */
using System;
using System.Management.Automation;
using System.Security.Principal;
using System.IO;
using ixleVan.API.PowerShell.vAPIService;
using ixleVan.API.PowerShell.vAPIService;
using System.Security.Cryptography.X509Certificates;

namespace ixleVan.API.PowerShell.JobShell
{
    /// <summary>
    /// Run a test failover for a replication job.
    /// </summary>
    [Cmdlet("Run", "TestReplicationFailover", SupportsShouldProcess = true)]
    public class RunTestReplicationFailover : Cmdlet 
    {
        #region Private members

        /// <summary>
        /// Backing field for EnableNetwork. It is false unless the parameter is set, and that value
        /// is what the service receives.
        /// </summary>
        private bool enableNetwork; 
        #endregion

        #region Parameters

        // Properties
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Replication job template version ID.")]
        [ValidateNotNullOrEmpty]
        public Guid TemplateVersionId
        {
            get;
            set;
        }

        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Allow replica network to be enabled during a test failover. ")]
        [ValidateNotNullOrEmpty]
        public bool EnableNetwork
        {
            get { return enableNetwork; }
            set { enableNetwork = value; }
        }

        #endregion

        #region Cmdlet Members

        /// <summary>
        /// Call the vAPIHost service to run the test failover and return its result.  
        /// </summary>
        protected override void ProcessRecord()
        {
            // The client is created before ShouldProcess is asked, so a -WhatIf run still creates
            // it but calls nothing and writes nothing.
            try
            {
                PSLogger.Instance.Logger.EnterMethod("TestReplicationFailover::ProcessRecord");
                //get a client to the vAPIHost service
                ixleVan.API.PowerShell.vAPIService.IVAPIHost client = VAPIHostClientFactory.Create();
                                                
                // call the vAPIHost service
                if (ShouldProcess(TemplateVersionId.ToString(), "Run test replication failover"))
                    WriteObject(client.TestReplicationFailover(TemplateVersionId, enableNetwork));
                
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // The template version ID is the error's target object, so the caller can see
                // which version failed.
                ThrowTerminatingError(new ErrorRecord(ex, "4", ErrorCategory.InvalidOperation, TemplateVersionId));
            }
            finally
            {
                // Runs whether the test failover was called, declined, or failed.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("TestReplicationFailover::ProcessRecord");
            }

        }

        #endregion
    }    
}
