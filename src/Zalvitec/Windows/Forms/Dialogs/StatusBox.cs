using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Dialogs
{
    /// <summary>
    /// A modal status window for a long action: a list of status lines (image + text, each with an id so that it can be
    /// updated), an error line, and a button row (named "Buttons") with Close / Cancel.
    /// </summary>
    public class StatusBox : Form
    {
        private const string ButtonsString = "Buttons";

        private readonly FlowLayoutPanel _lines = new FlowLayoutPanel();
        private readonly Panel _buttons = new Panel();
        private readonly System.Windows.Forms.Button _closeButton = new System.Windows.Forms.Button();
        private readonly System.Windows.Forms.Label _error = new System.Windows.Forms.Label();
        private readonly Dictionary<Guid, System.Windows.Forms.Label> _messages = new Dictionary<Guid, System.Windows.Forms.Label>();
        private readonly string _initialMessage;

        public StatusBox(string message, int width, int height)
            : this(message, width, height, true)
        {
        }

        public StatusBox(string message, int width, int height, bool showButtons)
        {
            _initialMessage = message;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(width, height);

            _lines.Dock = DockStyle.Fill;
            _lines.FlowDirection = FlowDirection.TopDown;
            _lines.WrapContents = false;
            _lines.AutoScroll = true;
            _lines.Padding = new Padding(8);

            _error.Dock = DockStyle.Bottom;
            _error.ForeColor = Color.Red;
            _error.Visible = false;
            _error.Height = 36;
            _error.Padding = new Padding(8, 0, 8, 0);

            _buttons.Name = ButtonsString;
            _buttons.Dock = DockStyle.Bottom;
            _buttons.Height = 40;
            _buttons.Visible = showButtons;
            _closeButton.Text = "Cancel";
            _closeButton.Size = new Size(75, 23);
            _closeButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            _closeButton.Location = new Point(_buttons.Width - 87, 8);
            _closeButton.Click += (s, e) =>
            {
                DialogResult = DialogResult.Cancel;
                Close();
            };
            _buttons.Controls.Add(_closeButton);

            Controls.Add(_lines);
            Controls.Add(_error);
            Controls.Add(_buttons);

            ClearStatusMessages();
        }

        /// <summary>Removes the status lines and the error; shows the initial message again.</summary>
        public void ClearStatusMessages()
        {
            RunOnUi(delegate
            {
                _lines.Controls.Clear();
                _messages.Clear();
                _error.Visible = false;
                _closeButton.Text = "Cancel";
                if (!string.IsNullOrEmpty(_initialMessage))
                    UpdateStatusMessage(Guid.NewGuid(), null, _initialMessage, null);
            });
        }

        /// <summary>Adds the line <paramref name="id"/>, or updates it if it is there.</summary>
        public void UpdateStatusMessage(Guid id, Image image, string message, string toolTip)
        {
            RunOnUi(delegate
            {
                System.Windows.Forms.Label line;
                if (!_messages.TryGetValue(id, out line))
                {
                    line = new System.Windows.Forms.Label
                    {
                        AutoSize = false,
                        Width = Math.Max(50, ClientSize.Width - 24),
                        Height = 20,
                        ImageAlign = ContentAlignment.MiddleLeft,
                        TextAlign = ContentAlignment.MiddleLeft,
                        Padding = new Padding(20, 0, 0, 0)
                    };
                    _messages[id] = line;
                    _lines.Controls.Add(line);
                }
                line.Image = image;
                line.Text = message;
                if (toolTip != null)
                    new ToolTip().SetToolTip(line, toolTip);
            });
        }

        /// <summary>Like <see cref="UpdateStatusMessage"/>; the button then reads Close (the action runs on).</summary>
        public void UpdateStatusMessageWithClose(Guid id, Image image, string message)
        {
            UpdateStatusMessage(id, image, message, null);
            RunOnUi(delegate { _closeButton.Text = "Close"; });
        }

        /// <summary>Shows the error and lets the user close the box.</summary>
        public void ShowErrorMessage(string message)
        {
            RunOnUi(delegate
            {
                _error.Text = message;
                _error.Visible = true;
                _buttons.Visible = true;
                _closeButton.Enabled = true;
                _closeButton.Text = "Close";
            });
        }

        /// <summary>Enables or disables the buttons of the box.</summary>
        public void EnableStatusBox(bool enable)
        {
            RunOnUi(delegate { _closeButton.Enabled = enable; });
        }

        private void RunOnUi(MethodInvoker action)
        {
            if (IsHandleCreated && InvokeRequired)
                Invoke(action);
            else
                action();
        }
    }
}
