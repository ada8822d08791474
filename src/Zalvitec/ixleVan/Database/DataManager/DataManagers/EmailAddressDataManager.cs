/*
 * Loads and stores address-book entries by translating between the business
 * ConfigOptionsAddressBookDTO and the database EmailAddressDTO, and hands the database form to an
 * EmailAddressSqlDAO created for each call. Save converts the business object, writes it inside a
 * transaction on the shared MainDatabase, and then copies the database object back into the
 * business one. Get and GetAll read rows and build new business objects. Field names are matched
 * only in the two private translators, so a new column has to be mapped in both.
 */
using Zalvitec.Common.Exceptions;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.DataAccess;

using Zalvitec.ixleVan.Facade.DTO;
using System.Collections.Generic;
using Zalvitec.Common.DTO;
using System;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{

	internal class EmailAddressDataManager : DataManager,  IEmailAddressDataManager
	{

		public EmailAddressDataManager(SqlDatabase ixleVanMainDatabase)
			: base(ixleVanMainDatabase)
		{

		}
		#region Implementation of IEmailAddressDataManager

		public void Save(ConfigOptionsAddressBookDTO bizDTO)
		{
		using (EmailAddressSqlDAO emailAddressSqlDAO = new EmailAddressSqlDAO())
        {
            DataFacade.EmailAddressDTO dbDTO;
            TranslateFromBizToDb(bizDTO, out dbDTO);
            try
            {
                MainDatabase.BeginTransaction();
                emailAddressSqlDAO.Save(dbDTO);
                MainDatabase.CommitTransaction();
            }

            catch (RollbackTransactionException)
            {
                // A RollbackTransactionException is rethrown unchanged, without calling
                // RollbackTransaction. Every other exception, including one thrown by
                // BeginTransaction, reaches the catch below.
                throw;
            }
            catch
            {
                // Rolls back and then rethrows the original exception, so the translation below
                // never runs after a failure.
                MainDatabase.RollbackTransaction();                
                throw;
            }

            // Reached only after a commit. Copies Name and EmailAddress back from the database DTO
            // and recomputes the business object's persistence state.
            TranslateFromDbToBiz(dbDTO, bizDTO);
        }
	}



		public ConfigOptionsAddressBookDTO Get(Guid emailAddressId)
		{
			using (EmailAddressSqlDAO emailAddressSqlDAO = new EmailAddressSqlDAO())
			{
				DataFacade.EmailAddressDTO dbDTO = emailAddressSqlDAO.SelectByEmailAddressId(emailAddressId);
				if (dbDTO == null)
					return null;

				// The ID comes from the argument because TranslateFromDbToBiz copies only Name,
				// Email and the persistence state.
				ConfigOptionsAddressBookDTO bizDTO = new ConfigOptionsAddressBookDTO(emailAddressId);
				TranslateFromDbToBiz(dbDTO, bizDTO);
				return bizDTO;
			}
		}  
		
		public List<ConfigOptionsAddressBookDTO> GetAll()
		{
			using (EmailAddressSqlDAO emailAddressSqlDAO = new EmailAddressSqlDAO())
			{
				List<DataFacade.EmailAddressDTO> dbDTOs = emailAddressSqlDAO.SelectAll();

				List<ConfigOptionsAddressBookDTO> bizDTOs = new List<ConfigOptionsAddressBookDTO>();
				foreach (DataFacade.EmailAddressDTO dbDTO in dbDTOs)
				{
						// Here the ID is taken from each row. With no rows the method returns an
						// empty list, not null.
						ConfigOptionsAddressBookDTO bizDTO = new ConfigOptionsAddressBookDTO(dbDTO.EmailAddressId);
						TranslateFromDbToBiz(dbDTO, bizDTO);
						bizDTOs.Add(bizDTO);
				}

				return bizDTOs;
			}

		}  

		#endregion

		#region Model Translation
		private static void TranslateFromDbToBiz(DataFacade.EmailAddressDTO fromDbEmailAddressDTO, ConfigOptionsAddressBookDTO toBizConfigOptionsAddressBookDTO)
		{
			// Copy the simple properties
			toBizConfigOptionsAddressBookDTO.Name = fromDbEmailAddressDTO.Name;
			toBizConfigOptionsAddressBookDTO.Email = fromDbEmailAddressDTO.EmailAddress;
		
			// Determine the Business Entity's Persistence State
			TranslatePersistenceStateFromDbToBiz(toBizConfigOptionsAddressBookDTO);
		}

		private static void TranslateFromBizToDb(ConfigOptionsAddressBookDTO fromBizConfigOptionsAddressBookDTO, out DataFacade.EmailAddressDTO toDbEmailAddressDTO)
		{
			toDbEmailAddressDTO = new DataFacade.EmailAddressDTO
			{
				EmailAddressId = fromBizConfigOptionsAddressBookDTO.ID,
				Name = fromBizConfigOptionsAddressBookDTO.Name,

				EmailAddress = fromBizConfigOptionsAddressBookDTO.Email
			};
			
			TranslatePersistenceStateFromBizToDb(fromBizConfigOptionsAddressBookDTO, toDbEmailAddressDTO);
		}
        #endregion
   } //End of class EmailAddressDataManager

} //End of namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
