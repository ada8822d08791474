/*
 * Declares two delegate signatures used by the restore views: one takes an array of file paths
 * with an array of new file names, and one takes a single string array value.
 */
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Common;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Constants;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;
using Zalvitec.ixleVan.FLR;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Views
{
    public delegate void AddItemDelegate(string[] filePaths, string[] newFileNames);
    public delegate void SetParameterValueDelegate(string[] value);
}
