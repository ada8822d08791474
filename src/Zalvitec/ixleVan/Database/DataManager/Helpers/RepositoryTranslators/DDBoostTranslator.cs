/*
 * Fills in the TranslatorBase hooks for DD Boost repositories, mapping DDBoostRepositoryDTO to and
 * from its RepositoryDDBoostDTO row. StorageUnit is the only type-specific field; the base class
 * handles the shared fields and persistence state.
 */
using System;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Helpers.RepositoryTranslators
{
	internal class DDBoostTranslator : TranslatorBase
	{
		#region Implementation of TranslatorBase

		protected override DTOBase TranslateToDbSpecificInformation(RepositoryDTO bizDTO)
		{
			if (bizDTO is DDBoostRepositoryDTO)
			{
				DDBoostRepositoryDTO ddBoostRepositoryDTO = (DDBoostRepositoryDTO)bizDTO;
				// The row is keyed by the business DTO's ID, the same id TranslatorBase puts on
				// the shared repository row.
				return new RepositoryDDBoostDTO { RepositoryId = ddBoostRepositoryDTO.ID, StorageUnit = ddBoostRepositoryDTO.StorageUnit};
			}
			return null;
		}

		protected override void TranslateDbSpecificInformation(DTOBase dbSpecificInformation, RepositoryDTO bizDTO)
		{
			// If either object is of another type, nothing is copied and no error is raised.
			// TranslatorBase checks only the DB side before it calls this.
			if (dbSpecificInformation is RepositoryDDBoostDTO && bizDTO is DDBoostRepositoryDTO)
			{
				RepositoryDDBoostDTO dbSpecific = (RepositoryDDBoostDTO)dbSpecificInformation;
				DDBoostRepositoryDTO bizRepositoryDTO = (DDBoostRepositoryDTO)bizDTO;
				bizRepositoryDTO.StorageUnit = dbSpecific.StorageUnit;
			}
		}

		public override bool CanTranslateFromBusinessToDb(RepositoryDTO bizDTO)
		{
			return bizDTO is DDBoostRepositoryDTO;
		}

		public override bool CanTranslateFromDbToBusiness(DTOBase dbSpecificInformation)
		{
			return dbSpecificInformation is RepositoryDDBoostDTO;
		}

		protected override RepositoryDTO CreateBusinessDto(Guid repositoryId)
		{
			return new DDBoostRepositoryDTO(repositoryId);
		}

		#endregion
	}
}
