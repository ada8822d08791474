/*
 * Keeps report templates in named Enterprise Library caches, stores each one as an XML string
 * through the template data manager, and runs reports through an execute-export-publish pipeline.
 * Initialize builds the default theme, loads and parses every stored template with FromXml,
 * subscribes to job-change events and schedules every template that has a recurrence. SaveReport
 * and RemoveReport keep the report cache and the _reportTemplateXmlDtos map in step, writing XML
 * with WriteXml. Schedules live in a separate scheduling cache whose expirations call back into
 * Refresh, which runs the report and re-arms its schedule. Run is the shared pipeline for
 * on-demand output, scheduled runs and job-completion emails. When AutoRun is set, Run is
 * bracketed by Setup and Release, which share the _usesTemporaryFile flag, so the scheduled and
 * email callers hold a lock on the service around it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Zalvitec.Common.DTO;
using Zalvitec.Interfaces;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Reports;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Domain;
using Zalvitec.ixleVan.Domain.Scheduling;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Reports;
using Zalvitec.ixleVan.Reports.Exporters;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.ixleVan.Reports.Publishers;
using CacheManager = Microsoft.Practices.EnterpriseLibrary.Caching.CacheManager;
using ICacheItemExpiration = Microsoft.Practices.EnterpriseLibrary.Caching.ICacheItemExpiration;
using ICacheItemRefreshAction = Microsoft.Practices.EnterpriseLibrary.Caching.ICacheItemRefreshAction;
using CacheFactory = Microsoft.Practices.EnterpriseLibrary.Caching.CacheFactory;
using CacheItemPriority = Microsoft.Practices.EnterpriseLibrary.Caching.CacheItemPriority;
using CacheItemRemovedReason = Microsoft.Practices.EnterpriseLibrary.Caching.CacheItemRemovedReason;
using AbsoluteTime = Microsoft.Practices.EnterpriseLibrary.Caching.Expirations.AbsoluteTime;

namespace Zalvitec.ixleVan.Reports
{
    /// <summary>
    /// Implements ICacheItemRefreshAction so the service itself can be passed as the refresh action
    /// for scheduling cache entries; the cache calls Refresh when such an entry expires or is
    /// removed.
    /// </summary>
    public class ReportService : IReportService, IReportProvider, IService, ICacheItemRefreshAction
    {
        /// <summary>
        /// Each manager is looked up by name in the caching configuration; these literals must stay
        /// equal to the public name constants below.
        /// </summary>
        private readonly CacheManager _themeCache = CacheFactory.GetCacheManager("//ThemeCache");
        private readonly CacheManager _reportCache = CacheFactory.GetCacheManager("//ReportCache");
        private readonly CacheManager _reportTypeCache = CacheFactory.GetCacheManager("//ReportTypeCache");

        /// <summary>
        /// Public copies of the three cache names, so other code can reach the same caches by name.
        /// </summary>
        public const string ReportCache = "//ReportCache";
        public const string ReportTypeCache = "//ReportTypeCache";
        public const string ThemeCache = "//ThemeCache";

        /// <summary>
        /// Values for the one default theme that SetupTheme builds: a 10-point Courier New font, 25
        /// items per page, page numbering on and date/time off. With an 8.5 by 11 page and 0.5
        /// margins on every side, the printable area is 8.5 - 0.5 - 0.5 = 7.5 wide and 11 - 0.5 -
        /// 0.5 = 10 high.
        /// </summary>
        private const string Description = "Default Theme";
        private const string FontFamily = "Courier New";
        private const int FontSize = 10;
        private const int ItemsPerPage = 25;
        private const bool UsePageNumbering = true;
        private const bool ShowDateTime = false;
        private const double PageWidth = 8.5;
        private const double PageHeight = 11.0;
        private const double MarginLeft = 0.5;
        private const double MarginRight = 0.5;
        private const double MarginTop = 0.5;
        private const double MarginBottom = 0.5;
        private const double ColumnWidth = 0.5;
        private const double HeaderHeight = 0.5;
        private const double FooterHeight = 0.5;

        /// <summary>
        /// Element names of the stored report XML. WriteXml emits them and FromXml expects them in
        /// one fixed order, so renaming one breaks the reading of every template already stored.
        /// </summary>
        private const string ReportTemplateString = "ReportTemplate";
        private const string VersionString = "Version";
        private const string ValueString = "value";
        private const string ItemString = "item";
        private const string KeyString = "key";
        private const string TypeString = "Type";
        private const string NameString = "Name";
        private const string DescriptionString = "Description";
        private const string ExportTypeString = "ExportType";
        private const string HeaderString = "Header";
        private const string FooterString = "Footer";
        private const string SaveToString = "SaveTo";
        private const string IdString = "Id";
        private const string ReportQueryString = "ReportQuery";
        private const string HasRecurrenceString = "HasRecurrence";
        private const string RecurrenceString = "Recurrence";
        private const string PublisherString = "Publisher";
        private const string ThemeString = "Theme";
        private const string QueryString = "Query";
        private const string ReportTemplateReportColumnNamesString = "ReportTemplate_ReportColumnNames";

        /// <summary>
        /// Persistence rows for the templates, keyed by report Id as a string. SaveReportInternal
        /// checks this map to choose between updating an existing row and creating a new one, and
        /// RemoveReport uses it to find the row to mark deleted.
        /// </summary>
        private readonly Dictionary<string, ReportTemplateXmlDTO> _reportTemplateXmlDtos =
            new Dictionary<string, ReportTemplateXmlDTO>();

        /// <summary>
        /// Set by the first Dispose call, so later calls skip Reset.
        /// </summary>
        private bool _isDisposed;
        private readonly IReportTemplateFactory _reportTemplateFactory;
        private readonly IConfigurationOptionsService _configOptionsService;
        private readonly IReportTemplateXmlDataManager _reportTemplateData;
        /// <summary>
        /// Setup sets this when it generates a temporary output file for the current run, and
        /// Release reads it to decide whether to delete SaveTo. It is one field for the whole
        /// service, so a Setup and its Release must not be interleaved with another run's.
        /// </summary>
        private bool _usesTemporaryFile;
        /// <summary>
        /// Created on first use by Schedule.
        /// </summary>
        private IScheduleFactory _scheduleFactory;

        /// <summary>
        /// Only stores the dependencies; the caches stay empty until Initialize is called.
        /// </summary>
        public ReportService(IReportTemplateFactory reportTemplateFactory,
                             IConfigurationOptionsService configOptionsService,
                             IReportTemplateXmlDataManager reportTemplateData)
        {
            this._reportTemplateFactory = reportTemplateFactory;
            this._configOptionsService = configOptionsService;
            this._reportTemplateData = reportTemplateData;
        }

        #region IDisposable Members

        /// <summary>
        /// Finalizer path: Dispose(false) only marks the instance disposed and leaves the caches
        /// alone.
        /// </summary>
        ~ReportService()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Reset runs only on an explicit Dispose and only once. The theme cache and the scheduling
        /// cache are not flushed here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._isDisposed)
            {
                if (disposing)
                {
                    Reset();
                }
            }
            this._isDisposed = true;
        }

        #endregion

        /// <summary>
        /// SendEmailNotification uses this to look up job templates and also passes it to the body
        /// exporter. The constructor does not set it, so it must be assigned before a job-change
        /// event reaches that method.
        /// </summary>
        public IJobService JobService
        {
            get; set;
        }

        /// <summary>
        /// Empties the report cache, the report-type cache and the XML row map.
        /// GetReportTypeDescriptions refills the type cache on its next call, but reports come back
        /// only through GetReportsFromDb.
        /// </summary>
        public void Reset()
        {
            this._reportCache.Flush();
            this._reportTypeCache.Flush();
            this._reportTemplateXmlDtos.Clear();
        }

        /// <summary>
        /// Order matters: RestoreScheduledReports walks _reportCache, so the templates must be
        /// loaded first. The job-change handler is attached before the schedules are armed.
        /// </summary>
        public void Initialize()
        {
            SetupTheme();
            GetReportsFromDb();
            DomainEvents.JobChanged += DomainEvents_JobChanged;
            RestoreScheduledReports();
        }

        /// <summary>
        /// Looks up a template by the type name that SetupTypeCache uses as key, such as "Backup
        /// Task Report". A missing key yields null; otherwise the caller gets report.Clone()
        /// instead of the cached object.
        /// </summary>
        public ReportDTO GetReportType(string reportType)
        {
            ReportDTO report = (ReportDTO)_reportTypeCache[reportType];
            if (report != null) report = report.Clone();
            return report;
        }

        public List<IItemDescription> GetReportTypeDescriptions()
        {
            List<IItemDescription> list = new List<IItemDescription>();
            // The type cache is filled lazily on the first call that finds it empty, including the
            // first call after Reset has flushed it.
            if (_reportTypeCache.Count == 0)
            {
                SetupTypeCache();
            }

            // Entries that are not ReportDTO instances are skipped; each description carries only
            // Name, Id and Description.
            foreach (var obj in ((object[])_reportTypeCache.GetAllData()))
            {
                IItemDescription item;
                ReportDTO report = obj as ReportDTO;
                if (report != null)
                {
                    item = new Implementations.ItemDescription
                    {
                        Name = report.Name,
                        Id = report.Id,
                        Description = report.Description
                    };

                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// A missing Id is logged as an error and the cache's null is returned, so callers must
        /// handle null.
        /// </summary>
        public ReportDTO GetReport(Guid id)
        {
            if (!_reportCache.Contains(id.ToString()))
            {
                Logger.Get().WriteError("ERROR report cache doesn't contain " + id);
            }
            return (ReportDTO)_reportCache[id.ToString()];
        }

        /// <summary>
        /// Returns the cached instances themselves, in the cache's own order.
        /// </summary>
        public List<ReportDTO> GetReports()
        {
            List<ReportDTO> reports = new List<ReportDTO>();
            foreach (var obj in ((object[])_reportCache.GetAllData()))
            {
                ReportDTO report = obj as ReportDTO;
                if (report != null)
                {
                    reports.Add(report);
                }
            }
            return reports;
        }

        /// <summary>
        /// Returns Error when the Id is not cached. Otherwise the report leaves the cache and, if a
        /// persistence row exists, that row is marked for deletion and saved before it is dropped
        /// from the map. A report with no row still returns Success.
        /// </summary>
        public ReportResponse RemoveReport(Guid id)
        {
            ReportResponse response = ReportResponse.Error;

            ReportDTO report = GetReport(id);

            if (report != null)
            {
                // first - remove from the cache
                this._reportCache.Remove(id.ToString());

                // remove from the reportTemplateXmlDtos
                if (_reportTemplateXmlDtos.ContainsKey(id.ToString()))
                {
                    ReportTemplateXmlDTO reportTemplateXmlDTO = this._reportTemplateXmlDtos[id.ToString()];

                    reportTemplateXmlDTO.MarkToBeDeleted();
                    this._reportTemplateData.Save(reportTemplateXmlDTO);

                    // remove from the reportTemplateXmlDtos
                    this._reportTemplateXmlDtos.Remove(id.ToString());
                }
                response = ReportResponse.Success;
            }
            return response;
        }

        /// <summary>
        /// Persists the template, then brings its schedule up to date. With a recurrence, only this
        /// report is rescheduled. Without one, all schedules are rebuilt from the cache, which
        /// drops any schedule this report had before.
        /// </summary>
        public IdReportResponse SaveReport(ReportDTO report)
        {
            Logger.Get().WriteMessage("ReportService.SaveReport" + report.Id);
            IdReportResponse response = SaveReportInternal(report);

            if (response.Response == ReportResponse.Success)
            {
                if (report.Recurrence != null)
                {
                    // schedule
                    Schedule(report);
                }
                else
                {
                    // restore the scheduled reports, which might include us
                    RestoreScheduledReports();
                }
            }
            return response;
        }

        /// <summary>
        /// Names of all cached reports, in cache order; repeated names are kept as they are.
        /// </summary>
        public List<string> GetExistingReportNames()
        {
            List<string> nameList = new List<string>();
            foreach (var obj in ((object[])_reportCache.GetAllData()))
            {
                ReportDTO report = obj as ReportDTO;
                if (report != null)
                {
                    nameList.Add(report.Name);
                }
            }
            return nameList;
        }

        /// <summary>
        /// Runs a report for its data only. AutoRun is forced to false, so Setup, Release and
        /// publishing are skipped, while any exporters already on the DTO still run. An unknown Id,
        /// a query the factory cannot turn into a report, or a failed run all give an empty
        /// DataTable.
        /// </summary>
        public DataTable GetOutputData(Guid reportId)
        {
            DataTable dt = new DataTable();

            ReportDTO reportDTO = GetReport(reportId);
            if (reportDTO != null)
            {
                //create the report
                IExecuteReport report = reportDTO.Report;
                // The executable report is built from ReportQuery on first use and kept on the DTO
                // for later runs.
                if (report == null)
                {
                    report = ExecuteReportFactory.GetReport(reportDTO.ReportQuery);
                    if (report == null)
                    {
                        return dt;
                    }
                    reportDTO.Report = report;
                }

                reportDTO.AutoRun = false;
                if (Run(reportDTO) == ReportResponse.Success)
                {
                    dt = reportDTO.Report.OutputData;
                }
            }
            return dt;
        }

        /// <summary>
        /// Shared pipeline: PreRun, execute, apply header and footer, export, publish, PostRun.
        /// Each stage runs only if every earlier one returned Success. The first failing exporter
        /// or publisher ends its loop and its result becomes the method's result.
        /// </summary>
        private ReportResponse Run(ReportDTO reportDTO)
        {
            if (!reportDTO.CanRun())
            {
                return ReportResponse.Error;
            }

            ReportResponse response = PreRun(reportDTO);

            if (response == ReportResponse.Success)
            {
                // if Filters are already set - do not override
                if (reportDTO.Report.InputFilters == null)
                {
                    reportDTO.Report.InputFilters = reportDTO.InputFilters;
                }

                // if ReportColumnNames are already set - do not override
                if (reportDTO.Report.ReportColumnNames == null)
                {
                    reportDTO.Report.ReportColumnNames = reportDTO.ReportColumnNames;
                }

                response = reportDTO.Report.Run();
            }

            // Worked case: a theme with an empty Header and a report Header of "Nightly" ends with
            // Theme.Header set to "Nightly", while a theme Header of "Ops" is left as it is.
            // Footer follows the same rule.
            if (response == ReportResponse.Success)
            {
                // precedence - if the theme's header is empty and the header is set then overwrite
                if (string.IsNullOrEmpty(reportDTO.Theme.Header) && !string.IsNullOrEmpty(reportDTO.Header))
                    reportDTO.Theme.Header = reportDTO.Header;

                // precedence - if the theme's footer is empty and the footer is set then overwrite
                if (string.IsNullOrEmpty(reportDTO.Theme.Footer) && !string.IsNullOrEmpty(reportDTO.Footer))
                    reportDTO.Theme.Footer = reportDTO.Footer;
            }

            if (response == ReportResponse.Success && reportDTO.Exporters != null)
            {
                foreach (IExportReport exporter in reportDTO.Exporters)
                {
                    // Every exporter receives the same theme, the executed report's OutputData and
                    // the DTO's column names.
                    ReportResponse result = exporter.Export(reportDTO.Theme, reportDTO.Report.OutputData, reportDTO.ReportColumnNames);
                    if (result != ReportResponse.Success)
                    {
                        response = result;
                        break;
                    }
                }
            }

            // Publishing happens only for AutoRun runs, which are the scheduled and job-email
            // paths. The email settings are fetched again for each publisher.
            if (response == ReportResponse.Success && reportDTO.Publishers != null && reportDTO.AutoRun)
            {
                foreach (IPublisher publisher in reportDTO.Publishers)
                {
                    ReportResponse result = publisher.Publish(_configOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.EmailSettings) as ConfigOptionsEmailDTO);
                    if (result != ReportResponse.Success)
                    {
                        response = result;
                        break;
                    }
                }
            }

            // PostRun, and with it the temporary-file cleanup in Release, is reached only when
            // every earlier stage succeeded.
            if (response == ReportResponse.Success)
            {
                response = PostRun(reportDTO);
            }

            return response;
        }

        /// <summary>
        /// For AutoRun runs this prepares the exporter and output file through Setup; otherwise it
        /// succeeds without doing anything.
        /// </summary>
        private ReportResponse PreRun(ReportDTO reportDTO)
        {
            ReportResponse response = ReportResponse.Success;
            if (reportDTO.AutoRun)
            {
                response = Setup(reportDTO);
            }
            return response;
        }

        /// <summary>
        /// Mirror of PreRun: Release runs only for AutoRun runs.
        /// </summary>
        private ReportResponse PostRun(ReportDTO reportDTO)
        {
            ReportResponse response = ReportResponse.Success;
            if (reportDTO.AutoRun)
            {
                response = Release(reportDTO);
            }
            return response;
        }

        /// <summary>
        /// Prepares an AutoRun report: it builds the executable report if needed, installs one
        /// RdlExporter, picks the output path and gives every publisher that path as its
        /// attachment. Any exception is logged and turned into Error.
        /// </summary>
        private ReportResponse Setup(ReportDTO reportDTO)
        {
            try
            {
                if (!reportDTO.AutoRun) return ReportResponse.Success;

                // Reset on every run, so a path the caller supplied in SaveTo is never deleted by
                // Release.
                this._usesTemporaryFile = false;

                IExportReport exporter;


                IExecuteReport report = reportDTO.Report;
                if (report == null)
                {
                    report = ExecuteReportFactory.GetReport(reportDTO.ReportQuery);
                    if (report == null)
                    {
                        return ReportResponse.Error;
                    }
                    reportDTO.Report = report;
                }
                // After Clear the list is empty, so each AutoRun run gets a single new RdlExporter
                // as its first and only exporter.
                reportDTO.Exporters.Clear();
                if (reportDTO.Exporters.Count == 0)
                {
                    exporter = new RdlExporter();
                    reportDTO.Exporters.Add(exporter);
                }

                exporter = reportDTO.Exporters.First();


                // With no SaveTo, a temporary file is named after the report plus a new Guid, with
                // a PDF extension, or an Excel extension when ExportType is Excel.
                if (string.IsNullOrEmpty(reportDTO.SaveTo))
                {
                    string fileExtnesion = TempFileManager.PdfExt;
                    if (reportDTO.ExportType == ReportExportType.Excel)
                    {
                        fileExtnesion = TempFileManager.ExcelExt;
                    }

                    string filename = string.Format("{0}.{1}", reportDTO.Name, Guid.NewGuid());
                    // Every invalid path character, and each of \ / : * ? " < > |, becomes an
                    // underscore. For example, a report named "Daily/Ops" gives
                    // "Daily_Ops.<guid>", and TempFileManager receives the extension separately.
                    char[] invalidChars = Path.GetInvalidPathChars();
                    List<char> charList = invalidChars.ToList();
                    charList.AddRange(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' });
                    foreach (char invalidChar in charList)
                    {
                        filename = filename.Replace(invalidChar, '_');
                    }

                    string validFilename = TempFileManager.Instance.GetFilename(null, filename, fileExtnesion);
                    // An empty name from TempFileManager fails the run. Otherwise the path is
                    // stored in SaveTo and flagged as temporary for Release.
                    if (!string.IsNullOrEmpty(validFilename))
                    {
                        this._usesTemporaryFile = true;
                        reportDTO.SaveTo = validFilename;
                    }
                    else
                    {
                        return ReportResponse.Error;
                    }
                }
                // The first exporter writes to SaveTo in the DTO's export type.
                exporter.SaveTo = reportDTO.SaveTo;
                exporter.ExportType = reportDTO.ExportType;

                // Publishers that already carry an Attachment item keep it; the others get SaveTo,
                // which is how the exported file reaches the email.
                foreach (IPublisher publisher in reportDTO.Publishers)
                {
                    if (!publisher.Items.ContainsKey("Attachment"))
                    {
                        publisher.Items.Add("Attachment", reportDTO.SaveTo);
                    }
                }
                return ReportResponse.Success;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RS setup exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                return ReportResponse.Error;
            }
        }

        /// <summary>
        /// Undoes Setup for AutoRun runs: the exporter list is emptied and, when Setup created a
        /// temporary file, that file is removed. SaveTo is cleared only when removal returns true,
        /// so the next Setup picks a fresh temporary name instead of reusing the old path.
        /// </summary>
        private ReportResponse Release(ReportDTO reportDTO)
        {
            if (!reportDTO.AutoRun) return ReportResponse.Success;

            reportDTO.Exporters.Clear();
            if (this._usesTemporaryFile == true)
            {
                if (!string.IsNullOrEmpty(reportDTO.SaveTo) &&
                    TempFileManager.Instance.RemoveTemp(reportDTO.SaveTo) == true)
                {
                    reportDTO.SaveTo = null;
                }
            }
            return ReportResponse.Success;
        }

        /// <summary>
        /// Arms a report's recurrence in the scheduling cache. Each recurrence entry is stored
        /// under the report Id, with an absolute expiration at its next occurrence and this service
        /// as refresh action, so expiry calls Refresh. Entries that are null, or whose next
        /// occurrence equals DateTime.MinValue, are skipped, and an exception for one entry is
        /// logged without stopping the rest.
        /// </summary>
        public void Schedule(ReportDTO reportDTO)
        {
            CacheManager scheduleCache = CacheFactory.GetCacheManager("//ReportTemplateSchedulingManager");

            if (this._scheduleFactory == null)
            {
                this._scheduleFactory = new ScheduleFactory();
            }
            // The factory turns the recurrence into scheduling objects; the cast requires
            // Recurrence to be a RecurrenceDTO.
            IRecurrenceBECollection recurrenceBECollection = this._scheduleFactory.CreateRecurrenceCollection((RecurrenceDTO)reportDTO.Recurrence);

            // Remove any current schedules, we don't want them lingering around (e.g. when a user changes a schedule)
            RemoveSchedule(reportDTO.Id);

            foreach (IRecurrenceBE recBE in recurrenceBECollection)
            {
                try
                {
                    if (recBE == null)
                    {
                        continue;
                    }

                    // The next occurrence is looked up from one minute after now.
                    DateTime? nextRecurrence = recBE.GetNextOccurrence(DateTime.Now.AddMinutes(1));
                    if (nextRecurrence.Equals(DateTime.MinValue))
                    {
                        continue;
                    }

                    string scheduleMessage = String.Format("{0} -------> {1} {2} {3} {4}.", DateTime.Now,
                                        ixleVanCommonStrings.NowSchedulingReportRecurrence, reportDTO.Id,
                                        ixleVanCommonStrings.ToRunOn, nextRecurrence.Value);

                    // Normal priority here, whereas Refresh re-adds entries as NotRemovable.
                    scheduleCache.Add(reportDTO.Id.ToString(), recBE, CacheItemPriority.Normal, this, new AbsoluteTime(nextRecurrence.Value));
                    Logger.Get().WriteDebug(scheduleMessage);
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("RS schedule exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                }
            }
        }

        /// <summary>
        /// Removes the scheduling entry keyed by the report Id. Refresh treats removals with reason
        /// Removed as final and does not reschedule them.
        /// </summary>
        public void RemoveSchedule(Guid id)
        {
            CacheManager scheduleCache = CacheFactory.GetCacheManager("//ReportTemplateSchedulingManager");

            string scheduleMessage = string.Format("{0} -- {1} {2}", DateTime.Now, ixleVanCommonStrings.RemoveScheduleRemoving, id);
            Logger.Get().WriteDebug(scheduleMessage);

            scheduleCache.Remove(id.ToString());
        }

        /// <summary>
        /// Refresh callback for scheduling entries. When an entry expired rather than being
        /// removed, the same recurrence object is added back, expiring at the occurrence returned
        /// for one minute after now. The report is then run under a lock on the service.
        /// </summary>
        public void Refresh(string removedKey, object expiredValue, CacheItemRemovedReason removalReason)
        {
            // The key is the report Id, which Schedule and Refresh both use as the cache key.
            ReportDTO reportDTO = GetReport(new Guid(removedKey));

            Logger.Get().EnterMethod("ReportTemplate:Refresh");
            try
            {
                Logger.Get().WriteDebug("{0}: {1}, {2}: {3}", ixleVanCommonStrings.RemovedKey, removedKey,
                    ixleVanCommonStrings.RemovalReason, removalReason);
                Logger.Get().WriteObject(ixleVanCommonStrings.RemovedOrExpiredRecurrenceBE, expiredValue, true);

                CacheManager scheduleCache = CacheFactory.GetCacheManager("//ReportTemplateSchedulingManager");

                // Remove will pass back a null as the expiredBE, so we have to handle that
                RecurrenceBE expiredBE = expiredValue as RecurrenceBE;
                if (expiredBE == null)
                {
                    return;
                }

                // removed manually - do NOT put into the cache, don't want to reschedule this report..
                if (removalReason == CacheItemRemovedReason.Removed)
                {
                    return;
                }

                // Reschedule the report for its next occurrence
                try
                {
                    DateTime? nextRecurrence = expiredBE.GetNextOccurrence(DateTime.Now.AddMinutes(1));
                    // NotRemovable keeps cache scavenging from evicting the re-armed entry.
                    scheduleCache.Add(reportDTO.Id.ToString(), expiredBE, CacheItemPriority.NotRemovable, this, new AbsoluteTime(nextRecurrence.Value));
                    string scheduleMessage = string.Format("------{0}-------> {1} {2} {3} {4}.", ixleVanCommonStrings.Refresh.ToUpper(),
                                                ixleVanCommonStrings.NowSchedulingReportRecurrence, reportDTO.Id, ixleVanCommonStrings.ToRunOn, nextRecurrence.Value);
                    Logger.Get().WriteDebug(scheduleMessage);
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("RS refresh exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                }

                // Reached only for reasons other than Removed, because that case returned above.
                // The lock keeps this run from overlapping the email path's run, since both go
                // through Setup and Release with the shared temporary-file flag.
                if (removalReason != CacheItemRemovedReason.Removed)
                {
                    // it is now time to execute the report
                    lock (this)
                    {
                        RunReportFromSchedule(reportDTO);
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("ReportTemplate:Refresh");
            }
        }

        /// <summary>
        /// Loads every stored row, parses it and caches the result by report Id. A row whose XML
        /// fails to parse is left out of the report cache but is still kept in the row map under
        /// its own ID, so a later save of a report with that Id updates the row instead of adding
        /// one.
        /// </summary>
        internal void GetReportsFromDb()
        {
            List<ReportTemplateXmlDTO> list = this._reportTemplateData.GetAll();
            if (list != null)
            {
                foreach (ReportTemplateXmlDTO item in list)
                {
                    ReportDTO reportDTO = FromXml(item.Xml);
                    if (reportDTO != null)
                    {
                        this._reportCache.Add(reportDTO.Id.ToString(), reportDTO);
                    }
                    this._reportTemplateXmlDtos.Add(item.ID.ToString(), item);
                }
            }
        }

        /// <summary>
        /// Parses template XML in the layout WriteXml produces. Elements must come in exactly that
        /// order, and Recurrence and Publisher are read only when HasRecurrence is true. A missing
        /// element throws an XmlSchemaException; that or any other exception is logged at debug
        /// level and the method returns null.
        /// </summary>
        internal ReportDTO FromXml(string xml)
        {
            try
            {
                using (StringReader strReader = new StringReader(xml))
                using (XmlTextReader xmlReader = new XmlTextReader(strReader))
                {
                    // No external resources are resolved while reading.
                    xmlReader.XmlResolver = null;
                    ReportDTO reportDTO = new ReportDTO();

                    xmlReader.MoveToContent(); // past the XML declaration the writer puts first (SQL Server's xml column dropped it; MariaDB keeps the text)
                    // The root element is stepped into when present; its Version attribute is not
                    // read.
                    if (xmlReader.LocalName == ReportTemplateString)
                        xmlReader.Read();
                    // Type, and ExportType below, must be names of their enums; Enum.Parse throws
                    // on anything else, which makes the parse return null.
                    if (xmlReader.LocalName == TypeString)
                        reportDTO.Type = (ReportType)Enum.Parse(typeof(ReportType), xmlReader.ReadElementContentAsString());
                    else
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingTypeElement);

                    if (xmlReader.LocalName == NameString)
                        reportDTO.Name = xmlReader.ReadElementContentAsString();
                    else
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingNameElement);

                    if (xmlReader.LocalName == DescriptionString)
                        reportDTO.Description = xmlReader.ReadElementContentAsString();
                    else
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingDescriptionElement);

                    if (xmlReader.LocalName == SaveToString)
                        reportDTO.SaveTo = xmlReader.ReadElementContentAsString();
                    else
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingSaveToElement);

                    if (xmlReader.LocalName == ExportTypeString)
                        reportDTO.ExportType =
                            (ReportExportType)Enum.Parse(typeof(ReportExportType), xmlReader.ReadElementContentAsString());
                    else
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingExportTypeElement);

                    if (xmlReader.LocalName == HeaderString)
                        reportDTO.Header = xmlReader.ReadElementContentAsString();
                    else
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingHeaderElement);

                    if (xmlReader.LocalName == FooterString)
                        reportDTO.Footer = xmlReader.ReadElementContentAsString();
                    else
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingFooterElement);

                    // Id must be Guid text; the Guid constructor throws on anything else.
                    if (xmlReader.LocalName == IdString)
                        reportDTO.Id = new Guid(xmlReader.ReadElementContentAsString());
                    else
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingIDElement);

                    if (xmlReader.LocalName == ReportQueryString)
                    {
                        reportDTO.ReportQuery = new ReportQuery();
                        // ReportQuery reads its own content, and ReadEndElement then consumes the
                        // closing tag so the reader sits on the next element. Theme, Recurrence
                        // and Publisher below follow the same pattern.
                        reportDTO.ReportQuery.ReadXml(xmlReader);
                        xmlReader.ReadEndElement();
                        reportDTO.ReportQuery.IsInitialized = true;
                    }
                    else
                    {
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingReportQueryElement);
                    }

                    if (xmlReader.LocalName == ThemeString)
                    {
                        reportDTO.Theme = new ReportTheme();
                        reportDTO.Theme.ReadXml(xmlReader);
                        xmlReader.ReadEndElement();
                    }
                    else
                    {
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingThemeElement);
                    }

                    bool hasRecurrence;
                    // Convert.ToBoolean accepts the True and False strings that WriteXml writes.
                    if (xmlReader.LocalName == HasRecurrenceString)
                        hasRecurrence = Convert.ToBoolean(xmlReader.ReadElementContentAsString());
                    else
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingHasRecurrenceElement);

                    if (hasRecurrence)
                    {
                        if (xmlReader.LocalName == RecurrenceString)
                        {
                            reportDTO.Recurrence = new RecurrenceDTO();
                            reportDTO.Recurrence.ReadXml(xmlReader);
                            xmlReader.ReadEndElement();
                        }
                        else
                        {
                            throw new XmlSchemaException(ixleVanCommonStrings.MissingRecurrenceElement);
                        }

                        if (xmlReader.LocalName == PublisherString)
                        {
                            EmailPublisher publisher = new EmailPublisher();
                            publisher.ReadXml(xmlReader);
                            // Exactly one EmailPublisher is restored, matching WriteXml, which
                            // writes only the first publisher.
                            reportDTO.Publishers = new List<IPublisher>(new IPublisher[] { publisher });
                            xmlReader.ReadEndElement();
                        }
                        else
                        {
                            throw new XmlSchemaException(ixleVanCommonStrings.MissingPublishersElement);
                        }
                    }

                    if (xmlReader.LocalName == QueryString)
                        reportDTO.Query = xmlReader.ReadElementContentAsString();
                    else
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingQueryElement);

                    // Column names are item elements, each holding a key element then a value
                    // element. ReadToDescendant moves to the first item and then to its key. Each
                    // ReadElementContentAsString reads one element and leaves the reader on the
                    // next, so key and value are read in turn. For example, items (A, Alpha) and
                    // (B, Beta) add A to Alpha, then ReadToNextSibling finds the second item and
                    // adds B to Beta. An element with no items leaves the names empty.
                    if (xmlReader.LocalName == ReportTemplateReportColumnNamesString)
                    {
                        bool readitems = xmlReader.ReadToDescendant(ItemString);
                        if (readitems)
                        {
                            xmlReader.ReadToDescendant(KeyString);

                            string key = xmlReader.ReadElementContentAsString();
                            string value = xmlReader.ReadElementContentAsString();
                            reportDTO.ReportColumnNames.Add(key, value);

                            while (xmlReader.ReadToNextSibling(ItemString))
                            {
                                xmlReader.ReadToDescendant(KeyString);

                                key = xmlReader.ReadElementContentAsString();
                                value = xmlReader.ReadElementContentAsString();
                                reportDTO.ReportColumnNames.Add(key, value);
                            }
                        }
                    }
                    else
                    {
                        throw new XmlSchemaException(ixleVanCommonStrings.MissingReportColumnNamesElement);
                    }

                    return reportDTO;
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteDebug(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Serializes a template in the element order FromXml expects, with a Version attribute on
        /// the root. Returns null only when XmlWriter.Create gives null.
        /// </summary>
        internal string WriteXml(ReportDTO reportDTO)
        {
            using (StringWriter strWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(strWriter))
                {
                    if (xmlWriter == null)
                        return null;

                    xmlWriter.WriteStartElement(ReportTemplateString);
                    xmlWriter.WriteAttributeString(VersionString, reportDTO.Version);

                    xmlWriter.WriteStartElement(TypeString);
                    xmlWriter.WriteString(reportDTO.Type.ToString());
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement(NameString);
                    xmlWriter.WriteString(reportDTO.Name);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement(DescriptionString);
                    xmlWriter.WriteString(reportDTO.Description);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement(SaveToString);
                    xmlWriter.WriteString(reportDTO.SaveTo);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement(ExportTypeString);
                    xmlWriter.WriteString(reportDTO.ExportType.ToString());
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement(HeaderString);
                    xmlWriter.WriteString(reportDTO.Header);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement(FooterString);
                    xmlWriter.WriteString(reportDTO.Footer);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement(IdString);
                    xmlWriter.WriteString(reportDTO.Id.ToString());
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement(ReportQueryString);
                    reportDTO.ReportQuery.WriteXml(xmlWriter);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement(ThemeString);
                    reportDTO.Theme.WriteXml(xmlWriter);
                    xmlWriter.WriteEndElement();

                    // HasRecurrence is always written so FromXml knows whether Recurrence and
                    // Publisher follow. Without a recurrence, publishers are not written at all.
                    if (reportDTO.Recurrence == null)
                    {
                        xmlWriter.WriteStartElement(HasRecurrenceString);
                        xmlWriter.WriteString(bool.FalseString);
                        xmlWriter.WriteEndElement();
                    }
                    else
                    {
                        xmlWriter.WriteStartElement(HasRecurrenceString);
                        xmlWriter.WriteString(bool.TrueString);
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement(RecurrenceString);
                        reportDTO.Recurrence.WriteXml(xmlWriter);
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement(PublisherString);
                        // Only the first publisher is written; when Publishers is null the
                        // Publisher element stays empty.
                        if (reportDTO.Publishers != null)
                        {
                            IPublisher publisher = reportDTO.Publishers[0];
                            publisher.WriteXml(xmlWriter);
                        }
                        xmlWriter.WriteEndElement();
                    }

                    xmlWriter.WriteStartElement(QueryString);
                    xmlWriter.WriteString(reportDTO.Query);
                    xmlWriter.WriteEndElement();

                    xmlWriter.WriteStartElement(ReportTemplateReportColumnNamesString);
                    // Each column-name pair becomes an item with a key and a value element, in the
                    // order the keys enumerate.
                    foreach (string key in reportDTO.ReportColumnNames.Keys)
                    {
                        xmlWriter.WriteStartElement(ItemString);

                        xmlWriter.WriteStartElement(KeyString);
                        xmlWriter.WriteString(key);
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteStartElement(ValueString);
                        xmlWriter.WriteString(reportDTO.ReportColumnNames[key]);
                        xmlWriter.WriteEndElement();

                        xmlWriter.WriteEndElement();
                    }
                    xmlWriter.WriteEndElement();
                }
                // The inner using has disposed the writer by this point, so the string holds the
                // complete document.
                return strWriter.ToString();
            }
        }

        /// <summary>
        /// Replaces the cached report under its Id, then writes its XML either to the existing row
        /// or to a new row that is added to the map. Null input returns Error; otherwise the
        /// response is Success with the report Id.
        /// </summary>
        private IdReportResponse SaveReportInternal(ReportDTO report)
        {
            IdReportResponse response = new IdReportResponse { Response = ReportResponse.Error };
            if (report != null)
            {
                // remove from the cache
                this._reportCache.Remove(report.Id.ToString());

                // add to the cache again
                this._reportCache.Add(report.Id.ToString(), report);

                if (_reportTemplateXmlDtos.ContainsKey(report.Id.ToString()))
                {
                    ReportTemplateXmlDTO item = this._reportTemplateXmlDtos[report.Id.ToString()];
                    string xml = WriteXml(report);
                    if (xml != null)
                    {
                        item.Xml = xml;
                        item.MarkChanged();
                        this._reportTemplateData.Save(item);
                    }
                }
                else
                {
                    ReportTemplateXmlDTO item = new ReportTemplateXmlDTO(report.Id);
                    string xml = WriteXml(report);
                    if (xml != null)
                    {
                        item.Xml = xml;
                        item.MarkChanged();
                        this._reportTemplateData.Save(item);
                    }
                    this._reportTemplateXmlDtos.Add(report.Id.ToString(), item);
                }

                response.Response = ReportResponse.Success;
                response.Id = report.Id;
            }
            return response;
        }

        /// <summary>
        /// Flushes every scheduling entry, then schedules again each cached report that has a
        /// recurrence. Every item in the report cache is cast to ReportDTO here.
        /// </summary>
        private void RestoreScheduledReports()
        {
            // Flush all scheduled objects for us
            CacheManager scheduleCache = CacheFactory.GetCacheManager("//ReportTemplateSchedulingManager");
            scheduleCache.Flush();

            // Now loop through the list of report templates and find out which ones have schedules - add em to the cache
            foreach (ReportDTO reportDTO in ((object[])this._reportCache.GetAllData()))
            {
                if (reportDTO.Recurrence != null)
                {
                    Schedule(reportDTO);
                }
            }
        }

        /// <summary>
        /// Builds the single default theme from the constants above. Header, footer and body share
        /// one FontInfo instance, and the theme is cached under its own Id.
        /// </summary>
        private void SetupTheme()
        {
            ReportTheme theme = new ReportTheme();

            FontInfo fontInfo = new FontInfo(FontFamily, FontSize, "Regular");
            theme.HeaderFont = fontInfo;
            theme.FooterFont = fontInfo;
            theme.BodyFont = fontInfo;
            theme.EvenColor = Color.LightGray;
            theme.OddColor = Color.DarkGray;
            theme.TitleBarColor = Color.Blue;
            theme.Description = Description;
            theme.ItemsPerPage = ItemsPerPage;
            theme.PageNumbering = UsePageNumbering;
            theme.ShowDateTime = ShowDateTime;
            theme.ColumnWidth = ColumnWidth;
            theme.HeaderHeight = HeaderHeight;
            theme.FooterHeight = FooterHeight;

            PageSize pageSize = new PageSize();
            pageSize.Width = PageWidth;
            pageSize.Height = PageHeight;
            theme.PageSize = pageSize;

            Margins margins = new Margins();
            margins.Left = MarginLeft;
            margins.Right = MarginRight;
            margins.Top = MarginTop;
            margins.Bottom = MarginBottom;
            theme.Margins = margins;

            this._themeCache.Add(theme.Id.ToString(), theme);
        }

        /// <summary>
        /// Fills the type cache with six fixed task and job-summary templates, keyed by the same
        /// type names passed to the factory. A type for which the factory returns null is simply
        /// absent.
        /// </summary>
        private void SetupTypeCache()
        {
            ReportDTO reportDTO = _reportTemplateFactory.GetReportTemplateByType("Backup Task Report");
            if (reportDTO != null)
            {
                _reportTypeCache.Add("Backup Task Report", reportDTO);
            }

            ReportDTO reportDTO2 = _reportTemplateFactory.GetReportTemplateByType("Restore Task Report");
            if (reportDTO2 != null)
            {
                _reportTypeCache.Add("Restore Task Report", reportDTO2);
            }

            ReportDTO reportDTO3 = _reportTemplateFactory.GetReportTemplateByType("Replicate Task Report");
            if (reportDTO3 != null)
            {
                _reportTypeCache.Add("Replicate Task Report", reportDTO3);
            }

            ReportDTO reportDTO4 = _reportTemplateFactory.GetReportTemplateByType("Backup Job Summary Report");
            if (reportDTO4 != null)
            {
                _reportTypeCache.Add("Backup Job Summary Report", reportDTO4);
            }

            ReportDTO reportDTO5 = _reportTemplateFactory.GetReportTemplateByType("Restore Job Summary Report");
            if (reportDTO5 != null)
            {
                _reportTypeCache.Add("Restore Job Summary Report", reportDTO5);
            }

            ReportDTO reportDTO6 = _reportTemplateFactory.GetReportTemplateByType("Replicate Job Summary Report");
            if (reportDTO6 != null)
            {
                _reportTypeCache.Add("Replicate Job Summary Report", reportDTO6);
            }
        }

        /// <summary>
        /// Runs a scheduled report. A DTO without ReportQuery is skipped; otherwise the executable
        /// report is built if needed and executed, and an Error there ends the run. On success
        /// AutoRun is set and Run executes the report again as part of the full pipeline with
        /// export and publishing.
        /// </summary>
        private void RunReportFromSchedule(ReportDTO reportDTO)
        {
            string scheduleMessage = string.Format("Started running ReportJobBE {0}", reportDTO.Id);
            Logger.Get().WriteDebug(scheduleMessage);

            if (reportDTO.ReportQuery == null)
            {
                return;
            }

            IExecuteReport report = reportDTO.Report;
            if (report == null)
            {
                report = ExecuteReportFactory.GetReport(reportDTO.ReportQuery);
                if (report == null)
                {
                    return;
                }
                reportDTO.Report = report;
            }

            ReportResponse response = reportDTO.Report.Run();
            if (response == ReportResponse.Error)
            {
                return;
            }

            reportDTO.AutoRun = true;
            Run(reportDTO);
        }

        /// <summary>
        /// Sends a job email when the event is an explicit email notification, or when the job is
        /// Completed and the notification is TaskCompleted, ChangeState or Finished.
        /// EmailProcessingDone is set after the attempt, whether or not an email was built.
        /// </summary>
        void DomainEvents_JobChanged(object sender, JobChangedEventArgs e)
        {
            // a job's end is raised as TaskCompleted (backup), ChangeState (restore) or Finished (replication), the job completed
            if (e.NotificationType == NotificationTypes.Email || (e.Job.State == JobStateTypes.Completed && (e.NotificationType == NotificationTypes.TaskCompleted || e.NotificationType == NotificationTypes.ChangeState || e.NotificationType == NotificationTypes.Finished)))
            {
                SendEmailNotification(e.Job, e.Job.JobType);
            }

            e.EmailProcessingDone.Set();
        }

        /// <summary>
        /// Builds and sends the task-report email for a job. It returns early when no task failed
        /// or warned while limiting is on, when there is no job template or notification group,
        /// when the job is not a backup, restore or replication, or when any report or exporter
        /// step fails. Exceptions are logged and not rethrown.
        /// </summary>
        private void SendEmailNotification(JobDTO jobDTO, JobTypes jobType)
        {
            Logger.Get().EnterMethod("ReportService::SendEmailNotification");
            try
            {
                // If email rules are followed, dont bother going any further!
                ConfigOptionsEmailDTO options = _configOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.EmailSettings) as ConfigOptionsEmailDTO;
                // With LimitEmailNotifications on, a job whose tasks all ended without Failed or
                // Warning sends nothing.
                if (options.LimitEmailNotifications)
                {
                    if (jobDTO.JobTasks.Find(task => (task.Status.Status == TaskStatusTypes.Failed || task.Status.Status == TaskStatusTypes.Warning || task.Status.Status == TaskStatusTypes.Failed)) == null)
                    {
                        return;
                    }
                }
                 
                // Requires JobService to be set.
                JobTemplateDTO jobTemplate = JobService.GetJobTemplateById(jobDTO.TemplateVersionID, jobDTO.JobType);

                if (jobTemplate == null || jobTemplate.NotificationList == null || jobTemplate.NotificationList.Count == 0)
                {
                    return;
                }


                ReportDTO reportDTO = null;
                string inventoryNodeName = string.Empty;
                bool noTaskCreated = false;
                switch (jobType)
                {
                    case JobTypes.Backup:
                        reportDTO = this._reportTemplateFactory.GetReportTemplateByType("Backup Task Report");
                        // Only backup jobs supply an inventory node name; the cast assumes a
                        // backup job's template is a BackupJobTemplateDTO.
                        inventoryNodeName = ((BackupJobTemplateDTO)jobTemplate).InventoryNodeName;
                        break;
                    case JobTypes.Restore:
                        reportDTO = this._reportTemplateFactory.GetReportTemplateByType("Restore Task Report");
                        break;
                    case JobTypes.Replication:
                        reportDTO = this._reportTemplateFactory.GetReportTemplateByType("Replicate Task Report");
                        break;
                }

                if (reportDTO == null)
                {
                    return;
                }

                // A job with no tasks gets no JobId filter and is reported with the no-task
                // subject and body. Otherwise the report is narrowed to rows whose j.JobId equals
                // this job's ID.
                if (jobDTO.JobTasks.Count == 0)
                {
                    noTaskCreated = true;
                }
                else if (jobDTO.JobTasks.Count >= 1)
                {
                    reportDTO.InputFilters.Add("j.JobId", new InputFilter() { Condition = "=", Value = jobDTO.ID.ToString() });
                }

                if (reportDTO.Report == null)
                {
                    reportDTO.Report = ExecuteReportFactory.GetReport(reportDTO.ReportQuery);
                    if (reportDTO.Report == null)
                    {
                        return;
                    }
                }

                // The query runs here once to feed the subject and body exporters; Run later
                // executes it again with the same filters.
                if (reportDTO.Report.Run() == ReportResponse.Error)
                {
                    return;
                }

                // The subject and body exporters both read the executed report's OutputData;
                // either one returning Error stops the email.
                EmailSubjectExporter subjectExporter = new EmailSubjectExporter(jobDTO);
                if (subjectExporter.Export(reportDTO.Report.OutputData) == ReportResponse.Error)
                {
                    return;
                }

                Implementations.EmailDataSource dataSource = new Implementations.EmailDataSource();
                // add subject and body to datasource
                dataSource.Items.Add("Subject", noTaskCreated ? string.Format(ixleVanCommonStrings.NoTaskEmailSubject, ixleVanCommonStrings.ixleVanLongName) : subjectExporter.Data);
                
                EmailBodyExporter bodyExporter = new EmailBodyExporter(jobDTO, inventoryNodeName, JobService);
                if (bodyExporter.Export(reportDTO.Report.OutputData) == ReportResponse.Error)
                {
                    return;
                }
                // For a job with no tasks, each "Failed" in the body text is replaced with the
                // no-task message.
                dataSource.Items.Add("Body", noTaskCreated ? bodyExporter.Data.ToString().Replace("Failed", ixleVanCommonStrings.NoTaskEmailMessage) : bodyExporter.Data);


                EmailPublisher publisher = new EmailPublisher();
                publisher.DataSources.Add(dataSource);
                // Priority is High when no task was created or the job status is not Success. For
                // example, a successful job with three tasks goes out as Normal, while a
                // successful job with zero tasks goes out as High.
                publisher.Items.Add("Priority", noTaskCreated || jobDTO.Status != JobStatusTypes.Success ? System.Net.Mail.MailPriority.High : System.Net.Mail.MailPriority.Normal );
                
                foreach (string notificationGroup in jobTemplate.NotificationList)
                {
                    publisher.NotificationList.Add(notificationGroup);
                }
                
                // The template's publishers are replaced by this single email publisher. AutoRun
                // makes Run call Setup, which attaches the exported RDL file, then publish, then
                // Release the temporary file.
                reportDTO.Publishers.Clear();
                reportDTO.Publishers.Add(publisher);
                reportDTO.AutoRun = true;
                lock (this)
                {
                    Run(reportDTO);
                }

            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RS send email exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
            finally
            {
                Logger.Get().LeaveMethod("ReportService::SendEmailNotification");
            }
        }
    }
}
