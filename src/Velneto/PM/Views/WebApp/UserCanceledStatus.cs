namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// Whether the customer cancelled a wait (the full-resolution fetches before an upload): set once, read by the
    /// code that goes on after the wait's dialog closed.
    /// </summary>
    public class UserCanceledStatus<T>
    {
        public UserCanceledStatus(T isCanceled)
        {
            IsCanceled = isCanceled;
        }

        public T IsCanceled { get; private set; }
    }
}
