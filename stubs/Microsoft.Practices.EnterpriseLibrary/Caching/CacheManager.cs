// Stand-in for Enterprise Library Caching: CacheItem and CacheManager (an in-memory cache whose poll timer expires
// items and calls their refresh actions; scavenges the lowest priorities when it grows past its maximum).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public class CacheItem
    {
        internal CacheItem(string key, object value, CacheItemPriority priority, ICacheItemRefreshAction refreshAction, ICacheItemExpiration[] expirations)
        {
            Key = key;
            Value = value;
            ScavengingPriority = priority;
            RefreshAction = refreshAction;
            Expirations = expirations ?? new ICacheItemExpiration[0];
            LastAccessedTime = DateTime.UtcNow;
        }

        public string Key { get; private set; }

        public object Value { get; private set; }

        public CacheItemPriority ScavengingPriority { get; private set; }

        public ICacheItemRefreshAction RefreshAction { get; private set; }

        public ICacheItemExpiration[] Expirations { get; private set; }

        public DateTime LastAccessedTime { get; internal set; }

        internal bool HasExpired()
        {
            foreach (ICacheItemExpiration expiration in Expirations)
                if (expiration != null && expiration.HasExpired())
                    return true;
            return false;
        }

        internal void Touch()
        {
            LastAccessedTime = DateTime.UtcNow;
            foreach (ICacheItemExpiration expiration in Expirations)
                if (expiration != null) expiration.Notify();
        }
    }

    public class CacheManager : IDisposable
    {
        private readonly Dictionary<string, CacheItem> _items = new Dictionary<string, CacheItem>();
        private readonly int _maximumElementsBeforeScavenging;
        private readonly int _numberToRemoveWhenScavenging;
        private Timer _pollTimer;

        internal CacheManager(string name, int expirationPollFrequencyInSeconds, int maximumElementsBeforeScavenging, int numberToRemoveWhenScavenging)
        {
            Name = name;
            _maximumElementsBeforeScavenging = maximumElementsBeforeScavenging;
            _numberToRemoveWhenScavenging = numberToRemoveWhenScavenging;
            TimeSpan period = TimeSpan.FromSeconds(Math.Max(1, expirationPollFrequencyInSeconds));
            _pollTimer = new Timer(_ => ExpireItems(), null, period, period);
        }

        public string Name { get; private set; }

        public int Count
        {
            get { lock (_items) { return _items.Count; } }
        }

        public object this[string key]
        {
            get { return GetData(key); }
        }

        public void Add(string key, object value)
        {
            Add(key, value, CacheItemPriority.Normal, null, new ICacheItemExpiration[0]);
        }

        public void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
        {
            if (key == null) throw new ArgumentNullException("key");
            var item = new CacheItem(key, value, scavengingPriority, refreshAction, expirations);
            foreach (ICacheItemExpiration expiration in item.Expirations)
                if (expiration != null) expiration.Initialize(item);
            CacheItem replaced;
            lock (_items)
            {
                _items.TryGetValue(key, out replaced);
                _items[key] = item;
            }
            if (replaced != null)
                InvokeRefreshAction(replaced, CacheItemRemovedReason.Removed);
            Scavenge();
        }

        public bool Contains(string key)
        {
            lock (_items) { return _items.ContainsKey(key); }
        }

        public object GetData(string key)
        {
            CacheItem item;
            lock (_items)
            {
                if (!_items.TryGetValue(key, out item)) return null;
                if (item.HasExpired())
                {
                    _items.Remove(key);
                }
                else
                {
                    item.Touch();
                    return item.Value;
                }
            }
            InvokeRefreshAction(item, CacheItemRemovedReason.Expired);
            return null;
        }

        /// <summary>All values in the cache; null when it is empty.</summary>
        public object[] GetAllData()
        {
            lock (_items)
            {
                if (_items.Count == 0) return new object[0];
                return _items.Values.Select(item => item.Value).ToArray();
            }
        }

        public void Remove(string key)
        {
            CacheItem item;
            lock (_items)
            {
                if (!_items.TryGetValue(key, out item)) return;
                _items.Remove(key);
            }
            InvokeRefreshAction(item, CacheItemRemovedReason.Removed);
        }

        public void Flush()
        {
            lock (_items) { _items.Clear(); }
        }

        private void ExpireItems()
        {
            List<CacheItem> expired;
            lock (_items)
            {
                expired = _items.Values.Where(item => item.HasExpired()).ToList();
                foreach (CacheItem item in expired)
                    _items.Remove(item.Key);
            }
            foreach (CacheItem item in expired)
                InvokeRefreshAction(item, CacheItemRemovedReason.Expired);
        }

        private void Scavenge()
        {
            List<CacheItem> scavenged;
            lock (_items)
            {
                if (_maximumElementsBeforeScavenging <= 0 || _items.Count <= _maximumElementsBeforeScavenging) return;
                scavenged = _items.Values.Where(item => item.ScavengingPriority != CacheItemPriority.NotRemovable)
                    .OrderBy(item => item.ScavengingPriority).ThenBy(item => item.LastAccessedTime)
                    .Take(_numberToRemoveWhenScavenging).ToList();
                foreach (CacheItem item in scavenged)
                    _items.Remove(item.Key);
            }
            foreach (CacheItem item in scavenged)
                InvokeRefreshAction(item, CacheItemRemovedReason.Scavenged);
        }

        private static void InvokeRefreshAction(CacheItem item, CacheItemRemovedReason reason)
        {
            ICacheItemRefreshAction action = item.RefreshAction;
            if (action == null) return;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try { action.Refresh(item.Key, item.Value, reason); }
                catch (Exception) { }
            });
        }

        public void Dispose()
        {
            Timer timer = Interlocked.Exchange(ref _pollTimer, null);
            if (timer != null) timer.Dispose();
        }
    }
}
