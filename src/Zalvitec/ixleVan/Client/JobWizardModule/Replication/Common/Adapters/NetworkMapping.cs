/*
 * Serializable pairing of a source network name with a target network name, built on Mapping; its
 * serialization constructor reads the same two keys that GetObjectData writes.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.Vmware.Vim;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters
{
    [Serializable]
    public class NetworkMapping : Mapping
    {
        private string _SourceName;
        private string _TargetName;

        public NetworkMapping(string source, string destination)
        {
            _SourceName = source;
            _TargetName = destination;
        }

        protected NetworkMapping(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _SourceName = info.GetString("_SourceName");
            _TargetName = info.GetString("_TargetName");
        }

        public string SourceName
        {
            get { return _SourceName; }
            set { _SourceName = value; }
        }

        public string TargetName
        {
            get { return _TargetName; }
            set { _TargetName = value; }
        }

        /// <summary>
        /// Orders by source name using culture-sensitive string comparison. An argument that is not
        /// a NetworkMapping, null included, gives -1, and a null source name on this instance
        /// throws.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (obj is NetworkMapping)
            {
                return _SourceName.CompareTo((obj as NetworkMapping)._SourceName);
            }
            return -1;
        }

        public override object Clone()
        {
            return new NetworkMapping(_SourceName, _TargetName);
        }

        /// <summary>
        /// These key names must match the ones read in the serialization constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_SourceName", _SourceName);
            info.AddValue("_TargetName", _TargetName);
        }
    }
}
