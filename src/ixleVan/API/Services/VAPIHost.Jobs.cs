/*
 * Exposes job operations of the VAPIHost service: listing, running, failing over and removing jobs
 * and job templates, reading savepoints and editing backup group members. Most methods follow one
 * shape: EnterMethod, then a call into jobService, plus inventoryService or repositoryService
 * where needed, then conversion of facade DTOs to API types through DescriptorMapper,
 * JobService.JobFactory or CreateTemplateFromDTO, with LogException and SoapErrorHandler.ThrowSoap
 * on any exception and LeaveMethod in finally. The three replication failover methods have no such
 * wrapper, so their exceptions reach the caller unchanged. GetJobsByTemplateIds builds on GetJobs
 * rather than on jobService directly. AddBackupGroupBackupJob hands its work to
 * AddBackupJobTemplate together with a callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

using Gurock.SmartInspect;

using ixleVan.API.Services.Common;


using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Facade.DTO;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.Enumerations;


using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Types.Job;
using ixleVan.API.Types.Storage;

using Zalvitec.ixleVan.Facade.Interfaces.Services;

using ixleVan.API.Services.Mapping;

using ixleVan.API.Types.Inventory;
using ixleVan.API.Types.Common;
using Zalvitec.ixleVan.Exceptions;

using Entity = ixleVan.API.Types.Inventory.Entity;
using EntityType = ixleVan.API.Types.Inventory.EntityType;
using Zalvitec.Common.DTO;


namespace ixleVan.API.Services {
    public partial class VAPIHost : IVAPIHost {

        /// <summary>
        /// Removes the first member of the backup group that points at the same inventory object on
        /// the same source connection as member, then saves the group. If no member matches,
        /// nothing is saved and the method returns without error.
        /// </summary>
        public void RemoveBackupGroupMembers(Guid BackupGroupId, Entity member) {
            try {
                this.EnterMethod("RemoveBackupGroupMember");

                Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO backupGroupDto = this.jobService.GetBackupGroupById(BackupGroupId);

                //get the dto of the entity to remove
                Zalvitec.ixleVan.Facade.DTO.InventoryNodeDTO entityToRemoveDto = null;

                // Converts the API entity into the inventory DTO subtype for its EntityType, so
                // the mapper fills the fields of that node type. Any type not listed falls to the
                // base InventoryNodeDTO.
                switch (member.EntityType) {
                    case EntityType.DataCenter:
                        entityToRemoveDto = DescriptorMapper.ToDTO<DatacenterNodeDTO>(member);
                        break;
                    case EntityType.ClusterComputeResource:
                        entityToRemoveDto = DescriptorMapper.ToDTO<ClusterComputeResourceNodeDTO>(member);
                        break;
                    case EntityType.ComputeResource:
                        entityToRemoveDto = DescriptorMapper.ToDTO<ComputeResourceNodeDTO>(member);
                        break;
                    case EntityType.Folder:
                        entityToRemoveDto = DescriptorMapper.ToDTO<FolderNodeDTO>(member);
                        break;
                    case EntityType.ResourcePool:
                        entityToRemoveDto = DescriptorMapper.ToDTO<ResourcePoolNodeDTO>(member);
                        break;
                    case EntityType.VirtualCenter:
                        entityToRemoveDto = DescriptorMapper.ToDTO<VirtualCenterRootNodeDTO>(member);
                        break;
                    case EntityType.VirtualApp:
                        entityToRemoveDto = DescriptorMapper.ToDTO<VirtualAppNodeDTO>(member);
                        break;
                    default:
                        entityToRemoveDto = DescriptorMapper.ToDTO<InventoryNodeDTO>(member);
                        break;
                }

                // The connection is looked up by the name carried on the DTO because group members
                // are compared by connection ID below, not by name.
                var entityToRemoveConnection = this.inventoryService.GetConnectionByName(entityToRemoveDto.ConnectionName);

                foreach (BackupGroupMemberDTO bgdto in backupGroupDto.Members) {
                    // A member matches only when both the inventory reference ID and the source
                    // connection ID agree. The same reference ID on another connection is not
                    // treated as a match.
                    if (bgdto.InvNodeRefID == entityToRemoveDto.VirtualizationObjectRefID
                        && bgdto.InvSrcConnID == entityToRemoveConnection.ID) {

                        // Removal from Members, the deletion mark on the member and the changed
                        // mark on the group all happen before the save, so SaveBackupGroup is
                        // handed the group in its final state.
                        backupGroupDto.Members.Remove(bgdto);
                        //DTOBase Helper class
                        bgdto.MarkToBeDeleted();
                        backupGroupDto.MarkChanged();
                        //save
                        this.jobService.SaveBackupGroup(backupGroupDto, true);
                        // Leaving the loop right after the removal stops enumeration over the
                        // Members collection that was just changed, and limits the method to one
                        // member per call.
                        break;
                    }
                }
            }
            catch (Exception ex) {
                // Any failure in the group lookup, the mapping, the connection lookup or the save
                // ends here and is passed to ThrowSoap with the exception message appended.
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to remove Backup Group member. " + ex.Message);
            }
            finally {
                this.LeaveMethod("RemoveBackupGroupMember");
            }
        }

        public void RunJobNow(Guid[] jobTemplateIds) {
            try {
                EnterMethod("RunJobNow");
                // All template IDs go to jobService in a single call, and the array is passed
                // through as given.
                this.jobService.RunJobTemplateNow(jobTemplateIds);
                this.WriteDebug("OK");
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to run backup job." + ex.Message);
            }
            finally {
                this.LeaveMethod("RunJobNow");
            }
        }

        /// <summary>
        /// Starts a test failover for the replication template and returns the ID of the first task
        /// of the matching job. The template is resolved with GetJobTemplateById first, and its ID
        /// is what goes to the run call.
        /// </summary>
        public Guid TestReplicationFailover(Guid jobTemplateId, bool enableNetwork) {
            this.jobService.RunJobTemplateTestFailoverNow(jobService.GetJobTemplateById(jobTemplateId, JobTypes.Replication).ID, enableNetwork);
            // Scans the job listings up to three times, back to back with no wait, for a job whose
            // TemplateVersionID equals jobTemplateId and whose State is neither Completed nor
            // Error. The first such job found wins, even one started earlier from the same
            // template.
            for (int i = 0; i < 3; i++) {
                var jobs = this.jobService.GetJobListings();
                foreach (Zalvitec.ixleVan.Facade.Jobs.JobDTO dto in jobs) {
                    if ((dto.TemplateVersionID == jobTemplateId) &&
                        (dto.State != JobStateTypes.Completed) &&
                        (dto.State != JobStateTypes.Error)) {
                        // Takes the first entry of JobTasks, so a matching job must carry at least
                        // one task.
                        return dto.JobTasks[0].ID;
                    }
                }
            }
            // Reached when none of the three scans found a live job for the template. This is a
            // plain Exception, not a SOAP fault, since the method has no catch.
            throw new Exception("Test failover was not submitted successfully.  Please try again later.");
        }

        /// <summary>
        /// Resumes a paused test failover task. It looks only at jobs whose task state is Paused
        /// and compares the ID of each job's first task with taskId.
        /// </summary>
        public void ResumeTestReplicationFailover(Guid taskId) {
            bool riskMitigationsReseen = false;
            var jobs = this.jobService.GetJobListingsByTaskState(TaskStateTypes.Paused);
            foreach (Zalvitec.ixleVan.Facade.Jobs.JobDTO dto in jobs) {
                if (dto.JobTasks[0].ID == taskId) {
                    // There is no break, so every paused job whose first task has this ID triggers
                    // its own resume call.
                    this.jobService.ResumeTestFailoverTask(taskId);
                    riskMitigationsReseen = true;
                }
            }
            // The flag stays false when no paused job carried the task, for example while the task
            // is still running, and the caller then gets an InvalidOperationException.
            if (!riskMitigationsReseen) {
                throw new InvalidOperationException("Task is not in Paused state, please try again later.");
            }
        }

        public void ReplicationFailover(Guid jobTemplateId, bool sync) {
            // Forwards straight to RunJobTemplateFailoverNow with no logging wrapper or catch, so
            // any failure reaches the caller as thrown.
            this.jobService.RunJobTemplateFailoverNow(jobTemplateId, sync);
        }

        /// <summary>
        /// Retrieves the savepoints based on the id of the backup inventory item.
        /// </summary>
        /// <param name="backupJobTemplateId"></param>
        /// <returns></returns>
        public SavePoint[] GetSavepointsByBackupJobTemplateId(Guid backupJobTemplateId) {
            // The list is created before the try, so the return after finally always has a list to
            // turn into an array.
            List<SavePoint> lstSavePoints = new List<SavePoint>();

            try {
                this.EnterMethod("GetSavepointsByBackupJobTemplateId");
                //get the jobs
                var jobs = this.jobService.GetAllJobsByTemplateId(backupJobTemplateId);

                this.WriteDebug("Jobs were retrieved using jobservice GetAllJobsByTemplateId methods.");

                // Both the no-jobs and the no-backup-jobs cases are raised as ArgumentException
                // inside the try, so the caller sees them as SOAP errors whose text includes the
                // template ID.
                if (jobs == null || jobs.Count == 0) {
                    throw new ArgumentException("No jobs could be found for the ID " + backupJobTemplateId.ToString());
                }

                // only return backup jobs
                Predicate<Zalvitec.ixleVan.Facade.Jobs.JobDTO> backupJobsOnly = delegate(Zalvitec.ixleVan.Facade.Jobs.JobDTO j) {
                    return (j.JobType == JobTypes.Backup);
                };

                // FindAll keeps only Backup jobs. For example, three jobs of which one is a
                // Restore leave two in backups.
                List<Zalvitec.ixleVan.Facade.Jobs.JobDTO> backups = jobs.FindAll(backupJobsOnly);

                if (backups.Count == 0) {
                    throw new ArgumentException("No backup jobs could be found for the ID " + backupJobTemplateId.ToString());
                }

                foreach (Zalvitec.ixleVan.Facade.Jobs.JobDTO j in backups) {
                    foreach (JobTaskDTO jTask in j.JobTasks) {
                        // Only tasks that cast to BackupJobTaskDTO are read. Other task types fail
                        // the as-cast and are skipped, and backup tasks whose SavePointId is
                        // missing or empty add nothing.
                        BackupJobTaskDTO bjTask = jTask as BackupJobTaskDTO;
                        if (bjTask != null) {
                            if (bjTask.SavePointId.HasValue && bjTask.SavePointId != Guid.Empty) {
                                // Each savepoint costs one repository call. A savepoint referenced
                                // by several tasks is fetched and added once for each of them,
                                // since the list is not de-duplicated.
                                SavePointDTO sp = this.repositoryService.GetSavePoint(bjTask.SavePointId.Value);
                                lstSavePoints.Add(DescriptorMapper.FromDTO<SavePoint>(sp, false));
                            }
                        }
                    }
                }

                this.WriteDebug("Savepoints were converted, Count: " + lstSavePoints.Count.ToString());

                this.WriteDebug("OK");
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to retrieve the savepoints, Reason: " + ex.Message);
            }
            finally {
                this.LeaveMethod("GetSavepointsByBackupJobTemplateId");
            }

            return lstSavePoints.ToArray();
        }

        /// <summary>
        /// Retrieves a list of jobs that originated from the specified template.
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public List<JobService.Job> GetJobsByTemplateId(Guid templateId) {
            //create the list of jobs ot return
            List<JobService.Job> jobs = new List<JobService.Job>();

            try {
                this.EnterMethod("GetJobsByTemplateId");

                //get the jobs
                var jobDtos = this.jobService.GetAllJobsByTemplateId(templateId);

                this.WriteDebug("Jobs were retrieved using jobservice GetAllJobsByTemplateId methods.");

                //convert and add them to the new job list
                foreach (Zalvitec.ixleVan.Facade.Jobs.JobDTO dto in jobDtos) {
                    // Each DTO becomes an API Job through JobFactory.Create, one job per DTO in
                    // the service's order. A null result from GetAllJobsByTemplateId would make
                    // the foreach throw, and the catch reports that.
                    jobs.Add(JobService.JobFactory.Create(dto, false));
                }

                this.WriteDebug("Jobs were converted, Count: " + jobs.Count.ToString());

                this.WriteDebug("OK");
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to retrieve the jobs, Reason: " + ex.Message);
            }
            finally {
                this.LeaveMethod("GetJobsByTemplateId");
            }

            return jobs;
        }


        /// <summary>
        /// Collects jobs for an API job state by choosing which jobService query to run. startTime
        /// and endTime only bound the GetRecentJobs query, so they apply to the Completed and All
        /// cases and are ignored for Running, Queued and Paused.
        /// </summary>
        public List<JobService.Job> GetJobs(DateTime startTime, DateTime endTime, Common.Enumerations.JobStateType jobState) {

            //create the list of jobs ot return
            List<JobService.Job> jobs = new List<JobService.Job>();

            try {
                this.EnterMethod("GetJobs");

                List<Zalvitec.ixleVan.Facade.Jobs.JobDTO> jobDtos = new List<Zalvitec.ixleVan.Facade.Jobs.JobDTO>();

                // API states map onto task states: Running to InProgress, Queued to Starting and
                // Paused to Paused. Completed alone goes through GetRecentJobs with
                // TaskStatusTypes.Unknown.
                switch (jobState) {
                    case Common.Enumerations.JobStateType.Completed:
                        //get -1 status jobs which are all statuses
                        jobDtos = this.jobService.GetRecentJobs(startTime, endTime, TaskStatusTypes.Unknown);
                        break;
                    case Common.Enumerations.JobStateType.Running:
                        //get the jobs
                        jobDtos = this.jobService.GetJobListingsByTaskState(TaskStateTypes.InProgress);
                        break;
                    case Common.Enumerations.JobStateType.Queued:
                        //get the jobs
                        jobDtos = this.jobService.GetJobListingsByTaskState(TaskStateTypes.Starting);
                        break;
                    case Common.Enumerations.JobStateType.Paused:
                        //get the jobs
                        jobDtos = this.jobService.GetJobListingsByTaskState(TaskStateTypes.Paused);
                        break;
                    case Common.Enumerations.JobStateType.All:
                        //get the jobs
                        jobDtos.AddRange(this.jobService.GetRecentJobs(startTime, endTime, TaskStatusTypes.Unknown));
                        jobDtos.AddRange(this.jobService.GetJobListingsByTaskState(TaskStateTypes.InProgress));
                        jobDtos.AddRange(this.jobService.GetJobListingsByTaskState(TaskStateTypes.Starting));
                        jobDtos.AddRange(this.jobService.GetJobListingsByTaskState(TaskStateTypes.Paused));
                        jobDtos.AddRange(this.jobService.GetJobListingsByTaskState(TaskStateTypes.None));
                        break;
                    default:
                        // Any other state throws inside the try and comes back to the caller as a
                        // SOAP error naming the unsupported value.
                        throw new NotImplementedException("The specified type " +
                                                          jobState +
                                                          " is not supported");
                }

                this.WriteDebug("Found " + jobDtos.Count + " jobs");
                //convert and add them to the new job list
                foreach (Zalvitec.ixleVan.Facade.Jobs.JobDTO dto in jobDtos) {
                    jobs.Add(JobService.JobFactory.Create(dto, false));
                }

                this.WriteDebug("OK");
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to GetJobs" + ex.Message);
            }
            finally {
                this.LeaveMethod("GetJobs");
            }

            return jobs;

        }
        /// <summary>
        /// Gets jobs by State.
        /// </summary>
        /// <param name="jobState"></param>
        /// <returns></returns>
        public List<JobService.Job> GetJobsByState(Common.Enumerations.JobStateType jobState) 
        {
            //create the list of jobs ot return
            List<JobService.Job> jobs = new List<JobService.Job>();

            try {
                this.EnterMethod("GetJobsByState");
                //container for all the jobs that will be returned
                List<Zalvitec.ixleVan.Facade.Jobs.JobDTO> jobDtos = new List<Zalvitec.ixleVan.Facade.Jobs.JobDTO>();

                //get the jobs                
                switch (jobState) {
                    // Only Running and Completed are handled. Any other state matches no case,
                    // leaves jobDtos empty and yields an empty list rather than an error.
                    case Common.Enumerations.JobStateType.Running:
                        //get the jobs
                        List<Zalvitec.ixleVan.Facade.Jobs.JobDTO> allJobs = jobService.GetJobListings();
                        foreach (Zalvitec.ixleVan.Facade.Jobs.JobDTO j in allJobs) {
                            // Running jobs are picked from the full GetJobListings result by
                            // comparing each job's State with the API's Running value converted to
                            // JobStateTypes.
                            if (j.State == (JobStateTypes)Enum.Parse(typeof(Common.Enumerations.JobStateType), Common.Enumerations.JobStateType.Running.ToString())) {
                                jobDtos.Add(j);
                            }
                        }
                        break;
                    case Common.Enumerations.JobStateType.Completed:
                        //get completed
                        List<Zalvitec.ixleVan.Facade.Jobs.JobDTO> recentJobs = this.jobService.GetRecentJobs(new DateTime(2009, 1, 1), DateTime.Now, TaskStatusTypes.Unknown);
                        // A null result is tolerated here and simply adds nothing.
                        if (recentJobs != null) {
                            jobDtos.AddRange(recentJobs);
                        }
                        break;
                }

                this.WriteDebug("Found " + jobDtos.Count + " jobs");
                //convert and add them to the new job list
                foreach (Zalvitec.ixleVan.Facade.Jobs.JobDTO dto in jobDtos) {
                    jobs.Add(JobService.JobFactory.Create(dto, false));
                }

                this.WriteDebug("OK");

            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to GetJobsByState" + ex.Message);
            }
            finally {
                this.LeaveMethod("GetJobsByState");
            }

            return jobs;
        }

        /// <summary>
        /// Builds the template list from up to three listing calls. The checks are independent, so
        /// All runs all three and returns backup, then restore, then replication templates in that
        /// order, while Backup, Restore or Replication runs only its own call. thin is passed
        /// through to every CreateTemplateFromDTO call.
        /// </summary>
        public List<JobTemplate> GetJobTemplates(JobType jobType, bool thin) {
            List<JobTemplate> lstJobTemplates = new List<JobTemplate>();

            try {
                this.EnterMethod("GetJobTemplates");

                if (jobType == JobType.Backup || jobType == JobType.All) {
                    var backupTemplates = this.jobService.GetJobTemplateListings(JobTypes.Backup);
                    this.WriteDebug("Found " + backupTemplates.Count + " backup job templates");
                    foreach (Zalvitec.ixleVan.Facade.Jobs.JobTemplateDTO dto in backupTemplates) {
                        lstJobTemplates.Add(this.CreateTemplateFromDTO(dto, thin));
                    }
                }

                if (jobType == JobType.Restore || jobType == JobType.All) {
                    var restoreTemplates = this.jobService.GetJobTemplateListings(JobTypes.Restore);
                    this.WriteDebug("Found " + restoreTemplates.Count + " restore job templates");
                    foreach (Zalvitec.ixleVan.Facade.Jobs.JobTemplateDTO dto in restoreTemplates) {
                        lstJobTemplates.Add(this.CreateTemplateFromDTO(dto, thin));
                    }
                }

                if (jobType == JobType.Replication || jobType == JobType.All) {
                    var replTemplates = this.jobService.GetJobTemplateListings(JobTypes.Replication);
                    this.WriteDebug("Found " + replTemplates.Count + " replication job templates");
                    foreach (Zalvitec.ixleVan.Facade.Jobs.JobTemplateDTO dto in replTemplates) {
                        lstJobTemplates.Add(this.CreateTemplateFromDTO(dto, thin));
                    }
                }

                this.WriteDebug("OK");
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to GetJobTemplates" + ex.Message);
            }
            finally {
                this.LeaveMethod("GetJobTemplates");
            }

            return lstJobTemplates;
        }

        public List<JobTemplate> GetJobTemplatesByInventoryIds(params String[] inventoryIds) {
            //create a new list of the vapi job template
            List<JobTemplate> lstJobTemplates = new List<JobTemplate>();

            try {
                this.EnterMethod("GetJobTemplatesByInventoryIds");

                //get the list of job templates
                List<JobTemplateDTO> jobTemplates = this.jobService.GetJobTemplateListings(inventoryIds);

                this.WriteDebug("Found " + jobTemplates.Count + " job templates");
                //convert and add all the templates to the vapi list
                foreach (Zalvitec.ixleVan.Facade.Jobs.JobTemplateDTO dto in jobTemplates) {
                    // The inventory IDs go to the listing call as one array, and each returned
                    // template is converted with false for the thin argument.
                    lstJobTemplates.Add(this.CreateTemplateFromDTO(dto, false));
                }

                this.WriteDebug("OK");
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get job template list." + ex.Message);
            }
            finally {
                this.LeaveMethod("GetJobTemplatesByInventoryIds");
            }

            return lstJobTemplates;
        }

        /// <summary>
        /// Retrieves the job template specified by the templateId.
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public JobTemplate GetJobTemplateById(String templateId) {
            List<JobTemplate> lstJobTemplates = new List<JobTemplate>();

            try {
                this.EnterMethod("GetJobTemplateById");

                // new Guid throws FormatException for a string that is not a GUID. Like a failed
                // lookup, that is caught and reported as a SOAP error.
                var jobTemplate = this.jobService.GetCurrentJobTemplateByID(new Guid(templateId));
                lstJobTemplates.Add(this.CreateTemplateFromDTO(jobTemplate, false));
                this.WriteDebug(string.Format("Found job template"));
                this.WriteDebug("OK");
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get job template list." + ex.Message);
            }
            finally {
                this.LeaveMethod("GetJobTemplateById");
            }

            // The one-element list lets the return sit after the finally. On success it holds
            // exactly the one converted template.
            return lstJobTemplates[0];
        }


        public void RemoveJobTemplate(Guid templateId) {
            try {
                this.EnterMethod("RemoveJobTemplate");
                // Removal is delegated entirely to jobService. No savepoints are touched here,
                // unlike RemoveBackupJobTemplate.
                this.jobService.RemoveJobTemplate(templateId);
                this.WriteDebug("OK");
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to remove job template." + ex.Message);
            }
            finally {
                this.LeaveMethod("RemoveJobTemplate");
            }

        }

        public void RemoveBackupJobTemplate(Guid backupJobTemplateId, bool removeSavepoints) {
            try {
                this.EnterMethod("RemoveBackupJobTemplate");

                // Savepoints are gathered and deleted before the template is removed. They are
                // found by walking the template's jobs and their backup tasks, in the same way as
                // GetSavepointsByBackupJobTemplateId.
                if (removeSavepoints) {
                    // remove savepoints
                    List<SavePointDTO> sps = new List<SavePointDTO>();

                    // get jobs by template id
                    List<Zalvitec.ixleVan.Facade.Jobs.JobDTO> jobs = this.jobService.GetAllJobsByTemplateId(backupJobTemplateId);

                    // set up a list of all of the associated savepoint ids
                    foreach (Zalvitec.ixleVan.Facade.Jobs.JobDTO j in jobs)
                    {
                        foreach (JobTaskDTO jTask in j.JobTasks)
                        {
                            BackupJobTaskDTO bjTask = jTask as BackupJobTaskDTO;
                            if (bjTask != null)
                            {
                                if (bjTask.SavePointId.HasValue && bjTask.SavePointId != Guid.Empty)
                                {
                                    SavePointDTO sp = this.repositoryService.GetSavePoint(bjTask.SavePointId.Value);
                                    sps.Add(sp);
                                }
                            }
                        }
                    }

                    // delete savepoint using job data
                    this.repositoryService.DeleteSavePoint(sps);
                }

                // If gathering or deleting savepoints throws, this line is never reached, so the
                // template is left in place.
                this.jobService.RemoveJobTemplate(backupJobTemplateId);
                this.WriteDebug("OK");
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to remove job template." + ex.Message);
            }
            finally {
                this.LeaveMethod("RemoveBackupJobTemplate");
            }

        }

        public Guid GetCurrentTemplateVersionId(Guid templateVersionId) {
            Guid newTemplateId = new Guid();

            try {
                this.EnterMethod("GetCurrentTemplateVersionId");
                // Returns whatever ID jobService reports as current for the given template
                // version. The variable is overwritten only when this call succeeds.
                newTemplateId = this.jobService.GetCurrentTemplateVersionId(templateVersionId);
                this.WriteDebug(string.Format("done"));
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get job list." + ex.Message);
            }
            finally {
                this.LeaveMethod("GetCurrentTemplateVersionId");
            }

            return newTemplateId;
        }

        public JobTemplate GetJobTemplateByVersionId(String templateId, JobType type) {
            List<JobTemplate> lstJobs = new List<JobTemplate>();

            try {
                this.EnterMethod("GetJobTemplateByVersionId");
                // The API JobType is converted to the facade JobTypes by name through Enum.Parse,
                // for example JobType.Replication to JobTypes.Replication. A name with no JobTypes
                // counterpart makes Parse throw ArgumentException, which is caught below.
                Zalvitec.ixleVan.Facade.Jobs.JobTemplateDTO dto = this.jobService.GetJobTemplateById(new Guid(templateId), (JobTypes)Enum.Parse(typeof(JobTypes), type.ToString()));
                lstJobs.Add(this.CreateTemplateFromDTO(dto, false));
                this.WriteDebug(string.Format("Found job template"));
                this.WriteDebug("OK");
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get job template." + ex.Message);
            }
            finally {
                this.LeaveMethod("GetJobTemplateByVersionId");
            }

            return lstJobs[0];
        }


        /// <summary>
        /// Filters the jobs from GetJobs with JobStateType.All down to those whose
        /// ParentJobTemplateID is in ids, so it inherits the concatenated queries of GetJobs and
        /// any repeats they produce.
        /// </summary>
        public List<JobService.Job> GetJobsByTemplateIds(params Guid[] ids) {
            List<JobService.Job> jobs = new List<JobService.Job>();

            try {
                this.EnterMethod("GetJobsByTemplateIds");
                //get all jobs
                List<JobService.Job> allJobs = this.GetJobs(new DateTime(2009, 01, 01),
                                                           DateTime.Today.AddDays(1),
                                                           Common.Enumerations.JobStateType.All);
                //filter out the jobs
                this.WriteDebug(string.Format("{0} jobids = {1}",ids.Length,ids));
                // The end bound passed above is tomorrow's date at midnight, so jobs from today
                // fall inside the range. Null entries from GetJobs are skipped.
                foreach (JobService.Job j in allJobs) {
                    if (j != null) {
                        // A job is added once for each id it matches. Passing the same id twice,
                        // as in {a, a}, puts each of a's jobs in the result twice.
                        foreach (Guid id in ids) {
                            if (j.ParentJobTemplateID == id) {
                                //convert and add to result
                                jobs.Add(j);
                            }
                        }
                    }
                    
                }
                this.WriteDebug(string.Format("{0} jobs converted",jobs.Count));
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to get job list." + ex.Message);
            }
            finally {
                this.LeaveMethod("GetJobsByTemplateIds");
            }

            return jobs;
        }

        /// <summary>
        /// Converts every API template to a JobTemplateDTO, saves them together in one
        /// SaveJobTemplate call, and returns the ID of the first DTO as read after the save.
        /// </summary>
        public Guid SaveJobTemplates(params JobTemplate[] jobTemplates) {
            Guid templateId = new Guid();

            try {
                this.EnterMethod("SaveJobTemplates");

                Zalvitec.ixleVan.Facade.Jobs.JobTemplateDTO[] jobTemplateDtos = new Zalvitec.ixleVan.Facade.Jobs.JobTemplateDTO[jobTemplates.Length];
                // cr walks the DTO array in step with the input, so jobTemplateDtos[i] is the
                // conversion of jobTemplates[i].
                int cr = 0;
                //convert the template
                foreach (JobTemplate jt in jobTemplates) {
                    jobTemplateDtos[cr++] = DescriptorMapper.ToDTO<JobTemplateDTO>(jt);
                }
                this.WriteDebug(string.Format("Converted {0} job templates", jobTemplateDtos.Length));
                //save the jobtemplates
                this.jobService.SaveJobTemplate(jobTemplateDtos);
                this.WriteDebug("OK");
                // Only the first template's ID is returned, even when several are saved. An empty
                // input array makes this index throw, and the catch turns that into a SOAP error.
                templateId = jobTemplateDtos[0].ID;
            }
            catch (Exception ex) {
                this.LogException(ex);
                SoapErrorHandler.ThrowSoap("Unable to save job templates: {0}" + ex.Message);
            }
            finally {
                this.LeaveMethod("SaveJobTemplates");
            }

            return templateId;
        }

        public JobTemplate AddBackupGroupBackupJob(String name, String description, Entity jobEntity, string BackupGroupID, List<String> excludedVMs, List<Int32> includedDisks, Repository repository, Schedule schedule, BackupFlags flags, Int32 retentionPolicySavePoints, SpaceSavingTechnologyType spaceSavingTechnologyType, Int32 spaceSavingCountThreshold, Int32 spaceSavingPercentSizeThreshold, List<String> notificationList, Boolean runJobNow, TransportConfiguration transportConfig) {

            // Creates a backup job template tied to a backup group by calling AddBackupJobTemplate
            // with the same settings plus a callback. Given the BackupJobTemplateDTO, the callback
            // sets its BackupGroupId.
            return this.AddBackupJobTemplate(name, description, excludedVMs, includedDisks,
            repository, schedule, flags, retentionPolicySavePoints, spaceSavingTechnologyType,
            spaceSavingCountThreshold, spaceSavingPercentSizeThreshold, notificationList, runJobNow,
            delegate(BackupJobTemplateDTO job) {
                // BackupGroupID is parsed only when the callback runs. A string that is not a GUID
                // therefore fails with FormatException at that point rather than on entry.
                job.BackupGroupId = new Guid(BackupGroupID);
            }, transportConfig);

        }

    }
}
