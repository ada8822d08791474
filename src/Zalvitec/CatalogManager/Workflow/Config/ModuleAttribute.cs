/*
 * Holds one name/value pair from a workflow step's configuration. ReadXml fills it from XML, but
 * it cannot be written back.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Zalvitec.CatalogManager.Workflow.Config
{
    public class ModuleAttribute : IXmlSerializable
    {
        protected string _name = "";
        protected string _value = "";

        public ModuleAttribute()
        {
        }

        public ModuleAttribute(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        #region IXmlSerializable members

        public XmlSchema GetSchema()
        {
            // We don't use a schema
            return null;
        }

        /// <summary>
        /// Reads the name and value attributes, then consumes the element. Any other current node
        /// is left unread, so callers check the element name first to keep the reader moving
        /// forward.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "ModuleAttribute")
            {
                this.Name = reader["name"];
                this.Value = reader["value"];
                // A self-closing element has no end tag, so ReadEndElement runs only for the long
                // form, which must have no child content.
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Serializing an instance throws, so these objects can be read from XML but not
            // written.
            throw new NotSupportedException();
        }

        #endregion
    }
}
