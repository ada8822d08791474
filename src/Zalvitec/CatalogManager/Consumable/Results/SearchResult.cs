/*
 * Result that carries a list of found items alongside the base result state.
 */
using System.Collections.Generic;

namespace Zalvitec.CatalogManager.Consumable.Results
{
	/// <summary>
	/// Search result class for returning objects from the search FBD
	/// </summary>
	public class SearchResult : Result
	{
		private IList<SearchResultItem> results;
		
		/// <summary>
		/// Both constructors build the list, so Found is never null and items can be added even to
		/// an error result.
		/// </summary>
		public SearchResult() : base()
		{
			Initialize();
		}
		
		public SearchResult(string errorMessage) : base(errorMessage)
		{
			Initialize();
		}		
		
		/// <summary>
		/// Exposes the live list, so items added later appear in earlier reads.
		/// </summary>
		public IEnumerable<SearchResultItem> Found 
		{
			get { return results; }
		}
		
		public void AddSearchResult(SearchResultItem item)
		{
			results.Add(item);		
		}
		
		private void Initialize()
		{
			results = new List<SearchResultItem>();
		}		
	}
}
