/*
 * A serializable framework task without behaviour of its own. Its name is the localized
 * TaskTransferContents text, passed with the parent to the base constructor.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Domain
{
    /// <summary>
    /// Summary description for CopyTask.
    /// </summary>
    [Serializable]
    public class CopyTask : Zalvitec.TaskFramework.Task
    {
        public CopyTask(IProgressable parent)
            : base(parent, ixleVanCommonStrings.TaskTransferContents)
        {
        }
    }
}
