/*
 * Holds one recurring schedule: frequency and interval, a daily time window, a date range, and
 * three lists of excluded dates. It converts to and from XML as a fixed sequence of child
 * elements. WriteXml emits each scalar as its own element, then three list elements that each hold
 * DateTime children. ReadXml expects exactly that order and throws XmlSchemaException at the first
 * element that is out of place. Dates are formatted and parsed with en-US DateTimeFormatInfo, so
 * the XML does not depend on the current thread culture. Clone goes through a private copy
 * constructor, which copies every scalar, fills new exclusion lists and marks the copy with
 * IsClone.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Zalvitec.Common.DTO.Scheduling
{
    [Serializable]
    public class ScheduleDTO : DTOBase, ISchedule, System.ICloneable, IXmlSerializable
    {
        /// <summary>
        /// Set only by the copy constructor, so instances that are built directly or deserialized
        /// report false.
        /// </summary>
        private readonly bool _isClone;
        /// <summary>
        /// Set only through constructors and readable through NextRecurrenceDescription. Neither
        /// this value nor NextRecurrence is written by WriteXml, so after ReadXml the description
        /// is null and NextRecurrence keeps its default.
        /// </summary>
        private readonly string _nextRecurrenceDescription; 
        /// <summary>
        /// The three exclusion lists start as empty instances, so ReadXml and the copy constructor
        /// can call Add without creating them. The public setters replace the list object itself.
        /// </summary>
        private List<DateTime> _excludedAnnual = new List<DateTime>();
        private List<DateTime> _excludedDates = new List<DateTime>();
        private List<DateTime> _excludedDays = new List<DateTime>();

        #region Constructors

        /// <summary>
        /// XmlSerializer needs this constructor: it creates the object first and then calls ReadXml
        /// to fill it.
        /// </summary>
        public ScheduleDTO() { }

        /// <summary>
        /// Only NextRecurrence and its read-only description are set; every other member keeps its
        /// default value.
        /// </summary>
        public ScheduleDTO(DateTime nextRecurrence, string nextRecurrenceDescription)
        {
            _nextRecurrenceDescription = nextRecurrenceDescription;
            NextRecurrence = nextRecurrence;
        }

        /// <summary>
        /// The field initializers have already given this instance its own three lists before this
        /// body runs. The loops below therefore fill separate lists, and later changes to a clone's
        /// exclusions do not reach the source object.
        /// </summary>
        private ScheduleDTO(ScheduleDTO s)
        {
            _isClone = true;
            ID = s.ID;
            DailyFrequency = s.DailyFrequency;
            DailyStartTime = s.DailyStartTime;
            DailyEndTime = s.DailyEndTime;
            DailyEveryTimeInterval = s.DailyEveryTimeInterval;
            DailyEveryTimeValue = s.DailyEveryTimeValue;
            DailyOneTimeStart = s.DailyOneTimeStart;
            DayOfMonth = s.DayOfMonth;
            DaysOfWeek = s.DaysOfWeek;
            Frequency = s.Frequency;
            Interval = s.Interval;
            MonthOfYear = s.MonthOfYear;
            RangeEndDate = s.RangeEndDate;
            RemoveRecurrenceSchedule = s.RemoveRecurrenceSchedule;
            RangeLimit = s.RangeLimit;
            RangeStartDate = s.RangeStartDate;
            NextRecurrence = s.NextRecurrence;
            // The readonly field can only be assigned inside a constructor, so the description is
            // copied here rather than through a setter.
            _nextRecurrenceDescription = s.NextRecurrenceDescription;

            // DateTime is a value type, so each added element is an independent copy.
            foreach (DateTime date in s.ExcludedDates)
                ExcludedDates.Add(date);

            foreach (DateTime date in s.ExcludedDays)
                ExcludedDays.Add(date);

            foreach (DateTime date in s.ExcludedAnnual)
                ExcludedAnnual.Add(date);
        }
        #endregion

        #region Properties

        public DailyFrequencyTypes DailyFrequency { get; set; }
        public DateTime DailyStartTime { get; set; }
        public DateTime DailyEndTime { get; set; }
        public DailyTimeSelectionTypes DailyEveryTimeInterval { get; set; }
        public int DailyEveryTimeValue { get; set; }
        public DateTime DailyOneTimeStart { get; set; }

        public List<DateTime> ExcludedAnnual
        {
            get { return _excludedAnnual; }
            set { _excludedAnnual = value; }
        }

        public List<DateTime> ExcludedDays
        {
            get { return _excludedDays; }
            set { _excludedDays = value; }
        }

        public List<DateTime> ExcludedDates
        {
            get { return _excludedDates; }
            set { _excludedDates = value; }
        }

        public int DayOfMonth { get; set; }
        public DaysOfWeekTypes DaysOfWeek { get; set; }
        public FrequencyTypes Frequency { get; set; }
        public int Interval { get; set; }
        public int MonthOfYear { get; set; }
        public DateTime RangeEndDate { get; set; }
        public bool RemoveRecurrenceSchedule { get; set; }
        public RangeLimitTypes RangeLimit { get; set; }
        public DateTime RangeStartDate { get; set; }
        public DateTime NextRecurrence { get; set; }
        public bool IsClone { get { return _isClone; } }
        public string NextRecurrenceDescription { get { return _nextRecurrenceDescription; } }
        
        #endregion

        #region Clone Support
        
        /// <summary>
        /// Returns a new ScheduleDTO built by the copy constructor, so the result always has
        /// IsClone set to true.
        /// </summary>
        public override object Clone()
        {
            return new ScheduleDTO(this);
        } 
        #endregion

        #region Xml Serializable Support
        /// <summary>
        /// Returns null, which IXmlSerializable allows, so no schema is offered for this type.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader arrives on the wrapper element, and the first Read steps onto the first
        /// child. Each ReadElementContentAs call consumes one whole element and leaves the reader
        /// on the next node, so the LocalName checks below depend on the exact order that WriteXml
        /// produces.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Passing false ignores any user overrides to the culture, so these patterns match the
            // ones WriteXml used.
            System.Globalization.DateTimeFormatInfo ci = new System.Globalization.CultureInfo("en-US", false).DateTimeFormat;
            reader.Read();

            if (reader.LocalName == "Id")
            {
                Guid id = new Guid(reader.ReadElementContentAsString());
                // An empty Guid is swapped for a newly generated one, so the object read back
                // never takes Guid.Empty as its ID.
                id = (id == System.Guid.Empty) ? System.Guid.NewGuid() : id;
                this.ID = id;
            }
            else
            {
                throw new XmlSchemaException("Missing 'Id' element");
            }

            // Order matters as much as presence. If Frequency appeared before DayOfMonth, this
            // branch would throw even though both elements exist.
            if (reader.LocalName == "DayOfMonth")
            {
                this.DayOfMonth = reader.ReadElementContentAsInt();
            }
            else
            {
                throw new XmlSchemaException("Missing 'DayOfMonth' element, instead was " + reader.LocalName);
            }
            if (reader.LocalName == "DaysOfWeek")
            {
                // Enum.Parse accepts the names that ToString wrote, including the comma-separated
                // lists ToString produces for combined flag values. An unknown name throws
                // ArgumentException instead of XmlSchemaException.
                this.DaysOfWeek = (DaysOfWeekTypes)System.Enum.Parse(typeof(DaysOfWeekTypes), reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'DaysOfWeek' element");
            }
            if (reader.LocalName == "Frequency")
            {
                this.Frequency = (FrequencyTypes)System.Enum.Parse(typeof(FrequencyTypes), reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'Frequency' element");
            }
            if (reader.LocalName == "Interval")
            {
                this.Interval = reader.ReadElementContentAsInt();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Interval' element");
            }
            if (reader.LocalName == "MonthOfYear")
            {
                this.MonthOfYear = reader.ReadElementContentAsInt();
            }
            else
            {
                throw new XmlSchemaException("Missing 'MonthOfYear' element");
            }
            if (reader.LocalName == "RangeEndDate")
            {
                // Convert.ToDateTime parses the general (G) pattern that WriteXml produced with
                // ToString(ci). That pattern holds whole seconds, so fractions of a second do not
                // survive a write and read.
                this.RangeEndDate = Convert.ToDateTime(reader.ReadElementContentAsString(), ci);
            }
            else
            {
                throw new XmlSchemaException("Missing 'RangeEndDate' element");
            }
            if (reader.LocalName == "RangeLimit")
            {
                this.RangeLimit = (RangeLimitTypes)System.Enum.Parse(typeof(RangeLimitTypes), reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'RangeLimit' element");
            }
            if (reader.LocalName == "RangeStartDate")
            {
                this.RangeStartDate = Convert.ToDateTime(reader.ReadElementContentAsString(), ci);
            }
            else
            {
                throw new XmlSchemaException("Missing 'RangeStartDate' element");
            }
            if (reader.LocalName == "DailyFrequency")
            {
                this.DailyFrequency = (DailyFrequencyTypes)System.Enum.Parse(typeof(DailyFrequencyTypes), reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'DailyFrequency' element");
            }
            if (reader.LocalName == "DailyStartTime")
            {
                this.DailyStartTime = Convert.ToDateTime(reader.ReadElementContentAsString(), ci);
            }
            else
            {
                throw new XmlSchemaException("Missing 'DailyStartTime' element");
            }
            if (reader.LocalName == "DailyEndTime")
            {
                this.DailyEndTime = Convert.ToDateTime(reader.ReadElementContentAsString(), ci);
            }
            else
            {
                throw new XmlSchemaException("Missing 'DailyEndTime' element");
            }
            if (reader.LocalName == "DailyEveryTimeInterval")
            {
                this.DailyEveryTimeInterval = (DailyTimeSelectionTypes)System.Enum.Parse(typeof(DailyTimeSelectionTypes), reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'DailyEveryTimeInterval' element");
            }
            if (reader.LocalName == "DailyEveryTimeValue")
            {
                this.DailyEveryTimeValue = reader.ReadElementContentAsInt();
            }
            else
            {
                throw new XmlSchemaException("Missing 'DailyEveryTimeValue' element");
            }
            if (reader.LocalName == "DailyOneTimeStart")
            {
                this.DailyOneTimeStart = Convert.ToDateTime(reader.ReadElementContentAsString(), ci);
            }
            else
            {
                throw new XmlSchemaException("Missing 'DailyOneTimeStart' element");
            }
            // ok, now the fun stuff.
            if (reader.LocalName == "ExcludedAnnuals")
            {
                // An empty element such as <ExcludedAnnuals /> has no end tag, so a single
                // ReadStartElement consumes it. A non-empty element needs its start tag, its
                // DateTime children and then its end tag.
                if (!reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                    // The loop stops at the first node whose name is not DateTime, normally the
                    // section's end tag, which ReadEndElement then consumes.
                    while (reader.LocalName == "DateTime")
                    {
                        ExcludedAnnual.Add(Convert.ToDateTime(reader.ReadElementContentAsString(), ci));
                    }
                    reader.ReadEndElement();
                }
                else
                {
                    reader.ReadStartElement();
                }
            }
            else
            {
                throw new XmlSchemaException("Missing 'ExcludedAnnuals' element");
            }
            if (reader.LocalName == "ExcludedDays")
            {
                if (!reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                    while (reader.LocalName == "DateTime")
                    {
                        ExcludedDays.Add(Convert.ToDateTime(reader.ReadElementContentAsString(), ci));
                    }
                    reader.ReadEndElement();
                }
                else
                {
                    reader.ReadStartElement();
                }
            }
            else
            {
                throw new XmlSchemaException("Missing 'ExcludedDays' element");
            }
            if (reader.LocalName == "ExcludedDates")
            {
                if (!reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                    while (reader.LocalName == "DateTime")
                    {
                        ExcludedDates.Add(Convert.ToDateTime(reader.ReadElementContentAsString(), ci));
                    }
                    reader.ReadEndElement();
                }
                else
                {
                    reader.ReadStartElement();
                }
            }
            else
            {
                throw new XmlSchemaException("Missing 'ExcludedDates' element");
            }
            // Consumes the wrapper's end tag, so the caller's reader is left positioned after this
            // object.
            reader.ReadEndElement();
        }

        /// <summary>
        /// The serializer has already opened the wrapper element, so only the children are written
        /// here. They follow the order ReadXml checks, and any renamed or reordered element must be
        /// changed in both methods.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            System.Globalization.DateTimeFormatInfo ci = new System.Globalization.CultureInfo("en-US", false).DateTimeFormat;
            writer.WriteStartElement("Id");
            writer.WriteString(this.ID.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("DayOfMonth");
            writer.WriteString(this.DayOfMonth.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("DaysOfWeek");
            writer.WriteString(this.DaysOfWeek.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Frequency");
            writer.WriteString(this.Frequency.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("Interval");
            writer.WriteString(this.Interval.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("MonthOfYear");
            writer.WriteString(this.MonthOfYear.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("RangeEndDate");
            writer.WriteString(this.RangeEndDate.ToString(ci));
            writer.WriteEndElement();
            writer.WriteStartElement("RangeLimit");
            writer.WriteString(this.RangeLimit.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("RangeStartDate");
            writer.WriteString(this.RangeStartDate.ToString(ci));
            writer.WriteEndElement();
            writer.WriteStartElement("DailyFrequency");
            writer.WriteString(this.DailyFrequency.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("DailyStartTime");
            writer.WriteString(this.DailyStartTime.ToString(ci));
            writer.WriteEndElement();
            writer.WriteStartElement("DailyEndTime");
            writer.WriteString(this.DailyEndTime.ToString(ci));
            writer.WriteEndElement();
            writer.WriteStartElement("DailyEveryTimeInterval");
            writer.WriteString(this.DailyEveryTimeInterval.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("DailyEveryTimeValue");
            writer.WriteString(this.DailyEveryTimeValue.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("DailyOneTimeStart");
            writer.WriteString(this.DailyOneTimeStart.ToString(ci));
            writer.WriteEndElement();
            // For an empty list, WriteEndElement right after WriteStartElement produces a
            // self-closing tag, which ReadXml handles through IsEmptyElement.
            writer.WriteStartElement("ExcludedAnnuals");
            foreach (DateTime date in ExcludedAnnual)
            {
                writer.WriteElementString("DateTime", date.ToString(ci));
            }
            writer.WriteEndElement();
            writer.WriteStartElement("ExcludedDays");
            foreach (DateTime date in ExcludedDays)
            {
                writer.WriteElementString("DateTime", date.ToString(ci));
            }
            writer.WriteEndElement();
            writer.WriteStartElement("ExcludedDates");
            foreach (DateTime date in ExcludedDates)
            {
                writer.WriteElementString("DateTime", date.ToString(ci));
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}
