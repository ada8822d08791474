/*
 * Restore job template for physical machines that adds a save-point set to the base restore
 * template. Every constructor leaves TemplateSubType set: to NativeRestore, unless a copy source
 * supplies another value. ToString extends the base string with the subtype, flags and save
 * points.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class PhysicalRestoreJobTemplateDTO : RestoreJobTemplateBaseDTO
    {

        /// <summary>
        /// Defaults are enabled, no notification recipients, no restore flags and an empty
        /// save-point set.
        /// </summary>
        public PhysicalRestoreJobTemplateDTO() :
            this(true,new List<string>(), RestoreFlagTypes.NoFlags,new RestoreSavePointSetDTO())
        {
        }

        public PhysicalRestoreJobTemplateDTO(Guid id)
            : base(id)
        {
            TemplateSubType = RestoreTemplateSubTypes.NativeRestore;
        }

        public PhysicalRestoreJobTemplateDTO(PhysicalRestoreJobTemplateDTO that)
            : base(that)
        {
            TemplateSubType = RestoreTemplateSubTypes.NativeRestore;
            // A null source keeps what the base copy constructor and the field initialiser set,
            // with the subtype forced to NativeRestore just above.
            if (that == null)
            {
                return;
            }

            TemplateSubType = that.TemplateSubType;
            Flags = that.Flags;
            // The copy gets its own RestoreSavePointSetDTO instance built from the source's set
            // instead of sharing the reference.
            SavePointSet = new RestoreSavePointSetDTO(that.SavePointSet);
            if (that.RecurrenceSchedule != null)
                RecurrenceSchedule = new Scheduling.RecurrenceDTO(that.RecurrenceSchedule);
        }

        public PhysicalRestoreJobTemplateDTO(bool isEnabled, List<string> notificationList, RestoreFlagTypes restoreFlagType, RestoreSavePointSetDTO savePoint)
            : base(notificationList)
        {
            TemplateSubType = RestoreTemplateSubTypes.NativeRestore;
            IsEnabled = isEnabled;
            Flags = restoreFlagType;
            // Replaces the instance from the field initialiser, which runs before this body; a
            // null argument leaves SavePointSet null.
            _savePoints = savePoint;
        }

        RestoreSavePointSetDTO _savePoints = new RestoreSavePointSetDTO();

        public RestoreSavePointSetDTO SavePointSet
        {
            get { return _savePoints; }
            set { _savePoints = value; }
        }

        public override string ToString()
        {
            return base.ToString() +
                String.Format(" TemplateSubType: {0} Flags: {1} Savepoints: [{2}] ]", 
                TemplateSubType,
                Flags,
                _savePoints
                );
        }
    }
}
