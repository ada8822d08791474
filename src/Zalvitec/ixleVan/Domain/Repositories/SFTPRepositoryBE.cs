/*
 * Represents an SFTP repository as a business entity on top of RepositoryBE, with its state held
 * in an SFTPRepositoryDTO that the base class exposes as DTO. The shorter constructor creates an
 * empty SFTPRepositoryDTO and chains to the longer one, which passes everything on to the base.
 * Each property getter reads the DTO directly, and each setter calls SetProperty with the property
 * name only when the new value differs, so assigning the current value does nothing. Target path
 * building and the explicit IRepositoryBE members are delegated to the factory and the base class.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    public class SFTPRepositoryBE : RepositoryBE, ISFTPRepositoryBE
    {
        /// <summary>
        /// Used by Port when the DTO's nullable Port has no value; 22 is the standard SSH port.
        /// </summary>
        private const int DEFAULT_PORT = 22;

        #region Constructors

        /// <summary>
        /// Starts from a new, empty SFTPRepositoryDTO, so every property reads its default until it
        /// is set.
        /// </summary>
        protected internal SFTPRepositoryBE(
            ISavePointFactory savePointFactory,
            Zalvitec.ixleVan.Database.DataManager.Interface.IRepositoryDataManager repoData,
            Zalvitec.ixleVan.Database.DataManager.Interface.ISavePointDataManager savePointData,
            Zalvitec.ixleVan.Database.DataManager.Interface.IRepositoryFileCleanupDataManager repoFileCleanupData,
            Zalvitec.ixleVan.Facade.Interfaces.Common.ITargetPathFactory targetPathFactory,
            Zalvitec.ixleVan.Locks.Interfaces.ILockFactory lockFactory,
            Zalvitec.ixleVan.Locks.Interfaces.ILockDescriptorFactory lockDescriptorFactory,
            Zalvitec.Shell.Interfaces.IAdapterFactory adapterFactory,
            Zalvitec.ixleVan.Facade.Interfaces.Services.IRepositoryService repoManager) :
            this(new SFTPRepositoryDTO(), savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory,
                 lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        /// <summary>
        /// The DTO passed in becomes the state behind Port and Timeout, whose getters cast it to
        /// SFTPRepositoryDTO and throw InvalidCastException if the base holds another type.
        /// </summary>
        protected internal SFTPRepositoryBE(SFTPRepositoryDTO baseDTO,
            ISavePointFactory savePointFactory,
            Zalvitec.ixleVan.Database.DataManager.Interface.IRepositoryDataManager repoData,
            Zalvitec.ixleVan.Database.DataManager.Interface.ISavePointDataManager savePointData,
            Zalvitec.ixleVan.Database.DataManager.Interface.IRepositoryFileCleanupDataManager repoFileCleanupData,
            Zalvitec.ixleVan.Facade.Interfaces.Common.ITargetPathFactory targetPathFactory,
            Zalvitec.ixleVan.Locks.Interfaces.ILockFactory lockFactory,
            Zalvitec.ixleVan.Locks.Interfaces.ILockDescriptorFactory lockDescriptorFactory,
            Zalvitec.Shell.Interfaces.IAdapterFactory adapterFactory,
            Zalvitec.ixleVan.Facade.Interfaces.Services.IRepositoryService repoManager) :
            base(baseDTO, savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        #endregion

        public int Port
        {
            // A stored null reads as 22, so callers cannot tell a null port from an explicit 22
            // through this getter.
            get { return ((SFTPRepositoryDTO)(object)DTO).Port ?? DEFAULT_PORT; }
            set
            {
                // The comparison is between int? and int, so a null stored port differs from every
                // value, and setting 22 over null still calls SetProperty.
                if (((SFTPRepositoryDTO)(object)DTO).Port != value)
                {
                    SetProperty("Port", value);
                }
            }
        }

        public short Timeout
        {
            // No default is applied here: the getter returns whatever Timeout value the DTO holds.
            get { return ((SFTPRepositoryDTO)(object)DTO).Timeout; }
            set
            {
                if (((SFTPRepositoryDTO)(object)DTO).Timeout != value)
                {
                    SetProperty("Timeout", value);
                }
            }
        }
        public string TargetDirectory
        {
            // No cast is needed because TargetDirectory is read through the base DTO type.
            get { return DTO.TargetDirectory; }
            set
            {
                // String != is an ordinal, case-sensitive comparison, so a change that only alters
                // letter case still goes through SetProperty.
                if (DTO.TargetDirectory != value)
                {
                    SetProperty("TargetDirectory", value);
                }
            }
        }

        public override ITargetPath BuildTargetPath()
        {
            // Passes this entity itself, not its DTO, to the target path factory.
            return TargetPathFactory.BuildTargetPath(this);
        }

        #region RepositoryNBE SyncRoot Overrides

        /// <summary>
        /// These explicit interface members forward to the base members, so callers holding an
        /// IRepositoryBE see the values the base class computes.
        /// </summary>
        Type IRepositoryBE.DTOType
        {
            get { return base.DTOType; }
        }

        bool IRepositoryBE.IsEmpty
        {
            get
            {
                return base.IsEmpty;
            }
        }

        object IRepositoryBE.SyncRoot
        {
            get { return base.SyncRoot; }
        }

        #endregion RepositoryNBE Overrides
    }
}
