/*
 * Stores and retrieves metadata for a target path: a per-uuid VM config, a per-uuid manifest and
 * one global manifest. Each method builds a metadata read, write or delete command, copies the
 * target path, the blackboxed flag and the constructor's environment variables onto it, and runs
 * it through its own WinShellAdapter, which it disposes afterwards. Local reads and deletes, and
 * both global operations, lock on the key-name constants. Writes get one retry. ReadGlobalManifest
 * turns some failures into an empty result. Logger enter and leave calls are labelled with the
 * text MethodSignature builds from the caller.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Zalvitec.BET.Windows;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.ErrorHandler.BET;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands;
using Zalvitec.Common.Utilities;

namespace Zalvitec.BET
{
    public class MetadataReaderWriter
    {
        /// <summary>
        /// The three key names go to the metadata commands as Key or GlobalFilename and also serve
        /// as lock objects. Constant strings are interned, so a lock on one of them is shared by
        /// every instance in the process and by any other code that locks the same literal.
        /// </summary>
        private const string LOCAL_CONFIG = "VmConfig";
        private const string LOCAL_MANIFEST = "Manifest";
        private const string GLOBAL_MANIFEST = "GlobalManifest";
        /// <summary>
        /// Set once in the constructor and copied onto every command built here. The entries of
        /// _environmentVariables are appended to each command's own variables.
        /// </summary>
        private readonly string _targetPath;
        private readonly ShellEnvironmentVariables _environmentVariables;

        public MetadataReaderWriter(ShellEnvironmentVariables environmentVariables, string targetPath, bool isRepositoryBlackboxed)
        {
            _targetPath = targetPath;
            _environmentVariables = environmentVariables;
            IsRepositoryBlackboxed = isRepositoryBlackboxed;
        }

        /// <summary>
        /// Passed to every command constructor. Because it is settable, a change affects only
        /// commands built after it.
        /// </summary>
        public bool IsRepositoryBlackboxed { get; set; }

        /// <summary>
        /// Writes contents under the per-uuid config key, along with the repository file path and
        /// name, by delegating to Write. Unlike the local reads, this takes no lock.
        /// </summary>
        public void WriteLocalConfig(string uuid, string contents, string friendlyRepoFilePath, string friendlyRepoFileName)
        {
            try
            {
                Logger.Get().EnterMethod(MethodSignature());
                Write(uuid, LOCAL_CONFIG, contents, friendlyRepoFilePath, friendlyRepoFileName);
            }
            finally
            {
                Logger.Get().LeaveMethod(MethodSignature());
            }
        }

        /// <summary>
        /// Same as WriteLocalConfig, but under the manifest key.
        /// </summary>
        public void WriteLocalManifest(string uuid, string contents, string friendlyRepoFilePath, string friendlyRepoFileName)
        {
            try
            {
                Logger.Get().EnterMethod(MethodSignature());
                Write(uuid, LOCAL_MANIFEST, contents, friendlyRepoFilePath, friendlyRepoFileName);
            }
            finally
            {
                Logger.Get().LeaveMethod(MethodSignature());
            }
        }

        /// <summary>
        /// Writes the single global manifest, identified by GlobalFilename rather than a uuid,
        /// feeding contents through standard input. The command runs under the GLOBAL_MANIFEST
        /// lock, so it cannot overlap a ReadGlobalManifest in this process.
        /// </summary>
        public void WriteGlobalManifest(string contents)
        {
            try
            {
                Logger.Get().EnterMethod(MethodSignature());
                using (WinShellAdapter shellAdapter = new WinShellAdapter())
                {
                    CommandMetadataWrite commandMetadataWrite = new CommandMetadataWrite(IsRepositoryBlackboxed) { TargetPath = _targetPath, IsGlobal = true, GlobalFilename = GLOBAL_MANIFEST, StdIn = true };
                    commandMetadataWrite.EnvironmentVariables.AddRange(_environmentVariables);
                    lock (GLOBAL_MANIFEST)
                    {
                        // A MetadataWriteCommandException gets exactly one retry with the same
                        // command object. A second failure, or any other exception type,
                        // propagates to the caller.
                        try
                        {
                            shellAdapter.Execute(commandMetadataWrite, contents);
                        }
                        catch (MetadataWriteCommandException)
                        {
                            // Allow another shot at this
                            shellAdapter.Execute(commandMetadataWrite, contents);
                        }
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod(MethodSignature());
            }
        }

        /// <summary>
        /// Returns the global manifest text. It returns an empty string when a tolerated failure is
        /// swallowed, and null when the command's result is not a string, because the as cast
        /// yields null.
        /// </summary>
        public string ReadGlobalManifest()
        {
            // Starts empty so that a swallowed exception, thrown before the assignment inside the
            // lock completes, leaves the caller with an empty string.
            string returnValue = string.Empty;

            try
            {
                Logger.Get().EnterMethod(MethodSignature());
                using (WinShellAdapter shellAdapter = new WinShellAdapter())
                {
                    CommandMetadataRead commandMetadataRead = new CommandMetadataRead(IsRepositoryBlackboxed) { TargetPath = _targetPath, IsGlobal = true, GlobalFilename = GLOBAL_MANIFEST };
                    commandMetadataRead.EnvironmentVariables.AddRange(_environmentVariables);
                    try
                    {
                        lock (GLOBAL_MANIFEST)
                        {
                            returnValue = shellAdapter.Execute(commandMetadataRead) as string;
                        }
                    }
                    catch (MetadataReadCommandException ex)
                    {
                        // Failures the error handler does not class as fatal are swallowed
                        // outright. For fatal ones the error code decides: the listed codes are
                        // also swallowed, keeping the empty result. Any other code rethrows the
                        // original exception with its stack trace through throw;.
                        if (ErrorHandlerBase.IsFatal(ex.Message))
                        {
                            switch (BackEndToolsErrorHandler.Get().GetErrorCode(ex))
                            {
                                case 1994:
                                    {
                                        break;
                                    }
                                case 2654:
                                case 3208:
                                    {
                                        break;
                                    }
                                case 2088:
                                    {
                                        break;
                                    }
                                default:
                                    throw;
                            }
                        }
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod(MethodSignature());
            }

            return returnValue;
        }

        /// <summary>
        /// Reads the config for uuid without a repository path or file name; the command receives
        /// null for both.
        /// </summary>
        public string ReadLocalConfig(string uuid)
        {
            string returnValue;
            try
            {
                Logger.Get().EnterMethod(MethodSignature());
                // Holding the key lock serializes this read with other config reads and with the
                // config step of DeleteLocalManifestAndConfig, across all instances.
                lock (LOCAL_CONFIG)
                {
                    returnValue = Read(uuid, LOCAL_CONFIG, null, null);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod(MethodSignature());
            }

            return returnValue;
        }

        /// <summary>
        /// Overload that also passes the repository-relative path and file name on as
        /// FriendlyRepoFilePath and FriendlyRepoFileName.
        /// </summary>
        public string ReadLocalConfig(string uuid, string relativePath, string fileName)
        {
            string returnValue;
            try
            {
                Logger.Get().EnterMethod(MethodSignature());
                lock (LOCAL_CONFIG)
                {
                    returnValue = Read(uuid, LOCAL_CONFIG, relativePath, fileName);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod(MethodSignature());
            }

            return returnValue;
        }

        /// <summary>
        /// Manifest counterparts of the ReadLocalConfig overloads, locking LOCAL_MANIFEST instead.
        /// </summary>
        public string ReadLocalManifest(string uuid)
        {
            string returnValue;
            try
            {
                Logger.Get().EnterMethod(MethodSignature());
                lock (LOCAL_MANIFEST)
                {
                    returnValue = Read(uuid, LOCAL_MANIFEST, null, null);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod(MethodSignature());
            }

            return returnValue;
        }

        public string ReadLocalManifest(string uuid, string relativePath, string fileName)
        {
            string returnValue;
            try
            {
                Logger.Get().EnterMethod(MethodSignature());
                lock (LOCAL_MANIFEST)
                {
                    returnValue = Read(uuid, LOCAL_MANIFEST, relativePath, fileName);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod(MethodSignature());
            }

            return returnValue;
        }

        /// <summary>
        /// Deletes the config and then the manifest for uuid, each under its own lock. The two
        /// locks are never held together, so another thread can act between the steps. If the
        /// config delete throws, the manifest delete is not attempted.
        /// </summary>
        public void DeleteLocalManifestAndConfig(string uuid, string friendlyRepoFilePath, string friendlyRepoFileName)
        {
            try
            {
                Logger.Get().EnterMethod(MethodSignature());
                lock (LOCAL_CONFIG)
                {
                    Delete(uuid, LOCAL_CONFIG, friendlyRepoFilePath, friendlyRepoFileName);
                }
                lock (LOCAL_MANIFEST)
                {
                    Delete(uuid, LOCAL_MANIFEST, friendlyRepoFilePath, friendlyRepoFileName);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod(MethodSignature());
            }
        }

        /// <summary>
        /// Builds a log label for the method that called it. For example, a call from
        /// ReadLocalConfig(string) yields
        /// Zalvitec.BET.MetadataReaderWriter.ReadLocalConfig(System.String uuid).
        /// </summary>
        private static string MethodSignature()
        {
            // Get the calling method
            StackTrace stackTrace = new StackTrace();
            // Frame 0 is MethodSignature itself, so frame 1 is its direct caller. It must be
            // called directly from the method being logged, not through another helper.
            MethodBase methodBase = stackTrace.GetFrame(1).GetMethod();

            // Signature
            return string.Format("{0}.{1}({2})", methodBase.ReflectedType.FullName, methodBase.Name,
                                 string.Join(",", (from p in methodBase.GetParameters() select string.Format("{0} {1}", p.ParameterType, p.Name)).ToArray()));
        }

        /// <summary>
        /// Shared by both local write methods: builds a write command for key and uuid that reads
        /// contents from standard input.
        /// </summary>
        private void Write(string uuid, string key, string contents, string friendlyRepoFilePath, string friendlyRepoFileName)
        {
            try
            {
                Logger.Get().EnterMethod(MethodSignature());
                using (WinShellAdapter shellAdapter = new WinShellAdapter())
                {
                    CommandMetadataWrite commandMetadataWrite = new CommandMetadataWrite(IsRepositoryBlackboxed)
                    {
                        TargetPath = _targetPath, Key = key, Uuid = uuid, StdIn = true,
                        FriendlyRepoFileName = friendlyRepoFileName, FriendlyRepoFilePath = friendlyRepoFilePath
                    };
                    commandMetadataWrite.EnvironmentVariables.AddRange(_environmentVariables);
                    // Any exception from the first attempt triggers one retry with the same
                    // command. If the retry also throws, that exception reaches the caller.
                    try
                    {
                        shellAdapter.Execute(commandMetadataWrite, contents);
                    }
                    catch (Exception)
                    {
                        // Allow another shot at this
                        shellAdapter.Execute(commandMetadataWrite, contents);
                    }
                }
            }
            finally
            {
                Logger.Get().LeaveMethod(MethodSignature());
            }
        }

        /// <summary>
        /// Builds a delete command for key and uuid and runs it once, with no retry, so failures
        /// propagate.
        /// </summary>
        private void Delete(string uuid, string key, string friendlyRepoFilePath, string friendlyRepoFileName)
        {
            try
            {
                Logger.Get().EnterMethod(MethodSignature());
                using (WinShellAdapter shellAdapter = new WinShellAdapter())
                {
                    CommandMetadataDelete commandMetadataDelete = new CommandMetadataDelete(IsRepositoryBlackboxed)
                    {
                        TargetPath = _targetPath,
                        Key = key,
                        Uuid = uuid,
                        FriendlyRepoFilePath = friendlyRepoFilePath,
                        FriendlyRepoFileName = friendlyRepoFileName
                    };
                    commandMetadataDelete.EnvironmentVariables.AddRange(_environmentVariables);
                    shellAdapter.Execute(commandMetadataDelete);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod(MethodSignature());
            }
        }

        /// <summary>
        /// Runs a read command for key and uuid, then cuts the output after its last '&gt;'
        /// character, so anything after the closing tag, such as a trailing newline, is dropped.
        /// </summary>
        private string Read(string uuid, string key, string relativePath, string fileName)
        {
            try
            {
                Logger.Get().EnterMethod(MethodSignature());
                using (WinShellAdapter shellAdapter = new WinShellAdapter())
                {
                    CommandMetadataRead commandMetadataRead = new CommandMetadataRead(IsRepositoryBlackboxed)
                        {
                            TargetPath = _targetPath,
                            Key = key,
                            Uuid = uuid,
                            FriendlyRepoFilePath = relativePath,
                            FriendlyRepoFileName = fileName
                        };
                    commandMetadataRead.EnvironmentVariables.AddRange(_environmentVariables);
                    string returnValue = shellAdapter.Execute(commandMetadataRead) as string;
                    // Example: "<cfg/>" followed by a newline becomes "<cfg/>". With no '>',
                    // LastIndexOf gives -1, so Substring(0, 0) returns an empty string. A null or
                    // non-string result also yields an empty string.
                    return returnValue != null ? returnValue.Substring(0, returnValue.LastIndexOf('>') + 1) : string.Empty;
                }
            }
            finally
            {
                Logger.Get().LeaveMethod(MethodSignature());
            }
        }


    }
}
