/*
 * Wraps one VIX virtual machine COM object and exposes its operations as blocking calls. Most
 * methods start a COM job with the given arguments and fixed flag values, then block on it in one
 * of two ways: WaitWithoutResults through JobWaitWithoutResults, or Wait with a list of result
 * property IDs, which fills an object[] container in request order. Every returned COM code goes
 * through VixCOMWrapper.Instance.CheckForError, which throws VixException before any result is
 * cast. Methods that can return many items read them afterwards from the finished job with
 * VixCOMWrapper.GetProperties, which yields one object[] per requested property.
 */
using System.Drawing;
using System.IO;

namespace VIX
{
    public class VM : System.IDisposable
    {
        /// <summary>
        /// Primary handle used by most methods; both constructors set it.
        /// </summary>
        private VixCOM.IVM vmHandle;
        /// <summary>
        /// Extended interface used by Pause, Unpause, Clone, CaptureScreenImage, GetFileInfoInGuest
        /// and the recording and replay methods; it can be null, as set by the IVM constructor.
        /// </summary>
        private VixCOM.IVM2 vmHandle2;

        internal VM(VixCOM.IVM handle)
        {
            this.vmHandle = handle;
            // The as cast yields null when the COM object does not implement IVM2. Every method
            // that calls vmHandle2 then throws NullReferenceException instead of VixException.
            this.vmHandle2 = this.vmHandle as VixCOM.IVM2;
        }

        internal VM(VixCOM.IVM2 handle)
        {
            this.vmHandle2 = handle;
            // Both fields end up referring to the same COM object, so IVM and IVM2 calls act on
            // one machine.
            this.vmHandle = this.vmHandle2;
        }

        ~VM()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            // Only drops the references; the finalizer calls this as well, and any method called
            // afterwards dereferences null.
            this.vmHandle = null;
            this.vmHandle2 = null;
            System.GC.SuppressFinalize(this);
        }

        internal VixCOM.IVM Handle
        {
            get
            {
                return this.vmHandle;
            }
        }

        internal VixCOM.IVM2 Handle2
        {
            get
            {
                return this.vmHandle2;
            }
        }

        public void AddSharedFolder(string shareName, string hostPathName)
        {
            // Passes flag value 4, the same value SetSharedFolderState sends when writeAccess is
            // true.
            VixCOM.IJob jh =
                this.vmHandle.AddSharedFolder(shareName, hostPathName, 4, null);
            this.JobWaitWithoutResults(jh);
        }

        [System.Obsolete]
        public Snapshot BeginRecording(string name, string description)
        {
            VixCOM.IJob jh =
                this.vmHandle2.BeginRecording(name, description, 0, null, null);
            object container = null;
            // Wait fills container with an object[] holding one value per requested ID, so index 0
            // is the result handle. The check runs before the cast so a failed job surfaces as
            // VixException.
            ulong err = jh.Wait(new Enums.VIX_PROPERTY[] {
                            Enums.VIX_PROPERTY.JOB_RESULT_HANDLE}, ref container);
            VIX.VixCOMWrapper.Instance.CheckForError(err);

            return new Snapshot((VixCOM.ISnapshot)((object[])container)[0]);
        }

        [System.Obsolete]
        public void BeginReplay(Snapshot recording, Enums.VIX_VMPOWEROP powerOnOptions)
        {
            // Only NORMAL and LAUNCH_GUI are forwarded; any other value throws ArgumentException
            // before a job is started.
            switch (powerOnOptions)
            {
                case Enums.VIX_VMPOWEROP.NORMAL:
                case Enums.VIX_VMPOWEROP.LAUNCH_GUI:
                    VixCOM.IJob jh = this.vmHandle2.BeginReplay(recording.Handle, (int)powerOnOptions, null, null);
                    this.JobWaitWithoutResults(jh);
                    break;

                default:
                    throw new System.ArgumentException("The powerOnOptions argument has to be either " +
                        "VIX_VMPOWEROP.NORMAL or VIX_VMPOWEROP.LAUNCH_GUI.");
            }
        }

