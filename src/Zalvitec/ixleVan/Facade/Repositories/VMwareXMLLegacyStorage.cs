/*
 * Holds a virtual machine configuration kept as plain text, together with BIOS text and two
 * version strings, and turns the whole object into an XML string. A single XmlSerializer, built
 * once when the class is first used, handles the object and is given a long list of Vim20
 * configuration, device, controller and backing types as extra known types. ToXML writes through
 * an XmlTextWriter into a StringWriter and returns the text it collected. Serialization failures
 * are logged and not passed on to the caller, which still receives the writer's text.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.Vmware;

namespace Zalvitec.ixleVan.Facade.Repositories
{
    [Serializable]
    public class VMwareXMLLegacyStorage : IXMLStorable
    {
        /// <summary>
        /// Format version constant; this class never copies it into Version.
        /// </summary>
        public const string CURRENT_VERSION = "1.0";
        /// <summary>
        /// Public read/write properties become child elements of a root element named after the
        /// class, since no XmlRoot attribute renames it; renaming the class or these properties
        /// changes the element names in the output.
        /// </summary>
        public string Version { get; set; }
        public string ixleVanVersion { get; set; }
        /// <summary>
        /// Passed to the serializer as extra types. XmlSerializer writes an object whose run-time
        /// type differs from its declared member type only if that type is known to it, otherwise
        /// Serialize throws; this list names the Vim20 configuration, device, controller and
        /// backing subclasses. A type added here takes effect the next time the class is loaded,
        /// because the serializer is built only once.
        /// </summary>
        public static readonly Type[] SerializiableTypes = new Type[]
                                                               {
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo),
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualMachineFileLayoutSnapshotLayout),                                                         
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualMachineVideoCard),
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualUSB),
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualSoundCard),
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualSerialPort),
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualSCSIPassthrough),                                                               
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualPointingDevice),
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualParallelPort),
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualKeyboard),
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualFloppy),
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualEthernetCard),
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualDisk),
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualController),                                                                                                            
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualCdrom),
                                                                   typeof(Zalvitec.Vmware.Vim20.VirtualController),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualUSBController),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualSIOController),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualSCSIController),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualLsiLogicController),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualBusLogicController),                                                                                                           
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualPS2Controller),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualPCIController),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualIDEController),   
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualSoundBlaster16),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualEnsoniq1371),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualVmxnet),                                                            
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualPCNet32),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualE1000),                                                                                                        
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualDevicePipeBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualSerialPortPipeBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualDeviceRemoteDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualFloppyRemoteDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualCdromRemoteAtapiBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualCdromRemotePassthroughBackingInfo),                                                                
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualCdromAtapiBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualDeviceDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualSoundCardDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualSerialPortDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualSCSIPassthroughDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualPointingDeviceDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualParallelPortDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualFloppyDeviceBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualEthernetCardLegacyNetworkBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualEthernetCardNetworkBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualDiskRawDiskVer2BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualDeviceFileBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualParallelPortFileBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualFloppyImageBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualDiskRawDiskMappingVer1BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualDiskFlatVer2BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualDiskFlatVer1BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualDiskSparseVer2BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualDiskSparseVer1BackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.VirtualCdromIsoBackingInfo),
                                                                  typeof(Zalvitec.Vmware.Vim20.SharesInfo)
                                                               };

        /// <summary>
        /// Static field initializers run in textual order, so SerializiableTypes must stay above
        /// this line; if it were moved below, this constructor would receive a null array. Building
        /// the serializer once and reusing it matters because an XmlSerializer made with extra
        /// types generates serialization code each time it is constructed. If construction fails,
        /// the first use of the class throws TypeInitializationException.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(VMwareXMLLegacyStorage), SerializiableTypes);
        /// <summary>
        /// Keeps the configuration as raw text, whereas the 2.5 and 4.0 storage classes keep a
        /// typed configuration object.
        /// </summary>
        private string _VMConfig;
        public string VMConfig
        {
            get { return _VMConfig; }
            // Plain assignment with no checks; a null value is accepted, and XmlSerializer then
            // leaves the VMConfig element out of the output.
            set
            {
                _VMConfig = value;
            }
        }

        /// <summary>
        /// Serialized as a child element like the other string properties; left out of the output
        /// when null.
        /// </summary>
        public string Bios { get; set; }

     
        /// <summary>
        /// Serializes this instance with the shared static serializer and returns the resulting XML
        /// text.
        /// </summary>
        public string ToXML()
        {
            StringWriter sw = null;
            try
            {
                // All output is buffered in memory; the XmlTextWriter uses no indentation, so the
                // XML comes out on one line, and its declaration names utf-16, the StringWriter's
                // encoding.
                sw = new StringWriter();
                _serializer.Serialize(new
                System.Xml.XmlTextWriter(sw), this);

            }
            catch (Exception ex)
            {
                // The failure is logged twice, first as the message text and then as the full
                // exception, and then swallowed: the caller sees no exception and receives
                // whatever text the writer holds at that point.
                Zalvitec.Logging.Logger.Get().WriteError("Toxml Legacy error: {0}", ex.Message);
                Zalvitec.Logging.Logger.Get().WriteError(ex);
            }
            finally
            {
                // Runs on success and failure alike; the null check covers a failure before the
                // StringWriter was assigned.
                if (sw != null)
                    sw.Close();
            }
            // ToString on a closed StringWriter still returns the buffered text, so reading it
            // after the finally block works.
            return sw.ToString();
        }


       
    }
}
