/*
 * Parameterless, void-returning delegate signature for handlers of a cache-clear request.
 */
namespace Velneto.PM.AppObjects
{
  public delegate void ClearCacheRequestedEventHandler();
}
