/*
 * Wraps a save point DTO as a business entity whose properties all read straight from that DTO.
 * The manifest is built once at construction, while child save points live as DTOs in DTO.Children
 * and are wrapped again by the factory each time Children is read. AddChild writes into that list,
 * and Save persists the DTO through the data manager after the base save, skipping deleted
 * entries. A save point with no root ID is a parent; otherwise it is a child of the root it names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.ixleVan.Domain.Repositories
{
	public class SavePointBE : BusinessEntity<SavePointDTO>, ISavePointBE
	{
		private readonly IManifestFileBE _manifest;
		private readonly ISavePointFactory _savepointFactory;
		private readonly ISavePointDataManager _savePointData;

		protected internal SavePointBE(SavePointDTO dto, ISavePointFactory savepointFactory, ISavePointDataManager savePointData, IAdapterFactory adapterFactory) : base(dto)
		{
			// When the DTO carries no manifest data, an empty ManifestFileBE is used in place of a
			// factory-built manifest.
			if(DTO.ManifestFileDTO != null)
				_manifest = ManifestFactory.CreateNewManifest(DTO.ManifestFileDTO);
			else
				_manifest = new ManifestFileBE();

			_savepointFactory = savepointFactory;
			_savePointData = savePointData;
			AdapterFactory = adapterFactory;
			// The DTO is flagged as changed as soon as the entity is constructed, before any
			// property is touched.
			DTO.MarkChanged();
		}

        #region Properties
        public IManifestFileBE Manifest
        {
             get { return _manifest; }
        }
        public Guid? RootSavePointID
        {
        	get { return DTO.RootSavePointID; }
        }
        public Guid RepositoryID
        {
            get { return DTO.RepositoryID; }
        }
        public ISavePointBECollection Children
        {
            // Builds a new collection from DTO.Children on every read, or an empty one when that
            // list is null; children are added through AddChild, which writes into DTO.Children
            // itself.
            get
            {
                if(DTO.Children != null)
                {
                    return _savepointFactory.CreateSavePointBECollection(DTO.Children);
                }
                return _savepointFactory.CreateNewSavePointBECollection();
            }
        }
        public DateTime StartTime
        {
            get { return DTO.StartTime; }
        }
        public DateTime EndTime
        {
            get { return DTO.EndTime; }
        }
        public string MachineName
        {
            get { return DTO.MachineName; }
        }
        public SpaceSavingTechnologyTypes SpaceSavingTechTypeID
        {
            get { return DTO.SpaceSavingTechTypeID; }
        }
        public SavePointTypes SavePointTypeID
        {
            get { return DTO.SavePointTypeID; }
        }
        public string FileName
        {
            get { return DTO.FileName; }
        }
        public int OriginalSizeInMb
        {
            get { return DTO.SizeInMbOriginal; }
        }
        public int StoredSizeInMb
        {
            get { return DTO.SizeInMbStored; }
        }
        public InventorySourceTypes InventorySourceType
        {
            get { return DTO.InventorySourceType; }
        }
        protected IAdapterFactory AdapterFactory { get; private set; }
        public bool IsParent
        {
            // Null and Guid.Empty both mean top level. For example, RootSavePointID = Guid.Empty
            // gives IsParent true and IsChild false, while any other Guid gives the reverse.
            get { return (RootSavePointID == null || RootSavePointID == Guid.Empty); }
        }
        public bool IsChild
        {
            get { return !IsParent; }
        }
        #endregion

        #region Methods
        public void AddChild(ISavePointBE child)
        {
            // A missing child list is created lazily, so the first AddChild on a fresh DTO works.
            if(DTO.Children == null)
                DTO.Children = new List<SavePointDTO>();

            // Matching is by ID, so adding the same child twice leaves a single entry.
            if(DTO.Children.Any(c => c.ID == child.ID))
                return; // child already exists in collection. do not add

            // The child's DTO, obtained from GetDTOCopy, is stored rather than the entity object.
            DTO.Children.Add(child.GetDTOCopy());
        }
        public override void Save()
        {
            // A deleted save point is skipped entirely: neither the base save nor the data manager
            // write runs.
            if(!DTO.IsDeleted)
            {
                base.Save();
                // The data manager write comes after the base save, in that order.
                _savePointData.Save(DTO);
            }
        }
        public override string ToString()
        {
            return DTO.ToString();
        }

        #endregion

        #region IDisposable Implementation
        private bool disposed;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if(!disposed)
            {
                // have not cleaned up yet
            }
            // set the field to show that we've disposed already
            disposed = true;
        }
        #endregion

        /// <summary>
        /// Returns true for every save point type except Imported, and uses only the DTO passed in,
        /// not any instance state.
        /// </summary>
        public static bool ShouldCheckRepositoryConnection(SavePointDTO dto)
        {
            return dto.SavePointTypeID != SavePointTypes.Imported;
        }

        #region Explicit Implementation
        /// <summary>
        /// These explicit members expose the base class values through the ISavePointBE interface.
        /// </summary>
        Type ISavePointBE.DTOType
        {
            get { return base.DTOType; }
        }
        bool ISavePointBE.IsEmpty
        {
            get { return base.IsEmpty; }
        }
        object ISavePointBE.SyncRoot
        {
            get { return base.SyncRoot; }
        }
        #endregion
    }
}
