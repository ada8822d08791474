/*
 * Event arguments that report a change to a SavePointVMDTO: the notification type and the object,
 * both fixed at construction and exposed read-only. It derives directly from EventArgs rather than
 * from IdentifierEventArgs.
 */
using System;
using Zalvitec.ixleVan.Facade.Enumerations;
namespace Zalvitec.ixleVan.Facade.Repositories {
	[Serializable]
	public class SavePointVMChangedEventArgs : EventArgs {
		private readonly NotificationTypes _changeType;
		private readonly SavePointVMDTO _template;
		public SavePointVMChangedEventArgs(NotificationTypes changeType, SavePointVMDTO template) {
			_changeType = changeType;
			_template = template;
		}
		public SavePointVMDTO DTO {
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
}
