/*
 * Escapes colons so a string can sit inside a colon-separated target specification.
 */
namespace Zalvitec.BET.TargetDevice
{
    public static class StringCommandExtensions
    {
        public static string EscapeCommandChars(this string originalString)
        {
            // Don't double escape the string
            if (originalString.Contains(@"\:"))
                return originalString;
            // If the string already contains "\:" anywhere, it is returned unchanged, even if
            // other colons are bare. Otherwise a:b becomes a\:b, and a second call leaves that
            // alone. Null input throws.
            return originalString.Replace(":", @"\:");
        }
    }
}
