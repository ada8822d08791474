/*
 * Carries out file and directory operations on a remote host through adapters made by the injected
 * factory: shell commands run on an ICommandAdapter, and uploads go through an ISFTPAdapter. Every
 * public operation reads the virtual Credentials property, opens a fresh adapter and disposes it
 * when done. The one exception is the RemoveFile overload that takes an adapter, which lets a
 * caller reuse a connection it owns. Progress events from IProgressable are not raised here;
 * AttachHandlers and DetachHandlers pass them on to a target object.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Text;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Interfaces;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Common;
using Zalvitec.TaskFramework;

namespace Zalvitec.Vmware
{
    public class EsxHostFileManager : IProgressable, IFileManager
    {
        #region Members

        /// <summary>
        /// Source of every command and SFTP adapter this class opens; it is stored as given.
        /// </summary>
        private readonly IAdapterFactory adapterFactory;
        /// <summary>
        /// Mutable, so the Credentials setter can swap the identity used by later operations.
        /// </summary>
        private IHostSshCredentials hostCredentials;

        #endregion

        #region Constructors

        public EsxHostFileManager(IAdapterFactory adapterFactory, IHostSshCredentials hostCredentials)
        {
            // A missing credential object is rejected at construction, so later calls to the
            // Credentials getter in this class start from a non-null value.
            if (hostCredentials == null)
            {
                throw new ArgumentNullException("hostCredentials");
            }

            this.adapterFactory = adapterFactory;
            this.hostCredentials = hostCredentials;
        }

        /// <summary>
        /// Every adapter is created from this property rather than the field, so a subclass that
        /// overrides it changes the identity used by all operations.
        /// </summary>
        protected virtual IHostSshCredentials Credentials
        {
            get 
            {
                return this.hostCredentials;
                
            }
            set 
            {
                this.hostCredentials = value;
            }
        }

        #endregion

        #region IProgressable Members

        /// <summary>
        /// Raised when a task starts executing.
        /// </summary>
        public event EventHandler<TaskExecutingEventArgs> TaskExecuting;

        /// <summary>
        /// Raised when a task reports progress.
        /// </summary>
        public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;

        /// <summary>
        /// Raised when a task is completed.
        /// </summary>
        public event EventHandler<TaskEventArgs> TaskCompleted;

        /// <summary>
        /// Raised when a task is aborted.
        /// </summary>
        public event EventHandler<TaskEventArgs> TaskAborted;

        /// <summary>
        /// Raised when a task fails.
        /// </summary>
        public event EventHandler<TaskFailedEventArgs> TaskFailed;

        /// <summary>
        /// Each event's current delegate, or null if nothing has subscribed, is passed by value.
        /// Handlers added to this instance after this call are therefore not part of what is handed
        /// to the target.
        /// </summary>
        void IProgressable.AttachHandlers(IProgressable target)
        {
            Progressable.AttachTaskAborted(TaskAborted, target);
            Progressable.AttachTaskCompleted(TaskCompleted, target);
            Progressable.AttachTaskExecuting(TaskExecuting, target);
            Progressable.AttachTaskFailed(TaskFailed, target);
            Progressable.AttachTaskProgressChanged(TaskProgressChanged, target);
        }

        /// <summary>
        /// Passes the same five delegates as AttachHandlers so the Progressable helpers can undo
        /// the pairing against the same target.
        /// </summary>
        void IProgressable.DetachHandlers(IProgressable target)
        {
            Progressable.DetachTaskAborted(TaskAborted, target);
            Progressable.DetachTaskCompleted(TaskCompleted, target);
            Progressable.DetachTaskExecuting(TaskExecuting, target);
            Progressable.DetachTaskFailed(TaskFailed, target);
            Progressable.DetachTaskProgressChanged(TaskProgressChanged, target);
        }

        /// <summary>
        /// Specifies if the task must be executed asynchronously.
        /// </summary>
        bool IProgressable.Asynchronous { get; set; }

        #endregion

        #region IFileManager Members

        /// <summary>
        /// Opens a connection only for this one removal and closes it afterwards, even when the
        /// command throws.
        /// </summary>
        public virtual void RemoveFile(string filePath)
        {
            using (ICommandAdapter adapter = adapterFactory.CreateInstance(Credentials))
            {
                RemoveFile(filePath, adapter);
            }
        }


        /// <summary>
        /// The caller owns the adapter and keeps it open; it is not disposed here. Recursive and
        /// Force are both set, so this same call is also what RemoveDirectory issues for
        /// directories.
        /// </summary>
        public virtual void RemoveFile(string filePath, ICommandAdapter adapter)
        {
            using (new Tracer())
            {
                Logger.Get().WriteDebug("filePath = [{0}]", filePath);
                var command = new ShellCommandRm(filePath)
                {
                    Recursive = true,
                    Force = true
                };

                adapter.Execute(command);
            }
        }


        /// <summary>
        /// The local file stays open only for the length of the upload and is closed by the using
        /// block.
        /// </summary>
        public virtual void Upload(string localPath, string remotePath)
        {
            using (Stream stream = File.OpenRead(localPath))
            {
                Upload(stream, remotePath);
            }
        }

        /// <summary>
        /// Always uploads with append set to false.
        /// </summary>
        public virtual void Upload(Stream stream, string remotePath)
        {
            Upload(stream, remotePath, false);
        }

        /// <summary>
        /// The stream is read by the SFTP adapter but not disposed here; the caller keeps ownership
        /// of it. A new SFTP session is opened and closed for each upload.
        /// </summary>
        public virtual void Upload(Stream stream, string remotePath, bool append)
        {
            using (new Tracer())
            {

                using (ISFTPAdapter adapter = adapterFactory.CreateSFTPInstance(Credentials))
                {
                    adapter.Upload(stream, remotePath, append);
                }
            }
        }

        public virtual void MoveFile(string sourcePath, string destinationPath, bool force)
        {
            using (ICommandAdapter adapter = adapterFactory.CreateInstance(Credentials))
            {
                // The force flag is passed straight to the mv command object.
                ShellCommand move = new ShellCommandMv(sourcePath, destinationPath, force);
                adapter.Execute(move);
            }
        }

        /// <summary>
        /// A Task bound to a parent progress source with the fixed name "Copying file".
        /// </summary>
        public class FileCopyTask : Task
        {
            public FileCopyTask(IProgressable parent)
                : base(parent, "Copying file")
            {
            }
        }

        public virtual void WriteToFile(string filePath, byte[] data)
        {
            using (new Tracer())
            {
                Logger.Get().WriteDebug("filePath = {0}", filePath);
                // Goes through the two-argument Upload, so the data is sent with append false over
                // a fresh SFTP session.
                this.Upload(new MemoryStream(data), filePath);
            }
        }

        /// <summary>
        /// Runs every grep over one shared adapter and maps each file path to the text of its
        /// command result. A null result becomes an empty string through Convert.ToString. A path
        /// listed twice keeps only the later result. An empty array gives an empty dictionary, but
        /// an adapter is still opened.
        /// </summary>
        public virtual System.Collections.Generic.Dictionary<string, string> GrepFiles(string[] files, string pattern)
        {
            var value = new System.Collections.Generic.Dictionary<string, string>();
            using (ICommandAdapter adapter = adapterFactory.CreateInstance(Credentials))
            {
                foreach (string file in files)
                    value[file] = Convert.ToString(adapter.Execute(new Zalvitec.Shell.Commands.Unix.Native.ShellCommandGrep(pattern, file)));
            }
            return value;
        }

        public virtual UnixDirectoryEntry[] ListDirectoryContents(string directory)
        {
            UnixDirectoryEntry[] value;
            using (new Tracer())
            {
                Logger.Get().WriteDebug("directory = [{0}]", directory);
                using (ICommandAdapter adapter = adapterFactory.CreateInstance(Credentials))
                {
                    // The adapter's result is cast directly, so any result that is not a
                    // UnixDirectoryEntry[] throws InvalidCastException here.
                    value = (UnixDirectoryEntry[])adapter.Execute(new ShellCommandLs(new string[] { directory }));
                }
            }
            return value;
        }

        public virtual UnixDirectoryEntry ListHeadDirectoryContent(string directory)
        {
            UnixDirectoryEntry value;
            using (new Tracer())
            {
                Logger.Get().WriteDebug("directory = [{0}]", directory);
                using (ICommandAdapter adapter = adapterFactory.CreateInstance(Credentials))
                {
                    // The ls command with DoNotUse_li1Q set is combined with ShellCommandHead(1)
                    // through the | operator and run as a single Execute call.
                    object o = adapter.Execute(new ShellCommandLs(new string[] { directory }) { DoNotUse_li1Q = true } 
                                               | new ShellCommandHead(1));

                    // Only FileName is filled, from the string form of the result; the other entry
                    // fields keep their defaults, and a null result throws on ToString.
                    value = new UnixDirectoryEntry() { FileName = o.ToString() };
                }
            }
            return value;
        }

        public virtual void MakeDirectory(string directory, bool createParents)
        {
            using (new Tracer())
            {
                Logger.Get().WriteDebug("directory to make= [{0}]", directory);
                using (ICommandAdapter adapter = adapterFactory.CreateInstance(Credentials))
                {
                    // MakeParentDirectories is always set on the mkdir command.
                    adapter.Execute(new ShellCommandMkdir(directory) {MakeParentDirectories = true});
                }
            }
        }

        public virtual void RemoveDirectory(string directory, bool createParents)
        {
            using (new Tracer())
            {
                Logger.Get().WriteDebug("directory to remove= [{0}]", directory);
                using (ICommandAdapter adapter = adapterFactory.CreateInstance(Credentials))
                {
                    // Issues the same recursive, forced rm that RemoveFile uses.
                    adapter.Execute(new ShellCommandRm(directory) { Recursive = true, Force = true });
                }
            }
        }

        #endregion

        /// <summary>
        /// Reads the text in blocks of 65536 characters and appends the ASCII bytes of each block.
        /// For example, 70000 characters are read as 65536 and then 4464, after which ReadBlock
        /// returns 0 and the loop ends. Characters outside ASCII become '?' bytes. The stream is
        /// rewound to position 0 so the caller can read it from the start.
        /// </summary>
        protected static Stream ConvertTextReaderToStream(TextReader reader)
        {
            char[] buffer = new char[65536]; // 64K blocks
            MemoryStream stream = new MemoryStream();
            int count;
            while( (count = reader.ReadBlock(buffer, 0, buffer.Length)) > 0 )
            {
                byte[] b = Encoding.ASCII.GetBytes(buffer, 0, count);
                stream.Write(b, 0, b.Length);
            }
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Lists the root directory as a login and command check; the listing itself is discarded,
        /// and an error from the adapter propagates to the caller.
        /// </summary>
        public virtual void ResolveSsh()
        {
            using (new Tracer())
            {
                string directory = "/";
                Logger.Get().WriteDebug("directory = [{0}]", directory);

                using (ICommandAdapter adapter = adapterFactory.CreateInstance(Credentials))
                {
                    var lsCommand = new ShellCommandLs(new[] {directory});

                    // Only a non-root SSH user has the ls command marked as needing a new
                    // connection.
                    if (Credentials.SshCredentials.User != "root")
                        lsCommand.RequiresNewConnection = true;

                    adapter.Execute(lsCommand);
                }
            }
        }
    }
}
