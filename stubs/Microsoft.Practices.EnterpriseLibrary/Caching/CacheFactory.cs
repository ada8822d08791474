// Stand-in for Enterprise Library Caching: CacheFactory and CacheManagerFactory (one CacheManager per configured name).
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Caching.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public class CacheManagerFactory
    {
        private readonly Dictionary<string, CacheManager> _managers = new Dictionary<string, CacheManager>();
        private readonly CacheManagerSettings _settings;

        public CacheManagerFactory()
        {
        }

        public CacheManagerFactory(IConfigurationSource configurationSource)
        {
            _settings = configurationSource.GetSection(CacheManagerSettings.SectionName) as CacheManagerSettings;
        }

        public CacheManager CreateDefault()
        {
            if (_settings == null || string.IsNullOrEmpty(_settings.DefaultCacheManager))
                return Create("");
            return Create(_settings.DefaultCacheManager);
        }

        /// <summary>The cache manager of that name (the same one on every call). Names not configured get the default settings.</summary>
        public CacheManager Create(string name)
        {
            lock (_managers)
            {
                CacheManager manager;
                if (!_managers.TryGetValue(name, out manager))
                {
                    CacheManagerData data = null;
                    if (_settings != null)
                        data = _settings.CacheManagers.Find(d => d.Name == name);
                    if (data == null)
                        data = new CacheManagerData { Name = name };
                    manager = new CacheManager(name, data.ExpirationPollFrequencyInSeconds, data.MaximumElementsInCacheBeforeScavenging, data.NumberToRemoveWhenScavenging);
                    _managers.Add(name, manager);
                }
                return manager;
            }
        }
    }

    public static class CacheFactory
    {
        private static CacheManagerFactory _factory = new CacheManagerFactory();

        public static void SetFactory(CacheManagerFactory factory)
        {
            _factory = factory;
        }

        public static CacheManager GetCacheManager()
        {
            return _factory.CreateDefault();
        }

        public static CacheManager GetCacheManager(string cacheManagerName)
        {
            return _factory.Create(cacheManagerName);
        }
    }
}
