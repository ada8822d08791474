/*
 * Report template that serializes to XML under the ReportTemplate root. It bundles a query, a
 * theme, a recurrence, publishers, exporters and display names for result columns. Most setters
 * ignore null or empty input, so assigning null keeps the previous value instead of clearing it.
 * Query, ParameterQuery, InputFilters, ColumnNames and the indexer pass through to ReportQuery,
 * and they fall back to null or an empty list when it is unset. Both constructors rebuild the
 * current thread's UI culture from its current culture name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace Zalvitec.ixleVan.Facade.DTO
{
	[XmlRoot("ReportTemplate")]
	[Serializable]
	public class ReportDTO
	{
		private bool _autoRun = false;
		private string _version;
		private Zalvitec.ixleVan.Facade.Enumerations.ReportType _type;
		private string _name;
		private string _description;

		private string _saveTo;

		private IReportTheme _theme;
		private IReportQuery _reportQuery;

		private IExecuteReport _report;
		private IRecurrence _recurrence;
		private List<IPublisher> _publishers;
		private List<IExportReport> _exporters;

		/// <summary>
		/// Starts empty. The setter copies entries into this dictionary rather than replacing it.
		/// </summary>
		private Dictionary<string, string> _reportColumnNames = new Dictionary<string, string>();

		public ReportDTO()
		{
			Version = "1";
			// The culture is built with useUserOverride false, so user overrides are ignored. The
			// change applies to the whole thread, not only to this object.
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Thread.CurrentThread.CurrentCulture.Name, false); // This is to prevent default language problems on the server
		}

		/// <summary>
		/// Makes a shallow copy. The query, theme, recurrence and report objects are shared, and so
		/// is a non-empty publisher list. Exporters and column names are copied into this object's
		/// own collections. Each value still goes through its setter's filter, so a SaveTo path
		/// whose directory is missing here stays null.
		/// </summary>
		public ReportDTO(ReportDTO reportDTO)
		{
			AutoRun = reportDTO.AutoRun;
			Version = reportDTO.Version;
			Type = reportDTO.Type;
			Name = reportDTO.Name;
			Description = reportDTO.Description;
			SaveTo = reportDTO.SaveTo;

            ExportType = reportDTO.ExportType;

            Header = reportDTO.Header;
            Footer = reportDTO.Footer;

			Id = reportDTO.Id;

			// ReportQuery has to be set before Query and InputFilters, because their setters do
			// nothing while ReportQuery is null.
			ReportQuery = reportDTO.ReportQuery;
			Theme = reportDTO.Theme;
			Recurrence = reportDTO.Recurrence;

			Publishers = reportDTO.Publishers;
			Report = reportDTO.Report;
			Exporters = reportDTO.Exporters;

			Query = reportDTO.Query;

			InputFilters = reportDTO.InputFilters;

			ReportColumnNames = reportDTO.ReportColumnNames;

			// This is to prevent default language problems on the server
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Thread.CurrentThread.CurrentCulture.Name, false);
		}

		/// <summary>
		/// Copies only type, name, description, clones of the query and theme, and the column
		/// names. Version returns to "1", Id is a new Guid, and recurrence, publishers, exporters
		/// and SaveTo stay unset. ReportQuery and Theme must be non-null here, because Clone is
		/// called on each of them.
		/// </summary>
		public virtual ReportDTO Clone()
		{
			var dto = new ReportDTO
						  {
							  Type = Type,
							  Name = Name,
							  Description = Description,
							  ReportQuery = ReportQuery.Clone(),
							  Theme = Theme.Clone(),

							  ReportColumnNames = _reportColumnNames
						  };

			return dto;
		}

		#region Properties

		#region XmlProperties
		public bool AutoRun
		{
			get { return _autoRun; }
			set { _autoRun = value; }
		}

		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}

		public Enumerations.ReportType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// An empty string is ignored, so a name cannot be cleared once it is set.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set
			{
				if (!String.IsNullOrEmpty(value))
				{
					_name = value;
				}
			}
		}

		public string Description
		{
			get { return _description; }
			set
			{
				if (!String.IsNullOrEmpty(value))
				{
					_description = value;
				}
			}
		}

		public string SaveTo
		{
			get { return _saveTo; }
			set
			{
				// Accepted only when the directory part exists at the time of setting. For
				// "report.pdf", GetDirectoryName yields "", Directory.Exists returns false, and
				// the value is dropped.
				if (!string.IsNullOrEmpty(value) && Directory.Exists(Path.GetDirectoryName(value)))
				{
					_saveTo = value;
				}
			}
		}

        public ReportInterfaces.ReportExportType ExportType { get; set; }
		public String Header { get; set; }
		public String Footer { get; set; }
		#endregion

		/// <summary>
		/// Each new instance gets a fresh Guid until Id is assigned.
		/// </summary>
		private Guid _id = Guid.NewGuid();
		public Guid Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public IReportQuery ReportQuery
		{
			get { return _reportQuery; }
			set
			{
				if (value != null)
				{
					_reportQuery = value;
				}
			}
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public IReportTheme Theme
		{
			get { return _theme; }
			set
			{
				if (value != null)
				{
					_theme = value;
				}
			}
		}

		public IRecurrence Recurrence
		{
			get { return _recurrence; }
			set { _recurrence = value; }
		}

		/// <summary>
		/// Created lazily on first read. The setter ignores null and empty lists, so a stored list
		/// cannot be cleared through it, and a non-empty list is stored by reference.
		/// </summary>
		public List<IPublisher> Publishers
		{
			get
			{
				if (_publishers == null)
				{
					_publishers = new List<IPublisher>();
				}
				return _publishers;
			}
			set
			{
				if (value != null && value.Count > 0)
				{
					_publishers = value;
				}
			}
		}

		public IExecuteReport Report
		{
			get { return _report; }
			set
			{
				if (value != null)
				{
					_report = value;
				}
			}
		}

		public List<IExportReport> Exporters
		{
			get
			{
				// Created lazily on first read.
				return _exporters ?? (_exporters = new List<IExportReport>());
			}
			set
			{
				// Empties the current list and copies the given items into it, instead of keeping
				// the caller's list.
				if (value != null)
				{
					Exporters.Clear();
					_exporters.AddRange(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the query.
		/// </summary>
		/// <value>The query.</value>
		public string Query
		{
			get {
				if (ReportQuery != null)
					return ReportQuery.Query;

				return null;
			}
			// Ignored when the value is empty or ReportQuery is unset.
			set
			{
				if (!String.IsNullOrEmpty(value))
				{
					if(ReportQuery != null)
						ReportQuery.Query = value;
				}
			}
		}

		public string ParameterQuery
		{
			get {
				if (ReportQuery != null)
					return ReportQuery.ParameterQuery;

				return null;
			}
		}

		public Dictionary<String, IInputFilter> InputFilters
		{
			get
			{
				if (ReportQuery != null)
					return ReportQuery.InputFilters;

				return null;
			}
			set
			{
				if (ReportQuery != null)
				{
					ReportQuery.InputFilters = value;
				}
			}
		}

		public List<String> ColumnNames
		{
			get
			{
				// Without a query this returns a new empty list on every read, so adding to it
				// changes nothing.
				if (ReportQuery == null) return new List<string>();
				return ReportQuery.ColumnNames;
			}
		}

		public IQueryColumn this[string colName]
		{
			get
			{
				IQueryColumn item = null;
				if (ReportQuery != null)
				{
					item = ReportQuery[colName];
				}
				return item;
			}
		}

		/// <summary>
		/// The getter returns the live dictionary. Setting null clears it, and setting a dictionary
		/// replaces its contents entry by entry.
		/// </summary>
		public Dictionary<string, string> ReportColumnNames
		{
			get { return _reportColumnNames; }
			set
			{
				if (_reportColumnNames == null)
				{
					_reportColumnNames = new Dictionary<string, string>();
				}

				_reportColumnNames.Clear();
				if (value != null)
				{
					foreach (var key in value.Keys)
						_reportColumnNames.Add(key, value[key]);
				}
			}
		}
		#endregion

		/// <summary>
		/// True only if a query is set and that query's own CanRun returns true.
		/// </summary>
		public bool CanRun()
		{
			if (ReportQuery == null)
				return false;

			if (!ReportQuery.CanRun())
				return false;

			return true;
		}

		/// <summary>
		/// Builds a new map from query column names to localized header strings each time it is
		/// called. It does not assign the result to ReportColumnNames. Address and SourceHost both
		/// map to the Source string.
		/// </summary>
		public Dictionary<string, string> InitReportColumnNames()
		{
			return new Dictionary<string, string>
			{
				{"JobStatusId", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.JobStatus},
				{"TaskStatusId", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TaskStatus},
                {"VmName", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VMName},
				{"InventorySourceConnectionTypeId", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.MachineType},
				{"Address", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Source},
				{"SourceHost", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Source},
				{"TargetHost", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TargetHost},
				{"ReplicationTechnologyType", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ReplicationTechnologyType},
				{"DisplayName", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Repository},
				{"StartTime", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.StartTime},
				{"EndTime", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.EndTime},
				{"DurationMinutes", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.DurationMinutes},
				{"SpaceSavingTypeId", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.SpaceSavingTechnology},
				{"SizeInMbOriginal", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.OriginalSizeGB},
				{"SizeInMbStored", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.StoredSizeGB},
				{"Error", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Message},
				{"Name", Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.JobName},
				{"NumberSuccess",Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.PoundSuccessful},
				{"NumberFailed",Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.PoundFailed},
				{"NumberAborted",Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.PoundAborted},
				{"NumberCanceled",Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.PoundCanceled},
				{"SourceVA",Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.SourceVA},
				{"TargetVA",Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TargetVA},
				{"BytesRead",Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.BytesRead },
				{"BytesWritten",Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.BytesWritten }
			};
		}
	}
}