        public Image CaptureScreenImage()
        {
            VixCOM.IJob jh =
                this.vmHandle2.CaptureScreenImage(1, null, null);
            object container = null;
            ulong err = jh.Wait(new Enums.VIX_PROPERTY[]
                           { Enums.VIX_PROPERTY.JOB_RESULT_SCREEN_IMAGE_DATA },
                    ref container);
            VIX.VixCOMWrapper.Instance.CheckForError(err);
            // Index 0 holds the image bytes returned for JOB_RESULT_SCREEN_IMAGE_DATA, unboxed as
            // a byte array.
            byte[] byteSafeArray = (byte[])((object[])container)[0];
            // The stream stays open because Image.FromStream needs it for the lifetime of the
            // returned Image; the caller owns that Image.
            MemoryStream stream = new MemoryStream(byteSafeArray);
            Image image = Image.FromStream(stream);
            return image;
        }

        public void CaptureScreenImage(string filePath)
        {
            Image image = this.CaptureScreenImage();
            // Image.Save(string) chooses the output format from the image itself, not from the
            // extension of filePath.
            image.Save(filePath);
        }

        public VM Clone(Enums.VIX_CLONETYPE cloneType, string destConfigPathName)
        {
            // A null snapshot is passed through; the overload below turns it into a null COM
            // handle.
            return this.Clone(null, cloneType, destConfigPathName);
        }

        public VM Clone(Snapshot snapshot, Enums.VIX_CLONETYPE cloneType, string destConfigPathName)
        {
            VixCOM.IJob jh =
                this.vmHandle2.Clone(snapshot == null ? null : snapshot.Handle, (int)cloneType, destConfigPathName, 0, null, null);
            object container = null;
            ulong err = jh.Wait(new Enums.VIX_PROPERTY[] { Enums.VIX_PROPERTY.JOB_RESULT_HANDLE }, ref container);
            VIX.VixCOMWrapper.Instance.CheckForError(err);

            // The result handle is cast to IVM2, so the new VM uses the IVM2 constructor and both
            // of its fields are set.
            VIX.VM clone = new VM((VixCOM.IVM2)((object[])container)[0]);
            return clone;
        }

        public void CopyFileFromGuestToHost(string guestPathName,
                                      string hostPathName)
        {
            VixCOM.IJob jh =
                 this.vmHandle.CopyFileFromGuestToHost(guestPathName, hostPathName, 0, null, null);
            this.JobWaitWithoutResults(jh);
        }

        public void CopyFileFromHostToGuest(string hostPathName,
                                      string guestPathName)
        {
            VixCOM.IJob jh =
                 this.vmHandle.CopyFileFromHostToGuest(hostPathName, guestPathName, 0, null, null);
            this.JobWaitWithoutResults(jh);
        }

        public void CreateDirectoryInGuest(string pathName)
        {
            VixCOM.IJob jh =
                 this.vmHandle.CreateDirectoryInGuest(pathName, null, null);
            this.JobWaitWithoutResults(jh);
        }

        public Snapshot CreateSnapshot(string name, string description, bool includeMemory)
        {
            VixCOM.IJob jh =
                this.vmHandle.CreateSnapshot(name, description, includeMemory ? 2 : 0, null, null);
            object container = null;
            ulong err = jh.Wait(new Enums.VIX_PROPERTY[] { Enums.VIX_PROPERTY.JOB_RESULT_HANDLE },
                           ref container);
            VIX.VixCOMWrapper.Instance.CheckForError(err);
            VixCOM.ISnapshot handle = (VixCOM.ISnapshot)((object[])container)[0];
            return new Snapshot(handle);
        }

        public string CreateTempFileInGuest()
        {
            VixCOM.IJob jh =
                this.vmHandle.CreateTempFileInGuest(0, null, null);
            object container = null;
            ulong err = jh.Wait(new Enums.VIX_PROPERTY[] { Enums.VIX_PROPERTY.JOB_RESULT_ITEM_NAME },
                           ref container);
            VIX.VixCOMWrapper.Instance.CheckForError(err);

            // Returns the guest path name that the job reports under JOB_RESULT_ITEM_NAME.
            return (string)((object[])container)[0];
        }

