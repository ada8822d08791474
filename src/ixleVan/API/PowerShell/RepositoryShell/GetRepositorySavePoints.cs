/*
 * Implements Get-RepositorySavePoint, which lists the save points of one repository, optionally
 * limited to a completion time window. The time-span query is used only when both StartTime and
 * EndTime are supplied; otherwise every save point of the repository is fetched. Results are
 * written one by one, and failures become error records rather than exceptions.
 */
namespace ixleVan.API.PowerShell.RepositoryShell
{
    using System;
    using System.Management.Automation;
    using ixleVan.API.PowerShell.Properties;
    using ixleVan.API.PowerShell.vAPIService;

    /// <summary>
    /// Get RepositorySavePoints from vAPI.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "RepositorySavePoint", SupportsShouldProcess = true)]
    public class GetRepositorySavePoints : Cmdlet
    {
        /// <summary>
        /// Gets or sets Repository Id.
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The repository Id to Retrieve information for.")]
        [ValidateNotNullOrEmpty]
        public string Id { get; set; }

        /// <summary>
        /// Parsed with DateTime.Parse, so it follows the current culture's date format. It takes
        /// effect only when EndTime is also given.
        /// </summary>
        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Start time of timespan during which the savepoints are completed")]
        public string StartTime { get; set; }

        /// <summary>
        /// Ignored unless StartTime is set as well.
        /// </summary>
        [Parameter(Position = 2, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "End time of timespan during which the savepoints are completed")]
        public string EndTime { get; set; }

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
                PSLogger.Instance.Logger.EnterMethod("GetGetRepositorySavePoints::ProcessRecord");

                IVAPIHost client = VAPIHostClientFactory.Create();

                // Stays null until one of the two queries assigns it.
                SavePoint[] savePointList = null;

                // if StartTime and EndTime is not empty
                // use client.GetRepositorySavePointsByTimeSpan
                // else use client.GetRepositorySavePoints

                if ( ! (this.StartTime == null) & ! (this.EndTime == null))
                {
                    // This inner catch handles only ArgumentException and its subclasses,
                    // reporting them as InvalidArgument. A FormatException from DateTime.Parse or
                    // from the Guid constructor is not one of these, so it falls through to the
                    // outer catch as InvalidResult.
                    try
                    {
                        PSLogger.Instance.Logger.WriteDebug("Issuing GetRepositorySavePointsByTimeSpan Call.");
                        savePointList = client.GetRepositorySavePointsByTimeSpan(new System.Guid(this.Id), DateTime.Parse(this.StartTime), DateTime.Parse(this.EndTime));
                    }

                    catch (ArgumentException timeSpanException)
                    {
                        this.WriteError(
                            new System.Management.Automation.ErrorRecord(
                                timeSpanException, "1", ErrorCategory.InvalidArgument, this));
                    }
                }
                else
                {
                    PSLogger.Instance.Logger.WriteDebug("Issuing GetRepositorySavePoints Call.");
                    // Taken whenever either bound is missing. For example, StartTime given without
                    // EndTime returns every save point, not a one-sided range.
                    savePointList = client.GetRepositorySavePoints(new System.Guid(this.Id));
                }

                // publish the result values
                foreach (SavePoint savePoint in savePointList)
                {
                    this.WriteObject(savePoint, true);                    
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
                // Dispose is called on every exit path, whether the query succeeded or failed.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetGetRepositorySavePoints::ProcessRecord");
            }
        }
    }
}
