/*
 * XML-serializable record of a physical machine's name, UUID and disks, plus format and product
 * version strings, which ToXML renders as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Facade.Repositories
{
    [Serializable]

    public class PhysXmlStorage : IXMLStorable
    {
        /// <summary>
        /// One serializer shared by all instances, created once when the type is first used.
        /// </summary>
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(PhysXmlStorage));
        /// <summary>
        /// Format version that PhysConfig writes when building a record from live values.
        /// </summary>
        public const string CURRENT_VERSION = "1.0";
        public string Version { get; set; }
        public string ixleVanVersion { get; set; }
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
                // Serialization errors are logged and not rethrown, so the caller still gets the
                // writer's text, which may be empty or incomplete.
                _serializer.Serialize(new XmlTextWriter(writer), this);
            }
            catch (System.Exception e)
            {
                Logger.Get().WriteError("Toxml error: {0}", e.Message);
                Logger.Get().WriteError(e);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }

            return writer.ToString();
        }
        #endregion

        #region Properties

        public string MachineName { get; set; }
        public string Uuid { get; set; }
        public List<DiskInformation> Disks { get; set; }

        #endregion
    }
}
