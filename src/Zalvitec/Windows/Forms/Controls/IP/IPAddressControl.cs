using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Controls.IP
{
    public class FieldChangedEventArgs : EventArgs
    {
        public FieldChangedEventArgs(int fieldIndex, string text)
        {
            FieldIndex = fieldIndex;
            Text = text;
        }

        public int FieldIndex { get; private set; }

        public string Text { get; private set; }
    }

    public delegate void FieldChangedHandler(object sender, FieldChangedEventArgs e);

    /// <summary>
    /// An IPv4 address box: four fields of 0..255 separated by dots; typing a dot or the third digit moves on.
    /// </summary>
    public class IPAddressControl : System.Windows.Forms.UserControl
    {
        private readonly System.Windows.Forms.TextBox[] _fields = new System.Windows.Forms.TextBox[4];

        public event FieldChangedHandler FieldChanged;

        public IPAddressControl()
        {
            BorderStyle = BorderStyle.Fixed3D;
            BackColor = SystemColors.Window;
            Size = new Size(130, 20);

            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
            for (int i = 0; i < 4; i++)
            {
                int index = i;
                var field = new System.Windows.Forms.TextBox
                {
                    BorderStyle = BorderStyle.None,
                    Width = 24,
                    MaxLength = 3,
                    TextAlign = HorizontalAlignment.Center,
                    Margin = new Padding(1, 2, 0, 0)
                };
                field.KeyPress += (s, e) => OnFieldKeyPress(index, e);
                field.TextChanged += (s, e) => OnFieldTextChanged(index);
                _fields[i] = field;
                layout.Controls.Add(field);
                if (i < 3)
                    layout.Controls.Add(new System.Windows.Forms.Label { Text = ".", AutoSize = true, Margin = new Padding(0, 2, 0, 0) });
            }
            Controls.Add(layout);
        }

        /// <summary>The address typed, or null while it is not complete.</summary>
        public IPAddress IPAddress
        {
            get
            {
                IPAddress address;
                return IPAddress.TryParse(Text, out address) ? address : null;
            }
            set { Text = value == null ? string.Empty : value.ToString(); }
        }

        public override string Text
        {
            get
            {
                foreach (System.Windows.Forms.TextBox field in _fields)
                {
                    if (field.Text.Length == 0)
                        return string.Empty;
                }
                return string.Join(".", Array.ConvertAll(_fields, f => f.Text));
            }
            set
            {
                string[] parts = (value ?? string.Empty).Split('.');
                for (int i = 0; i < 4; i++)
                    _fields[i].Text = i < parts.Length ? parts[i].Trim() : string.Empty;
            }
        }

        public void Clear()
        {
            foreach (System.Windows.Forms.TextBox field in _fields)
                field.Clear();
        }

        public override string ToString()
        {
            return Text;
        }

        private void OnFieldKeyPress(int index, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.' )
            {
                e.Handled = true;
                if (index < 3 && _fields[index].Text.Length > 0)
                    _fields[index + 1].Focus();
            }
            else if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void OnFieldTextChanged(int index)
        {
            System.Windows.Forms.TextBox field = _fields[index];
            int value;
            if (int.TryParse(field.Text, NumberStyles.None, CultureInfo.InvariantCulture, out value) && value > 255)
                field.Text = "255";
            if (field.Text.Length == 3 && index < 3 && field.Focused)
                _fields[index + 1].Focus();
            if (FieldChanged != null)
                FieldChanged(this, new FieldChangedEventArgs(index, field.Text));
            OnTextChanged(EventArgs.Empty);
        }
    }
}
