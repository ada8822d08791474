/*
 * Abstract base for VM configuration wrappers that own an XML-storable object of type T. The
 * constructor creates that object with new T(), and ToXml forwards to its ToXML. Clone makes a
 * deep copy by round-tripping the whole object through BinaryFormatter, so every subclass and
 * everything they reference must be serializable. Subclasses supply the name, version, path, BIOS,
 * disks, adapters and snapshot data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Facade.VirtualMachine
{
    [Serializable]
    public abstract class VirtualMachineConfigVzLegacy<T> : IVirtualMachineConfigVzLegacy
        where T : IXMLStorable, new()
    {
        /// <summary>
        /// Readonly and assigned only in the constructor, so Storage always returns the same
        /// instance for a given object. A clone gets its own deserialised copy of it.
        /// </summary>
        private readonly T _XMLStorage;
        public T Storage
        {
            get { return _XMLStorage; }
        }

        public abstract String Name { get; }
        public abstract String Version { get; }
        public abstract String VMPath { get; }

        public String ToXml()
        {
            return Storage.ToXML();
        }

        public IVirtualMachineConfigVzLegacy Clone()
        {
            return ObjectCopy(this) as VirtualMachineConfigVzLegacy<T>;
        }
        
        private static object ObjectCopy( object obj)
        {
            MemoryStream mStream = null;
            try
            {
                mStream = new MemoryStream(50000);
                // StreamingContextStates.Clone tells serialization callbacks that the graph is
                // being copied in memory rather than persisted. The 50000-byte capacity is only an
                // initial size, and the stream grows as needed.
                BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
                formatter.Serialize(mStream, obj);
                mStream.Seek(0, SeekOrigin.Begin);
                return formatter.Deserialize(mStream);
            }
            finally
            {
                if(mStream != null) mStream.Close();
            }
        }

        protected VirtualMachineConfigVzLegacy()
        {
            _XMLStorage = new T();
            
        }

        public abstract string Bios { get; set; }
        public abstract List<VirtualMachineDisk> GetDisks();
        public abstract List<VirtualMachineAdapter> GetAdapters();

        public abstract List<VirtualMachineFileLayoutSnapshotLayout> Snapshots { get; set; }
        public abstract List<Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutSnapshotLayout> Snapshots40 { get; set; }
        public abstract List<Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutSnapshotLayout> Snapshots50 { get; set; }

        public abstract string CurrentSnapshot { get; set; }
        public abstract Zalvitec.ixleVan.Facade.DTO.SnapshotDTO RootSnapshot { get; set; }

    }
}
