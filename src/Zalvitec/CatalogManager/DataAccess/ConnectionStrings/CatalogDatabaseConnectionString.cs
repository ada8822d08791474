/*
 * Supplies the catalog database's connection settings: the constructor hands fixed defaults to the
 * ConnectionString base, and the two overrides name a registry key path and a value name for the
 * base class to use.
 */
using System;
using Microsoft.Win32;
using Zalvitec.DataAccessExt;


namespace Zalvitec.CatalogManager.DataAccess.ConnectionStrings
{
    public class CatalogDatabaseConnectionString : ConnectionString
    {
        public CatalogDatabaseConnectionString()
            : base(".\\VRANGERPRO", "Catalog", "CatalogUser", "<catalog-password>", 300)
        {
        }

        protected override string RegistryKey
        {
            get
            {
                // Formats to SOFTWARE\<vendor key>\Catalog Manager, with the vendor part taken
                // from the second argument as it stands.
                return String.Format(@"{0}\Catalog Manager", "SOFTWARE\\Zalvitec, Inc.");
            }
        }

        protected override string RegistryConnectionStringValue
        {
            get
            {
                return "CatalogDatabaseConnectionString";
            }
        }
    }
}
