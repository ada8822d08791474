/*
 * Describes one query column: its name, optional column and table aliases, data type, whether it
 * is used and sorted, its position, a compute method and a list of dependent computed columns. The
 * naming properties combine these into display, qualified and 'as'-aliased forms. It also saves
 * and loads itself as XML. WriteXml emits a Version attribute and twelve child elements in a fixed
 * order, and ReadXml reads the version and then expects exactly those elements in that same order.
 * The State property copies the used, order and sort flags out to a separate state object and back
 * from one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Globalization;

using Zalvitec.ixleVan.Facade.ReportInterfaces;


namespace Zalvitec.ixleVan.Reports.Implementations
{
    [Serializable]
    public class QueryColumn : IQueryColumn, IXmlSerializable
    {
        /// <summary>
        /// The constructor stamps this version, and it is written as the Version attribute. ReadXml
        /// compares the stored version against it to pick a reader.
        /// </summary>
        public const string CURRENT_VERSION = "1";
        string _name;
        Type _dataType;
        string _computeMethod;
        bool _orderBy;
        int _order;
        List<IQueryColumn> _computedColumns;
        private string _version;

        #region Constructors ***************************************************
        public QueryColumn()
        {
            _version = CURRENT_VERSION;
        }
        #endregion

        #region Properties *****************************************************
        public string Name 
        { 
            get { return _name; }
            set { if (value != null) _name = value; } 
        }

        /// <summary>
        /// Uses Alias whenever HasAlias is true, even if Alias is null, and otherwise uses the
        /// plain Name.
        /// </summary>
        public string DisplayName 
        { 
            get 
            { 
                return HasAlias ? Alias : Name; 
            } 
        }

        public string QualifiedName
        {
            get
            {
                return HasTableAlias ? (TableAlias + "." + Name) : Name;
            }
        }

        /// <summary>
        /// Example: with both flags set, Name 'Id', TableAlias 't' and Alias 'Key' give 't.Id as
        /// Key'. With neither flag set, the result is just 'Id'.
        /// </summary>
        public string FullyQualifiedName
        {
            get
            {
                string fullyQualifiedName = QualifiedName;
                if (HasAlias)
                {
                    fullyQualifiedName += " as " + Alias;
                }

                return fullyQualifiedName;
            }
        }

        public bool HasAlias { get; set; }

        public string Alias { get; set; }

        public bool HasTableAlias { get; set; }

        public string TableAlias { get; set; }

        public bool IsComputed { get; set; }

        public bool IsEnumeration { get; set; }

        public Type DataType 
        { 
            get 
            { 
                return _dataType; 
            }
            set 
            { 
                if (value != null) 
                    _dataType = value; 
            } 
        }

        public bool IsUsed { get; set; }

        /// <summary>
        /// Reads false whenever the column is not used, whatever was stored. The raw flag is kept,
        /// so it shows again once IsUsed is set back to true.
        /// </summary>
        public bool OrderBy 
        { 
            get 
            { 
                return IsUsed && _orderBy; 
            }
            set
            {
                _orderBy = value;
            }
        }

        public int Order 
        { 
            get
            {
                return _order;
            }
            // Negative values are ignored, so Order keeps its last accepted value, which is 0 by
            // default.
            set 
            { 
                if (value > -1) 
                    _order = value; 
            }
        }

        public string ComputeMethod { get { return _computeMethod; } set { if (value != null) _computeMethod = value; } }

        /// <summary>
        /// The getter builds a new snapshot on each call, so changing the snapshot does not touch
        /// the column. Because it copies the OrderBy getter, a column with IsUsed false gives the
        /// snapshot OrderBy false even when its stored flag is true. The setter ignores a null
        /// state. Otherwise the values go through the property setters, so a negative Order is
        /// dropped.
        /// </summary>
        public IQueryColumnState State
        {
            get
            {
                QueryColumnState state = new QueryColumnState();
                state.IsUsed = this.IsUsed;
                state.Order = this.Order;
                state.OrderBy = this.OrderBy;

                return state;
            }
            set
            {
                if (value != null)
                {
                    this.IsUsed = value.IsUsed;
                    this.Order = value.Order;
                    this.OrderBy = value.OrderBy;
                }
            }
        }

        /// <summary>
        /// Created on first access, so the getter never returns null.
        /// </summary>
        public List<IQueryColumn> ComputedColumns
        {            
            get 
            {
                if (_computedColumns == null)
                    _computedColumns = new List<IQueryColumn>();

                return _computedColumns; 
            }            
            // Copies the given items into the existing list instead of keeping the caller's list,
            // so later changes to the caller's list are not seen. A null value leaves the current
            // items as they are.
            set 
            {
                if (_computedColumns == null)
                    _computedColumns = new List<IQueryColumn>();

                if (_computedColumns != null && value != null)
                {
                    _computedColumns.Clear();
                    _computedColumns.AddRange(value);
                }
            }
        }

        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }
        #endregion

        #region Methods ********************************************************

        /// <summary>
        /// Returns the same text as QualifiedName: 't.Id' with a table alias, 'Id' without one.
        /// </summary>
        public string GetName()
        {
            string n;
            if (HasTableAlias)
                n = TableAlias + "." + Name;
            else
                n = Name;
            return n;
        }

        public override string ToString()
        {
            return Name + " [IsUsed=" + IsUsed + " Order= " + Order + 
                    " DisplayName=" + DisplayName + " DataType=" + DataType + 
                    " OrderBy=" + OrderBy + "]";
        }
        #endregion

        #region IXmlSerializeble implementation ********************************

        public XmlSchema GetSchema()
        {
            // tell framework not to create a schema for us
            return (null);
        }

        /// <summary>
        /// The Version attribute is read only when the reader sits on a QueryColumn element.
        /// Otherwise the version already held is used, which is CURRENT_VERSION after construction.
        /// Every version, known or not, is read with ReadXml_1.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.LocalName == "QueryColumn" && reader.MoveToAttribute("Version"))
            {
                _version = (string)reader.ReadContentAsObject();
            }

            switch (_version)
            {
                case CURRENT_VERSION:
                    ReadXml_1(reader);
                    break;

                default:
                    // use the most current version
                    ReadXml_1(reader);
                    break;
            }

        }

        /// <summary>
        /// Each element must appear in exactly the order WriteXml writes it, because each
        /// ReadElementContent call consumes the current element and leaves the reader on the next
        /// one. An element that is missing or out of place throws XmlSchemaException, and any
        /// fields read before it stay set.
        /// </summary>
        private void ReadXml_1(XmlReader reader)
        {
            // move past root node <QueryColumn
            System.Diagnostics.Debug.WriteLine("ReadX: Moving to first element " + reader.NodeType + " " + reader.LocalName);
            // Steps from the start element to its first child, so the Name check below can see it.
            reader.Read();

            if (reader.LocalName == "Name")
            {
                System.Diagnostics.Debug.WriteLine("ReadX: Reading Name " + reader.NodeType + " " + reader.LocalName);
                _name = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Name' element");
            }

            if (reader.LocalName == "HasAlias")
            {
                System.Diagnostics.Debug.WriteLine("ReadX: Reading HasAlias " + reader.NodeType + " " + reader.LocalName);
                // WriteXml stores the output of bool.ToString, 'True' or 'False', which
                // Convert.ToBoolean parses back.
                HasAlias = Convert.ToBoolean(reader.ReadElementContentAsString(), CultureInfo.CurrentCulture);
            }
            else
            {
                throw new XmlSchemaException("Missing 'HasAlias' element");
            }

            if (reader.LocalName == "Alias")
            {
                System.Diagnostics.Debug.WriteLine("ReadX: Reading Alias " + reader.NodeType + " " + reader.LocalName);
                Alias = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Alias' element");
            }

            if (reader.LocalName == "HasTableAlias")
            {
                System.Diagnostics.Debug.WriteLine("ReadX: Reading HasTableAlias " + reader.NodeType + " " + reader.LocalName);
                HasTableAlias = Convert.ToBoolean(reader.ReadElementContentAsString(), CultureInfo.CurrentCulture);
            }
            else
            {
                throw new XmlSchemaException("Missing 'HasTableAlias' element");
            }

            if (reader.LocalName == "TableAlias")
            {
                System.Diagnostics.Debug.WriteLine("ReadX: Reading TableAlias " + reader.NodeType + " " + reader.LocalName);
                TableAlias = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'TableAlias' element");
            }

            if (reader.LocalName == "IsComputed")
            {
                System.Diagnostics.Debug.WriteLine("ReadX: Reading IsComputed " + reader.NodeType + " " + reader.LocalName);
                IsComputed = Convert.ToBoolean(reader.ReadElementContentAsString(), CultureInfo.CurrentCulture);
            }
            else
            {
                throw new XmlSchemaException("Missing 'IsComputed' element");
            }

            if (reader.LocalName == "IsEnumeration")
            {
                System.Diagnostics.Debug.WriteLine("ReadX: Reading IsEnumeration " + reader.NodeType + " " + reader.LocalName);
                IsEnumeration = Convert.ToBoolean(reader.ReadElementContentAsString(), CultureInfo.CurrentCulture);
            }
            else
            {
                throw new XmlSchemaException("Missing 'IsEnumeration' element");
            }

            if (reader.LocalName == "DataType")
            {                
                System.Diagnostics.Debug.WriteLine("ReadX: Reading DataType " + reader.NodeType + " " + reader.LocalName);
                // A DataType written as 'null', or a name that no loaded assembly defines,
                // resolves to null here.
                _dataType = ResolveType(reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'DataType' element");
            }

            if (reader.LocalName == "IsUsed")
            {
                System.Diagnostics.Debug.WriteLine("ReadX: Reading IsUsed " + reader.NodeType + " " + reader.LocalName);
                IsUsed = Convert.ToBoolean(reader.ReadElementContentAsString(), CultureInfo.CurrentCulture);
            }
            else
            {
                throw new XmlSchemaException("Missing 'IsUsed' element");
            }

            if (reader.LocalName == "OrderBy")
            {
                System.Diagnostics.Debug.WriteLine("ReadX: Reading OrderBy " + reader.NodeType + " " + reader.LocalName);
                // Assigned straight to the field, so the flag is restored exactly as written.
                // WriteXml wrote the OrderBy getter, so a column saved with IsUsed false reads
                // back with this flag false.
                _orderBy = Convert.ToBoolean(reader.ReadElementContentAsString(), CultureInfo.CurrentCulture);
            }
            else
            {
                throw new XmlSchemaException("Missing 'OrderBy' element");
            }

            if (reader.LocalName == "Order")
            {
                System.Diagnostics.Debug.WriteLine("ReadX: Reading Order " + reader.NodeType + " " + reader.LocalName);
                // Written straight to the field, so the negative-value check in the Order setter
                // does not apply here.
                _order = reader.ReadElementContentAsInt();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Order' element");
            }

            if (reader.LocalName == "ComputeMethod")
            {
                System.Diagnostics.Debug.WriteLine("ReadX: Reading ComputeMethod " + reader.NodeType + " " + reader.LocalName);
                _computeMethod = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'ComputeMethod' element");
            }
        }

        /// <summary>
        /// Type.ToString gives a namespace-qualified name with no assembly, and Type.GetType finds
        /// such a name only in the calling assembly or mscorlib. If that lookup fails, every loaded
        /// assembly is searched and the first match wins. Returns null when no assembly defines the
        /// name.
        /// </summary>
        private static Type ResolveType(string typeName)
        {
            Type type = Type.GetType(typeName);
            if (type == null)
            {
                foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(typeName);
                    if (type != null)
                        break;
                }
            }
            return type;
        }

        /// <summary>
        /// The enclosing QueryColumn element is written by the XML serializer. The Version
        /// attribute must come first, because attributes can only be written before any child
        /// element. A null Alias, TableAlias or ComputeMethod produces an empty element, which
        /// reads back as an empty string rather than null.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Version", Version);
            // write our object to the writer
            writer.WriteStartElement("Name");
            writer.WriteString(this.Name);
            writer.WriteEndElement();

            writer.WriteStartElement("HasAlias");
            writer.WriteString(this.HasAlias.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Alias");
            writer.WriteString(this.Alias);
            writer.WriteEndElement();

            writer.WriteStartElement("HasTableAlias");
            writer.WriteString(this.HasTableAlias.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("TableAlias");
            writer.WriteString(this.TableAlias);
            writer.WriteEndElement();

            writer.WriteStartElement("IsComputed");
            writer.WriteString(this.IsComputed.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("IsEnumeration");
            writer.WriteString(this.IsEnumeration.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("DataType");
            // A missing type is written as the text 'null', which ResolveType turns back into null
            // on reading.
            writer.WriteString(this.DataType == null ? ("null") : this.DataType.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("IsUsed");
            writer.WriteString(this.IsUsed.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("OrderBy");
            writer.WriteString(this.OrderBy.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Order");
            writer.WriteString(this.Order.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ComputeMethod");
            writer.WriteString(this.ComputeMethod);
            writer.WriteEndElement();
        }
        #endregion
    }
}
