/*
 * Issues multi-page group numbers counting up from 1, using an atomic increment so concurrent
 * callers get distinct numbers.
 */
using System.Threading;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class MultiPageGroupNumberIssuer
    {
        private int mLastMultiPageGroupNumber;

        public MultiPageGroupNumberIssuer()
        { }

        public int GetNewMultiPageGroupNumber()
        {
            int ret = Interlocked.Increment(ref mLastMultiPageGroupNumber);
            return ret;
        }
    }
}
