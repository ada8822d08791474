using System;

namespace Zalvitec.Common.Exceptions.Shell
{
    [Serializable]
    public class ToolUploadException : CommandException
    {
        public ToolUploadException(string remotePath)
            : base(string.Format("The tool could not be uploaded to {0}.", remotePath))
        {
        }

        public ToolUploadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
