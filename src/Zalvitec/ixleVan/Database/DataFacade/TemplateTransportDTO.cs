/*
 * Links a template version to one transport type with an integer rank. Setters call
 * PropertyHasChanged only when a value actually changes, and the constructor assigns fields
 * without calling it.
 */
using System;
using Zalvitec.DataAccess; 

namespace Zalvitec.ixleVan.Database.DataFacade
{
	/// <summary>
	/// 	TemplateTransport DTO 
	/// </summary> 
	[Serializable()]
	public class TemplateTransportDTO : DTOBase	// Active DTO
	{ 
		#region Private storage fields

			private Guid _templateVersionId = System.Guid.Empty;
			/// <summary>
			/// Defaults to 0 with the parameterless constructor, and any byte code is accepted by
			/// the setter.
			/// </summary>
			private byte _transportTypeId = 0;
			/// <summary>
			/// Rank is a plain int with no range or uniqueness check; two transports for the same
			/// version can hold the same rank.
			/// </summary>
			private int _rank = 0;


		#endregion		// Private storage fields


		#region Constructors

		/// <summary>
		///     Constructor
		/// </summary>
		public TemplateTransportDTO() { }

		/// <summary>
		/// 	Constructor
		/// </summary>
		/// <param name="templateVersionId"></param>
		/// <param name="transportTypeId"></param>
		/// <param name="rank"></param>
		public TemplateTransportDTO(System.Guid templateVersionId, byte transportTypeId, int rank)
		{
			this._templateVersionId = templateVersionId;
			this._transportTypeId = transportTypeId;
			this._rank = rank;
		} // TemplateTransportDTO()

		#endregion // Constructors

		#region Public Properties
		
		
		public Guid TemplateVersionId
		{
			get { return this._templateVersionId; }
			set
			{
				if(this._templateVersionId != value)
				{
					this._templateVersionId = value;
					PropertyHasChanged();
				}
			}
		} // TemplateVersionId 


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


		public int Rank
		{
			get { return this._rank; }
			set
			{
				// Writing the current rank again, for example 3 over 3, is skipped and raises
				// nothing.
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
