/*
 * Generic queue contract: enqueue, dequeue, peek, emptiness test and enumeration.
 */
using System.Collections.Generic;

namespace Zalvitec.CatalogManager.CoreLibrary.Collections
{
    public interface IQueue<T> : IEnumerable<T>
    {
        T Dequeue();

        bool Empty();

        void Enqueue(T item);

        T Peek();
    }
}
