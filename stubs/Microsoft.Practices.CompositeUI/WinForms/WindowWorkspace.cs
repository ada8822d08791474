// Stands in for the Composite UI Application Block (CAB): WindowWorkspace, which shows each smart part in its own
// window (modal when its WindowSmartPartInfo says so).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
	/// <summary>How a smart part's window looks.</summary>
	public class WindowSmartPartInfo : SmartPartInfo
	{
		private bool controlBox = true;
		private bool maximizeBox = true;
		private bool minimizeBox = true;

		public bool Modal { get; set; }
		public Icon Icon { get; set; }
		public Point Location { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }

		public bool ControlBox
		{
			get { return controlBox; }
			set { controlBox = value; }
		}

		public bool MaximizeBox
		{
			get { return maximizeBox; }
			set { maximizeBox = value; }
		}

		public bool MinimizeBox
		{
			get { return minimizeBox; }
			set { minimizeBox = value; }
		}
	}

	public class WindowWorkspace : Workspace<Control, WindowSmartPartInfo>
	{
		private readonly Dictionary<Control, Form> windows = new Dictionary<Control, Form>();
		private readonly IWin32Window owner;

		public WindowWorkspace()
		{
		}

		public WindowWorkspace(IWin32Window owner)
		{
			this.owner = owner;
		}

		public IWin32Window Owner
		{
			get { return owner; }
		}

		/// <summary>The windows the smart parts are shown in.</summary>
		public Dictionary<Control, Form> Windows
		{
			get { return windows; }
		}

		protected override void OnActivate(Control smartPart)
		{
			Form form = windows[smartPart];
			form.BringToFront();
			form.Show();
			form.Activate();
		}

		protected override void OnApplySmartPartInfo(Control smartPart, WindowSmartPartInfo smartPartInfo)
		{
			Apply(windows[smartPart], smartPart, smartPartInfo);
		}

		protected override void OnShow(Control smartPart, WindowSmartPartInfo smartPartInfo)
		{
			Form form = new Form();
			windows[smartPart] = form;
			smartPart.Dock = DockStyle.Fill;
			form.Controls.Add(smartPart);
			Apply(form, smartPart, smartPartInfo);
			form.FormClosing += delegate(object sender, FormClosingEventArgs e)
			{
				if (!windows.ContainsKey(smartPart))
					return;
				WorkspaceCancelEventArgs cancel = new WorkspaceCancelEventArgs(smartPart);
				OnSmartPartClosing(cancel);
				e.Cancel = cancel.Cancel;
			};
			form.FormClosed += delegate
			{
				if (windows.ContainsKey(smartPart))
				{
					windows.Remove(smartPart);
					form.Controls.Remove(smartPart);
					Composer.ForceClose(smartPart);
				}
			};
			smartPart.Disposed += delegate
			{
				if (windows.ContainsKey(smartPart))
					form.Close();
			};
			if (smartPartInfo.Modal)
			{
				Composer.SetActiveSmartPart(smartPart);
				OnSmartPartActivated(new WorkspaceEventArgs(smartPart));
				form.ShowDialog(owner);
			}
			else
				form.Show(owner);
		}

		protected override void OnHide(Control smartPart)
		{
			windows[smartPart].Hide();
		}

		protected override void OnClose(Control smartPart)
		{
			Form form;
			if (!windows.TryGetValue(smartPart, out form))
				return;
			windows.Remove(smartPart);
			form.Controls.Remove(smartPart);
			form.Close();
			form.Dispose();
		}

		private static void Apply(Form form, Control smartPart, WindowSmartPartInfo info)
		{
			form.Text = info.Title ?? String.Empty;
			form.ControlBox = info.ControlBox;
			form.MaximizeBox = info.MaximizeBox;
			form.MinimizeBox = info.MinimizeBox;
			if (info.Icon != null)
				form.Icon = info.Icon;
			form.ShowInTaskbar = !info.Modal;
			if (info.Width > 0 || info.Height > 0)
				form.ClientSize = new Size(info.Width > 0 ? info.Width : smartPart.Width, info.Height > 0 ? info.Height : smartPart.Height);
			else
				form.ClientSize = smartPart.Size;
			if (info.Location != Point.Empty)
			{
				form.StartPosition = FormStartPosition.Manual;
				form.Location = info.Location;
			}
			else
			{
				form.StartPosition = FormStartPosition.CenterParent;
			}
		}
	}
}
