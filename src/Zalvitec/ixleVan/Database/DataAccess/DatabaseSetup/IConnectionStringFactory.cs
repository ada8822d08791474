using System;
using Zalvitec.DataAccess;

namespace Zalvitec.ixleVan.Database.DataAccess.DatabaseSetup
{
    public interface IConnectionStringFactory
    {
        /// <summary>
        /// Applies the strategy for finding the desired connection to the main db.
        /// </summary>
        ConnectionString GetMainDbConnectionString();

        /// <summary>
        /// Meaningful only after GetMainDbConnectionString. It comes from the gatherer that
        /// supplied the string.
        /// </summary>
        Boolean ConnectionStringShouldBePersisted { get; }
    }
}
