/*
 * Event arguments for save-point changes, carrying a notification type and the save point, both
 * read-only after construction. The failure subclass also keeps the exception, and it still passes
 * the other two values to the base, so handlers written for the base type still receive the save
 * point.
 */
using System;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
namespace Zalvitec.ixleVan.Facade.Repositories {
	[Serializable]
	public class SavePointChangedEventArgs : IdentifierEventArgs {
		private readonly NotificationTypes _changeType;
		private readonly SavePointDTO _template;
		public SavePointChangedEventArgs(NotificationTypes changeType, SavePointDTO template) {
			_changeType = changeType;
			_template = template;
		}
		public SavePointDTO SavePointTemplate {
			get {
				return _template;
			}
		}
		public NotificationTypes NotificationType {
			get {
				return _changeType;
			}
		}
	}

	[Serializable]
	public class SavePointChangedFailureEventArgs : SavePointChangedEventArgs {
		/// <summary>
		/// The exception is stored exactly as given; nothing prevents it from being null.
		/// </summary>
		private Exception _exception;

		public SavePointChangedFailureEventArgs(Exception exception, NotificationTypes changeType, SavePointDTO template)
			: base(changeType, template) {

			_exception = exception;
		}

		public Exception Exception {
			get {
				return _exception;
			}
		}
	}
}