        public void Delete(bool deleteDiskFiles)
        {
            VixCOM.IJob jh =
                this.vmHandle.Delete(deleteDiskFiles ? 2 : 0, null);
            this.JobWaitWithoutResults(jh);
        }
                
        public void DeleteDirectoryInGuest(string pathName)
        {
            VixCOM.IJob jh =
                 this.vmHandle.DeleteDirectoryInGuest(pathName, 0, null);
            this.JobWaitWithoutResults(jh);
        }

        public void DeleteFileInGuest(string pathName)
        {
            VixCOM.IJob jh =
                 this.vmHandle.DeleteFileInGuest(pathName, null);
            this.JobWaitWithoutResults(jh);
        }

        public bool DirectoryExistsInGuest(string pathName)
        {
            VixCOM.IJob jh =
                 this.vmHandle.DirectoryExistsInGuest(pathName, null);
            object container = null;
            ulong err = jh.Wait(new Enums.VIX_PROPERTY[] { Enums.VIX_PROPERTY.JOB_RESULT_GUEST_OBJECT_EXISTS },
                           ref container);
            VIX.VixCOMWrapper.Instance.CheckForError(err);

            // The existence result comes back boxed, and the unboxing cast requires exactly a
            // bool.
            return (bool)((object[])container)[0];
        }

        public void EnableSharedFolders(bool enabled)
        {
            VixCOM.IJob jh =
                 this.vmHandle.EnableSharedFolders(enabled, 0, null);
            this.JobWaitWithoutResults(jh);
        }

        [System.Obsolete]
        public void EndRecording()
        {
            VixCOM.IJob jh =
                this.vmHandle2.EndRecording(0, null, null);
            this.JobWaitWithoutResults(jh);
        }

        [System.Obsolete]
        public void EndReplay()
        {
            VixCOM.IJob jh =
                this.vmHandle2.EndReplay(0, null, null);
            this.JobWaitWithoutResults(jh);
        }

        public bool FileExistsInGuest(string guestPathName)
        {
            VixCOM.IJob jh =
                 this.vmHandle.FileExistsInGuest(guestPathName, null);
            object container = null;
            ulong err = jh.Wait(new Enums.VIX_PROPERTY[] { Enums.VIX_PROPERTY.JOB_RESULT_GUEST_OBJECT_EXISTS },
                           ref container);
            VIX.VixCOMWrapper.Instance.CheckForError(err);

            return (bool)((object[])container)[0];
        }

        public Snapshot GetCurrentSnapshot()
        {
            VixCOM.ISnapshot handle;
            // A direct call with an out parameter and no job; the handle is wrapped only after the
            // error check passes.
            ulong err = this.vmHandle.GetCurrentSnapshot(out handle);
            VIX.VixCOMWrapper.Instance.CheckForError(err);
            
            return new Snapshot(handle);
        }
                
        public GuestFileInfo GetFileInfoInGuest(string filePath)
        {
            VixCOM.IJob jh =
                this.vmHandle2.GetFileInfoInGuest(filePath, null);
            object container = null;
            ulong err = jh.Wait(new Enums.VIX_PROPERTY[] {
                            Enums.VIX_PROPERTY.JOB_RESULT_FILE_SIZE,
                            Enums.VIX_PROPERTY.JOB_RESULT_FILE_MOD_TIME,
                            Enums.VIX_PROPERTY.JOB_RESULT_FILE_FLAGS }, ref container);
            VIX.VixCOMWrapper.Instance.CheckForError(err);
            // values[0] is the size, values[1] the modification time and values[2] the flags,
            // matching the order of the IDs above.
            object[] values = (object[])container;
            // The modification time is counted in seconds from the Unix epoch; for example, 86400
            // yields one day after it. The DateTime has Kind Unspecified and no time-zone
            // conversion is done.
            GuestFileInfo fileInfo = new GuestFileInfo((long)values[0],
                            new System.DateTime(1970, 1, 1).AddSeconds((long)values[1]),
                            (Enums.VIX_FILE_ATTRIBUTES)values[2]);
            return fileInfo;
        }

