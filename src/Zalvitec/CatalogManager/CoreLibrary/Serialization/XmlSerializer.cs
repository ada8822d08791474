/*
 * Static helpers around the framework XmlSerializer: ToFile writes an object's XML to a file,
 * while FromString places text in an in-memory stream and passes it to FromStream, which
 * deserializes with DTDs prohibited and no resolver.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Zalvitec.CatalogManager.CoreLibrary.Serialization
{
    public class XmlSerializer
    {
        /// <summary>
        /// Serializes the specified object and writes it out to the specified file.
        /// </summary>
        /// <param name="o"></param>
        /// <param name="filePath"></param>
        public static void ToFile(object o, string filePath)
        {
            // A StreamWriter opened on a path overwrites any existing file and writes UTF-8.
            StreamWriter writer = new StreamWriter(filePath);

            // Uses the runtime type of o, so a derived object is serialized with its own members;
            // o must not be null.
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(o.GetType());
            serializer.Serialize(writer, o);

            writer.Close();
        }

        public static ReturnType FromString<ReturnType>(string xml)
            where ReturnType : class
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        writer.Write(xml);
                        // Flush moves the buffered text into the MemoryStream; without it the
                        // reader could find the stream empty.
                        writer.Flush();

                        // Rewinds so reading begins at the first written byte rather than at the
                        // end.
                        stream.Seek(0, SeekOrigin.Begin);

                        ReturnType item = XmlSerializer.FromStream<ReturnType>(reader);

                        return item;
                    }
                }
            }
        }

        public static ReturnType FromStream<ReturnType>(StreamReader reader)
            where ReturnType : class
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ReturnType));

            XmlReaderSettings settings = new XmlReaderSettings();
            // Prohibiting DTDs and clearing the resolver stop the reader from processing document
            // type definitions or fetching external resources.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;

            using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            {
                // The as cast yields null instead of throwing when the deserialized object is not
                // a ReturnType.
                ReturnType item = serializer.Deserialize(xmlReader) as ReturnType;

                return item;
            }
        }
    }
}
