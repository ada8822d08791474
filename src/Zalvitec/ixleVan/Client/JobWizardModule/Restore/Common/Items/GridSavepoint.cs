/*
 * Shows one SavePointDTO as a grid row, with ColumnHeader attributes on the properties that appear
 * as columns. Each read-only property derives its text from the DTO. Check is a local flag, and
 * GridRootSavepoint overrides it with its own field.
 */
using System;
using System.IO;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items
{
    public class GridSavepoint
    {
        private bool _check = false;

        public GridSavepoint(SavePointDTO spDTO)
        {
            DTO = spDTO;
        }

        public SavePointDTO DTO { get; set; }

        public virtual bool Check
        {
            get { return _check; }
            set { _check = value; }
        }

        [ColumnHeader("Machine", 1, 100)]
        public string Name
        {
            get { return DTO.MachineName; }
        }

        [ColumnHeader("Original Size (MB)", 2, 100)]
        public string Original
        {
            // Adds a unit to the size, so 2048 becomes 2048 MB.
            get { return DTO.SizeInMbOriginal + " MB"; }
        }

        [ColumnHeader("Created On", 3, 130)]
        public DateTime Started
        {
            get { return DTO.StartTime; }
        }

        [ColumnHeader("Type", 4, 70)]
        public string SpaceSavingTechTypeID
        {
            get
            {
                SpaceSavingTechnologyTypes ssTechTypeId = DTO.SpaceSavingTechTypeID;
                // A savepoint with no space-saving technology shows the localized Full text; any
                // other type uses its Localize extension.
                return ssTechTypeId == SpaceSavingTechnologyTypes.None 
                  ? ixleVanCommonStrings.Full
                  : DTO.SpaceSavingTechTypeID.Localize();
            }
        }

        [ColumnHeader("Source Host", 5, 100)]
        public string Repository
        {
            get { return DTO.InventorySourceName; }
        }

        [ColumnHeader("Location", 6, 100)]
        public string SavePointLocation
        {
            // Gives the directory part of the file path, so a file under D:\Backups gives
            // D:\Backups. A null FileName gives null.
            get { return Path.GetDirectoryName(DTO.FileName); }
        }

        public string ID
        {
            // Returns the ID as a string; it has no column header.
            get { return DTO.ID.ToString(); }
        }
    }
}
