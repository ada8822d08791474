/*
 * Tracks temporary filter file names and deletes them through an IFilterFileManager. When there is
 * no manager, the factory returns a variant that only clears its list, so callers can always call
 * Cleanup.
 */
using System.Collections.Generic;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain.Engine.FilterFile
{
    internal static class FilterFileCleanerFactory
    {
        public static FilterFileCleaner GetCleaner(IFilterFileManager manager, IUserLogger log)
        {
            if(manager == null)
            {
                return new EmptyFilterFileCleaner();
            }

            return new FilterFileCleaner(manager, log);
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
        /// This hides List.Add rather than overriding it, so duplicates are ignored only when the
        /// call goes through a FilterFileCleaner reference.
        /// </summary>
        public new void Add(string filterFile)
        {
            if (!Contains(filterFile))
                base.Add(filterFile);
        }


        public virtual void Cleanup()
        {
            // Iterates over a copy, because calling Remove inside the loop would invalidate the
            // enumerator of this list.
            List<string> cleaners = new List<string>(this);

            foreach (string cleaner in cleaners)
            {
                try
                {
                    Manager.RemoveFile(cleaner);
                }
                catch
                {
                    WriteToLog(string.Format(ixleVanCommonStrings.Failedtodeletetemporary, cleaner));
                }

                // Each name is removed whether or not deletion succeeded, so a failed file is
                // logged once and not retried.
                Remove(cleaner);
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
        public EmptyFilterFileCleaner() : base(null, null){}

        /// <summary>
        /// Only empties the list and never touches Manager, which is null for this variant.
        /// </summary>
        public override void Cleanup()
        {
            Clear();
        }
    }
}
