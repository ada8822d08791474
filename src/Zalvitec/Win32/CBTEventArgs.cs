/*
 * Event data carrying a window handle, title, class name and dialog flag. It inherits Cancel from
 * CancelEventArgs, so a handler can set it.
 */
using System;
using System.ComponentModel;

namespace Zalvitec.Win32
{
    public class CbtEventArgs : CancelEventArgs
    {
        IntPtr _HWnd;
        string _Title;
        string _ClassName;
        bool _IsDialogWindow;

        #region Initialize

        public CbtEventArgs()
        {
            _HWnd = IntPtr.Zero;
            _Title = string.Empty;
            _ClassName = string.Empty;
            _IsDialogWindow = false;
        }

        public CbtEventArgs(IntPtr hWnd, string title, string className, bool isDialogWindow)
        {
            _HWnd = hWnd;
            // Strings are stored as given, so unlike the parameterless constructor this one can
            // leave Title and ClassName null.
            _Title = title;
            _ClassName = className;
            _IsDialogWindow = isDialogWindow;
        }

        #endregion Initialize

        public IntPtr HWnd
        {
            get { return _HWnd; }
            set { _HWnd = value; }
        }

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public string ClassName
        {
            get { return _ClassName; }
            set { _ClassName = value; }
        }

        public bool IsDialogWindow
        {
            get { return _IsDialogWindow; }
            set { _IsDialogWindow = value; }
        }

        public override string ToString()
        {
            // Doubled braces print literal braces. A default instance prints as
            // Zalvitec.Win32.CbtEventArgs {HWnd = 0, ClassName = , Title = , IsDialogWindow =
            // False}.
            return string.Format("{0} {{HWnd = {1}, ClassName = {2}, Title = {3}, IsDialogWindow = {4}}}", this.GetType(), _HWnd, _ClassName, _Title, _IsDialogWindow);
        }
    }
}
