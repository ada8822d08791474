/*
 * Saves and loads backup groups and their members by translating between business-layer DTOs and
 * database DTOs. Save turns one business group into a group row plus member rows and writes them
 * in one transaction on the shared main database. It then refreshes the same business object from
 * those rows. GetGroup and GetAllGroups read through the group and member DAOs and build new
 * business objects with the same database-to-business translation, which also sets each object's
 * change state through the DataManager helpers.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Common.DTO;
using Zalvitec.Common.Exceptions;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataManager.Interface;

#endregion

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    using Interface;
    internal class BackupGroupDataManager : DataManager, IBackupGroupDataManager
    {
        public BackupGroupDataManager(SqlDatabase ixleVanMainDatabase) : base(ixleVanMainDatabase)
        {

        }
        /// <summary>
        /// The caller's bizDto is both input and output: after a successful commit its ID, name,
        /// physical flag, members and change states are overwritten from the written database DTOs.
        /// </summary>
        public void Save(Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO bizDto)
        {
            using (BackupGroupSqlDAO groupDAO = new BackupGroupSqlDAO())
            {
                using (BackupGroupMemberSqlDAO groupMemberDAO = new BackupGroupMemberSqlDAO())
                {
                    BackupGroupDTO groupDBDTO;
                    List<BackupGroupMemberDTO> groupMembersDBDTO;
                    // Translation runs before the transaction is opened, so a business state that
                    // the base helper rejects (Empty or Deleted) throws before anything is
                    // written.
                    TranslateBizToDB(bizDto, out groupDBDTO, out groupMembersDBDTO);
                    try
                    {
                        // Group and members are written inside one transaction, group first, so
                        // they are committed together or not at all.
                        MainDatabase.BeginTransaction();
                        groupDAO.Save(groupDBDTO);
                        groupMemberDAO.Save(groupMembersDBDTO);
                        MainDatabase.CommitTransaction();
                    }
                    catch (RollbackTransactionException)
                    {
                        // This exception is rethrown as is, without the RollbackTransaction call
                        // made for other failures.
                        throw;	
                    }
                    catch (Exception)
                    {
                        // Any other failure rolls the transaction back before rethrowing, and the
                        // business object is left unrefreshed.
                        MainDatabase.RollbackTransaction();
                        throw;
                    }

                    // Members flagged deleted are dropped from the refreshed list, but a deleted
                    // group itself is still translated and comes back marked ToBeDeleted.
                    groupMembersDBDTO = groupMembersDBDTO.Where(x => !x.IsDeleted).ToList();
                    TranslateDBToBiz(groupDBDTO, groupMembersDBDTO, bizDto);
                }
            }
        }

        /// <summary>
        /// Starts from an empty-ID business object that the translation fills in. Unlike
        /// GetAllGroups, deleted members are not filtered here; they come back marked ToBeDeleted.
        /// </summary>
        public Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO GetGroup(Guid key)
        {
            Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO bizDto = new Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO(Guid.Empty);
            using (BackupGroupSqlDAO groupDAO = new BackupGroupSqlDAO())
            {
                using (BackupGroupMemberSqlDAO groupMemberDAO = new BackupGroupMemberSqlDAO())
                {
                    BackupGroupDTO groupDBDTO = groupDAO.SelectByBackupGroupId(key);
                    // Members are looked up by the ID on the loaded group row, not by the key
                    // passed in.
                    List<BackupGroupMemberDTO> groupMembersDBDTO = groupMemberDAO.SelectByBackupGroupId(groupDBDTO.BackupGroupId);
                    TranslateDBToBiz(groupDBDTO, groupMembersDBDTO, bizDto);
                }
            }
            return bizDto;
        }

        public List<Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO> GetAllGroups()
        {
            List<Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO> returnList = new List<Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO>();

            using (BackupGroupSqlDAO groupDAO = new BackupGroupSqlDAO())
            {
                using (BackupGroupMemberSqlDAO groupMemberDAO = new BackupGroupMemberSqlDAO())
                {
                    // Both tables are read in full once, and members are matched to groups in
                    // memory below.
                    List<BackupGroupDTO> allGroups = groupDAO.SelectAll();
                    List<BackupGroupMemberDTO> groupMembersDBDTO = groupMemberDAO.SelectAll();

                    // Groups flagged deleted and rows with an empty ID are skipped, so neither
                    // appears in the result.
                    foreach (BackupGroupDTO groupDBDTO in allGroups.Where(x => !x.IsDeleted))
                    {
                        if (groupDBDTO.BackupGroupId != Guid.Empty)
                        {
                            Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO bizDto = new Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO(Guid.Empty);
                            BackupGroupDTO localGroup = groupDBDTO;
                            // Each group scans the whole member list. For example, 3 groups and 10
                            // members give 30 comparisons, keeping only live members of that
                            // group.
                            TranslateDBToBiz(groupDBDTO, groupMembersDBDTO.Where(x => x.BackupGroupId == localGroup.BackupGroupId && !x.IsDeleted).ToList(), bizDto);
                            returnList.Add(bizDto);
                        }
                    }
                }
            }
            return returnList;
        }
        /// <summary>
        /// A null group leaves bizDTO untouched. Otherwise the member list is cleared and rebuilt,
        /// so members not in the given rows are removed.
        /// </summary>
        private static void TranslateDBToBiz(BackupGroupDTO group, IEnumerable<BackupGroupMemberDTO> members, Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO bizDTO)
        {
            if (group == null)
                return;
            bizDTO.ID = group.BackupGroupId;
            bizDTO.BackupGroupName = group.BackupGroupName;
            bizDTO.IsPhysicalGroup = group.PhysicalGroup;
            bizDTO.Members.Clear();
            foreach (BackupGroupMemberDTO dto in members)
            {
                Zalvitec.ixleVan.Facade.Jobs.BackupGroupMemberDTO bgmDTO = TranslateDBToBiz(dto);
                bizDTO.Members.Add(bgmDTO);
                // The member's state is applied again after it is added. The group's own state is
                // set last, after all members.
                TranslatePersistenceStateFromDbToBiz(dto.IsDeleted, bgmDTO);
            }
            TranslatePersistenceStateFromDbToBiz(group.IsDeleted, bizDTO);
        }
        private static Zalvitec.ixleVan.Facade.Jobs.BackupGroupMemberDTO TranslateDBToBiz(BackupGroupMemberDTO member)
        {
            if (member == null)
                return null;

            
            Zalvitec.ixleVan.Facade.Jobs.BackupGroupMemberDTO ret = new Zalvitec.ixleVan.Facade.Jobs.BackupGroupMemberDTO(member.BackupGroupMemberId)
            {
                InvNodeRefID = member.InventoryNodeVirtualizationObjectId,
                InvSrcConnID = member.InventorySourceConnectionId,
                NodeName = member.NodeName
            };
            
            TranslatePersistenceStateFromDbToBiz(member.IsDeleted, ret);
            
            return ret;
        }
        /// <summary>
        /// Each member row takes the business group's ID as its BackupGroupId, so members are
        /// always tied to the group being saved.
        /// </summary>
        private static void TranslateBizToDB(Zalvitec.ixleVan.Facade.Jobs.BackupGroupDTO bizDto, out BackupGroupDTO groupDBDTO, out List<BackupGroupMemberDTO> groupMembersDBDTO)
        {
            groupDBDTO = new BackupGroupDTO();
            groupMembersDBDTO = new List<BackupGroupMemberDTO>();

            groupDBDTO.BackupGroupId = bizDto.ID;
            groupDBDTO.PhysicalGroup = bizDto.IsPhysicalGroup;
            groupDBDTO.BackupGroupName = bizDto.BackupGroupName;
            TranslatePersistenceStateFromBizToDb(bizDto, groupDBDTO);

            foreach (Zalvitec.ixleVan.Facade.Jobs.BackupGroupMemberDTO bizMemberDTO in bizDto.Members)
            {
                BackupGroupMemberDTO groupMemberDBDTO = new BackupGroupMemberDTO()
                                                          {
                                                              InventoryNodeVirtualizationObjectId = bizMemberDTO.InvNodeRefID,
                                                              InventorySourceConnectionId = bizMemberDTO.InvSrcConnID,
                                                              NodeName = bizMemberDTO.NodeName,
                                                              BackupGroupId = bizDto.ID,
                                                              BackupGroupMemberId = bizMemberDTO.ID
                                                          };
                TranslatePersistenceStateFromBizToDb(bizMemberDTO, groupMemberDBDTO);
                groupMembersDBDTO.Add(groupMemberDBDTO);
            }
        }
    }

}
