using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Icons;
using Zalvitec.Windows.Forms.Properties;
using Zalvitec.Windows.Forms.Utility;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    public static partial class FSNodeSupport
    {
        /// <summary>
        /// Converts a collection of Shell32.FolderItem to a generic List(of FSDirectoryNode)
        /// </summary>
        /// <param name="source">Source collection of Shell32.FolderItem</param>
        /// <returns>
        /// A List(of FSDirectoryNode) consistent of all the FolderItems passed in
        /// </returns>
        public static List<FSDirectoryNode> ToFSDirectoryNodeList(this Shell32.FolderItems source)
        {
            var returnVal = new List<FSDirectoryNode>();
            foreach (Shell32.FolderItem item in source)
            {
                FSDirectoryNode destine;
                if (TryConvertToFSDirectoryNode(item, out destine))
                {
                    returnVal.Add(destine);
                }
            }
            return returnVal;
        }
    }
}
