/*
 * Keeps backup group DTOs in memory, keyed by their ID, and locks the one dictionary for each read
 * or write so several threads see a consistent map. Groups are inserted or replaced by
 * SaveBackupGroup and members are appended to stored groups. Readers get new lists of keys or
 * values, either as DTOs sorted by a comparer or turned into entities through the injected
 * factory.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    public class BackupGroupCache : IBackupGroupCache
    {
        #region Fields

        /// <summary>
        /// Used only by GetBackupGroupAsEntity, to turn each stored DTO into an entity.
        /// </summary>
        private readonly IBackupGroupFactory _backupGroupFactory;

        /// <summary>
        /// Keyed by BackupGroupDTO.ID, and also the lock object for every member below.
        /// </summary>
        private readonly Dictionary<System.Guid, BackupGroupDTO> _backupGroups =
            new Dictionary<System.Guid, BackupGroupDTO>();

        #endregion

        #region Ctor

        public BackupGroupCache(IBackupGroupFactory backupGroupFactory)
        {
            _backupGroupFactory = backupGroupFactory;
        }

        #endregion

        #region IBackupGroupCache Members

        public void RefreshBackupGroups()
        {
        }

        public int LoadedBackupGroupCount
        {
            get
            {
                lock (_backupGroups)
                {
                    return _backupGroups.Count;
                }
            }
        }

        /// <summary>
        /// Inserts or replaces by ID. Saving a DTO whose ID is already stored swaps in the new
        /// object and leaves the count unchanged, while a new ID raises the count by one.
        /// </summary>
        public void SaveBackupGroup(BackupGroupDTO dto)
        {
            lock (_backupGroups)
            {
                if (_backupGroups.ContainsKey(dto.ID))
                {
                    _backupGroups[dto.ID] = dto;
                }
                else
                {
                    _backupGroups.Add(dto.ID, dto);
                }
            }
        }

        /// <summary>
        /// An unknown key is ignored without error, and a member already in the group's Members
        /// list, as judged by Contains, is not added twice.
        /// </summary>
        public void AddBackupGroupMember(System.Guid key, BackupGroupMemberDTO dto)
        {
            lock (_backupGroups)
            {
                if (_backupGroups.ContainsKey(key))
                {
                    if (!_backupGroups[key].Members.Contains(dto))
                    {
                        _backupGroups[key].Members.Add(dto);
                    }
                }
            }
        }

        /// <summary>
        /// Only dto.ID is used to find the entry, so any DTO with that ID removes it, and a missing
        /// ID does nothing.
        /// </summary>
        public void RemoveBackupGroup(BackupGroupDTO dto)
        {
            lock (_backupGroups)
            {
                if (_backupGroups.ContainsKey(dto.ID))
                {
                    _backupGroups.Remove(dto.ID);
                }
            }
        }

        public BackupGroupDTO GetBackupGroupById(System.Guid bgID)
        {
            lock (_backupGroups)
            {
                // An unknown ID falls through to the null return below.
                if (_backupGroups.ContainsKey(bgID))
                {
                    return _backupGroups[bgID];
                }
            }
            return null;
        }

        public IList<IBackupGroupBE> GetBackupGroupAsEntity()
        {
            List<IBackupGroupBE> retVal = new List<IBackupGroupBE>();
            lock (_backupGroups)
            {
                if (_backupGroups.Count > 0)
                {
                    foreach (BackupGroupDTO dto in _backupGroups.Values)
                    {
                        // The factory runs while the lock is held, so other cache calls wait until
                        // every DTO is converted.
                        retVal.Add(_backupGroupFactory.CreateNewBackupGroup(dto));
                    }
                }
            }

            return retVal;
        }

        public IList<System.Guid> GetBackupGroupKeys()
        {
            // Copying the keys under the lock lets the caller enumerate them after release while
            // other threads change the cache.
            List<System.Guid> retVal = new List<System.Guid>();
            lock (_backupGroups)
            {
                foreach (System.Guid key in _backupGroups.Keys)
                {
                    retVal.Add(key);
                }
            }
            return retVal;
        }

        public List<BackupGroupDTO> GetAllBackupGroups(bool getOnlyClientVisible)
        {
            List<BackupGroupDTO> retVal = new List<BackupGroupDTO>();
            lock (_backupGroups)
            {
                if (_backupGroups.Count > 0)
                {
                    foreach (BackupGroupDTO dto in _backupGroups.Values)
                    {
                        // a backup group carries no visibility: every group is client visible
                        retVal.Add(dto);
                    }
                }
            }
            // Sorting works on the new list only, so it needs no lock and leaves the stored groups
            // untouched.
            retVal.Sort(new BackupGroupDTOComparer());
            return retVal;
        }

        public void ClearAll()
        {
            lock (_backupGroups)
            {
                _backupGroups.Clear();
            }
        }

        #endregion
    }
}
