/*
 * Signals a missing inventory node; the message holds T's full type name and the identifier, for
 * example System.String and vm-1 for T = string.
 */
using System;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class InventoryNodeNotFoundException<T> : InventoryException
    {
        public InventoryNodeNotFoundException(string identifier):base(string.Format("No inventory node of type '{0}' could be found by identifier '{1}'!", typeof(T), identifier)){}
    }
}
