/*
 * Holds search text and three optional filters, by repository name, machine name and catalog Guid.
 */
using System;
using System.Collections.Generic;

namespace Zalvitec.CatalogManager.Consumable
{
	public class SearchCriteria
	{
		/// <summary>
		/// Arguments are stored as given, with no null checks or copying; a lazy sequence is
		/// evaluated only when it is read.
		/// </summary>
		public SearchCriteria(string searchText, IEnumerable<string> repositoryName, IEnumerable<string> machineName, IEnumerable<Guid> catalogIds)
		{
			this.SearchText = searchText;
			this.RepositoryNames = repositoryName;
			this.MachineNames = machineName;
			this.CatalogIds = catalogIds;
		}

		public string SearchText { get; private set; }

		public IEnumerable<string> RepositoryNames { get; private set; }

		public IEnumerable<string> MachineNames { get; private set; }

		public IEnumerable<Guid> CatalogIds { get; private set; }
	}
}
