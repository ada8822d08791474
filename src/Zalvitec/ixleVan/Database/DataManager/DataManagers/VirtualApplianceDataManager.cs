/*
 * Moves virtual appliance records, each with its list of host connections, between business DTOs
 * and the database DTOs that the SQL DAOs read and write. Save, Undelete and Delete each open the
 * appliance and/or connection DAO, translate the business DTO into one appliance row plus
 * connection rows, and run the DAO calls inside a MainDatabase transaction. That transaction
 * either commits at the end or rolls back and rethrows. Reads go the other way: rows are fetched
 * and passed through TranslateFromDbToBiz, which decrypts passwords and attaches the connections
 * whose VirtualApplianceId matches. Passwords are encrypted on the way down and decrypted on the
 * way up, and a failed decryption is logged and leaves an empty password instead of failing the
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zalvitec.Common.Exceptions;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataManager.Helpers;
using VirtualApplianceDTO = Zalvitec.ixleVan.Facade.DTO.VirtualApplianceDTO;
using VirtualApplianceConnectionDTO = Zalvitec.ixleVan.Facade.DTO.VirtualApplianceConnectionDTO;
using DbVirtualApplianceDTO = Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceDTO;
using DbVirtualApplianceConnectionDTO = Zalvitec.ixleVan.Database.DataFacade.VirtualApplianceConnectionDTO;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    /// <summary>
    /// A simple data manager for working with VAC DTO's and the backend data repository
    /// </summary>
    internal class VirtualApplianceDataManager : DataManager, IVirtualApplianceDataManager
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="IxlevanMainDatabase">Instantiated ixleVan main database</param>
        public VirtualApplianceDataManager(Zalvitec.DataAccess.SqlDatabase IxlevanMainDatabase)
            :base(IxlevanMainDatabase)
        {
        }

        /// <summary>
        /// Pushes an undeleted state down to children of the VirtualApplianceDTO
        /// </summary>
        /// <param name="virtualApplianceDTO">The DTO of interest (modified on 'pass by referance/reference'</param>
        private static void MarkDTOUnDeleted(ref VirtualApplianceDTO virtualApplianceDTO)
        {
            // Only a non-null DTO that is flagged deleted is changed; a live DTO is left as it is,
            // and so are its connections.
            if (virtualApplianceDTO != null && virtualApplianceDTO.IsDeleted)
            {
                virtualApplianceDTO.MarkToBeUnDeleted();
                virtualApplianceDTO.IsDeleted = false;

                // Each connection goes through the same two steps as its parent, so no child stays
                // flagged as deleted under a restored appliance.
                foreach (VirtualApplianceConnectionDTO vaConnection in virtualApplianceDTO.VAConnections)
                {
                    vaConnection.MarkToBeUnDeleted();
                    vaConnection.IsDeleted = false;
                }
            }
        }

        /// <summary>
        /// Saves DTOBase and automatically works out whether to save new or an existing record
        /// </summary>
        /// <param name="bizDTO">Business DTO representing to be saved</param>
        public void Save(VirtualApplianceDTO bizDTO)
        {
            // Both DAOs are disposed when the method leaves, whether it returns or throws.
            using (VirtualApplianceSqlDAO vaSqlDAO = new VirtualApplianceSqlDAO())
            using (VirtualApplianceConnectionSqlDAO vaConnectionSqlDAO = new VirtualApplianceConnectionSqlDAO())
            {
                DbVirtualApplianceDTO vaDBDTO;
                List<DbVirtualApplianceConnectionDTO> VAConnectionsDBDTO;

                //Save then...
                try
                {
                    // start our database transaction
                    MainDatabase.BeginTransaction();

                    //un-delete requires both undeleteing our main object and the items it owns.  Same as DataManager's Undelete
                    if (bizDTO.IsDeleted)
                    {
                        // MarkDTOUnDeleted clears the flags in memory first, so Undelete
                        // translates and sends a live appliance with live connections. Undelete
                        // then begins its own transaction on MainDatabase while this one is still
                        // open.
                        MarkDTOUnDeleted(ref bizDTO);
                        Undelete(bizDTO);
                    }

                    //tell DataManager we have changed
                    bizDTO.MarkChanged();

                    // Translation runs after the un-delete and MarkChanged, so the DB DTOs carry
                    // the cleared flags and the changed state; an encryption failure here lands in
                    // the rollback catch below.
                    TranslateFromBizToDB(bizDTO, out vaDBDTO, out VAConnectionsDBDTO);

                    // The appliance row is saved before its connection rows, both under the same
                    // transaction.
                    vaSqlDAO.Save(vaDBDTO);
                    vaConnectionSqlDAO.Save(VAConnectionsDBDTO);

                    MainDatabase.CommitTransaction();
                }
                catch (RollbackTransactionException)
                {
                    //dont do anything as we are throwing this to stop any deeper nesting
                    throw;
                }
                catch
                {
                    // Any other failure, from translation or either DAO save, rolls the
                    // transaction back and is then rethrown to the caller.
                    MainDatabase.RollbackTransaction();
                    throw;
                }

                // This is reached only after a commit, since every catch rethrows. It copies the
                // DB DTOs back into the caller's bizDTO, which replaces its connection list with
                // freshly translated objects and decrypts the passwords again.
                TranslateFromDbToBiz(vaDBDTO, VAConnectionsDBDTO, bizDTO);
            }
        }

        /// <summary>
        /// This method will undelete a virtual appliance after it has been set as deleted (hopefully).
        /// </summary>
        /// <param name="virtualApplianceBizDTO"></param>
        public void Undelete(VirtualApplianceDTO virtualApplianceBizDTO)
        {
            // A null DTO is ignored without opening a DAO or a transaction.
            if (virtualApplianceBizDTO != null)
            {
                using (VirtualApplianceSqlDAO vaSqlDAO = new VirtualApplianceSqlDAO())
                {
                    //start our transaction
                    try
                    {
                        MainDatabase.BeginTransaction();

                        DbVirtualApplianceDTO vaDBDTO;
                        List<DbVirtualApplianceConnectionDTO> VAConnectionsDBDTO;
                        TranslateFromBizToDB(virtualApplianceBizDTO, out vaDBDTO, out VAConnectionsDBDTO);

                        // The appliance DAO receives the appliance row and all its connection rows
                        // in one call, so no connection DAO is opened here.
                        vaSqlDAO.Undelete(vaDBDTO, VAConnectionsDBDTO);

                        //important -> commit!!!
                        MainDatabase.CommitTransaction();
                    }
                    catch (RollbackTransactionException)
                    {
                        //dont do anything as we are throwing this to stop any deeper nesting
                        throw;
                    }
                    catch
                    {
                        MainDatabase.RollbackTransaction();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes DTOBase
        /// </summary>
        /// <param name="bizDTO">Business DTO to be deleted</param>
        public void Delete(VirtualApplianceDTO bizDTO)
        {
            using (VirtualApplianceSqlDAO vaSqlDAO = new VirtualApplianceSqlDAO())
            using (VirtualApplianceConnectionSqlDAO vaConnectionSqlDAO = new VirtualApplianceConnectionSqlDAO())
            {
                DbVirtualApplianceDTO vaDBDTO;
                List<DbVirtualApplianceConnectionDTO> VAConnectionsDBDTO;

                // Translation runs before BeginTransaction, so a failure while encrypting
                // passwords throws straight out with no transaction to roll back.
                TranslateFromBizToDB(bizDTO, out vaDBDTO, out VAConnectionsDBDTO);

                try
                {
                    // start our database transaction
                    MainDatabase.BeginTransaction();

                    //delete the appliance, then each of its connections
                    vaSqlDAO.Delete(vaDBDTO);

                    // Connection rows are deleted one at a time after the appliance row, inside
                    // the same transaction.
                    foreach (DbVirtualApplianceConnectionDTO vaConnectionDB in VAConnectionsDBDTO)
                    {
                        vaConnectionSqlDAO.Delete(vaConnectionDB);
                    }

                    MainDatabase.CommitTransaction();
                }
                catch (RollbackTransactionException)
                {
                    //dont do anything as we are throwing this to stop any deeper nesting
                    throw;
                }
                catch
                {
                    MainDatabase.RollbackTransaction();
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns null when no appliance row exists for vaId. The connection query yields a single
        /// row, so the returned DTO carries zero or one connection.
        /// </summary>
        public VirtualApplianceDTO GetVirtualApplianceById(Guid vaId)
        {
            using (VirtualApplianceSqlDAO vaSqlDAO = new VirtualApplianceSqlDAO())
            using (VirtualApplianceConnectionSqlDAO vaConnectionSqlDAO = new VirtualApplianceConnectionSqlDAO())
            {
                DbVirtualApplianceDTO vaDBDTO = vaSqlDAO.SelectByVirtualApplianceId(vaId);
                DbVirtualApplianceConnectionDTO vaConnectionDBDTO = vaConnectionSqlDAO.SelectByVirtualApplianceId(vaId);

                List<DbVirtualApplianceConnectionDTO> vaConnections = new List<DbVirtualApplianceConnectionDTO>();
                if (vaConnectionDBDTO != null)
                    vaConnections.Add(vaConnectionDBDTO);
                
                if (vaDBDTO == null)
                    return null;


                VirtualApplianceDTO vaBizDTO = new VirtualApplianceDTO();

                TranslateFromDbToBiz(vaDBDTO, vaConnections, vaBizDTO);

                return vaBizDTO;
            }
        }

        /// <summary>
        /// A null or empty host name yields null rather than an empty list. Each connection row for
        /// the host triggers a full GetVirtualApplianceById lookup with its own DAOs. No IsDeleted
        /// filter is applied, so deleted appliances are included, and an appliance id that appears
        /// on two rows is added twice.
        /// </summary>
        public List<VirtualApplianceDTO> GetAllVirtualAppliancesByHostName(String hostName)
        {
            if (String.IsNullOrEmpty(hostName))
                return null;

            List<VirtualApplianceDTO> virtualAppliances = new List<VirtualApplianceDTO>();

            using (VirtualApplianceConnectionSqlDAO vaConnectionSqlDAO = new VirtualApplianceConnectionSqlDAO())
            {
                List<DbVirtualApplianceConnectionDTO> vaConnectionsDBDTO = vaConnectionSqlDAO.SelectByHostName(hostName);

                foreach (DbVirtualApplianceConnectionDTO conn in vaConnectionsDBDTO)
                {
                    VirtualApplianceDTO vaDTO = GetVirtualApplianceById(conn.VirtualApplianceId);
                    if (vaDTO != null)
                        virtualAppliances.Add(vaDTO);
                }



            }

            return virtualAppliances;
        }
        /// <summary>
        /// Returns only appliance ids, not DTOs. The active filter uses the connection row's
        /// IsDeleted flag, not the appliance's. A null or empty host gives null.
        /// </summary>
        public List<Guid> GetAllActiveVirtualAppliancesByHostName(string hostName)
        {
            if (String.IsNullOrEmpty(hostName))
                return null;

            using (VirtualApplianceConnectionSqlDAO vaConnectionSqlDAO = new VirtualApplianceConnectionSqlDAO())
            {
                List<DbVirtualApplianceConnectionDTO> vaConnectionsDBDTO = vaConnectionSqlDAO.SelectByHostName(hostName);

                List<Guid> vaList = new List<Guid>();
                foreach (DbVirtualApplianceConnectionDTO conn in vaConnectionsDBDTO)
                {
                    // A null entry in the query result abandons the ids collected so far and
                    // returns null.
                    if (conn == null)
                        return null;
                    if (!conn.IsDeleted)
                    {
                        vaList.Add(conn.VirtualApplianceId);
                    }
                }
                return vaList;
            }
        }

        /// <summary>
        /// Executes a select all and translates the result
        /// </summary>
        /// <returns>Nonspecific data transfer object collection</returns>
        public List<VirtualApplianceDTO> GetAllActiveVirtualAppliances()
        {
            List<VirtualApplianceDTO> virtualAppliances = new List<VirtualApplianceDTO>();

            using (VirtualApplianceSqlDAO vaSqlDAO = new VirtualApplianceSqlDAO())
            using (VirtualApplianceConnectionSqlDAO vaConnectionSqlDAO = new VirtualApplianceConnectionSqlDAO())
            {
                // Every appliance and every connection is loaded once, and TranslateFromDbToBiz
                // then picks out each appliance's connections by id. For example, with 3
                // appliances and 5 connection rows, each of the 3 translations scans all 5 rows.
                List<DbVirtualApplianceDTO> vaDBDTO = vaSqlDAO.SelectAll();
                List<DbVirtualApplianceConnectionDTO> vaConnectionsDBDTO = vaConnectionSqlDAO.SelectAll();

                foreach (DbVirtualApplianceDTO vaDBAppliance in vaDBDTO)
                {
                    // A null appliance row discards everything gathered so far and returns null.
                    if (vaDBAppliance == null)
                        return null;

                    VirtualApplianceDTO vaDTO = new VirtualApplianceDTO();

                    TranslateFromDbToBiz(vaDBAppliance, vaConnectionsDBDTO, vaDTO);
                    
                    // The active filter runs after translation, on the IsDeleted value copied from
                    // the appliance row, so deleted appliances are still decrypted before they are
                    // dropped.
                    if (!vaDTO.IsDeleted)
                    {
                        virtualAppliances.Add(vaDTO);
                    }
                }

                return virtualAppliances;
            }
        }

        /// <summary>
        /// Translates db DTO objects to business DTO objects
        /// </summary>
        /// <param name="virtualAppDBDTO">Virtual Appliance DB DTO</param>
        /// <param name="virtualApplianceConnectionDBDTO">Virtual appliance connection DB DTO</param>
        /// <param name="bizDTO">Business DTO objects</param>
        private static void TranslateFromDbToBiz(DbVirtualApplianceDTO virtualAppDBDTO, List<DbVirtualApplianceConnectionDTO> virtualApplianceConnectionDBDTO, VirtualApplianceDTO bizDTO)
        {
            // Either null DTO returns silently and leaves bizDTO unchanged. The connection list
            // must be non-null, because it is enumerated below.
            if (virtualAppDBDTO == null)
                return;

            if (bizDTO == null)
                return;


            String shellPassword;
            try
            {
                // A null stored shell password becomes an empty string, which matches
                // TranslateFromBizToDB storing null for an empty password. A
                // CryptographicException is logged and also yields an empty string.
                shellPassword = (virtualAppDBDTO.ShellPassword == null) ? String.Empty : RepositoryPasswordEncryption.Decrypt(virtualAppDBDTO.ShellPassword);
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                shellPassword = string.Empty;
                Logger.Get().WriteError(ex.Message + " Decryption of password failed. Setting password to empty string.");
                Logger.Get().WriteError(ex);
            }

            bizDTO.IsDeleted = virtualAppDBDTO.IsDeleted;
            bizDTO.VirtualApplianceId = virtualAppDBDTO.VirtualApplianceId;
            bizDTO.VirtualApplianceUUID = virtualAppDBDTO.VirtualApplianceUUID;
            bizDTO.Name = virtualAppDBDTO.Name;
            bizDTO.ShellUser = virtualAppDBDTO.ShellUser;
            bizDTO.ShellPassword = shellPassword;
            // An empty override becomes null, the same rule TranslateFromBizToDB applies on the
            // way down.
            bizDTO.IPAddressOverride = String.IsNullOrEmpty(virtualAppDBDTO.IPAddressOverride) ? null : virtualAppDBDTO.IPAddressOverride;

            bizDTO.ClusterDefault = virtualAppDBDTO.ClusterDefault;

            try
            {
                // The root password goes to Decrypt without the null check used for the shell
                // password; only a CryptographicException is caught, which turns it into an empty
                // string.
                bizDTO.RootPassword = RepositoryPasswordEncryption.Decrypt(virtualAppDBDTO.RootPassword);
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                bizDTO.RootPassword = string.Empty;
                Logger.Get().WriteError(ex.Message + " Decryption of password failed. Setting password to empty string.");
                Logger.Get().WriteError(ex);
            }

            List<VirtualApplianceConnectionDTO> vaConnections = new List<VirtualApplianceConnectionDTO>();

            foreach (DbVirtualApplianceConnectionDTO db in virtualApplianceConnectionDBDTO)
            {
                // Only rows whose VirtualApplianceId equals this appliance's id are kept, so
                // callers may pass a one-appliance list or the whole table. Persistence state is
                // applied here from the same IsDeleted value that TranslateDBToBiz has already
                // used.
                if (db.VirtualApplianceId.Equals(virtualAppDBDTO.VirtualApplianceId))
                {
                    VirtualApplianceConnectionDTO odbj = TranslateDBToBiz(db);
                    DataManager.TranslatePersistenceStateFromDbToBiz(db.IsDeleted, odbj);
                    vaConnections.Add(odbj);
                }
            }

            // The connection list is replaced, not merged, so any connections already on bizDTO
            // are dropped.
            bizDTO.VAConnections = vaConnections;
            DataManager.TranslatePersistenceStateFromDbToBiz(virtualAppDBDTO.IsDeleted, bizDTO);
        }

        /// <summary>
        /// Translates business DTOBase to database DTOBase
        /// </summary>
        /// <param name="bizDto">Business DTOBase to translate from</param>
        /// <param name="virtualAppDBDTO">Database DTOBase to translate to</param>
        /// <param name="virtualAppConnectionDBDTO">Database connection DTOs to translate to</param>
        private static void TranslateFromBizToDB(VirtualApplianceDTO bizDto, out DbVirtualApplianceDTO virtualAppDBDTO, out List<DbVirtualApplianceConnectionDTO> virtualAppConnectionDBDTO)
        {
            // An empty or null shell password is stored as null rather than encrypted, while the
            // root password is always passed to Encrypt.
            virtualAppConnectionDBDTO = new List<DbVirtualApplianceConnectionDTO>();

            //encrypt password for storage if it's not null
            byte[] encryptedPassword = (!String.IsNullOrEmpty(bizDto.ShellPassword)) ? RepositoryPasswordEncryption.Encrypt(bizDto.ShellPassword) : null;

            //base table
            virtualAppDBDTO = new DbVirtualApplianceDTO()
            {
                IsDeleted = bizDto.IsDeleted,
                VirtualApplianceId = bizDto.VirtualApplianceId,
                VirtualApplianceUUID = bizDto.VirtualApplianceUUID,
                Name = bizDto.Name,
                ShellUser = bizDto.ShellUser,
                ShellPassword = encryptedPassword,
                RootPassword = RepositoryPasswordEncryption.Encrypt(bizDto.RootPassword),
                IPAddressOverride = String.IsNullOrEmpty(bizDto.IPAddressOverride) ? null : bizDto.IPAddressOverride,
                ClusterDefault = bizDto.ClusterDefault
            };

            // Copies the business DTO's persistence state onto the appliance row; each connection
            // row gets its own copy in the loop below.
            DataManager.TranslatePersistenceStateFromBizToDb(bizDto, virtualAppDBDTO);

            //table that is N:1 relationship to the base
            foreach (VirtualApplianceConnectionDTO s in bizDto.VAConnections)
            {
                // Each connection row takes IsDeleted and VirtualApplianceId from the parent
                // appliance; only HostName comes from the connection DTO itself.
                DbVirtualApplianceConnectionDTO vaConnection = new DbVirtualApplianceConnectionDTO()
                {
                    IsDeleted = bizDto.IsDeleted,
                    VirtualApplianceId = bizDto.VirtualApplianceId,
                    HostName = s.HostName
                };

                // Persistence state, unlike IsDeleted above, is copied from the connection DTO s.
                DataManager.TranslatePersistenceStateFromBizToDb(s, vaConnection);

                virtualAppConnectionDBDTO.Add(vaConnection);
            }
        }

        /// <summary>
        /// Translates from the Virtual Appliance DB DTO to the Virtual Appliance Connection Biz DTO
        /// </summary>
        /// <param name="vaConn">Virtual Application DB DTO</param>
        /// <returns>Virtual Appliance Connection Biz DTO object</returns>
        private static VirtualApplianceConnectionDTO TranslateDBToBiz(DbVirtualApplianceConnectionDTO vaConn)
        {
            // A null row yields null; the caller above adds the result to its list without
            // checking.
            if (vaConn == null)
                return null;

            VirtualApplianceConnectionDTO obj = new VirtualApplianceConnectionDTO()
            {
                IsDeleted = vaConn.IsDeleted,
                VirtualApplianceId = vaConn.VirtualApplianceId,
                HostName = vaConn.HostName
            };
            // The DTO is marked changed before its persistence state is translated from the row's
            // IsDeleted flag.
            obj.MarkChanged();
            DataManager.TranslatePersistenceStateFromDbToBiz(vaConn.IsDeleted, obj);

            return obj;
        }
    }
}
