// Stand-in for Enterprise Library Caching: CacheItemPriority, CacheItemRemovedReason, ICacheItemRefreshAction, ICacheItemExpiration.
namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public enum CacheItemPriority
    {
        None = 0,
        Low = 1,
        Normal = 2,
        High = 3,
        NotRemovable = 4
    }

    public enum CacheItemRemovedReason
    {
        Expired,
        Removed,
        Scavenged,
        Unknown
    }

    /// <summary>Called (on a pool thread) when an item leaves the cache: expired, removed, replaced or scavenged.</summary>
    public interface ICacheItemRefreshAction
    {
        void Refresh(string removedKey, object expiredValue, CacheItemRemovedReason removalReason);
    }

    public interface ICacheItemExpiration
    {
        bool HasExpired();

        void Notify();

        void Initialize(CacheItem owningCacheItem);
    }
}
