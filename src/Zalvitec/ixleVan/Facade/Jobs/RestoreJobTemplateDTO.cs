/*
 * Holds a native restore job template: restore flags, the set of save points to restore, an
 * optional recurrence schedule and transport settings. Every constructor sets TemplateSubType to
 * NativeRestore, and only the copy constructor may replace it with the source's subtype. The
 * parameterless constructor supplies its defaults through the full constructor.
 */
using System;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class RestoreJobTemplateDTO : RestoreJobTemplateBaseDTO
    {
        /// <summary>
        /// Defaults are: enabled, no recipients, forced overwrite and power-on, an empty save point
        /// set, and a transport that auto-selects, allows advanced and LAN transport, does not run
        /// locally and does not use SSL on LAN.
        /// </summary>
        public RestoreJobTemplateDTO()
            :
            this(
            true, 
            new List<string>(), 
            RestoreFlagTypes.ForceOverwrite | RestoreFlagTypes.ForcePowerOn,
            new RestoreSavePointSetDTO(), 
            new TransportConfigurationDTO()
            {
                AutoSelectTransport = true,
                RunLocal = false,
                UseAdvancedTransport = true,
                UseLANTransport = true,
                UseSSLforLAN =false
            })
        {
        }

        /// <summary>
        /// Initialized before any constructor body runs, so the ID constructor ends up with an
        /// empty set. The full constructor replaces it with its argument, which may be null.
        /// </summary>
        private RestoreSavePointSetDTO _savePointsToHost = new RestoreSavePointSetDTO();

        public RestoreJobTemplateDTO(Guid id) : base(id)
        {
            TemplateSubType = RestoreTemplateSubTypes.NativeRestore;
        }

        /// <summary>
        /// The save point set, and the recurrence schedule when it is non-null, are rebuilt through
        /// their own copy constructors, while TransportConfiguration is assigned directly. With a
        /// null source, TemplateSubType stays NativeRestore.
        /// </summary>
        public RestoreJobTemplateDTO(RestoreJobTemplateDTO that)
            : base(that)
        {
            TemplateSubType = RestoreTemplateSubTypes.NativeRestore;

            if (that == null) return;

            TemplateSubType = that.TemplateSubType;
            Flags = that.Flags;
            SavePointSet = new RestoreSavePointSetDTO(that.SavePointSet);
            if(that.RecurrenceSchedule != null)
            {
                RecurrenceSchedule = new Facade.Scheduling.RecurrenceDTO(that.RecurrenceSchedule);
            }
            TransportConfiguration = that.TransportConfiguration;
        }

        public RestoreJobTemplateDTO(
            bool isEnabled, 
            List<string> notificationList, 
            RestoreFlagTypes restoreFlagType,
            RestoreSavePointSetDTO savePointsToHost,
            TransportConfigurationDTO tcDTO)
            :
            base(notificationList)
        {
            TemplateSubType = RestoreTemplateSubTypes.NativeRestore;
            IsEnabled = isEnabled;
            Flags = restoreFlagType;
            _savePointsToHost = savePointsToHost;
            TransportConfiguration = tcDTO;
        }

        public RestoreSavePointSetDTO SavePointSet
        {
            get
            {
                return _savePointsToHost;
            }
            set
            {
                _savePointsToHost = value;
            }
        }


        public TransportConfigurationDTO TransportConfiguration { get; set; }

        public override string ToString()
        {
            return base.ToString() + string.Format(" TemplateSubType: {0} Flags: {1} Savepoints: [{2}] TransportConfig: [{3}]", TemplateSubType, Flags, _savePointsToHost, TransportConfiguration );
        }
    }
}
