/*
 * Serves as the generic base for a virtual machine configuration backed by an XML-storable object
 * of type T, which the protected constructor creates through T's parameterless constructor.
 * Subclasses supply the machine's details: name, memory, CPUs, disks, adapters, snapshot layouts
 * and change tracking. This class provides XML output by handing off to the storage object, and
 * deep copies through an in-memory binary serialization round trip. Because Clone serializes the
 * whole object graph, the subclass, T and everything they reference must be binary-serializable.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using System.Xml.Serialization;
using System.IO;

namespace Zalvitec.ixleVan.Facade.VirtualMachine
{
    [Serializable]
    public abstract class VirtualMachineConfig<T> : IVirtualMachineConfig
		where T: IXMLStorable, new()
    {
        readonly T _XMLStorage;

        public T Storage
        {
            get { return _XMLStorage; }
        }

        public virtual SnapshotDTO RootSnapshot
        {
            get;
            set;
        }

        public abstract string Name { get; }

        public abstract string Version { get; }
        
		public abstract string VMPath { get; }

		public abstract string GuestFullName { get; }

        public abstract string Bios { get; set;  }

		public abstract int MemoryInMB { get; }

		public abstract int CPUCount { get; }

		public abstract bool ChangeBlockTrackingEnabled { get; set; }

		public abstract void ChangeDiskCapacity(int deviceKey, int newCapacityInKB);

        public abstract System.Collections.Generic.List<VirtualMachineDisk> GetDisks();
        public abstract System.Collections.Generic.List<VirtualMachineAdapter> GetAdapters();

	    public abstract System.Collections.Generic.List<SnapshotLayoutDTO> SnapshotLayouts { get; set; }

	    public abstract string CurrentSnapshot { get; set; }

        /// <summary>
        /// Returns the XML representation of the object.
        /// </summary>
        public String ToXml()
        {
            // The XML is whatever the storage object's ToXML produces.
            return _XMLStorage.ToXML();
        }

        /// <summary>
        /// Returns a deep copy of an object.
        /// </summary>
        /// <returns>Clone of this object instance.</returns>
        public IVirtualMachineConfig Clone()
        {
            // The deserialized copy has the same runtime subclass as this instance, so the cast
            // keeps the full subclass behind the interface.
            return ObjectCopy(this) as VirtualMachineConfig<T>;
        }

        /// <summary>
        /// Helper method to return a deep copy of an object.
        /// </summary>
        static object ObjectCopy(Object obj)
        {
            MemoryStream ms = null;

            try
            {
                // 50000 bytes is only the initial capacity; the stream grows if the graph is
                // larger.
                ms = new MemoryStream(50000);
                // The null surrogate selector keeps default handling for every type. The Clone
                // streaming context tells serialization callbacks and ISerializable types that the
                // data is being copied in memory rather than persisted.
                var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(null,
                                                                                   new
                                                                                       System.Runtime.Serialization.
                                                                                       StreamingContext(
                                                                                       System.Runtime.Serialization.
                                                                                           StreamingContextStates.
                                                                                           Clone));
                bf.Serialize(ms, obj);
                // Rewinds to the start, since after Serialize the position is at the end and
                // Deserialize would find no data.
                ms.Seek(0, SeekOrigin.Begin);
                return bf.Deserialize(ms);
            }
            finally
            {
                // The stream is closed whether serialization succeeds or throws, and any exception
                // still reaches the caller.
                if (ms != null)
                    ms.Close();
            }
        }

        protected VirtualMachineConfig ()
		{
            // Runs before any subclass constructor body, so the storage object already exists when
            // subclass code first touches Storage.
            _XMLStorage = new T();
		}
    }
}
