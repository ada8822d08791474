/*
 * Splits a repository into one shared DB row and one type-specific row, with each subclass
 * supplying the type checks, the specific row and an empty business DTO. To read,
 * CreateBusinessDtoFromDb asks the subclass for a business DTO with the row's id.
 * TranslateFromDbToBusiness then fills in the shared fields, the subclass fields and the
 * persistence state, in that order. To write, TranslateFromBusinessToDb builds the shared row,
 * asks the subclass for the specific row, and copies persistence state onto both. Passwords and
 * the encryption key are encrypted on write and decrypted on read, and decryption errors are
 * logged instead of thrown.
 */
using System;
using Zalvitec.DataAccess;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.DataManagers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;
using DbRepositoryDTO = Zalvitec.ixleVan.Database.DataFacade.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Helpers.RepositoryTranslators
{
	internal abstract class TranslatorBase
	{
		#region abstract

		/// <summary>
		/// Returns the type-specific row, or null when bizDTO is not the subclass's type.
		/// </summary>
		protected abstract DTOBase TranslateToDbSpecificInformation(RepositoryDTO bizDTO);
		protected abstract void TranslateDbSpecificInformation(DTOBase dbSpecificInformation, RepositoryDTO bizDTO);
		public abstract bool CanTranslateFromBusinessToDb(RepositoryDTO bizDTO);
		public abstract bool CanTranslateFromDbToBusiness(DTOBase dbSpecificInformation);
		/// <summary>
		/// Builds an empty business DTO of the subclass's type for CreateBusinessDtoFromDb to fill
		/// in.
		/// </summary>
		protected abstract RepositoryDTO CreateBusinessDto(Guid repositoryId);

		#endregion

		#region methods

		/// <summary>
		/// dbRepositoryDTO must be non-null, because its RepositoryId is read before any check. A
		/// specialised row of the wrong type makes TranslateFromDbToBusiness throw after the empty
		/// DTO has been created.
		/// </summary>
		public RepositoryDTO CreateBusinessDtoFromDb(DbRepositoryDTO dbRepositoryDTO, DTOBase dbSpecializedRepositoryDTO)
		{
			RepositoryDTO bizDto = CreateBusinessDto(dbRepositoryDTO.RepositoryId);
			TranslateFromDbToBusiness(dbRepositoryDTO, dbSpecializedRepositoryDTO, bizDto);
			return bizDto;
		}

		public virtual void TranslateFromDbToBusiness(DbRepositoryDTO dbRepositoryDTO, DTOBase dbSpecializedRepositoryDTO, RepositoryDTO bizDTO)
		{
			// Only the specialised DB row is type-checked here. A bizDTO of another type passes
			// this check, and the subclass then skips its own fields.
			if (!CanTranslateFromDbToBusiness(dbSpecializedRepositoryDTO))
			{
				throw new InvalidOperationException("Business or DB dto are not of the correct type.");
			}

			TranslateToBiz(dbRepositoryDTO, bizDTO);
			TranslateDbSpecificInformation(dbSpecializedRepositoryDTO, bizDTO);
			// Persistence state is applied last, after every field has been copied.
			DataManagers.DataManager.TranslatePersistenceStateFromDbToBiz(dbRepositoryDTO.IsDeleted, bizDTO);
		}

		public virtual void TranslateFromBusinessToDb(RepositoryDTO bizDTO, out DbRepositoryDTO dbRepositoryDto,
		                                              out DTOBase dbSpecializedDto)
		{
			// A business DTO of the wrong type throws before either row is built.
			if (!CanTranslateFromBusinessToDb(bizDTO))
			{
				throw new InvalidOperationException("Business or DB dto are not of the correct type.");
			}

			TranslateBaseFromBizToDb(bizDTO, out dbRepositoryDto);
			dbSpecializedDto = TranslateToDbSpecificInformation(bizDTO);
			// Persistence state goes onto both the shared row and the specialised row; the
			// specialised row's call passes true as its third argument.
			DataManagers.DataManager.TranslatePersistenceStateFromBizToDb(bizDTO, dbRepositoryDto);
			DataManagers.DataManager.TranslatePersistenceStateFromBizToDb(bizDTO, dbSpecializedDto, true);
		}

		private static void TranslateToBiz(DbRepositoryDTO fromDbRepositoryDTO, RepositoryDTO toBizRepositoryDTO)
		{
			// Address maps to HostName and DisplayName maps to Name; TranslateBaseFromBizToDb uses
			// the same pairs in reverse. Name is set first so that it can appear in the log
			// messages below.
			toBizRepositoryDTO.Name = fromDbRepositoryDTO.DisplayName;
			toBizRepositoryDTO.Description = fromDbRepositoryDTO.Description;
			toBizRepositoryDTO.HostName = fromDbRepositoryDTO.Address;
			toBizRepositoryDTO.TargetDirectory = fromDbRepositoryDTO.TargetDirectory;
			toBizRepositoryDTO.UserName = fromDbRepositoryDTO.UserName;

            try
            {
			    // The stored password is passed to Decrypt without a null check. A
			    // CryptographicException is logged with the repository name and leaves an empty
			    // password, so a bad stored value does not stop the load.
			    toBizRepositoryDTO.UserPassword = RepositoryPasswordEncryption.Decrypt(fromDbRepositoryDTO.Password);
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                toBizRepositoryDTO.UserPassword = string.Empty;
                Logger.Get().WriteError(ex.Message + " Decryption of Repository {0} password failed. Setting password to empty string.", toBizRepositoryDTO.Name);
                Logger.Get().WriteError(ex);
            }

			toBizRepositoryDTO.CreatedDate = fromDbRepositoryDTO.CreatedDate;
			toBizRepositoryDTO.UpdatedDate = fromDbRepositoryDTO.UpdatedDate;
			toBizRepositoryDTO.IsDeleted = fromDbRepositoryDTO.IsDeleted;
			// RepositoryTypeId is a byte in the row and is cast straight to the enum, mirroring
			// the enum-to-byte cast on write.
			toBizRepositoryDTO.Type = (RepositoryTypes)fromDbRepositoryDTO.RepositoryTypeId;
			toBizRepositoryDTO.OriginalRepositoryID = fromDbRepositoryDTO.OriginalRepositoryId;

            try
            {
    			// A null key stays null. A key that fails to decrypt also becomes null, unlike the
    			// passwords, which fall back to an empty string.
    			toBizRepositoryDTO.EncryptionKey = fromDbRepositoryDTO.EncryptionKey == null ? null : RepositoryPasswordEncryption.Decrypt(fromDbRepositoryDTO.EncryptionKey);
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                toBizRepositoryDTO.EncryptionKey = null;
                Logger.Get().WriteError(ex.Message + " Decryption of EncryptionKey for Repository {0} failed. Setting key to null.", toBizRepositoryDTO.Name);
                Logger.Get().WriteError(ex);
            }
			//mask it out... we dont this reality at the DB layer -> UI irrelevancy!
			toBizRepositoryDTO.IsBlackBoxed = false;
		}

		#endregion

		#region helper methods

		/// <summary>
		/// Builds only the shared row; TranslateFromBusinessToDb adds the subclass row and the
		/// persistence state afterwards.
		/// </summary>
		private static void TranslateBaseFromBizToDb(RepositoryDTO fromBizRepositoryDTO, out DbRepositoryDTO toDbRepositoryDTO)
		{
			// UpdatedDate is set to the local current time on every write, while CreatedDate is
			// carried over unchanged from the business DTO.
			toDbRepositoryDTO = new DbRepositoryDTO
			                    	{
			                    		RepositoryId = fromBizRepositoryDTO.ID,
			                    		DisplayName = fromBizRepositoryDTO.Name,
			                    		Description = fromBizRepositoryDTO.Description,
			                    		Address = fromBizRepositoryDTO.HostName,
			                    		TargetDirectory = fromBizRepositoryDTO.TargetDirectory,
			                    		UserName = fromBizRepositoryDTO.UserName,
			                    		Password = RepositoryPasswordEncryption.Encrypt(fromBizRepositoryDTO.UserPassword),
			                    		CreatedDate = fromBizRepositoryDTO.CreatedDate,
			                    		UpdatedDate = DateTime.Now,
			                    		IsDeleted = fromBizRepositoryDTO.IsDeleted,
			                    		RepositoryTypeId = (byte)fromBizRepositoryDTO.Type,
			                    		OriginalRepositoryId = fromBizRepositoryDTO.OriginalRepositoryID,
			                    		EncryptionKey =
			                    			fromBizRepositoryDTO.EncryptionKey == null
			                    				? null
			                    				: RepositoryPasswordEncryption.Encrypt(fromBizRepositoryDTO.EncryptionKey)
			                    	};
		}

		#endregion
	}
}
