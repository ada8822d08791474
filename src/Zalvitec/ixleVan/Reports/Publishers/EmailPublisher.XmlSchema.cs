/*
 * Reads and writes the email publisher's persisted settings as XML. The format is a Version
 * attribute on the publisher element, then EmailSubject, EmailBody and an EmailList of Email
 * children, in that fixed order. WriteXml emits exactly the sequence that ReadXml_1 checks for, so
 * reordering either side breaks round-tripping. ReadXml picks up the version, then reads with
 * format 1 whatever the version says.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Zalvitec.ixleVan.Reports.Publishers
{
    public partial class EmailPublisher : IXmlSerializable
    {
        #region IXmlSerializable Members

        /// <summary>
        /// No schema is provided.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Deserializes the xml and reads the email subject, body and notification list.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            // The Version attribute is read only when the reader sits on a Publisher element. If
            // the attribute is absent, _version keeps its prior value, which the constructor sets
            // to CURRENT_VERSION.
            if (reader.LocalName == "Publisher")
                if (reader.MoveToAttribute("Version"))
                    _version = (string) reader.ReadContentAsObject();

            switch (_version)
            {
                case CURRENT_VERSION:
                    ReadXml_1(reader);
                    break;
                default:
                    ReadXml_1(reader);
                    break;
            }
        }

        /// <summary>
        /// Each element must follow directly after the previous one. ReadElementContentAsString
        /// consumes an element including its end tag, leaving the reader on the next node, which
        /// the following check inspects. Any element out of place throws XmlSchemaException.
        /// </summary>
        private void ReadXml_1(XmlReader reader)
        {
            //move to the first element
            reader.Read();

            //Read Email Subject
            if (reader.LocalName == "EmailSubject")
            {
                _subject = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'EmailSubject' element");
            }

            //Read Email Body
            if (reader.LocalName == "EmailBody")
            {
                _body = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'EmailBody' element");
            }


            //Read Notification List 
            if (reader.LocalName == "EmailList")
            {
                // IsEmptyElement must be captured before moving, because ReadToFollowing on a
                // self-closing EmailList would search beyond it. An empty list is skipped with a
                // single Read. A list with content ends on its end tag and is consumed with
                // ReadEndElement.
                bool isEmptyList = reader.IsEmptyElement;
                bool hasNotifications = !isEmptyList && reader.ReadToFollowing("Email");

                //read the notifications
                if (hasNotifications)
                {
                    List<String> emailList = new List<string>();

                    do
                    {
                        // ReadString leaves the reader on the Email end tag. From there
                        // ReadToNextSibling finds the next Email or stops at the EmailList end
                        // tag.
                        String notification = reader.ReadString();

                        emailList.Add(notification);

                    } while (reader.ReadToNextSibling("Email"));

                    // Addresses are appended to whatever the list already holds; nothing is
                    // cleared first.
                    _notificationList.AddRange(emailList);
                }

                if (isEmptyList)
                    reader.Read();
                else
                    reader.ReadEndElement();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Value' element");
            }
        }


        /// <summary>
        /// Serializes the persistent part of the Notification List publisher object to XML.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            // The attribute has to be written first, because attributes can only be added while
            // the publisher's start tag is still open, before any child element.
            writer.WriteAttributeString("Version", Version);

            //write Subject
            writer.WriteStartElement("EmailSubject");
            writer.WriteString(_subject);
            writer.WriteEndElement();

            //write Body
            writer.WriteStartElement("EmailBody");
            writer.WriteString(_body);
            writer.WriteEndElement();
            
            //write Notification List
            writer.WriteStartElement("EmailList");
            foreach (String email in _notificationList)
            {
                writer.WriteStartElement("Email");
                writer.WriteString(email);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}
