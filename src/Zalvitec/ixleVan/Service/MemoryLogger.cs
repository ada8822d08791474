/*
 * Logs the managed heap size at debug level on a repeating timer between Start and Stop.
 */
using System;
using System.Timers;
using Zalvitec.Common;
using Zalvitec.Logging;


namespace Zalvitec.ixleVan.Service
{
	internal class MemoryLogger
	{
		private readonly int _timerInterval;
		private readonly Timer _timer;

		public MemoryLogger()
		{
			// The config value is in minutes; the default of 15 gives 900000 ms.
			_timerInterval = AppConfigHelper.GetValue("MemoryLoggerInterval", 15) * 60000;
			_timer = new Timer(_timerInterval) { AutoReset = true, Enabled = false };
			_timer.Elapsed += Timer_Elapsed;
		}

		public void Start()
		{
			_timer.Start();
		}

		public void Stop()
		{
			_timer.Stop();
		}

		static private void Timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Shifting by 20 divides by 1048576 and truncates: 5000000 bytes logs 4.
			Logger.Get().WriteDebug("GC Total Memory: {0} MB", GC.GetTotalMemory(false)>>20);
		}
	}
}
