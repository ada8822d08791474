using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Dialogs
{
    /// <summary>
    /// A small modal "please wait" window: runs a piece of work on a worker thread while it is shown and closes when
    /// the work is done. <see cref="Show(string, Delegate, object[])"/> returns what the work returned, or
    /// <see cref="DialogResult.Abort"/> when the work threw.
    /// </summary>
    public class WaitForm : Form
    {
        private readonly Delegate _work;
        private readonly object[] _args;
        private object _result;

        private WaitForm(string message, Delegate work, object[] args)
        {
            _work = work;
            _args = args;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 90);
            Text = Application.ProductName;

            var waitPanel = new WaitPanel { Dock = DockStyle.Fill, Text = message };
            Controls.Add(waitPanel);
        }

        public static object Show(string message, Action work)
        {
            return Show(message, (Delegate)work);
        }

        public static object Show(string message, Delegate work, params object[] args)
        {
            using (var form = new WaitForm(message, work, args))
            {
                form.ShowDialog(Form.ActiveForm);
                return form._result;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    _result = _work.DynamicInvoke(_args != null && _args.Length > 0 ? _args : null);
                }
                catch (Exception ex)
                {
                    Zalvitec.Logging.Logger.Get().WriteError(ex is System.Reflection.TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
                    _result = DialogResult.Abort;
                }
                BeginInvoke((MethodInvoker)Close);
            });
        }
    }
}
