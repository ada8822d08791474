// Stand-in for VMware VIX COM (VixCOM), a device that no registry serves: a plain stand-in. This machine has no
// VMware host or VIX service, so connecting answers with the error VIX gives for a host it cannot reach.
namespace VixCOM
{
    public interface IVixHandle
    {
        int GetHandleType();
        ulong GetProperties(object propertyIds, ref object propertyValues);
        ulong GetPropertyType(int propertyId, out int propertyType);
    }

    public interface IJob : IVixHandle
    {
        ulong Wait(object propertyIds, ref object propertyValues);
        ulong WaitWithoutResults();
        int GetNumProperties(int propertyId);
        ulong GetNthProperties(int index, object propertyIds, ref object propertyValues);
    }

    public interface IPropertyList : IVixHandle
    {
        ulong GetProperty(int propertyId, out object value);
        ulong SetProperty(int propertyId, object value);
    }

    public interface ISnapshot : IVixHandle
    {
        ulong GetChild(int index, out ISnapshot child);
        ulong GetNumChildren(out int numChildren);
        ulong GetParent(out ISnapshot parent);
    }

    public interface IHost : IVixHandle
    {
        void Disconnect();
        IJob FindItems(int searchType, object searchCriteria, int timeout, object callback);
        IJob OpenVM(string vmxFilePathName, object callback);
        IJob RegisterVM(string vmxFilePathName, object callback);
        IJob UnregisterVM(string vmxFilePathName, object callback);
    }

    public interface IHost2 : IHost
    {
        IJob OpenVMEx(string vmxFilePathName, int options, IVixHandle propertyList, object callback);
    }

    public interface IHost3 : IHost2
    {
        ulong CreatePropertyList(out IPropertyList propertyList);
    }

    public interface IVM : IVixHandle
    {
        IJob AddSharedFolder(string shareName, string hostPathName, int flags, object callback);
        IJob CopyFileFromGuestToHost(string guestPathName, string hostPathName, int options, object propertyList, object callback);
        IJob CopyFileFromHostToGuest(string hostPathName, string guestPathName, int options, object propertyList, object callback);
        IJob CreateDirectoryInGuest(string pathName, object propertyList, object callback);
        IJob CreateSnapshot(string name, string description, int options, object propertyList, object callback);
        IJob CreateTempFileInGuest(int options, object propertyList, object callback);
        IJob Delete(int deleteOptions, object callback);
        IJob DeleteDirectoryInGuest(string pathName, int options, object callback);
        IJob DeleteFileInGuest(string pathName, object callback);
        IJob DirectoryExistsInGuest(string pathName, object callback);
        IJob EnableSharedFolders(bool enabled, int options, object callback);
        IJob FileExistsInGuest(string guestPathName, object callback);
        ulong GetCurrentSnapshot(out ISnapshot snapshot);
        ulong GetNamedSnapshot(string name, out ISnapshot snapshot);
        ulong GetNumRootSnapshots(out int count);
        IJob GetNumSharedFolders(object callback);
        ulong GetRootSnapshot(int index, out ISnapshot snapshot);
        IJob GetSharedFolderState(int index, object callback);
        IJob InstallTools(int options, string commandLineArgs, object callback);
        IJob KillProcessInGuest(ulong pid, int options, object callback);
        IJob ListDirectoryInGuest(string pathName, int options, object callback);
        IJob ListProcessesInGuest(int options, object callback);
        IJob LoginInGuest(string userName, string password, int options, object callback);
        IJob LogoutFromGuest(object callback);
        IJob OpenUrlInGuest(string url, int windowState, object propertyList, object callback);
        IJob PowerOff(int powerOffOptions, object callback);
        IJob PowerOn(int powerOnOptions, object propertyList, object callback);
        IJob ReadVariable(int variableType, string name, int options, object callback);
        IJob RemoveSharedFolder(string shareName, int flags, object callback);
        IJob RemoveSnapshot(ISnapshot snapshot, int options, object callback);
        IJob RenameFileInGuest(string oldName, string newName, int options, object propertyList, object callback);
        IJob Reset(int resetOptions, object callback);
        IJob RevertToSnapshot(ISnapshot snapshot, int options, object propertyList, object callback);
        IJob RunProgramInGuest(string guestProgramName, string commandLineArgs, int options, object propertyList, object callback);
        IJob RunScriptInGuest(string interpreter, string scriptText, int options, object propertyList, object callback);
        IJob SetSharedFolderState(string shareName, string hostPathName, int flags, object callback);
        IJob Suspend(int powerOpOptions, object callback);
        IJob UpgradeVirtualHardware(int options, object callback);
        IJob WaitForToolsInGuest(int timeoutInSeconds, object callback);
        IJob WriteVariable(int variableType, string valueName, string value, int options, object callback);
    }

    public interface IVM2 : IVM
    {
        IJob BeginRecording(string name, string description, int options, object propertyList, object callback);
        IJob BeginReplay(ISnapshot recording, int options, object propertyList, object callback);
        IJob CaptureScreenImage(int captureType, object additionalProperties, object callback);
        IJob Clone(ISnapshot snapshot, int cloneType, string destConfigPathName, int options, object propertyList, object callback);
        IJob EndRecording(int options, object propertyList, object callback);
        IJob EndReplay(int options, object propertyList, object callback);
        IJob GetFileInfoInGuest(string pathName, object callback);
        IJob Pause(int options, object propertyList, object callback);
        IJob Unpause(int options, object propertyList, object callback);
    }

    public class VixLibClass
    {
        /// <summary>VIX_E_HOST_NETWORK_CONN_REFUSED: no VIX service answers on this machine.</summary>
        private const ulong HostUnreachable = 30009;

        public IJob Connect(int apiVersion, int hostType, string hostName, int hostPort, string userName, string password,
            int options, object propertyList, object callback)
        {
            return new FailedJob(HostUnreachable);
        }

        public bool ErrorIndicatesFailure(ulong err)
        {
            return (err & 0xFFFF) != 0;
        }

        public string GetErrorText(ulong err, string locale)
        {
            return err == HostUnreachable ? "The host refused the connection: VMware VIX is not available on this machine" : "VIX error " + err;
        }

        private class FailedJob : IJob
        {
            private readonly ulong _error;

            public FailedJob(ulong error)
            {
                _error = error;
            }

            public int GetHandleType() { return 6; }
            public ulong GetProperties(object propertyIds, ref object propertyValues) { return _error; }
            public ulong GetPropertyType(int propertyId, out int propertyType) { propertyType = 0; return _error; }
            public ulong Wait(object propertyIds, ref object propertyValues) { return _error; }
            public ulong WaitWithoutResults() { return _error; }
            public int GetNumProperties(int propertyId) { return 0; }
            public ulong GetNthProperties(int index, object propertyIds, ref object propertyValues) { return _error; }
        }
    }
}
