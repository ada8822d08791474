/*
 * Abstract serializable base for virtualization objects. It holds a reference id, a name, a
 * per-instance Guid and an untyped Tag.
 */
using System;

using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public abstract class VirtualizationDTO : DTOBase
    {
        private string _virtualizationObjectRefID;
        private string _name;
        /// <summary>
        /// The initializer gives each new instance a fresh Guid, so distinct objects start with
        /// distinct ids unless ZalvitecID is assigned.
        /// </summary>
        private Guid _zalvitecID = Guid.NewGuid();

        #region Properties

        public string VirtualizationObjectRefID
        {
            get { return _virtualizationObjectRefID; }
            set
            {
                if (_virtualizationObjectRefID != value)
                {
                    _virtualizationObjectRefID = value;
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                }
            }
        }

        public Guid ZalvitecID
        {
            get { return _zalvitecID; }
            set
            {
                if (_zalvitecID != value)
                {
                    _zalvitecID = value;
                }
            }
        }

        /// <summary>
        /// Free-form slot for callers. Because the class is marked Serializable, whatever is stored
        /// here must also be serializable for binary serialization of the object to succeed.
        /// </summary>
        public object Tag { get; set; }

        #endregion
    }
}
