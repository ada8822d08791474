/*
 * Persists job search templates. Each public method opens its own JobSearchTemplateSqlDAO and
 * translates between the business JobSearchTemplateDTO and the database one. For writes, the
 * single DAO call is wrapped in a transaction on the shared MainDatabase. Save, Update and Remove
 * follow the same sequence: translate business to database, begin, call the DAO, commit, then
 * translate back. Any failure other than RollbackTransactionException is rolled back and rethrown.
 * Enumerations are stored as byte ids, and the nullable ones map null to null in both directions.
 */
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.DataAccess;

using Zalvitec.ixleVan.Facade.DTO;
using System.Collections.Generic;
using Zalvitec.Common.DTO;
using System;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.Common.Exceptions;
using Zalvitec.ixleVan.VirtualizationService;
using JobSearchTemplateDTO = Zalvitec.ixleVan.Facade.DTO.JobSearchTemplateDTO;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    internal class JobSearchTemplateDataManager : DataManager,  IJobSearchTemplateDataManager
    {

        public JobSearchTemplateDataManager(SqlDatabase ixleVanMainDatabase)
            : base(ixleVanMainDatabase)
        {

        }
        #region Implementation of IJobSearchTemplateDataManager

        public void Save(JobSearchTemplateDTO bizDTO)
        {
        using (JobSearchTemplateSqlDAO jobSearchTemplateSqlDAO = new JobSearchTemplateSqlDAO())
        {
            DataFacade.JobSearchTemplateDTO dbDTO;
            TranslateFromBizToDb(bizDTO, out dbDTO);
            try
            {
                // BeginTransaction sits inside the try, so a failure there also reaches the
                // rollback branch below.
                MainDatabase.BeginTransaction();
                jobSearchTemplateSqlDAO.Save(dbDTO);
                MainDatabase.CommitTransaction();
            }

            catch (RollbackTransactionException)
            {
                // Rethrown as is, with no RollbackTransaction call. Every other exception falls
                // through to the next catch.
                throw;
            }
            catch
            {
                MainDatabase.RollbackTransaction();                
                throw;
            }

            // Runs only after a successful commit. It overwrites the business fields handled in
            // TranslateFromDbToBiz and recomputes the persistence state.
            TranslateFromDbToBiz(dbDTO, bizDTO);
        }
        }
        /// <summary>
        /// Differs from Save only in calling the DAO's Update instead of Save.
        /// </summary>
        public void Update(JobSearchTemplateDTO bizDTO)
        {
            using (JobSearchTemplateSqlDAO jobSearchTemplateSqlDAO = new JobSearchTemplateSqlDAO())
            {
                DataFacade.JobSearchTemplateDTO dbDTO;
                TranslateFromBizToDb(bizDTO, out dbDTO);
                try
                {
                    MainDatabase.BeginTransaction();
                    jobSearchTemplateSqlDAO.Update(dbDTO);
                    MainDatabase.CommitTransaction();
                }
                catch (RollbackTransactionException)
                {
                    throw;
                }
                catch
                {
                    MainDatabase.RollbackTransaction();
                    throw;
                }

                TranslateFromDbToBiz(dbDTO, bizDTO);
            }
        }
        /// <summary>
        /// Follows the Save sequence but calls the DAO's Delete. After the commit, the business
        /// object is still refreshed from the database DTO it was built from, and its persistence
        /// state is recomputed.
        /// </summary>
        public void Remove(JobSearchTemplateDTO bizDTO)
        {
            using (JobSearchTemplateSqlDAO jobSearchTemplateSqlDAO = new JobSearchTemplateSqlDAO())
            {
                DataFacade.JobSearchTemplateDTO dbDTO;
                TranslateFromBizToDb(bizDTO, out dbDTO);
                try
                {
                    MainDatabase.BeginTransaction();
                    jobSearchTemplateSqlDAO.Delete(dbDTO);
                    MainDatabase.CommitTransaction();
                }

                catch (RollbackTransactionException)
                {
                    throw;
                }
                catch
                {
                    MainDatabase.RollbackTransaction();
                    throw;
                }

                TranslateFromDbToBiz(dbDTO, bizDTO);
            }
        }
        public JobSearchTemplateDTO Get(Guid jobSearchTemplateId)
		{
			using (JobSearchTemplateSqlDAO jobSearchTemplateSqlDAO = new JobSearchTemplateSqlDAO())
			{
				DataFacade.JobSearchTemplateDTO dbDTO = jobSearchTemplateSqlDAO.SelectByJobSearchTemplateId(jobSearchTemplateId);
				if (dbDTO == null)
					return null;

				// The ID comes from the argument because TranslateFromDbToBiz never sets it. The
				// null return above means no row matched.
				JobSearchTemplateDTO bizDTO = new JobSearchTemplateDTO(jobSearchTemplateId);
				TranslateFromDbToBiz(dbDTO, bizDTO);
				return bizDTO;
			}
		}  
		
		public List<JobSearchTemplateDTO> GetAll()
		{
			using (JobSearchTemplateSqlDAO jobSearchTemplateSqlDAO = new JobSearchTemplateSqlDAO())
			{
				List<DataFacade.JobSearchTemplateDTO> dbDTOs = jobSearchTemplateSqlDAO.SelectAll();

				List<JobSearchTemplateDTO> bizDTOs = new List<JobSearchTemplateDTO>();
				foreach (DataFacade.JobSearchTemplateDTO dbDTO in dbDTOs)
				{
						// The ID comes from each row. With no rows the method returns an empty
						// list.
						JobSearchTemplateDTO bizDTO = new JobSearchTemplateDTO(dbDTO.JobSearchTemplateId);
						TranslateFromDbToBiz(dbDTO, bizDTO);
						bizDTOs.Add(bizDTO);
				}

				return bizDTOs;
			}

		}  

		#endregion

		#region Model Translation
		private static void TranslateFromDbToBiz(DataFacade.JobSearchTemplateDTO fromDbJobSearchTemplateDTO, JobSearchTemplateDTO toBizJobSearchTemplateDTO)
		{
        // Copy the simple properties

            toBizJobSearchTemplateDTO.Name = fromDbJobSearchTemplateDTO.Name;
            // A plain cast from the stored byte id. A value with no matching JobSearchTemplateType
            // member is kept as an unnamed enum value rather than rejected.
            toBizJobSearchTemplateDTO.JobSearchTemplateType = (JobSearchTemplateType)fromDbJobSearchTemplateDTO.JobSearchTemplateTypeId;
            // A null id stays null; otherwise the byte is cast to the enum, so JobTypeId 2 becomes
            // (JobTypes)2. The next two lines use the same pattern for job status and task status.
            toBizJobSearchTemplateDTO.JobType = fromDbJobSearchTemplateDTO.JobTypeId == null ? (JobTypes?)null : (JobTypes?)fromDbJobSearchTemplateDTO.JobTypeId.GetValueOrDefault();
            toBizJobSearchTemplateDTO.JobStatusType = fromDbJobSearchTemplateDTO.JobStatusId == null ? (JobStatusTypes?)null : (JobStatusTypes?)fromDbJobSearchTemplateDTO.JobStatusId.GetValueOrDefault();
            toBizJobSearchTemplateDTO.TaskStatusType = fromDbJobSearchTemplateDTO.TaskStatusId == null ? (TaskStatusTypes?)null : (TaskStatusTypes?)fromDbJobSearchTemplateDTO.TaskStatusId.GetValueOrDefault();
            // Dates, connection id, VM name and repository id are copied as they are. TemplateId,
            // TemplateVersionId, HasRecurrence, IsEnabled, IsDeleted, IsCurrent and BackupGroupID
            // are not copied here, so this method leaves those business values as they were.
            toBizJobSearchTemplateDTO.FromDate = fromDbJobSearchTemplateDTO.FromDate;
            toBizJobSearchTemplateDTO.ToDate = fromDbJobSearchTemplateDTO.ToDate;
            toBizJobSearchTemplateDTO.InventorySourceConnectionId = fromDbJobSearchTemplateDTO.InventorySourceConnectionId;
            toBizJobSearchTemplateDTO.VirtualMachineName = fromDbJobSearchTemplateDTO.VirtualMachineName;
            toBizJobSearchTemplateDTO.RepositoryId = fromDbJobSearchTemplateDTO.RepositoryId;
            // Determine the Business Entity's Persistence State
			TranslatePersistenceStateFromDbToBiz(toBizJobSearchTemplateDTO);
		}

		/// <summary>
		/// Internal rather than private, so other code in the assembly can build a database DTO
		/// from a business one. A new database DTO is created on every call and handed back through
		/// the out parameter.
		/// </summary>
		internal static void TranslateFromBizToDb(JobSearchTemplateDTO fromBizJobSearchTemplateDTO, out DataFacade.JobSearchTemplateDTO toDbJobSearchTemplateDTO)
		{
            // Enums are stored as their byte values, and unset nullable ones become null. For
            // example, JobType null gives JobTypeId null and (JobTypes)4 gives 4. An underlying
            // value outside 0 to 255 would not pass through the byte cast unchanged.
            toDbJobSearchTemplateDTO = new DataFacade.JobSearchTemplateDTO()
            {
                JobSearchTemplateId = fromBizJobSearchTemplateDTO.ID,
                Name = fromBizJobSearchTemplateDTO.Name,
                JobSearchTemplateTypeId = (byte)fromBizJobSearchTemplateDTO.JobSearchTemplateType,
                JobTypeId = fromBizJobSearchTemplateDTO.JobType == null ? (byte?)null : (byte)fromBizJobSearchTemplateDTO.JobType.GetValueOrDefault(),
                JobStatusId = fromBizJobSearchTemplateDTO.JobStatusType == null ? (byte?)null : (byte)fromBizJobSearchTemplateDTO.JobStatusType.GetValueOrDefault(),
                TaskStatusId = fromBizJobSearchTemplateDTO.TaskStatusType == null ? (byte?)null : (byte)fromBizJobSearchTemplateDTO.TaskStatusType.GetValueOrDefault(),
                FromDate = fromBizJobSearchTemplateDTO.FromDate,
                ToDate = fromBizJobSearchTemplateDTO.ToDate,
                InventorySourceConnectionId = fromBizJobSearchTemplateDTO.InventorySourceConnectionId,
                VirtualMachineName = fromBizJobSearchTemplateDTO.VirtualMachineName,
                RepositoryId = fromBizJobSearchTemplateDTO.RepositoryId,
                TemplateId = fromBizJobSearchTemplateDTO.TemplateId,
                TemplateVersionId = fromBizJobSearchTemplateDTO.TemplateVersionId,
                HasRecurrence = fromBizJobSearchTemplateDTO.HasRecurrence,
                IsEnabled = fromBizJobSearchTemplateDTO.IsEnabled,
                IsDeleted = fromBizJobSearchTemplateDTO.IsDeleted,
                IsCurrent = fromBizJobSearchTemplateDTO.IsCurrent,
                BackupGroupID = fromBizJobSearchTemplateDTO.BackupGroupID
            };
           
            // Runs after the object initializer because it needs the new database DTO to exist.
            TranslatePersistenceStateFromBizToDb(fromBizJobSearchTemplateDTO, toDbJobSearchTemplateDTO);
		}
        #endregion
   } //End of class JobSearchTemplateDataManager

} //End of namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
