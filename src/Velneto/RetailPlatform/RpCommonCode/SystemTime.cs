/*
 * Exposes the current local time as an assignable delegate that callers read through Now.
 */
using System;

namespace Velneto.RetailPlatform.RpCommonCode
{
    public static class SystemTime
    {
        public static Func<DateTime> Now = () => DateTime.Now;

    }
}
