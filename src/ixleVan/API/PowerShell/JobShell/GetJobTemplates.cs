/*
 * Implements the Get-JobTemplate cmdlet, which fetches job templates from the host service and
 * writes each one to the pipeline. ProcessRecord picks one of four lookups: by ID, which rejects
 * Type and InventoryIds; by VersionID together with a specific type; all templates of a type; or
 * templates for given inventory nodes, narrowed by type afterwards. Each record creates a host
 * client at the start and disposes it in the finally block, so no client outlives one call. Bad
 * argument combinations are reported as non-terminating errors, while any other failure stops the
 * pipeline.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using JobType = ixleVan.API.Types.Job.JobType;

namespace ixleVan.API.PowerShell.JobShell
{
    [Cmdlet(VerbsCommon.Get, "JobTemplate", SupportsShouldProcess = true)]
    public class GetJobTemplates : Cmdlet
    {
        /// <summary>
        /// Backing store for InventoryIds; null means the parameter was not bound, which sends
        /// ProcessRecord to the type-only or version lookup.
        /// </summary>
        private String[] inventoryIds;

        [Parameter(Position = 0, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Job type: Backup, Restore, Replication or All")]
        public string Type { get; set; }

        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "The inventory nodes' virtualization object ref IDs for which to get job templates")]
        public string[] InventoryIds
        {
            get
            {
                return inventoryIds;
            }
            set
            {
                // The setter copies the incoming array into a new one, so later changes to the
                // caller's array do not alter the IDs this cmdlet searches with.
                inventoryIds = new string[value.Length];
                value.CopyTo(inventoryIds, 0);
            }
        }

        /// <summary>
        /// Passed only to the all-templates-of-a-type lookup; the ID, version and inventory lookups
        /// do not use it.
        /// </summary>
        [Parameter(Position = 2, Mandatory = false, HelpMessage = "Whether to return 'thin' version of job templates.  Returning thin objects can speed up commands and avoid performance related errors.  By default, full objects are returned.")]
        public bool Thin
        {
            get;
            set;
        }

        [Parameter(Position = 3, Mandatory = false, HelpMessage="Job Template ID")]
        public string ID { get; set; }

        [Parameter(Position = 4, Mandatory = false, HelpMessage = "Job Template version ID")]
        public string VersionID { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetJobTemplates::ProcessRecord");
                IVAPIHost _iVAPIHost = VAPIHostClientFactory.Create();
                JobTemplate[] iResults;
                if (!String.IsNullOrEmpty(ID))
                {
                    // An ID lookup cannot be combined with InventoryIds or Type; an empty-string
                    // Type counts as not given here.
                    if ((inventoryIds != null) || !String.IsNullOrEmpty(Type))
                        throw new ArgumentException(Error.INCOMPATIBLE_PARAMETERS());
                    PSLogger.Instance.Logger.WriteDebug("Issuing GetJobTemplateById call.");
                    // Wrapped in a one-element array so the shared output loop at the end handles
                    // every branch alike.
                    iResults = new JobTemplate[1];
                    iResults[0] = _iVAPIHost.GetJobTemplateById(ID);
                    PSLogger.Instance.Logger.WriteDebug("Returned GetJobTemplateById: {0}" + ID);
                }
                else
                {
                    // With no Type given the lookup covers all job types.
                    if (Type == null)
                        Type = "All";
                    JobType jobType;
                    // Matching ignores case through ToUpper: for example "replication" becomes
                    // "REPLICATION" and maps to JobType.Replication, while any other text raises
                    // an ArgumentException.
                    switch (Type.ToUpper())
                    {
                        case "BACKUP":
                            jobType = JobType.Backup;
                            break;
                        case "RESTORE":
                            jobType = JobType.Restore;
                            break;
                        case "REPLICATION":
                            jobType = JobType.Replication;
                            break;
                        case "ALL":
                            jobType = JobType.All;
                            break;
                        default:
                            throw new ArgumentException("Specified type is not supported.  Valid types are: Backup, Restore, Replication or All");
                    }

                    //get job template by version id
                    if (!String.IsNullOrEmpty(VersionID) && jobType == JobType.All)
                        throw new ArgumentException(Error.INCOMPATIBLE_PARAMETERS("Type is needed in order to get template by VersionID"));
                    // A version lookup returns a single template and is chosen before InventoryIds
                    // are considered.
                    if (!String.IsNullOrEmpty(VersionID) && !String.IsNullOrEmpty(Type))
                    {
                        PSLogger.Instance.Logger.WriteDebug("Issuing GetJobTemplatesByVersionID Call.");
                        iResults = new JobTemplate[1];
                        iResults[0] = _iVAPIHost.GetJobTemplateByVersionId(VersionID, jobType);
                        PSLogger.Instance.Logger.WriteDebug("Returned GetJobTemplatesByVersionID: " + VersionID);
                    }
                    else if (inventoryIds == null)
                    {
                        PSLogger.Instance.Logger.WriteDebug("Issuing GetJobTemplates Call.");
                        iResults = _iVAPIHost.GetJobTemplates(jobType, Thin);
                        PSLogger.Instance.Logger.WriteDebug("Returned GetJobTemplates: " + jobType);
                    }
                    else
                    {
                        PSLogger.Instance.Logger.WriteDebug("Issuing GetJobTemplatesByInventoryIds Call.");
                        // With All the search result is returned unchanged; otherwise the loop
                        // below keeps only matching templates, so asking for Backup when the
                        // search returns two Backup templates and one Restore template yields two.
                        JobTemplate[] jobTemplates = _iVAPIHost.GetJobTemplatesByInventoryIds(InventoryIds);
                        if (jobType == JobType.All)
                        {
                            iResults = jobTemplates;
                        }
                        else
                        {
                            //filter by type on the client since search does not support it
                            List<JobTemplate> allTemplates = new List<JobTemplate>();
                            foreach (JobTemplate template in jobTemplates)
                            {
                                if (template.JobType == jobType)
                                {
                                    allTemplates.Add(template);
                                }
                            }
                            // Copied into an exactly sized array so this branch produces the same
                            // type as the others.
                            iResults = new JobTemplate[allTemplates.Count];
                            allTemplates.CopyTo(iResults);
                        }
                        PSLogger.Instance.Logger.WriteDebug("Returned GetJobTemplatesByInventoryIds: " + iResults.Length);
                    }
                }

                // With enumerateCollection set to true, WriteObject writes the elements of an
                // enumerable result one by one rather than as a single object.
                foreach (JobTemplate template in iResults)
                {
                    WriteObject(template, true);
                }
            }
            catch (ArgumentException argEx)
            {
                // Argument problems go through WriteError, which is non-terminating, so PowerShell
                // continues with the next pipeline record.
                PSLogger.Instance.Logger.WriteDebug(argEx.Message);
                WriteError(new ErrorRecord(argEx, "0", ErrorCategory.InvalidArgument, this.Type));
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // Any other failure is terminating: ThrowTerminatingError stops the whole
                // pipeline, after the finally block below has run.
                ThrowTerminatingError(
                        new ErrorRecord(ex,
                        "2",
                        ErrorCategory.InvalidOperation, null)
                 );    
            }
            finally
            {
                // Runs on success and on both error paths, pairing with the Create call at the
                // start of the record.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetJobTemplates::ProcessRecord");
            }
        }
       
    }
}
