/*
 * Implements the Get-Job cmdlet, which reads jobs from the host service by one of three routes: by
 * job template IDs, by job template version IDs, or by a time window and job state. The
 * template-ID routes refuse any time or state parameter, using DateTime.MinValue as the marker for
 * an unset time. The time-window route fills unset values from application settings and the
 * current clock before calling the service. The host client is created per record and disposed in
 * the finally block; argument errors are non-terminating and all other errors terminate the
 * pipeline.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Security;
using ixleVan.API.PowerShell.vAPIService;
using Job = ixleVan.API.Services.JobService.Job;
using JobStateType = ixleVan.API.Services.Common.Enumerations.JobStateType;

namespace ixleVan.API.PowerShell.JobShell
{
    [Cmdlet(VerbsCommon.Get, "Job", SupportsShouldProcess = true)]
    public class GetJobs : Cmdlet
    {
        private Guid[] jobTemplateIds;
        private Guid[] jobTemplateVersionIds;

        /// <summary>
        /// An unset DateTime parameter keeps DateTime.MinValue, which ProcessRecord reads as not
        /// given.
        /// </summary>
        [Parameter(Position = 0, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Start of the time span in which to search for jobs")]
        public DateTime StartTime { get; set; }

        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "End of the time span in which to search for jobs")]
        public DateTime EndTime { get; set; }

        [Parameter(Position = 2, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Job state: Queued, Running, Completed or All")]
        public string JobState { get; set; }

        [Parameter(Position = 3, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Job template IDs for which to retrieve jobs")]
        public Guid[] JobTemplateIDs
        {
            get
            {
                return jobTemplateIds;
            }
            set
            {
                jobTemplateIds = value;
            }
        }

        [Parameter(Position = 4, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Job template version IDs for which to retrieve jobs")]
        public Guid[] JobTemplateVersionIDs
        {
            get
            {
                return jobTemplateVersionIds;
            }
            set
            {
                jobTemplateVersionIds = value;
            }
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetJobs::ProcessRecord");
                IVAPIHost _iVAPIHost = VAPIHostClientFactory.Create();

                // Template IDs take precedence; when they are set, the version-ID branch is never
                // reached.
                if (jobTemplateIds != null)
                {
                    if (this.StartTime != DateTime.MinValue ||
                        this.EndTime != DateTime.MinValue ||
                        this.JobState != null ||
                        this.JobTemplateVersionIDs != null)
                    {
                        throw new ArgumentException(Error.INCOMPATIBLE_PARAMETERS());
                    }

                    List<Job> searchResults = new List<Job>();
                    // Queries the service once per template ID and merges the results in input
                    // order; a null or empty answer for one ID is skipped rather than failing the
                    // whole call.
                    foreach (Guid id in jobTemplateIds)
                    {
                        Job[] iResults = _iVAPIHost.GetJobsByTemplateId(id);
                        if (iResults != null && iResults.Length > 0)
                        {
                            searchResults.AddRange(iResults);
                        }
                    }

                    foreach (Job job in searchResults)
                    {
                        WriteObject(job, true);
                    }
                }
                else if (JobTemplateVersionIDs != null)
                {
                    if (this.StartTime != DateTime.MinValue ||
                        this.EndTime != DateTime.MinValue ||
                        this.JobState != null ||
                        this.jobTemplateIds != null)
                    {
                        throw new ArgumentException(Error.INCOMPATIBLE_PARAMETERS());
                    }

                    // All version IDs go to the service in one call, and a null result writes
                    // nothing.
                    Job[] searchResults = _iVAPIHost.GetJobsByTemplateIds(JobTemplateVersionIDs);
                    if (searchResults != null)
                    {
                        foreach (Job job in searchResults)
                        {
                            WriteObject(job, true);
                        }
                    }
                }
                else
                {
                    // If start time is not set, then default to 30 days prior to current date and time
                    if (StartTime == DateTime.MinValue)
                    {
                        DateTime now = DateTime.Now;
                        // The offset comes from the DefaultGetJobStartTimeFilterInDays setting, so
                        // with a setting of 30 the window opens 30 days before the current local
                        // time.
                        StartTime = now.Subtract(TimeSpan.FromDays(Properties.Settings.Default.DefaultGetJobStartTimeFilterInDays));
                    }

                    // determine JobStateType, by default use setting
                    JobStateType jobStateType;
                    // A null JobState becomes an empty string before ToUpper and so falls to the
                    // default branch; matching ignores case, so "running" selects Running, and any
                    // unrecognised text uses the DefaultGetJobJobStateType setting instead of
                    // raising an error.
                    switch ((JobState ?? string.Empty).ToUpper())
                    {
                        case "QUEUED":
                            jobStateType = JobStateType.Queued;
                            break;
                        case "RUNNING":
                            jobStateType = JobStateType.Running;
                            break;
                        case "COMPLETED":
                            jobStateType = JobStateType.Completed;
                            break;
                        case "ALL":
                            jobStateType = JobStateType.All;
                            break;
                        default:
                            jobStateType = Properties.Settings.Default.DefaultGetJobJobStateType;
                            break;
                    }

                    // If end time is not set, then default to tomorrow's date and time
                    if (EndTime == DateTime.MinValue) EndTime = DateTime.Now.AddDays(1.0);

                    // Logged after the defaults are applied, so the debug line shows the actual
                    // window and state sent to the service.
                    PSLogger.Instance.Logger.WriteDebug(string.Format("Issuing GetJobs call. StartTime = {0}, EndTime = {1}, Type = {2}", StartTime, EndTime, jobStateType));
                    Job[] searchResults = _iVAPIHost.GetJobs(StartTime, EndTime, jobStateType);
                    foreach (Job job in searchResults)
                    {
                        WriteObject(job, true);
                    }
                }
            }
            catch (ArgumentException argEx)
            {
                PSLogger.Instance.Logger.WriteDebug(argEx.Message);
                // Non-terminating, so the next pipeline record is still processed after an
                // incompatible parameter set.
                WriteError(new ErrorRecord(argEx, "0", ErrorCategory.InvalidArgument, this.JobState));
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                ThrowTerminatingError(
                        new ErrorRecord(ex,
                        "1",
                        ErrorCategory.InvalidOperation, null)
                 );
                
            }
            finally
            {
                // Disposes the per-record client on every path, including after an argument error.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetJobs::ProcessRecord");
            }
        }
    }
}
