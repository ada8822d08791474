// Stands in for the Composite UI Application Block (CAB): DeckWorkspace, which shows its smart parts stacked like a deck
// of cards, the active one on top.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
	public class DeckWorkspace : Control, IComposableWorkspace<Control, SmartPartInfo>
	{
		private readonly WorkspaceComposer<Control, SmartPartInfo> composer;

		public DeckWorkspace()
		{
			composer = new WorkspaceComposer<Control, SmartPartInfo>(this);
		}

		public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
		public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

		[Browsable(false)]
		public ReadOnlyCollection<object> SmartParts
		{
			get { return composer.SmartParts; }
		}

		[Browsable(false)]
		public object ActiveSmartPart
		{
			get { return composer.ActiveSmartPart; }
		}

		public void Activate(object smartPart) { composer.Activate(smartPart); }
		public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo) { composer.ApplySmartPartInfo(smartPart, smartPartInfo); }
		public void Close(object smartPart) { composer.Close(smartPart); }
		public void Hide(object smartPart) { composer.Hide(smartPart); }
		public void Show(object smartPart, ISmartPartInfo smartPartInfo) { composer.Show(smartPart, smartPartInfo); }
		public void Show(object smartPart) { composer.Show(smartPart); }

		protected virtual void OnActivate(Control smartPart)
		{
			smartPart.BringToFront();
			smartPart.Show();
		}

		protected virtual void OnApplySmartPartInfo(Control smartPart, SmartPartInfo smartPartInfo)
		{
		}

		protected virtual void OnShow(Control smartPart, SmartPartInfo smartPartInfo)
		{
			smartPart.Dock = DockStyle.Fill;
			smartPart.Disposed += SmartPartDisposed;
			Controls.Add(smartPart);
			OnActivate(smartPart);
		}

		protected virtual void OnHide(Control smartPart)
		{
			smartPart.SendToBack();
			smartPart.Hide();
			ActivateTopmost();
		}

		protected virtual void OnClose(Control smartPart)
		{
			smartPart.Disposed -= SmartPartDisposed;
			Controls.Remove(smartPart);
			ActivateTopmost();
		}

		protected virtual void OnSmartPartActivated(WorkspaceEventArgs e)
		{
			if (SmartPartActivated != null)
				SmartPartActivated(this, e);
		}

		protected virtual void OnSmartPartClosing(WorkspaceCancelEventArgs e)
		{
			if (SmartPartClosing != null)
				SmartPartClosing(this, e);
		}

		private void ActivateTopmost()
		{
			foreach (Control control in Controls)
			{
				if (control.Visible && composer.SmartParts.Contains(control))
				{
					composer.Activate(control);
					return;
				}
			}
		}

		private void SmartPartDisposed(object sender, EventArgs e)
		{
			composer.ForceClose((Control)sender);
		}

		void IComposableWorkspace<Control, SmartPartInfo>.OnActivate(Control smartPart) { OnActivate(smartPart); }
		void IComposableWorkspace<Control, SmartPartInfo>.OnApplySmartPartInfo(Control smartPart, SmartPartInfo smartPartInfo) { OnApplySmartPartInfo(smartPart, smartPartInfo); }
		void IComposableWorkspace<Control, SmartPartInfo>.OnShow(Control smartPart, SmartPartInfo smartPartInfo) { OnShow(smartPart, smartPartInfo); }
		void IComposableWorkspace<Control, SmartPartInfo>.OnHide(Control smartPart) { OnHide(smartPart); }
		void IComposableWorkspace<Control, SmartPartInfo>.OnClose(Control smartPart) { OnClose(smartPart); }
		void IComposableWorkspace<Control, SmartPartInfo>.RaiseSmartPartActivated(WorkspaceEventArgs e) { OnSmartPartActivated(e); }
		void IComposableWorkspace<Control, SmartPartInfo>.RaiseSmartPartClosing(WorkspaceCancelEventArgs e) { OnSmartPartClosing(e); }
		SmartPartInfo IComposableWorkspace<Control, SmartPartInfo>.ConvertFrom(ISmartPartInfo source) { return composer.ConvertFrom(source); }
	}
}
