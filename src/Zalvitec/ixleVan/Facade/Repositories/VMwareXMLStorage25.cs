/*
 * Captures a virtual machine's state at the Vim25 API level as XML: a typed configuration object,
 * a root snapshot, a current-snapshot string, a list of snapshot layouts, BIOS text and two
 * version strings. One XmlSerializer, built once per class load with a long list of Vim25 device,
 * controller and backing types as extra known types, serializes the whole object graph in one
 * pass. ToXML writes through an XmlTextWriter into a StringWriter and returns the text. Unlike the
 * legacy storage class, a serialization failure here is logged and then rethrown, so callers
 * either get complete XML or an exception.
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
    public class VMwareXMLStorage25 : IXMLStorable
    {
        /// <summary>
        /// Format version constant; this class never copies it into Version.
        /// </summary>
        public const string CURRENT_VERSION = "1.0";
        /// <summary>
        /// Written as a nested element holding the serialized SnapshotDTO; any subclass objects
        /// reachable from it also need to be known to the serializer.
        /// </summary>
        public SnapshotDTO RootSnapshot { get; set; }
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
        /// Starts as an empty list so callers can add layouts without creating one, and on read
        /// XmlSerializer adds items into the list the getter returns. The setter accepts any list,
        /// including null, in which case no SnapshotLayouts element is written.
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
        /// Extra types given to the serializer so that subclass instances in the object graph, such
        /// as particular devices, controllers and backings held in base-typed members, can be
        /// written; any unlisted subclass makes Serialize throw. Compared with the Vim20 list in
        /// VMwareXMLLegacyStorage, this one adds, among others, VirtualVmxnet2,
        /// VirtualUSBUSBBackingInfo, VirtualDiskPartitionedRawDiskVer2BackingInfo,
        /// VirtualCdromPassthroughBackingInfo, VirtualSerialPortFileBackingInfo and
        /// VirtualMachineVMIROM.
        /// </summary>
        public static readonly Type[] SerializiableTypes = new Type[]
                                                               {
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualMachineConfigInfo),
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualMachineFileLayoutSnapshotLayout),                                                         
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualMachineVideoCard),
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualUSB),
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualSoundCard),
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualSerialPort),
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualSCSIPassthrough),                                                               
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualPointingDevice),
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualParallelPort),
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualKeyboard),
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualFloppy),
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualEthernetCard),
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualDisk),
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualController),                                                                                                            
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualCdrom),
                                                                   typeof(Zalvitec.Vmware.Vim25.VirtualController),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualUSBController),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualSIOController),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualSCSIController),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualLsiLogicController),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualBusLogicController),                                                                                                         
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualPS2Controller),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualPCIController),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualIDEController),   
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualSoundBlaster16),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualEnsoniq1371),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualVmxnet),                                                         
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualVmxnet2),                                        
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualPCNet32),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualE1000),                                                                                                     
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualDevicePipeBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualSerialPortPipeBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualDeviceRemoteDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualFloppyRemoteDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualCdromRemoteAtapiBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualCdromRemotePassthroughBackingInfo),                                                                
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualDeviceDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualUSBUSBBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualSoundCardDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualSerialPortDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualSCSIPassthroughDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualPointingDeviceDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualParallelPortDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualFloppyDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualEthernetCardLegacyNetworkBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualEthernetCardNetworkBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualDiskRawDiskVer2BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualDiskPartitionedRawDiskVer2BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualCdromAtapiBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualCdromPassthroughBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualDeviceFileBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualSerialPortFileBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualParallelPortFileBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualFloppyImageBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualDiskRawDiskMappingVer1BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualDiskFlatVer2BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualDiskFlatVer1BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualDiskSparseVer2BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualDiskSparseVer1BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualCdromIsoBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.SharesInfo),
                                                                  typeof(Zalvitec.Vmware.Vim25.VirtualMachineVMIROM)
                                                               };

        /// <summary>
        /// Must stay below SerializiableTypes because static initializers run in textual order;
        /// above it, the array would still be null here. Built once and reused by every ToXML call,
        /// since constructing a serializer with extra types generates code each time; a failure
        /// here surfaces as TypeInitializationException on first use of the class.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(VMwareXMLStorage25), SerializiableTypes);

        /// <summary>
        /// Typed Vim25 configuration; its run-time object graph is what needs the extra types
        /// registered above.
        /// </summary>
        private Zalvitec.Vmware.Vim25.VirtualMachineConfigInfo _VMConfig;
        public Zalvitec.Vmware.Vim25.VirtualMachineConfigInfo VMConfig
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
        /// Serialized as a child element; left out of the output when null.
        /// </summary>
        public string Bios { get; set; }

 
      

        /// <summary>
        /// Serializes this instance with the shared serializer and returns the XML text, or throws
        /// if serialization fails.
        /// </summary>
        public string ToXML()
        {
            StringWriter sw = null;
            try
            {
                // Output is buffered in memory; the XmlTextWriter adds no indentation, and its
                // declaration names utf-16, the StringWriter's encoding.
                sw = new StringWriter();
                _serializer.Serialize(new
                System.Xml.XmlTextWriter(sw), this);

            }
            catch (Exception ex)
            {
                // Logs the message and then the full exception, and the bare throw rethrows with
                // the original stack trace intact; the finally block still closes the writer while
                // the exception propagates.
                Zalvitec.Logging.Logger.Get().WriteError("Toxml 25 error: {0}", ex.Message);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
                throw;
            }
            finally
            {
                // The null check covers a failure before the StringWriter was assigned.
                if (sw != null)
                    sw.Close();
            }
            // Reached only after a successful Serialize; ToString on a closed StringWriter still
            // returns the buffered text.
            return sw.ToString();
        }
    }
}
