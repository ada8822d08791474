/*
 * Holds a serializable record of a VM's name and UUID plus a list of per-disk entries, each
 * pairing a Cid and a path with a device key. The container and its nested entry type both write
 * and read their fields through ISerializable under fixed names. The names used in GetObjectData
 * and in the deserializing constructors must therefore stay identical.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Zalvitec.Core.Replication.Interfaces;

namespace Zalvitec.Core.Replication
{
    [Serializable]
    public class CidsMapping : ICidsMapping, ISerializable
    {
        public string VmName { get; set; }
        public string VmUuid { get; set; }
        public virtual List<ICidMap> CidMaps
        {
            get { return _cidMaps; }
            set { _cidMaps = value; }
        }
        /// <summary>
        /// Starts empty so a new mapping can take entries at once; the deserializing constructor
        /// replaces it with the stored list, and the setter accepts any list, including null.
        /// </summary>
        protected List<ICidMap> _cidMaps = new List<ICidMap>();

        #region Constructors

        public CidsMapping() { }

        /// <summary>
        /// Reads the same three names that GetObjectData writes; if a key is renamed on one side
        /// only, GetString or GetValue throws for data written under the old name.
        /// </summary>
        protected CidsMapping(SerializationInfo info, StreamingContext context)
        {
            VmName = info.GetString("VmName");
            VmUuid = info.GetString("VmUuid");
            _cidMaps = (List<ICidMap>)info.GetValue("CidMaps", typeof(List<ICidMap>));
        }

        #endregion Constructors

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("VmName", VmName);
            info.AddValue("VmUuid", VmUuid);
            info.AddValue("CidMaps", CidMaps);
        }


        [Serializable]
        public class CIDMapEntry : ICidMap, ISerializable
        {
            #region ICIDMap members

            public string Cid { get; set; }
            public string Path { get; set; }
            public int Key { get; set; }

            #endregion ICIDMap members

            #region Constructors

            public CIDMapEntry(string cid, string path, int key)
            {
                Cid = cid;
                Path = path;
                Key = key;
            }

            /// <summary>
            /// Key is read with GetInt32 to match the int value written by GetObjectData.
            /// </summary>
            protected CIDMapEntry(SerializationInfo info, StreamingContext context)
            {
                Cid = info.GetString("Cid");
                Path = info.GetString("Path");
                Key = info.GetInt32("Key");
            }

            #endregion Constructors

            #region ISerializable Members

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("Cid", Cid);
                info.AddValue("Path", Path);
                info.AddValue("Key", Key);
            }

            #endregion
        }
        #endregion
    }
}
