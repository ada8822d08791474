/*
 * Holds one virtual machine's name and UUID together with a list of map entries, each pairing a
 * change id string with an integer key. Both levels implement custom serialization: GetObjectData
 * writes values under fixed names, and the protected constructors read them back under the same
 * names, so a name changed on one side only breaks deserialization.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Zalvitec.Core.Replication.Interfaces;

#endregion

namespace Zalvitec.Core.Replication
{
    [Serializable]
    public class CbtMapping : ICbtMapping, ISerializable
    {
        /// <summary>
        /// Initialized so a default-constructed instance starts with an empty, non-null list.
        /// </summary>
        protected List<ICbtMap> _cbtMaps = new List<ICbtMap>();

        #region Properties

        public string VmName { get; set; }
        public string VmUuid { get; set; }
        public virtual List<ICbtMap> CbtMaps
        {
            get { return _cbtMaps; }
            set { _cbtMaps = value; }
        }

        #endregion Properties

        #region Constructor

        public CbtMapping(){}
        protected CbtMapping(SerializationInfo info, StreamingContext context)
        {
            VmName = info.GetString("VmName");
            VmUuid = info.GetString("VmUuid");
            // Restores the list into the backing field directly, bypassing any override of the
            // CbtMaps property.
            _cbtMaps = (List<ICbtMap>) info.GetValue("CbtMaps", typeof (List<ICbtMap>));
        }

        #endregion Constructor

        #region Methods

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("VmName", VmName);
            info.AddValue("VmUuid", VmUuid);
            // Reads through the virtual property, so a subclass override decides which list gets
            // written.
            info.AddValue("CbtMaps", CbtMaps);
        }

        #endregion Methods

        #region Nested Classes

        [Serializable]
        public class CbtMapEntry : ICbtMap, ISerializable
        {
            public CbtMapEntry(){}

            public CbtMapEntry(string changeId, int key)
            {
                ChangeId = changeId;
                Key = key;
            }
            protected CbtMapEntry(SerializationInfo info, StreamingContext context)
            {
                ChangeId = info.GetString("ChangeId");
                // Key is stored as an int, so GetInt32 reads it back without conversion.
                Key = info.GetInt32("Key");
            }
            public string ChangeId { get; set; }

            public int Key { get; set; }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("ChangeId", ChangeId);
                info.AddValue("Key", Key);
            }
        }

        #endregion Nested Classes

    }
}
