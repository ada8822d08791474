using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.DTO;
using SavePointDTO = Zalvitec.ixleVan.Facade.DTO.SavePointDTO;

namespace Zalvitec.ixleVan.Database.DataManager.Interface
{
    /// <summary>
    /// The using alias makes the bare name SavePointDTO mean the Facade.DTO type. The database-side
    /// type must be written DataFacade.SavePointDTO, as the translate methods do.
    /// </summary>
    public interface ISavePointDataManager
    {
        /// <summary>
        /// Exposes the repository data manager through this interface.
        /// </summary>
        IRepositoryDataManager RepositoryData { get; }

        void Save(SavePointDTO bizDto);

        /// <summary>
        /// Checks presence by key without returning the save point.
        /// </summary>
        bool Exists(Guid key);

        /// <summary>
        /// Gets the savepoint.
        /// </summary>
        /// <param name="key">The key.</param>
        SavePointDTO GetSavePoint(Guid key);

		/// <summary>
		/// Gets the savepoint without configuration.
		/// </summary>
		/// <param name="key">The key.</param>
		SavePointDTO GetSavePointWithoutConfig(Guid key);

        /// <summary>
        /// Gets the savepoints by repositpory id.
        /// </summary>
        /// <param name="repositoryId">The repository id.</param>
        List<SavePointDTO> GetSavePointsByRepositoryId(Guid repositoryId);

		/// <summary>
		/// Gets the savepoints by repositpory id.
		/// </summary>
		/// <param name="repositoryId">The repository id.</param>
		/// <param name="isdeleted">if set to <c>true</c> [isdeleted].</param>
    	List<SavePointDTO> GetSavePointsByRepositoryId(Guid repositoryId, bool isdeleted);

    	/// <summary>
        /// Gets the savepoints by repositpory id and VM uuid.
        /// </summary>
        /// <param name="repositoryId">The repository id.</param>
        /// <param name="vmUuid">The VM uuid.</param>
        List<SavePointDTO> GetSavePointsByRepositoryIdAndVmUuid(Guid repositoryId, string vmUuid);

		/// <summary>
		/// Gets the savepoints by repositpory id and VM uuid.
		/// </summary>
		/// <param name="repositoryId">The repository id.</param>
		/// <param name="vmUuid">The VM uuid.</param>
		/// <param name="isdeleted">if set to <c>true</c> [isdeleted].</param>
		List<SavePointDTO> GetSavePointsByRepositoryIdAndVmUuid(Guid repositoryId, string vmUuid, bool isdeleted);
        
        
        /// <summary>
        /// Gets the savepoints by template id and VM uuid.
        /// </summary>
        /// <param name="vmUuid">The VM uuid.</param>
        List<SavePointDTO> GetSavePointsByTemplateIDAndVmUuid(Guid parentTemplateID, string vmUuid);

        /// <summary>
        /// Checks whether the node has any savepoints that are active.
        /// </summary>
        bool DoesNodeHaveActiveSavepoint(Guid node);

        /// <summary>
        /// A string overload of the Guid version above, so the node can be passed in either form.
        /// </summary>
        bool DoesNodeHaveActiveSavepoint(string node);

        bool DoesRepoHaveActiveSavepoint(Guid node);

        /// <summary>
        /// Deletes the by repository ID.
        /// </summary>
        /// <param name="repositoryID">The repository ID.</param>
        void DeleteByRepositoryID(Guid repositoryID);

        /// <summary>
        /// Database save point rows arrive paired with their XML rows. Results go into the caller's
        /// toBizSavePointDTOs list, not a returned one.
        /// </summary>
        void TranslateFromDbToBiz(List<DataFacade.SavePointDTO> fromDbSavePointDTOs, List<SavePointXmlDTO> fromDbSavePointXmlDTOs, List<SavePointDTO> toBizSavePointDTOs);
        /// <summary>
        /// The single-row form fills toBizSavePointDTO in place.
        /// </summary>
        void TranslateFromDbToBiz(DataFacade.SavePointDTO fromDbSavePointDTO, SavePointXmlDTO fromDbSavePointXmlDTO, SavePointDTO toBizSavePointDTO);
    }
}
