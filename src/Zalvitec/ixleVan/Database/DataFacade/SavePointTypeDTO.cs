/*
 * Pairs a byte save point type id with its text name. The constructor sets both fields directly,
 * while each setter compares with the stored value and calls PropertyHasChanged only when it
 * differs.
 */
using System;
using Zalvitec.DataAccess; 


namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	SavePointType DTO 
	/// </summary> 
	[Serializable()]
	public class SavePointTypeDTO : DTOBase	// Active DTO
	{ 
		#region Private storage fields

			private byte _savePointTypeId = 0;
			/// <summary>
			/// The name starts empty rather than null with the parameterless constructor.
			/// </summary>
			private string _savePointType = string.Empty; 


			#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public SavePointTypeDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="savePointTypeId"></param>
		/// <param name="savePointType"></param>
		public SavePointTypeDTO(byte savePointTypeId, string savePointType)
		{
			this._savePointTypeId = savePointTypeId;
			this._savePointType = savePointType; 		
		} // SavePointTypeDTO()

	#endregion // Constructors

		#region Public Properties

		public byte SavePointTypeId
		{
			get { return this._savePointTypeId; }
			set
			{
				// Any byte from 0 to 255 is accepted; writing the same id again is skipped.
				if(this._savePointTypeId != value)
				{
					this._savePointTypeId = value;
					PropertyHasChanged();
				}
			}
		} // SavePointTypeId 


			public string SavePointType
			{
				get { return this._savePointType; }
            set
            {
				if(this._savePointType != value)
				{
					this._savePointType = value;
					PropertyHasChanged();
				}
			}
		} // SavePointType  



		#endregion // Properties	

	} 
}
