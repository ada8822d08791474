/*
 * XML-serializable record of a VMware virtual machine, holding its config info, root snapshot,
 * snapshot layouts, current snapshot string, BIOS text and version strings, and rendering itself
 * as XML through ToXML. A single static serializer is built with a list of extra VMware types, so
 * objects held in base-typed members of the config can be written as their concrete subclasses.
 * Unlike PhysXmlStorage, a serialization failure is logged and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Zalvitec.ixleVan.Facade.Interfaces;
using System.Xml.Serialization;
using System.Xml;
using Zalvitec.Vmware.Vim50;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Facade.Repositories
{
    [Serializable]
    public class VMwareXMLStorage50 : IXMLStorable
    {
        /// <summary>
        /// XmlSerializer handles only the subclasses it is told about. Each concrete device,
        /// controller, backing-info or fault type that may sit in a base-typed member must be
        /// listed here, or Serialize throws InvalidOperationException when it meets one. Editing
        /// this list changes the serializer built below.
        /// </summary>
        public static readonly Type[] SerializiableTypes =  new Type[]
        {
		       typeof(VirtualMachineConfigInfo),
		       typeof(VirtualMachineFileLayoutSnapshotLayout),
		       //Hardware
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
		       typeof(VirtualMachineVMCIDevice),
		       typeof(VirtualMachineVMIROM),
		       
		       typeof(VirtualController),
		       typeof(VirtualUSBController),
		       typeof(VirtualSIOController),
		       typeof(VirtualSCSIController),
		       typeof(VirtualLsiLogicController),
		       typeof(VirtualBusLogicController),
		       typeof(VirtualPS2Controller),
		       typeof(VirtualPCIController),
		       typeof(VirtualIDEController),
		       typeof(VirtualLsiLogicSASController),
		       typeof(ParaVirtualSCSIController),

		       // More specialized devices
		       typeof(VirtualSoundBlaster16),
		       typeof(VirtualEnsoniq1371),
		       typeof(VirtualHdAudioCard),
		       typeof(VirtualVmxnet),
		       typeof(VirtualVmxnet2),
		       typeof(VirtualVmxnet3),
		       typeof(VirtualPCNet32),
		       typeof(VirtualE1000),
		       typeof(VirtualE1000e),
		       typeof(VirtualEthernetCardDistributedVirtualPortBackingInfo),
		       typeof(VirtualDevicePipeBackingInfo),
		       typeof(VirtualSerialPortPipeBackingInfo),
		       typeof(VirtualDeviceRemoteDeviceBackingInfo),
		       typeof(VirtualFloppyRemoteDeviceBackingInfo),
		       typeof(VirtualCdromRemoteAtapiBackingInfo),
		       typeof(VirtualCdromRemotePassthroughBackingInfo),
		       typeof(VirtualDeviceDeviceBackingInfo),
		       typeof(VirtualUSBUSBBackingInfo),
		       typeof(VirtualSoundCardDeviceBackingInfo),
		       typeof(VirtualSerialPortDeviceBackingInfo),
		       typeof(VirtualSCSIPassthroughDeviceBackingInfo),
		       typeof(VirtualPointingDeviceDeviceBackingInfo),
		       typeof(VirtualParallelPortDeviceBackingInfo),
		       typeof(VirtualPCIPassthroughDeviceBackingInfo),
		       typeof(VirtualFloppyDeviceBackingInfo),
		       typeof(VirtualEthernetCardLegacyNetworkBackingInfo),
		       typeof(VirtualEthernetCardNetworkBackingInfo),
		       typeof(VirtualDiskRawDiskVer2BackingInfo),
		       typeof(VirtualDiskPartitionedRawDiskVer2BackingInfo),
		       typeof(VirtualCdromAtapiBackingInfo),
		       typeof(VirtualCdromPassthroughBackingInfo),
		       typeof(VirtualDeviceFileBackingInfo),
		       typeof(VirtualSerialPortFileBackingInfo),
		       typeof(VirtualParallelPortFileBackingInfo),
		       typeof(VirtualFloppyImageBackingInfo),
		       typeof(VirtualDiskRawDiskMappingVer1BackingInfo),
		       typeof(VirtualDiskFlatVer2BackingInfo),
		       typeof(VirtualDiskFlatVer1BackingInfo),
		       typeof(VirtualDiskSparseVer2BackingInfo),
		       typeof(VirtualDiskSparseVer1BackingInfo),
		       typeof(VirtualCdromIsoBackingInfo),
		       typeof(VirtualUSBRemoteClientBackingInfo),
		       typeof(VirtualUSBRemoteHostBackingInfo),
		       typeof(VirtualDeviceURIBackingInfo),
		       typeof(VirtualSerialPortURIBackingInfo),
		       typeof(OvfUnsupportedDeviceBackingInfo),
		       typeof (VirtualDeviceBackingInfo),
		       typeof(SharesInfo),
		       typeof(VirtualMachineVMIROM),
		       //Faults
		       typeof(FileAlreadyExists),
		       typeof(ConcurrentAccess)
		};
        /// <summary>
        /// Built once per process, because the XmlSerializer constructor that takes extra types
        /// does not reuse its generated serialization assembly between calls. Creating one per
        /// ToXML call would generate a new assembly each time.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(VMwareXMLStorage50), SerializiableTypes);
        /// <summary>
        /// Format version constant; this class does not copy it into Version itself.
        /// </summary>
        public const string CURRENT_VERSION = "1.0";
        private string _currentSnapshot;
        /// <summary>
        /// Starts as an empty list, so callers can add layouts without a null check.
        /// </summary>
        private List<SnapshotLayoutDTO> _snapshotLayouts = new List<SnapshotLayoutDTO>();
        private VirtualMachineConfigInfo _VMConfig;

        /// <summary>
        /// Serialized along with the rest of the record; when null, the element is left out of the
        /// XML.
        /// </summary>
        public Snapshot50DTO RootSnapshot { get; set; }

        public string Version { get; set; }
        public string ixleVanVersion { get; set; }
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

        /// <summary>
        /// The VMware config object whose derived device and backing types need the
        /// SerializiableTypes list.
        /// </summary>
        public VirtualMachineConfigInfo VMConfig
        {
            get { return _VMConfig; }
            set { _VMConfig = value; }
        }
        public string Bios { get; set; }

        #region Methods
        /// <summary>
        /// Write self to string
        /// </summary>
        /// <returns></returns>
        public string ToXML()
        {
            StringWriter writer = null;
            try
            {
                writer = new StringWriter();
                // Writing through an XmlTextWriter over a StringWriter yields a UTF-16
                // declaration, since StringWriter reports UTF-16 as its encoding.
                _serializer.Serialize(new XmlTextWriter(writer), this);
            }
            catch (System.Exception e)
            {
                Logger.Get().WriteError("Toxml 50 error: {0}", e.Message);
                Logger.Get().WriteError(e);
                // After logging, the exception is rethrown, so callers never receive incomplete
                // XML; the finally block still closes the writer.
                throw;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }

            // Reading the text after Close works because a closed StringWriter keeps its buffer.
            return writer.ToString();
        }
        #endregion
    }
}
