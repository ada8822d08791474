using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    [Serializable]
    public class InputFilter : IInputFilter, IXmlSerializable
    {
        #region IInputFilter Members

        /// <summary>
        /// Constraint to be imposed on this input filter
        /// in the form of a string. Eg. "MyTable.MyCol = "
        /// </summary>
        public string Condition { get; set; }

        /// <summary>
        /// Used to join another input filter with this one. Can be 
        /// something like 'AND', or 'OR'.
        /// </summary>
        public string JoinBy { get; set; }

        /// <summary>
        /// Value to be used in conjunction with the <see cref="Condition"/> string
        /// to produce the constraint.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Add a space before the sub-value text.
        /// </summary>
        public bool AddSpacing { get; set; }

        public string ToString(StringBuilder clause, object value, string name)
        {
            // Check params
            if (clause == null || value == null)
            {
                return string.Empty;
            }

            // Require the condition
            clause.Append(Condition + " ");

            // Add spacing if requested
            if (AddSpacing)
            {
                clause.Append(" ");
            }

            if (value.GetType() == typeof(string))
            {
                // don't put quotes on functions like DATEADD
                if (TimestampAddFunction.IsMatch(value.ToString()))
                {
                    clause.Append(value.ToString());
                }
                else
                {
                    clause.Append("'" + EscapeApostrophe(value.ToString()) + "'");
                }
            }
            // Check if this is a list
            else if (value.GetType() == typeof(List<string>))
            {
                List<string> list = (List<string>)value;
                if (TimestampAddFunction.IsMatch(list[0]))
                {
                    // don't put quotes on functions like DATEADD
                    clause.Append(list[0]);
                }
                else if (name == @"j.JobStatusId" || name == "t.TaskStatusId" || name == "TIMESTAMPDIFF(minute, t.StartTime, t.EndTime)")
                {
                    // add numeric id for job status filter - no quotes!
                    clause.Append("(");
                    int i = 0;
                    foreach (var item in list)
                    {
                        // put commas between items
                        clause.Append(item);
                        if (i < list.Count() - 1)
                        {
                            clause.Append(", ");
                        }

                        i++;
                    }
                    clause.Append(")");
                }
                else if (name == @"r.RepositoryID")
                {
                    clause.Append("(");
                    int i = 0;
                    foreach (var item in list)
                    {
                        // put commas between items
                        clause.Append("'" + EscapeApostrophe(item) + "'");
                        if (i < list.Count() - 1)
                        {
                            clause.Append(", ");
                        }

                        i++;
                    }
                    clause.Append(")");
                }
                else
                {
                    // turn list into a flat
                    // string and add it to the condition string
                    clause.Append("(");
                    int i = 0;
                    foreach (var item in list)
                    {
                        // need to escape apostrophes
                        clause.Append("'" + EscapeApostrophe(item) + "'");

                        // put commas between items
                        if (i < list.Count() - 1)
                        {
                            clause.Append(", ");
                        }

                        i++;
                    }
                    clause.Append(")");
                }
            }
            else if (value.GetType() == typeof(List<int>))
            {
                List<int> list = (List<int>)value;

                // turn list into a flat
                // string and add it to the condition string
                clause.Append("(");
                int i = 0;
                foreach (var item in list)
                {
                    clause.Append(item);

                    // put commas between items
                    if (i < list.Count() - 1)
                    {
                        clause.Append(", ");
                    }
                    i++;
                }
                clause.Append(")");
            }
            else
            {
                clause.Append(value.ToString());
            }

            // Close parenthesis
            clause.Append(")");

            // Add join
            if (!string.IsNullOrEmpty(JoinBy))
            {
                // Add join
                clause.Append(" " + JoinBy + " ");
            }

            return clause.ToString();
        }

        /// <summary>
        /// The "over the last" date filter (the report wizard's filter page builds it), which goes into the clause as it is
        /// </summary>
        private static readonly Regex TimestampAddFunction = new Regex(@"^TIMESTAMPADD\(\w+, -\d+, NOW\(\)\)$");

        /// <summary>
        /// Converts an element of a sql query into a string usable by sql by replacing
        /// single apostrophes with double apostrophes (and backslashes, which MariaDB reads as escapes, with double backslashes)
        /// </summary>
        /// <param name="element">string to be edited</param>
        /// <returns>string with escaped apostrophes</returns>
        internal static string EscapeApostrophe(string element)
        {
            return element.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Convert the par. to a string.
        /// </summary>
        public string ToString(StringBuilder clause, string name, object value)
        {
            // Check parameter validity
            if (clause == null || name == null || value == null)
            {
                return string.Empty;
            }

            // Begin
            clause.Append("(");

            // Add column and condition
            clause.Append(name + " ");

            // Add spacing if requested
            if (AddSpacing)
            {
                clause.Append(" ");
            }
            return ToString(clause, value, name);
        }

        /// <summary>
        /// Return a default InputFilter which evaluates 
        /// to the empty string.
        /// </summary>
        public static IInputFilter Empty
        {
            get 
            {
                return new InputFilter();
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
            reader.Read();
            if (reader.LocalName == "Condition")
            {
                Condition = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Condition' element");
            }

            if (reader.LocalName == "JoinBy")
            {
                JoinBy = reader.ReadElementContentAsString();
            }
            else
            {
                throw new XmlSchemaException("Missing 'JoinBy' element");
            }

            if (reader.LocalName == "AddSpacing")
            {
                AddSpacing = Convert.ToBoolean(reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'AddSpacing' element");
            }

            
            if (reader.LocalName == "FilterValue")
            {
                bool emptyValue = reader.IsEmptyElement;
                bool subElement = !emptyValue && reader.ReadToDescendant("SubValue");
                if (subElement)
                {
                    List<string> values = new List<string>();
                    do
                    {
                        var value = reader.ReadString();
                        values.Add(value);
                    }
                    while (reader.ReadToNextSibling("SubValue"));
                    Value = values;
                }
                if (emptyValue)
                {
                    reader.Read();
                }
                else
                {
                    reader.ReadEndElement();
                }
            }
            else
            {
                throw new XmlSchemaException("Missing 'Value' element");
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Condition");
            writer.WriteString(Condition);
            writer.WriteEndElement();

            writer.WriteStartElement("JoinBy");
            writer.WriteString(JoinBy);
            writer.WriteEndElement();

            writer.WriteStartElement("AddSpacing");
            writer.WriteString(AddSpacing.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("FilterValue");
            //"SubValue" sub-element delimits the values within same filter, i.e. when comparing with >2 values
            if (Value.GetType() == typeof(List<string>))
            {
                List<string> queryStringArg = Value as List<string>;
                if (queryStringArg != null)
                    foreach (var s in queryStringArg)
                    {
                        writer.WriteStartElement("SubValue");
                        writer.WriteString(s);
                        writer.WriteEndElement();
                    }
            }
            else if (Value.GetType() == typeof(List<int>))
            {
                List<int> queryIntArg = Value as List<int>;
                if (queryIntArg != null)
                    foreach (var i in queryIntArg)
                    {
                        writer.WriteStartElement("SubValue");
                        writer.WriteString(i.ToString());
                        writer.WriteEndElement();
                    }
            }
            else
            {
                writer.WriteStartElement("SubValue");
                writer.WriteString(Value.ToString());
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        #endregion

    }
}
