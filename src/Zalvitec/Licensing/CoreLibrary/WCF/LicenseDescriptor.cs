/*
 * Holds a license's product name, company name and feature list and converts it to and from XML.
 * ToXml lets XmlSerializer write the LicenseDescriptor root and call WriteXml for its contents,
 * and the string constructor feeds such text back through ReadXml. ReadXml reads children by
 * position, so it depends on the element order that WriteXml produces. Dates that fail to parse
 * become the current time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Zalvitec.Licensing.CoreLibrary.WCF
{
    [DataContract]
    public class LicenseDescriptor : IXmlSerializable
    {       
        public LicenseDescriptor()
        {
            
        }

        /// <summary>
        /// Rebuilds a descriptor from text made by ToXml; whitespace is ignored because ReadXml
        /// steps through nodes by position and indentation text would land between them.
        /// </summary>
        public LicenseDescriptor(string serializedLicenseDescriptorXml)
        {
            StringReader stringReader = null;
            XmlReader reader = null;
            try
            {
                // Init Stringreader
                stringReader = new StringReader(serializedLicenseDescriptorXml);
                // Create Settingsobject for XmlReader
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.IgnoreWhitespace = true;
                // Init XmlReader
                reader = XmlReader.Create(stringReader, settings);

                // Read
                ReadXml(reader);
            }
            finally
            {
                // Cleanup Resources
                if (reader != null)
                {
                    reader.Close();
                }
                if (stringReader != null)
                {
                    stringReader.Close();
                }
            }
        }

        /// <summary>
        /// Exposed only through the read-only Features property; ReadXml appends to it, so reading
        /// into a used instance adds to the features already there.
        /// </summary>
        private readonly List<FeatureDescriptor> _features = new List<FeatureDescriptor>();

        [DataMember]
        public string ProductName { get; set; }

        [DataMember]
        public string CompanyName { get; set; }

        [DataMember]
        public List<FeatureDescriptor> Features
        {
            get { return _features; }
        }

        public string ToXml()
        {
            StringWriter stringWriter = null;
            try
            {

                stringWriter = new StringWriter();
                var xmlSerializer = new XmlSerializer(typeof(LicenseDescriptor));
                xmlSerializer.Serialize(new XmlTextWriter(stringWriter), this);
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }

            return stringWriter.ToString();
            
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var cultureInfo = new CultureInfo("en-US");

            // Expects the reader on the root element, which both the string constructor and
            // XmlSerializer provide.
            reader.ReadStartElement("LicenseDescriptor");
            ProductName = reader.ReadElementString("Product");
            CompanyName = reader.ReadElementString("CompanyName");
            reader.ReadStartElement("Features");

            // Each pass reads one Feature, and the loop ends at an end tag. An empty list is
            // written as a self-closing Features element, so the loop sees the root's end tag at
            // once and the final ReadEndElement consumes that.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                // The name comes from the Feature start tag before Read moves into its children;
                // an unknown name makes Enum.Parse throw and aborts the whole read.
                var featureType = (FeatureTypes)Enum.Parse(typeof(FeatureTypes), reader.GetAttribute("Name"));
                reader.Read();
                
                DateTime installationDate;
                try
                {
                    // Any failure, from a missing element to an unreadable date, falls back to the
                    // current time.
                    installationDate = GetDateFromString(reader.ReadElementString("InstallationDate"), cultureInfo);
                }
                catch (Exception)
                {
                    installationDate = DateTime.Now;
                }

                // CpuCount and MachineCount are read by position without checking element names,
                // so their order must match WriteXml.
                var cpuCount = reader.ReadElementContentAsInt();
                var machineCount = reader.ReadElementContentAsInt();
                var version = (VersionTypes) Enum.Parse(typeof (VersionTypes), reader.ReadElementString("Version"));
                var featureDescriptor = new FeatureDescriptor
                                            {
                                                CpuCount = cpuCount,
                                                MachineCount = machineCount,
                                                FeatureType = featureType,
                                                Version = version,
                                                InstallationDate = installationDate
                                            };

                var trialPeriod = 0;
                var extension = 0;

                // At most one of IsTrial or IsTerm follows Version; a feature with neither goes
                // straight to its end tag.
                if (reader.Name == "IsTrial")
                {
                    // These two parses sit outside any try, so a missing or non-numeric Days or
                    // Extension attribute throws out of ReadXml.
                    trialPeriod = int.Parse(reader.GetAttribute("Days"));
                    extension = int.Parse(reader.GetAttribute("Extension"));

                    DateTime expirationDate;

                    try
                    {
                        expirationDate = GetDateFromString(reader.GetAttribute("ExpirationDate"), cultureInfo);
                    }
                    catch
                    {
                        expirationDate = DateTime.Now;
                    }

                    // Steps past the IsTrial element, which carries only attributes, so the reader
                    // reaches the Feature end tag.
                    reader.Read();

                    featureDescriptor.Trial = new TrialDescriptor
                                                  {
                                                      TrialPeriod = trialPeriod,
                                                      Extension = extension,
                                                      ExpirationDate = expirationDate
                                                  };

                } else
                    if (reader.Name == "IsTerm")
                    {
                        DateTime expirationDate;

                        try
                        {
                            expirationDate = GetDateFromString(reader.GetAttribute("ExpirationDate"), cultureInfo);
                        }
                        catch 
                        {
                            expirationDate = DateTime.Now;
                        }

                        reader.Read();

                        featureDescriptor.Term = new TermDescriptor()
                        {
                            ExpirationDate = expirationDate
                        };

                    }



                Features.Add(featureDescriptor);


                reader.ReadEndElement();
            }

            // Read End Element: </Features>
            reader.ReadEndElement();
        }

        /// <summary>
        /// Tries the culture's short date, then short date plus long time, for example "3/5/2021"
        /// or "3/5/2021 2:30:00 PM" under en-US, both read as 5 March 2021. ParseExact takes
        /// separators and designators from the current culture, so when that differs the catch
        /// retries with Convert.ToDateTime in the given culture. A null date throws at Trim, which
        /// callers catch.
        /// </summary>
        private DateTime GetDateFromString(string date, CultureInfo culture)
        {
            date = date.Trim();
            DateTime result;

            try
            {
                 string[] dateFormats = { culture.DateTimeFormat.ShortDatePattern, string.Format("{0} {1}", culture.DateTimeFormat.ShortDatePattern, culture.DateTimeFormat.LongTimePattern) };
                 result = DateTime.ParseExact(date, dateFormats, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal);
            }
            catch
            {
                result = Convert.ToDateTime(date, culture);
            }
            return result;

        }

        public void WriteXml(XmlWriter writer)
        {

            //Write Properties
            writer.WriteElementString("Product", ProductName);
            writer.WriteElementString("CompanyName", CompanyName);

            //Write Features
            writer.WriteStartElement("Features");
            foreach (var feature in Features)
            {
                
                writer.WriteStartElement("Feature");
                writer.WriteAttributeString("Name", feature.FeatureType.ToString());

                // Index 0 of GetDateTimeFormats is the short date form, so only the date is kept:
                // 14:30 on 5 March 2021 is written as "3/5/2021" and read back as midnight.
                writer.WriteElementString("InstallationDate", feature.InstallationDate.GetDateTimeFormats( new CultureInfo("en-US"))[0]);
                writer.WriteElementString("CpuCount", feature.CpuCount.ToString());
                writer.WriteElementString("MachineCount", feature.MachineCount.ToString());
                writer.WriteElementString("Version", feature.Version.ToString());
                
                // Trial wins when both are set; Term is written only when Trial is null.
                if (feature.Trial != null)
                {
                    writer.WriteStartElement("IsTrial");
                    writer.WriteAttributeString("Days", feature.Trial.TrialPeriod.ToString());
                    writer.WriteAttributeString("Extension", feature.Trial.Extension.ToString());
                    writer.WriteAttributeString("ExpirationDate", feature.Trial.ExpirationDate.GetDateTimeFormats(new CultureInfo("en-US"))[0]);
                    writer.WriteEndElement();
                } else
                    if (feature.Term != null)
                    {
                        writer.WriteStartElement("IsTerm");
                        writer.WriteAttributeString("ExpirationDate", feature.Term.ExpirationDate.GetDateTimeFormats(new CultureInfo("en-US"))[0]);
                        writer.WriteEndElement();
                    }

                // Closes Feature; the call after the loop closes Features, and the root element is
                // left to the caller, such as XmlSerializer.
                writer.WriteEndElement();
            }

            writer.WriteEndElement();

        }

        #endregion
    }
}
