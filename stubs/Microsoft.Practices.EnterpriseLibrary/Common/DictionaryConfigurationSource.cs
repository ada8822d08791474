// Stand-in for Enterprise Library Common: IConfigurationSource and DictionaryConfigurationSource (sections held in memory).
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    public interface IConfigurationSource
    {
        object GetSection(string sectionName);
    }

    public class DictionaryConfigurationSource : IConfigurationSource
    {
        private readonly Dictionary<string, object> _sections = new Dictionary<string, object>();

        public void Add(string name, object section)
        {
            _sections[name] = section;
        }

        public bool Contains(string name)
        {
            return _sections.ContainsKey(name);
        }

        public bool Remove(string name)
        {
            return _sections.Remove(name);
        }

        public object GetSection(string sectionName)
        {
            object section;
            return _sections.TryGetValue(sectionName, out section) ? section : null;
        }
    }
}
