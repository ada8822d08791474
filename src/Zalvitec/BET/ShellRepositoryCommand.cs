using System;
using System.Collections.Generic;
using System.Security;

using Zalvitec.Shell;

namespace Zalvitec.BET {
   //
   // Summary:
   //     Partial implmentation that shall be the base for all ShellCommands that interact
   //     with a ixleVan Repository via CLI interface.
   public abstract class ShellRepositoryCommand : Zalvitec.BET.ESXHost.ShellCommandBET {
      #region Constructors

      //
      // Summary:
      //     Construct a VMBatch RepositoryShellCommand without a status monitor
      protected ShellRepositoryCommand() { }

      //
      // Summary:
      //     Construct a VMBatch RepositoryShellCommand.
      //
      // Parameters:
      //   statusEnabled:
      //     true to use a dirty bitmap based status monitor; false to use none
      protected ShellRepositoryCommand(bool statusEnabled, bool isRepositoryBlackboxed)
         : base(statusEnabled) {
         // The parameterless constructor leaves IsRepositoryBlackboxed false; these constructors
         // set it explicitly.
         IsRepositoryBlackboxed = isRepositoryBlackboxed;
      }

      //
      // Summary:
      //     Construct a VMBatch RepositoryShellCommand w/ a specific status monitor - SDKMonitor or StoreBlobMonitor
      //
      // Parameters:
      //   statusType:
      //     status monitor to use
      protected ShellRepositoryCommand(StatusMonitorTypes statusType, bool isRepositoryBlackboxed)
         : base(statusType) {
         IsRepositoryBlackboxed = isRepositoryBlackboxed;
      }

      #endregion Constructors

      #region properties
      //
      // Summary:
      //     PATH to the ixleVan repository
      public string TargetPath { get; set; }
      public string FriendlyRepoFilePath { get; set; }
      public string[] FriendlyRepoFileName { get; set; }

      //
      // Summary:
      //     Boolean to determine whether the repository is blackboxed.
      public bool IsRepositoryBlackboxed { get; set; }

      //
      // Summary:
      //     Boolean to determine whether the repository use dedupe.
      public bool IsRepositoryDedupEnabled { get; set; }

      //
      // Summary:
      //     Boolean to determine whether the repository uses compression.
      public bool IsRepositoryCompressed { get; set; }

      //
      // Summary:
      //     Boolean to determine whether the repository requires small files.
      public bool DoesRepositoryRequiresSmallFiles { get; set; }

      //
      // Summary:
      //     Repository chunk block size
      public int BlockSize { get; set; }
      #endregion properties

      //
      // Summary:
      //     Virtual method provides Shell CommandExceution capability pattern of
      //     updating a command with repository and credential information necessary
      //     to allow a command to interact with realtime data.
      public virtual void UpdateRepositoryCredentials(ShellEnvironmentVariables envVars, string path) {
         // This merges rather than replaces. Keys already present are overwritten, new keys are
         // added, and existing keys absent from envVars are kept. For example, existing {A, B}
         // merged with {B, C} gives A, the new B, and C.
         foreach (KeyValuePair<string, SecureString> v in envVars) {
            if (EnvironmentVariables.ContainsKey(v.Key)) {
               EnvironmentVariables[v.Key] = v.Value;
            } else {
               EnvironmentVariables.Add(v.Key, v.Value);
            }
         }

         // TargetPath is set even when envVars is empty, so a call with no variables still
         // retargets the command.
         TargetPath = path;
      }
   }
}