        public Snapshot GetNamedSnapshot(string snapshotName)
        {
            VixCOM.ISnapshot handle;
            ulong err = this.vmHandle.GetNamedSnapshot(snapshotName, out handle);
            VIX.VixCOMWrapper.Instance.CheckForError(err);

            return new Snapshot(handle);
        }

        public int GetNumRootSnapshots()
        {
            int count;
            // A direct call with no job that returns only the count of root snapshots.
            ulong err = this.vmHandle.GetNumRootSnapshots(out count);
            VIX.VixCOMWrapper.Instance.CheckForError(err);

            return count;
        }

        public int GetNumSharedFolders()
        {
            VixCOM.IJob jh =
                this.vmHandle.GetNumSharedFolders(null);
            object container = null;
            ulong err = jh.Wait(new Enums.VIX_PROPERTY[] { Enums.VIX_PROPERTY.JOB_RESULT_SHARED_FOLDER_COUNT },
                           ref container);
            VIX.VixCOMWrapper.Instance.CheckForError(err);
                        
            // Index 0 is the JOB_RESULT_SHARED_FOLDER_COUNT value; unboxing requires exactly an
            // int.
            return (int)((object[])container)[0];

        }

        public System.Collections.Generic.List<object> GetProperties(Enums.VIX_PROPERTY[] propertyIDs)
        {
            // The IVM handle is cast to IVixHandle for VixCOMWrapper.GetProperties, whose result
            // shape depends on the handle type it reports.
            return VIX.VixCOMWrapper.Instance.GetProperties((VixCOM.IVixHandle)this.vmHandle, propertyIDs);
        }

        public Snapshot GetRootSnapshot(int index)
        {
            VixCOM.ISnapshot handle;
            // No range check happens here. index reaches the COM call unchanged, and any failure
            // code surfaces as VixException.
            ulong err = vmHandle.GetRootSnapshot(index, out handle);
            VIX.VixCOMWrapper.Instance.CheckForError(err);

            return new Snapshot(handle);
        }
        
        public object[] GetSharedFolderState(int index)
        {
            VixCOM.IJob jh =
                this.vmHandle.GetSharedFolderState(index, null);
            // The job must finish before its result properties are read from the same handle
            // below.
            JobWaitWithoutResults(jh);

            // Because jh is a job handle, each element of the result is itself an object[] of
            // per-item values. The returned array therefore holds three arrays: names, host paths
            // and flags.
            System.Collections.Generic.List<object> list = VIX.VixCOMWrapper.Instance
                .GetProperties((VixCOM.IVixHandle)jh, new Enums.VIX_PROPERTY[] {
                        Enums.VIX_PROPERTY.JOB_RESULT_ITEM_NAME,
                        Enums.VIX_PROPERTY.JOB_RESULT_SHARED_FOLDER_HOST,
                        Enums.VIX_PROPERTY.JOB_RESULT_SHARED_FOLDER_FLAGS});

            return list.ToArray();
        }

        public void InstallTools(Enums.VIX_INSTALLTOOLS options)
        {
            VixCOM.IJob jh =
                 this.vmHandle.InstallTools((int)options, null, null);
            this.JobWaitWithoutResults(jh);
        }

        public void KillProcessInGuest(ulong pid)
        {
            // pid is passed unchanged; the job carries no results.
            VixCOM.IJob jh =
                 this.vmHandle.KillProcessInGuest(pid, 0, null);
            this.JobWaitWithoutResults(jh);
        }

