/*
 * Builds the shell command line for a catalog operation, answers interactive challenges while it
 * runs, and turns its text output into a list of per-volume CatalogCommandResult entries. Build
 * picks one of two argument sets, depending on whether StubFileUUID is set. Cancel sets a flag
 * under a lock, and Respond reads that flag so that later challenges are answered with "ABORT".
 * Parse reads SUCCESS, UNKNOWN and FAILURE lines into a map sorted by disk and partition. It then
 * renumbers the entries by their position in that order.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Windows;
using Zalvitec.Shell;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Interfaces;

using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ReturnTypes;

using Zalvitec.ixleVanExternals.Localization.Properties;

namespace Zalvitec.BET.ESXHost.Commands {
   public class ShellCommandCatalog : Zalvitec.BET.ShellRepositoryCommand, ICancelableCommand {
      #region Constructor

      public ShellCommandCatalog() {
      }

      #endregion Constructor

      #region Blackbox based properties
      /// <summary>
      /// Device path to backup formatted DISK/PARTITION 
      /// </summary>
      public string TargetDevicePath { get; set; }

      public string FilterFile { get; set; }

      public string FilterTime { get; set; }

      /// <summary>
      /// Physical path of the output folder.
      /// </summary>
      public string OutputFolder { get; set; }

      /// <summary>
      /// Relative Path
      /// </summary>
      public string RelativePath { get; set; }

      /// <summary>
      /// Repository Path.
      /// </summary>
      public string RepoLocation { get; set; }

      public string StubFileUUID { get; set; }
      
      #endregion Blackbox based properties

      /// <summary>
      /// Build String command to be executed on the shell.
      /// </summary>
      /// <param name="escaper">The shell escaper for this command.</param>
      /// <returns>string cmd to be execute from shell</returns>
      public override string Build(IShellEscaper escaper) {
         // A Windows escaper is swapped for the vmbatch variant and kept in _escaper, but only the
         // base part of the command uses it; the arguments below are escaped with the escaper that
         // was passed in.
         _escaper = escaper is WindowsShellCommandEscaper ? new WindowsShellCommandVmbatchEscaper() : escaper;

         StringBuilder cmd = new StringBuilder(base.Build(_escaper));

         cmd.Append("catalog");
         AddDebugParameter(ref cmd);

         // With no StubFileUUID, the command reads a device through -b; otherwise it reads a
         // repository entry through -o and -e. A missing required value throws CommandException,
         // so no partly built command is returned.
         if (string.IsNullOrEmpty(StubFileUUID)) {
            if (string.IsNullOrEmpty(TargetDevicePath)) {
               throw new CommandException("Target Device is missing from command.");
            }

            cmd.AppendFormat(" -b {0}", escaper.Escape(TargetDevicePath));

            if (string.IsNullOrEmpty(OutputFolder)) {
               throw new CommandException("Output folder is missing from command.");
            }

            // The folder gets a "phys:" prefix before it is escaped, so an OutputFolder of C:\out
            // is passed as the single escaped argument phys:C:\out.
            cmd.AppendFormat(" -O {0}", escaper.Escape(string.Format("phys:{0}", OutputFolder)));

            if (!string.IsNullOrEmpty(FilterFile)) {
               cmd.AppendFormat(" -I {0}", escaper.Escape(string.Format("phys:{0}", FilterFile)));
            }
         } else {
            if (string.IsNullOrEmpty(RepoLocation)) {
               throw new CommandException("Repository location is missing from command.");
            }

            cmd.AppendFormat(" -o {0}", escaper.Escape(RepoLocation));

            if (string.IsNullOrEmpty(RelativePath)) {
               throw new CommandException("Relative Path is missing from command.");
            }

            cmd.AppendFormat(" -e {0}", escaper.Escape(RelativePath));

            if (string.IsNullOrEmpty(OutputFolder)) {
               throw new CommandException("Output folder is missing from command.");
            }

            cmd.AppendFormat(" -O {0}", escaper.Escape(string.Format("phys:{0}", OutputFolder)));

            if (!string.IsNullOrEmpty(FilterFile)) {
               cmd.AppendFormat(" -I {0}", escaper.Escape(string.Format("phys:{0}", FilterFile)));
            }
         }

         // The time filter and the trailing UUID apply in both modes. The UUID is appended without
         // escaping, as the last positional argument.
         if (!string.IsNullOrEmpty(FilterTime)) {
            cmd.AppendFormat(" -T {0}", escaper.Escape(FilterTime));
         }
         if (!string.IsNullOrEmpty(StubFileUUID)) {
            cmd.AppendFormat(" {0}", StubFileUUID);
         }

         return cmd.ToString();
      }

      /// <summary>
      /// Guards _cancel, which Cancel writes and Respond reads, possibly from different threads.
      /// </summary>
      private readonly object _cancelLock = new object();
      private bool _cancel;

      #region Escaper
      private IShellEscaper _escaper;
      #endregion

      /// <summary>
      /// 
      /// </summary>
      /// <param name="challenge"></param>
      /// <returns></returns>
      public override string Respond(string challenge) {
         // Cancellation is checked before the fatal check, so a pending cancel answers "ABORT"
         // even to a fatal challenge.
         lock (_cancelLock) {
            if (_cancel) {
               return "ABORT";
            }
         }

         if (ErrorHandlerBase.IsFatal(challenge)) {
            throw new CommandException(challenge);
         }

         return base.Respond(challenge);
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="output"></param>
      /// <returns></returns>
      public override object Parse(string output) {
         // Fatal output throws instead of being parsed. Empty output yields null rather than an
         // empty list.
         if (ErrorHandlerBase.IsFatal(output)) {
            throw new CommandException(output);
         }

         if (string.IsNullOrEmpty(output)) {
            return null;
         }

         var resultMap = new SortedDictionary<Tuple<int, int>, CatalogCommandResult>();

         // SUCCESS needs both disk and part plus a quoted prefix ending in a colon, followed by a
         // filename of the form name.digits. For example, SUCCESS "disk0/part2" "x:cat.7" gives
         // disk 0, partition 2 and filename cat.7. UNKNOWN and FAILURE accept a disk or no_name
         // prefix and an optional partition.
         const string pattern = @"(?<type>SUCCESS)(\ "")(disk)(?<disk>\d*)(\/)(part)(?<partition>\d+)("")(\ "")(\w*\:)(?<filename>[^\.]+\.\d+)(\"")|(?<type>UNKNOWN)(\ "")((disk|no_name)(?<disk>\d*)){0,1}((\/)(part)(?<partition>\d+)){0,1}("")|(?<type>FAILURE)(\ "")((disk|no_name)(?<disk>\d*)){0,1}((\/)(part)(?<partition>\d+)){0,1}("")";

         const RegexOptions options = RegexOptions.None;
         var regex = new Regex(pattern, options);
         var matches = regex.Matches(output);

         // The goal here is to take the results of the Catalog command and put them into a sorted map with the disk and partition numbers as the key
         // and turn that into a list so each result's index corresponds with their disk and partition order.
         var takenPartitions = matches.Cast<Match>()
            .Where(match => !string.IsNullOrEmpty(match.Groups["partition"].Value))
            .Select(match => Convert.ToInt32(match.Groups["partition"].Value)).ToList();
         // Matches without a partition get the lowest number not already taken by an explicit
         // partition. For example, if parts 1 and 2 are present, the first partitionless match
         // gets 3, and a second one gets 4, because each assigned number is added to
         // takenPartitions.
         var nextAvailablePartitionNumber = 1;

         foreach (Match match in matches) {
            if (match.Success) {
               var partitionValue = match.Groups["partition"].Value;
               int partition;

               // In the physical space non-partitioned drives have the drive selected as the backup source and have no partition number in our output.
               if (string.IsNullOrEmpty(partitionValue)) {
                  while (takenPartitions.Contains(nextAvailablePartitionNumber)) {
                     nextAvailablePartitionNumber++;
                  }
                  takenPartitions.Add(nextAvailablePartitionNumber);
                  partition = nextAvailablePartitionNumber;
               } else {
                  partition = Convert.ToInt32(partitionValue);
               }
               // A missing disk group, as with no_name or a bare UNKNOWN, fails to parse and
               // leaves disk at 0. Tuple keys compare disk first and then partition, which sets
               // the sort order.
               int.TryParse(match.Groups["disk"].Value, out var disk);
               var key = Tuple.Create(disk, partition);

               switch (match.Groups["type"].Value) {
                  case "SUCCESS":
                     // SortedDictionary.Add throws ArgumentException if the same disk and
                     // partition key appears twice in the output.
                     resultMap.Add(key, new CatalogCommandResult {
                        Status = CatalogCommandResult.StatusType.Success,
                        OutputFile = match.Groups["filename"].Value,
                        Partition = partition,
                     });

                     break;

                  case "FAILURE":
                     var diskNumber = match.Groups["disk"].Value;

                     // With a disk number, the message is formatted with the disk and the raw
                     // partition text, which may be empty. Without one, a fixed unknown-volume
                     // message is used.
                     resultMap.Add(key, new CatalogCommandResult {
                        Status = CatalogCommandResult.StatusType.Failure,
                        Message = !string.IsNullOrEmpty(diskNumber) ? string.Format(Zalvitec.ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.FailedtoreadDisk0, diskNumber, partitionValue) : Zalvitec.ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.Volumenameunknown,
                        Partition = partition
                     });
                     break;

                  case "UNKNOWN":
                     // The message format depends on whether the line carried a partition. The
                     // disk text may be empty here.
                     resultMap.Add(key, new CatalogCommandResult {
                        Status = CatalogCommandResult.StatusType.Unknown,
                        Message = !string.IsNullOrEmpty(partitionValue) ? string.Format(Zalvitec.ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.VolumetypecouldnotbeDiskPartition, match.Groups["disk"].Value, partitionValue) : string.Format(Zalvitec.ixleVanExternals.Localization.Properties.ixleVanExternalsCommonStrings.Volumetypecouldnotbe, match.Groups["disk"].Value),
                        Partition = partition,
                     });

                     break;
               }
            }
         }


         // Renumber the results in key order; no_name results that got an artificial partition number come after the disk/part results.
         var results = resultMap.Values.ToList();
         // The parsed partition number is replaced by the zero-based position. For example, keys
         // (0,1), (0,3) and (1,2) become partitions 0, 1 and 2.
         for (var index = 0; index < results.Count; index++) {
            results[index].Partition = index;
         }

         return results;
      }

      #region ICancelableCommand Members

      public event EventHandler<ShellCommandCancelEventArgs> OnCancel;

      public IShell Shell { get; set; }

      /// <summary>
      /// The flag is set before OnCancel is raised, so handlers and any later Respond call already
      /// see the cancellation.
      /// </summary>
      public void Cancel() {
         lock (_cancelLock) {
            _cancel = true;
         }

         // The event is raised only when it has subscribers, and it always passes null event
         // arguments.
         if (OnCancel != null) {
            OnCancel(this, null);
         }
      }
      #endregion
   }
}
