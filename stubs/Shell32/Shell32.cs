// Stand-in for the Shell32 COM interop (Microsoft Shell Controls And Automation): answers from the local file system.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Shell32
{
    public enum ShellSpecialFolderConstants
    {
        ssfDESKTOP = 0,
        ssfPROGRAMS = 2,
        ssfCONTROLS = 3,
        ssfPERSONAL = 5,
        ssfBITBUCKET = 10,
        ssfDESKTOPDIRECTORY = 16,
        ssfDRIVES = 17,
        ssfNETWORK = 18,
        ssfNETHOOD = 19,
    }

    public interface FolderItem
    {
        string Name { get; }
        string Path { get; }
        bool IsFolder { get; }
        bool IsFileSystem { get; }
        object GetFolder { get; }
    }

    public interface FolderItems : IEnumerable
    {
        int Count { get; }
        FolderItem Item(object index);
    }

    public interface Folder
    {
        string Title { get; }
        Folder ParentFolder { get; }
        FolderItems Items();
    }

    public interface Folder2 : Folder
    {
        FolderItem Self { get; }
    }

    public interface IShellDispatch4
    {
        Folder NameSpace(object vDir);
    }

    /// <summary>The Shell.Application object: folders of the local file system (special folders map to this machine's ones).</summary>
    public class ShellClass : IShellDispatch4
    {
        public Folder NameSpace(object vDir)
        {
            if (vDir is ShellSpecialFolderConstants || vDir is int)
            {
                var constant = (ShellSpecialFolderConstants)Convert.ToInt32(vDir);
                switch (constant)
                {
                    case ShellSpecialFolderConstants.ssfDESKTOP:
                    case ShellSpecialFolderConstants.ssfDESKTOPDIRECTORY:
                        return new LocalFolder(DesktopPath(), "Desktop");
                    case ShellSpecialFolderConstants.ssfPERSONAL:
                        return new LocalFolder(Environment.GetFolderPath(Environment.SpecialFolder.Personal), null);
                    case ShellSpecialFolderConstants.ssfDRIVES:
                        return new LocalFolder(System.IO.Path.GetPathRoot(Environment.CurrentDirectory), "Computer");
                    case ShellSpecialFolderConstants.ssfBITBUCKET: return new LocalFolder(null, "Recycle Bin");
                    case ShellSpecialFolderConstants.ssfCONTROLS: return new LocalFolder(null, "Control Panel");
                    case ShellSpecialFolderConstants.ssfNETWORK: return new LocalFolder(null, "Network");
                    case ShellSpecialFolderConstants.ssfNETHOOD: return new LocalFolder(null, "Network Shortcuts");
                    default: return new LocalFolder(null, constant.ToString());
                }
            }
            string path = Convert.ToString(vDir);
            return Directory.Exists(path) ? new LocalFolder(path, null) : null;
        }

        private static string DesktopPath()
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            return string.IsNullOrEmpty(desktop) || !Directory.Exists(desktop)
                ? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) : desktop;
        }
    }

    internal class LocalFolder : Folder2
    {
        private readonly string _path;
        private readonly string _title;

        public LocalFolder(string path, string title)
        {
            _path = path;
            _title = title ?? (path == null ? string.Empty : (new DirectoryInfo(path).Name));
        }

        public string Title { get { return _title; } }

        public Folder ParentFolder
        {
            get
            {
                if (_path == null) return null;
                DirectoryInfo parent = new DirectoryInfo(_path).Parent;
                return parent == null ? null : new LocalFolder(parent.FullName, null);
            }
        }

        public FolderItem Self { get { return new LocalFolderItem(_path ?? string.Empty, _title, true); } }

        public FolderItems Items()
        {
            var items = new List<FolderItem>();
            if (_path != null && Directory.Exists(_path))
            {
                try
                {
                    foreach (string dir in Directory.GetDirectories(_path)) items.Add(new LocalFolderItem(dir, null, true));
                    foreach (string file in Directory.GetFiles(_path)) items.Add(new LocalFolderItem(file, null, false));
                }
                catch (UnauthorizedAccessException) { }
                catch (IOException) { }
            }
            return new LocalFolderItems(items);
        }
    }

    internal class LocalFolderItem : FolderItem
    {
        private readonly string _path;
        private readonly string _name;
        private readonly bool _isFolder;

        public LocalFolderItem(string path, string name, bool isFolder)
        {
            _path = path;
            _name = name ?? System.IO.Path.GetFileName(path.TrimEnd(System.IO.Path.DirectorySeparatorChar));
            _isFolder = isFolder;
        }

        public string Name { get { return _name; } }
        public string Path { get { return _path; } }
        public bool IsFolder { get { return _isFolder; } }
        public bool IsFileSystem { get { return _path.Length > 0 && (File.Exists(_path) || Directory.Exists(_path)); } }
        public object GetFolder { get { return _isFolder ? new LocalFolder(_path, _name) : null; } }
    }

    internal class LocalFolderItems : FolderItems
    {
        private readonly List<FolderItem> _items;

        public LocalFolderItems(List<FolderItem> items) { _items = items; }

        public int Count { get { return _items.Count; } }

        public FolderItem Item(object index)
        {
            if (index is int) return _items[(int)index];
            return _items.Find(i => i.Name == Convert.ToString(index));
        }

        public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
    }
}