        public System.Collections.Generic.List<GuestFileOrDirectory>
                ListDirectoryInGuest(string pathName)
        {
            VixCOM.IJob jh =
                 this.vmHandle.ListDirectoryInGuest(pathName, 0, null);
            // Waits for the listing to finish before its per-item properties are read from jh.
            JobWaitWithoutResults(jh);

            // list[0] holds names, list[1] flags and list[2] modification times, each an object[]
            // with one entry per listed item.
            System.Collections.Generic.List<object> list = VIX.VixCOMWrapper.Instance
                .GetProperties((VixCOM.IVixHandle)jh, new Enums.VIX_PROPERTY[] {
                        Enums.VIX_PROPERTY.JOB_RESULT_ITEM_NAME,
                        Enums.VIX_PROPERTY.JOB_RESULT_FILE_FLAGS,
                        Enums.VIX_PROPERTY.JOB_RESULT_FILE_MOD_TIME});
            System.Collections.Generic.List<GuestFileOrDirectory> ret =
                    new System.Collections.Generic.List<GuestFileOrDirectory>();
            // The loop count comes from the names array. The flags and times arrays are indexed in
            // parallel and must be at least as long.
            for (int i = ((object[])list[0]).Length, index = 0; index < i; index++)
            {
                // An item counts as a directory only when its flags value equals exactly 1; 0 or
                // any other value gives false. Times are converted as in GetFileInfoInGuest.
                ret.Add(new GuestFileOrDirectory(
                                (string)((object[])list[0])[index],
                                new System.DateTime(1970, 1, 1).AddSeconds((long)((object[])list[2])[index]),
                                (int)((object[])list[1])[index] == 1));
            }
            return ret;
        }

        public System.Collections.Generic.List<GuestProcess> ListProcessesInGuest()
        {
            VixCOM.IJob jh =
                 this.vmHandle.ListProcessesInGuest(0, null);
            JobWaitWithoutResults(jh);

            // Six parallel arrays come back in the order requested: name, process ID, owner,
            // command, being-debugged and start time.
            System.Collections.Generic.List<object> list = VIX.VixCOMWrapper.Instance
                .GetProperties((VixCOM.IVixHandle)jh, new Enums.VIX_PROPERTY[] {
                            Enums.VIX_PROPERTY.JOB_RESULT_ITEM_NAME,
                            Enums.VIX_PROPERTY.JOB_RESULT_PROCESS_ID,
                            Enums.VIX_PROPERTY.JOB_RESULT_PROCESS_OWNER,
                            Enums.VIX_PROPERTY.JOB_RESULT_PROCESS_COMMAND,
                            Enums.VIX_PROPERTY.JOB_RESULT_PROCESS_BEING_DEBUGGED,
                            Enums.VIX_PROPERTY.JOB_RESULT_PROCESS_START_TIME});
            System.Collections.Generic.List<GuestProcess> ret =
                    new System.Collections.Generic.List<GuestProcess>();
            for (int i = ((object[])list[0]).Length, index = 0; index < i; index++)
            {
                // Arguments follow the GuestProcess constructor order, so the owner comes from
                // list[2] and the ID from list[1], not in list order.
                ret.Add(new GuestProcess(
                                (string)((object[])list[0])[index],
                                (string)((object[])list[2])[index],
                                (long)((object[])list[1])[index],
                                (string)((object[])list[3])[index],
                                (bool)((object[])list[4])[index],
                                new System.DateTime(1970, 1, 1).AddSeconds((long)((object[])list[5])[index])));
            }
            return ret;
        }

        public void LoginInGuest(string userName,
                                 string password,
                                 bool interactiveEnvironment)
        {
            VixCOM.IJob jh =
                 this.vmHandle.LoginInGuest(userName, password, interactiveEnvironment ? 8 : 0, null);
            this.JobWaitWithoutResults(jh);
        }

        public void LogoutFromGuest()
        {
            VixCOM.IJob jh =
                 this.vmHandle.LogoutFromGuest(null);
            this.JobWaitWithoutResults(jh);
        }

        [System.Obsolete]
        public void OpenUrlInGuest(string url)
        {
            VixCOM.IJob jh =
                 this.vmHandle.OpenUrlInGuest(url, 0, null, null);
            this.JobWaitWithoutResults(jh);
        }

        public void Pause()
        {
            // Pause and Unpause both go through vmHandle2.
            VixCOM.IJob jh =
                this.vmHandle2.Pause(0, null, null);
            this.JobWaitWithoutResults(jh);
        }

