/*
 * Represents a UNC network path as a tree node that connects to the server and lists its shares as
 * FSNetworkShareNode children. Load first tries to add a connection with the stored credentials
 * through the static AddConnection, which maps the network result to a CredentialStates value and
 * raises the static ConnectionAdded on success. If the credentials are unprovided, Load instead
 * enumerates shares with NetShareEnum and treats a successful enumeration as connected. On success
 * Initialize sets the caption, key and icons, and Load then raises LoadingFinished whatever the
 * outcome. GetChildDirectories repeats the share enumeration on each call and records its outcome
 * in ShareResponse.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Zalvitec.Windows.Forms.EventArguments;
using Zalvitec.Windows.Forms.Utility;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Win32;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    /// <summary>Used to create network file system nodes.</summary>
    public class FSNetworkNode : FSNode, IReCredentializable
    {
        /// <summary>
        /// Return values of NetShareEnum that are handled by name; any other value is treated as
        /// path not found.
        /// </summary>
        private enum NetShareResponse
        {
            NERR_Success = 0,
            ERROR_ACCESS_DENIED = 5
        }

        /// <summary>
        /// Outcome of the latest GetShares call, read by Load; it stays Unknown until shares are
        /// first enumerated.
        /// </summary>
        private enum GetShareResponses
        {
            Unknown,
            Success,
            Denied,
            NotFound
        }

        public enum ConnectionState
        {
            Disconnected,
            Connecting,
            Connected
        }

        /// <summary>
        /// Lets GetShares take both the info level and the struct type to marshal from one value,
        /// so another level only needs another implementing struct.
        /// </summary>
        private interface ShareInfoType
        {
            string ToString();
            int Level { get; }
            string NetName { get; }
            int Type { get; }
            string Remark { get; }
            FSNetworkShareNode ToShareNode(string netPath);
        }

        /// <summary>
        /// Sequential Unicode layout matches the Win32 SHARE_INFO_1 record (name, type, remark), so
        /// Marshal.PtrToStructure can read each buffer entry into it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct ShareInfo1 : ShareInfoType
        {
            public string netName;
            public int type;
            public string remark;

            public string NetName
            {
                get { return (netName); }
            }

            public int Type
            {
                get { return (type); }
            }

            public string Remark
            {
                get { return (remark); }
            }

            public override string ToString()
            {
                return (NetName);
            }

            public int Level
            {
                get { return (1); }
            }

            /// <summary>
            /// Joins the server path and share name, e.g. \\srv and docs give \\srv\docs.
            /// Permissions are left Unknown.
            /// </summary>
            public FSNetworkShareNode ToShareNode(string netPath)
            {
                return (new FSNetworkShareNode(string.Format(@"{0}\{1}", netPath, netName), FSNetworkShareNode.PermissionType.Unknown));
            }

        }

        private CredentialStates _credentialState;
        public ConnectionState ConnectedState { get; private set; }

        public CredentialStates CredentialState
        {
            get { return (_credentialState); }
            set
            {
                if (_credentialState != value)
                {
                    _credentialState = value;
                }
            }
        }

        /// <summary>
        /// Level 1 returns SHARE_INFO_1 records in a buffer the system allocates. Passing
        /// uint.MaxValue as the preferred length asks for all entries in one call, so the resume
        /// handle is not used again.
        /// </summary>
        [DllImport(@"Netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareEnum(string ServerName, int level, ref IntPtr bufPtr, uint prefmaxlen, ref int entriesread, ref int totalentries, ref int resume_handle);

        public bool IsMountable
        {
            // A node is mountable once it is connected, or when the user cancelled the credential
            // prompt.
            get { return ConnectedState == ConnectionState.Connected || (CredentialState == CredentialStates.Cancelled); }
        }

        private string _userName;
        protected string UserName
        {
            get { return (_userName); }
            // Write-once: the first non-null value sticks and later assignments are ignored,
            // though assigning null leaves it open.
            set
            {
                if (_userName == null)
                    _userName = value;
            }
        }

        private string _password;
        protected string Password
        {
            get { return (_password); }
            // Same write-once rule as UserName.
            set
            {
                if (_password == null)
                    _password = value;
            }
        }

        private GetShareResponses ShareResponse { get; set; }

        /// <summary>
        /// The interactive flag is used only when both values are null, letting the system prompt
        /// for credentials. Empty strings give no flag.
        /// </summary>
        internal static int AddConnectionFlags(string userName, string password)
        {
            if (userName == null && password == null)
                return (Networking.CONNECT_INTERACTIVE);

            return (0);
        }

        /// <summary>
        /// Connect to netPath with the userName and password provided.
        /// If no userName and password is supplied, then user will be prompted to enter the credentials.
        /// </summary>
        /// <param name="netPath"></param>
        /// <param name="userName">User name to use to connect to network path.</param>
        /// <param name="password">Password for user name given.</param>
        /// <param name="flags">Addconnection flags <see cref="AddConnectionFlags"/> </param>
        /// <returns>True if the call is successfully, false for any other result</returns>
        internal static CredentialStates AddConnection(string netPath, string userName, string password, int flags)
        {
            // An empty user name or password stops here as Unprovided, with no network call. Null
            // is not empty and goes on to the call.
            if (userName == string.Empty || password == string.Empty)
            {
                return CredentialStates.Unprovided;
            }

            int result = Networking.AddConnection(netPath, password, userName, flags);
            switch ((ServiceCodes)result)
            {
                // Success raises the static ConnectionAdded with a null sender and the path as
                // ConnectionName.
                case (ServiceCodes.EMPTY):
                    {
                        if (ConnectionAdded != null)
                        {
                            var conenctionAddedEventArgs = new FsTreeViewAddConnectionEventArgs();
                            conenctionAddedEventArgs.ConnectionName = netPath;
                            ConnectionAdded.Invoke(null, conenctionAddedEventArgs);
                        }
                        return (CredentialStates.Connected);
                    }
                case (ServiceCodes.ERROR_CANCELLED):
                    {
                        return (CredentialStates.Cancelled);
                    }
                // An existing session to the same server under other credentials is treated as
                // connected, so the node can still be used.
                case (ServiceCodes.ERROR_SESSION_CREDENTIAL_CONFLICT):
                    {
                        return (CredentialStates.Connected);
                    }
                // Logon failures and bad paths are reported through FSView.HandleException, while
                // access denied fails without a report.
                case (ServiceCodes.ERROR_LOGON_FAILURE):
                    {
                        FSView.HandleException(new Exception(string.Format(ixleVanCommonStrings.LoginFailedForUser, userName), new Exception(ixleVanCommonStrings.LoginFailed)));
                        return (CredentialStates.Failed);
                    }
                case (ServiceCodes.ERROR_ACCESS_DENIED):
                    {
                        return (CredentialStates.Failed);
                    }
                case (ServiceCodes.ERROR_BAD_NETPATH):
                    {
                        FSView.HandleException(new Exception(string.Format(ixleVanCommonStrings.PathCouldNotBeFound, netPath), new Exception(netPath)));
                        return (CredentialStates.Failed);
                    }
                // Any other code maps to Unknown, which Load treats as disconnected.
                default:
                    return (CredentialStates.Unknown);
            }
        }

        /// <summary>
        /// The constructor does not connect; Load does that. A null whenLoaded adds no handler.
        /// </summary>
        public FSNetworkNode(string path, string userName, string password, EventHandler whenLoaded)
        {
            Path = path;
            UserName = userName;
            Password = password;
            LoadingFinished += whenLoaded;
        }

        protected virtual FSNetworkNode Initialize(FSNetworkNode node)
        {
            string path = node.Path;
            // Drops the first two characters for the caption, e.g. \\server gives server, so Path
            // must be at least two characters long. Each image is its own bitmap from a separate
            // icon lookup, and subclasses override this method to change the caption after these
            // defaults are set.
            node.Caption = (path.Substring(2, path.Length - 2));
            node.Key = path;
            node.NodeImage = GetTreeFolderImage(path);
            node.ExpandedNodeImage = GetTreeFolderImage(path);
            return node;
        }

        /// <summary>
        /// Tries to connect with users passwords
        /// </summary>
        public void AddConnection(string userName, string password)
        {
            // The credentials passed in are used for the connection, but the flags come from the
            // stored UserName and Password, so prompting depends on what the node was built with.
            CredentialState = AddConnection(this.Path, userName, password, AddConnectionFlags(UserName, Password));
        }

        /// <summary>
        /// Connect to the net path.
        /// </summary>
        public void Load()
        {
            // ConnectedState reads Connecting until the switch below sets the final state.
            ConnectedState = ConnectionState.Connecting;
            this.AddConnection(UserName, Password);
            switch (CredentialState)
            {
                case (CredentialStates.Connected):
                    {
                        Initialize(this);
                        ConnectedState = ConnectionState.Connected;
                        break;
                    }
                // Unprovided means an empty user name or password. Shares are then enumerated
                // under the current process identity, and a successful enumeration counts as
                // connected.
                case (CredentialStates.Unprovided):
                    {
                        GetShares(this.Path, default(ShareInfo1));
                        /*
                         * the assumption here is that if we enumerated the shares then the share is permitted
                         * this will give use the server name. WNetConnectionDialog does not allow server name input only share names
                         * so we have now way to accept server names only share names 
                         */
                        if (ShareResponse == GetShareResponses.Success)
                        {
                            Initialize(this);
                            ConnectedState = ConnectionState.Connected;
                        }
                        else
                        {
                            ConnectedState = ConnectionState.Disconnected;
                        }
                        break;
                    }
                default:
                    {
                        ConnectedState = ConnectionState.Disconnected;
                        break;
                    }

            }

            // Raised on every outcome, including failures, so listeners must check ConnectedState.
            TriggerLoadingFinished();
        }

        public override List<FSNode> GetChildDirectories()
        {
            // Enumerates afresh on each call; errors are reported through FSView.HandleException
            // and give an empty list.
            return (GetShares(this.Path, default(ShareInfo1)));
        }

        //http://msdn.microsoft.com/en-ca/library/bb525378.aspx
        //http://msdn.microsoft.com/en-ca/library/bb524801.aspx#41
        private List<FSNode> GetShares(string path, ShareInfoType infoType)
        {
            // Only the struct type and Level of infoType are used; its field values are ignored.
            int level = infoType.Level;
            IntPtr bufPtr = IntPtr.Zero;
            int entriesread = 0;
            int totalentries = 0;
            int resume_handle = 0;

            int result = NetShareEnum(path, level, ref bufPtr, uint.MaxValue, ref entriesread, ref totalentries, ref resume_handle);

            var responses = new List<FSNode>();
            switch ((NetShareResponse)result)
            {
                case NetShareResponse.NERR_Success:
                    {
                        this.ShareResponse = GetShareResponses.Success;
                        this.PopulateShareList(ref responses, infoType.GetType(), bufPtr, entriesread);
                        break;
                    }
                case NetShareResponse.ERROR_ACCESS_DENIED:
                    {
                        this.ShareResponse = GetShareResponses.Denied;
                        FSView.HandleException(new Exception(string.Format(ixleVanCommonStrings.AccessDeniedToPathFromUser, path, UserName != string.Empty ? UserName : string.Format(@"{0}\{1}", Environment.UserDomainName, Environment.UserName)), new Exception(path)));
                        break;
                    }
                default:
                    {
                        this.ShareResponse = GetShareResponses.NotFound;
                        //default pops up a windows error screen saying pie is not a directory, the following handles the error
                        FSView.HandleException(new Exception(string.Format(ixleVanCommonStrings.PathCouldNotBeFound, path), new Exception(path)));
                        break;
                    }
            }

            return (responses);
        }

        /// <summary>
        /// Steps through the buffer one struct size at a time, using 64-bit pointer arithmetic so
        /// it works for both process widths.
        /// </summary>
        private void PopulateShareList(ref List<FSNode> responses, Type shareInfoType, IntPtr bufPtr, int entriesRead)
        {
            IntPtr ptr = bufPtr;
            for (int x = 0; x < entriesRead; x++)
            {
                ShareInfoType shareInfo = (ShareInfoType)Marshal.PtrToStructure(ptr, shareInfoType);
                // Keeps disk shares (type 0) and special disk shares such as administrative ones
                // (0x80000000, the special bit alone), and skips IPC, printer and other types.
                // Each kept share raises OnChildAdded.
                if (shareInfo.Type == 0 || shareInfo.Type == unchecked((int)0x80000000))
                {
                    //if its a windows standard share convert it otherwise forget about it.
                    FSNode node = shareInfo.ToShareNode(this.Path);
                    responses.Add(node);
                    OnChildAdded(node);
                }
                ptr = new IntPtr(ptr.ToInt64() + Marshal.SizeOf(shareInfoType));
            }
        }

        private static Bitmap GetTreeFolderImage(string path)
        {
            // Converts the shell icon to a bitmap and disposes the icon in finally, so the bitmap
            // outlives it. Returns null when no icon is found.
            Icon icon = IconExtractor.GetSmallIcon(path);
            try
            {
                if (icon != null)
                {
                    return (icon.ToBitmap());
                }
            }
            finally
            {
                if (icon != null)
                    icon.Dispose();
            }

            return (null);
        }

        /// <summary>
        /// Raised synchronously at the end of Load, on the thread that called it.
        /// </summary>
        public event EventHandler LoadingFinished;
        private void TriggerLoadingFinished()
        {
            if (LoadingFinished != null)
            {
                LoadingFinished(this, new EventArgs());
            }
        }

        /// <summary>
        /// Static, so one subscription hears about connections made by every node.
        /// </summary>
        public static event EventHandler<FsTreeViewAddConnectionEventArgs> ConnectionAdded;
    }
}
