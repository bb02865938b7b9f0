using System;

namespace Velneto.Tests
{
    // Mono 6.8 registers no finalizer for a delegate that a domain marshals while it unloads, so the delegate's native
    // entry outlives the domain, and a later delegate given that code address aborts the test host ("Assertion at
    // marshal.c:392"). The imaging render thread (090 RenderThread) pumps WinForms messages first thing, and when it
    // gets there only as its domain unloads, WinForms' X driver marshals its error handler then. Starting WinForms in
    // the domain before it unloads (without pumping the test's messages) leaves the thread nothing to start.
    static class FreshDomain
    {
        public static void Unload(AppDomain domain)
        {
            domain.DoCallBack(StartWinForms);
            AppDomain.Unload(domain);
        }

        static void StartWinForms()
        {
            GC.KeepAlive(System.Windows.Forms.SystemInformation.DoubleClickTime);
        }
    }
}
