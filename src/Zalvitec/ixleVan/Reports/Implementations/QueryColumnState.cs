/*
 * Records whether a report column is used, whether it sorts the results, and its position. It
 * reads and writes those three values as the child elements IsUsed, OrderBy and Order, in that
 * order.
 */
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    public class QueryColumnState : IQueryColumnState, IXmlSerializable
    {
        public bool IsUsed { get; set; }

        private bool _orderBy;
        public bool OrderBy
        {
            get
            {
                // The stored flag counts only while the column is used, so WriteXml saves False
                // for an unused column even when _orderBy is true.
                return this.IsUsed && _orderBy;
            }
            set
            {
                _orderBy = value;
            }
        }

        private int _order;
        public int Order
        {
            get { return _order; }
            set
            {
                // Negative values are ignored and the previous order is kept; a new instance
                // starts at 0.
                if (value > -1) _order = value;
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The elements must appear in the fixed order checked below. Each ReadElementContent
            // call moves past its element, so LocalName then names the next one.
            reader.Read();
            if (reader.LocalName == "IsUsed")
            {
                IsUsed = System.Convert.ToBoolean(reader.ReadElementContentAsString(), CultureInfo.CurrentCulture);
            }
            else
            {
                throw new XmlSchemaException("Missing 'IsUsed' element");
            }

            if (reader.LocalName == "OrderBy")
            {
                OrderBy = System.Convert.ToBoolean(reader.ReadElementContentAsString(), CultureInfo.CurrentCulture);
            }
            else
            {
                throw new XmlSchemaException("Missing 'OrderBy' element");
            }

            if (reader.LocalName == "Order")
            {
                Order = reader.ReadElementContentAsInt();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Order' element");
            }
            // Consumes the end tag of the enclosing element.
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("IsUsed");
            // bool.ToString writes "True" or "False", which Convert.ToBoolean in ReadXml accepts.
            writer.WriteString(this.IsUsed.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("OrderBy");
            writer.WriteString(this.OrderBy.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Order");
            writer.WriteString(this.Order.ToString());
            writer.WriteEndElement();
        }

        #endregion
    }
}
