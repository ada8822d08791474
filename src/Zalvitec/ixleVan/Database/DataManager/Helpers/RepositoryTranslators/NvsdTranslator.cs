/*
 * Fills in the TranslatorBase hooks for NVSD repositories, mapping NVSDRepositoryDTO to and from
 * its RepositoryNVSDDTO row. Port and Timeout are the type-specific fields; the base class handles
 * the shared fields and persistence state.
 */
using System;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using RepositoryDTO = Zalvitec.ixleVan.Facade.DTO.RepositoryDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Helpers.RepositoryTranslators
{
	internal class NvsdTranslator : TranslatorBase
	{
		#region Implementation of TranslatorBase

		protected override DTOBase TranslateToDbSpecificInformation(RepositoryDTO bizDTO)
		{
			if (bizDTO is NVSDRepositoryDTO)
			{
				NVSDRepositoryDTO nvsdRepositoryDTO = (NVSDRepositoryDTO)bizDTO;
				// RepositoryId reuses the business ID, which links this row to the shared
				// repository row; Port and Timeout are copied unchanged.
				return new RepositoryNVSDDTO
				       	{
				       		RepositoryId = nvsdRepositoryDTO.ID,
				       		Port = nvsdRepositoryDTO.Port,
				       		Timeout = nvsdRepositoryDTO.Timeout
				       	};
			}
			// Any other business type gets null, although TranslateFromBusinessToDb calls this
			// only after CanTranslateFromBusinessToDb succeeds.
			return null;
		}

		protected override void TranslateDbSpecificInformation(DTOBase dbSpecificInformation, RepositoryDTO bizDTO)
		{
			// A type mismatch on either side leaves bizDTO untouched. The base class has already
			// checked the DB side through CanTranslateFromDbToBusiness.
			if (dbSpecificInformation is RepositoryNVSDDTO && bizDTO is NVSDRepositoryDTO)
			{
				RepositoryNVSDDTO dbSpecific = (RepositoryNVSDDTO)dbSpecificInformation;
				NVSDRepositoryDTO bizRepositoryDTO = (NVSDRepositoryDTO)bizDTO;
				bizRepositoryDTO.Port = dbSpecific.Port;
				bizRepositoryDTO.Timeout = dbSpecific.Timeout;
			}
		}

		public override bool CanTranslateFromBusinessToDb(RepositoryDTO bizDTO)
		{
			return bizDTO is NVSDRepositoryDTO;
		}

		public override bool CanTranslateFromDbToBusiness(DTOBase dbSpecificInformation)
		{
			return dbSpecificInformation is RepositoryNVSDDTO;
		}

		protected override RepositoryDTO CreateBusinessDto(Guid repositoryId)
		{
			return new NVSDRepositoryDTO(repositoryId);
		}

		#endregion
	}
}
