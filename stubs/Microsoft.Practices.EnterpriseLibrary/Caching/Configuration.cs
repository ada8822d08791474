// Stand-in for Enterprise Library Caching.Configuration (CacheManagerSettings, CacheManagerData, CacheStorageData) and
// Caching.BackingStoreImplementations.NullBackingStore: the settings the service builds in code.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Configuration
{
    public class CacheManagerSettings
    {
        public const string SectionName = "cachingConfiguration";

        private readonly List<CacheManagerData> _cacheManagers = new List<CacheManagerData>();
        private readonly List<CacheStorageData> _backingStores = new List<CacheStorageData>();

        public string DefaultCacheManager { get; set; }

        public List<CacheManagerData> CacheManagers
        {
            get { return _cacheManagers; }
        }

        public List<CacheStorageData> BackingStores
        {
            get { return _backingStores; }
        }
    }

    public class CacheManagerData
    {
        public CacheManagerData()
        {
            ExpirationPollFrequencyInSeconds = 60;
            MaximumElementsInCacheBeforeScavenging = 1000;
            NumberToRemoveWhenScavenging = 10;
        }

        public CacheManagerData(string name, int expirationPollFrequencyInSeconds, int maximumElementsInCacheBeforeScavenging,
                                int numberToRemoveWhenScavenging, string cacheStorage)
        {
            Name = name;
            ExpirationPollFrequencyInSeconds = expirationPollFrequencyInSeconds;
            MaximumElementsInCacheBeforeScavenging = maximumElementsInCacheBeforeScavenging;
            NumberToRemoveWhenScavenging = numberToRemoveWhenScavenging;
            CacheStorage = cacheStorage;
        }

        public string Name { get; set; }

        public int ExpirationPollFrequencyInSeconds { get; set; }

        public int MaximumElementsInCacheBeforeScavenging { get; set; }

        public int NumberToRemoveWhenScavenging { get; set; }

        public string CacheStorage { get; set; }
    }

    public class CacheStorageData
    {
        public CacheStorageData(string name, Type type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; set; }

        public Type Type { get; set; }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.BackingStoreImplementations
{
    /// <summary>Keeps nothing outside memory (the only backing store the service configures).</summary>
    public class NullBackingStore
    {
    }
}
