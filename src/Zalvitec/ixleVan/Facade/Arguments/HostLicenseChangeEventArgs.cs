/*
 * Reports a license change for a host connection, carrying the host name, a message, a
 * notification type and the affected feature, all fixed at construction. It declares its own
 * nested NotificationTypes enum, which outside this class is named
 * HostLicenseChangeEventArgs.NotificationTypes to keep it apart from the enum other event args
 * use.
 */
using System;
using Zalvitec.Licensing.CoreLibrary.WCF;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class HostLicenseChangeEventArgs : EventArgs
    {
        public enum NotificationTypes
        {
            AddSuccess = 0,
            AddFail = 1,
            RemoveSuccess = 2,
            RemoveFail = 3,
            Error = 4,
            Info = 5,
            Warning = 6,
            /// <summary>
            /// Added and Removed reuse the values of AddSuccess and RemoveFail, 0 and 3, so a
            /// switch cannot have case labels for both names of a pair, and ToString may return
            /// either name.
            /// </summary>
            Added = AddSuccess,
            Removed = RemoveFail,
            /// <summary>
            /// Numbering resumes at 7 after the aliases, so every non-alias member keeps a unique
            /// value.
            /// </summary>
            LimitReached = 7,
            Changed = 8,
            LicenseAccepted = 9,
            LicenseAggregationChanged = 10,
            LicenseScheduled = 11,
            IllegalHost = 12
        }

        private readonly string _hostConnectionName;
        private readonly string _message;
        private readonly NotificationTypes _notificationType;
        private readonly FeatureTypes _featureType;

        public HostLicenseChangeEventArgs(string host, string message, NotificationTypes notificationType, FeatureTypes featureType)
        {
            _hostConnectionName = host;
            _message = message;
            _notificationType = notificationType;
            _featureType = featureType;
        }

        public string HostConnectionName
        {
            get { return _hostConnectionName; }
        }

        public string Message
        {
            get { return _message; }
        }

        public FeatureTypes FeatureType
        {
            get { return _featureType; }
        }

        public NotificationTypes NotificationType
        {
            get { return _notificationType; }
        }
    }
}
