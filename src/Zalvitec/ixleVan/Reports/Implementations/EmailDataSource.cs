/*
 * Holds the subject and HTML body of an email report in a string-keyed item dictionary, hands them
 * to a publisher, and saves or restores the dictionary as XML. The XML form is an
 * EmailDataSourceItems element with one item per entry. Each item has a key element and a value
 * element, which holds the value as written by an XmlSerializer for type object.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    public class EmailDataSource : IReportDataSource, IXmlSerializable
    {
        public EmailDataSource()
        {
            // Starts empty; SetData needs both the Subject and Body entries added before it runs.
            Items = new Dictionary<string, object>();
        }

        /// <summary>
        /// The subject of the email.
        /// </summary>
        public const string EMAIL_SUBJECT = "Subject";

        /// <summary>
        /// The complete html text code for the body of the email.
        /// </summary>
        public const string EMAIL_BODY = "Body";

        #region IReportDataSource Members

        /// <summary>
        /// Collection of arguments.
        /// </summary>
        public Dictionary<string, object> Items { get; set; }
        /// <summary>
        /// The indexer throws KeyNotFoundException when Subject or Body is missing. A present value
        /// that is not a string is skipped rather than copied.
        /// </summary>
        public void SetData(IPublisher publisher)
        {
            // Set subject
            var subject = Items[EMAIL_SUBJECT] as string;
            if (subject != null)
            {
                publisher.Items.Add(EMAIL_SUBJECT, subject);
            }

            // Set body
            var txt = Items[EMAIL_BODY] as string;
            if (txt != null)
            {
                publisher.Items.Add(EMAIL_BODY, txt);
            }
        }

        #endregion
        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Moves off the wrapper element the reader starts on, so the next node must be
            // EmailDataSourceItems itself; otherwise a schema exception is thrown.
            reader.Read();
            if (reader.LocalName == "EmailDataSourceItems")
            {
                XmlSerializer valueSer = new XmlSerializer(typeof(object));
                // An EmailDataSourceItems element with no item children leaves Items unchanged.
                bool subElement = reader.ReadToFollowing("item");
                if (subElement)
                {
                    reader.ReadStartElement("item");
                    reader.ReadStartElement("key");
                    var key = reader.ReadContentAsString();
                    reader.ReadEndElement();

                    reader.ReadStartElement("value");
                    var value = valueSer.Deserialize(reader);
                    reader.ReadEndElement();
                    // Items.Add throws if the XML repeats a key or if the key is already in Items.
                    Items.Add(key, value);
                    while (reader.ReadToNextSibling("item"))
                    {
                        reader.ReadStartElement("item");
                        reader.ReadStartElement("key");
                        key = reader.ReadContentAsString();
                        reader.ReadEndElement();

                        reader.ReadStartElement("value");
                        value = valueSer.Deserialize(reader);
                        reader.ReadEndElement();
                        Items.Add(key, value);
                    }
                }
            }
            else
            {
                throw new XmlSchemaException("Missing 'EmailDataSourceItems' element");
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer valueSer = new XmlSerializer(typeof(object));
            //outer container
            writer.WriteStartElement("EmailDataSourceItems");

            var keys = Items.Keys;
            foreach (var key in keys)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                writer.WriteString(key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                // Values are written with the same typeof(object) serializer that ReadXml uses to
                // read them back.
                valueSer.Serialize(writer, Items[key]);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        #endregion  
    }
}
