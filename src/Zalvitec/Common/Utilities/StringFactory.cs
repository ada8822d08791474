/*
 * Converts between plain strings and SecureString: one extension builds a read-only SecureString
 * character by character, and the other copies a SecureString out through an unmanaged BSTR that
 * is zeroed and freed afterwards.
 */
namespace Zalvitec.Common.Utilities
{
    using System;
    using System.Security;
    using System.Runtime.InteropServices;

    public static class StringFactory
    {
        public static SecureString CreateReadOnlySecureString(this string str)
        {
            var ss = new SecureString();

            // Null or empty input yields an empty, read-only SecureString rather than null.
            if(!string.IsNullOrEmpty(str))
            {
                foreach(var ch in str)
                {
                    ss.AppendChar(ch);
                }               
            }
            
            ss.MakeReadOnly();
            
            return ss;
        }

        public static string DecryptSecureString(this SecureString ss)
        {
            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = Marshal.SecureStringToBSTR(ss);
                return Marshal.PtrToStringBSTR(unmanagedString);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(unmanagedString);
            }
        }
    }
}
