/*
 * Business entity for a named backup group that wraps a BackupGroupDTO and writes it through an
 * IBackupGroupDataManager on Save. The name setter routes changes through SetProperty. Members are
 * exposed read-only over a private list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Domain.Jobs
{

    public class BackupGroupBE : BusinessEntity<BackupGroupDTO>, IBackupGroupBE
    {
        #region Fields

        private bool _isDisposed = false;
        private readonly IBackupGroupDataManager _backupGroupData;

        /// <summary>
        /// Backing list for Members. No code shown here adds to it, so Members stays empty unless
        /// something else fills it.
        /// </summary>
        private readonly List<BackupGroupMemberDTO> _members = new List<BackupGroupMemberDTO>();
        #endregion


        #region Ctor/Dispose

        internal BackupGroupBE(BackupGroupDTO dto, IBackupGroupDataManager backupGroupData) : base(dto)
        {
            // The DTO is flagged as changed the moment the entity wraps it, whether it was newly
            // built or loaded.
            dto.MarkChanged();
            _backupGroupData = backupGroupData;
        }


        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(true);
        }

        public void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {

                }
            }
            // The flag is set on every call, so repeated Dispose calls skip the inner block.
            _isDisposed = true;
        }


        #endregion

        #region Properties


        #region Interface IBackupGroupBE

        public Guid BackupGroupID
        {
            get { return DTO.ID; }
        }

        public String BackupGroupName
        {
            get { return DTO.BackupGroupName; }
            set
            {
                // Assigning the current name does nothing; only a different value goes through
                // SetProperty.
                if (DTO.BackupGroupName != value)
                {
                    SetProperty("BackupGroupName", value);
                }
            }
        }

        public ReadOnlyCollection<BackupGroupMemberDTO> Members
        {
            get
            {
                // AsReadOnly returns a wrapper over the live list, not a snapshot, so later
                // changes to _members show through it.
                return _members.AsReadOnly();
            }
        }

        #endregion
        #endregion


        #region Methods

        public override void Save()
        {
            // The base entity's save logic runs first, then the DTO is written through the data
            // manager.
            base.Save();
            _backupGroupData.Save(DTO);
        }

        public override string ToString()
        {
            // Uses the DTO's own text form.
            return DTO.ToString();
        }
        #endregion

        #region Events
        #endregion
    }
}
