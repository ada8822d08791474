/*
 * Wraps a SavePointDTO for display in a grid. Every property reads from the wrapped DTO, and the
 * setters write straight into it, so edits made here change that DTO object itself. Properties
 * tagged with ColumnHeader describe the grid columns, and the rest expose IDs and flags to code.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Items
{
	public class VMSavePointItem
	{
		/// <summary>
		/// This is the backing DTO, and every property except RepositoryGuid dereferences it, so
		/// those properties need the constructor that sets it.
		/// </summary>
		private readonly SavePointDTO _savePtDTO;
		private Guid _repositoryGuid;

		public VMSavePointItem() { }

		public VMSavePointItem(SavePointDTO saveptdto)
		{
			// RepositoryGuid is a new random value for each item and is unrelated to the DTO's
			// RepositoryID, so two items wrapping the same DTO get different values.
			_repositoryGuid = Guid.NewGuid();

			_savePtDTO = saveptdto;
		}

		/// <summary>
		/// Returns the same DTO instance that was passed to the constructor.
		/// </summary>
		public SavePointDTO SavePointDTO { get { return _savePtDTO; } }

		public Guid? RootSavePointID
		{
			get { return _savePtDTO.RootSavePointID; }
			set { _savePtDTO.RootSavePointID = value; }
		}

		public Guid RepositoryID
		{
			get { return _savePtDTO.RepositoryID; }
		}

		public Guid RepositoryGuid
		{
			get { return _repositoryGuid; }
		}


		[ColumnHeader("Back Up Task", 1, 200)]
		public Guid? SourceBackUpTaskID
		{
			get { return _savePtDTO.SourceBackUpTaskID; }
			set { _savePtDTO.SourceBackUpTaskID = value; }
		}


		[ColumnHeader("Type", 2, 100)]
		public SpaceSavingTechnologyTypes SpaceSavingTechTypeID
		{
			get { return _savePtDTO.SpaceSavingTechTypeID; }
			set { _savePtDTO.SpaceSavingTechTypeID = value; }
		}

		/// <summary>
		/// Read-only here; it exposes the DTO's MachineName.
		/// </summary>
		public string VMName
		{
			get { return _savePtDTO.MachineName; }
		}

		[ColumnHeader("Start Time", 3, ColumnFormatType.DateTime)]
		public DateTime StartTime
		{
			get { return _savePtDTO.StartTime; }
			set { _savePtDTO.StartTime = value; }
		}

		[ColumnHeader("End Time", 4, ColumnFormatType.DateTime)]
		public DateTime EndTime
		{
			get { return _savePtDTO.EndTime; }
			set { _savePtDTO.EndTime = value; }
		}

		[ColumnHeader("Original Size", 5, 120)]
		public Int32 SizeInMbOriginal
		{
			get { return _savePtDTO.SizeInMbOriginal; }
			set { _savePtDTO.SizeInMbOriginal = value; }
		}

		[ColumnHeader("Data Written", 6, 120)]
		public Int32 SizeInMbStored
		{
			get { return _savePtDTO.SizeInMbStored; }
			set { _savePtDTO.SizeInMbStored = value; }
		}

		/// <summary>
		/// Read-only alias of the DTO's InventorySourceConnectionID.
		/// </summary>
		public Guid? InventorySourceID
		{
			get { return _savePtDTO.InventorySourceConnectionID; }
		}

		[ColumnHeader("Inventory Name", 7, 200)]
		public string InventorySourceName
		{
			get { return _savePtDTO.InventorySourceName; }
			set { _savePtDTO.InventorySourceName = value; }
		}
		public bool IsDeleted { get { return _savePtDTO.IsDeleted; } }
	}
}
