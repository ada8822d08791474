/*
 * Provides the base for BET shell commands, picking the package wrapper that the executing side
 * needs from the current ExecutionContext. Each constructor leaves ChildProcessIds as an empty
 * list, which derived classes may replace through the protected setter. AddDebugParameter lets
 * derived commands add a debug-level option taken from application configuration. ExpectPattern
 * extends the base pattern so that output is split on carriage returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Zalvitec.Common;
using Zalvitec.Common.FileSystem;

using Zalvitec.Logging;

using Zalvitec.Shell;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;

using Zalvitec.BET.Packages.Wrappers;

namespace Zalvitec.BET.ESXHost {
   [Serializable]
   public abstract class ShellCommandBET : ShellCommandBinaryBase {
      private readonly Guid _id = Guid.NewGuid();
      public List<int> ChildProcessIds { get; protected set; }


      #region Constructors
      /// <summary>
      /// Chains to the bool constructor with status disabled, so ChildProcessIds is initialised on
      /// this path too.
      /// </summary>
      protected ShellCommandBET() : this(false) { }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="statusEnabled"></param>
      protected ShellCommandBET(bool statusEnabled) : base(statusEnabled) {
         ChildProcessIds = new List<int>();
      }

      /// <summary>
      /// Construct a BET Shell Command w/ a specific status monitor - SDKMonitor or StoreBlobMonitor
      /// </summary>
      /// <param name="monitorType">status monitor to use</param>
      protected ShellCommandBET(StatusMonitorTypes monitorType) : base(monitorType) {
         ChildProcessIds = new List<int>();
      }

      #endregion

      protected static void AddDebugParameter(ref StringBuilder cmd) {
         // A missing key reads as "NONE". The comparison ignores case, so "info" appends " -d
         // INFO". Any other value, including NONE, appends nothing.
         string setting = AppConfigHelper.GetValue("BetDebugLogging", "NONE");
         switch (setting.ToUpper()) {
            case "INFO":
               cmd.AppendFormat(" -d INFO");
               break;
            case "DEBUG":
               cmd.AppendFormat(" -d DEBUG");
               break;
         }
      }

      /// <summary>
      /// Returns a bet package for physicalappliances
      /// </summary>
      /// <param name="agentInstallDir"></param>
      /// <returns></returns>
      public override Package RequiredPackage(string agentInstallDir) {
         // Only the PhysicalAppliance context gets a package, built with the install directory.
         // Every other context returns null.
         var executionContext = ExecutionContext;

         if (executionContext == Zalvitec.Shell.DependencyManagement.ExecutionContext.PhysicalAppliance) {
            return new PhysicalApplianceCygwinPackage(agentInstallDir);
         } else {
            return null;
         }
      }

      /// <summary>
      ///   Create the correct package wrapper to send to the remote proxy agent.
      /// </summary>
      public override Package RequiredPackage() {
         // Each listed context maps to its own wrapper. Any context not listed falls through to
         // default and returns null.
         switch (ExecutionContext) {
            case Zalvitec.Shell.DependencyManagement.ExecutionContext.Local:
               return new IxlevanCygwinPackage();

            case Zalvitec.Shell.DependencyManagement.ExecutionContext.Linux24:
               return new Linux24Package();

            case Zalvitec.Shell.DependencyManagement.ExecutionContext.Linux26_64bit:
               return new Linux26_64BETPackage();

            case Zalvitec.Shell.DependencyManagement.ExecutionContext.Windows2003:
               return new VzvaPackage();

            case Zalvitec.Shell.DependencyManagement.ExecutionContext.PhysicalAppliance:
               return new PhysicalApplianceCygwinPackage();

            case Zalvitec.Shell.DependencyManagement.ExecutionContext.RestoreOs:
               return new RestoreOsPackage();

            default:
               return null;
         }
      }

      #region Overrides

      /// <summary>
      /// Method returns shell pattern to split output
      /// </summary>
      public override string ExpectPattern() {
         // split output on carriage return
         return REGEX_EXPECTPATTERN + '\r';
      }
      #endregion Overrides
   }
}
