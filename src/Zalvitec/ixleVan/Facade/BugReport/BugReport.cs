using System;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.BugReport
{
    /// <summary>
    /// A bug report as it is transmitted over wire.
    /// </summary>
    [Serializable]
    public class BugReport
    {
        /// <summary>
        /// Gets or sets the request id.
        /// </summary>
        /// <value>The request id.</value>
        public virtual Guid RequestId
        { get; set; }
        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>The result.</value>
        public virtual string Result
        { get; set; }
    }

    /// <summary>
    /// A packaged bug report. This is effectively the same as <see cref="BugReport"/>, except
    /// that the detailed error report is saved to disk. The GUI can use this to allow the user 
    /// to choose where to save the detailed error report.
    /// </summary>
    [Serializable]
    public class PackagedBugReport : BugReport
    {
        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        private BugReport Source { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PackagedBugReport"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="filePath">The file path.</param>
        public PackagedBugReport(BugReport source, string filePath)
        {
            // All RequestId and Result access goes through Source; a null source makes those
            // properties throw NullReferenceException.
            Source = source;
            FilePath = filePath;
        }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>The file path.</value>
        public string FilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the request id.
        /// </summary>
        /// <value>The request id.</value>
        public override Guid RequestId
        {
            get
            {
                // The inherited auto-property storage is bypassed; only the wrapped report's value
                // is returned.
                return Source.RequestId;
            }
            set
            {
                // Writes through to the wrapped report, so the original BugReport instance sees
                // the new id too.
                Source.RequestId = value;
            }
        }
        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>The result.</value>
        public override string Result
        {
            get
            {
                return Source.Result;
            }
            set
            {
                // Same write-through as RequestId: the source report's Result changes, not a
                // separate copy held here.
                Source.Result = value;
            }
        }
    }
}
