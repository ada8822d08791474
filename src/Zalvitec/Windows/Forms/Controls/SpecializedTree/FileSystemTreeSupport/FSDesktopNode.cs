/*
 * Builds the desktop as a directory node whose contents come from the Windows shell's desktop
 * namespace rather than from the desktop directory alone. Path holds the real desktop directory
 * for file access, while the caption and FakePath hold the shell's display title. Child folders
 * come from the shell items. File-system folders become symbolic directory nodes. Virtual folders
 * become special directory nodes whose icon is read through a pidl. Shell folders whose names
 * match the recycle bin, control panel or network titles are left out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Icons;
using Zalvitec.Windows.Forms.Properties;
using Zalvitec.Windows.Forms.Utility;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    public class FSDesktopNode : FSDirectoryNode, ISymbolicLink
    {
        private readonly string _fakePath;
        public FSDesktopNode() : base(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory))
        {
            // The shell object is created through COM and used as IShellDispatch4 to reach the
            // desktop namespace.
            Type shellType = Environment.OSVersion.Platform == PlatformID.Win32NT ? System.Type.GetTypeFromProgID("Shell.Application") : typeof(Shell32.ShellClass); // Mono names a COM type it cannot make
            
            Shell32.IShellDispatch4 systemShell = (Shell32.IShellDispatch4)Activator.CreateInstance(shellType);
            
            // The desktop Shell32.Folder is stored in the base node's source slot. Source casts it
            // back for the members below.
            SourceFromBase = systemShell.NameSpace(Shell32.ShellSpecialFolderConstants.ssfDESKTOP);
            
            // The caption and FakePath use the shell title, while Path stays the real directory
            // that ToFileSystemInfo relies on.
            Caption = Source.Title;
            Path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            _fakePath = Source.Title;
            // The icon is disposed after ToBitmap, and one bitmap serves as both the normal and
            // expanded image. When no icon is returned, both images stay unset.
            using (Icon ic = IconExtractor.GetDesktopIcon())
            {
                if (ic != null)
                {
                    var inc = ic.ToBitmap();
                    NodeImage = inc;
                    ExpandedNodeImage = inc;
                }
            }
            Key = "Desktop";
        }

        /// <summary>
        /// This is just to avoid casting the SourceFromBase object each time
        /// </summary>
        protected Shell32.Folder Source
        {
            get { return (Shell32.Folder)SourceFromBase; }
        }

        /// <summary>
        /// The Desktop folder doesn't have a valid path, so we overload with a "Fake" path
        /// </summary>
        public string FakePath
        {
            get { return _fakePath; }
        }

        public override List<FSNode> GetChildDirectories()
        {
            // OnChildAddStart, OnChildAdded per node and OnChildAddEnds bracket the enumeration.
            // GetFiles raises none of them.
            OnChildAddStart();

            List<FSNode> returnVal = new List<FSNode>();

            foreach (Shell32.FolderItem item in Source.Items())
            {
                // Keeps shell items reported as folders, drops any whose path is an existing file,
                // and drops those ExcludedDesktopFolder matches by name.
                if (item.IsFolder && !File.Exists(item.Path) && !ExcludedDesktopFolder(item))
                {
                    FSDirectoryNode newNode;
                    // Real folders become FSSymbolicDirectory on their full path, with a small
                    // icon read from that path.
                    if (item.IsFileSystem)
                    {
                        var source = new DirectoryInfo(item.Path);
                        Bitmap icon = IconExtractor.GetSmallIconImage(item.Path);
                        newNode = new FSSymbolicDirectory(source, source.FullName) { NodeImage = icon, ExpandedNodeImage = icon };
                    }
                    else
                    {
                        // Virtual folders have no directory path. A pidl opened on the item's path
                        // supplies the icon, and the pidl is disposed afterwards.
                        using (CGPidl pidl = new CGPidl())
                        {
							pidl.Open(item.Path);
							newNode = new FSDesktopSpecialDirectoryNode((Shell32.Folder)item.GetFolder, item.Name) { Path = item.Path };

							using (Icon smallIcon = IconExtractor.GetSmallIcon(pidl.Pidl))
							{
								var smallImage = smallIcon.ToBitmap();
								newNode.NodeImage = smallImage;
								newNode.ExpandedNodeImage = smallImage;
							}
						}
                    }

                    OnChildAdded(newNode);
                    returnVal.Add(newNode);
                }
            }
            OnChildAddEnds();
            return returnVal;
        }

        /// <summary>
        /// Returns the same list whether showHiddenFiles is true or false.
        /// </summary>
        public override List<FSNode> GetChildDirectories(bool showHiddenFiles)
        {
            return GetChildDirectories();
        }

        /// <summary>
        /// Returns an FSFileNode (not the DetailsItem)
        /// </summary>
        /// <returns>
        /// An {List(Of FSFileNode)} of the specified path.
        /// </returns>
        public override List<FSNode> GetFiles()
        {
            var returnVal = new List<FSNode>();

            foreach (Shell32.FolderItem item in Source.Items())
            {
                // Only items that are not folders and that live on the file system become file
                // nodes.
                if (!item.IsFolder && item.IsFileSystem)
                {
                    var dest = new FileInfo(item.Path);
                    Bitmap icon = IconExtractor.GetSmallIconImage(item.Path);
                    var newNode = new FSFileNode(dest) { NodeImage = icon, ExpandedNodeImage = icon };
                    returnVal.Add(newNode);
                }
            }
            return returnVal;
        }

        public override FileSystemInfo ToFileSystemInfo()
        {
            // Uses the real desktop directory, not the fake path.
            return new DirectoryInfo(Path);
        }

        /// <summary>
        /// An item is excluded when its name equals the title of any of the listed special folders.
        /// </summary>
        private static bool ExcludedDesktopFolder(Shell32.FolderItem item)
        {
            Type shellType = Environment.OSVersion.Platform == PlatformID.Win32NT ? System.Type.GetTypeFromProgID("Shell.Application") : typeof(Shell32.ShellClass); // Mono names a COM type it cannot make
            Shell32.IShellDispatch4 systemShell = (Shell32.IShellDispatch4)Activator.CreateInstance(shellType);
            bool itemIsRooted = System.IO.Path.IsPathRooted(item.Path);

            bool exclude = FolderBelongsToConstant(item, Shell32.ShellSpecialFolderConstants.ssfBITBUCKET, systemShell);
            exclude |= FolderBelongsToConstant(item, Shell32.ShellSpecialFolderConstants.ssfCONTROLS, systemShell);
            exclude |= FolderBelongsToConstant(item, Shell32.ShellSpecialFolderConstants.ssfNETWORK, systemShell);
            exclude |= FolderBelongsToConstant(item, Shell32.ShellSpecialFolderConstants.ssfNETHOOD, systemShell);
            exclude |= FolderBelongsToConstant(item, Shell32.ShellSpecialFolderConstants.ssfNETHOOD, systemShell);
            return exclude;
        }

        private static bool FolderBelongsToConstant(Shell32.FolderItem item, Shell32.ShellSpecialFolderConstants constant, Shell32.IShellDispatch4 systemShell)
        {
            // The match is by display name alone. A folder whose name equals the recycle bin's
            // title would be excluded too.
            return item.Name == systemShell.NameSpace(constant).Title;
        }

    }
}
