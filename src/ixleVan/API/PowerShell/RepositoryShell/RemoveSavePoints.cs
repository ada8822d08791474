/*
 * Implements Remove-SavePoint, which sends a list of save point objects to the vAPI host for
 * deletion in a single call. The list is copied into an array, and the removal goes through
 * ShouldProcess so -WhatIf or a declined confirmation skips it. Any failure is written as an
 * InvalidResult error record.
 */
namespace ixleVan.API.PowerShell.RepositoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.Properties;
    using ixleVan.API.PowerShell.vAPIService;

    /// <summary>
    /// Remove SavePoints from the repository
    /// </summary>
    [Cmdlet(VerbsCommon.Remove, "SavePoint", SupportsShouldProcess = true)]
    public class RemoveSavePoints : Cmdlet
    {
        /// <summary>
        /// Gets or sets Savepoints to remove.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The savepoints to remove.")]
        [ValidateNotNullOrEmpty]
        public System.Collections.Generic.List<SavePoint> SavePointsToRemove { get; set; }

        /// <summary>
        ///  Process commandlet
        /// </summary>
        /// <remarks>
        ///  ProcessRecord is called once for each input record that is received by the cmdlet.
        /// </remarks>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("RemoveSavePoints::ProcessRecord");

                IVAPIHost client = VAPIHostClientFactory.Create();

                // Sized to the list count. ValidateNotNullOrEmpty on the parameter means the list
                // is not null or empty when ProcessRecord runs.
                SavePoint[] SavePointsToRemoveArr = new SavePoint[this.SavePointsToRemove.Count];

                foreach (SavePoint savePoint in this.SavePointsToRemove)
                {
                    // CopyTo writes the whole list into the array starting at index 0, so after
                    // the loop the array holds the save points in list order.
                    this.SavePointsToRemove.CopyTo(SavePointsToRemoveArr);
                }
                PSLogger.Instance.Logger.WriteDebug("Issuing RemoveSavePoints Call.");
                
                // The target shown in the confirmation prompt is the fixed text "SavePoints", so
                // the prompt does not name individual save points.
                if (this.ShouldProcess("SavePoints", "Remove"))
                {
                    client.RemoveSavePoints(SavePointsToRemoveArr);
                }
            }
            catch (Exception exception)
            {
                PSLogger.Instance.Logger.WriteDebug(exception.Message);
                this.WriteError(
                    new System.Management.Automation.ErrorRecord(
                        exception, "1", ErrorCategory.InvalidResult, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("RemoveSavePoints::ProcessRecord");
            }
        }
    }
}
