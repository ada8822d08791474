/*
 * Writes user log entries to a file whose path is fixed when the instance is built, opening a
 * fresh inner logger for each write. The constructor builds the path under
 * Logging.UserLogger.UserLogRootPath and creates its directory. Every public write goes through
 * OpenUserLogFor, which gets a logger from the factory, runs the write and then disposes that
 * logger. A factory can be injected in place of the nested InternalLogger, which forwards each
 * IUserLogger call to its Logging.UserLogger base.
 */
using System;
using System.IO;

namespace Zalvitec.Loggers
{
    public class UserLogger : IUserLogger
    {
        public string LogPath { get; private set; }

        private Func<IUserLogger> CreateInternalLogger { get; set; }

        private IUserLogger Logger { get; set; }

        public UserLogger(string rootName, string folderName, string taskNameToLog, Guid taskIdToLog,
            Func<IUserLogger> internalLoggerCreator = null)
        {
            LogPath = CreateLogPath(rootName, folderName, taskNameToLog, taskIdToLog);
            EnsureDirectoryExists(LogPath);
            // The default factory closes over LogPath, so every logger it creates targets the same
            // file.
            CreateInternalLogger = internalLoggerCreator ?? (() => new InternalLogger(LogPath));
        }

        private static string CreateLogPath(string rootName, string folderName, string taskNameToLog, Guid taskIdToLog)
        {
            // Names longer than 30 characters are cut to their first 29: a 35-character name keeps
            // 29, while a name of exactly 30 is kept whole.
            if (taskNameToLog.Length > 30)
                taskNameToLog = taskNameToLog.Substring(0, 29);
            string path = Path.Combine(Logging.UserLogger.UserLogRootPath, rootName);
            path = Path.Combine(path, folderName);
            // The '' pairs are empty quoted literals, so the stamp is year, month, day, a literal
            // T, then hour, minute and second with no separators. DateTime.Now is read once here,
            // so all writes from one instance go to one file.
            path = Path.Combine(path, String.Format("{0}_{1}_{2}.log", taskNameToLog, DateTime.Now.ToString("yyyy''MM''dd'T'HH''mm''ss"), taskIdToLog));
            return path;
        }

        private static void EnsureDirectoryExists(string filePath)
        {
            string dirPath = Path.GetDirectoryName(filePath);
            // Only the directory is created here; creating the file is left to the inner logger.
            if (dirPath != null && !String.IsNullOrEmpty(filePath) && !Directory.Exists(dirPath))
                Directory.CreateDirectory(dirPath);
        }

        public virtual void WriteMessage(string msg)
        {
            OpenUserLogFor(() => Logger.WriteMessage(msg));
        }

        public virtual void WriteMessage(string stringFormat, params object[] args)
        {
            OpenUserLogFor(() => Logger.WriteMessage(stringFormat, args));
        }

        public virtual void WriteError(Exception ex)
        {
            OpenUserLogFor(() => Logger.WriteError(ex));
        }

        public virtual void WriteWarning(string stringFormat, params object[] args)
        {
            OpenUserLogFor(() => Logger.WriteWarning(stringFormat, args));
        }

        public virtual void WriteSeparator()
        {
            OpenUserLogFor(() => Logger.WriteSeparator());
        }

        /// <summary>
        /// OpenUserLogFor disposes each inner logger after its write, so no logger is kept between
        /// calls for this method to release.
        /// </summary>
        public void Dispose()
        {
        }

        private void OpenUserLogFor(Action action)
        {
            // Logger is private and set only in this branch, so the else branch runs only for a
            // call made while another call is still inside action.
            if (Logger == null)
            {
                Logger = CreateInternalLogger();
                action();
                Logger.Dispose();
                Logger = null;
            } 
            else
            {
                action();
            }
        }

        private class InternalLogger : Logging.UserLogger, IUserLogger
        {
            public InternalLogger(string filePath)
                : base(filePath)
            {
            }

            void IUserLogger.WriteMessage(string msg)
            {
                base.WriteMessage(msg);
            }

            void IUserLogger.WriteMessage(string stringFormat, object[] args)
            {
                base.WriteMessage(stringFormat, args);
            }

            void IUserLogger.WriteError(Exception ex)
            {
                base.WriteError(ex);
            }

            void IUserLogger.WriteWarning(string stringFormat, object[] args)
            {
                base.WriteWarning(stringFormat, args);
            }

            void IUserLogger.WriteSeparator()
            {
                base.WriteSeparator();
            }
        }
    }
}
