/*
 * Describes one transport type by byte id and name, with an optional rank. Setters call
 * PropertyHasChanged only for different values.
 */
using System;
using Zalvitec.DataAccess; 


namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	TransportType DTO 
	/// </summary> 
	[Serializable()]
	public class TransportTypeDTO : DTOBase	// Active DTO
	{ 
		#region Private storage fields

			private byte _transportTypeId = 0;
			private string _name = string.Empty;
			/// <summary>
			/// Null means no rank; this differs from TemplateTransportDTO, whose rank is a
			/// non-nullable int.
			/// </summary>
			private int? _rank = null;


		#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public TransportTypeDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="transportTypeId"></param>
		/// <param name="name"></param>
		/// <param name="rank"></param>
		public TransportTypeDTO(byte transportTypeId, string name, int? rank)
		{
			// Fields are assigned directly, so no change notification is raised during
			// construction.
			this._transportTypeId = transportTypeId;
			this._name = name;
			this._rank = rank;
		} // TransportTypeDTO()

		#endregion // Constructors

		#region Public Properties
		
		
		public byte TransportTypeId
		{
			get { return this._transportTypeId; }
			set
			{
				if(this._transportTypeId != value)
				{
					this._transportTypeId = value;
					PropertyHasChanged();
				}
			}
		} // TransportTypeId 


			public string Name
			{
				get { return this._name; }
            set
            {
				if(this._name != value)
				{
					this._name = value;
					PropertyHasChanged();
				}
			}
		} // Name  


		public int? Rank 
		{
			get { return this._rank; }
			set
			{
				// Lifted int? comparison: setting 0 over null, or null over 0, is a change, while
				// null over null is not.
				if(this._rank != value)
				{
					this._rank = value;
					PropertyHasChanged();
				}
			}
		} // Rank 

		#endregion // Properties	

	} 
}
