/*
 * Signals that a named connection could not be reached, putting that name into the exception
 * message.
 */
using System;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Exceptions
{
    public class UnreachableException : ApplicationException
    {
        public UnreachableException(string connectionName) : base(String.Format("Unable to reach {0}", connectionName))
        {
        }
    }
}
