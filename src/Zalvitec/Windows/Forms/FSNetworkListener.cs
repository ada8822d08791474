/*
 * Checks nodes for UNC paths and, when credentials are needed, prompts for them with a
 * CredentialsDialog. Listen tests the node's path with IsNetworkPath, which also stores the host
 * and share names in static fields. NetworkHostPath, NetworkSharePath and IsReachable all read
 * those fields, so they reflect the last path checked.
 */
using System;
using System.IO;

using System.Windows.Forms;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;

using System.Net.NetworkInformation;
using Zalvitec.ixleVan.Localization.Properties;
using System.Security.Cryptography.X509Certificates;

namespace Zalvitec.Windows.Forms
{
    public class FSNetworkListener
    {
        private static string hostName = string.Empty, shareName = string.Empty;

        private static bool IsReachable
        {
            get
            {
                // Any exception from Ping.Send, such as an unknown host, counts as unreachable,
                // while a reply of any status counts as reachable.
                bool isReachable = true;
                try
                {
                    (new Ping()).Send(hostName);
                }
                catch
                {
                    isReachable = false;
                }

                return isReachable;
            }
        }

        private static string NetworkSharePath
        {
            get
            {
                return string.Format(@"{0}\{1}", NetworkHostPath, shareName);
            }
        }

        private static string NetworkHostPath
        {
            get { return string.Format(@"\\{0}", hostName); }
        }

        private static bool IsNetworkPath(string path)
        {

            if (path == null)
            {
                return false;
            }

            //Now tests if there is a share name as well.
            var regEx = new System.Text.RegularExpressions.Regex(@"^\\{2}[^\\\s]+(\\[^\\\<\>\:\|\?\/\*]+)*\\?$");
            // Matches two backslashes, a host with no backslash or space, then any number of
            // segments and an optional trailing backslash: \\srv and \\srv\docs\ pass, \srv does
            // not.
            bool valid = regEx.IsMatch(path);
            if (valid)
            {
                // Splitting \\srv\docs\a on backslash gives empty, empty, srv, docs, a, so index 2
                // is the host and index 3 the share. A path with no share leaves shareName as an
                // earlier call set it.
                string[] arr = path.Split('\\');

                if (arr.Length > 2)
                {
                    hostName = arr[2];
                }

                if ((arr.Length > 3) && (arr[3] != string.Empty))
                {
                    shareName = arr[3];
                }
            }
            return valid;
        }

        public FSNetworkListener()
        {

        }

        private static bool CredentialsRequired()
        {
            return false;
        }

        private static void PromptForCredentials()
        {
            Login();
        }

        public static void Listen(FSNode node)
        {
            // Only paths that pass IsNetworkPath can lead to a prompt; a node with a null Path is
            // ignored.
            if (IsNetworkPath(node.Path))
            {
                if (CredentialsRequired())
                {
                    PromptForCredentials();

                }
            }

        }

        private static bool Login()
        {
            // On OK and successful authentication, saved credentials are confirmed if the user
            // ticked save. A failed attempt rejects the credentials and shows the dialog again,
            // recursing until OK is not pressed or authentication succeeds.
            bool result = false;

            var cd = new CredentialsDialog(NetworkSharePath);
            cd.Message = string.Format(ixleVanCommonStrings.PleaseEnterASetOfCredentialsForAccessing, NetworkSharePath);

            if (cd.Show((string)null) == DialogResult.OK)
            {
                if (Authenticate(cd.Name, cd.Password))
                {
                    result = true;

                    if (cd.SaveChecked == true)
                    {
                        cd.Confirm(true);
                    }
                }
                else
                {
                    try
                    {
                        // Confirm(false) may throw ApplicationException for unknown credentials;
                        // the exception is swallowed so the prompt can repeat.
                        cd.Confirm(false);
                    }
                    catch (ApplicationException)
                    {
                        //invalid/unknown username/password
                    }
                    result = Login();
                }
            }
            return result;
        }

        private static bool Authenticate(string name, string password)
        {
            return true;
        }
    }
}
