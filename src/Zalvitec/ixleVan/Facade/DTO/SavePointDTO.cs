/*
 * Abstract record of one save point, with repository, timing, size and source details. Subclasses
 * supply MachineID from their own identifier. Child save points sit in a list that stays null
 * until assigned. Validation attributes require non-empty inventory source and machine names.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public abstract class SavePointDTO : DTOBase
    {
        private SavePointTypes _savePointType;
        /// <summary>
        /// Has no initializer, so Children is null until set; the ToString methods of the
        /// subclasses check for this.
        /// </summary>
        private IList<SavePointDTO> _children;

        /// <summary>
        /// The virtual subclass returns VMUUID here.
        /// </summary>
        public abstract string MachineID { get; }

        public SavePointDTO(Guid id)
            : base(id)
        {
        }

        public SavePointDTO()
            : base()
        {
        }

        public IList<SavePointDTO> Children
        {
            get { return _children; }
            set { _children = value; }
        }

        public Guid? RootSavePointID { get; set; }
        public Guid? OriginalSavepointID { get; set; }
        public Guid RepositoryID { get; set; }
        public string RepositoryName { get; set; }
        public Guid? SourceBackUpTaskID { get; set; }
        public SpaceSavingTechnologyTypes SpaceSavingTechTypeID { get; set; }

        public SavePointTypes SavePointTypeID
        {
            get { return _savePointType; }
            set { _savePointType = value; }
        }

        public string FileName { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int SizeInMbOriginal { get; set; }
        public int SizeInMbStored { get; set; }
        public Guid? InventorySourceConnectionID { get; set; }

        /// <summary>
        /// Lower bound 1 inclusive and upper bound ignored, so any string of length one or more
        /// passes.
        /// </summary>
        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore, MessageTemplate = "Inventory Source name is required.")]
        public string InventorySourceName { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore, MessageTemplate = "VM name is required.")]
        public string MachineName { get; set; }

        public bool IsDeleted { get; set; }

        public ManifestFileDTO ManifestFileDTO { get; set; }
        public InventorySourceTypes InventorySourceType { get; set; }

        public bool HasCatalogData { get; set; }
    }
}
