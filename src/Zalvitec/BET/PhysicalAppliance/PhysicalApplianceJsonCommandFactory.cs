/*
 * Builds the request objects that get sent to the physical agent, each tagged with a transaction
 * GUID and a request message type; the connection's NotifyDataHandler reads a transactionGuid
 * field from incoming JSON to pick a session or handler. The small builders just copy their
 * arguments into fields. The run-style builders follow one sequence: mark the command as physical,
 * derive the release, ddb and vzbin folders under the agent install path, build the shell text
 * with an escaper, put the vzbin folder in front of it, and fill envVars with CYGWIN, a path value
 * and the command's own decrypted variables. PhysicalApplianceEscaper at the end passes shell text
 * through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Windows;
using Zalvitec.Common;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.PhysicalAppliance.Commands;
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.Utilities;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands;
using static PAConstants.PhysicalApplianceMessageDefs;

namespace Zalvitec.BET.PhysicalAppliance
{
    /// <summary>
    /// That limited utility factory class is used to construct various hybrid JSON messages that
    /// can be sent the agent. These messages will either contain information about vCMR's or
    /// information about the physical nodes.
    /// </summary>
    public static class PhysicalApplianceJsonCommandFactory
    {
        /// <summary>
        /// Plain run request: the command line and working path go out exactly as given, with no
        /// install-path prefix, no environment variables and outputRequested left at its default.
        /// </summary>
        public static IPhysicalApplianceCommand CreateRunCommand(string commandString, Guid guid, string commandExecutionPath)
        {
            PhysicalApplianceJsonRunCommand message = new PhysicalApplianceJsonRunCommand()
            {
                transactionGuid = guid,
                messageType = RequestMessageType.RUN_COMMAND,
                commandLine = commandString,
                commandPath = commandExecutionPath
            };

            return message;
        }

        public static IPhysicalApplianceCommand CreateRunCommand(Command command, Guid guid, string agentInstallPath, string agentPathEnvVar)
        {
            // Set before RequiredPackage and Build are called, and it stays set on the caller's
            // command object after this method returns.
            command.ExecutionContext = Zalvitec.Shell.DependencyManagement.ExecutionContext.Physical;

            // Worked example: agentInstallPath "D:\agent" with release "rel1" gives installPath
            // "D:\agent\rel1", ddb folder "D:\agent\rel1\ddb" and vzbin folder
            // "D:\agent\rel1\vzbin".
            var installPath = System.IO.Path.Combine(agentInstallPath, command.RequiredPackage().Metadata.Release);
            var ddbInstallPath = System.IO.Path.Combine(installPath, "ddb");
            var vzInstallPath = System.IO.Path.Combine(installPath, "vzbin");
            
            PhysicalApplianceJsonRunCommand message = null;

            // we need to escape the double quote that is used by the shell commands
            var shellEscaper = new WindowsShellCommandEscaper();

            // Get the constructed command and parse it...we need to trim off all other parameters, but
            // then we need to put the env variables as part of it...e.g
            // c:\shell\ddb\vmwrioSkyscraperPSHByteMe.exe --doSomething --doSomethingElse --name "value"
            var receivedCommandShell = command.Build(shellEscaper);

            // Let's see if it contains the base install
            receivedCommandShell = receivedCommandShell.Substring(receivedCommandShell.IndexOf("vzbin") + 6).TrimStart();

            // The Substring above skips the five letters of "vzbin" plus one separator (hence +6),
            // so "C:\x\vzbin\tool.exe --a" becomes "tool.exe --a", and this line re-roots it as
            // "D:\agent\rel1\vzbin\tool.exe --a".
            var commandLine = String.Format("{0}\\{1}", vzInstallPath, receivedCommandShell);
            // Unlike the string overload, this sets outputRequested and uses the vzbin folder as
            // the working path.
            message = new PhysicalApplianceJsonRunCommand()
            {
                transactionGuid = guid,
                messageType = RequestMessageType.RUN_COMMAND,
                outputRequested = true, 
                commandLine = commandLine,
                commandPath = vzInstallPath
            };
            // CYGWIN is entered before any of the command's own variables are copied in.
            message.envVars.Add("CYGWIN", "nodosfilewarning");

            // build environment
            if (!message.envVars.ContainsKey("path"))
            {
                // Example: agentPathEnvVar "C:\Windows;C:\tools" becomes
                // "C:\Windows;C:\tools;D:\agent\rel1\ddb", so the ddb folder is searched after the
                // agent's existing path entries.
                message.envVars.Add("path", String.Format("{0};{1}", agentPathEnvVar, ddbInstallPath));
            }

            // Each SecureString value is decrypted to plain text for the message; keys not yet
            // present are stored in lower case, so "TEMP" is added as "temp".
            foreach (KeyValuePair<string, SecureString> pair in command.EnvironmentVariables)
            {
                if (message.envVars.ContainsKey(pair.Key.ToLower()))
                {
                    message.envVars[pair.Key] = StringFactory.DecryptSecureString(pair.Value);
                }
                else
                {
                    message.envVars.Add(pair.Key.ToLower(), StringFactory.DecryptSecureString(pair.Value));                  
                }
            }
            
            return message;
        }

        /// <summary>
        /// Creates base command send to physical nodes, this command is converted and encrypted when
        /// sending to the endpoint.
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static IPhysicalApplianceCommand CreateCommand(ShellCommandBinaryBase command, Guid shellEventId, string agentInstallPath, string agentPathEnvVar)
        {
            // Same sequence as the Command overload, except the pass-through escaper is used and
            // nothing is trimmed from the built text before the vzbin prefix is added.
            command.ExecutionContext = Zalvitec.Shell.DependencyManagement.ExecutionContext.Physical;

            var installPath = System.IO.Path.Combine(agentInstallPath, command.RequiredPackage().Metadata.Release);
            var ddbInstallPath = System.IO.Path.Combine(installPath, "ddb");
            var vzInstallPath = System.IO.Path.Combine(installPath, "vzbin");

            PhysicalApplianceJsonRunCommand message = null;

            // the shell command text is passed on unchanged
            var shellEscaper = new PhysicalApplianceEscaper();

            // Get the constructed command and parse it...we need to trim off all other parameters, but
            // then we need to put the env variables as part of it...e.g
            // c:\shell\ddb\vmwrioSkyscraperPSHByteMe.exe --doSomething --doSomethingElse --name "value"
            var receivedCommandShell = command.Build(shellEscaper);

            // Example: Build output "tool.exe --a" with vzbin folder "D:\agent\rel1\vzbin" gives
            // "D:\agent\rel1\vzbin\tool.exe --a".
            var commandLine = String.Format("{0}\\{1}", vzInstallPath, receivedCommandShell);
            // transactionGuid is taken from command.ID here, not from an argument.
            message = new PhysicalApplianceJsonRunCommand()
            {
                transactionGuid = command.ID,
                messageType = RequestMessageType.RUN_COMMAND,
                outputRequested = true,
                commandLine = commandLine,
                commandPath = vzInstallPath
            };

            message.envVars.Add("CYGWIN", "nodosfilewarning");

            // build environment
            if (!message.envVars.ContainsKey("path"))
            {
                message.envVars.Add("path", String.Format("{0};{1}", agentPathEnvVar, ddbInstallPath));
            }

            foreach (KeyValuePair<string, SecureString> pair in command.EnvironmentVariables)
            {
                if (message.envVars.ContainsKey(pair.Key.ToLower()))
                {
                    message.envVars[pair.Key] = StringFactory.DecryptSecureString(pair.Value);
                }
                else
                {
                    message.envVars.Add(pair.Key.ToLower(), StringFactory.DecryptSecureString(pair.Value));
                }
            }

            return message;
        }

        /// <summary>
        /// Creates base command send to physical nodes, this command is converted and encrypted when
        /// sending to the endpoint.
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static IPhysicalApplianceCommand CreateBackupCommand(ShellCommandBinaryBase command, Guid shellEventId, string agentInstallPath, string agentPathEnvVar)
        {
            command.ExecutionContext = Zalvitec.Shell.DependencyManagement.ExecutionContext.Physical;

            var installPath = System.IO.Path.Combine(agentInstallPath, command.RequiredPackage().Metadata.Release);
            var ddbInstallPath = System.IO.Path.Combine(installPath, "ddb");
            var vzInstallPath = System.IO.Path.Combine(installPath, "vzbin");

            PhysicalApplianceJsonBackupCommand message = null;

            // Only a ShellCommandVmbatchBackup produces a message; for any other command type the
            // method returns null.
            if (command is ShellCommandVmbatchBackup)
            {
                // the shell command text is passed on unchanged
                var shellEscaper = new PhysicalApplianceEscaper();

                // Get the constructed command and parse it...we need to trim off all other parameters, but
                // then we need to put the env variables as part of it...e.g
                // c:\shell\ddb\vmwrioSkyscraperPSHByteMe.exe --doSomething --doSomethingElse --name "value"
                var receivedCommandShell = command.Build(shellEscaper);

                // Besides the fields CreateCommand sets, this message carries statusPort, copied
                // from the command's StatusMonitor port number.
                message = new PhysicalApplianceJsonBackupCommand()
                {
                    transactionGuid = command.ID, // use our eventGUID here for command
                    messageType = RequestMessageType.RUN_COMMAND,
                    outputRequested = true,
                    statusPort = command.StatusMonitor.PortNumber, // set the PA status update Dispatcher port number
                    commandLine = String.Format("{0}\\{1}", vzInstallPath, receivedCommandShell),
                    commandPath = vzInstallPath
                };

                message.envVars.Add("CYGWIN", "nodosfilewarning");

                // build environment
                if (!message.envVars.ContainsKey("path"))
                {
                    message.envVars.Add("path", String.Format("{0};{1}", agentPathEnvVar, ddbInstallPath));
                }

                foreach (KeyValuePair<string, SecureString> pair in command.EnvironmentVariables)
                {
                    if (message.envVars.ContainsKey(pair.Key.ToLower()))
                    {
                        message.envVars[pair.Key] = StringFactory.DecryptSecureString(pair.Value);
                    }
                    else
                    {
                        message.envVars.Add(pair.Key.ToLower(), StringFactory.DecryptSecureString(pair.Value));
                    }
                }
            }
            
            return message;
        }

        /// <summary>
        /// Builds a basic volume extents command.
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="requestMessage"></param>
        /// <param name="volumeName"></param>
        /// <returns></returns>
        public static IPhysicalApplianceCommand CreateGetVolumeExtentsCommand(Guid eventId, RequestMessageType requestMessage, string volumeName)
        {
            // messageType comes from the caller, so the same volume-name message shape can be sent
            // under whatever request type is passed.
            PhysicalApplianceGetVolumeExtentsCommand message = new PhysicalApplianceGetVolumeExtentsCommand()
            {
                transactionGuid = eventId,
                messageType = requestMessage,
                volumeName = volumeName
            };

            return message;
        }

        /// <summary>
        /// Builds a basic delete path command.
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="requestMessage"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static IPhysicalApplianceCommand CreateDeletePathCommand(Guid eventId, RequestMessageType requestMessage, string path)
        {
            // The given path is stored as tmpPath; the request type is again chosen by the caller.
            PhysicalApplianceDeleteTmpPathCommand message = new PhysicalApplianceDeleteTmpPathCommand()
            {
                transactionGuid = eventId,
                messageType = requestMessage,
                tmpPath = path
            };

            return message;
        }

        public static IPhysicalApplianceCommand CreateSetLogLevelCommand(Guid eventId, RequestMessageType requestMessage, int logLevel)
        {
            // logLevel is copied as given; no range check is done here.
            PhysicalApplianceSetLogLevelCommand message = new PhysicalApplianceSetLogLevelCommand
            {
                transactionGuid = eventId,
                messageType = requestMessage,
                logLevel = logLevel
            };

            return message;
        }

        public static IPhysicalApplianceCommand CreateBasicCommand(Guid eventId, RequestMessageType requestMessage)
        {
            // Carries only the transaction GUID and the request type, for requests that need no
            // parameters.
            PhysicalApplianceJsonBasicCommand message = new PhysicalApplianceJsonBasicCommand()
            {
                transactionGuid = eventId,
                messageType = requestMessage
            };

            return message;
        }

        public static IPhysicalApplianceCommand CreateInputCommand(Guid eventId, string input)
        {
            // The request type is fixed to SET_COMMAND_STDIN, and the input text is stored as-is
            // under stdinCommand.
            PhysicalApplianceJsonStdInCommand message = new PhysicalApplianceJsonStdInCommand()
            {
                transactionGuid = eventId,
                messageType = RequestMessageType.SET_COMMAND_STDIN,
                stdinCommand = input
            };

            return message;
        }

        public static IPhysicalApplianceCommand CreatePhysicalApplianceCreateVssSnapshotCommand(Guid eventId, int timeout, bool vssTruncateLogs, bool vssSnapWithWriters, string[] volumeList)
        {
            // The volumeList array reference is stored directly, so later changes to that array by
            // the caller show up in this message.
            PhysicalApplianceCreateVssSnapshotCommand message = new PhysicalApplianceCreateVssSnapshotCommand()
            {
                transactionGuid = eventId,
                messageType = RequestMessageType.CREATE_VSS_SNAPSHOT,
                vssTransactionTimeout = timeout,
                vssTruncateLogs = vssTruncateLogs,
                vssSnapWithWriters = vssSnapWithWriters,
                volumeList = volumeList
            };
            return message;
        }

        public static IPhysicalApplianceCommand CreatePhysicalApplianceDestroyVssSnapshotCommand(Guid eventId, bool vssBackupStatus, string snapshotSetId)
        {
            // The snapshot set identifier is passed through as a string under vssSnapSetId,
            // together with the backup status flag.
            PhysicalApplianceDestroyVssSnapshotCommand message = new PhysicalApplianceDestroyVssSnapshotCommand()
            {
                transactionGuid = eventId,
                messageType = RequestMessageType.DESTROY_VSS_SNAPSHOT,
                vssBackupStatus = vssBackupStatus,
                vssSnapSetId = snapshotSetId
            };

            return message;
        }

        public static IPhysicalApplianceCommand CreateAbmCommand(ShellCommandBET command, Guid shellEventId, string agentInstallPath, string agentPathEnvVar)
        {
            command.ExecutionContext = Zalvitec.Shell.DependencyManagement.ExecutionContext.Physical;

            var installPath = System.IO.Path.Combine(agentInstallPath, command.RequiredPackage().Metadata.Release);
            var ddbInstallPath = System.IO.Path.Combine(installPath, "ddb");
            var vzInstallPath = System.IO.Path.Combine(installPath, "vzbin");

            // The vmbatch escaper is used here, whereas the other run builders use the Windows
            // shell escaper or the pass-through one.
            var shellEscaper = new WindowsShellCommandVmbatchEscaper();
            var receivedCommandShell = command.Build(shellEscaper);
            // Keeps the text from "abm" onward, so the matched name stays in: "C:\x\vzbin\abm.exe
            // -v" becomes "abm.exe -v" before the vzbin prefix is added.
            receivedCommandShell = receivedCommandShell.Substring(receivedCommandShell.IndexOf("abm"));

            var commandLine = String.Format("{0}\\{1}", vzInstallPath, receivedCommandShell);
            // transactionGuid is the shellEventId argument, and this message type gets no
            // statusPort.
            var message = new PhysicalApplianceJsonAbmCommand
            {
                transactionGuid = shellEventId,
                messageType = RequestMessageType.RUN_COMMAND,
                outputRequested = true,
                commandLine = commandLine,
                commandPath = vzInstallPath
            };

            // build environment
            if (!message.envVars.ContainsKey("path"))
            {
                message.envVars.Add("path", $"{agentPathEnvVar};{ddbInstallPath}");
            }
            // loc_not_all_vols is added only by this builder; path is entered before CYGWIN here,
            // the reverse of the other run builders.
            message.envVars.Add("loc_not_all_vols", "1");
            message.envVars.Add("CYGWIN", "nodosfilewarning");

            // The command's variables are merged last, with the same decrypt-and-lower-case
            // handling as in the other run builders.
            foreach (KeyValuePair<string, SecureString> pair in command.EnvironmentVariables)
            {
                if (message.envVars.ContainsKey(pair.Key.ToLower()))
                {
                    message.envVars[pair.Key] = StringFactory.DecryptSecureString(pair.Value);
                }
                else
                {
                    message.envVars.Add(pair.Key.ToLower(), StringFactory.DecryptSecureString(pair.Value));
                }
            }
            return message;
        }

        public static IPhysicalApplianceCommand CreateDeleteFileCommand(string fileName, Guid guid, string path)
        {
            // Example: fileName "a.log" gives the command line "removeFile installpath a.log", run
            // under the given path with outputRequested left at its default.
            PhysicalApplianceRemoveFileCommand message = new PhysicalApplianceRemoveFileCommand()
            {
                transactionGuid = guid,
                messageType = RequestMessageType.RUN_COMMAND,
                commandLine = $"removeFile installpath {fileName}",
                commandPath = path
            };

            return message;
        }
    }

    /// <summary>
    /// Identity escaper: CreateCommand and CreateBackupCommand use it, so argument quoting reaches
    /// the message exactly as Build produced it.
    /// </summary>
    public class PhysicalApplianceEscaper : IShellEscaper
    {
        public string Escape(string shellCommandText)
        {
            return shellCommandText;
        }
    }
}
