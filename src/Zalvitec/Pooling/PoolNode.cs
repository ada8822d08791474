using System;
using System.Threading;

namespace Zalvitec.Pooling
{
    /// <summary>
    /// A pooled object, maintained by a timer (to ensure it doesn't last more than X amount of hours). Use with the strategy pattern,
    /// to maintain a pooling strategy for various objects that can be locked and then reused at a later time.
    /// </summary>
    public sealed class PoolNode<T>: IDisposable
    {
    	/// <summary>
    	/// Disposed only on explicit Dispose; a finalizer just drops the reference.
    	/// </summary>
    	private Timer timer;
    	private T value;
    	
    	/// <summary>
    	/// Create a new pooled node with a given value.
    	/// </summary>
    	/// <param name="value"></param>
    	public PoolNode(T value)
        {
        	this.value = value;
        }
    	
    	/// <summary>
    	/// Retrieve the stored value
    	/// </summary>
    	public T Value {
    		get { return value; }
    	}
    	
    	/// <summary>
    	/// Sets the timer for this pooled node.
    	/// </summary>
    	public Timer Timer {
    		get { return timer; }
    		set { timer = value; }
    	}

		public void Dispose()
		{
			// Suppressing first means the finalizer never runs for a node disposed explicitly.
			GC.SuppressFinalize(this);
			Dispose(true);
		}
		
    	/// <summary>
    	/// Disposal
    	/// </summary>
    	~PoolNode() { Dispose(false); }
    	
    	private void Dispose(bool disposing)
    	{
    		// From the finalizer the timer may already be finalized, so it is touched only when
    		// disposing.
    		if (disposing && timer != null) timer.Dispose();
    		timer = null;
    		// Clearing the value lets the pooled object be collected even if this node stays
    		// referenced.
    		value = default(T);
    	}
    }
}