        public void PowerOff(Enums.VIX_VMPOWEROP powerOffOptions)
        {
            // Accepts only NORMAL and FROM_GUEST; any other value throws ArgumentException before
            // a job starts.
            switch (powerOffOptions)
            {
                case Enums.VIX_VMPOWEROP.NORMAL:
                case Enums.VIX_VMPOWEROP.FROM_GUEST:
                    VixCOM.IJob jh = this.vmHandle.PowerOff((int)powerOffOptions, null);
                    this.JobWaitWithoutResults(jh);
                    break;

                default:
                    throw new System.ArgumentException("The powerOffOption parameter can only be "
                            + "VIX_VMPOWEROP.NORMAL or VIX_VMPOWEROP.FROM_GUEST.");
            }
        }

        public void PowerOn(Enums.VIX_VMPOWEROP powerOnOptions)
        {
            switch (powerOnOptions)
            {
                case Enums.VIX_VMPOWEROP.NORMAL:
                case Enums.VIX_VMPOWEROP.LAUNCH_GUI:
                    // Validated options go to the two-argument overload with timeout 0, so no wait
                    // for guest tools happens.
                    this.PowerOn(powerOnOptions, 0);
                    break;

                default:
                    throw new System.ArgumentException("The powerOnOption parameter can only be "
                            + "VIX_VMPOWEROP.NORMAL or VIX_VMPOWEROP.LAUNCH_GUI.");
            }
        }

        public void PowerOn(Enums.VIX_VMPOWEROP powerOnOptions, int waitForToolsInGuestTimeout)
        {
            // Unlike the one-argument overload, this one forwards powerOnOptions without checking
            // it.
            VixCOM.IJob jh = this.vmHandle.PowerOn((int)powerOnOptions, null, null);
            this.JobWaitWithoutResults(jh);
            // A timeout of 0 means return as soon as power-on completes.
            if (waitForToolsInGuestTimeout == 0)
            {
                return;
            }
            // This check runs only after the power-on job has completed, so the machine is already
            // powered on when the exception is thrown.
            if (waitForToolsInGuestTimeout < 0)
            {
                throw new System.ArgumentOutOfRangeException("waitForToolsInGuestTimeout", "The waitForToolsInGuestTimeout "
                    + "parameter must contain a positive value.");
            }
            else
            {
                // Any positive timeout is forwarded unchanged to WaitForToolsInGuest, which blocks
                // on its own job.
                this.WaitForToolsInGuest(waitForToolsInGuestTimeout);
            }
        }
        
        public string ReadVariable(string name)
        {
            // Sends the raw variable type code 3 instead of a VIX_VM value.
            return this.ReadVariable(3, name);
        }

        public string ReadVariable(Enums.VIX_VM variableType, string name)
        {
            return this.ReadVariable((int)variableType, name);
        }

        /// <summary>
        /// Private worker shared by both public overloads. It starts a ReadVariable job and returns
        /// index 0 of the JOB_RESULT_VM_VARIABLE_STRING result.
        /// </summary>
        private string ReadVariable(int variableType, string name)
        {
            VixCOM.IJob jh =
                this.vmHandle.ReadVariable(variableType, name, 0, null);
            object container = null;
            ulong err = jh.Wait(new Enums.VIX_PROPERTY[] {
                            Enums.VIX_PROPERTY.JOB_RESULT_VM_VARIABLE_STRING }, ref container);
            VIX.VixCOMWrapper.Instance.CheckForError(err);
            return (string)((object[])container)[0];
        }
        
        public void RemoveSharedFolder(string shareName)
        {
            VixCOM.IJob jh =
                 this.vmHandle.RemoveSharedFolder(shareName, 0, null);
            this.JobWaitWithoutResults(jh);
        }

        public void RemoveSnapshot(Snapshot snapshot, bool deleteChildSnapshots)
        {
            VixCOM.IJob jh =
                 this.vmHandle.RemoveSnapshot(snapshot.Handle,
                                              deleteChildSnapshots ? 1 : 0,
                                              null);
            this.JobWaitWithoutResults(jh);
        }
        
        public void RenameFileInGuest(string oldName, string newName)
        {
            VixCOM.IJob jh =
                 this.vmHandle.RenameFileInGuest(oldName, newName, 0, null, null);
            this.JobWaitWithoutResults(jh);
        }

