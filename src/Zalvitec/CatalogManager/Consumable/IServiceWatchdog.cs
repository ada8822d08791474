/*
 * Contract for a connection monitor that is started, stopped and disposed, and raises
 * ConnectionAlive and ConnectionLost.
 */
namespace Zalvitec.CatalogManager.Consumable
{
	internal interface IServiceWatchdog
	{
		event ServiceWatchdog.ConnectionStateChangedDelegate ConnectionAlive;
		event ServiceWatchdog.ConnectionStateChangedDelegate ConnectionLost;

		void Start();

		void Stop();

		void Dispose();
	}
}
