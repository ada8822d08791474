/*
 * Extension for a WinForms ProgressBar that sets a normal, error or paused look by changing its
 * ForeColor and sending message 1040 to the native control with the matching PBST value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Zalvitec.Windows.Forms.Extensions
{
    public static class ProgressBarExtension
    { 
        public enum ProgressBarState
        {
            Normal,
            Error,
            Pause
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg,
            IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// These values are passed as wParam, with lParam always zero.
        /// </summary>
        private const int PBST_NORMAL = 0x0001;
        private const int PBST_ERROR = 0x0002;
        private const int PBST_PAUSED = 0x0003;

        /// <summary>
        /// Reading Handle creates the native window if it does not exist yet, and a state outside
        /// the three enum members does nothing.
        /// </summary>
        public static void SetState(this ProgressBar pbr, ProgressBarState pbs)
        {
            switch (pbs)
            {
                case ProgressBarState.Normal:
                    pbr.ForeColor = Color.Green;
                    SendMessage(pbr.Handle, 1040, (IntPtr)PBST_NORMAL, IntPtr.Zero);
                    break;
                case ProgressBarState.Error:
                    pbr.ForeColor = Color.Red;
                    SendMessage(pbr.Handle, 1040, (IntPtr)PBST_ERROR, IntPtr.Zero);
                    break;
                case ProgressBarState.Pause:
                    pbr.ForeColor = Color.Yellow;
                    SendMessage(pbr.Handle, 1040, (IntPtr)PBST_PAUSED, IntPtr.Zero);
                    break;
            }
        }
    }
}
