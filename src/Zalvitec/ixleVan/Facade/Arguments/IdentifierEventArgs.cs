/*
 * Base event args carrying one GUID identifier; the parameterless constructor leaves ID as
 * Guid.Empty, and the public setter allows it to be changed after construction.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class IdentifierEventArgs : EventArgs
    {
        Guid _address;

        public IdentifierEventArgs() { }

        public IdentifierEventArgs(System.Guid id)
        {
            _address = id;
        }

        public System.Guid ID
        {
            get { return _address; }
            set { _address = value; }
        }
    }
}
