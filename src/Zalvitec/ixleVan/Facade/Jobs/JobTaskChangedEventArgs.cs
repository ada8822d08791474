/*
 * Event data that carries a single JobTaskDTO and serializes it by hand. GetObjectData stores it
 * under the key "JobTask", and the protected constructor reads it back under the same key, so the
 * two strings must stay identical or deserialization fails.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class JobTaskChangedEventArgs : EventArgs, ISerializable
    {
        private readonly JobTaskDTO _jobTask;

        protected JobTaskChangedEventArgs(SerializationInfo info, StreamingContext context)
        {
            _jobTask = (JobTaskDTO)(info.GetValue("JobTask", typeof(JobTaskDTO)));
        }

        public JobTaskChangedEventArgs(JobTaskDTO jobTask)
        {
            _jobTask = jobTask;
        }

        public JobTaskDTO JobTask
        {
            get
            {
                return _jobTask;
            }
        }


        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("JobTask", _jobTask);
        }

        #endregion
    }
}
