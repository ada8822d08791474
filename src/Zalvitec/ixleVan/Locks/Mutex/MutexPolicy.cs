/*
 * An ILockPolicy whose fields XmlSerializer attributes map to a MutexPolicy root: busy flag, Guid
 * id, application, host, process id, timestamp, refresh rate as text, age and aging speed.
 * CreateInstanceFromXml parses text or a reader and returns null when deserialization fails.
 * Refresh throws NotSupportedException.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Zalvitec.Logging;

using Zalvitec.ixleVan.Locks;

namespace Zalvitec.ixleVan.Locks.Mutex
{
	[XmlRoot("MutexPolicy")]
	public class MutexPolicy : ILockPolicy
	{
		#region Fields

		bool _isBusy;
		/// <summary>
		/// Each new instance gets a fresh Guid; deserialization overwrites it when the XML has an
		/// ID element.
		/// </summary>
		Guid _id = Guid.NewGuid();
		string _application ;
		string _host;
		int _processId = -1;
		DateTime _timestamp = DateTime.MinValue;
		TimeSpan _refreshRate = TimeSpan.FromSeconds(0);
		int _age;
		int _agingSpeed;

		#endregion

		#region Ctros

		public MutexPolicy()
		{}
		public static MutexPolicy CreateInstanceFromXml(string xmlText)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreWhitespace = true;
			XmlReader reader = XmlReader.Create(new StringReader(xmlText), settings);
			return CreateInstanceFromXml(reader);
		}
		public static MutexPolicy CreateInstanceFromXml(System.Xml.XmlReader reader)
		{
			using (new Tracer())
			{
				XmlSerializer serializer = new XmlSerializer(typeof(MutexPolicy));

				try
				{
					// A failure inside Deserialize comes wrapped in InvalidOperationException, is
					// logged, and yields null.
					return serializer.Deserialize(reader) as MutexPolicy;
				}
				catch (InvalidOperationException ex)
				{
					Logger.Get().WriteError("MP create xml exception: {0}", ex.Message);
					Logger.Get().WriteError(ex);
					return null;
				}
			}
		}

		#endregion

		#region Properties

		[XmlElement("IsBusy", typeof(bool))]
		public bool IsBusy
		{
			get { return _isBusy; }
			set { _isBusy = value; }
		}

		[XmlElement("ID", typeof(Guid))]
		public Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}

		[XmlElement("Application", typeof(string))]
		public string Application
		{
			get
			{
				return _application;
			}
			set
			{
				// Null or empty values are ignored and the previous name is kept; it starts as
				// null.
				if (!string.IsNullOrEmpty(value))
				{
					_application = value;
				}
			}
		}

		[XmlElement("Host", typeof(string))]
		public string Host
		{
			get
			{
				return _host;
			}
			set
			{
				// Same rule as Application: null or empty leaves the host unchanged.
				if (!string.IsNullOrEmpty(value))
				{
					_host = value;
				}
			}
		}

		[XmlElement("pid", typeof(int))]
		public int ProcessID
		{
			get{return _processId;}
			set{_processId = value;}
		}

		[XmlElement("TimeStamp", typeof(DateTime))]
		public DateTime TimeStamp
		{
			get { return _timestamp; }
			set { _timestamp = value; }
		}

		/// <summary>
		/// The TimeSpan is stored as its ToString text, e.g. 30 seconds as 00:00:30, and Parse
		/// reads it back; unparsable text throws.
		/// </summary>
		[XmlElement("Rate", typeof(string))]
		public string Rate
		{
			get { return _refreshRate.ToString(); }
			set { _refreshRate = TimeSpan.Parse(value); }
		}

		/// <summary>
		/// There is no setter and no code assigns _age or _agingSpeed, so Age and AgingSpeed stay
		/// 0.
		/// </summary>
		[XmlElement("age", typeof(int))]
		public int Age
		{
			get { return _age; }
		}
        
		[XmlElement("agingSpeed", typeof(int))]
		public int AgingSpeed
		{
			get { return _agingSpeed; }
		}

		/// <summary>
		/// Excluded from XML; Rate carries the same value.
		/// </summary>
		[XmlIgnore]
		public TimeSpan RefreshRate
		{
			get { return _refreshRate; }
			set { _refreshRate = value; }
		}

		#endregion

		public void Refresh()
		{
			throw new NotSupportedException();
		}
	}
}
