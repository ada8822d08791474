/*
 * Stores and loads repository records that are split across a common repository table and one
 * type-specific table per kind (NFS, CIFS, S3, SFTP, FTP, NVSD, DDBoost). Saving goes from the
 * type dispatch in Save to a typed overload, which opens the common DAO and the type DAO and hands
 * SaveInternal a lambda writing both rows. SaveInternal translates the business DTO into the two
 * db DTOs, runs the lambda inside a MainDatabase transaction, then translates the db DTOs back
 * into the caller's object. Single reads pair a type row with its common row through
 * GetRepositoryInternal. Collection reads load whole tables up front and match rows in memory by
 * RepositoryId.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess = Zalvitec.ixleVan.Database.DataAccess;
using DataFacade = Zalvitec.ixleVan.Database.DataFacade;
using DataManagerHelpers = Zalvitec.ixleVan.Database.DataManager.Helpers;
using DataManagerInterface = Zalvitec.ixleVan.Database.DataManager.Interface;

using CommonExceptions = Zalvitec.Common.Exceptions;
using DataAccessHelpers = Zalvitec.DataAccess;

using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;

#endregion

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    /// <summary>
    /// Data manager for repositories; it uses the MainDatabase supplied to the base class only for
    /// transaction control, while every read and write goes through DAOs created and disposed
    /// within each call.
    /// </summary>
    internal class RepositoryDataManager 
        : DataManager, DataManagerInterface.IRepositoryDataManager
    {
        #region Constructor

        public RepositoryDataManager(DataAccessHelpers.SqlDatabase ixleVanMainDatabase) : base(ixleVanMainDatabase)
        {
        }

        #endregion
        #region Save

        /// <summary>
        /// Callback that SaveInternal runs inside the transaction; it receives the common db DTO
        /// and the type-specific db DTO produced by the translator.
        /// </summary>
        private delegate void SaveDbDtos(DataFacade.RepositoryDTO dbDto, DataAccessHelpers.DTOBase specializedDbDto);

        /// <summary>
        /// Picks the typed overload from bizDTO.Type; the `as` cast gives each call that static
        /// type, so overload resolution reaches the specific method rather than recursing into this
        /// one.
        /// </summary>
        public void Save(RepositoryDTO bizDTO)
        {
            switch (bizDTO.Type)
            {
                case RepositoryTypes.NFS:
                    // If the runtime object is not an NFSRepositoryDTO, `as` yields null and the
                    // overload receives null; the same holds for every case below.
                    Save(bizDTO as NFSRepositoryDTO);
                    return;
                case RepositoryTypes.CIFS:
                // CIFSOnServer falls through to CIFS and is stored with the CIFS DAO and CIFS DTO
                // shape.
                case RepositoryTypes.CIFSOnServer:
                    Save(bizDTO as CIFSRepositoryDTO);
                    return;
                case RepositoryTypes.S3:
                    Save(bizDTO as S3RepositoryDTO);
                    return;
                case RepositoryTypes.SFTP:
                    Save(bizDTO as SFTPRepositoryDTO);
                    return;
                case RepositoryTypes.FTP:
                    Save(bizDTO as FTPRepositoryDTO);
                    return;
                case RepositoryTypes.NVSD:
                    Save(bizDTO as NVSDRepositoryDTO);
                    return;
                case RepositoryTypes.DDBoost:
                    Save(bizDTO as DDBoostRepositoryDTO);
                    return;
                default:
                    // Any Type value without a case here, such as a newly added enum member, ends
                    // in this exception before anything is written.
                    throw new Exception("No suitable Save method found for repository type.");
            }
        }

        /// <summary>
        /// Both DAOs stay open for the whole SaveInternal call because the lambda captures them and
        /// runs inside the transaction.
        /// </summary>
        public void Save(NFSRepositoryDTO bizDTO)
        {
            using(DataAccess.RepositorySqlDAO repositorySqlDao = new DataAccess.RepositorySqlDAO())
            using (DataAccess.RepositoryNFSSqlDAO repositoryNfsSqlDao = new DataAccess.RepositoryNFSSqlDAO())
            {
                SaveInternal(
                    bizDTO,
                    (dbDto, dbSpecializedDto) =>
                        {
                            // The common row is saved before the type row; every typed overload
                            // keeps this order.
                            repositorySqlDao.Save(dbDto);
                            // The cast succeeds only if the translator produced an NFS db DTO for
                            // this business object; otherwise an InvalidCastException goes through
                            // SaveInternal's generic catch and triggers a rollback.
                            repositoryNfsSqlDao.Save((DataFacade.RepositoryNFSDTO)dbSpecializedDto);
                        });
            }
        }
        /// <summary>
        /// Same pattern as the NFS overload, pairing the common row with an S3 row.
        /// </summary>
        public void Save(S3RepositoryDTO bizDTO)
		{
			using(DataAccess.RepositorySqlDAO repositorySqlDao = new DataAccess.RepositorySqlDAO())
			using (DataAccess.RepositoryS3SqlDAO repositoryS3SqlDao = new DataAccess.RepositoryS3SqlDAO())
			{
				SaveInternal(
					bizDTO,
					(dbDto, dbSpecializedDto) =>
						{
							repositorySqlDao.Save(dbDto);
							repositoryS3SqlDao.Save((DataFacade.RepositoryS3DTO)dbSpecializedDto);
						});
			}
		}
		/// <summary>
		/// Same pattern, pairing the common row with an SFTP row.
		/// </summary>
		public void Save(SFTPRepositoryDTO bizDTO)
		{
			using(DataAccess.RepositorySqlDAO repositorySqlDao = new DataAccess.RepositorySqlDAO())
			using (DataAccess.RepositorySFTPSqlDAO repositorySftpSqlDao = new DataAccess.RepositorySFTPSqlDAO())
			{
				SaveInternal(
					bizDTO,
					(dbDto, dbSpecializedDto) =>
						{
							repositorySqlDao.Save(dbDto);
							repositorySftpSqlDao.Save((DataFacade.RepositorySFTPDTO)dbSpecializedDto);
						});
			}
		}
		/// <summary>
		/// Same pattern, pairing the common row with a CIFS row; also reached for CIFSOnServer.
		/// </summary>
		public void Save(CIFSRepositoryDTO bizDTO)
		{
			using(DataAccess.RepositorySqlDAO repositorySqlDao = new DataAccess.RepositorySqlDAO())
			using (DataAccess.RepositoryCIFSSqlDAO repositoryCifsSqlDao = new DataAccess.RepositoryCIFSSqlDAO())
			{
				SaveInternal(
					bizDTO,
					(dbDto, dbSpecializedDto) =>
						{
							repositorySqlDao.Save(dbDto);
							repositoryCifsSqlDao.Save((DataFacade.RepositoryCIFSDTO)dbSpecializedDto);
						});
			}
		}
		/// <summary>
		/// Same pattern, pairing the common row with an FTP row.
		/// </summary>
		public void Save(FTPRepositoryDTO bizDTO)
		{
			using(DataAccess.RepositorySqlDAO repositorySqlDao = new DataAccess.RepositorySqlDAO())
			using (DataAccess.RepositoryFTPSqlDAO repositoryFtpSqlDao = new DataAccess.RepositoryFTPSqlDAO())
			{
				SaveInternal(
					bizDTO,
					(dbDto, dbSpecializedDto) =>
						{
							repositorySqlDao.Save(dbDto);
							repositoryFtpSqlDao.Save((DataFacade.RepositoryFTPDTO)dbSpecializedDto);
						});
			}
		}
        /// <summary>
        /// Same pattern, pairing the common row with an NVSD row; the DAO variable name reads SFTP
        /// but the type is the NVSD DAO.
        /// </summary>
        public void Save(NVSDRepositoryDTO bizDTO)
        {
            using (DataAccess.RepositorySqlDAO repositorySqlDao = new DataAccess.RepositorySqlDAO())
            using (DataAccess.RepositoryNVSDSqlDAO repositorySftpSqlDao = new DataAccess.RepositoryNVSDSqlDAO())
            {
                SaveInternal(
                    bizDTO,
                    (dbDto, dbSpecializedDto) =>
                    {
                        repositorySqlDao.Save(dbDto);
                        repositorySftpSqlDao.Save((DataFacade.RepositoryNVSDDTO)dbSpecializedDto);
                    });
            }
        }

        /// <summary>
        /// Same pattern, pairing the common row with a DDBoost row.
        /// </summary>
        public void Save(DDBoostRepositoryDTO bizDTO)
        {
            using (DataAccess.RepositorySqlDAO repositorySqlDao = new DataAccess.RepositorySqlDAO())
            using (DataAccess.RepositoryDDBoostSqlDAO repositoryDdbSqlDao = new DataAccess.RepositoryDDBoostSqlDAO())
            {
                SaveInternal(
                    bizDTO,
                    (dbDto, dbSpecializedDto) =>
                    {
                        repositorySqlDao.Save(dbDto);
                        repositoryDdbSqlDao.Save((DataFacade.RepositoryDDBoostDTO)dbSpecializedDto);
                    });
            }
        }

        /// <summary>
        /// Shared save path: translate, write both rows in one transaction, then copy the db state
        /// back into bizDTO.
        /// </summary>
        private void SaveInternal(RepositoryDTO bizDTO, SaveDbDtos dtoSaver)
        {
            // Translation happens before BeginTransaction, so a translator failure leaves no
            // transaction open and needs no rollback.
            var translatedEntities = DataManagerHelpers.RepositoryTranslators.Translator.TranslateFromBusinessToDb(bizDTO);

            try
            {
                MainDatabase.BeginTransaction();
                // dtoSaver performs both DAO saves; if either throws, neither commit nor the final
                // back-translation runs.
                dtoSaver(translatedEntities.DbRepositoryDTO, translatedEntities.DbSpecializedRepositoryDTO);
                MainDatabase.CommitTransaction();
            }
            catch (CommonExceptions.RollbackTransactionException)
            {
                // A RollbackTransactionException is rethrown as is, without calling
                // RollbackTransaction here.
                throw;
            }
            catch
            {
                // Every other exception rolls back and then rethrows with `throw;`, which keeps
                // the original stack trace.
                MainDatabase.RollbackTransaction();
                throw;
            }

            // Runs only after a successful commit; it writes the two db DTOs, as they stand after
            // the DAO saves, back into the same bizDTO instance the caller passed.
            DataManagerHelpers.RepositoryTranslators.Translator
                                                    .TranslateFromDbToBusiness(
                                                         translatedEntities.DbSpecializedRepositoryDTO,
                                                         translatedEntities.DbRepositoryDTO,
                                                         bizDTO);
        }
        #endregion
        #region Exists

        /// <summary>
        /// Shorthand that checks only with isDeleted set to false.
        /// </summary>
        public bool Exists(Guid key)
        {
            return Exists(key, false);
        }
        /// <summary>
        /// True when the common repository table returns a row for the key with the given isDeleted
        /// value; type tables are not consulted.
        /// </summary>
        public bool Exists(Guid key, bool isDeleted)
        {
            using (DataAccess.RepositorySqlDAO repositorySqlDao = new DataAccess.RepositorySqlDAO())
            {
                DataFacade.RepositoryDTO repositoryDtoLocal = repositorySqlDao.SelectByRepositoryId(key, isDeleted);

                return !(repositoryDtoLocal == null);
            }
        }

        #endregion
        #region Get

        /// <summary>
        /// Probes each type table in the fixed order CIFS, SFTP, NFS, FTP, S3, NVSD, DDBoost and
        /// returns the first hit; each probe opens its own DAOs and runs up to two queries, so a
        /// key matching nothing costs seven type lookups and returns null.
        /// </summary>
        public RepositoryDTO GetRepository(Guid key)
        {
            RepositoryDTO repository;

            repository = GetCIFSRepository(key);
            if (repository != null)
                return repository;

            repository = GetSFTPRepository(key);
            if (repository != null)
                return repository;

            repository = GetNFSRepository(key);
            if (repository != null)
                return repository;

            repository = GetFTPRepository(key);
            if (repository != null)
                return repository;

            repository = GetS3Repository(key);
            if (repository != null)
                return repository;

            repository = GetNVSDRepository(key);
            if (repository != null)
                return repository;

            repository = GetDDBRepository(key);
            if (repository != null)
                return repository;

            return null;
        }

        /// <summary>
        /// The cast on the result of GetRepositoryInternal passes null through unchanged and throws
        /// InvalidCastException only if the translator builds a different subtype; the other typed
        /// getters follow the same pattern.
        /// </summary>
        public SFTPRepositoryDTO GetSFTPRepository(Guid key)
        {
            using (var repositorySftpSqlDao = new DataAccess.RepositorySFTPSqlDAO())
            {
                return (SFTPRepositoryDTO)GetRepositoryInternal(
                    key,
                    repositoryKey => repositorySftpSqlDao.SelectByRepositoryId(repositoryKey));
            }
        }
        public FTPRepositoryDTO GetFTPRepository(Guid key)
        {
            using (var repositoryFtpSqlDao = new DataAccess.RepositoryFTPSqlDAO())
            {
                return (FTPRepositoryDTO)GetRepositoryInternal(
                    key,
                    repositoryKey => repositoryFtpSqlDao.SelectByRepositoryId(repositoryKey));
            }
        }
        public NFSRepositoryDTO GetNFSRepository(Guid key)
        {
            using (var repositoryNfsSqlDao = new DataAccess.RepositoryNFSSqlDAO())
            {
                return (NFSRepositoryDTO)GetRepositoryInternal(
                    key,
                    repositoryKey => repositoryNfsSqlDao.SelectByRepositoryId(repositoryKey));
            }
        }
		public S3RepositoryDTO GetS3Repository(Guid key)
		{
			using (var repositoryS3SqlDao = new DataAccess.RepositoryS3SqlDAO())
			{
				return (S3RepositoryDTO)GetRepositoryInternal(
					key,
					repositoryKey => repositoryS3SqlDao.SelectByRepositoryId(repositoryKey));
			}
		}
        public CIFSRepositoryDTO GetCIFSRepository(Guid key)
        {
            using (var repositoryCifsSqlDao = new DataAccess.RepositoryCIFSSqlDAO())
            {
                return (CIFSRepositoryDTO)GetRepositoryInternal(
                    key,
                    repositoryKey => repositoryCifsSqlDao.SelectByRepositoryId(repositoryKey));
            }
        }
        public NVSDRepositoryDTO GetNVSDRepository(Guid key)
        {
            using (var repositoryNvsdSqlDao = new DataAccess.RepositoryNVSDSqlDAO())
            {
                return (NVSDRepositoryDTO)GetRepositoryInternal(
                    key,
                    repositoryKey => repositoryNvsdSqlDao.SelectByRepositoryId(repositoryKey));
            }
        }

        /// <summary>
        /// The method is named GetDDBRepository, while the dispatch and DTO use DDBoost;
        /// GetRepository calls it under this name.
        /// </summary>
        public DDBoostRepositoryDTO GetDDBRepository(Guid key)
        {
            using (var repositoryDDBoostSqlDao = new DataAccess.RepositoryDDBoostSqlDAO())
            {
                return (DDBoostRepositoryDTO)GetRepositoryInternal(
                    key,
                    repositoryKey => repositoryDDBoostSqlDao.SelectByRepositoryId(repositoryKey));
            }
        }

        /// <summary>
        /// Callback that fetches one type-specific row by repository key, returning null when none
        /// exists.
        /// </summary>
        private delegate DataAccessHelpers.DTOBase GetSpecializedDbDto(Guid key);

        /// <summary>
        /// Queries the type row first so that a key of another type stops after a single query; the
        /// common row is fetched only when the type row exists.
        /// </summary>
        private static RepositoryDTO GetRepositoryInternal(Guid key, GetSpecializedDbDto specializedDbDtoGetter)
        {
            using (DataAccess.RepositorySqlDAO repositorySqlDao = new DataAccess.RepositorySqlDAO())
            {
                DataAccessHelpers.DTOBase fromDbSpecializedRepositoryDto = specializedDbDtoGetter(key);
                // No row of this type for the key, so the caller's probe moves on.
                if (fromDbSpecializedRepositoryDto == null)
                    return null;

                // Uses the single-argument SelectByRepositoryId, unlike Exists, which passes an
                // explicit isDeleted flag.
                DataFacade.RepositoryDTO dbRepositoryDto = repositorySqlDao.SelectByRepositoryId(key);
                // A type row without a matching common row is treated as not found.
                if (dbRepositoryDto == null)
                    return null;

                // The translator decides the concrete business subtype from the pair of db DTOs.
                RepositoryDTO businessRepositoryDto =
                    DataManagerHelpers.RepositoryTranslators.Translator.CreateFromDbToBusiness(
                        fromDbSpecializedRepositoryDto, dbRepositoryDto);
                return businessRepositoryDto;
            }
        }
        #endregion
        #region Get Collection

        /// <summary>
        /// Loads the non-legacy common rows and all rows of six type tables, then pairs them in
        /// memory; the S3 table is not loaded here.
        /// </summary>
        public List<RepositoryDTO> GetNonLegacyRepositories()
        {
            using (var repositorySqlDao = new DataAccess.RepositorySqlDAO())
            using (var repositoryCifsSqlDao = new DataAccess.RepositoryCIFSSqlDAO())
            using (var repositorySftpSqlDao = new DataAccess.RepositorySFTPSqlDAO())
            using (var repositoryFtpSqlDao = new DataAccess.RepositoryFTPSqlDAO())
            using (var repositoryNfsSqlDao = new DataAccess.RepositoryNFSSqlDAO())
            using (var repositoryNvsdSqlDao = new DataAccess.RepositoryNVSDSqlDAO())
            using (var repositoryDdbSqlDao = new DataAccess.RepositoryDDBoostSqlDAO())
            {
                List<DataFacade.RepositoryDTO> fromDbRepositoryDtos = repositorySqlDao.SelectNonLegacyRepositories();
                List<DataFacade.RepositoryCIFSDTO> fromDbRepositoryCifsDtos = repositoryCifsSqlDao.SelectAll();
                List<DataFacade.RepositorySFTPDTO> fromDbRepositorySftpDtos = repositorySftpSqlDao.SelectAll();
                List<DataFacade.RepositoryFTPDTO> fromDbRepositoryFtpDtos = repositoryFtpSqlDao.SelectAll();
                List<DataFacade.RepositoryNFSDTO> fromDbRepositoryNfsDtos = repositoryNfsSqlDao.SelectAll();
                List<DataFacade.RepositoryNVSDDTO> fromDbRepositoryNvsdDtos = repositoryNvsdSqlDao.SelectAll();
                List<DataFacade.RepositoryDDBoostDTO> fromDbRepositoryDdbDtos = repositoryDdbSqlDao.SelectAll();
                // If any query returns null the whole result is null, not a partial list.
                if (fromDbRepositoryDtos == null
                    || fromDbRepositoryCifsDtos == null
                    || fromDbRepositorySftpDtos == null
                    || fromDbRepositoryFtpDtos == null
                    || fromDbRepositoryNfsDtos == null
                    || fromDbRepositoryNvsdDtos == null
                    || fromDbRepositoryDdbDtos == null)
                {
                    return null;
                }

                var toBizRepositoryDtos = new List<RepositoryDTO>();

                // The common row's RepositoryTypeId chooses which type list to search, unlike
                // GetRepositories, which searches all lists.
                foreach(var dto in fromDbRepositoryDtos)
                {
                    IEnumerable<DataAccessHelpers.DTOBase> specializedDtoList;

                    if (dto.RepositoryTypeId == (int)RepositoryTypes.CIFS)
                    {
                        specializedDtoList = fromDbRepositoryCifsDtos.Where(x => (x.RepositoryId == dto.RepositoryId));
                    }
                    else if (dto.RepositoryTypeId == (int)RepositoryTypes.SFTP)
                    {
                        specializedDtoList = fromDbRepositorySftpDtos.Where(x => (x.RepositoryId == dto.RepositoryId));
                    }
                    else if (dto.RepositoryTypeId == (int)RepositoryTypes.FTP)
                    {
                        specializedDtoList = fromDbRepositoryFtpDtos.Where(x => (x.RepositoryId == dto.RepositoryId));
                    }
                    else if (dto.RepositoryTypeId == (int)RepositoryTypes.NFS)
                    {
                        specializedDtoList = fromDbRepositoryNfsDtos.Where(x => (x.RepositoryId == dto.RepositoryId));
                    }
                    else if (dto.RepositoryTypeId == (int)RepositoryTypes.NVSD)
                    {
                        specializedDtoList = fromDbRepositoryNvsdDtos.Where(x => (x.RepositoryId == dto.RepositoryId));
                    }
                    else if (dto.RepositoryTypeId == (int)RepositoryTypes.DDBoost)
                    {
                        specializedDtoList = fromDbRepositoryDdbDtos.Where(x => (x.RepositoryId == dto.RepositoryId));
                    }
                    else
                    {
                        // Any type id not listed above, S3 included, aborts the whole call with
                        // this exception.
                        throw new NotImplementedException("The unknown dto type.");
                    }

                    RepositoryDTO toBizRepositoryDto = null;
                    // Only the first matching type row is used; extra matches are ignored by the
                    // break.
                    foreach(var fromDbSpecializedDto in specializedDtoList)
                    {
                        toBizRepositoryDto =
                            DataManagerHelpers.RepositoryTranslators.Translator.CreateFromDbToBusiness(
                                fromDbSpecializedDto,
                                dto);
                        break;
                    }
                    // When no type row matched, toBizRepositoryDto stays null and null is added,
                    // so the list keeps one entry per common row.
                    toBizRepositoryDtos.Add(toBizRepositoryDto);
                }
                return toBizRepositoryDtos;
            }
        }

        /// <summary>
        /// Loads all common rows and all rows of the seven type tables, sorts the common rows, and
        /// builds one business DTO per common row.
        /// </summary>
        public List<RepositoryDTO> GetRepositories()
		{
			using(var repositorySqlDao = new DataAccess.RepositorySqlDAO())
			using(var repositoryCifsSqlDao = new DataAccess.RepositoryCIFSSqlDAO())
			using(var repositorySftpSqlDao = new DataAccess.RepositorySFTPSqlDAO())
			using(var repositoryFtpSqlDao = new DataAccess.RepositoryFTPSqlDAO())
            using (var repositoryNvsdSqlDao = new DataAccess.RepositoryNVSDSqlDAO())
			using(var repositoryNfsSqlDao = new DataAccess.RepositoryNFSSqlDAO())
            using (var repositoryDdbSqlDao = new DataAccess.RepositoryDDBoostSqlDAO())
            using (var repositoryS3SqlDao = new DataAccess.RepositoryS3SqlDAO())
            {
                var fromDbRepositoryDtos = repositorySqlDao.SelectAll();
                var fromDbRepositoryCifsDtos = repositoryCifsSqlDao.SelectAll();
                var fromDbRepositorySftpDtos = repositorySftpSqlDao.SelectAll();
                var fromDbRepositoryFtpDtos = repositoryFtpSqlDao.SelectAll();
                var fromDbRepositoryNfsDtos = repositoryNfsSqlDao.SelectAll();
                var fromDbRepositoryNvsdDtos = repositoryNvsdSqlDao.SelectAll();
                var fromDbRepositoryDdbDtos = repositoryDdbSqlDao.SelectAll();
                var fromDbRepositoryS3Dtos = repositoryS3SqlDao.SelectAll();

                // Order is defined by RepositoryDTOComparer, and the result list follows it. Sort
                // runs before the null checks below, which cover only the type lists.
                fromDbRepositoryDtos.Sort(new DataFacade.RepositoryDTOComparer());

                if (fromDbRepositoryCifsDtos == null
                    || fromDbRepositorySftpDtos == null
                    || fromDbRepositoryFtpDtos == null
                    || fromDbRepositoryNvsdDtos == null
                    || fromDbRepositoryNfsDtos == null
                    || fromDbRepositoryDdbDtos == null
                    || fromDbRepositoryS3Dtos == null)
                {
                    return null;
                }

				var toBizRepositoryDtos = new List<RepositoryDTO>();

                foreach (DataFacade.RepositoryDTO dto in fromDbRepositoryDtos)
				{
					// These Where queries are deferred; each Count() call below enumerates its
					// type list again.
					var cifsMatchingDtos = fromDbRepositoryCifsDtos.Where(x => (x.RepositoryId == dto.RepositoryId));
                    var sftpMatchingDtos = fromDbRepositorySftpDtos.Where(x => (x.RepositoryId == dto.RepositoryId));
					var ftpMatchingDtos = fromDbRepositoryFtpDtos.Where(x => (x.RepositoryId == dto.RepositoryId));
                    var nvsdMatchingDtos = fromDbRepositoryNvsdDtos.Where(x => (x.RepositoryId == dto.RepositoryId));
					var nfsMatchingDtos = fromDbRepositoryNfsDtos.Where(x => (x.RepositoryId == dto.RepositoryId));
                    var ddbMatchingDtos = fromDbRepositoryDdbDtos.Where(x => (x.RepositoryId == dto.RepositoryId));
                    var s3MatchingDtos = fromDbRepositoryS3Dtos.Where(x => (x.RepositoryId == dto.RepositoryId));

					IEnumerable<DataAccessHelpers.DTOBase> specializedDtoList;

                    // The chosen list is the first type, in the order CIFS, SFTP, FTP, NVSD, NFS,
                    // DDBoost, S3, with exactly one match. Example: a repository with one SFTP row
                    // and no CIFS row takes the SFTP branch.
                    if (cifsMatchingDtos.Count() == 1)
                    {
                        specializedDtoList = cifsMatchingDtos;
                    }
                    else if (sftpMatchingDtos.Count() == 1)
                    {
                        specializedDtoList = sftpMatchingDtos;
                    }
                    else if (ftpMatchingDtos.Count() == 1)
                    {
                        specializedDtoList = ftpMatchingDtos;
                    }
                    else if (nvsdMatchingDtos.Count() == 1)
                    {
                        specializedDtoList = nvsdMatchingDtos;
                    }
					else if (nfsMatchingDtos.Count() == 1)
					{
						specializedDtoList = nfsMatchingDtos;
					}
                    else if (ddbMatchingDtos.Count() == 1)
                    {
                        specializedDtoList = ddbMatchingDtos;
                    }
                    else if (s3MatchingDtos.Count() == 1)
                    {
                        specializedDtoList = s3MatchingDtos;
                    }
					else
					{
						// Reached when no type has exactly one matching row, which covers both
						// zero matches and duplicates within every type; the whole call then
						// fails.
						throw new NotImplementedException("The unknown dto type.");
					}

					// The chosen list holds exactly one element, so this adds one business DTO per
					// common row.
					foreach (DataAccessHelpers.DTOBase fromDbSpecializedDto in specializedDtoList)
					{
						RepositoryDTO toBizRepositoryDto =
							DataManagerHelpers.RepositoryTranslators.Translator.CreateFromDbToBusiness(
								fromDbSpecializedDto,
								dto);
						toBizRepositoryDtos.Add(toBizRepositoryDto);
					}
				}
				return toBizRepositoryDtos;
			}
        }

        /// <summary>
        /// Static helper that pairs each common row with a type row from the six supplied lists and
        /// appends the results to toBizRepositoryDtos; it takes no S3 list.
        /// </summary>
        internal static void TranslateFromDbToBiz(
            List<DataFacade.RepositoryDTO> fromDbRepositoryDtos,
            List<DataFacade.RepositorySFTPDTO> fromDbRepositorySftpDtos,
            List<DataFacade.RepositoryCIFSDTO> fromDbRepositoryCifsDtos,
            List<DataFacade.RepositoryNFSDTO> fromDbRepositoryNfsDtos,
            List<DataFacade.RepositoryFTPDTO> fromDbRepositoryFtpDtos,
            List<DataFacade.RepositoryNVSDDTO> fromDbRepositoryNvsdDtos,
            List<DataFacade.RepositoryDDBoostDTO> fromDbRepositoryDdbDtos,
			List<RepositoryDTO> toBizRepositoryDtos)
        {
            // Rows are appended in the order of fromDbRepositoryDtos; the output list is not
            // cleared first.
            foreach (DataFacade.RepositoryDTO dbRepositoryDtoLocal in fromDbRepositoryDtos)
            {
                // List.Find returns the first match or null, so duplicates within one type list
                // are ignored.
                DataFacade.RepositorySFTPDTO matchingSftp =
					fromDbRepositorySftpDtos.Find(x => x.RepositoryId.Equals(dbRepositoryDtoLocal.RepositoryId));

                DataFacade.RepositoryFTPDTO matchingFtp =
					fromDbRepositoryFtpDtos.Find(x => x.RepositoryId.Equals(dbRepositoryDtoLocal.RepositoryId));

                DataFacade.RepositoryCIFSDTO matchingCifs =
					fromDbRepositoryCifsDtos.Find(x => x.RepositoryId.Equals(dbRepositoryDtoLocal.RepositoryId));

                DataFacade.RepositoryNVSDDTO matchingNvsd =
                    fromDbRepositoryNvsdDtos.Find(x => x.RepositoryId.Equals(dbRepositoryDtoLocal.RepositoryId));

                DataFacade.RepositoryNFSDTO matchingNfs =
                    fromDbRepositoryNfsDtos.Find(x => x.RepositoryId.Equals(dbRepositoryDtoLocal.RepositoryId));
                
                DataFacade.RepositoryDDBoostDTO matchingDdb =
                    fromDbRepositoryDdbDtos.Find(x => x.RepositoryId.Equals(dbRepositoryDtoLocal.RepositoryId));

				// The ifs below are not chained, so a later match overwrites an earlier one.
				// Effective precedence is DDBoost, then CIFS, FTP, NFS, NVSD and SFTP. Example: a
				// key with both SFTP and CIFS rows is translated as CIFS.
				DataAccessHelpers.DTOBase foundSpecializedDbDto = null;

                if (matchingSftp != null)
                {
                    foundSpecializedDbDto = matchingSftp;
                }
                if (matchingNvsd != null)
                {
                    foundSpecializedDbDto = matchingNvsd;
                }
				if (matchingNfs != null)
				{
					foundSpecializedDbDto = matchingNfs;
				}
                if (matchingFtp != null)
                {
                    foundSpecializedDbDto = matchingFtp;
                }
                if (matchingCifs != null)
                {
                    foundSpecializedDbDto = matchingCifs;
                }
                if (matchingDdb != null)
                {
                    foundSpecializedDbDto = matchingDdb;
                }

                if (foundSpecializedDbDto != null)
                {
                    RepositoryDTO matchingBizRepositoryDto =
                        DataManagerHelpers.RepositoryTranslators.Translator.CreateFromDbToBusiness(
                            foundSpecializedDbDto,
                            dbRepositoryDtoLocal);
                    toBizRepositoryDtos.Add(matchingBizRepositoryDto);
                }
                else
                {
                    // A common row with no type row in any list aborts with this exception.
                    // Results appended for earlier rows remain in toBizRepositoryDtos.
                    throw new Exception("unexpected repository type");
                }
            }
        }

        #endregion
    }
}
