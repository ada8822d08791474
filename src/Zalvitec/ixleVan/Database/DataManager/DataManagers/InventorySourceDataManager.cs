/*
 * Maps inventory source connections between business DTOs and database rows, and reads and writes
 * them through InventorySourceConnectionSqlDAO. Each public method opens its own DAO in a using
 * block, so no connection state is held between calls. Reads choose HostConnectionDTO,
 * PhysicalMachineConnectionDTO or VcConnectionDTO from the row's InventorySourceConnectionTypeId.
 * Writes derive that id from the business object's runtime type. Save translates the business
 * object to a row, saves the row, then copies fields from it back onto the caller's object.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    /// <summary>
    /// The translate helpers are static and work only on their arguments, so the class keeps no
    /// state beyond what the constructor hands to DataManager.
    /// </summary>
    internal class InventorySourceDataManager : DataManager, IInventorySourceDataManager
    {
        /// <summary>
        /// The database passed here goes to the base class; the DAOs created below are built
        /// without arguments and do not receive it.
        /// </summary>
        public InventorySourceDataManager(SqlDatabase ixleVanMainDatabase) : base(ixleVanMainDatabase) { }
        
        #region Public Methods

        public void Save(WebServiceConnectionDTO bizDTO)
        {
            using (var dao = new InventorySourceConnectionSqlDAO())
            {
                InventorySourceConnectionDTO dbDTO;
                // The row's type id is set here from bizDTO's runtime type, and that id is what
                // the branches below test.
                TranslateFromBizToDb(bizDTO, out dbDTO);
                dao.Save(dbDTO);
                // Because the id came from the runtime type, each cast below matches the object it
                // was derived from; for example, a HostConnectionDTO is written as EsxHost and
                // cast back to HostConnectionDTO.
                if (dbDTO.InventorySourceConnectionTypeId == (byte) InventorySourceTypes.EsxHost)
                {
                    // The host update keeps the caller's existing encrypted passwords wherever the
                    // saved row holds null.
                    TranslateUpdateFromDbToBiz(dbDTO, (HostConnectionDTO) bizDTO);                    
                }
                else if(dbDTO.InventorySourceConnectionTypeId == (byte) InventorySourceTypes.PhysicalMachine)
                {
                    TranslateUpdateFromDbToBiz(dbDTO, (PhysicalMachineConnectionDTO) bizDTO);
                }
                else
                {
                    // Any other type, such as VirtualCenter, gets only the deleted flag and the
                    // web service credentials copied back.
                    TranslateUpdateFromDbToBiz(dbDTO, bizDTO);
                }                
            }
        }

        /// <summary>
        /// Returns null when no row has this id. Deleted rows are not filtered, so a deleted
        /// connection still reports its type.
        /// </summary>
        public InventorySourceTypes? GetInventorySourceType(Guid inventorySourceConnectionId)
        {
            using (var dao = new InventorySourceConnectionSqlDAO())
            {
                var item = dao.SelectByInventorySourceConnectionId(inventorySourceConnectionId);
                if (item != null)
                {
                    // The byte column is widened to int before the enum cast. A value that matches
                    // no enum member still casts without error.
                    return (InventorySourceTypes)(int)item.InventorySourceConnectionTypeId;
                }                
            }

            return null;
        }

        public ConnectionDTO GetInventorySource(Guid key)
        {
            using (var dao = new InventorySourceConnectionSqlDAO())
            {
                InventorySourceConnectionDTO dbDTO = dao.SelectByInventorySourceConnectionId(key);
                // A missing id returns null. IsDeleted is not checked, so deleted connections are
                // still returned.
                if (dbDTO == null) return null;

                if (dbDTO.InventorySourceConnectionTypeId == (byte)InventorySourceTypes.EsxHost)
                {
                    HostConnectionDTO bizDTO;
                    TranslateFromDbToBiz(dbDTO, out bizDTO);
                    return bizDTO;
                }
                if (dbDTO.InventorySourceConnectionTypeId == (byte)InventorySourceTypes.PhysicalMachine)
                {
                    PhysicalMachineConnectionDTO bizDTO;
                    TranslateFromDbToBiz(dbDTO, out bizDTO);
                    return bizDTO;
                }

                // Every id other than EsxHost and PhysicalMachine ends here. The VC translation
                // yields null for HyperV, so a HyperV row returns null just as a missing id does.
                VcConnectionDTO vcDTO;
                TranslateFromDbToBiz(dbDTO, out vcDTO);
                return vcDTO;
            }
        }

        /// <summary>
        /// Returns null only when the DAO returns null; no matching rows gives an empty list.
        /// Unlike GetInventorySources, deleted rows are included.
        /// </summary>
        public List<ConnectionDTO> GetInventorySource(string connectionAddress)
        {
            using (var dao = new InventorySourceConnectionSqlDAO())
            {
                var dbDTOList = dao.SelectByInventorySourceConnectionAddress(connectionAddress);
                if (dbDTOList == null) return null;
                var connectionList = new List<ConnectionDTO>();

                foreach (var dbDTO in dbDTOList)
                {
                    // The switch uses the same type dispatch as the single-id lookup, applied once
                    // per row.
                    switch ((InventorySourceTypes)dbDTO.InventorySourceConnectionTypeId)
                    {
                        case InventorySourceTypes.EsxHost:
                            {
                                HostConnectionDTO bizConnectionDto;
                                TranslateFromDbToBiz(dbDTO, out bizConnectionDto);
                                connectionList.Add(bizConnectionDto);
                            }
                            break;

                        case InventorySourceTypes.PhysicalMachine:
                            {
                                PhysicalMachineConnectionDTO bizConnectionDto;
                                TranslateFromDbToBiz(dbDTO, out bizConnectionDto);
                                connectionList.Add(bizConnectionDto);
                            }
                            break;

                        default:
                            {
                                VcConnectionDTO vcConnectionDto;
                                TranslateFromDbToBiz(dbDTO, out vcConnectionDto);
                                // HyperV rows come back null from the VC translation and are left
                                // out, so the list can be shorter than dbDTOList. For example,
                                // rows typed EsxHost, HyperV and VirtualCenter give two entries.
                                if (vcConnectionDto != null)
                                {
                                    connectionList.Add(vcConnectionDto);
                                }
                            }
                            break;
                    }
                }

                return connectionList;
            }
        }

        /// <summary>
        /// Uses the same mapping as the address lookup, but reads every row and skips any with
        /// IsDeleted set. A null DAO result returns null rather than an empty list.
        /// </summary>
        public List<ConnectionDTO> GetInventorySources()
        {
            using (var dao = new InventorySourceConnectionSqlDAO())
            {
                var dbDTOList = dao.SelectAll();
                if (dbDTOList == null) return null;
                var connectionList = new List<ConnectionDTO>();

                foreach (var dbDTO in dbDTOList)
                {
                    if (!dbDTO.IsDeleted)
                    {
                        switch ((InventorySourceTypes)dbDTO.InventorySourceConnectionTypeId)
                        {
                            case InventorySourceTypes.EsxHost:
                            {
                                HostConnectionDTO bizConnectionDto;
                                TranslateFromDbToBiz(dbDTO, out bizConnectionDto);
                                connectionList.Add(bizConnectionDto);
                            }
                            break;

                            case InventorySourceTypes.PhysicalMachine:
                            {
                                PhysicalMachineConnectionDTO bizConnectionDto;
                                TranslateFromDbToBiz(dbDTO, out bizConnectionDto);
                                connectionList.Add(bizConnectionDto);
                            }
                            break;

                            default:
                            {
                                VcConnectionDTO vcConnectionDto;
                                TranslateFromDbToBiz(dbDTO, out vcConnectionDto);
                                if (vcConnectionDto != null)
                                {
                                    connectionList.Add(vcConnectionDto);
                                }
                            }
                            break;
                        }
                    }
                }

                return connectionList;
            }
        }

        #endregion

        #region Translate

        /// <summary>
        /// Refreshes a host DTO in place from the saved row. User names, ports and the deleted flag
        /// are always overwritten. Passwords are copied only when the row has one, so a null column
        /// leaves the object's current encrypted value. SshPort and ApiPort must have values,
        /// because Nullable.Value throws InvalidOperationException when empty.
        /// </summary>
        private static void TranslateUpdateFromDbToBiz(InventorySourceConnectionDTO fromDbInventorySourceDTO, HostConnectionDTO toBizInventorySourceDTO)
        {
            toBizInventorySourceDTO.IsDeleted = fromDbInventorySourceDTO.IsDeleted;
            toBizInventorySourceDTO.SshCredentials.User = fromDbInventorySourceDTO.SshUserName;
            
            if (fromDbInventorySourceDTO.RootPassword != null)
            {
                toBizInventorySourceDTO.SshCredentials.EncryptedRootPassword = fromDbInventorySourceDTO.RootPassword;
            }

            if (fromDbInventorySourceDTO.SshPassword != null)
            {
                toBizInventorySourceDTO.SshCredentials.EncryptedPassword = fromDbInventorySourceDTO.SshPassword;
            }

            toBizInventorySourceDTO.SshCredentials.Port = fromDbInventorySourceDTO.SshPort.Value;
            toBizInventorySourceDTO.WebServiceCredentials.User = fromDbInventorySourceDTO.ApiUserName;

            if (fromDbInventorySourceDTO.ApiPassword != null)
            {
                toBizInventorySourceDTO.WebServiceCredentials.EncryptedPassword = fromDbInventorySourceDTO.ApiPassword;
            }

            toBizInventorySourceDTO.WebServiceCredentials.Port = fromDbInventorySourceDTO.ApiPort.Value;

            TranslatePersistenceStateFromDbToBiz(fromDbInventorySourceDTO.IsDeleted, toBizInventorySourceDTO);
        }

        
        /// <summary>
        /// Unlike the host overload, this copies ApiPassword even when it is null, which replaces
        /// the object's encrypted password. ApiPort must have a value.
        /// </summary>
        private static void TranslateUpdateFromDbToBiz(InventorySourceConnectionDTO fromDbInventorySourceDTO, WebServiceConnectionDTO toBizInventorySourceDTO)
        {
            toBizInventorySourceDTO.IsDeleted = fromDbInventorySourceDTO.IsDeleted;
            toBizInventorySourceDTO.WebServiceCredentials.User = fromDbInventorySourceDTO.ApiUserName;
            toBizInventorySourceDTO.WebServiceCredentials.EncryptedPassword = fromDbInventorySourceDTO.ApiPassword;
            toBizInventorySourceDTO.WebServiceCredentials.Port = fromDbInventorySourceDTO.ApiPort.Value;            
            TranslatePersistenceStateFromDbToBiz(fromDbInventorySourceDTO.IsDeleted, toBizInventorySourceDTO);
        }        
        

        /// <summary>
        /// Builds a new HostConnectionDTO from a row. The SSH credentials constructor that takes a
        /// root password is used only when RootPassword is non-null; otherwise the overload without
        /// it is used. Both ports are read through .Value and so must be set.
        /// </summary>
        private static void TranslateFromDbToBiz(InventorySourceConnectionDTO fromDbInventorySourceDTO, out HostConnectionDTO toBizInventorySourceDTO)
        {
            var webServiceCredentialsDTO = new WebServiceCredentialsDTO(fromDbInventorySourceDTO.ApiUserName, fromDbInventorySourceDTO.ApiPassword, 1, fromDbInventorySourceDTO.ApiPort.Value);
            SshCredentialsDTO sshCredentialsDTO;
            if (fromDbInventorySourceDTO.RootPassword != null)
            {
                sshCredentialsDTO = new SshCredentialsDTO(fromDbInventorySourceDTO.SshUserName, fromDbInventorySourceDTO.SshPassword, fromDbInventorySourceDTO.RootPassword, 1, fromDbInventorySourceDTO.SshPort.Value);    
            }
            else
            {
                sshCredentialsDTO = new SshCredentialsDTO(fromDbInventorySourceDTO.SshUserName, fromDbInventorySourceDTO.SshPassword, 1, fromDbInventorySourceDTO.SshPort.Value);    
            }
            
            var bizInventorySourceDTO = new HostConnectionDTO(fromDbInventorySourceDTO.Address, sshCredentialsDTO, webServiceCredentialsDTO)
            {
                ID = fromDbInventorySourceDTO.InventorySourceConnectionId, 
                IsDeleted = fromDbInventorySourceDTO.IsDeleted
            };

            // C# requires an out parameter to be assigned before it is read, so it is set before
            // being passed to TranslatePersistenceStateFromDbToBiz.
            toBizInventorySourceDTO = bizInventorySourceDTO;
            TranslatePersistenceStateFromDbToBiz(fromDbInventorySourceDTO.IsDeleted, toBizInventorySourceDTO);            
        }

        /// <summary>
        /// Receives every type id that is neither EsxHost nor PhysicalMachine. It returns null for
        /// HyperV so callers can skip or return nothing for those rows. Only web service
        /// credentials are carried over; SSH columns and AgentInstallDir are ignored.
        /// </summary>
        private static void TranslateFromDbToBiz(InventorySourceConnectionDTO fromDbInventorySourceDTO, out VcConnectionDTO toBizInventorySourceDTO)
        {
            if(fromDbInventorySourceDTO.InventorySourceConnectionTypeId == (byte) InventorySourceTypes.HyperV)
            {
                toBizInventorySourceDTO = null;
                return;
            }

            var webServiceCredentialsDTO = new WebServiceCredentialsDTO(fromDbInventorySourceDTO.ApiUserName, fromDbInventorySourceDTO.ApiPassword, 
                1, fromDbInventorySourceDTO.ApiPort.Value);            
            var bizInventorySourceDTO = new VcConnectionDTO(fromDbInventorySourceDTO.Address, webServiceCredentialsDTO)
            {
                ID = fromDbInventorySourceDTO.InventorySourceConnectionId, 
                IsDeleted = fromDbInventorySourceDTO.IsDeleted
            };

            toBizInventorySourceDTO = bizInventorySourceDTO;
            TranslatePersistenceStateFromDbToBiz(fromDbInventorySourceDTO.IsDeleted, toBizInventorySourceDTO);    
        }

        /// <summary>
        /// Builds a physical machine DTO from the web service credentials, ID, deleted flag and
        /// AgentInstallDir. SSH and root password columns are not read.
        /// </summary>
        private static void TranslateFromDbToBiz(InventorySourceConnectionDTO fromDbInventorySourceDTO, out PhysicalMachineConnectionDTO toBizInventorySourceDTO)
        {
            if (fromDbInventorySourceDTO.InventorySourceConnectionTypeId == (byte)InventorySourceTypes.HyperV)
            {
                toBizInventorySourceDTO = null;
                return;
            }

            var webServiceCredentialsDTO = new WebServiceCredentialsDTO(fromDbInventorySourceDTO.ApiUserName, fromDbInventorySourceDTO.ApiPassword,
                1, fromDbInventorySourceDTO.ApiPort.Value);
            var bizInventorySourceDTO = new PhysicalMachineConnectionDTO(fromDbInventorySourceDTO.Address, webServiceCredentialsDTO)
            {
                ID = fromDbInventorySourceDTO.InventorySourceConnectionId,
                IsDeleted = fromDbInventorySourceDTO.IsDeleted,
                AgentInstallDir = fromDbInventorySourceDTO.AgentInstallDir,
            };

            toBizInventorySourceDTO = bizInventorySourceDTO;
            TranslatePersistenceStateFromDbToBiz(fromDbInventorySourceDTO.IsDeleted, toBizInventorySourceDTO);
        }

        /// <summary>
        /// Every row starts as VirtualCenter with the shared web service fields, then the
        /// runtime-type checks below may change its type id and add columns. A plain
        /// WebServiceConnectionDTO therefore keeps VirtualCenter, and this method never writes
        /// HyperV.
        /// </summary>
        private static void TranslateFromBizToDb(WebServiceConnectionDTO fromBizInventorySourceDTO, out InventorySourceConnectionDTO toDbInventorySourceConnectionDTO)
        {
            toDbInventorySourceConnectionDTO = new InventorySourceConnectionDTO
                {
                    InventorySourceConnectionId = fromBizInventorySourceDTO.ID,
                    UpdatedDate = DateTime.Now,
                    CreatedDate = DateTime.Now,
                    InventorySourceConnectionTypeId = ((byte)InventorySourceTypes.VirtualCenter),
                    Address = fromBizInventorySourceDTO.Host,
                    IsDeleted = fromBizInventorySourceDTO.IsDeleted,
                    ApiUserName = fromBizInventorySourceDTO.WebServiceCredentials.User,
                    ApiPassword = fromBizInventorySourceDTO.WebServiceCredentials.EncryptedPassword,
                    ApiPort = fromBizInventorySourceDTO.WebServiceCredentials.Port
                };


            // A HostConnectionDTO becomes EsxHost and also fills the SSH user, password, port and
            // root password columns. The API fields are reassigned from the same credential
            // object, so their values do not change.
            var hostConnectionDTO = fromBizInventorySourceDTO as HostConnectionDTO;
            if (hostConnectionDTO != null)
            {
                toDbInventorySourceConnectionDTO.InventorySourceConnectionTypeId = ((byte)InventorySourceTypes.EsxHost);
                toDbInventorySourceConnectionDTO.ApiUserName = hostConnectionDTO.WebServiceCredentials.User;
                toDbInventorySourceConnectionDTO.ApiPassword = hostConnectionDTO.WebServiceCredentials.EncryptedPassword;
                toDbInventorySourceConnectionDTO.ApiPort = hostConnectionDTO.WebServiceCredentials.Port;

                toDbInventorySourceConnectionDTO.SshUserName = hostConnectionDTO.SshCredentials.User;
                toDbInventorySourceConnectionDTO.SshPassword = hostConnectionDTO.SshCredentials.EncryptedPassword;
                toDbInventorySourceConnectionDTO.SshPort = hostConnectionDTO.SshCredentials.Port;
                toDbInventorySourceConnectionDTO.RootPassword = hostConnectionDTO.SshCredentials.EncryptedRootPassword;
            }

            // This check runs after the host check. If an object passed both casts, the
            // PhysicalMachine id would be the one kept, along with any SSH columns the host branch
            // filled.
            var physicalMachineConnectionDTO = fromBizInventorySourceDTO as PhysicalMachineConnectionDTO;
            if (physicalMachineConnectionDTO != null)
            {
                toDbInventorySourceConnectionDTO.InventorySourceConnectionTypeId = ((byte)InventorySourceTypes.PhysicalMachine);
                toDbInventorySourceConnectionDTO.AgentInstallDir = physicalMachineConnectionDTO.AgentInstallDir;
            }

            TranslatePersistenceStateFromBizToDb(fromBizInventorySourceDTO, toDbInventorySourceConnectionDTO);            
        }


        #endregion
    }
}
