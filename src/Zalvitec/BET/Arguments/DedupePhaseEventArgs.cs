/*
 * Event payloads that report which phase a command has reached for a given file. The base type
 * holds the phase plus the command and file Guids. Each subclass passes its fixed phase (LOOKUP,
 * NEW or RETAIN) to the base constructor and adds hash, size or block data. The phase therefore
 * matches the concrete type unless it is later reassigned through the public setter.
 */
using System;

namespace Zalvitec.BET.Arguments
{
    public class PhaseChangedEventArgs : EventArgs
    {
        public Phases Phase
        {
            get;
            set;
        }
        public Guid ID
        {
            get;
            set;
        }
        public Guid FileGuid
        {
            get;
            set;
        }
        public PhaseChangedEventArgs(Guid commandID, Guid fileId, Phases phase)
        {
            this.Phase = phase;
            this.FileGuid = fileId;
            this.ID = commandID;
        }
    }
    public class LookupPhaseChangedEventArgs : PhaseChangedEventArgs
    {
        public string Hash
        {
            get;
            set;
        }
        public int Size
        {
            get;
            set;
        }
        public Guid BlockId
        {
            get;
            set;
        }
        public LookupPhaseChangedEventArgs(Guid commandId, Guid fileId, string hash, int size)
            : base(commandId, fileId, Phases.LOOKUP)
        {
            Hash = hash;
            Size = size;
            // The lookup constructor takes no block id, so BlockId starts as Guid.Empty and can
            // only be filled in later through its public setter.
            BlockId = Guid.Empty;
        }
    }
    public class NewPhaseChangedEventArgs : PhaseChangedEventArgs
    {
        public string Hash { get; set; }
        public int Size { get; set; }
        public Guid BlockId { get; set; }
        /// <summary>
        /// Unlike the lookup variant, a new-phase event receives its block id at construction.
        /// </summary>
        public NewPhaseChangedEventArgs(Guid commandId, Guid fileId, string hash, int size, Guid blockId)
            : base(commandId, fileId, Phases.NEW)
        {
            Hash = hash;
            Size = size;
            BlockId = blockId;
        }
    }
    public class RetainPhaseChangedEventArgs : PhaseChangedEventArgs
    {
        public Guid BlockId { get; set; }
        public RetainPhaseChangedEventArgs(Guid commandId, Guid fileId, Guid blockId)
            : base(commandId, fileId, Phases.RETAIN)
        {
            BlockId = blockId;
        }
    }
}
