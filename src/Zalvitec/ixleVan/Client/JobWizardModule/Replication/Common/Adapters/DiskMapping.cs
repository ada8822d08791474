/*
 * Serializable mapping of one virtual disk, identified by key and unit number, from a source
 * datastore path to a target path. It fills in the Mapping contract. Custom serialization writes
 * and reads the four fields under matching names, comparison orders by key, and cloning rebuilds a
 * mapping from the same four values.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.Vmware.Vim;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters
{
    [Serializable]
    public class DiskMapping : Mapping
    {
        #region Private fields 

        private int _key;
        private DatastorePath _sourcePath;
        private DatastorePath _targetPath;
        private int _unitNumber;

        #endregion

        /// <summary>
        /// Reads back the names written in GetObjectData; a key renamed on one side and not the
        /// other breaks deserialization.
        /// </summary>
        protected DiskMapping(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _key = info.GetInt32("_key");
            _unitNumber = info.GetInt32("_unitNumber");
            _sourcePath = (DatastorePath)info.GetValue("_sourcePath", typeof(DatastorePath));
            _targetPath = (DatastorePath)info.GetValue("_targetPath", typeof(DatastorePath));
        }

        /// <summary>
        /// Both paths stay null when only this constructor is used.
        /// </summary>
        public DiskMapping(int diskKey, int unitNumber)
        {
            Key = diskKey;
            UnitNumber = unitNumber;
        }

        public DiskMapping(int diskKey, int unitNumber, DatastorePath sourcePath, DatastorePath targetPath)
            : this(diskKey, unitNumber)
        {
            SourcePath = sourcePath;
            TargetPath = targetPath;
        }

        public DatastorePath SourcePath
        {
            get { return _sourcePath; }
            set { _sourcePath = value; }
        }

        public DatastorePath TargetPath
        {
            get { return _targetPath; }
            set { _targetPath = value; }
        }

        public int UnitNumber
        {
            get { return _unitNumber; }
            set { _unitNumber = value; }
        }

        public int Key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// Orders by key alone, so two mappings with the same key and different unit numbers
        /// compare as equal; null or any argument that is not a DiskMapping gives -1.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (obj is DiskMapping)
            {
                return _key.CompareTo((obj as DiskMapping)._key);
            }
            return -1;
        }

        /// <summary>
        /// Goes through the four-argument constructor, so key, unit number and both paths carry
        /// over.
        /// </summary>
        public override object Clone()
        {
            var dm = new DiskMapping(_key, _unitNumber, _sourcePath, _targetPath);
            return dm;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_key", _key);
            info.AddValue("_unitNumber", _unitNumber);
            info.AddValue("_sourcePath", _sourcePath);
            info.AddValue("_targetPath", _targetPath);
        }
    }
}
