/*
 * Wraps save-point DTOs as grid rows. SavePointItem exposes DTO fields through ColumnHeader-tagged
 * properties and computes throughput. It raises PropertyChanged with an empty name when its DTO is
 * replaced or its catalog flag changes, meaning every property may have changed. Both DTO-taking
 * constructors replace a null or Guid.Empty root save-point ID with the save point's own ID,
 * writing into the caller's DTO object. SavePointItemBindingList builds items from DTO lists and
 * removes items whose save-point ID matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Items
{
    public class SavePointItem : INotifyPropertyChanged
    {
        #region Constants
        private const string HOSTNAME_CAPTION = "HostName";
        private const string REPONAME_CAPTION = "RepositoryName";
        private const string VMNAME_CAPTION = "VMName";

        private const string ROOT_SPID_CAPTION = "RootSavepointID";
        private const string SPACE_SAVING_TYPE_CAPTION = "Type";
        private const string START_TIME_CAPTION = "Created";
        private const string SIZE_ORIGINAL_CAPTION = "OriginalSize";

        private const string SIZE_STORED_CAPTION = "DataWritten";

        #endregion

        /// <summary>
        /// Set only by the DTO-taking constructors; it stays empty when the parameterless
        /// constructor is used.
        /// </summary>
        private readonly string _repositoryname = String.Empty;

        private SavePointDTO _saveptdto;

        /// <summary>
        /// Leaves SavePointDTO null, so every DTO-backed getter except HasCatalogData throws until
        /// a DTO is assigned.
        /// </summary>
        public SavePointItem()
        {
        }

        public SavePointItem(string repositoryname, SavePointDTO spdto)
        {
            SavePointDTO = spdto;
            // A null or Guid.Empty root ID is replaced by the DTO's own ID, changing the DTO
            // object the caller passed in.
            if (SavePointDTO.RootSavePointID == null
                ||
                (SavePointDTO.RootSavePointID != null && SavePointDTO.RootSavePointID == Guid.Empty))
            {
                SavePointDTO.RootSavePointID = SavePointDTO.ID;
            }
            _repositoryname = repositoryname;
            IsErrored = false;
        }

        /// <summary>
        /// Takes the repository name from the DTO itself, and IsErrored keeps its default of false.
        /// </summary>
        public SavePointItem(SavePointDTO spdto)
        {
            SavePointDTO = spdto;
            _repositoryname = spdto.RepositoryName;


            if (SavePointDTO.RootSavePointID == null
                ||
                (SavePointDTO.RootSavePointID != null && SavePointDTO.RootSavePointID == Guid.Empty))
            {
                SavePointDTO.RootSavePointID = SavePointDTO.ID;
            }
        }

        public Guid SavePointID
        {
            get { return SavePointDTO.ID; }
        }

        public Guid RepositoryID
        {
            get { return SavePointDTO.RepositoryID; }
        }

        /// <summary>
        /// Column positions used in this class are 1 to 5, 8 and 9; StartTime, EndTime and
        /// Throughput carry no ColumnHeader.
        /// </summary>
        [ColumnHeader(REPONAME_CAPTION, 1, 150)]
        public string RepoName
        {
            get { return _repositoryname; }
        }

        [ColumnHeader(VMNAME_CAPTION, 2, 150)]
        public string VMName
        {
            get { return SavePointDTO.MachineName; }
        }

        [ColumnHeader(HOSTNAME_CAPTION, 3, 175)]
        public string HostName
        {
            get { return SavePointDTO.InventorySourceName; }
        }

        [ColumnHeader(ROOT_SPID_CAPTION, 4, 100)]
        public Guid? RootSavePointID
        {
            get { return SavePointDTO.RootSavePointID; }
        }

        public Guid? SourceBackUpTaskID
        {
            get { return SavePointDTO.SourceBackUpTaskID; }
        }

        [ColumnHeader(SPACE_SAVING_TYPE_CAPTION, 5, 100)]
        public string SpaceSavingTechTypeID
        {
            get
            {
                SpaceSavingTechnologyTypes type = SavePointDTO.SpaceSavingTechTypeID;
                // None is shown as the localized "Full" text; every other value goes through
                // Localize().
                if (type == SpaceSavingTechnologyTypes.None)
                {
                    return ixleVanCommonStrings.Full;
                }

                return SavePointDTO.SpaceSavingTechTypeID.Localize();
            }
        }

        public DateTime StartTime
        {
            get { return SavePointDTO.StartTime; }
        }

        public DateTime EndTime
        {
            get { return SavePointDTO.EndTime; }
        }

        [ColumnHeader(SIZE_ORIGINAL_CAPTION, 8, 100)]
        public double SizeInMbOriginal
        {
            get { return SavePointDTO.SizeInMbOriginal; }
        }

        [ColumnHeader(SIZE_STORED_CAPTION, 9, 100)]
        public int SizeInMbStored
        {
            get { return SavePointDTO.SizeInMbStored; }
        }

        //kb/sec
        public decimal Throughput
        {
            get
            {
                // Converts the original size from MB to KB (times 1024), divides by elapsed
                // seconds and rounds to one decimal. For example, 100 MB over 50 s gives 102400 /
                // 50 = 2048.0. A span of 0.1 s or less, including an end before the start, yields
                // 0 instead of a huge or negative rate.
                double sec;
                decimal throughput;

                try
                {
                    sec = (SavePointDTO.EndTime - SavePointDTO.StartTime).TotalSeconds;
                    if (sec > .1)
                    {
                        throughput = Math.Round(Convert.ToDecimal((SavePointDTO.SizeInMbOriginal*1024)/sec), 1);
                    }
                    else
                    {
                        throughput = new decimal(0);
                    }
                }
                catch
                {
                    // Any failure, such as the decimal conversion overflowing or receiving NaN,
                    // yields 0 instead of an exception.
                    throughput = new decimal(0);
                }

                return throughput;
            }
        }

        public bool IsErrored { get; set; }

        public SavePointDTO SavePointDTO
        {
            get { return _saveptdto; }
            set
            {
                _saveptdto = value;
                // An empty property name tells bound controls that all properties may have
                // changed, since every getter reads through this DTO.
                OnPropertyChanged(string.Empty);
            }
        }

        public bool HasCatalogData
        {
            get { return SavePointDTO != null && SavePointDTO.HasCatalogData; }
            set
            {
                // Does nothing while no DTO is set, and raises PropertyChanged only when the value
                // actually changes.
                if (SavePointDTO != null && SavePointDTO.HasCatalogData != value)
                {
                    SavePointDTO.HasCatalogData = value;
                    OnPropertyChanged(string.Empty);
                }
            }
        }

        public bool IsPhysical
        {
            get { return SavePointDTO.InventorySourceType == Facade.DTO.InventorySourceTypes.Physical; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Binding list of save-point items that can be filled from DTO lists and pruned by DTO ID.
    /// </summary>
    public class SavePointItemBindingList : BindingList<SavePointItem>
    {
        public SavePointItemBindingList(List<SavePointDTO> data)
        {
            AddRangeDefault(data);
        }

        public SavePointItemBindingList()
        {
        }

        public void Remove(SavePointDTO dto)
        {
            // Matches on ID rather than reference and removes only the first match through the
            // inherited Remove(SavePointItem). The break also leaves the loop before the next
            // enumeration step could fail on the changed list.
            foreach (SavePointItem item in this)
            {
                if (item.SavePointID == dto.ID)
                {
                    Remove(item);
                    break;
                }
            }
        }

        public void AddRangeDefault(List<SavePointDTO> items)
        {
            // Adds items in input order, and each Add raises ListChanged. The SavePointItem
            // constructor repeats the root-ID fix and also covers a null root, so both branches
            // end up adding items the same way.
            foreach (SavePointDTO dto in items)
            {
                if (dto.RootSavePointID != null && dto.RootSavePointID == Guid.Empty)
                {
                    dto.RootSavePointID = dto.ID;
                    Add(new SavePointItem(dto));
                }
                else
                {
                    Add(new SavePointItem(dto));
                }
            }
        }
    }
}
