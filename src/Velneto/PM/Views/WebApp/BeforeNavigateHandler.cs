using System.Threading;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// Called before navigation; the caller waits until the event is released.
    /// </summary>
    /// <param name="releaseCaller">Set to let the caller continue.</param>
    public delegate void BeforeNavigateHandler(ManualResetEvent releaseCaller);
}
