using System;
using System.ComponentModel;

namespace Zalvitec.Win32
{
    /// <summary>
    /// Provides information for low-level mouse and keyboard events.
    /// </summary>
    public class HookEventArgs : CancelEventArgs
    {
        /// <summary>
        /// How WParam and LParam are read depends on the hook type and HookCode that produced the
        /// event.
        /// </summary>
        private int _HookCode;
        private IntPtr _WParam;
        private IntPtr _LParam;

        /// <summary>
        /// Initializes a new instance of the HookEventArgs class.
        /// </summary>
        /// <param name="hookCode">The code on which to operate.</param>
        /// <param name="wParam">The first message parameter.</param>
        /// <param name="lParam">The second message parameter.</param>
        public HookEventArgs(int hookCode, IntPtr wParam, IntPtr lParam)
        {
            _HookCode = hookCode;
            _WParam = wParam;
            _LParam = lParam;
        }

        /// <summary>
        /// The code on which to operate.
        /// </summary>
        public int HookCode
        {
            get { return _HookCode; }
            // Setters let a handler change the values after construction, alongside the Cancel
            // flag inherited from CancelEventArgs.
            set { _HookCode = value; }
        }

        /// <summary>
        /// The first message parameter.
        /// </summary>
        public IntPtr WParam
        {
            get { return _WParam; }
            set { _WParam = value; }
        }

        /// <summary>
        /// The second message parameter.
        /// </summary>
        public IntPtr LParam
        {
            get { return _LParam; }
            set { _LParam = value; }
        }

        public override string ToString()
        {
            // Doubled braces print literal braces, for example "Zalvitec.Win32.HookEventArgs
            // {HookCode = 0, WParam = 0, LParam = 0}".
            return string.Format("{0} {{HookCode = {1}, WParam = {2}, LParam = {3}}}", GetType(), _HookCode, _WParam, _LParam);
        }
    }
}
