/*
 * Carries one progress snapshot for a task on top of the base task event data. The snapshot holds
 * percent done, bytes read and written, their per-second rates, an elapsed duration and a sample
 * rate. It supports ISerializable-style serialization, and both constructors assign through the
 * properties, so the percent limit is enforced on construction and on deserialization alike.
 * GetObjectData and the serialization constructor must agree on the key name and value type of
 * every field.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.TaskFramework
{
    [Serializable]
    public class TaskProgressChangedEventArgs : TaskEventArgs
    {
        /// <summary>
        /// Capped at 100 by the PercentCompleted setter; negative values are not rejected.
        /// </summary>
        private decimal _percentCompleted;
        private decimal _bytesRead;
        private decimal _bytesWritten;
        /// <summary>
        /// Stored as a long, unlike the decimal fields, so it is written as Int64 and read back
        /// with GetInt64.
        /// </summary>
        private long _duration;
        private decimal _bytesReadPerSecond;
        private decimal _bytesWrittenPerSecond;
        private decimal _sampleRate;

        public TaskProgressChangedEventArgs(Task task,
            decimal percentCompleted,
            decimal bytesRead,
            decimal bytesWritten,
            long duration,
            decimal bytesReadPerSec,
            decimal bytesWrittenPerSec,
            decimal sampleRate)
            : base(task)
        {
            // Assigned first through the checked setter, so a value above 100, e.g. 100.5, throws
            // ArgumentOutOfRangeException before any other field is set; exactly 100 is accepted.
            this.PercentCompleted = percentCompleted;
            this.BytesRead = bytesRead;
            this.BytesWritten = bytesWritten;
            this.Duration = duration;
            this.BytesReadPerSecond = bytesReadPerSec;
            this.BytesWrittenPerSecond = bytesWrittenPerSec;
            this.SampleRate = sampleRate;
        }

        /// <summary>
        /// Rebuilds the object from the keys written by GetObjectData. A missing key, or a stored
        /// percent above 100, makes deserialization throw.
        /// </summary>
        protected TaskProgressChangedEventArgs (SerializationInfo info, StreamingContext context)
            : base (info, context)
        {
            this.PercentCompleted = info.GetDecimal("PercentCompleted");
            this.BytesRead = info.GetDecimal("BytesRead");
            this.BytesWritten = info.GetDecimal("BytesWritten");
            this.Duration = info.GetInt64("Duration");
            this.BytesReadPerSecond = info.GetDecimal("BytesReadPerSecond");
            this.BytesWrittenPerSecond = info.GetDecimal("BytesWrittenPerSecond");
            this.SampleRate = info.GetDecimal("SampleRate");
        }

        public decimal BytesRead
        {
            get { return this._bytesRead; }
            set
            {
                // The equality check only skips a redundant store and has no other effect; the
                // other setters follow the same pattern.
                if (this._bytesRead != value)
                {
                    this._bytesRead = value;
                }
            }
        }

        public decimal BytesWritten
        {
            get { return this._bytesWritten; }
            set
            {
                if (this._bytesWritten != value)
                {
                    this._bytesWritten = value;
                }
            }
        }

        public decimal BytesReadPerSecond
        {
            get { return this._bytesReadPerSecond; }
            set
            {
                if (this._bytesReadPerSecond != value)
                {
                    this._bytesReadPerSecond = value;
                }
            }
        }

        public decimal BytesWrittenPerSecond
        {
            get { return this._bytesWrittenPerSecond; }
            set
            {
                if (this._bytesWrittenPerSecond != value)
                {
                    this._bytesWrittenPerSecond = value;
                }
            }
        }

        public decimal SampleRate
        {
            get { return this._sampleRate; }
            set
            {
                if (this._sampleRate != value)
                {
                    this._sampleRate = value;
                }
            }
        }

        public long Duration
        {
            get { return this._duration; }
            set
            {
                if (this._duration != value)
                {
                    this._duration = value;
                }
            }
        }



        public decimal PercentCompleted
        {
            get { return this._percentCompleted; }
            // Private, so only the two constructors can set the value.
            private set
            {
                if (value > 100)
                {
                    throw new ArgumentOutOfRangeException("PercentCompleted", "May not be greater than 100");
                }
                else
                {
                    this._percentCompleted = value;
                }
            }
        }

        /// <summary>
        /// Writes the base data first, then each property under the exact key the serialization
        /// constructor reads back.
        /// </summary>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("PercentCompleted", PercentCompleted);
            info.AddValue("BytesRead", BytesRead);
            info.AddValue("BytesWritten", BytesWritten);
            info.AddValue("Duration", Duration);
            info.AddValue("BytesReadPerSecond", BytesReadPerSecond);
            info.AddValue("BytesWrittenPerSecond", BytesWrittenPerSecond);
            info.AddValue("SampleRate", SampleRate);
        }
    }
}
