/*
 * Tracks the status of one job task as a node in a tree: name, state and status, error text,
 * progress, byte counters and rates, duration, and start and completion times, with child nodes
 * added through AppendChild. Identity is the ID alone, which drives Equals, GetHashCode and the
 * duplicate check in AppendChild. Custom serialization writes a subset of the fields; reading
 * tries a strict pass first and, if a key is missing, falls back to per-key reads with defaults.
 * Dispose walks the tree, disposing every child before clearing and dropping the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Zalvitec.Common.DTO;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class JobTaskStatusDTO : DTOBase
    {
        private string _name;
        private decimal _percentCompleted;
        private decimal _bytesRead;
        private decimal _bytesWritten;
        private Int64 _duration;
        private decimal _bytesReadPerSecond;
        private decimal _bytesWrittenPerSecond;
        private decimal _sampleRate;
        /// <summary>
        /// The deserialization constructor chains to the private one, so this list exists under
        /// every constructor; it becomes null after Dispose.
        /// </summary>
        private List<JobTaskStatusDTO> _childTasks = new List<JobTaskStatusDTO>();
        private string _error;
        private TaskStateTypes _state;
        private TaskStatusTypes _status;
        private DateTime _started;
        private DateTime _completed;

        private JobTaskStatusDTO() { }

        /// <summary>
        /// Status starts as Unknown here, while the byte counters, rates, duration and dates keep
        /// their default values until set.
        /// </summary>
        public JobTaskStatusDTO(TaskStateTypes state)
        {
            _state = state;
            _status = TaskStatusTypes.Unknown;
        }

        /// <summary>
        /// In the strict pass each GetValue throws SerializationException when its key is absent.
        /// On that exception, fields assigned before the failure keep their values, and
        /// ConvertToCurrentStandard rereads the rest with defaults. ID and Status are not retried
        /// there, so they keep what this pass read or their defaults.
        /// </summary>
        protected JobTaskStatusDTO(SerializationInfo info, StreamingContext context)
            : this()
        {
            try
            {
                ID = (Guid)info.GetValue("_ID", typeof(Guid));
                _name = info.GetString("_Name");
                _percentCompleted = info.GetDecimal("_PercentCompleted");
                _error = info.GetString("_Error");
                _state = (TaskStateTypes)info.GetValue("_Value", typeof(TaskStateTypes));
                _status = (TaskStatusTypes)info.GetValue("_Status", typeof(TaskStatusTypes));
                _childTasks = (List<JobTaskStatusDTO>)info.GetValue("_ChildTasks", typeof(List<JobTaskStatusDTO>));
                _started = info.GetDateTime("_Started");
                _completed = info.GetDateTime("_Completed");
            }
            catch (SerializationException)
            {
                ConvertToCurrentStandard(info);
            }
        }

        #region "Serialization methods"

        /// <summary>
        /// Returns the stored value. On SerializationException it logs a message naming the key and
        /// the default, logs the exception itself, then returns defaultValue. For example, a
        /// missing "_PercentCompleted" yields 0m, which the caller unboxes as Decimal.
        /// </summary>
        private static object TryBinaryRead(SerializationInfo info, string key, Type type, object defaultValue)
        {
            try
            {
                return info.GetValue(key, type);
            }
            catch (SerializationException se)
            {
                string m = string.Format("Error reading in {0}.  Defaulting value to {1}.", key, defaultValue);
                Logger.Get().WriteError(m);
                Logger.Get().WriteError(se);

                return defaultValue;
            }
        }

        private void ConvertToCurrentStandard(SerializationInfo info)
        {
            _name = (String)TryBinaryRead(info, "_Name", typeof(String), String.Empty);
            _percentCompleted = (Decimal)TryBinaryRead(info, "_PercentCompleted", typeof(Decimal), 0m);
            _error = (String)TryBinaryRead(info, "_Error", typeof(String), String.Empty);

            // Because the default is null, a missing key leaves _state at its current value
            // instead of overwriting it with some enum member.
            object value = TryBinaryRead(info, "_Value", typeof(TaskStateTypes), null);
            if(value != null)
            {
                _state = ((TaskStateTypes)value);
            }

            // A missing child list becomes a new empty list, and missing dates become
            // DateTime.MaxValue.
            _childTasks = (List<JobTaskStatusDTO>)TryBinaryRead(info, "_ChildTasks", typeof(List<JobTaskStatusDTO>), new List<JobTaskStatusDTO>());
            _started = (DateTime)TryBinaryRead(info, "_Started", typeof(DateTime), DateTime.MaxValue);
            _completed = (DateTime)TryBinaryRead(info, "_Completed", typeof(DateTime), DateTime.MaxValue);
        }

        #endregion

        /// <summary>
        /// Writes seven keys whose names match those the two reading paths use. ID, Status, the
        /// byte counters, rates, sample rate and duration are not written by this method.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("_Name", _name);
            info.AddValue("_PercentCompleted", _percentCompleted);
            info.AddValue("_Error", _error);
            info.AddValue("_Value", _state);
            info.AddValue("_ChildTasks", _childTasks);
            info.AddValue("_Started", _started);
            info.AddValue("_Completed", _completed);
        }

        #region "Public properties"
        /// <summary>
        /// Each setter below assigns only when the new value differs; a change triggers no
        /// notification or other side effect.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                }
            }
        }

        public TaskStatusTypes Status
        {
            get
            {
                return _status;
            }
            set
            {
                if (_status != value)
                {
                    _status = value;
                }
            }
        }

        public TaskStateTypes State
        {
            get
            {
                return _state;
            }
            set
            {
                if (_state != value)
                {
                    _state = value;
                }
            }
        }

        public String Error
        {
            get
            {
                return _error;
            }
            set
            {
                if (_error != value)
                {
                    _error = value;
                }
            }
        }

        public decimal PercentCompleted
        {
            get
            {
                return _percentCompleted;
            }
            set
            {
                if (_percentCompleted != value)
                {
                    _percentCompleted = value;
                }
            }
        }

        public decimal BytesRead
        {
            get
            {
                return _bytesRead;
            }
            set
            {
                if (_bytesRead != value)
                {
                    _bytesRead = value;
                }
            }
        }

        public decimal BytesWritten
        {
            get
            {
                return _bytesWritten;
            }
            set
            {
                if (_bytesWritten != value)
                {
                    _bytesWritten = value;
                }
            }
        }

        public decimal BytesReadPerSecond
        {
            get
            {
                return _bytesReadPerSecond;
            }
            set
            {
                if (_bytesReadPerSecond != value)
                {
                    _bytesReadPerSecond = value;
                }
            }
        }

        public decimal BytesWrittenPerSecond
        {
            get
            {
                return _bytesWrittenPerSecond;
            }
            set
            {
                if (_bytesWrittenPerSecond != value)
                {
                    _bytesWrittenPerSecond = value;
                }
            }
        }

        public decimal SampleRate
        {
            get
            {
                return _sampleRate;
            }
            set
            {
                if (_sampleRate != value)
                {
                    _sampleRate = value;
                }
            }
        }

        public Int64 Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                if (_duration != value)
                {
                    _duration = value;
                }
            }
        }

        public DateTime Started
        {
            get
            {
                return _started;
            }
            set
            {
                if (_started != value)
                {
                    _started = value;
                }
            }
        }

        public DateTime Completed
        {
            get
            {
                return _completed;
            }
            set
            {
                if (_completed != value)
                {
                    _completed = value;
                }
            }
        }

        /// <summary>
        /// Callers get a read-only wrapper over the live list, so they see later appends but cannot
        /// add or remove items; use AppendChild for that. After Dispose the list is null and this
        /// getter throws NullReferenceException.
        /// </summary>
        public IList<JobTaskStatusDTO> ChildTasks
        {
            get
            {
                return _childTasks.AsReadOnly();
            }
        }
        #endregion

        /// <summary>
        /// Contains uses Equals, which compares IDs, so a second child with the same ID as an
        /// existing one is ignored even if its other fields differ.
        /// </summary>
        public void AppendChild(JobTaskStatusDTO child)
        {
            if (!_childTasks.Contains(child))
            {
                _childTasks.Add(child);
            }
        }

        /// <summary>
        /// Equal when the other object is a JobTaskStatusDTO with the same ID; null or any other
        /// type gives false. Name, state and children are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is JobTaskStatusDTO)
            {
                var that = obj as JobTaskStatusDTO;
                return that.ID == ID;
            }

            return false;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Hashes only the ID, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        #region IDisposable
        /// <summary>
        /// Suppresses finalization, then disposes the whole subtree depth first. A second call
        /// finds the list null and does nothing.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
            Dispose(true);
        }

        /// <summary>
        /// Only the disposing path touches children, so a call from the finalizer with false does
        /// nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing && _childTasks != null)
            {
                foreach (JobTaskStatusDTO child in _childTasks)
                {
                    child.Dispose();
                }
                _childTasks.Clear();
                _childTasks = null;
            }
        }

        ~JobTaskStatusDTO()
        {
            Dispose(false);
        }
        #endregion
    }
}
