/*
 * Maps the attributes of the Catalog configuration section onto typed properties, each optional
 * with a declared default, plus a nested element naming the catalog service.
 */
using System.Configuration;

namespace Zalvitec.CatalogManager.Consumable.Configuration
{
    public class CatalogConfigSection : ConfigurationSection
    {
        #region Configuration Tags
        private const string BaseAddressTag = "baseAddress";
        private const string WorkingDirectoryTag = "workingDirectory";
        /// <summary>
        /// Unlike the other tags, this one is PascalCase, and XML attribute names are
        /// case-sensitive, so the config file must spell it exactly this way.
        /// </summary>
        private const string PathFilterTokensTag = "PathFilterTokensFilePath";
        private const string CatalogTag = "Catalog";
        #endregion

        [ConfigurationProperty(BaseAddressTag, IsRequired = false, DefaultValue = "http://localhost:8000/CatalogService")]
        public string BaseAddress
        {
            get
            {
                return (string)this[BaseAddressTag];
            }
            set
            {
                this[BaseAddressTag] = value;
            }
        }

        /// <summary>
        /// The default is an absolute Windows path; ClientFactory creates the directory if it is
        /// missing.
        /// </summary>
        [ConfigurationProperty(WorkingDirectoryTag, IsRequired = false, DefaultValue = @"C:\Windows\Temp\ZalvitecCatalogManager")]
        public string WorkingDirectory
        {
            get
            {
                return (string)this[WorkingDirectoryTag];
            }
            set
            {
                this[WorkingDirectoryTag] = value;
            }
        }

        [ConfigurationProperty(PathFilterTokensTag, IsRequired = false, DefaultValue = @"Configuration\PathFilterTokens.txt")]
        public string PathFilterTokensFilePath
        {
            get
            {
                return (string)this[PathFilterTokensTag];
            }
            set
            {
                this[PathFilterTokensTag] = value;
            }
        }

        /// <summary>
        /// With no nested element, the configuration framework supplies an empty CATElement, whose
        /// ServiceName then falls back to its default.
        /// </summary>
        [ConfigurationProperty(CatalogTag, IsRequired = false)]
        public CATElement CatalogConfig
        {
            get
            {
                return (CATElement)this[CatalogTag];
            }
            set
            {
                this[CatalogTag] = value;
            }
        }
    }

    public class CATElement : CatalogConfigElement
    {
        protected override string DefaultServiceName
        {
            get
            {
                // Used by ClientFactory as the last path segment of the service address whenever
                // serviceName is absent or empty.
                return "service";
            }
        }
    }
}
