/*
 * Holds a VM's root snapshot, current snapshot name, snapshot layouts, configuration, BIOS string
 * and version strings, and turns them into XML with one shared XmlSerializer. That serializer is
 * built once, with the extra types in SerializiableTypes. Those types let derived device,
 * controller and backing-info objects inside VMConfig be written, because XmlSerializer rejects
 * instances of derived types it was not given. ToXML logs any serialization failure and rethrows
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Zalvitec.Logging;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Facade.Repositories
{
    [Serializable]
    public class VMwareXMLStorage : IXMLStorable
    {
        public const string CURRENT_VERSION = "1.0";

        /// <summary>
        /// Starts as an empty list, so SnapshotLayouts is non-null on a new instance. The setter
        /// still accepts null.
        /// </summary>
        private List<SnapshotLayoutDTO> _snapshotLayouts = new List<SnapshotLayoutDTO>();
        /// <summary>
        /// Extra types handed to the XmlSerializer constructor. Each concrete subtype that can sit
        /// behind a base-typed member of VirtualMachineConfigInfo has to appear here, or
        /// serializing an object that holds it throws InvalidOperationException.
        /// </summary>
        public static readonly Type[] SerializiableTypes = new Type[]
            {
                typeof(VirtualMachineConfigInfo),
                typeof(VirtualMachineFileLayoutSnapshotLayout),
                typeof(VirtualMachineVideoCard),
                typeof(VirtualUSB),
                typeof(VirtualSoundCard),
                typeof(VirtualSerialPort),
                typeof(VirtualSCSIPassthrough),
                typeof(VirtualPointingDevice),
                typeof(VirtualParallelPort),
                typeof(VirtualKeyboard),
                typeof(VirtualFloppy),
                typeof(VirtualEthernetCard),
                typeof(VirtualDisk),
                typeof(VirtualController),
                typeof(VirtualCdrom),
                typeof(VirtualController),
                typeof(VirtualUSBController),
                typeof(VirtualSIOController),
                typeof(VirtualSCSIController),
                typeof(VirtualLsiLogicController),
                typeof(VirtualBusLogicController),
                typeof(VirtualPS2Controller),
                typeof(VirtualPCIController),
                typeof(VirtualIDEController),
                typeof(VirtualSoundBlaster16),
                typeof(VirtualEnsoniq1371),
                typeof(VirtualVmxnet),
                typeof(VirtualPCNet32),
                typeof(VirtualE1000),
                typeof(VirtualDevicePipeBackingInfo),
                typeof(VirtualSerialPortPipeBackingInfo),
                typeof(VirtualDeviceRemoteDeviceBackingInfo),
                typeof(VirtualFloppyRemoteDeviceBackingInfo),
                typeof(VirtualCdromRemoteAtapiBackingInfo),
                typeof(VirtualCdromRemotePassthroughBackingInfo),
                typeof(VirtualCdromAtapiBackingInfo),
                typeof(VirtualDeviceDeviceBackingInfo),
                typeof(VirtualSoundCardDeviceBackingInfo),
                typeof(VirtualSerialPortDeviceBackingInfo),
                typeof(VirtualSCSIPassthroughDeviceBackingInfo),
                typeof(VirtualPointingDeviceDeviceBackingInfo),
                typeof(VirtualParallelPortDeviceBackingInfo),
                typeof(VirtualFloppyDeviceBackingInfo),
                typeof(VirtualEthernetCardLegacyNetworkBackingInfo),
                typeof(VirtualEthernetCardNetworkBackingInfo),
                typeof(VirtualDiskRawDiskVer2BackingInfo),
                typeof(VirtualDeviceFileBackingInfo),
                typeof(VirtualParallelPortFileBackingInfo),
                typeof(VirtualFloppyImageBackingInfo),
                typeof(VirtualDiskRawDiskMappingVer1BackingInfo),
                typeof(VirtualDiskFlatVer2BackingInfo),
                typeof(VirtualDiskFlatVer1BackingInfo),
                typeof(VirtualDiskSparseVer2BackingInfo),
                typeof(VirtualDiskSparseVer1BackingInfo),
                typeof(VirtualCdromIsoBackingInfo),
                typeof(SharesInfo)
            };

        /// <summary>
        /// Keeping this static matters. The XmlSerializer constructor that takes extra types
        /// generates a new assembly on every call and does not cache it, so building one per ToXML
        /// call would keep loading assemblies.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(VMwareXMLStorage), SerializiableTypes);

        #region Properties
        public SnapshotDTO RootSnapshot { get; set; }
        public string Version { get; set; }
        public string ixleVanVersion { get; set; }

        private string _currentSnapshot;
        public string CurrentSnapshot
        {
            get { return _currentSnapshot; }
            set { _currentSnapshot = value; }
        }

        public List<SnapshotLayoutDTO> SnapshotLayouts
        {
            get { return _snapshotLayouts; }
            set { _snapshotLayouts = value; }
        }

        private VirtualMachineConfigInfo _VMConfig;
        public VirtualMachineConfigInfo VMConfig
        {
            get { return _VMConfig; }
            set { _VMConfig = value; }
        }

        public string Bios { get; set; }

        #endregion
        

        public string ToXML()
        {
            // Declared outside the try so that the finally block can close the writer and the
            // return can read from it.
            StringWriter strWriter = null;
            
            try
            {               
                strWriter = new StringWriter();
                _serializer.Serialize(new System.Xml.XmlTextWriter(strWriter), this);                
            }
            catch (Exception e)
            {
                // Logs the message first and then the whole exception. The bare throw rethrows it
                // with its original stack trace.
                Logger.Get().WriteError("Toxml error: {0}", e.Message);
                Logger.Get().WriteError(e);
                throw;
            }
            finally
            {
                if (strWriter != null)
                    strWriter.Close();
            }

            // ToString still returns the written text after Close, because the StringBuilder
            // behind a StringWriter outlives disposal.
            return strWriter.ToString();
        }  
    }
}
