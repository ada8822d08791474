/*
 * Wraps a PhysXmlStorage record holding a physical machine's name, UUID and disks. The record is
 * built either from live values or by deserializing stored XML, its values are exposed read-only
 * through IPhysicalMachineConfig, and ToXml writes it back out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Facade.Repositories
{
    [Serializable]
    public class PhysConfig : IPhysicalMachineConfig
    {
        private PhysXmlStorage _xmlStorage;

        /// <summary>
        /// from prototype to DTO
        /// </summary>
        public PhysConfig(string name, string uuid, Dictionary<int, DiskInformation> disks)
        {
            // Only the dictionary's values are kept, in its enumeration order; the integer keys
            // are dropped.
            List<DiskInformation> diskInfos = new List<DiskInformation>();

            foreach (KeyValuePair<int, DiskInformation> kvp in disks)
            {
                diskInfos.Add(kvp.Value);
            }

            // Stamps the current format version and the version of the assembly that holds this
            // class.
            _xmlStorage = new PhysXmlStorage
                              {
                                  Version = PhysXmlStorage.CURRENT_VERSION,
                                  ixleVanVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                                  MachineName = name,
                                  Uuid = uuid,
                                  Disks = diskInfos
                              };
        }

        /// <summary>
        /// From XML/DB to DTO
        /// </summary>
        public PhysConfig(string configXml)
        {
            XmlSerializer reader = new XmlSerializer(typeof(PhysXmlStorage));

            // DTD processing is prohibited, so XML carrying a DTD makes deserialization throw
            // instead of expanding entities; malformed XML throws too.
            _xmlStorage = (PhysXmlStorage)reader.Deserialize(new XmlTextReader(new StringReader(configXml)) { DtdProcessing = DtdProcessing.Prohibit });
        }

        #region Configuration Values

        public string Name
        {
            get
            {
                return _xmlStorage.MachineName;
            }
        }

        public string Uuid
        {
            get
            {
                return _xmlStorage.Uuid;
            }
        }

        #endregion

        /// <summary>
        /// Returns the stored list itself, so changes made through it appear in the next ToXml
        /// output.
        /// </summary>
        public List<DiskInformation> Disks
        {
            get
            {
                return _xmlStorage.Disks;
            }
        }

        /// <summary>
        /// serialize this configuration
        /// </summary>
        public string ToXml()
        {
            return this._xmlStorage.ToXML();
        }
    }
}
