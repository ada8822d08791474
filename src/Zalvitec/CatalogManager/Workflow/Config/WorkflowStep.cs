/*
 * Represents one configured workflow step: a name, a module type resolved from the type attribute,
 * and a list of ModuleAttribute settings that modules look up by name. Instances are built only
 * from XML. ReadXml fills the fields and passes each ModuleAttribute element to
 * ModuleAttribute.ReadXml.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Zalvitec.CatalogManager.Workflow.Config
{
    public class WorkflowStep : IXmlSerializable
    {
        public WorkflowStep()
        {
            ModuleAttributes = new ArrayList();
        }

        public string Name { get; set; }
        public Type ModuleType { get; set; }
        [XmlArrayItem(typeof(ModuleAttribute))]
        public ArrayList ModuleAttributes { get; set; }

        /// <summary>
        /// Matches names regardless of case by upper-casing both sides. It returns null when
        /// nothing matches and the first match's value when several share a name, e.g.
        /// "sqlcommandtimeoutseconds" finds "SqlCommandTimeoutSeconds".
        /// </summary>
        public string GetModuleAttributeValue(String attributeName)
        {
            if (ModuleAttributes.Count == 0)
                return null;

            int cnt = ModuleAttributes.Cast<ModuleAttribute>()
                .Where(attribute => attribute.Name.ToUpper() == attributeName.ToUpper()).Count();

            if (cnt == 0)
                return null;

            return ModuleAttributes.Cast<ModuleAttribute>()
                .Where(attribute => attribute.Name.ToUpper() == attributeName.ToUpper())
                .First().Value;
        }

        #region IXmlSerializable members

        public XmlSchema GetSchema()
        {
            // We don't use a schema
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            this.Name = reader["name"];
            // Type.GetType returns null when the name cannot be resolved, which leaves ModuleType
            // null.
            this.ModuleType = Type.GetType(reader["type"]);

            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmptyElement)
            {
                // ModuleAttributes is optional, and the step element is expected to hold nothing
                // else before its end tag.
                if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "ModuleAttributes")
                {
                    isEmptyElement = reader.IsEmptyElement;
                    reader.ReadStartElement();
                    if (!isEmptyElement)
                    {
                        // Each pass consumes one ModuleAttribute element and appends it to the
                        // list, so the loop stops at the first node that is not one.
                        while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "ModuleAttribute")
                        {
                            ModuleAttribute attribute = new ModuleAttribute();
                            attribute.ReadXml(reader);
                            this.ModuleAttributes.Add(attribute);
                        }
                        reader.ReadEndElement();
                    }
                }
                reader.ReadEndElement();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
