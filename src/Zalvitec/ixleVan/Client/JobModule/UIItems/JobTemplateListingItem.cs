/*
 * Wraps one JobTemplateDTO as a row for a list control. Properties marked with ColumnHeader supply
 * each column's caption key, position and width. The read-only properties turn DTO fields into
 * display values. Name and Description write directly into the wrapped DTO and raise
 * PropertyChanged only when the value actually changes. GetDTO returns that same DTO instance, so
 * the caller sees any edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Client.Common.Logic;
using Zalvitec.ixleVan.Client.JobModule.Properties;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.JobModule.UIItems
{
    using Resources = Zalvitec.ixleVan.Client.JobModule.Properties.Resources;
    public class JobTemplateListingItem : INotifyPropertyChanged
    {
        /// <summary>
        /// The wrapped DTO is held by reference, so setters change the object that GetDTO later
        /// returns.
        /// </summary>
        private readonly JobTemplateDTO _jobDTO;
        /// <summary>
        /// Cache for the lazily built icon.
        /// </summary>
        private Bitmap _typeImage;

        public JobTemplateListingItem(JobTemplateDTO jobDTO) { _jobDTO = jobDTO; }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion


        [ColumnHeader("EmptyString", 0, 20, Infragistics.Win.HAlign.Center)]
        public int Enabled
        {
            // Maps the flag to a number: an enabled job gives 1, a disabled one gives 0.
            get { return !_jobDTO.IsEnabled ? 0 : 1; }
        }
        public Bitmap TypeImage
        {
            get
            {
                // The bitmap is built at most once for the three handled types. Any other job type
                // leaves the cache null, so null is returned and the switch runs again on every
                // call.
                if (_typeImage == null)
                {
                    switch (_jobDTO.Type)
                    {
                        case JobTypes.Backup:
                            _typeImage = new Bitmap(Resources.JobBackup16x16);
                            break;
                        case JobTypes.Replication:
                            _typeImage = new Bitmap(Resources.JobReplication16x16);
                            break;
                        case JobTypes.Restore:
                            _typeImage = new Bitmap(Resources.JobRestore16x16);
                            break;
                    }
                }
                return _typeImage;
            }
        }
        [ColumnHeader("Type", 2, 50)]
        public string LocalizedType
        {
            get { return Localization.ReadableDescriptionAttribute.GetFriendlyName(_jobDTO.Type); }
        }

        /// <summary>
        /// The raw enum is exposed for code, while LocalizedType carries the display text.
        /// </summary>
        public JobTypes Type
        {
            get { return _jobDTO.Type; }
        }
        [ColumnHeader("Name", 3, 100)]
        public string Name
        {
            get { return _jobDTO.Name; }
            set
            {
                // Returning early on an equal value keeps no-op assignments from raising
                // PropertyChanged.
                if (_jobDTO.Name == value)
                    return;
                _jobDTO.Name = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Name"));
            }
        }
        public string Description
        {
            get { return _jobDTO.Description; }
            set
            {
                if (_jobDTO.Description == value)
                    return;
                _jobDTO.Description = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Description"));
            }
        }
        [ColumnHeader("Schedule", 5, 250)]
        public string Schedule
        {
            // A job without a recurrence schedule shows the NoScheduleSpecified text instead of a
            // description.
            get { return _jobDTO.RecurrenceSchedule != null ? RecurrenceSchedule.GetDescription(_jobDTO.RecurrenceSchedule) : Localization.Properties.ixleVanCommonStrings.NoScheduleSpecified; }
        }
        [ColumnHeader("NextRun", 6, 50)]
        public string NextRun
        {
            get
            {
                // With no schedule the result is empty. If the next recurrence is earlier than the
                // current local time, the result is the Expired text. Otherwise it is the short
                // date and short time joined by one space.
                return _jobDTO.RecurrenceSchedule == null
                  ? string.Empty
                  : _jobDTO.RecurrenceSchedule.NextRecurrence < DateTime.Now
                  ? Localization.Properties.ixleVanCommonStrings.Expired
                  : string.Format("{0} {1}", _jobDTO.RecurrenceSchedule.NextRecurrence.ToShortDateString(),
                                  _jobDTO.RecurrenceSchedule.NextRecurrence.ToShortTimeString());
            }
        }

        public string Created
        {
            // The creation date is converted to UTC and then formatted with the current culture's
            // default DateTime format.
            get { return _jobDTO.CreatedDate.ToUniversalTime().ToString(); }
        }

        public Guid ID
        {
            get { return _jobDTO.ID; }
        }

        internal JobTemplateDTO GetDTO()
        {
            return _jobDTO;
        }
    }
}
