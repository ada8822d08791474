using System;
using Zalvitec.Logging;

namespace Zalvitec.BET.ReturnTypes
{
    public abstract class ScsiResultBase
    {
        #region Methods

        protected abstract string ExpectedString();

        public String ParseOutput(String output)
        {
            Logger.Get().WriteDebug("Zalvitec.BET::ScsiResultBase-> Output: " + output);
            String parsedOutput = null;

            if (output.ToUpper().Contains(ExpectedString()))
            {
                int expectedMsgIndex = output.IndexOf(ExpectedString());
                int expectedMsgLength = ExpectedString().Length;

                int mountPathIndex = expectedMsgIndex + expectedMsgLength + 3;

                parsedOutput = output.Substring(mountPathIndex);
                Logger.Get().WriteDebug("Zalvitec.BET::ScsiResultBase-> " + parsedOutput);
            }
            else
            {
                throw new Common.Exceptions.Shell.ScsiResultException(
                        String.Format("The expected result was not in the output. Expected: {0}, Output: {1}",
                                      ExpectedString(), output));
            }

            // Check for FATAL and throw an exception if it is found.  Check is done here rather than higher up in
            // Command.Parse method to ensure FATAL is only checked for in outputs where it makes sense to
            if (Common.ErrorHandler.ErrorHandlerBase.IsFatal(output))
            {
                throw new Common.Exceptions.Shell.ScsiResultException(output);
            }

            return parsedOutput;
        }

        #endregion
    }
}
