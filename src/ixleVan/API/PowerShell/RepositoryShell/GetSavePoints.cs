/*
 * Lists every savepoint for one backup job template, given by its Guid, and writes them to the
 * pipeline. The proxy is created per record and released in finally. A failure is logged and
 * reported as a non-terminating error with category InvalidOperation.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;

namespace ixleVan.API.PowerShell.RepositoryShell
{
    [Cmdlet("Get", "SavePoints", SupportsShouldProcess = true)]
    public class GetSavePoints : Cmdlet
    {
        [ValidateNotNullOrEmptyAttribute]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The backup job template ID to retrieve all save points for.")]
        public Guid BackupJobTemplateID { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetSavePoints::ProcessRecord");
				vAPIService.IVAPIHost proxy = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing GetSavepointsByBackupJobTemplateId Call.");
        
                vAPIService.SavePoint[] savepoints = null; 
				savepoints = proxy.GetSavepointsByBackupJobTemplateId(BackupJobTemplateID);

				// A null reply writes nothing rather than failing in the loop.
				if(savepoints != null)
				{
					foreach (SavePoint p in savepoints) 
					{
						// Passing true makes WriteObject enumerate p if it is a collection, as in
						// the other listing cmdlets here.
						WriteObject(p, true);
					}
				}
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Unlike most cmdlets here, failures are classed as InvalidOperation with error id
                // "1".
                WriteError(new ErrorRecord(ex, "1", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetSavePoints::ProcessRecord");
            }
        }
    }
}
