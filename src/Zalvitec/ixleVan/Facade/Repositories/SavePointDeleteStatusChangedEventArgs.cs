/*
 * Progress report for a save-point deletion run: a status, total, processed and errored counts, an
 * optional exception, and optionally the save point concerned. The three shorter constructors all
 * feed the full one, passing NotificationTypes.NotUsed and a null save point, with zero counts and
 * no exception where those are omitted.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
namespace Zalvitec.ixleVan.Facade.Repositories {
	[Serializable]
	public class SavePointDeleteStatusChangedEventArgs : SavePointChangedEventArgs {
		private Status _status;
		private int _total;
		private int _processed;
		private int _errored;
		private Exception _exception;

		/// <summary>
		/// For example, (Started, 10) reports a total of 10 with 0 processed and 0 errored.
		/// </summary>
		public SavePointDeleteStatusChangedEventArgs(Status status, int total) : this(status, total, 0, 0, NotificationTypes.NotUsed, null, null) { }
		public SavePointDeleteStatusChangedEventArgs(Status status, int total, int processed, int errored, Exception exception) : this(status, total, processed, errored, NotificationTypes.NotUsed, null, exception) { }
		public SavePointDeleteStatusChangedEventArgs(Status status, int total, int processed, int errored) : this(status, total, processed, errored, NotificationTypes.NotUsed, null, null) { }
		/// <summary>
		/// The counts are stored as given and are not checked against the total.
		/// </summary>
		public SavePointDeleteStatusChangedEventArgs(Status status, int total, int processed, int errored, NotificationTypes type, SavePointDTO savepoint, Exception exception) : base(type, savepoint) {
			_status = status;
			_total = total;
			_processed = processed;
			_errored = errored;
			_exception = exception;
		}

		public Status CurrentStatus {
			get {
				return _status;
			}
		}

		public int Total {
			get {
				return _total;
			}
		}

		public int Processed {
			get {
				return _processed;
			}
		}

		public int Errored {
			get {
				return _errored;
			}
		}

		public Exception Exception {
			get {
				return _exception;
			}
		}

		public enum Status {
			Started = 0,
			Running = 1,
			Error = 2,
			Complete = 3,
			/// <summary>
			/// Completed and Complete are two names for the value 3, so they compare equal.
			/// </summary>
			Completed = Complete,
			SavePointProcessed = 4,
			SavePointErrored = 5,
			Done = 6
		}
	}
}
