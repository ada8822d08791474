/*
 * Retries TimedLock.Lock, each attempt waiting up to 60 seconds, until the monitor is entered,
 * then returns the held lock for the caller to dispose.
 */
namespace Zalvitec.Threading
{
    public struct RetryingTimedLock
    {
        public static TimedLock Lock(object o, string callingMethod, string lockName)
        {
            bool lockSucceeded = false;
            int tries = 0;
            TimedLock timedLock = new TimedLock();

            // Only LockTimeoutException is caught, so any other exception from TimedLock.Lock
            // propagates out.
            do
            {
                try
                {
                    timedLock = TimedLock.Lock(o);
                    lockSucceeded = true;
                }
                catch (LockTimeoutException)
                {
                    tries++;
                }
            } while (!lockSucceeded);

            return timedLock;
        }
    }
}