        public void Reset(Enums.VIX_VMPOWEROP resetOptions)
        {
            // Accepts only NORMAL and FROM_GUEST, like PowerOff; other values throw
            // ArgumentException.
            switch (resetOptions)
            {
                case Enums.VIX_VMPOWEROP.NORMAL:
                case Enums.VIX_VMPOWEROP.FROM_GUEST:
                    VixCOM.IJob jh =
                        this.vmHandle.Reset((int)resetOptions, null);
                    this.JobWaitWithoutResults(jh);
                    break;

                default:
                    throw new System.ArgumentException("The resetOptions parameter can only be "
                            + "VIX_VMPOWEROP.NORMAL or VIX_VMPOWEROP.FROM_GUEST.");
            }
        }

        public void RevertToSnapshot(Snapshot snapshot, Enums.VIX_VMPOWEROP options)
        {
            // Unlike PowerOn, options are cast and forwarded here without validation.
            VixCOM.IJob jh =
                 this.vmHandle.RevertToSnapshot(snapshot.Handle,
                                                (int)options,
                                                null, null);
            this.JobWaitWithoutResults(jh);
        }

        public object[]
                RunProgramInGuest(string guestProgramName,
                            string commandLineArgs,
                            bool returnImmediately,
                            bool activateWindow,
                            bool getProcessID)
        {
            // Options are built as bit flags: returnImmediately sets 1 and activateWindow sets 2.
            // Both together give 3, and neither gives 0.
            int options = 0;

            if (returnImmediately)
            {
                options |= 1;
            }
            if (activateWindow)
            {
                options |= 2;
            }

            VixCOM.IJob jh =
                 this.vmHandle.RunProgramInGuest(guestProgramName,
                                                commandLineArgs,
                                                options, null, null);
            JobWaitWithoutResults(jh);

            // With getProcessID the process-ID array is put first, so the other results shift:
            // elapsed time is element 1 instead of 0, and exit code is element 2 instead of 1.
            Enums.VIX_PROPERTY[] propertyIDs = getProcessID ?
                    new Enums.VIX_PROPERTY[] { Enums.VIX_PROPERTY.JOB_RESULT_PROCESS_ID,
                                               Enums.VIX_PROPERTY.JOB_RESULT_GUEST_PROGRAM_ELAPSED_TIME,
                                               Enums.VIX_PROPERTY.JOB_RESULT_GUEST_PROGRAM_EXIT_CODE }
                    : new Enums.VIX_PROPERTY[] { Enums.VIX_PROPERTY.JOB_RESULT_GUEST_PROGRAM_ELAPSED_TIME,
                                               Enums.VIX_PROPERTY.JOB_RESULT_GUEST_PROGRAM_EXIT_CODE };
            System.Collections.Generic.List<object> list =
                VIX.VixCOMWrapper.Instance.GetProperties((VixCOM.IVixHandle)jh, propertyIDs);
            // Each returned element is an object[] of values read from the job, not a scalar.
            return list.ToArray();
        }

        public object[] RunScriptInGuest(string interpreter,
                             string scriptText,
                             bool returnImmediately,
                             bool getProcessID)
        {
            // returnImmediately is the only option here; it maps to 1, otherwise 0.
            VixCOM.IJob jh =
                 this.vmHandle.RunScriptInGuest(interpreter,
                                                scriptText,
                                                returnImmediately ? 1 : 0,
                                                null, null);
            JobWaitWithoutResults(jh);

            // Same result layout and index shift as RunProgramInGuest.
            Enums.VIX_PROPERTY[] propertyIDs = getProcessID ?
                    new Enums.VIX_PROPERTY[] {Enums.VIX_PROPERTY.JOB_RESULT_PROCESS_ID,
                                              Enums.VIX_PROPERTY.JOB_RESULT_GUEST_PROGRAM_ELAPSED_TIME,
                                              Enums.VIX_PROPERTY.JOB_RESULT_GUEST_PROGRAM_EXIT_CODE }
                    : new Enums.VIX_PROPERTY[] {Enums.VIX_PROPERTY.JOB_RESULT_GUEST_PROGRAM_ELAPSED_TIME,
                                              Enums.VIX_PROPERTY.JOB_RESULT_GUEST_PROGRAM_EXIT_CODE };
            System.Collections.Generic.List<object> list =
                    VIX.VixCOMWrapper.Instance.GetProperties((VixCOM.IVixHandle)jh, propertyIDs);
            return list.ToArray();
        }

