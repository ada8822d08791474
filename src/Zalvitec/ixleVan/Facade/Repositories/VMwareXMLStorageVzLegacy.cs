/*
 * Serializes a VMware virtual machine's stored configuration to XML under the root element
 * VMwareXMLStorage. The stored data is the VirtualMachineConfigInfo, the snapshot file layouts,
 * the current snapshot name, the root snapshot, the BIOS text and two version strings. One
 * XmlSerializer is shared by every instance. It is built from this class plus the extra-type list,
 * so that derived device, controller and backing-info objects nested in the config can be written.
 * ToXML serializes into an in-memory string writer, logs any failure before rethrowing it, and
 * returns the resulting text.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.Vmware.Vim20;
using System.IO;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Facade.Repositories
{
    /// <summary>
    /// The root element is named VMwareXMLStorage rather than after the class, so the XML carries
    /// that name whichever class writes it.
    /// </summary>
    [Serializable]
    [XmlRoot("VMwareXMLStorage")]
    public class VMwareXMLStorageVzLegacy : IXMLStorable
    {
        public const string CURRENT_VERSION = "1.0";

        /// <summary>
        /// XmlSerializer must know up front every derived type that can occur where a base type is
        /// declared, such as a VirtualDisk inside a device list. Serializing an unlisted subtype
        /// throws InvalidOperationException, so any new device or backing class that can appear in
        /// the config has to be added here.
        /// </summary>
        public static readonly Type[] SerializiableTypes = new Type[]
                {
                	typeof(VirtualMachineConfigInfo),
                	typeof(VirtualMachineFileLayoutSnapshotLayout),
                	typeof (VirtualMachineVideoCard),
                	typeof (VirtualUSB),
                	typeof (VirtualSoundCard),
                	typeof (VirtualSerialPort),
                	typeof (VirtualSCSIPassthrough),
                	typeof (VirtualPointingDevice),
                	typeof (VirtualParallelPort),
                	typeof (VirtualKeyboard),
                	typeof (VirtualFloppy),
                	typeof (VirtualEthernetCard),
                	typeof (VirtualDisk),
                    typeof(VirtualController),
                	typeof (VirtualCdrom),
                    typeof(VirtualController),
                	typeof (VirtualUSBController),
                	typeof (VirtualSIOController),
                	typeof (VirtualSCSIController),
                	typeof (VirtualLsiLogicController),
                	typeof (VirtualBusLogicController),
                	typeof (VirtualPS2Controller),
                	typeof (VirtualPCIController),
                	typeof (VirtualIDEController),
                	typeof (VirtualSoundBlaster16),
                	typeof (VirtualEnsoniq1371),
                	typeof (VirtualVmxnet),
                	typeof (VirtualPCNet32),
                	typeof (VirtualE1000),
                	typeof (VirtualDevicePipeBackingInfo),
                	typeof (VirtualSerialPortPipeBackingInfo),
                	typeof (VirtualDeviceRemoteDeviceBackingInfo),
                	typeof (VirtualFloppyRemoteDeviceBackingInfo),
                	typeof (VirtualCdromRemoteAtapiBackingInfo),
                	typeof (VirtualCdromRemotePassthroughBackingInfo),
                	typeof (VirtualCdromAtapiBackingInfo),
                	typeof (VirtualDeviceDeviceBackingInfo),
                	typeof (VirtualSoundCardDeviceBackingInfo),
                	typeof (VirtualSerialPortDeviceBackingInfo),
                	typeof (VirtualSCSIPassthroughDeviceBackingInfo),
                	typeof (VirtualPointingDeviceDeviceBackingInfo),
                	typeof (VirtualParallelPortDeviceBackingInfo),
                	typeof (VirtualFloppyDeviceBackingInfo),
                	typeof (VirtualEthernetCardLegacyNetworkBackingInfo),
                	typeof (VirtualEthernetCardNetworkBackingInfo),
                	typeof (VirtualDiskRawDiskVer2BackingInfo),
                	typeof (VirtualDeviceFileBackingInfo),
                	typeof (VirtualParallelPortFileBackingInfo),
                	typeof (VirtualFloppyImageBackingInfo),
                	typeof (VirtualDiskRawDiskMappingVer1BackingInfo),
                	typeof (VirtualDiskFlatVer2BackingInfo),
                	typeof (VirtualDiskFlatVer1BackingInfo),
                	typeof (VirtualDiskSparseVer2BackingInfo),
                	typeof (VirtualDiskSparseVer1BackingInfo),
                	typeof (VirtualCdromIsoBackingInfo),
                    typeof(SharesInfo)
                };

        /// <summary>
        /// Starts as an empty list so a new instance serializes an empty SnapshotLayouts element
        /// instead of leaving it out. The setter may swap in another list.
        /// </summary>
        private List<Zalvitec.Vmware.Vim20.VirtualMachineFileLayoutSnapshotLayout> _virtualMachineFileLayoutSnapshotLayouts = new List<Zalvitec.Vmware.Vim20.VirtualMachineFileLayoutSnapshotLayout>();
        
        /// <summary>
        /// Static initializers run in textual order, so SerializiableTypes must stay declared above
        /// this line or it would still be null here. The serializer is built once because
        /// XmlSerializer constructors taking extra types generate a new serialization assembly on
        /// every call.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(VMwareXMLStorageVzLegacy), SerializiableTypes);
        private string _currentSnapshot;
        private VirtualMachineConfigInfo _VMConfig;


        /// <summary>
        /// XmlSerializer writes only public read/write members, so these properties, not the
        /// private fields behind them, decide what the XML contains.
        /// </summary>
        public SnapshotDTO RootSnapshot { get; set; }	
        public string Version { get; set; }
        public string ixleVanVersion { get; set; }

        public string CurrentSnapshot
        {
            get
            {
                return _currentSnapshot;
            }
            set
            {
                _currentSnapshot = value;
            }
        }

        public List<VirtualMachineFileLayoutSnapshotLayout> SnapshotLayouts
        {
            get
            {
                return _virtualMachineFileLayoutSnapshotLayouts;
            }
            set
            {
                _virtualMachineFileLayoutSnapshotLayouts = value;
            }
        }

        public VirtualMachineConfigInfo VMConfig
        {
            get
            {
                return _VMConfig;
            }
            set
            {
                _VMConfig = value;
            }
        }

        public string Bios { get; set; }

        public string ToXML()
        {
            StringWriter writer = null;

            try
            {
                writer = new StringWriter();


                // The whole instance graph is written through an XmlTextWriter wrapped around the
                // StringWriter, using the shared serializer and its extra-type list.
                _serializer.Serialize(new XmlTextWriter(writer), this);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Toxml Vzl error: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                // A bare throw keeps the original stack trace, so callers still receive the
                // serializer's exception after it has been logged.
                throw;
            }
            finally
            {
                // The null check covers the case where the StringWriter itself was never created.
                if (writer != null)
                    writer.Close();
            }
            // StringWriter keeps its buffered text after Close, so reading it here, after the
            // finally block has run, still returns the full XML.
            return writer.ToString();
        }
    }
}
