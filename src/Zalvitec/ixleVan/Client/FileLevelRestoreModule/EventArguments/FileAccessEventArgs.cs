using System;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Common;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.EventArguments
{
	/// <summary>
	/// file access event args that holds file access object
	/// </summary>
	internal class FileAccessEventArgs : EventArgs
	{
        /// <summary>
        /// The reference is stored, not a copy, so later changes to the FileAccessInfo show
        /// through.
        /// </summary>
        public FileAccessEventArgs(FileAccessInfo accessInfo)
        {
            AccessInfo = accessInfo;
        }
        public FileAccessInfo AccessInfo
		{
			get; private set;
		}    
	}
}
