using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Service.Managers;

namespace Zalvitec.ixleVan.Service
{
    /// <summary>
    /// The window the service runs in when started with DEBUG (or DEBUG_DELAYED: it waits for Start):
    /// the managers' messages (also on the console), and Start/Stop of the manager controller. Closing it stops the service.
    /// </summary>
    public class Debugger : Form, IDebugger
    {
        private readonly ManagerController _controller;
        private readonly bool _startDelayed;
        private readonly RichTextBox _output = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, BackColor = Color.Black, Font = new Font(FontFamily.GenericMonospace, 9) };
        private readonly Button _start = new Button { Text = "Start", Dock = DockStyle.Left };
        private readonly Button _stop = new Button { Text = "Stop", Dock = DockStyle.Left };

        internal Debugger(bool startDelayed, ManagerController controller)
        {
            _startDelayed = startDelayed;
            _controller = controller;
            Text = "ixleVan Service";
            Size = new Size(800, 500);
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(_stop);
            buttons.Controls.Add(_start);
            Controls.Add(_output);
            Controls.Add(buttons);
            _start.Click += (s, e) => StartService();
            _stop.Click += (s, e) => new Thread(_controller.Stop) { IsBackground = true }.Start();
            _controller.ServiceStatusChanged += OnServiceStatusChanged;
            _controller.SetDebugger(this);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (!_startDelayed)
                StartService();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            _controller.Stop();
            base.OnFormClosing(e);
        }

        private void StartService()
        {
            WriteLine("Starting service...", Color.LightBlue);
            new Thread(_controller.Start) { IsBackground = true }.Start();
        }

        private void OnServiceStatusChanged(ServiceStatusChangedEventArgs args)
        {
            WriteLine("Service Status: " + _controller.StatusText, Color.White);
        }

        public void WriteLine(string text, Color color)
        {
            WriteLineText(string.Format("{0:HH:mm:ss} {1}", DateTime.Now, text), color);
        }

        public void WriteLineText(string text, Color color)
        {
            Console.WriteLine(text);
            if (!IsHandleCreated)
                return;
            BeginInvoke((MethodInvoker)delegate
            {
                _output.SelectionStart = _output.TextLength;
                _output.SelectionColor = color;
                _output.AppendText(text + Environment.NewLine);
                _output.ScrollToCaret();
            });
        }
    }
}
