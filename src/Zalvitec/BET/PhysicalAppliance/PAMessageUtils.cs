/*
 * Static helpers that turn error codes into enum names, rewrite local paths as UNC paths on a
 * given host, derive a Guid from a disk identifier, and mask password values in JSON text. They
 * share no state. CreateGuidFromDiskId falls back to CreateGuidFromIdentifierString when its input
 * is not a parsable Guid of 32 to 36 characters.
 */
using System;
using System.Text;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;


namespace Zalvitec.BET.PhysicalAppliance
{
    public static class PAMessageUtil
    {
        public static string GetErrorMessage(int errCode)
        {
            // Casting an int to an enum never throws, so every code yields some string, even one
            // with no named member.
            return ((PAConstants.PhysicalApplianceErrorDefs.ErrorCodeTypes)(errCode)).ToString();
        }

        public static string GetUNCPath(string path, string clientAddress)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }
            bool fIsUncPath = false;
            Uri tmp;
            if (Uri.TryCreate(path, UriKind.Absolute, out tmp))
            {
                fIsUncPath = tmp.IsUnc;
            }
            // Only non-UNC paths are rewritten. A path like \\host\share is returned unchanged.
            if (!fIsUncPath)
            {
                string root = Path.GetPathRoot(path);
                if (string.IsNullOrEmpty(root))
                {
                    return string.Format(@"\\{0}{1}{2}", clientAddress, path.StartsWith(@"\") ? "" : @"\", path);
                }
                else if (root == @"\")
                {
                    return string.Format(@"\\{0}{1}", clientAddress, path);
                }

                // A drive-rooted path becomes an administrative share, for example "C:\data\f.txt"
                // on host h gives "\\h\C$\data\f.txt".
                return string.Format(@"\\{0}\{1}$\{2}", clientAddress, root.Substring(0, 1), path.Substring(root.Length));
            }
            return path;
        }

        public static Guid CreateGuidFromDiskId(string identifier)
        {
            //36 for user entered GUID, 32 can be enterred when using strings for an ISO uuid
            Guid parsed;
            // The identifier must not be null, because Length is read first. The range covers both
            // the bare 32-digit form and the hyphenated 36-character form.
            if (identifier.Length >= 32 && identifier.Length <= 36 && Guid.TryParse(identifier, out parsed))
            {   
                return parsed;
            }
            else
            {
                return CreateGuidFromIdentifierString(identifier);
            }
        }
        public static Guid CreateGuidFromIdentifierString(string identifier)
        {
            UTF8Encoding utf8 = new UTF8Encoding();
            Byte[] encodedBytes = utf8.GetBytes(identifier);

            // The UTF-8 length decides the case. With "abc", 3 bytes give 13, so the bytes land at
            // offsets 13 to 15 after leading zeros.
            int remainingBytes = 16 - encodedBytes.Length;

            if (remainingBytes >= 0)
            {
                //pad it with 0's.
                Byte[] guidBytes = new Byte[16];
                encodedBytes.CopyTo(guidBytes, remainingBytes);
                return new Guid(guidBytes);
            }
            else
            {
                //get the first 16 bytes
                return new Guid(encodedBytes.Take(16).ToArray());
            }
        }

        public static string RemovePasswordFromString(string messageToClean)
        {
            // Matches password":" in any case, then lazily takes everything up to the next quote.
            // {"Password":"abc"} becomes {"Password":"XXXXXXXX"}. Text with whitespace around the
            // colon does not match.
            const string pattern = @"(password\"":\"")(.*?)(\"")";
            const RegexOptions RxOpts = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;
            Regex rx = new Regex(pattern, RxOpts);
            return rx.Replace(messageToClean, @"$1XXXXXXXX""");
        }

    }
}
