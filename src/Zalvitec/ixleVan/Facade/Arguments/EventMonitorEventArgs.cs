/*
 * Abstract base for monitor notifications about a connection. It holds the connection DTO, the
 * user, a message and the notification type, all fixed at construction.
 * ManagedObjectMonitorEventArgs builds on it to add object details.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public abstract class EventMonitorEventArgs : EventArgs
    {
        private readonly WebServiceConnectionDTO _connectionInfo;
        private readonly string _user = string.Empty;
        private readonly string _message = string.Empty;
        /// <summary>
        /// Both constructors overwrite NotUsed, so an instance carries it only when a caller passes
        /// it in.
        /// </summary>
        private readonly NotificationTypes _notificationType = NotificationTypes.NotUsed;

        protected EventMonitorEventArgs(WebServiceConnectionDTO connectionInfo,
            string user,
            string msg,
            NotificationTypes notificationType)
        {
            _connectionInfo = connectionInfo;
            _message = msg;
            _user = user;
            _notificationType = notificationType;
        }

        /// <summary>
        /// With this constructor User and Message keep their string.Empty initial values; the
        /// four-argument constructor stores whatever it is given, including null.
        /// </summary>
        protected EventMonitorEventArgs(WebServiceConnectionDTO connectionInfo,
                                        NotificationTypes notificationType)
        {
            _connectionInfo = connectionInfo;
            _notificationType = notificationType;
        }

        public WebServiceConnectionDTO ConnectionInfo
        {
            get { return _connectionInfo; }
        }

        public string Message
        {
            get { return _message; }
        }

        public string User
        {
            get { return _user; }
        }

        public NotificationTypes NotificationType
        {
            get { return _notificationType; }
        }
    }
}
