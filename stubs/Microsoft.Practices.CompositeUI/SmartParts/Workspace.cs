// Stands in for the Composite UI Application Block (CAB): the workspace base class and the composer that workspaces share.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
	/// <summary>Does the common work of a workspace (keeping the shown smart parts, the active one, raising the events)
	/// and calls the workspace back for what is particular to it.</summary>
	public class WorkspaceComposer<TSmartPart, TSmartPartInfo>
		where TSmartPartInfo : ISmartPartInfo, new()
	{
		private readonly IComposableWorkspace<TSmartPart, TSmartPartInfo> workspace;
		private readonly List<object> smartParts = new List<object>();
		private object activeSmartPart;

		public WorkspaceComposer(IComposableWorkspace<TSmartPart, TSmartPartInfo> workspace)
		{
			if (workspace == null)
				throw new ArgumentNullException("workspace");
			this.workspace = workspace;
		}

		/// <summary>The smart parts shown, as a copy (as CAB's composer gives them): a caller may close them as it goes.</summary>
		public ReadOnlyCollection<object> SmartParts
		{
			get { return new ReadOnlyCollection<object>(smartParts.ToArray()); }
		}

		public object ActiveSmartPart
		{
			get { return activeSmartPart; }
		}

		public void SetActiveSmartPart(object smartPart)
		{
			activeSmartPart = smartPart;
		}

		public void Activate(object smartPart)
		{
			TSmartPart part = Check(smartPart, true);
			workspace.OnActivate(part);
			SetActive(smartPart);
		}

		public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo)
		{
			TSmartPart part = Check(smartPart, true);
			workspace.OnApplySmartPartInfo(part, workspace.ConvertFrom(smartPartInfo));
		}

		public void Show(object smartPart)
		{
			Show(smartPart, SmartPartInfo.Find(smartPart, typeof(TSmartPartInfo)) ?? new TSmartPartInfo());
		}

		public void Show(object smartPart, ISmartPartInfo smartPartInfo)
		{
			TSmartPart part = Check(smartPart, false);
			TSmartPartInfo info = workspace.ConvertFrom(smartPartInfo);
			if (smartParts.Contains(smartPart))
			{
				workspace.OnApplySmartPartInfo(part, info);
				workspace.OnActivate(part);
			}
			else
			{
				smartParts.Add(smartPart);
				workspace.OnShow(part, info);
			}
			if (smartParts.Contains(smartPart))
				SetActive(smartPart);
		}

		public void Hide(object smartPart)
		{
			TSmartPart part = Check(smartPart, true);
			if (activeSmartPart == smartPart)
				activeSmartPart = null;
			workspace.OnHide(part);
		}

		public void Close(object smartPart)
		{
			TSmartPart part = Check(smartPart, true);
			WorkspaceCancelEventArgs e = new WorkspaceCancelEventArgs(smartPart);
			workspace.RaiseSmartPartClosing(e);
			if (e.Cancel)
				return;
			ForceClose(part);
		}

		/// <summary>Closes without asking (the smart part is going away anyway, e.g. disposed).</summary>
		public void ForceClose(TSmartPart smartPart)
		{
			if (!smartParts.Contains(smartPart))
				return;
			smartParts.Remove(smartPart);
			if (Equals(activeSmartPart, smartPart))
				activeSmartPart = null;
			workspace.OnClose(smartPart);
		}

		public TSmartPartInfo ConvertFrom(ISmartPartInfo source)
		{
			return SmartPartInfo.ConvertTo<TSmartPartInfo>(source);
		}

		private void SetActive(object smartPart)
		{
			activeSmartPart = smartPart;
			workspace.RaiseSmartPartActivated(new WorkspaceEventArgs(smartPart));
		}

		private TSmartPart Check(object smartPart, bool mustBeShown)
		{
			if (smartPart == null)
				throw new ArgumentNullException("smartPart");
			if (!(smartPart is TSmartPart))
				throw new ArgumentException("The smart part is not a " + typeof(TSmartPart).Name + ".", "smartPart");
			if (mustBeShown && !smartParts.Contains(smartPart))
				throw new ArgumentException("The smart part is not shown in this workspace.", "smartPart");
			return (TSmartPart)smartPart;
		}
	}

	/// <summary>Base class for workspaces that are not controls themselves.</summary>
	public abstract class Workspace<TSmartPart, TSmartPartInfo> : IComposableWorkspace<TSmartPart, TSmartPartInfo>
		where TSmartPartInfo : ISmartPartInfo, new()
	{
		private readonly WorkspaceComposer<TSmartPart, TSmartPartInfo> composer;

		protected Workspace()
		{
			composer = new WorkspaceComposer<TSmartPart, TSmartPartInfo>(this);
		}

		public event EventHandler<WorkspaceEventArgs> SmartPartActivated;
		public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

		public ReadOnlyCollection<object> SmartParts
		{
			get { return composer.SmartParts; }
		}

		public object ActiveSmartPart
		{
			get { return composer.ActiveSmartPart; }
		}

		protected WorkspaceComposer<TSmartPart, TSmartPartInfo> Composer
		{
			get { return composer; }
		}

		public void Activate(object smartPart) { composer.Activate(smartPart); }
		public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo) { composer.ApplySmartPartInfo(smartPart, smartPartInfo); }
		public void Close(object smartPart) { composer.Close(smartPart); }
		public void Hide(object smartPart) { composer.Hide(smartPart); }
		public void Show(object smartPart, ISmartPartInfo smartPartInfo) { composer.Show(smartPart, smartPartInfo); }
		public void Show(object smartPart) { composer.Show(smartPart); }

		protected virtual void OnActivate(TSmartPart smartPart) { }
		protected virtual void OnApplySmartPartInfo(TSmartPart smartPart, TSmartPartInfo smartPartInfo) { }
		protected virtual void OnShow(TSmartPart smartPart, TSmartPartInfo smartPartInfo) { }
		protected virtual void OnHide(TSmartPart smartPart) { }
		protected virtual void OnClose(TSmartPart smartPart) { }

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

		protected virtual TSmartPartInfo OnConvertFrom(ISmartPartInfo source)
		{
			return composer.ConvertFrom(source);
		}

		void IComposableWorkspace<TSmartPart, TSmartPartInfo>.OnActivate(TSmartPart smartPart) { OnActivate(smartPart); }
		void IComposableWorkspace<TSmartPart, TSmartPartInfo>.OnApplySmartPartInfo(TSmartPart smartPart, TSmartPartInfo smartPartInfo) { OnApplySmartPartInfo(smartPart, smartPartInfo); }
		void IComposableWorkspace<TSmartPart, TSmartPartInfo>.OnShow(TSmartPart smartPart, TSmartPartInfo smartPartInfo) { OnShow(smartPart, smartPartInfo); }
		void IComposableWorkspace<TSmartPart, TSmartPartInfo>.OnHide(TSmartPart smartPart) { OnHide(smartPart); }
		void IComposableWorkspace<TSmartPart, TSmartPartInfo>.OnClose(TSmartPart smartPart) { OnClose(smartPart); }
		void IComposableWorkspace<TSmartPart, TSmartPartInfo>.RaiseSmartPartActivated(WorkspaceEventArgs e) { OnSmartPartActivated(e); }
		void IComposableWorkspace<TSmartPart, TSmartPartInfo>.RaiseSmartPartClosing(WorkspaceCancelEventArgs e) { OnSmartPartClosing(e); }
		TSmartPartInfo IComposableWorkspace<TSmartPart, TSmartPartInfo>.ConvertFrom(ISmartPartInfo source) { return OnConvertFrom(source); }
	}
}
