/*
 * Exception that carries an integer error number alongside its message; the parameterless
 * constructor leaves that number at zero.
 */
using System;

namespace Zalvitec.ixleVan.FLR
{
    public class DriveLetterMappingException : Exception
    {
        int error;
        public DriveLetterMappingException(int num,
                                           String message)
        :
        base(message)
        {
            error = num;
        }

        public DriveLetterMappingException()
        :
        base()
        {
        }

        /// <summary>
        /// Returns the number stored by the two-argument constructor; derived classes may override
        /// it.
        /// </summary>
        public virtual Int32 ErrorNumber
        {
            get
            {
                return error;
            }
        }
    }
}
