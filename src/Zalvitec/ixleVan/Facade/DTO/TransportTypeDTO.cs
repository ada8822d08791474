/*
 * Transport type entry whose IComparable ordering uses its optional Rank.
 */
using System;

using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
	[Serializable()]
	public class TransportTypeDTO : DTOBase, IComparable<TransportTypeDTO>
	{
		public TransportTypeDTO() { }

		public TransportTypeDTO(Guid id): base(id)
		{	
		}

		public byte TransportTypeId { get; set; }
		public string Name { get; set; }
		public int? Rank { get; set; }

		#region IComparable<TransportTypeDTO> Members

		/// <summary>
		/// A null rank sorts before any value: null against 3 gives -1, 2 against 5 gives -1, and
		/// equal or both-null ranks give 0. other must not be null.
		/// </summary>
		public int CompareTo(TransportTypeDTO other)
		{
			if (Rank == null && other.Rank == null)
			{
				return 0;
			}
			else if (Rank == null && other.Rank != null)
			{
				return -1;
			}
			else if (Rank != null && other.Rank == null)
			{
				return 1;
			}
			
			if (Rank == other.Rank)
			{
				return 0;
			}
			else if (Rank < other.Rank)
			{
				return -1;
			}
			else if (Rank > other.Rank)
			{
				return 1;
			}
			
			return 0;
		}

		#endregion
	}
}
