/*
 * Captures a virtual machine's state at the Vim40 API level as XML: a typed Vim40 configuration
 * object, a root snapshot of Snapshot40DTO type, a current-snapshot string, snapshot layouts, BIOS
 * text and two version strings. A single XmlSerializer, built once per class load, serializes the
 * whole graph and is given a list of Vim40 device, controller, backing and fault types as extra
 * known types, so subclass instances inside the configuration can be written. ToXML writes through
 * an XmlTextWriter into a StringWriter and returns the text. Any failure is logged and rethrown
 * after the writer has been closed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.Vmware;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Repositories
{
    [Serializable]
    public class VMwareXMLStorage40 : IXMLStorable
    {
        /// <summary>
        /// Format version constant; this class never copies it into Version.
        /// </summary>
        public const string CURRENT_VERSION = "1.0";
        /// <summary>
        /// Uses Snapshot40DTO rather than the SnapshotDTO of the 2.5 class; it is written as a
        /// nested element, and subclass objects reachable from it must also be known to the
        /// serializer.
        /// </summary>
        public Snapshot40DTO RootSnapshot { get; set; }
        public string Version { get; set; }
        public string ixleVanVersion { get; set; }

        /// <summary>
        /// Plain string with no checks; a null value leaves the CurrentSnapshot element out of the
        /// output.
        /// </summary>
        private string _currentSnapshot;
        public string CurrentSnapshot
        {
            get { return _currentSnapshot; }
            set
            {
                _currentSnapshot = value;
            }
        }
        /// <summary>
        /// Starts as an empty list so layouts can be added straight away, and on read XmlSerializer
        /// adds items into the list returned by the getter. Assigning null is allowed, and the
        /// SnapshotLayouts element is then omitted.
        /// </summary>
        private List<SnapshotLayoutDTO> _snapshotLayouts = new List<SnapshotLayoutDTO>();
        public List<SnapshotLayoutDTO> SnapshotLayouts
        {
            get { return _snapshotLayouts; }
            set
            {
                _snapshotLayouts = value;
            }
        }


        /// <summary>
        /// Extra types for the serializer: an object whose run-time type is a subclass of its
        /// declared member type can be written only if listed here, otherwise Serialize throws.
        /// Beyond the Vim25 list, this one also registers, among others, VirtualMachineVMCIDevice,
        /// VirtualLsiLogicSASController, ParaVirtualSCSIController, VirtualVmxnet3,
        /// VirtualEthernetCardDistributedVirtualPortBackingInfo and
        /// VirtualPCIPassthroughDeviceBackingInfo. FileAlreadyExists and ConcurrentAccess are not
        /// device types; listing them lets objects of those types be written wherever they appear
        /// in the graph. A change to this list takes effect the next time the class is loaded.
        /// </summary>
        public static readonly Type[] SerializiableTypes = new Type[]
                                                               {
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutSnapshotLayout),                                                         
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualMachineVideoCard),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualUSB),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualSoundCard),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualSerialPort),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualSCSIPassthrough),                                                               
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualPointingDevice),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualParallelPort),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualKeyboard),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualFloppy),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualEthernetCard),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualDisk),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualController),                                                                                                            
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualCdrom),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualMachineVMCIDevice),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualMachineVMIROM),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualController),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualUSBController),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualSIOController),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualSCSIController),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualLsiLogicController),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualBusLogicController),                                                                                                         
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualPS2Controller),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualPCIController),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualIDEController),   
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualLsiLogicSASController),
                                                                  typeof(Zalvitec.Vmware.Vim40.ParaVirtualSCSIController),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualSoundBlaster16),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualEnsoniq1371),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualVmxnet),                                                         
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualVmxnet2),  
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualVmxnet3),                                      
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualPCNet32),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualE1000),                                                                                                     
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualEthernetCardDistributedVirtualPortBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualDevicePipeBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualSerialPortPipeBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualDeviceRemoteDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualFloppyRemoteDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualCdromRemoteAtapiBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo),                                                                
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualDeviceDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualUSBUSBBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualSoundCardDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualSerialPortDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualSCSIPassthroughDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualPointingDeviceDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualParallelPortDeviceBackingInfo),
                                                                   typeof(Zalvitec.Vmware.Vim40.VirtualPCIPassthroughDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualFloppyDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualEthernetCardLegacyNetworkBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualEthernetCardNetworkBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualDiskRawDiskVer2BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualDiskPartitionedRawDiskVer2BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualCdromAtapiBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualCdromPassthroughBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualDeviceFileBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualSerialPortFileBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualParallelPortFileBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualFloppyImageBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualDiskRawDiskMappingVer1BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualDiskFlatVer2BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualDiskFlatVer1BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualDiskSparseVer2BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualDiskSparseVer1BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.SharesInfo),
                                                                  typeof(Zalvitec.Vmware.Vim40.VirtualMachineVMIROM),
                                                                  typeof(Zalvitec.Vmware.Vim40.FileAlreadyExists),
                                                                  typeof(Zalvitec.Vmware.Vim40.ConcurrentAccess)
                                                               };

        /// <summary>
        /// Must follow SerializiableTypes, because static initializers run in textual order and the
        /// array would otherwise still be null here. Building the serializer once avoids generating
        /// serialization code on every call, as happens with each construction that passes extra
        /// types. If construction throws, the first use of the class fails with
        /// TypeInitializationException, and every later use fails as well.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(VMwareXMLStorage40), SerializiableTypes);

        /// <summary>
        /// Typed Vim40 configuration; the device, controller and backing objects in its run-time
        /// graph are what the extra type list above serves.
        /// </summary>
        private Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo _VMConfig;
        public Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo VMConfig
        {
            get { return _VMConfig; }
            // Plain assignment; null is accepted and leaves the VMConfig element out of the
            // output.
            set
            {
                _VMConfig = value;
            }
        }

        /// <summary>
        /// Serialized as a child element like the other strings; omitted when null.
        /// </summary>
        public string Bios { get; set; }

  

    

        /// <summary>
        /// Serializes this instance with the shared static serializer and returns the XML text, or
        /// throws after logging if serialization fails.
        /// </summary>
        public string ToXML()
        {
            StringWriter sw = null;
            try
            {
                sw = new StringWriter();
                // The StringWriter buffers the output in memory; the XmlTextWriter writes it
                // unindented on one line, with a declaration naming utf-16, the StringWriter's
                // encoding.
                _serializer.Serialize(new System.Xml.XmlTextWriter(sw), this);
            }
            catch (Exception ex)
            {
                // Logs the message and then the full exception; the bare throw passes the original
                // exception on with its stack trace intact, so callers never receive partial XML
                // from this class.
                Zalvitec.Logging.Logger.Get().WriteError("Toxml 40 error: {0}", ex.Message);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
            finally
            {
                // Runs on both paths; the null check covers a failure before the StringWriter was
                // assigned.
                if (sw != null)
                    sw.Close();
            }
            // Reached only when Serialize succeeded; ToString on a closed StringWriter still
            // returns the text it buffered.
            return sw.ToString();
        }
    }
}
