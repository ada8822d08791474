/*
 * Describes when a scheduled job recurs: start time, frequency and interval, day, week and month
 * selectors, day/hour/minute interval parts, a range bounded by dates or an occurrence count, and
 * the next computed run with its description. It has its own XML reading and writing in one fixed
 * element order. Dates are formatted with en-US conventions that ignore user overrides, so text
 * written under one culture parses under another. Clone goes through the copy constructor, which
 * marks the result as a clone. The next-run description can be set only through a constructor.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Zalvitec.Common.DTO;
using System.Globalization;

namespace Zalvitec.ixleVan.Facade.Scheduling
{
    [Serializable]
    public class RecurrenceDTO : DTOBase, IRecurrence
    {
        private Guid _id;
        private DateTime _startTime;
        private int _dayOfMonth;
        private ScheduleDaysOfWeekTypes _daysOfWeek;
        private ScheduleFrequencyTypes _frequency;
        private int _interval;
        private int _monthOfYear;
        private ScheduleDayInMonthTypes _occurrenceOfDayOfMonth;
        private ScheduleTypes _scheduleType;
        private DateTime _rangeEndDate;
        private bool _removeRecurrenceSchedule;
        private Guid _recurrenceId;
        private ScheduleRangeLimitTypes _rangeLimit;
        private int _rangeMaxOccurrences;
        private DateTime _rangeStartDate;
        private int _intervalDay;
        private int _intervalHour;
        private int _intervalMinute;
        /// <summary>
        /// Begins as FirstDayOfWeekTypes.Default, and the parameterless constructor keeps that
        /// value.
        /// </summary>
        private FirstDayOfWeekTypes _firstDayOfWeek = FirstDayOfWeekTypes.Default;
        /// <summary>
        /// Readonly and true only when the copy constructor built the instance, which is how Clone
        /// creates objects.
        /// </summary>
        private readonly bool isClone;
        private DateTime _nextRecurrence;
        /// <summary>
        /// Only constructors set this, since the property has no setter. Neither it nor
        /// _nextRecurrence, _removeRecurrenceSchedule or _recurrenceId is written or read by the
        /// XML methods, so an XML round trip does not carry them.
        /// </summary>
        private readonly string _nextRecurrenceDescription;

        public RecurrenceDTO()
        {}

	    /// <summary>
	    /// Carries only next-run information. Every other field keeps its type default:
	    /// DateTime.MinValue, zero, Guid.Empty, or the FirstDayOfWeek default.
	    /// </summary>
	    public RecurrenceDTO (DateTime nextRecurrence, string nextRecurrenceDescription)
	    {
		    _nextRecurrenceDescription = nextRecurrenceDescription;
		    _nextRecurrence = nextRecurrence;
	    }

	    /// <summary>
	    /// Copies every field, the ID included, so the copy keeps the source's identity. A null
	    /// source throws NullReferenceException on the first read.
	    /// </summary>
	    public RecurrenceDTO(RecurrenceDTO source)
        {
            _startTime = source.StartTime;
            _dayOfMonth = source.DayOfMonth;
            _daysOfWeek = source.DaysOfWeek;
            _frequency = source.Frequency;
            _interval = source.Interval;
            _intervalDay = source.IntervalDay;
            _intervalHour = source.IntervalHour;
            _intervalMinute = source.IntervalMinute;
            _monthOfYear = source._monthOfYear;
            _occurrenceOfDayOfMonth = source.OccurrenceOfDayInMonth;
            _scheduleType = source.Type;
            _rangeEndDate = source.RangeEndDate;
            _rangeLimit = source.RangeLimit;
            _rangeMaxOccurrences = source.RangeMaxOccurrences;
            _rangeStartDate = source.RangeStartDate;
            _id = source.ID;
            _nextRecurrence = source.NextRecurrence;
            _firstDayOfWeek = source.FirstDayOfWeek;
            _recurrenceId = source.RecurrenceID;
            _removeRecurrenceSchedule = source.RemoveRecurrenceSchedule;
            _nextRecurrenceDescription = source.NextRecurrenceDescription;
            isClone = true;
        }


        #region IDisposable Members

        /// <summary>
        /// Has no body, so nothing is released and calling it any number of times is harmless.
        /// </summary>
        public void Dispose()
        {

        }

        #endregion

        #region Props
        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }


        public int DayOfMonth
        {
            get { return _dayOfMonth; }
            set { _dayOfMonth = value; }
        }


        public ScheduleDaysOfWeekTypes DaysOfWeek
        {
            get { return _daysOfWeek; }
            set { _daysOfWeek = value; }
        }


        public ScheduleFrequencyTypes Frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }


        public int Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        public int IntervalDay
        {
            get { return _intervalDay; }
            set { _intervalDay = value; }
        }

        public int IntervalHour
        {
            get { return _intervalHour; }
            set { _intervalHour = value; }
        }

        public int IntervalMinute
        {
            get { return _intervalMinute; }
            set { _intervalMinute = value; }
        }

        public int MonthOfYear
        {
            get { return _monthOfYear; }
            set { _monthOfYear = value; }
        }


        public ScheduleDayInMonthTypes OccurrenceOfDayInMonth
        {
            get { return _occurrenceOfDayOfMonth; }
            set { _occurrenceOfDayOfMonth = value; }
        }


        public ScheduleTypes Type
        {
            get { return _scheduleType; }
            set { _scheduleType = value; }
        }


        public DateTime RangeEndDate
        {
            get { return _rangeEndDate; }
            set { _rangeEndDate = value; }
        }


        public bool RemoveRecurrenceSchedule
        {
            get { return _removeRecurrenceSchedule; }
            set { _removeRecurrenceSchedule = value; }
        }


        public Guid RecurrenceID
        {
            get { return _recurrenceId; }
            set { _recurrenceId = value; }
        }


        public ScheduleRangeLimitTypes RangeLimit
        {
            get { return _rangeLimit; }
            set { _rangeLimit = value; }
        }
        public int RangeMaxOccurrences
        {
            get
            {
                return _rangeMaxOccurrences;
            }
            set
            {
                _rangeMaxOccurrences = value;
            }
        }
        public DateTime RangeStartDate
        {
            get { return _rangeStartDate; }
            set { _rangeStartDate = value; }
        }

        public bool IsClone
        {
            get { return  isClone; }
        }

        public FirstDayOfWeekTypes FirstDayOfWeek
        {
            get 
            { 
                return _firstDayOfWeek; 
            }
            set 
            {
                _firstDayOfWeek = value;
            }
        }

        public DateTime NextRecurrence
        {
            get { return _nextRecurrence; }
            set { _nextRecurrence = value; }
        }

        public string NextRecurrenceDescription
        {
            get { return _nextRecurrenceDescription; }
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns a new instance through the copy constructor, so the result has IsClone true and
        /// the same ID as this one.
        /// </summary>
        public override object Clone()
        {
            return new RecurrenceDTO(this);
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// IXmlSerializable implementations return null here when they supply no schema.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // "en-US" with user overrides off gives fixed formats, and WriteXml uses the same
            // ones, so dates round trip across machines. The general pattern is month-first with
            // AM/PM and whole seconds, so milliseconds and DateTimeKind are lost.
            DateTimeFormatInfo dtfi = new CultureInfo("en-US", false).DateTimeFormat;

            // Moves off the wrapper element onto the first child. That child must be Id; any other
            // node in that position, a whitespace text node included, makes the check below throw.
            reader.Read();

            if (reader.LocalName == "Id")
            {
                // ReadElementContentAsString consumes the whole element and leaves the reader on
                // the next node, which is why each check can test LocalName straight away.
                // Malformed GUID text throws FormatException.
                Guid tempId = new Guid(reader.ReadElementContentAsString());

                // An empty Guid read from the XML is replaced by a freshly generated one, so the
                // instance always ends up with a non-empty ID.
                if (tempId == Guid.Empty)
                {
                    tempId = Guid.NewGuid();
                }

                _id = tempId;
            }
            else
            {
                // From here on, each required element that is absent or out of order throws
                // XmlSchemaException, and nothing after it is read.
                throw new XmlSchemaException("Missing 'Id' element");
            }

            if (reader.LocalName == "StartTime")
            {
                _startTime = Convert.ToDateTime(reader.ReadElementContentAsString(), dtfi);
            }
            else
            {
                throw new XmlSchemaException("Missing 'StartTime' element");
            }

            if (reader.LocalName == "DayOfMonth")
            {
                // ReadElementContentAsInt throws when the text is not a valid integer.
                _dayOfMonth = reader.ReadElementContentAsInt();
            }
            else
            {
                throw new XmlSchemaException("Missing 'DayOfMonth' element");
            }

            if (reader.LocalName == "DaysOfWeek")
            {
                // Enum.Parse is case-sensitive and accepts the names WriteXml emits, including
                // comma-separated combinations and plain numbers. An unknown name throws
                // ArgumentException.
                _daysOfWeek = (ScheduleDaysOfWeekTypes)Enum.Parse(typeof(ScheduleDaysOfWeekTypes), reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'DaysOfWeek' element");
            }

            if (reader.LocalName == "Frequency")
            {
                _frequency = (ScheduleFrequencyTypes)Enum.Parse(typeof(ScheduleFrequencyTypes), reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'Frequency' element");
            }

            if (reader.LocalName == "Interval")
            {
                _interval = reader.ReadElementContentAsInt();
            }
            else
            {
                throw new XmlSchemaException("Missing 'Interval' element");
            }

            if (reader.LocalName == "MonthOfYear")
            {
                _monthOfYear = reader.ReadElementContentAsInt();
            }
            else
            {
                throw new XmlSchemaException("Missing 'MonthOfYear' element");
            }

            if (reader.LocalName == "OccurrenceOfDayInMonth")
            {
                _occurrenceOfDayOfMonth = (ScheduleDayInMonthTypes)Enum.Parse(typeof(ScheduleDayInMonthTypes), reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'OccurrenceOfDayInMonth' element");
            }

            if (reader.LocalName == "ScheduleType")
            {
                _scheduleType = (ScheduleTypes)Enum.Parse(typeof(ScheduleTypes), reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'ScheduleType' element");
            }

            if (reader.LocalName == "RangeEndDate")
            {
                _rangeEndDate = Convert.ToDateTime(reader.ReadElementContentAsString(), dtfi);
            }
            else
            {
                throw new XmlSchemaException("Missing 'RangeEndDate' element");
            }

            if (reader.LocalName == "RangeLimit")
            {
                _rangeLimit = (ScheduleRangeLimitTypes)Enum.Parse(typeof(ScheduleRangeLimitTypes), reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'RangeLimit' element");
            }

            if (reader.LocalName == "RangeMaxOccurrences")
            {
                _rangeMaxOccurrences = reader.ReadElementContentAsInt();
            }
            else
            {
                throw new XmlSchemaException("Missing 'RangeMaxOccurrences' element");
            }

            if (reader.LocalName == "RangeStartDate")
            {
                _rangeStartDate = Convert.ToDateTime(reader.ReadElementContentAsString(), dtfi);
            }
            else
            {
                throw new XmlSchemaException("Missing 'RangeStartDate' element");
            }

            if (reader.LocalName == "FirstDayOfWeek")
            {
                _firstDayOfWeek = (FirstDayOfWeekTypes)Enum.Parse(typeof(FirstDayOfWeekTypes), reader.ReadElementContentAsString());
            }
            else
            {
                throw new XmlSchemaException("Missing 'FirstDayOfWeek' element");
            }

            // The last three elements are optional. When one is absent the field keeps its current
            // value, zero on a new instance, but any that are present must still come in this
            // order.
            if (reader.LocalName == "IntervalDay")
            {
                _intervalDay = reader.ReadElementContentAsInt();
            }

            if (reader.LocalName == "IntervalHour")
            {
                _intervalHour = reader.ReadElementContentAsInt();
            }

            if (reader.LocalName == "IntervalMinute")
            {
                _intervalMinute = reader.ReadElementContentAsInt();
            }
        }

        /// <summary>
        /// Writes the child elements in exactly the order ReadXml checks them. The enclosing
        /// element is written by the caller, not here.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            DateTimeFormatInfo dtfi = new CultureInfo("en-US", false).DateTimeFormat;

            writer.WriteStartElement("Id");
            // The default GUID text form is what the Guid string constructor in ReadXml parses
            // back.
            writer.WriteString(_id.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("StartTime");
            // Written with the same en-US format that ReadXml parses, at whole-second precision.
            writer.WriteString(_startTime.ToString(dtfi));
            writer.WriteEndElement();

            writer.WriteStartElement("DayOfMonth");
            writer.WriteString(_dayOfMonth.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("DaysOfWeek");
            // Enum names, or numbers for values that match no name, are forms that Enum.Parse in
            // ReadXml accepts.
            writer.WriteString(_daysOfWeek.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Frequency");
            writer.WriteString(_frequency.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Interval");
            writer.WriteString(_interval.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("MonthOfYear");
            writer.WriteString(_monthOfYear.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("OccurrenceOfDayInMonth");
            writer.WriteString(_occurrenceOfDayOfMonth.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ScheduleType");
            writer.WriteString(_scheduleType.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("RangeEndDate");
            writer.WriteString(_rangeEndDate.ToString(dtfi));
            writer.WriteEndElement();

            writer.WriteStartElement("RangeLimit");
            writer.WriteString(_rangeLimit.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("RangeMaxOccurrences");
            writer.WriteString(_rangeMaxOccurrences.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("RangeStartDate");
            writer.WriteString(_rangeStartDate.ToString(dtfi));
            writer.WriteEndElement();

            writer.WriteStartElement("FirstDayOfWeek");
            writer.WriteString(_firstDayOfWeek.ToString());
            writer.WriteEndElement();

            // These three are always written even though ReadXml tolerates their absence, so
            // output from here always carries them.
            writer.WriteStartElement("IntervalDay");
            writer.WriteString(_intervalDay.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("IntervalHour");
            writer.WriteString(_intervalHour.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("IntervalMinute");
            writer.WriteString(_intervalMinute.ToString());
            writer.WriteEndElement();

        }

        #endregion

	    /// <summary>
	    /// Lists all 21 values, including those the XML methods leave out, which makes it the
	    /// fuller record for logging.
	    /// </summary>
	    public override string ToString ()
	    {
            return string.Format("ID: {0} StartTime: {1} DayOfMonth: {2} DaysOfWeek: {3} Frequency: {4} Interval: {5} IntervalDay: {6} IntervalHour: {7} IntervalMinute: {8} MonthOfYear: {9} OccurrenceOfDayInMonth: {10} Type: {11} RemoveRecurrenceSchedule: {12} RecurrenceID: {13} RangeLimit: {14} RangeMaxOccurrences: {15} RangeStartDate: {16} RangeEndDate: {17} NextRecurrence: {18} NextRecurrenceDescription: {19} FirstDayOfWeek: {20}", 
                             ID, StartTime, DayOfMonth, DaysOfWeek, Frequency, Interval, IntervalDay, IntervalHour, IntervalMinute, MonthOfYear, OccurrenceOfDayInMonth, Type, RemoveRecurrenceSchedule, RecurrenceID, RangeLimit, RangeMaxOccurrences, RangeStartDate, RangeEndDate, NextRecurrence, NextRecurrenceDescription, FirstDayOfWeek);
	    }
    }
}
