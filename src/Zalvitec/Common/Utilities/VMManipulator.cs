/*
 * Percent-escapes and unescapes names with Uri's data-string methods, so "a b" becomes "a%20b" and
 * back again; null stays null.
 */
using System;
using Zalvitec.ixleVanExternals.Localization;

namespace Zalvitec.Common.Utilities
{
    public static class VMManipulator
    {
        public static string UnescapeString(string vmName)
        {
            if(vmName == null)
            {
                return null;
            }

            try
            {

                return Uri.UnescapeDataString(vmName);
            }
            catch (Exception)
            {
                // If unescaping throws, the input is returned unchanged instead.
                return vmName;
            }
        }

        public static string EscapeString(string vmName)
        {
            if (vmName == null)
            {
                return null;
            }

            try
            {
                return Uri.EscapeDataString(vmName);
            }
            catch (Exception)
            {
                // Escaping failures likewise fall back to the original name.
                return vmName;
            }
        }
    }
}
