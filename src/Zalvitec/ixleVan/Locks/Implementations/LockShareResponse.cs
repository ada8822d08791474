using Zalvitec.ixleVan.Locks.Enumerations;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Locks.Implementations
{
    /// <summary>
    /// Response to indicate whether a new share lock can be created.
    /// </summary>
    internal class LockShareResponse : ILockShareResponse
    {
        /// <summary>
        /// Once Initialize has run, this holds a Failed message, so a reader sees a failure rather
        /// than null before any failure is recorded.
        /// </summary>
        private ILockResponseMessage _failedDescriptorResponse;

        private LockResponse _response;
        private ILockDescriptor _sharedDescriptor;
        private object _id;
        private object _failedDescriptorId;
        private bool _cleanupFailed;

        /// <summary>
        /// Initialize global values.
        /// </summary>
        public void Initialize()
        {
            // Descriptor stays null unless a caller assigns the one created when the share lock
            // was acquired.
            _sharedDescriptor = null;
            // The response starts as Failed, and only an explicit assignment to Response reports
            // the share lock as acquired.
            _response = LockResponse.Failed;

            _failedDescriptorResponse = new LockResponseMessage(LockResponse.Failed);
            // A fresh object is equal by reference only to itself, so each call gives this
            // response an Id no other instance shares.
            _id = new object();
            _failedDescriptorId = new object();
            _cleanupFailed = false;
        }

        #region Implementation of ILockShareResponse

        /// <summary>
        /// Unique identifier.
        /// </summary>
        public object Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Lock descriptor that was created when the share lock was acquired. Null if the lock couldn'be acquired.
        /// </summary>
        public ILockDescriptor Descriptor
        {
            get
            {
                return _sharedDescriptor;
            }
            set
            {
                _sharedDescriptor = value;
            }
        }

        /// <summary>
        /// Gets or sets the failed descriptor response.
        /// </summary>
        public ILockResponseMessage FailedDescriptorResponse
        {
            get
            {
                return _failedDescriptorResponse;
            }
            set
            {
                _failedDescriptorResponse = value;
            }
        }

        /// <summary>
        /// Response that indicated whether the lock was acquired.
        /// </summary>
        public LockResponse Response
        {
            get
            {
                return _response;
            }
            set
            {
                _response = value;
            }
        }

        /// <summary>
        /// Gets or sets the failed descriptor id.
        /// </summary>
        /// <value>
        /// The failed descriptor id.
        /// </value>
        public object FailedDescriptorId
        {
            get
            {
                return _failedDescriptorId;
            }
            set
            {
                _failedDescriptorId = value;
            }
        }

        /// <summary>
        /// Gets or sets the failed descriptor message.
        /// </summary>
        /// <value>
        /// The failed descriptor message.
        /// </value>
        public string FailedDescriptorMessage
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [cleanup failed].
        /// </summary>
        /// <value>
        /// <c>true</c> if [cleanup failed]; otherwise, <c>false</c>.
        /// </value>
        public bool CleanupFailed
        {
            get
            {
                return _cleanupFailed;
            }
            // Only code in this assembly can flag a cleanup failure; other callers can only read
            // it.
            internal set
            {
                _cleanupFailed = value;
            }
        }

        /// <summary>
        /// Gets or sets the lock share message.
        /// </summary>
        public string LockShareMessage
        {
            get; set;
        }
        #endregion
    }
}
