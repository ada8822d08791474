// Stands in for the Composite UI Application Block (CAB): Microsoft.Practices.CompositeUI.SmartParts workspaces.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
	/// <summary>A place where smart parts (views) are shown.</summary>
	public interface IWorkspace
	{
		event EventHandler<WorkspaceEventArgs> SmartPartActivated;
		event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

		ReadOnlyCollection<object> SmartParts { get; }
		object ActiveSmartPart { get; }

		void Activate(object smartPart);
		void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo);
		void Close(object smartPart);
		void Hide(object smartPart);
		void Show(object smartPart, ISmartPartInfo smartPartInfo);
		void Show(object smartPart);
	}

	/// <summary>A workspace whose work is done by a <see cref="WorkspaceComposer{TSmartPart,TSmartPartInfo}"/>,
	/// which calls back these members.</summary>
	public interface IComposableWorkspace<TSmartPart, TSmartPartInfo> : IWorkspace
		where TSmartPartInfo : ISmartPartInfo, new()
	{
		void OnActivate(TSmartPart smartPart);
		void OnApplySmartPartInfo(TSmartPart smartPart, TSmartPartInfo smartPartInfo);
		void OnShow(TSmartPart smartPart, TSmartPartInfo smartPartInfo);
		void OnHide(TSmartPart smartPart);
		void OnClose(TSmartPart smartPart);
		void RaiseSmartPartActivated(WorkspaceEventArgs e);
		void RaiseSmartPartClosing(WorkspaceCancelEventArgs e);
		TSmartPartInfo ConvertFrom(ISmartPartInfo source);
	}

	public class WorkspaceEventArgs : EventArgs
	{
		private readonly object smartPart;

		public WorkspaceEventArgs(object smartPart)
		{
			this.smartPart = smartPart;
		}

		public object SmartPart
		{
			get { return smartPart; }
		}
	}

	public class WorkspaceCancelEventArgs : CancelEventArgs
	{
		private readonly object smartPart;

		public WorkspaceCancelEventArgs(object smartPart)
		{
			this.smartPart = smartPart;
		}

		public object SmartPart
		{
			get { return smartPart; }
		}
	}

	/// <summary>Marks a class as a view that can be shown in a workspace.</summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class SmartPartAttribute : Attribute
	{
	}
}
