/*
 * Maps disk mount records between the database DTO and the facade DTO and hands persistence to a
 * DiskMountSqlDAO opened for each call. Writes translate to the DB shape, encrypting the password,
 * call the DAO, then translate back, decrypting it. Reads translate each DB row the same way. No
 * transaction is opened here: the list Save saves items one at a time, and a failure is logged and
 * rethrown. The single-record lookups return null when nothing is found, while GetAll returns a
 * list that may be empty.
 */
using System;
using System.Collections.Generic;
using Zalvitec.DataAccess;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Helpers;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using BizDiskMountDTO=Zalvitec.ixleVan.Facade.DTO.DiskMountDTO;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    class DiskMountDataManager : DataManager, IDiskMountDataManager 
    {
        #region Constructor

        public DiskMountDataManager( SqlDatabase ixleVanMainDatabase ) : base(ixleVanMainDatabase)
        {
        }

        #endregion

        #region IDiskMountDataManager Members

        /// <summary>
        /// Nothing but a wrapper to save a single DTO
        /// </summary>
        public void Save( BizDiskMountDTO bizDTO )
        {
            using(DiskMountSqlDAO diskMountDAO = new DiskMountSqlDAO())
            {
                DiskMountDTO dbDTO;
                TranslateFromBizToDb(bizDTO, out dbDTO);

                try
                {
                    diskMountDAO.Save(dbDTO);
                }
                catch (Exception err)
                {
                    // Logs the message and then the full exception, and rethrows with throw, which
                    // keeps the original stack trace.
                    Logger.Get().WriteError("DMDM save exception: {0}", err.Message);
                    Logger.Get().WriteError(err);
                    throw;
                }
                

                // Reached only on success; writes the DB DTO, including anything the DAO set in
                // it, back into the caller's object, so the password round-trips through Encrypt
                // and Decrypt.
                TranslateFromDbToBiz(dbDTO, bizDTO);
            }
        }

        public void Save( List<BizDiskMountDTO> bizDTOs )
        {
            // Stops at the first failing item; earlier items were already saved by their own calls
            // and later ones are not attempted. A null list throws NullReferenceException.
            foreach (BizDiskMountDTO dto in bizDTOs)
            {
                Save(dto);
            }
        }

        public BizDiskMountDTO Get(string commandParameter )
        {
            using(DiskMountSqlDAO devMountDAO = new DiskMountSqlDAO())
            {
                List<DiskMountDTO> dbList = devMountDAO.SelectByDeviceCommandParameter(commandParameter);
                // When several rows share the command parameter, only the first one is used; a
                // null or empty result gives null.
                if (dbList == null || dbList.Count == 0) return null;

                BizDiskMountDTO result = new BizDiskMountDTO();

                TranslateFromDbToBiz(dbList[0], result);
                return result;
            }
        }

        public BizDiskMountDTO Get(Guid diskMountId)
        {
            using (DiskMountSqlDAO devMountDAO = new DiskMountSqlDAO())
            {
                DiskMountDTO dbDevMountDTO = devMountDAO.SelectByDiskMountId(diskMountId);
                if (dbDevMountDTO == null) return null;

                // The facade DTO is built from the requested id, and then TranslateFromDbToBiz
                // overwrites ID with the row's DiskMountId.
                BizDiskMountDTO result = new BizDiskMountDTO(diskMountId);

                TranslateFromDbToBiz(dbDevMountDTO, result);
                return result;
            }
        }

        public List<BizDiskMountDTO> GetAll()
        {
            using(DiskMountSqlDAO diskMountDAO = new DiskMountSqlDAO())
            {
                List<DiskMountDTO> dbList = diskMountDAO.SelectAll();
                List<BizDiskMountDTO> result = new List<BizDiskMountDTO>();

                foreach(DiskMountDTO dbDTO in dbList)
                {
                    // Each row's facade DTO is constructed with that row's DiskMountId before the
                    // remaining fields are copied.
                    BizDiskMountDTO bizDevMount = new BizDiskMountDTO(dbDTO.DiskMountId);
                    TranslateFromDbToBiz(dbDTO, bizDevMount);
                    result.Add(bizDevMount);
                }

                return result;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Translates the DiskMountDTO object from DB to Business. 
        /// </summary>
        private void TranslateFromDbToBiz(DiskMountDTO fromDbDiskMountDTO, BizDiskMountDTO toBizDiskMountDTO)
        {
            toBizDiskMountDTO.ID = fromDbDiskMountDTO.DiskMountId;
            toBizDiskMountDTO.AliveTime = fromDbDiskMountDTO.AliveTime;
            toBizDiskMountDTO.Port = fromDbDiskMountDTO.Port;
            toBizDiskMountDTO.Address = fromDbDiskMountDTO.Address;
            toBizDiskMountDTO.StubFileName = fromDbDiskMountDTO.StubFileName;
            toBizDiskMountDTO.BaseFlatFileName = fromDbDiskMountDTO.BaseFlatFileName;
            toBizDiskMountDTO.ConnectionVersion = fromDbDiskMountDTO.ConnectionVersion;
            toBizDiskMountDTO.MoRef = fromDbDiskMountDTO.MoRef;
            toBizDiskMountDTO.SnapshotName = fromDbDiskMountDTO.SnapshotName;
            toBizDiskMountDTO.TransportMethod = fromDbDiskMountDTO.TransportMethod;
            toBizDiskMountDTO.VixTmpDir = fromDbDiskMountDTO.VixTmpDir;
            // A null timeout becomes 0.
            toBizDiskMountDTO.VixTimeoutInSeconds = fromDbDiskMountDTO.VixTimeoutInSeconds ?? 0;
            toBizDiskMountDTO.Username = fromDbDiskMountDTO.Username;
            // The stored password is decrypted on the way in; TranslateFromBizToDb encrypts it on
            // the way out.
            toBizDiskMountDTO.Password = RepositoryPasswordEncryption.Decrypt(fromDbDiskMountDTO.Password);
            toBizDiskMountDTO.DeviceCommandParameter = fromDbDiskMountDTO.DeviceCommandParameter;
            // Plain cast of the stored id to TargetTypes; a value the enum does not define is kept
            // as an undefined enum value, not rejected.
            toBizDiskMountDTO.TargetType = (Facade.Enumerations.TargetTypes) fromDbDiskMountDTO.TargetTypeId;
            // An empty string maps to null, mirroring TranslateFromBizToDb, which stores null as
            // an empty string, so a null survives a round trip.
            toBizDiskMountDTO.VirtualApplianceUuid = string.IsNullOrEmpty(fromDbDiskMountDTO.VirtualApplianceUuid) 
                                                        ? null : fromDbDiskMountDTO.VirtualApplianceUuid;

            TranslatePersistenceStateFromDbToBiz(toBizDiskMountDTO);
        }
        
        /// <summary>
        /// Translates the DiskMountDTO object from Biz to repository Database  
        /// </summary>
        private static void TranslateFromBizToDb(BizDiskMountDTO fromBizDiskMountDTO, out DiskMountDTO toDbDiskMountDTO)
        {
            // There is no null check on the input, so a null facade DTO throws
            // NullReferenceException while the initializer runs. TargetType is narrowed to byte,
            // and in the default unchecked context values outside 0 to 255 are truncated.
            toDbDiskMountDTO = new DiskMountDTO
                                   {
                                       DiskMountId = fromBizDiskMountDTO.ID,
                                       AliveTime = fromBizDiskMountDTO.AliveTime,
                                       Port = fromBizDiskMountDTO.Port,
                                       Address = fromBizDiskMountDTO.Address,
                                       StubFileName = fromBizDiskMountDTO.StubFileName,
                                       BaseFlatFileName = fromBizDiskMountDTO.BaseFlatFileName,
                                       ConnectionVersion = fromBizDiskMountDTO.ConnectionVersion,
                                       MoRef = fromBizDiskMountDTO.MoRef,
                                       SnapshotName = fromBizDiskMountDTO.SnapshotName,
                                       TransportMethod = fromBizDiskMountDTO.TransportMethod,
                                       VixTmpDir = fromBizDiskMountDTO.VixTmpDir,
                                       VixTimeoutInSeconds = fromBizDiskMountDTO.VixTimeoutInSeconds,
                                       Username = fromBizDiskMountDTO.Username,
                                       Password = RepositoryPasswordEncryption.Encrypt(fromBizDiskMountDTO.Password),
                                       DeviceCommandParameter = fromBizDiskMountDTO.DeviceCommandParameter,
                                       TargetTypeId = (byte)fromBizDiskMountDTO.TargetType,
                                       VirtualApplianceUuid = fromBizDiskMountDTO.VirtualApplianceUuid ?? "",
                                   };

            TranslatePersistenceStateFromBizToDb(fromBizDiskMountDTO, toDbDiskMountDTO);
        }



        #endregion
    }
}
