namespace Zalvitec
{
	/// <summary>
	/// A type that BackgroundInitializer creates at start and initializes on a background thread.
	/// </summary>
	public interface IBackgroundInitializer
	{
		void BeginInitialization();
	}
}
