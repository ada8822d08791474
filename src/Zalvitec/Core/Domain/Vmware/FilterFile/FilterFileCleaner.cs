/*
 * Tracks the paths of temporary filter files and deletes them in one pass through an
 * IFilterFileManager. When no manager is given, the factory returns a cleaner that only forgets
 * its list.
 */
using System.Collections.Generic;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Domain.Vmware.FilterFile
{
    internal static class FilterFileCleanerFactory
    {
        public static FilterFileCleaner GetCleaner(IFilterFileManager manager, IUserLogger log)
        {
            return manager == null ? new EmptyFilterFileCleaner() : new FilterFileCleaner(manager, log);
        }
    }

    internal class FilterFileCleaner : List<string>
    {
        private IFilterFileManager Manager { get; set; }

        private IUserLogger Log { get; set; }

        public FilterFileCleaner(IFilterFileManager manager, IUserLogger log)
        {
            Manager = manager;
            Log = log;
        }

        /// <summary>
        /// Hides List.Add to ignore duplicates, which matters because a file passed through the AND
        /// step is registered a second time. The check only applies when called through a
        /// FilterFileCleaner reference.
        /// </summary>
        public void Add(string filterFile)
        {
            if (!Contains(filterFile))
            {
                base.Add(filterFile);
            }
        }

        public virtual void Cleanup()
        {
            // Iterates a copy because entries are removed from this list inside the loop.
            List<string> list = new List<string>(this);
            foreach (string entry in list)
            {
                try
                {
                    Manager.RemoveFile(entry);
                }
                catch
                {
                    WriteToLog(string.Format(ixleVanCommonStrings.Failedtodeletetemporary, entry));
                }
                // The entry is dropped even when deletion failed, so a failed file is reported
                // once and not retried.
                Remove(entry);
            }
        }

        private void WriteToLog(string message)
        {
            if (Log != null)
            {
                Log.WriteMessage(message);
            }
        }
    }

    internal class EmptyFilterFileCleaner : FilterFileCleaner
    {
        public EmptyFilterFileCleaner() : base(null, null)
        {
        }

        public override void Cleanup()
        {
            Clear();
        }
    }
}