        public void SetSharedFolderState(string shareName,
                                  string hostPathName,
                                  bool writeAccess)
        {
            VixCOM.IJob jh =
                 this.vmHandle.SetSharedFolderState(shareName,
                                                    hostPathName,
                                                    writeAccess ? 4 : 0,
                                                    null);
            this.JobWaitWithoutResults(jh);
        }

        public void Suspend()
        {
            VixCOM.IJob jh =
                 this.vmHandle.Suspend(0, null);
            this.JobWaitWithoutResults(jh);
        }

        public void Unpause()
        {
            VixCOM.IJob jh =
                this.vmHandle2.Unpause(0, null, null);
            this.JobWaitWithoutResults(jh);
        }

        public void UpgradeVirtualHardware()
        {
            VixCOM.IJob jh =
                 this.vmHandle.UpgradeVirtualHardware(0, null);
            this.JobWaitWithoutResults(jh);
        }

        public void WaitForToolsInGuest(int timeoutInSeconds)
        {
            VixCOM.IJob jh =
                 this.vmHandle.WaitForToolsInGuest(timeoutInSeconds, null);
            this.JobWaitWithoutResults(jh);
        }

        public void WriteVariable(string valueName, string value)
        {
            // Like ReadVariable(string), sends the raw variable type code 3.
            this.WriteVariable(3, valueName, value);
        }

        public void WriteVariable(Enums.VIX_VM variableType, string valueName, string value)
        {
            this.WriteVariable((int)variableType, valueName, value);
        }

        /// <summary>
        /// Private worker shared by both public WriteVariable overloads; the job carries no
        /// results.
        /// </summary>
        private void WriteVariable(int variableType, string valueName, string value)
        {
            VixCOM.IJob jh =
                this.vmHandle.WriteVariable(variableType, valueName, value, 0, null);
            this.JobWaitWithoutResults(jh);
        }
        
        /// <summary>
        /// Shared by every call that needs no job results: it blocks until the job ends and turns a
        /// failure code into VixException.
        /// </summary>
        private void JobWaitWithoutResults(VixCOM.IJob jobHandle)
        {
            ulong err = jobHandle.WaitWithoutResults();
            VIX.VixCOMWrapper.Instance.CheckForError(err);
        }

        /// <summary>
        /// Result of GetFileInfoInGuest; the values are set only through the constructor.
        /// </summary>
        public class GuestFileInfo
        {
            public GuestFileInfo(long fileSize, System.DateTime modificationDate, Enums.VIX_FILE_ATTRIBUTES fileAttributes)
            {
                FileSize = fileSize;
                ModificationDate = modificationDate;
                FileAttributes = fileAttributes;
            }
            public long FileSize { get; private set; }
            public System.DateTime ModificationDate { get; private set; }
            public Enums.VIX_FILE_ATTRIBUTES FileAttributes { get; private set; }
        }

        /// <summary>
        /// Process entry built by ListProcessesInGuest; its properties have private setters.
        /// </summary>
        public class GuestProcess
        {
            public GuestProcess(string name, string owner, long id, string commandLine, bool beingDebugged, System.DateTime startTime)
            {
                Name = name;
                Owner = owner;
                Id = id;
                CommandLine = commandLine;
            }
            public string Name { get; private set; }
            public string Owner { get; private set; }
            
            public long Id { get; private set; }
            
            public string CommandLine { get; private set; }
        }

        /// <summary>
        /// Entry built by ListDirectoryInGuest, one per listed item.
        /// </summary>
        public class GuestFileOrDirectory
        {
            public GuestFileOrDirectory(string name, System.DateTime modificationDate, bool isDirectory)
            {
                Name = name;
                ModificationDate = modificationDate;
                IsDirectory = isDirectory;
            }

            public string Name { get; private set; }
            public System.DateTime ModificationDate { get; private set; }
            public bool IsDirectory { get; private set; }
        }
    }
}
