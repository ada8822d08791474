/*
 * Declares a pool that hands out items through Get or TryGet and takes them back through Put.
 */
namespace Zalvitec.Pooling
{
    public interface IPool<TItem>
    {
        TItem Get();
        bool TryGet(out TItem item);
        void Put(TItem obj);
    }
}
