/*
 * Result that holds a true or false status for each catalog Guid.
 */
using System;
using System.Collections.Generic;

namespace Zalvitec.CatalogManager.Consumable.Results
{
	public class StatusResult : Result
	{
		private IDictionary<Guid, bool> statuses;

		public StatusResult() : base()
		{
			Initialize();
		}
		
		/// <summary>
		/// The dictionary is built here too, so an error result still returns an empty, non-null
		/// Status.
		/// </summary>
		public StatusResult(string errorMessage) : base(errorMessage)
		{
			Initialize();
		}			
		
		private void Initialize()
		{
			statuses = new Dictionary<Guid, bool>();
		}
		
		/// <summary>
		/// Returns the dictionary itself; because there is no adder, callers fill it through this
		/// property, and Add throws on a duplicate Guid.
		/// </summary>
		public IDictionary<Guid, bool> Status
		{
			get { return statuses; }
		}
	}
}
