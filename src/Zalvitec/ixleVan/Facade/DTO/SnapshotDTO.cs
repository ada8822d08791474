/*
 * Describes a virtual machine snapshot and its child snapshots as a tree, with power state,
 * creation time, quiescing flag and Vim20-typed config info. Its type is worked out lazily. The
 * first read of Type, while no type is set, parses Description against DescriptionPattern and
 * caches the result, so Description must be set before Type is read. ToString walks Children
 * recursively to print the whole subtree.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
	[Serializable]
	public class SnapshotDTO : VirtualizationDTO
	{
		private string _description;
		private bool _quiesced;
        private string _vmVirtualizationObjectRefID = string.Empty;
	    private DateTime _createTime;
		private string _powerState;
	    /// <summary>
	    /// Unknown means the type is not yet decided, and Type treats it as the trigger to parse
	    /// Description.
	    /// </summary>
	    private SnapshotType _type = SnapshotType.Unknown;
	    private VirtualMachineConfigInfo _vmConfigInfo;
	    /// <summary>
	    /// Starts as an empty list, so ToString can iterate Children on a new snapshot.
	    /// </summary>
	    private List<SnapshotDTO> _children = new List<SnapshotDTO>();

		public string State
		{
			get { return _powerState; }

			set
			{
				if(_powerState != value)
				{
					_powerState = value;
				}
			}
		}

		public DateTime CreateTime
		{
			get{ return _createTime; }

			set
			{
                if (_createTime != value)
                {
                    _createTime = value;
                }
			}
		}

        public string VirtualMachineVirtualizationObjectRefID
        {
            get{ return _vmVirtualizationObjectRefID;}

            set
            {
                if (_vmVirtualizationObjectRefID != value)
                {
                    _vmVirtualizationObjectRefID = value;
                }
            }
        }

		public bool Quiesced
		{
			get{return _quiesced;}

			set
			{
                if (_quiesced != value)
                {
                    _quiesced = value;
                }
			}
		}

		public string Description
		{
			get{return _description;}
			
			set
			{
                if (_description != value)
                {
                    _description = value;
                }
			}
		}

		/// <summary>
		/// The named groups ver, type, process, time, machine and user each take the shortest text
		/// up to the next semicolon. Type reads only the type and process groups.
		/// </summary>
		public readonly string DescriptionPattern = "Application:.*(ixleVan).*;\\s*Version:\\s*(?<ver>.*?);\\s*Type:\\s*(?<type>.*?);\\s*Process:\\s*(?<process>.*?);\\s*Time:\\s*(?<time>.*?);\\s*Machine:\\s*(?<machine>.*?);\\s*User:\\s*(?<user>.*?);";

		public SnapshotType Type
		{
			get
			{
				// Parsing runs only while the cached value is Unknown. After that, changing
				// Description does not change Type, but setting Type back to Unknown forces a new
				// parse.
				if (_type == SnapshotType.Unknown)
				{
					// A null Description is matched as empty, which fails and yields ThirdParty.
					// Singleline lets the wildcards cross line breaks.
					Match descriptionMatch = Regex.Match(Description ?? string.Empty, DescriptionPattern, RegexOptions.Singleline);
					if (descriptionMatch.Success)
					{
						// Groups are compared upper-cased, so case does not matter. For example,
						// "...Type: Backup; Process: Incremental; ..." gives BackupIncremental,
						// and any process other than differential or incremental gives BackupFull.
						switch (descriptionMatch.Groups["type"].Value.ToUpper())
						{
							case "BACKUP":
								switch (descriptionMatch.Groups["process"].Value.ToUpper())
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
								// Replication is hybrid only when the process is HYBRID; every
								// other process, including an empty one, is treated as
								// differential.
								_type = descriptionMatch.Groups["process"].Value.ToUpper() ==
								        "HYBRID"
								        	? SnapshotType.ReplicationHybrid
								        	: SnapshotType.ReplicationDifferential;
								break;
                            case "RESTORE":
                                _type = SnapshotType.Restore;
                                break;
							// A description that matches the pattern but has an unrecognised type
							// still gets the default branch's own-application type, not
							// ThirdParty.
							default:
								_type = SnapshotType.Zalvitec;
								break;
						}
					}
					else
					{
						// Descriptions not in the expected format are classed as third party.
						_type = SnapshotType.ThirdParty;
					}
				}

				return _type;
			}
			set
			{
				if(_type != value)
				{
					_type = value;
				}
			}
		}

		public List<SnapshotDTO> Children
		{
			get
			{
				return _children;
			}
			set
			{
                if (_children != value)
                {
                    _children = value;
                }
			}
			
		}

		public VirtualMachineConfigInfo VmConfigInfo
		{
			get{return _vmConfigInfo;}
			set
			{
                if (_vmConfigInfo != value)
                {
                    _vmConfigInfo = value;
                }
			}
		}


		public override string ToString()
		{
			var sb = new StringBuilder();

			// Each child's ToString includes its own children, so the output nests the whole
			// subtree, with siblings concatenated without separators.
			foreach(var child in Children)
			{
				sb.Append(child.ToString());
			}

			return string.Format("[Snapshot: State:{0}, CreateTime{1}, Quiesced:{2}, Description:{3}, Children:{4}]", State, CreateTime, Quiesced, Description, sb);
		}		
	}
}
