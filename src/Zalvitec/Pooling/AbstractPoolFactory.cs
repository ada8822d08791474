namespace Zalvitec.Pooling
{
	/// <summary>
	/// An abstract class for factories that maintain the pool for a given object type. 
	/// </summary>
	public abstract class AbstractPoolFactory<T>
	{
		/// <summary>
		/// Call to create a pooling strategy.
		/// </summary>
		/// <returns>A pooling strategy</returns>
		public abstract IPool<T> Create();
	}
}
