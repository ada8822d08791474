using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Zalvitec.ixleVan.Facade.Jobs {
	/// <summary>
	/// Container Class for for the list of SavePointBaseDTOs that belong to a particular restore Job
	/// </summary>
	[Serializable]
	public class RestoreSavePointSetDTO : IEnumerable<RestoreSavePointBaseDTO> {
		/// <summary>
		/// Base constructor 
		/// </summary>
		public RestoreSavePointSetDTO() {
			SavePoints = new List<RestoreSavePointBaseDTO>();
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="that">RestoreSavePointSetDTO to copy</param>
		public RestoreSavePointSetDTO(RestoreSavePointSetDTO that) {
			// Copies the list but not the save points. Adding or removing in either set leaves the
			// other untouched, while changes to a shared save point show in both.
			SavePoints = new List<RestoreSavePointBaseDTO>(that.SavePoints);
		}

		/// <summary>
		/// Property to get or set the list of restore savepoints
		/// </summary>
		public List<RestoreSavePointBaseDTO> SavePoints { get; private set; }

		#region IEnumerable< RestoreSavePointBaseDTO > Members
		/// <summary>
		/// Enumerator method for RestoreSavePointSetDTO
		/// </summary>
		/// <returns>IEnumerator of type RestoreSavePointBaseDTO</returns>
		public IEnumerator<RestoreSavePointBaseDTO> GetEnumerator() {
			return SavePoints.GetEnumerator();
		}
		#endregion

		#region IEnumerable Members
		/// <summary>
		/// Non-generic enumerator method for RestoreSavePointSetDTO
		/// </summary>
		/// <returns>Returns IEnumerator of type RestoreSavePointBaseDTO</returns>
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		#endregion

		public override string ToString() {
			if (SavePoints != null) {
				// Doubled braces are literal, so two save points print as "{a} {b}". An empty list
				// gives an empty string, and "{ }" is returned only when SavePoints is null.
				return string.Join(" ", SavePoints.Select(each => string.Format("{{{0}}}", each.ToString())).ToArray());
			} else {
				return "{ }";
			}
		}
	}
}
