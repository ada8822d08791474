/*
 * Event arguments that report a repository change: a notification type and the repository object,
 * both fixed at construction and read-only afterwards.
 */
using System;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
namespace Zalvitec.ixleVan.Facade.Repositories {
	[Serializable]
	public class RepositoryEventArgs : IdentifierEventArgs {
		private readonly NotificationTypes _changeType;
		private readonly RepositoryDTO _template;
		public RepositoryEventArgs(NotificationTypes changeType, RepositoryDTO template) {
			_changeType = changeType;
			_template = template;
		}

		public RepositoryDTO RepositoryTemplate {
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
