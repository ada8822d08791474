/*
 * Base configuration element whose serviceName attribute falls back to a default supplied by a
 * subclass when the attribute is absent or empty.
 */
using System.Configuration;

namespace Zalvitec.CatalogManager.Consumable.Configuration
{
    public abstract class CatalogConfigElement : ConfigurationElement
    {
        private const string ServiceNameKey = "serviceName";

        [ConfigurationProperty(ServiceNameKey, IsRequired = false)]
        public string ServiceName
        {
            get
            {
                // An attribute set to an empty string also falls back to DefaultServiceName, not
                // only a missing one.
                if (this.Properties.Contains(ServiceNameKey) && (string)this[ServiceNameKey] != string.Empty)
                {
                    return (string)this[ServiceNameKey];
                }

                return this.DefaultServiceName;
            }
            set
            {
                this[ServiceNameKey] = value;
            }
        }

        protected abstract string DefaultServiceName
        {
            get;
        }
    }
}
