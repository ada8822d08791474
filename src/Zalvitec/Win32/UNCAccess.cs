/*
 * Opens a connection to a UNC path under given credentials by calling NetUseAdd with a level 2
 * USE_INFO_2 record and no local device name. The constructors split or accept the domain and
 * user, and login stores them, skipping the call when the user is null or empty.
 * NetUseWithCredentials makes the call and retries once against IPC$ when the first attempt
 * reports parameter index 2 as invalid. Callers do not receive the result code directly; it is
 * kept in LastError, where 0 means success.
 */
using System;
using System.Runtime.InteropServices;

namespace Zalvitec.Win32
{
    public class UNCAccess : IDisposable
    {
        //http://msdn.microsoft.com/en-us/library/windows/desktop/aa370579(v=vs.85).aspx
        private enum ASG_TYPES : uint
        {
            /// <summary>
            /// Values for ui2_asg_type; the code below makes only disk and IPC connections.
            /// </summary>
            USE_DISKDEV = 0,
            USE_SPOOLDEV = 1,
            USE_CHARDEV = 2,
            USE_IPC = 3
        }


        private enum NET_API_ERROR : uint
        {
            NERR_Success = 0,

            NERR_InvalidComputer = 2351,
            NERR_NotPrimary = 2226,
            NERR_SpeGroupOp = 2234,
            NERR_LastAdmin = 2452,
            NERR_BadPassword = 2203,
            NERR_PasswordTooShort = 2245,
            NERR_UserNotFound = 2221,

            ERROR_ACCESS_DENIED = 5,
            ERROR_NOT_ENOUGH_MEMORY = 8,
            ERROR_INVALID_PARAMETER = 87,
            ERROR_INVALID_NAME = 123,
            ERROR_INVALID_LEVEL = 124,
            ERROR_MORE_DATA = 234,

            ERROR_SESSION_CREDENTIAL_CONFLICT = 1219
        }

        /// <summary>
        /// Sequential layout with Unicode strings matches the native USE_INFO_2 record, so the
        /// fields must keep this order and these types for NetUseAdd to read the right members.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct USE_INFO_2
        {
            internal string ui2_local;
            internal string ui2_remote;
            internal string ui2_password;
            internal uint ui2_status;
            internal uint ui2_asg_type;
            internal uint ui2_refcount;
            internal uint ui2_usecount;
            internal string ui2_username;
            internal string ui2_domainname;
        }


        [DllImport("NetApi32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal static extern uint NetUseAdd(string UncServerName, uint Level, ref USE_INFO_2 Buf, out uint ParmError);

        private string _UNCPath;
        private string _User;
        private string _Password;
        private string _Domain;
        private int lastError;

        #region constructors/dispose

        /// <summary>
        /// Makes no connection, so LastError stays 0.
        /// </summary>
        public UNCAccess()
        {
        }
        public UNCAccess(string UNCPath, string User, string Password)
        {
            //assumes the format is domain\username.
            string user = User;
            string domain = "";
            try
            {
                if (User != null)
                {
                    if (user.Contains("\\"))
                        user = User.Split(new char[] { '\\' })[1];
                    if (User.Contains("\\"))
                        domain = User.Split(new char[] { '\\' })[0];
                }
            }
            catch
            {
                user = User;
                domain = "";
            }

            login(UNCPath, user, domain, Password);
        }
        /// <summary>
        /// Domain comes before User in this signature, while login takes User before Domain.
        /// </summary>
        public UNCAccess(string UNCPath, string Domain, string User, string Password)
        {
            login(UNCPath, User, Domain, Password);
        }
        #endregion
        public int LastError
        {
            get { return lastError; }
        }
        private bool login(string UNCPath, string User, string Domain, string Password)
        {
            // No call is made for a null or empty user, so LastError stays 0, the same value a
            // successful connection leaves.
            if (string.IsNullOrEmpty(User))
            {
                // we don't need to connect to UNC path if user is not valid
                return true;
            }
  
            _UNCPath = UNCPath;
            _User = User;
            _Password = Password;
            _Domain = Domain;
            return NetUseWithCredentials();
        }

        private bool NetUseWithCredentials()
        {
            try
            {
                USE_INFO_2 useinfo = new USE_INFO_2();

                useinfo.ui2_remote = _UNCPath;
                useinfo.ui2_username = _User;
                useinfo.ui2_domainname = _Domain;
                useinfo.ui2_password = _Password;
                useinfo.ui2_asg_type = (uint)ASG_TYPES.USE_DISKDEV;
                useinfo.ui2_usecount = 1;
                // A null local name requests a connection without a drive letter.
                useinfo.ui2_local = null;

                uint paramErrorIndex;
                uint retval = NetUseAdd(null, 2, ref useinfo, out paramErrorIndex);


                // On an invalid-parameter result with index 2, the connection is retried as an IPC
                // connection to the path with \IPC$ appended, so \\host becomes \\host\IPC$.
                if (retval == (uint)NET_API_ERROR.ERROR_INVALID_PARAMETER && paramErrorIndex == 2)
                {
                    useinfo = new USE_INFO_2();
                    useinfo.ui2_remote = _UNCPath + "\\IPC$";
                    useinfo.ui2_username = _User;
                    useinfo.ui2_domainname = _Domain;
                    useinfo.ui2_password = _Password;
                    useinfo.ui2_asg_type = (uint)ASG_TYPES.USE_IPC;
                    useinfo.ui2_usecount = 1;
                    useinfo.ui2_local = null;
                    paramErrorIndex = 0;

                    retval = NetUseAdd(null, 2, ref useinfo, out paramErrorIndex);
                }

                // NetUseAdd returns its error code directly, so that code is what gets stored, not
                // the thread's last Win32 error.
                this.lastError = (int)retval;
                return retval == (uint)NET_API_ERROR.NERR_Success;

            }
            catch
            {
                // Reached only when the call itself throws, for instance when the library cannot
                // be loaded; the last Win32 error is recorded in that case.
                lastError = Marshal.GetLastWin32Error();
                return false;
            }

        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
        private bool disposed = false;

        /// <summary>
        /// Sets disposed once when called with true; later calls return at the first check, and a
        /// false argument changes nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (!disposing)
                return;

            disposed = true;
        }
    }
}
