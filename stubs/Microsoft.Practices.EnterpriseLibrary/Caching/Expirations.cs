// Stand-in for Enterprise Library Caching.Expirations: AbsoluteTime, SlidingTime, NeverExpired.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Expirations
{
    /// <summary>Expires at a fixed moment (given in local time or UTC).</summary>
    [Serializable]
    public class AbsoluteTime : ICacheItemExpiration
    {
        private readonly DateTime _absoluteExpirationTime;

        public AbsoluteTime(DateTime absoluteTime)
        {
            _absoluteExpirationTime = absoluteTime.ToUniversalTime();
        }

        public AbsoluteTime(TimeSpan timeFromNow) : this(DateTime.UtcNow + timeFromNow)
        {
        }

        public DateTime AbsoluteExpirationTime
        {
            get { return _absoluteExpirationTime; }
        }

        public bool HasExpired()
        {
            return DateTime.UtcNow >= _absoluteExpirationTime;
        }

        public void Notify()
        {
        }

        public void Initialize(CacheItem owningCacheItem)
        {
        }
    }

    /// <summary>Expires when the item has not been read for the given span.</summary>
    [Serializable]
    public class SlidingTime : ICacheItemExpiration
    {
        private readonly TimeSpan _itemSlidingExpiration;
        private DateTime _timeLastUsed;

        public SlidingTime(TimeSpan slidingExpiration)
        {
            _itemSlidingExpiration = slidingExpiration;
            _timeLastUsed = DateTime.UtcNow;
        }

        public TimeSpan ItemSlidingExpiration
        {
            get { return _itemSlidingExpiration; }
        }

        public bool HasExpired()
        {
            return DateTime.UtcNow >= _timeLastUsed + _itemSlidingExpiration;
        }

        public void Notify()
        {
            _timeLastUsed = DateTime.UtcNow;
        }

        public void Initialize(CacheItem owningCacheItem)
        {
            _timeLastUsed = owningCacheItem.LastAccessedTime;
        }
    }

    [Serializable]
    public class NeverExpired : ICacheItemExpiration
    {
        public bool HasExpired()
        {
            return false;
        }

        public void Notify()
        {
        }

        public void Initialize(CacheItem owningCacheItem)
        {
        }
    }
}
