/*
 * Persists and reloads backup save points, mapping the facade's SavePointDTO hierarchy onto a main
 * save point row plus a companion XML row that holds manifest and machine configuration text. Save
 * splits a business object into both rows, writes them in one MainDatabase transaction, then
 * translates back so database-set values reach the caller. Reads choose VirtualSavePointDTO or
 * PhysicalSavePointDTO from the stored inventory connection type and fill it through
 * TranslateFromDbToBiz. That translation copies core fields first, then the parsed manifest and
 * config when XML is wanted, then persistence state. Each translation asks RepositoryData for the
 * owning repository's name.
 */
using System;
using System.Collections.Generic;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;
using SpaceSavingTechnologyTypes = Zalvitec.ixleVan.Facade.Jobs.SpaceSavingTechnologyTypes;
using InventorySourceTypes = Zalvitec.ixleVan.Facade.DTO.InventorySourceTypes;
using SavePointTypes = Zalvitec.ixleVan.Facade.Enumerations.SavePointTypes;
using SavePointDTO = Zalvitec.ixleVan.Facade.DTO.SavePointDTO;
using DbSavePointDTO = Zalvitec.ixleVan.Database.DataFacade.SavePointDTO;
using Zalvitec.Logging;
using Zalvitec.ixleVan.VirtualizationService.Vmware;
using Zalvitec.Common.Exceptions;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    /// <summary>
    /// Every public method opens its own DAO instances and disposes them before returning; only
    /// Save and DeleteByRepositoryID wrap their work in a MainDatabase transaction.
    /// </summary>
    internal class SavePointDataManager : DataManager, ISavePointDataManager
    {
        public SavePointDataManager(SqlDatabase ixleVanMainDatabase, IRepositoryDataManager repositoryDataManager) : base(ixleVanMainDatabase)
        {
            RepositoryData = repositoryDataManager;
        }

        /// <summary>
        /// Used by every database-to-business translation to turn RepositoryId into the repository
        /// name; the private setter means it is fixed at construction.
        /// </summary>
        public IRepositoryDataManager RepositoryData { get; private set; }

        /// <summary>
        /// Writes the main row first and the XML row second inside one transaction, so a failure in
        /// either reaches the rollback branch before CommitTransaction. The final refresh replaces
        /// bizDTO's manifest and configuration objects with ones re-parsed from their XML text.
        /// </summary>
        public void Save(SavePointDTO bizDTO)
        {
            using (SavePointSqlDAO dao = new SavePointSqlDAO())
            using (SavePointXmlSqlDAO daoX = new SavePointXmlSqlDAO())
            {
                Zalvitec.ixleVan.Database.DataFacade.SavePointDTO dbDTO;
                SavePointXmlDTO dbDTOX;
                // Translation runs before the transaction starts, so an exception from ToXml on
                // the manifest or config propagates without any transaction having been opened.
                TranslateFromBizToDb(bizDTO, out dbDTO, out dbDTOX);

                try
                {
                    MainDatabase.BeginTransaction();

                    dao.Save(dbDTO);

                    // The XML row is written only when there is a manifest or a config. With
                    // neither, only the main row is saved, so GetSavePoint later returns null for
                    // this id because it needs both rows, while GetSavePointWithoutConfig still
                    // finds it.
                    if (dbDTOX.ManifestXml != null || dbDTOX.VMConfigurationXml != null)
                    {
                        if (dbDTOX.VMConfigurationXml == null)
                        {
                            // need to make up a bogus config for physical SP's
                            dbDTOX.VMConfigurationXml = "<this><is>garbage</is></this>";
                        }
                        // For example, a PhysicalSavePointDTO with a manifest but no
                        // PhysicalMachineConfig arrives here with the placeholder config; on
                        // reload GetPmConfig finds no PhysXmlStorage marker in it and yields a
                        // null PhysicalMachineConfig.
                        daoX.Save(dbDTOX);
                    }

                    MainDatabase.CommitTransaction();
                }
                catch (RollbackTransactionException)
                {
                    // A RollbackTransactionException is rethrown as is, without calling
                    // RollbackTransaction here; every other exception goes through the explicit
                    // rollback below.
                    throw;
                }
                catch
                {
                    MainDatabase.RollbackTransaction();
                    throw;
                }

                // Translate back to business object to set values automatically set by database (e.g. identity)
                TranslateFromDbToBiz(dbDTO, dbDTOX, bizDTO);
            }
        }

        /// <summary>
        /// Runs dao.DeleteByRepositoryID inside a transaction, and the finally block disposes the
        /// DAO on both the commit and the rollback path. Only SavePointSqlDAO is used, so this
        /// method issues no call on the XML DAO.
        /// </summary>
        public void DeleteByRepositoryID(Guid repositoryID)
        {
            var dao = new SavePointSqlDAO();
            try
	        {	        
		        MainDatabase.BeginTransaction();

                dao.DeleteByRepositoryID(repositoryID);

                MainDatabase.CommitTransaction();
	        }

            catch (RollbackTransactionException)
            {
                throw;
            }

	        catch {
                MainDatabase.RollbackTransaction();
		        throw;
	        }
            finally
            {
                dao.Dispose();
            }
        }

        /// <summary>
        /// Checks only the main save point row, so a save point that has no XML row still counts as
        /// existing.
        /// </summary>
        public bool Exists(Guid key)
        {
            using (SavePointSqlDAO dao = new SavePointSqlDAO())
            {
                var dbDTO = dao.SelectBySavePointId(key);
                return dbDTO != null;
            }
        }

        /// <summary>
        /// Both the main row and the XML row must exist, otherwise null is returned; when both are
        /// found, the manifest and machine config are parsed from the XML row.
        /// </summary>
        public SavePointDTO GetSavePoint(Guid key)
        {
            using (SavePointSqlDAO dao = new SavePointSqlDAO())
            using (SavePointXmlSqlDAO daoX = new SavePointXmlSqlDAO())
            {
                var dbDTO = dao.SelectBySavePointId(key);
                var dbDTOX = daoX.SelectBySavePointId(key);

                if (dbDTO == null || dbDTOX == null)
                {
                    return null;
                }
                //Making a new SavePointDTO-derived object here based on whether or not it's phys or not.
                var result = NewSavepoint(dbDTO);
                TranslateFromDbToBiz(dbDTO, dbDTOX, result);
                return result;
            }
        }

        /// <summary>
        /// Reads only the main row and uses the two-argument translation, so the manifest is null
        /// and a virtual save point's VirtualMachineConfig is null. A physical save point's
        /// PhysicalMachineConfig keeps whatever the new object holds.
        /// </summary>
        public SavePointDTO GetSavePointWithoutConfig(Guid key)
        {
            using (SavePointSqlDAO dao = new SavePointSqlDAO())
            {
                var dbDTO = dao.SelectBySavePointId(key);
                if (dbDTO == null)
                {
                    return null;
                }
                //Making a new SavePointDTO-derived object here based on whether or not it's phys or not.
                var result = NewSavepoint(dbDTO);
                TranslateFromDbToBiz(dbDTO, result);
                return result;
            }
        }

        /// <summary>
        /// These repository and UUID queries pass loadXml false, so no XML rows are fetched. Config
        /// objects come back null, and the manifest is null unless GetManifest reloads it for a
        /// VmUuid starting with "00000000".
        /// </summary>
        public List<SavePointDTO> GetSavePointsByRepositoryId(Guid repositoryId, bool isdeleted)
        {
            using (SavePointSqlDAO dao = new SavePointSqlDAO())
            {
                var dbDTOs = dao.SelectByRepositoryId(repositoryId, isdeleted);
                return TranslateFromDbToBiz(dbDTOs, false);
            }
        }
        /// <summary>
        /// Calls the DAO overload that takes no isdeleted argument; the translation is otherwise
        /// identical to the overload above.
        /// </summary>
        public List<SavePointDTO> GetSavePointsByRepositoryId(Guid repositoryId)
        {
            using (SavePointSqlDAO dao = new SavePointSqlDAO())
            {
                var dbDTOs = dao.SelectByRepositoryId(repositoryId);
                return TranslateFromDbToBiz(dbDTOs, false);
            }
        }

        public List<SavePointDTO> GetSavePointsByRepositoryIdAndVmUuid(Guid repositoryId, string vmUuid)
        {
            using (SavePointSqlDAO dao = new SavePointSqlDAO())
            {
                var dbDTOs = dao.SelectByVmUuidAndRepositoryId(vmUuid, repositoryId);
                return TranslateFromDbToBiz(dbDTOs, false);
            }
        }

        public List<SavePointDTO> GetSavePointsByRepositoryIdAndVmUuid(Guid repositoryId, string vmUuid, bool isdeleted)
        {
            using (SavePointSqlDAO dao = new SavePointSqlDAO())
            {
                var dbDTOs = dao.SelectByVmUuidAndRepositoryId(vmUuid, repositoryId, isdeleted);
                return TranslateFromDbToBiz(dbDTOs, false);
            }
        }

        public List<SavePointDTO> GetSavePointsByTemplateIDAndVmUuid(Guid templateID, string vmUuid)
        {
            using (SavePointSqlDAO dao = new SavePointSqlDAO())
            {
                // Unlike the repository queries, this passes loadXml true, so each returned save
                // point costs one extra XML query and carries its parsed manifest and config.
                var dbDTOs = dao.SelectByTemplateIDAndVmUuid(templateID, vmUuid, false);
                return TranslateFromDbToBiz(dbDTOs, true);
            }
        }

        /// <summary>
        /// True when GetFirstSPForNode returns at least one entry; the returned collection must be
        /// non-null for Count to be read.
        /// </summary>
        public bool DoesNodeHaveActiveSavepoint(Guid node)
        {
            using (SavePointSqlDAO dao = new SavePointSqlDAO())
            {
                var savePoints =  dao.GetFirstSPForNode(node);
                return savePoints.Count > 0;
            }
            
        }

        /// <summary>
        /// Despite its name, the parameter is handed to GetFirstSPForRepo, the repository-based
        /// lookup.
        /// </summary>
        public bool DoesRepoHaveActiveSavepoint(Guid node)
        {
            using (SavePointSqlDAO dao = new SavePointSqlDAO())
            {
                var savePoints = dao.GetFirstSPForRepo(node);
                return savePoints.Count > 0;
            }

        }

        public bool DoesNodeHaveActiveSavepoint(string node)
        {
            using (SavePointSqlDAO dao = new SavePointSqlDAO())
            {
                var savePoints = dao.GetFirstSPForNode(node);
                return savePoints.Count > 0;
            }
        }

        #region Private Methods

        /// <summary>
        /// Compares the stored byte with the PhysicalMachine enum value cast to byte; this is the
        /// only test that picks the concrete class on reads.
        /// </summary>
        private bool IsPhys(DbSavePointDTO dbDTO)
        {
            return dbDTO.InventoryConnectionType == (byte)InventorySourceTypes.PhysicalMachine;
        }

        /// <summary>
        /// Any connection type other than PhysicalMachine yields a VirtualSavePointDTO, so
        /// unrecognised types are read as virtual. Only the id is set here; translation fills the
        /// rest.
        /// </summary>
        private SavePointDTO NewSavepoint(DbSavePointDTO dbDTO)
        {
            var id = dbDTO.SavePointId;
            return !IsPhys(dbDTO) ?
                (SavePointDTO)new VirtualSavePointDTO(id) :
                (SavePointDTO)new PhysicalSavePointDTO(id);
        }

        /// <summary>
        /// A null input gives null rather than an empty list, and an empty input gives an empty
        /// list. With loadXml true a fresh XML DAO is opened and disposed per row, so N rows cost N
        /// extra queries; with false the XML argument stays null.
        /// </summary>
        private List<SavePointDTO> TranslateFromDbToBiz(IEnumerable<DbSavePointDTO> dbSavePointDTOList, bool loadXml)
        {
            if (dbSavePointDTOList == null)
            {
                return null;
            }

            var retVal = new List<SavePointDTO>();

            foreach (var dto in dbSavePointDTOList)
            {
                var result = NewSavepoint(dto);
                SavePointXmlDTO dtoX = null;

                if (loadXml)
                {
                    using (SavePointXmlSqlDAO daoX = new SavePointXmlSqlDAO())
                    {
                        dtoX = daoX.SelectBySavePointId(dto.SavePointId);
                    }
                }

                TranslateFromDbToBiz(dto, dtoX, result);

                retVal.Add(result);
            }

            return retVal;
        }

        /// <summary>
        /// Pairs each main row with its XML row by SavePointId through List.Find, which takes the
        /// first match and returns null when there is none, so that save point gets no config.
        /// Results are appended without clearing toBizSavePointDTOs, and both input lists must be
        /// non-null.
        /// </summary>
        public void TranslateFromDbToBiz(
            List<DbSavePointDTO> fromDbSavePointDTOs,
            List<SavePointXmlDTO> fromDbSavePointXmlDTOs,
            List<SavePointDTO> toBizSavePointDTOs)
        {
            foreach (DbSavePointDTO fromDbSavePointDTO in fromDbSavePointDTOs)
            {
                var dto = fromDbSavePointDTO;

                SavePointXmlDTO fromDbSavePointXmlDTO =
                    fromDbSavePointXmlDTOs.Find(x => x.SavePointId.Equals(dto.SavePointId));

                var result = NewSavepoint(fromDbSavePointDTO);
                TranslateFromDbToBiz(fromDbSavePointDTO, fromDbSavePointXmlDTO, result);

                toBizSavePointDTOs.Add(result);
            }
        }

        /// <summary>
        /// Copies the scalar columns and clears the manifest and virtual config, so values already
        /// on the object do not survive; the XML step refills them when it runs. Virtual and
        /// physical save points share the VmUuid column, as VMUUID and PMUUID respectively.
        /// </summary>
        private void TranslateCoreFromDbToBiz(DbSavePointDTO fromDbSavePointDTO,
                                         SavePointDTO toBizSavePointDTO)
        {
            // One GetRepository call per translated save point, so list reads make one per row.
            var repo = RepositoryData.GetRepository(fromDbSavePointDTO.RepositoryId);

            toBizSavePointDTO.RootSavePointID = fromDbSavePointDTO.RootSavePointId;
            toBizSavePointDTO.RepositoryID = fromDbSavePointDTO.RepositoryId;
            toBizSavePointDTO.RepositoryName = repo.Name;
            toBizSavePointDTO.SourceBackUpTaskID = fromDbSavePointDTO.TaskId;
            // Byte columns are cast straight to enums with no range check, so an unknown stored
            // value becomes an undefined enum value rather than an error.
            toBizSavePointDTO.SpaceSavingTechTypeID = (SpaceSavingTechnologyTypes)fromDbSavePointDTO.SpaceSavingTypeId;
            toBizSavePointDTO.SavePointTypeID = (SavePointTypes)fromDbSavePointDTO.SavePointTypeId;
            toBizSavePointDTO.MachineName = fromDbSavePointDTO.VmName;
            toBizSavePointDTO.StartTime = fromDbSavePointDTO.StartTime;
            // EndTime is nullable in the row but required here: Value throws
            // InvalidOperationException when it is null, so such rows cannot be translated.
            toBizSavePointDTO.EndTime = fromDbSavePointDTO.EndTime.Value;
            toBizSavePointDTO.SizeInMbOriginal = fromDbSavePointDTO.SizeInMbOriginal;
            toBizSavePointDTO.SizeInMbStored = fromDbSavePointDTO.SizeInMbStored;
            toBizSavePointDTO.InventorySourceConnectionID = fromDbSavePointDTO.InventorySourceConnectionId;
            toBizSavePointDTO.InventorySourceName = fromDbSavePointDTO.InventorySourceConnectionHostAddress;
            toBizSavePointDTO.IsDeleted = fromDbSavePointDTO.IsDeleted;
            toBizSavePointDTO.FileName = fromDbSavePointDTO.FileName;
            toBizSavePointDTO.InventorySourceType = (InventorySourceTypes)fromDbSavePointDTO.InventoryConnectionType;
            toBizSavePointDTO.OriginalSavepointID = fromDbSavePointDTO.OriginalSavePointId;
            
            //Reset the manifest to null, we'll populate it shortly.
            toBizSavePointDTO.ManifestFileDTO = null;

            var toBizSavePointDTOAsV = toBizSavePointDTO as VirtualSavePointDTO;
            if (toBizSavePointDTOAsV != null)
            {
                toBizSavePointDTOAsV.VMUUID = fromDbSavePointDTO.VmUuid;
                toBizSavePointDTOAsV.VMPath = fromDbSavePointDTO.VmPath;

                //Start off by setting the Config to null since we will populate it in the future.
                toBizSavePointDTOAsV.VirtualMachineConfig = null;
            }

            var toBizSavePointDTOAsP = toBizSavePointDTO as PhysicalSavePointDTO;
            if (toBizSavePointDTOAsP != null)
            {
                toBizSavePointDTOAsP.PMUUID = fromDbSavePointDTO.VmUuid;
            }
        }

        /// <summary>
        /// The concrete type decides which config is set; a SavePointDTO that is neither virtual
        /// nor physical is left unchanged.
        /// </summary>
        private void TranslateConfigFromDbtoBiz(DbSavePointDTO fromDbSavePointDTO,
                                        SavePointXmlDTO fromDbSavePointXmlDTO,
                                        SavePointDTO toBizSavePointDTO)
        {
            var toBizSavePointDTOAsV = toBizSavePointDTO as VirtualSavePointDTO;

            if (toBizSavePointDTOAsV != null)
            {
                toBizSavePointDTOAsV.VirtualMachineConfig = GetVmConfig(fromDbSavePointDTO, fromDbSavePointXmlDTO);
            }
            else
            {
                var toBizSavePointDTOAsP = toBizSavePointDTO as PhysicalSavePointDTO;
                if (toBizSavePointDTOAsP != null)
                {
                    toBizSavePointDTOAsP.PhysicalMachineConfig = GetPmConfig(fromDbSavePointXmlDTO);
                }
            }
        }

        /// <summary>
        /// Returns null when there is no XML row or no config text. The LegacySavePoint type wins
        /// regardless of content; otherwise markers are tried in order 50, 40, 25, with
        /// VMwareConfig as the fallback. For example, a non-legacy config containing
        /// VMwareXMLStorage40 but not VMwareXMLStorage50 yields VMwareConfig40.
        /// </summary>
        private static IVirtualMachineConfig GetVmConfig(DbSavePointDTO dbDTO, SavePointXmlDTO xmlDTO)
        {
            if (xmlDTO == null || xmlDTO.VMConfigurationXml == null)
                return null;

            var process = xmlDTO.VMConfigurationXml;
            if (dbDTO.SavePointTypeId.Equals((byte)SavePointTypes.LegacySavePoint))
            {
                return new VMWareLegacyConfig(process);
            }

            if (process.Contains("VMwareXMLStorage50"))
            {
                return new VMwareConfig50(process);
            }

            if (process.Contains("VMwareXMLStorage40"))
            {
                return new VMwareConfig40(process);
            }

            if (process.Contains("VMwareXMLStorage25"))
            {
                return new VMwareConfig25(process);
            }

            return new VMwareConfig(process);
        }

        /// <summary>
        /// Only config text containing the PhysXmlStorage marker is parsed; any other text yields
        /// null instead of an error.
        /// </summary>
        private static IPhysicalMachineConfig GetPmConfig(SavePointXmlDTO xmlDTO)
        {
            if (xmlDTO == null || xmlDTO.VMConfigurationXml == null)
                return null;

            var process = xmlDTO.VMConfigurationXml;

            if (process.Contains("PhysXmlStorage"))
            {
                return new PhysConfig(process);
            }

            return null;
        }

        private void TranslateManifestFromDbtoBiz(DbSavePointDTO fromDbSavePointDTO,
                                          SavePointXmlDTO fromDbSavePointXmlDTO,
                                          SavePointDTO toBizSavePointDTO)
        {
            toBizSavePointDTO.ManifestFileDTO = (GetManifest(fromDbSavePointDTO, fromDbSavePointXmlDTO));
        }

        /// <summary>
        /// When VmUuid starts with "00000000", the passed XML row is ignored and reloaded by
        /// SavePointId. That is how reads with loadXml false can still return a manifest. VmUuid
        /// must be non-null for StartsWith to run.
        /// </summary>
        private ManifestFileDTO GetManifest(DbSavePointDTO dbDTO, SavePointXmlDTO xmlDTO)
        {
            string process;
            if (dbDTO.VmUuid.StartsWith("00000000"))
            {
                using (var daoX = new SavePointXmlSqlDAO())
                {
                    xmlDTO = daoX.SelectBySavePointId(dbDTO.SavePointId);
                }
            }

            if (xmlDTO == null || xmlDTO.ManifestXml == null)
                return null;

            process = xmlDTO.ManifestXml;


            // Legacy save points parse into LegacyFileDTO; the as-cast gives null if FromXml
            // returns an object that is not a ManifestFileDTO.
            if (dbDTO.SavePointTypeId.Equals((byte)SavePointTypes.LegacySavePoint))
            {
                return (new LegacyFileDTO().FromXml(process)) as ManifestFileDTO;
            }
            return (new ManifestFileDTO().FromXml(process)) as ManifestFileDTO;
        }

        private void TranslateXmlFromDbToBiz(DbSavePointDTO fromDbSavePointDTO,
                                     SavePointXmlDTO fromDbSavePointXmlDTO,
                                     SavePointDTO toBizSavePointDTO)
        {
            TranslateManifestFromDbtoBiz(fromDbSavePointDTO, fromDbSavePointXmlDTO, toBizSavePointDTO);
            TranslateConfigFromDbtoBiz(fromDbSavePointDTO, fromDbSavePointXmlDTO, toBizSavePointDTO);
        }

        /// <summary>
        /// Full translation used by Save, GetSavePoint and the XML-loading reads. Core must run
        /// before the XML step, because core nulls the manifest and virtual config that the XML
        /// step then sets; persistence state from IsDeleted comes last.
        /// </summary>
        public void TranslateFromDbToBiz(
            DbSavePointDTO fromDbSavePointDTO,
            SavePointXmlDTO fromDbSavePointXmlDTO,
            SavePointDTO toBizSavePointDTO)
        {
            TranslateCoreFromDbToBiz(fromDbSavePointDTO, toBizSavePointDTO);
            TranslateXmlFromDbToBiz(fromDbSavePointDTO, fromDbSavePointXmlDTO, toBizSavePointDTO);

            // Translate Persistence State
            TranslatePersistenceStateFromDbToBiz(fromDbSavePointDTO.IsDeleted, toBizSavePointDTO);
        }

        /// <summary>
        /// Core-only translation for reads that fetched no XML row: manifest and virtual config
        /// stay as TranslateCoreFromDbToBiz cleared them.
        /// </summary>
        private void TranslateFromDbToBiz(
            DbSavePointDTO fromDbSavePointDTO,
            SavePointDTO toBizSavePointDTO)
        {
            TranslateCoreFromDbToBiz(fromDbSavePointDTO, toBizSavePointDTO);

            // Translate Persistence State
            TranslatePersistenceStateFromDbToBiz(fromDbSavePointDTO.IsDeleted, toBizSavePointDTO);
        }

        
        /// <summary>
        /// Builds fresh main and XML rows, both keyed by the business ID. The virtual branch writes
        /// VMUUID, VMPath and the virtual config, while the physical branches write PMUUID into the
        /// same VmUuid column plus the physical config. Any other subclass leaves VmUuid, VmPath
        /// and config at their defaults.
        /// </summary>
        private static void TranslateFromBizToDb(
            SavePointDTO fromBizSavePointDTO,
            out DbSavePointDTO toDbSavePointDTO,
            out SavePointXmlDTO toDbSavePointXmlDTO)
        {
            toDbSavePointDTO = new DbSavePointDTO();
            toDbSavePointXmlDTO = new SavePointXmlDTO();

            toDbSavePointDTO.SavePointId = fromBizSavePointDTO.ID;
            toDbSavePointDTO.RootSavePointId = fromBizSavePointDTO.RootSavePointID;
            toDbSavePointDTO.RepositoryId = fromBizSavePointDTO.RepositoryID;
            toDbSavePointDTO.TaskId = fromBizSavePointDTO.SourceBackUpTaskID;
            toDbSavePointDTO.SpaceSavingTypeId = (byte)fromBizSavePointDTO.SpaceSavingTechTypeID;
            toDbSavePointDTO.SavePointTypeId = (byte)fromBizSavePointDTO.SavePointTypeID;
            toDbSavePointDTO.VmName = fromBizSavePointDTO.MachineName;
            toDbSavePointDTO.StartTime = fromBizSavePointDTO.StartTime;
            toDbSavePointDTO.EndTime = fromBizSavePointDTO.EndTime;
            toDbSavePointDTO.SizeInMbOriginal = fromBizSavePointDTO.SizeInMbOriginal;
            toDbSavePointDTO.SizeInMbStored = fromBizSavePointDTO.SizeInMbStored;
            toDbSavePointDTO.InventorySourceConnectionId = fromBizSavePointDTO.InventorySourceConnectionID;
            toDbSavePointDTO.InventorySourceConnectionHostAddress = fromBizSavePointDTO.InventorySourceName;
            toDbSavePointDTO.IsDeleted = fromBizSavePointDTO.IsDeleted;
            toDbSavePointDTO.FileName = fromBizSavePointDTO.FileName;
            toDbSavePointDTO.InventoryConnectionType = (byte)fromBizSavePointDTO.InventorySourceType;
            toDbSavePointDTO.OriginalSavePointId = fromBizSavePointDTO.OriginalSavepointID;

            toDbSavePointXmlDTO.SavePointId = fromBizSavePointDTO.ID;


            // A null manifest or config becomes null XML, which Save then checks to decide whether
            // the XML row is written at all.
            toDbSavePointXmlDTO.ManifestXml = fromBizSavePointDTO.ManifestFileDTO != null
                                                  ? fromBizSavePointDTO.ManifestFileDTO.ToXml()
                                                  : null;

            var fromBizSavePointDTOv = fromBizSavePointDTO as VirtualSavePointDTO;
            if (fromBizSavePointDTOv != null)
            {
                toDbSavePointDTO.VmUuid = fromBizSavePointDTOv.VMUUID;
                toDbSavePointDTO.VmPath = fromBizSavePointDTOv.VMPath;

                toDbSavePointXmlDTO.VMConfigurationXml =
                    fromBizSavePointDTOv.VirtualMachineConfig != null
                        ? fromBizSavePointDTOv.VirtualMachineConfig.ToXml()
                        : null;
            }
            else if (fromBizSavePointDTO is PhysicalSavePointDTO)
            {
                var fromBizSavePointDTOp = (PhysicalSavePointDTO)fromBizSavePointDTO;
                toDbSavePointXmlDTO.VMConfigurationXml =
                    fromBizSavePointDTOp.PhysicalMachineConfig != null
                        ? fromBizSavePointDTOp.PhysicalMachineConfig.ToXml()
                        : null;
            }

            if (fromBizSavePointDTO is PhysicalSavePointDTO)
            {
                var fromBizSavePointDTOp = (PhysicalSavePointDTO)fromBizSavePointDTO;
                toDbSavePointDTO.VmUuid = fromBizSavePointDTOp.PMUUID;
            }

            // Translate Persistence State
            TranslatePersistenceStateFromBizToDb(fromBizSavePointDTO, toDbSavePointDTO);
            // Persistence state is copied onto both new rows, not just the main one, since Save
            // hands each row to its own DAO.
            TranslatePersistenceStateFromBizToDb(fromBizSavePointDTO, toDbSavePointXmlDTO, true);
        } 
        #endregion
    }
}
