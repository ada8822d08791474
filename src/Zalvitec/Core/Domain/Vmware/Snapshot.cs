/*
 * Models one node of a virtual machine's snapshot tree and classifies it from its description
 * text. Each node keeps its children in a list and has a settable Parent link, and enumerating a
 * node walks its whole subtree. Type parses Description against DescriptionPattern on first read
 * and caches the result. Descriptions that do not fit that format are classed as ThirdParty.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Zalvitec.Core.Domain.Vmware
{
    public class Snapshot : IEnumerable<Snapshot>
    {
        /// <summary>
        /// Type reads the named groups type and process. The literal labels are case-sensitive, and
        /// Singleline lets the wildcards span line breaks.
        /// </summary>
        public readonly string DescriptionPattern = @"Application:.*(ixleVan).*;\s*Version:\s*(?<ver>.*?);\s*Type:\s*(?<type>.*?);\s*Process:\s*(?<process>.*?);\s*Time:\s*(?<time>.*?);\s*Machine:\s*(?<machine>.*?);\s*User:\s*(?<user>.*?);";
        public VirtualMachine OwningVm { get; set; }
        public string MoRefId { get; set; }
        public string Name { get; set; }

        public System.DateTime CreateTime { get; set; }

        public string State { get; set; }

        public string Description { get; set; }

        public bool Quiesced { get; set; }

        /// <summary>
        /// Created once and exposed by Children, so callers add or remove children through that
        /// same list; nothing here sets Parent to match.
        /// </summary>
        private readonly List<Snapshot> _children =  new List<Snapshot>();

        public Snapshot Parent { get; set; }

        public List<Snapshot> Children
        {
            get { return _children; }
        }

        [System.FlagsAttribute]
        public enum SnapshotType
        {
            Unknown = 0x01,
            ThirdParty = 0x02,
            Zalvitec = 0x04,
            BackupFull = 0x08,
            BackupDifferential = 0x10,
            BackupIncremental = 0x20,
            ReplicationDifferential = 0x40,
            ReplicationHybrid = 0x80,
            ReplicationTest = 0x100,
            Restore = 0x200,
            /// <summary>
            /// All (0x3FF) is the union of Unknown through Restore. AllVz (0x3FD) clears only
            /// ThirdParty (0x02), and AllVzNonHybrid also clears 0x80, giving 0x37D.
            /// </summary>
            All = 0x3FF,
            AllVz = 0x3FD,
            AllVzNonHybrid = AllVz & ~ReplicationHybrid,
            DataProtection = Zalvitec,
            DontTouch = 0x400,
            PackageBackupManager = 0x800,
            SureBackupManager = 0x1000,
            VssSync = 0x2000
        }

        /// <summary>
        /// Unknown doubles as the "not parsed yet" marker. Every parse branch stores a different
        /// value, so parsing runs at most once and later changes to Description are not picked up.
        /// </summary>
        private SnapshotType _type = SnapshotType.Unknown;
        public virtual SnapshotType Type
        {
            get 
            { 
                if (_type==SnapshotType.Unknown)
                {
                    // A null Description is matched as empty, which fails and yields ThirdParty.
                    var m = Regex.Match(this.Description ?? string.Empty, DescriptionPattern, RegexOptions.Singleline);
                    if (m.Success)
                    {
                        // Captured values are upper-cased, so "Type: backup; Process:
                        // Incremental;" gives BackupIncremental, and any other Backup process
                        // gives BackupFull.
                        switch(m.Groups["type"].Value.ToUpper())
                        {
                            case "BACKUP":
                                switch(m.Groups["process"].Value.ToUpper())
                                {
                                    case "DIFFERENTIAL":
                                        _type = SnapshotType.BackupDifferential;
                                        break;
                                    case "INCREMENTAL":
                                        _type = SnapshotType.BackupIncremental;
                                        break;
                                    default:
                                        _type = SnapshotType.BackupFull;
                                        break;
                                }
                                break;
                            case "REPLICATION":
                               // Only the process HYBRID gives ReplicationHybrid; any other value,
                               // even an empty one, gives ReplicationDifferential.
                               _type = (m.Groups["process"].Value.ToUpper() == "HYBRID") ? SnapshotType.ReplicationHybrid : SnapshotType.ReplicationDifferential;
                                break;
                            case "RESTORE":
                                _type = SnapshotType.Restore;
                                break;
                            // A matching description with an unrecognized type still counts as a
                            // Zalvitec snapshot.
                            default:
                                _type = SnapshotType.Zalvitec;
                                break;
                        }
                    } else
                    {
                        _type = SnapshotType.ThirdParty;
                    }
                }
                return _type;
            }
        }

        /// <summary>
        /// Pre-order depth-first walk: this node first, then each child's whole subtree in list
        /// order, through nested iterators. A cycle in Children would never end.
        /// </summary>
        public IEnumerator<Snapshot> GetEnumerator()
        {
            yield return this;
            foreach (Snapshot child in Children)
            {
                foreach (var subchild in child)
                {
                    yield return subchild;
                }
            }
            yield break;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
