/*
 * The static Sleep and Wait forward to one Sleeper created in the static constructor. Its virtual
 * DoSleep and DoWait call Thread.Sleep and WaitHandle.WaitOne. A subclass can override them and
 * assign the protected static mSleeper, which changes how every caller sleeps or waits.
 */
using System.Threading;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    public class Sleeper
    {
        protected static Sleeper mSleeper;

        static Sleeper()
        {
            mSleeper = new Sleeper();
        }

        protected virtual void DoSleep(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        protected virtual bool DoWait(WaitHandle waitEvent, int timeoutInMilliseconds)
        {
            // True if the handle is signaled within the timeout, false if the timeout elapses
            // first.
            return waitEvent.WaitOne(timeoutInMilliseconds);
        }

        public static void Sleep(int milliseconds)
        {
            mSleeper.DoSleep(milliseconds);
        }

        public static bool Wait(WaitHandle waitEvent, int timeoutInMilliseconds)
        {
            return mSleeper.DoWait(waitEvent, timeoutInMilliseconds);
        }
    }
}
